/*
 * Exposes the last awoken instance and an OnRespawn event for listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerRespawner : MonoBehaviour
{
	public static PlayerRespawner Instance;

	public UnityEvent OnRespawn = new UnityEvent();

	void Awake()
	{
		Instance = this;
	}
}
