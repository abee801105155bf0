/*
 * Turns the first time-out or player-car destruction into a single GameEnd event, true for
 * time-out and false for destruction. ForceEnd fires the event directly, bypassing the once-only
 * flag.
 */
using UnityEngine;

public class GameEndHandler : MonoBehaviour 
{
	public static GameEndHandler Instance;

	public event BoolEvent GameEnd = delegate {};
	bool ended;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		GameMechanics.Instance.TimeEnded += HandleTimeEnded;
		GameMechanics.Instance.PlayerCarDestroyed += HandlePlayerCarDestroyed;
	}

	public void ForceEnd (bool parameter)
	{
		GameEnd (parameter);
	}

	void HandlePlayerCarDestroyed (CarManager man, CarManager other)
	{
		if (!ended) 
		{
			ended = true;
			GameEnd(false);
		}
	}

	void HandleTimeEnded ()
	{
		if (!ended) {
			ended = true;
			GameEnd(true);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
