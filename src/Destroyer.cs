/*
 * Destroys a car. It spawns a death effect when the car is visible or has no renderer, reports the
 * kill and the killer to GameMechanics, then recycles the game object. Kill does nothing while the
 * component is disabled.
 */
using UnityEngine;
using PathologicalGames;

public class Destroyer : MonoBehaviour
{
	[Header("Manager")]
	public CarManager Manager;

	[Header("Prefabs")]
	public GameObject Prefab;

	Renderer _objectRenderer;

	// Use this for initialization
	void Awake()
	{
		_objectRenderer = Manager.ObjectRenderer;
	}
	void Start()
	{
	
	}

	public void Kill(CarManager killer)
	{
		if(!enabled) return;

		if(Prefab)
		{
			if((_objectRenderer && _objectRenderer.isVisible) || !_objectRenderer)
			{
				GameObject go = Prefab.Spawn (transform.position, transform.rotation);
				go.transform.parent = ScenePlaces.Instance.Particles;
			}
		}

		GameMechanics.CarDestroy(Manager, killer);
		
		gameObject.Recycle();
	}
}
