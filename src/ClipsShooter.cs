/*
 * Holds the bullet template object for a weapon; it has no behaviour of its own.
 */
using UnityEngine;

public class ClipsShooter : MonoBehaviour
{
	public GameObject BulletPrefab;
}
