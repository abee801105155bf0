/*
 * Acts as a level entry. At Start it enables the button if the standard run is unlocked or the
 * override applies, and shows progress as n/2, marking the level passed at 2. StartSelect hands
 * its sprites and index to MenuInterface and starts mode selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectorInterface : MonoBehaviour
{
    public MenuInterface Menu;
    public Text ProgressText;
    public GameObject PassIndicator;

    public Sprite LevelSprite;
    public Sprite LevelSprite2;
    public int LevelIndex;

    private Button button;

    // Use this for initialization
    void Start()
    {
        button = GetComponent<Button>();
        button.interactable = GlobalConfig.LevelIsUnlocked(LevelIndex, ELevelType.Stardard) || UnlockCheck.Unlock();

        var progress = GlobalConfig.GetLevelProgress(LevelIndex);
        ProgressText.text = progress + "/2";

        PassIndicator.SetActive(progress >= 2);
    }

    public void StartSelect()
    {
        Menu.LevelSprite = LevelSprite;
        Menu.LevelSprite2 = LevelSprite2;
        Menu.LevelIndex = LevelIndex;

        Menu.StartModeSelect();
    }
}
