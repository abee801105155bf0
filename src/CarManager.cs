using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Links a car's parts and keeps the list of cars in play. The player's car is tagged "Player"; any
/// other car is a bot and registers with the BotManager of the scene, if there is one.
/// </summary>
public class CarManager : MonoBehaviour
{
	public static CarManager PlayerInstance;
	public static List<CarManager> Instances = new List<CarManager>();

	public CarSetup Setup;

	[Header("Parts")]
	public Renderer ObjectRenderer;
	public Destroyable DestroyableObject;
	public AIFollower AIFollower;
	public TargetSelector Selector;

	[Header("Weapons")]
	public Weapon[] FirstWeapons;
	public Weapon[] SecondWeapons;

	[HideInInspector]
	public Weapon FirstWeapon;
	[HideInInspector]
	public Weapon SecondWeapon;

	void OnEnable()
	{
		Instances.Add(this);

		if (gameObject.tag == "Player")
			PlayerInstance = this;
		else if (BotManager.Instance)
			BotManager.Instance.Add(this);
	}

	void OnDisable()
	{
		Instances.Remove(this);

		if (gameObject.tag != "Player" && BotManager.Instance)
			BotManager.Instance.Remove(this);
	}

	/// <summary>
	/// Mounts the weapons that Setup names and hides the others.
	/// </summary>
	public void DoSetup()
	{
		FirstWeapon = Mount(FirstWeapons, Setup.FirstWeapon);
		SecondWeapon = Mount(SecondWeapons, Setup.SecondWeapon);
	}

	Weapon Mount(Weapon[] weapons, int index)
	{
		for (int i = 0; i < weapons.Length; i++)
		{
			weapons[i].gameObject.SetActive(i == index);
		}

		return index >= 0 && index < weapons.Length ? weapons[index] : null;
	}
}
