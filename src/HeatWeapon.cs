/*
 * Holds current and maximum heat as plain floats, with no logic of its own that changes them.
 */
using UnityEngine;

public class HeatWeapon : MonoBehaviour
{
	public float CurrentHeat;
	public float MaxHeat;
}
