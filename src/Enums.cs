public enum EState
{
	MenuStart,
	MenuCarSelect,
	MenuLevelSelect,
	MenuModeSelect,
	GameUI,
	PauseUI,
	EndUI,
}

/// <summary>
/// Member names are saved keys (see GlobalConfig.KEY_PROGRESS), so the spelling stays.
/// </summary>
public enum ELevelType
{
	Stardard,
	Hard,
}

public enum EDifficulty
{
	Easy,
	Normal,
	Hard,
}

/// <summary>
/// Swipe is not the default value: a new TouchInfo starts with it, and TouchInterface fires a swipe
/// only when the type is not already Swipe.
/// </summary>
public enum ETouchEventType
{
	Stay,
	Swipe,
	Leaved,
}

public enum ESwipeDir
{
	ToLeft,
	ToRight,
	ToTop,
	ToBottom,
}

public enum AIMode
{
	Ram,
	Shooter,
}
