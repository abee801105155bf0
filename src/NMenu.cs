using UnityEngine;

/// <summary>
/// Main menu overlay state: the settings button opens Settings, back returns to Normal.
/// </summary>
public class NMenu : MonoBehaviour
{
	public enum NMenuState
	{
		Normal,
		Settings,
	}

	public static NMenu Instance;

	public NMenuState State;

	void Awake()
	{
		Instance = this;
	}

	public void OnSettingsButton_Click()
	{
		State = NMenuState.Settings;
	}

	public void OnBackButton_Click()
	{
		State = NMenuState.Normal;
	}
}
