/*
 * Shows one UI panel per EState and keeps it in step with the NGameMenu singleton's pause state,
 * the game-end event and the Apple TV remote buttons. Update first mirrors the menu's state, then
 * handles Play and Menu presses; pause, resume and navigation are passed on to the menu.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
	public UIState[] States;
	
	public EState CurrentState;
	
	private NGameMenu nmenu;
	
	/* monobehaviour */
	void Awake()
	{
		// This runs in Awake so that only panels for the inspector-set state are active before any
		// Start.
		ChangeState(CurrentState);
	}

	// Use this for initialization
	void Start ()
	{	
		if (NGameMenu.Instance)
		{
			nmenu = NGameMenu.Instance;
		}
		
		if (GameEndHandler.Instance)
			GameEndHandler.Instance.GameEnd += HandleGameEnd;
	}
	
	/* handling */
	void HandleGameEnd(bool won)
	{
		ChangeState(EState.EndUI);
		
		// Only a won game (the time ran out) is recorded as a win.
		if (won)
			nmenu.OnWon();
	}

	// Update is called once per frame
	void Update ()
	{
		CheckState();
		AdvCheckPause();
	}
	
	void AdvCheckPause()
	{
		if (nmenu == null)
		{
			return;
		}
		
		if (AppleTVHandler.IsPlay())
		{
			if (CurrentState == EState.EndUI)
			{
				Restart();
			}
			
			if (CurrentState == EState.PauseUI)
			{
				Resume();
			}
		}

		
		if (AppleTVHandler.IsMenu())
		{
			if (CurrentState == EState.EndUI)
			{
				GoToMenu();
			}

			if (CurrentState == EState.GameUI)
			{
				Pause();
			}
			else
			if (CurrentState == EState.PauseUI)
			{
				GoToMenu();
			}
		}
	}
	
	void CheckState()
	{
		if (nmenu == null)
		{
			return;
		}
		
		if (nmenu.State == NGameMenu.NGameMenuState.Pause)
		{
			if (CurrentState != EState.PauseUI)
				Pause();
		}
		else
		if (nmenu.State == NGameMenu.NGameMenuState.InGame)
		{
			// EndUI is excluded so that an in-game menu state does not hide the end screen.
			if (CurrentState != EState.GameUI && CurrentState != EState.EndUI)
				Resume();
		}
	}
	
	public void Pause()
	{
		CDebug.Log("Pause");
		
		if (CurrentState != EState.PauseUI)
		{
			ChangeState(EState.PauseUI);

			nmenu.OnPauseButton_Click();
		}
	}
	
	public void Resume()
	{
		CDebug.Log("Resume");
		if (CurrentState != EState.GameUI)
		{
			ChangeState(EState.GameUI);

			nmenu.OnPlayBackButton_Click();
		}
	}
	
	public void Restart()
	{
		if (AppleTVHandler.IsOn)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		else
		{
			nmenu.OnRestartButton_Click();
		}
	}
	
	public void GoToMenu()
	{
		nmenu.OnMenuButton_Click();
	}
	
	public void ChangeState(EState newState)
	{
		for(int i = 0; i < States.Length; i++)
		{
			States[i].Obj.SetActive(States[i].State == newState);
		}
		
		CurrentState = newState;
	}
}
