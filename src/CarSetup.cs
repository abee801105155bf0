using UnityEngine;

/// <summary>
/// A car's loadout and its prices. Weapon indices pick from the car's weapon arrays; -1 means none.
/// </summary>
[System.Serializable]
public class CarSetup
{
	public int FirstWeapon = -1;
	public int SecondWeapon = -1;
	public bool HasArmor;
	public float ArmorDamageAdd = 1f;

	public int CarCost;
	public int FirstWeapon0Cost;
	public int FirstWeapon1Cost;
	public int SecondWeapon0Cost;
	public int SecondWeapon1Cost;
	public int ArmorCost;
}

[System.Serializable]
public class PrefabWithChance
{
	public GameObject Prefab;
	public float Chance;
}
