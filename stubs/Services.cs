// Stand-ins for services that are not rebuilt. SafeAnalytics: the analytics service; each call only logs
// its event. UnlockCheck: the store's unlock-all purchase; it answers unpaid, and only a test may set it.
using UnityEngine;

public static class SafeAnalytics
{
	public static void LootAppend(string currency, int amount) => Debug.Log("Analytics: loot_append " + currency + " " + amount);
	public static void LootConsume(string currency, int amount, string item) => Debug.Log("Analytics: loot_consume " + currency + " " + amount + " " + item);
	public static void Custom(string eventName) => Debug.Log("Analytics: custom " + eventName);
	public static void LevelWin(string level, string type) => Debug.Log("Analytics: level_win " + level + " " + type);
}

public static class UnlockCheck
{
	internal static bool paid;

	public static bool Unlock() => paid;
}
