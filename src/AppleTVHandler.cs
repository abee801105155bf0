using UnityEngine;

/// <summary>
/// The Apple TV remote: Play/Pause is joystick button 15, Menu is joystick button 0.
/// </summary>
public static class AppleTVHandler
{
	public static bool IsOn
	{
		get { return Application.platform == RuntimePlatform.tvOS; }
	}

	public static bool IsPlay()
	{
		return Input.GetKeyDown(KeyCode.JoystickButton15);
	}

	public static bool IsMenu()
	{
		return Input.GetKeyDown(KeyCode.JoystickButton0);
	}
}
