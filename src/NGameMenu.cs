/*
 * Keeps the last awoken NGameMenu as Instance and switches State between InGame and Pause on
 * button clicks. Restart reloads the current scene index, and Menu loads "menu", both through
 * CustomLevelLoader. OnWon passes GlobalConfig's current level and type to GlobalConfig.LevelWon.
 */
using UnityEngine;

/// <summary>
/// In-game menu state. Pause stops time; time runs again before any scene load.
/// </summary>
public class NGameMenu : MonoBehaviour
{
	public enum NGameMenuState
	{
		InGame,
		Pause,
	}

	public static NGameMenu Instance;

	public NGameMenuState State;

	void Awake()
	{
		Instance = this;
	}

	public void OnPauseButton_Click()
	{
		State = NGameMenuState.Pause;
		Time.timeScale = 0;
	}

	public void OnPlayBackButton_Click()
	{
		State = NGameMenuState.InGame;
		Time.timeScale = 1;
	}

	public void OnRestartButton_Click()
	{
		Time.timeScale = 1;
		CustomLevelLoader.LoadLevel(Application.loadedLevel);
	}

	public void OnMenuButton_Click()
	{
		Time.timeScale = 1;
		CustomLevelLoader.LoadLevel("menu");
	}

	public void OnWon()
	{
		GlobalConfig.LevelWon(GlobalConfig.CURRENT_LEVEL, GlobalConfig.CURRENT_TYPE);
	}
}
