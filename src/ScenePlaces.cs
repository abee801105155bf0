using UnityEngine;

/// <summary>
/// Parents for the objects spawned during play.
/// </summary>
public class ScenePlaces : MonoBehaviour
{
	public static ScenePlaces Instance;

	public Transform Particles;
	public Transform Bots;

	void Awake()
	{
		Instance = this;
	}
}
