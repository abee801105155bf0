/*
 * Steps the menu through UIController states: start, car select, level select, mode select, then
 * level load. Next and Back move one state at a time, and Next does nothing while the buy panel is
 * shown. Level entries fill LevelIndex and both sprites; StartModeSelect then passes them to the
 * two mode selectors before advancing.
 */
using UnityEngine;

public class MenuInterface : MonoBehaviour
{
    public static MenuInterface Instance;

    public int LevelIndex;
    public Sprite LevelSprite;
    public Sprite LevelSprite2;

	//Mode select
	public LevelSelectorElement[] ModeSelectors;

	//UI Controller
	public UIController UI;

	// Use this for initialization
	void Start ()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update ()
	{
	
	}

	#region NEW

	public void PlayButton_Click()
	{
	    // On a first start the selection screens are skipped, and the level loads with whatever
	    // GlobalConfig already holds.
	    if (FirstStartCheck.IsFirstStart())
	    {
	        StartGame();
	    }
	    else
	    {
		    UI.ChangeState(EState.MenuCarSelect);
	    }
	}

	public void Back()
	{
		switch (UI.CurrentState)
		{
			case EState.MenuCarSelect:
				UI.ChangeState(EState.MenuStart);
				break;
			case EState.MenuLevelSelect:
				UI.ChangeState(EState.MenuCarSelect);
				break;
			case EState.MenuModeSelect:
				UI.ChangeState(EState.MenuLevelSelect);
				break;
		}
	}

    private bool CanNext()
    {
        if (BuyPanelInterface.Instance.Shown)
            return false;

        return true;
    }

	public void Next()
	{
        if (!CanNext())
            return;

		switch (UI.CurrentState)
		{
			case EState.MenuCarSelect:
				UI.ChangeState(EState.MenuLevelSelect);
				break;
			case EState.MenuLevelSelect:
				UI.ChangeState(EState.MenuModeSelect);
				break;
			case EState.MenuModeSelect:
			    StartGame();
				break;
		}
	}

    private void StartGame()
    {
        // Difficulty is overwritten only when starting from the mode screen; a first-start launch
        // keeps the current CURRENT_DIFFICULTY.
        if(UI.CurrentState == EState.MenuModeSelect)
        {
            if (GlobalConfig.CURRENT_TYPE == ELevelType.Stardard)
                GlobalConfig.CURRENT_DIFFICULTY = EDifficulty.Normal;

            if (GlobalConfig.CURRENT_TYPE == ELevelType.Hard)
                GlobalConfig.CURRENT_DIFFICULTY = EDifficulty.Hard;
        }

        Debug.Log("Start game: Level: " + GlobalConfig.CURRENT_LEVEL + " Type: " + GlobalConfig.CURRENT_TYPE + " Difficulty: "+GlobalConfig.CURRENT_DIFFICULTY);
        // Level scenes follow the menu in build order: with the menu at build index 0 and
        // CURRENT_LEVEL 2, scene 3 loads.
        CustomLevelLoader.LoadLevel(Application.loadedLevel + 1 + GlobalConfig.CURRENT_LEVEL);
    }

	public void StartModeSelect()
	{
        if (UI.CurrentState == EState.MenuLevelSelect)
		{
			ModeSelectors[0].Apply(LevelSprite, LevelIndex);
			ModeSelectors[1].Apply(LevelSprite2, LevelIndex);

			Next();
		}
	}

	#endregion
}
