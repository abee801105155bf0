/*
 * Groups a weapon's heat, shooter and clip components; CarManager mounts a weapon by activating
 * its object.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public HeatWeapon HeatWeapon;
	public HeatShooter HeatShooter;
	public ClipsShooter ClipsShooter;
}
