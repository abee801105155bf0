/*
 * Acts as one level button. On enable it sets interactability from the unlock state or the
 * override and shows a pass marker if the level is won. A click stores Index and Type for the
 * session and advances the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorElement : MonoBehaviour
{
    public int Index;
    public GameObject PassIndicator;
    public Button LevelButton;
    public ELevelType Type;

	void OnEnable ()
	{
	    LevelButton.interactable = GlobalConfig.LevelIsUnlocked(Index, Type) || UnlockCheck.Unlock();

        PassIndicator.SetActive(GlobalConfig.LevelIsWon(Index, Type));
	}
	
	void Update ()
	{
	
	}

    public void Apply(Sprite sprite, int levelIndex)
    {
        LevelButton.image.sprite = sprite;
        Index = levelIndex;
    }

    public void OnClick()
    {
        GlobalConfig.CURRENT_LEVEL = Index;
        GlobalConfig.CURRENT_TYPE = Type;
        MenuInterface.Instance.Next();
    }
}
