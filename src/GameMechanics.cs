using UnityEngine;

public class GameMechanics : MonoBehaviour
{
	public static GameMechanics Instance;

	public event EmptyEvent TimeEnded = delegate {};
	public event CarDestroyedEvent PlayerCarDestroyed = delegate {};

	/// <summary>
	/// Seconds before the time runs out, scaled by the difficulty's time modifier.
	/// </summary>
	public float LevelTime = 120f;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Invoke("EndTime", LevelTime * GlobalConfig.GetTimeMod());
	}

	void EndTime()
	{
		TimeEnded();
	}

	public static void CarDestroy(CarManager car, CarManager killer)
	{
		if (car == CarManager.PlayerInstance && Instance)
		{
			Instance.PlayerCarDestroyed(car, killer);
		}
	}
}
