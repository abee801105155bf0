/// <summary>
/// Holds the key that Localizator maps to the "Next reward" text.
/// </summary>
public static class RetentionRewardLogics
{
	public const string LOC_REWARD_KEY = "retention_reward_timer";
}
