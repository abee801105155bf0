/*
 * Holds the damage set for a bullet template; it has no behaviour of its own.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public int Damage;
}
