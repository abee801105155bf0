using System.Collections.Generic;

/// <summary>
/// Text for a key; a key with no entry is shown as it is.
/// </summary>
public static class Localizator
{
	static Dictionary<string, string> strings = new Dictionary<string, string>
	{
		{ RetentionRewardLogics.LOC_REWARD_KEY, "Next reward" },
	};

	public static string GetString(string key)
	{
		string text;
		return strings.TryGetValue(key, out text) ? text : key;
	}
}
