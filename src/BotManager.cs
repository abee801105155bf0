/*
 * Spawns bot cars at given transforms from a weighted prefab list and randomly sets each
 * registered car up as a shooter or a rammer, with optional armor. Awake builds a cumulative
 * chance table that GetPrefab samples. DoSpawn spawns only while CurrentBots is below MaxBots and
 * no car is within MinDistance. Add and Remove keep CurrentBots in step with the live bots.
 */
using UnityEngine;
using PathologicalGames;

public class BotManager : MonoBehaviour
{
	public static BotManager Instance;

	[Header("Prefabs")]
	public PrefabWithChance[] Prefabs;

	[Header("Common")]
	public float MinDistance = 15f;
	[Range(0f, 1f)]
	public float AutoTargetChance;
	[Range(0f, 1f)]
	public float ShooterChance;

	[Header("Shooter")]
	[Range(0f, 1f)]
	public float SArmorChance;
	[Range(0f, 1f)]
	public float SecondWeaponChance;

	[Header("Ram")]
	[Range(0f, 1f)]
	public float RArmorChance;

	public int CurrentBots;
	public int MaxBots;

	private float[] chances;
	private float r;

	void Awake()
	{
		Instance = this;

		chances = new float[Prefabs.Length];
		for(int i=0; i<Prefabs.Length; i++)
		{
			// These are running totals, so chances 0.5, 0.3 and 0.2 give 0.5, 0.8 and 1.0; the
			// last entry is the total weight.
			chances[i] = (i > 0 ? chances[i-1] : 0) + Prefabs[i].Chance;
		}
	}

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void DoSpawn(Transform t)
	{
		if(CanSpawn(t))
		{
			GameObject go = GetPrefab();
			if(go)
			{
				var b = go.Spawn(t.position, t.rotation);
				b.transform.parent = ScenePlaces.Instance.Bots;
			}
		}
	}

	GameObject GetPrefab()
	{
		// Scaling by the total means the weights need not sum to one. With totals 0.5, 0.8 and
		// 1.0, r = 0.6 picks index 1.
		r = Random.value * chances[chances.Length-1];

		for(int i=0; i<chances.Length; i++)
		{
			if(r < chances[i])
			{
				// A prefab with zero chance has an empty interval, so it is never returned.
				if(r > (i>0 ? chances[i-1] : 0f))
				{
					return Prefabs[i].Prefab;
				}
			}
		}

		return null;
	}

	public void Add(CarManager car)
	{
		car.AIFollower.BotMode = Random.value < ShooterChance ? AIMode.Shooter : AIMode.Ram;
		car.Selector.OnlyTargetPlayer = Random.value < AutoTargetChance;

		switch(car.AIFollower.BotMode)
		{
			case AIMode.Ram:
				// Rammers get -1 here, while shooters get weapon index 0 or 1.
				car.Setup.FirstWeapon = -1;
				car.Setup.HasArmor = Random.value < RArmorChance;
			break;

			case AIMode.Shooter:
				car.Setup.FirstWeapon = Random.value < SecondWeaponChance ? 1 : 0;
				car.Setup.HasArmor = Random.value < SArmorChance;
			break;
		}

		car.DoSetup();

		CurrentBots++;
	}
	public void Remove(CarManager car)
	{
		CurrentBots--;
	}

	public bool CanSpawn(Transform t)
	{
		return CurrentBots < MaxBots && CheckDistances(t.position);
	}
	bool CheckDistances(Vector3 pos)
	{
		for(int i=0; i<CarManager.Instances.Count; i++)
		{
			if(Vector3.Distance(pos, CarManager.Instances[i].transform.position) < MinDistance)
			{
				if(Debug.isDebugBuild)
				{
					Debug.Log("Can't spawn by distance!");
				}

				return false;
			}
		}
		return true;
	}
}
