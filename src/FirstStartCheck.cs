/// <summary>
/// True on the first Play ever, then false; the answer is kept in prefs.
/// </summary>
public static class FirstStartCheck
{
	private static string KEY_STARTED = "FIRST_START_DONE";

	public static bool IsFirstStart()
	{
		if (PlayerPrefsHelper.GetInt(KEY_STARTED, 0) == 1)
			return false;

		PlayerPrefsHelper.SetInt(KEY_STARTED, 1);
		return true;
	}
}
