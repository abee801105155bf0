/*
 * Holds the damage value that is set for each weapon; it has no behaviour of its own.
 */
using UnityEngine;

public class HeatShooter : MonoBehaviour
{
	public int Damage;
}
