/*
 * Holds one flag, OnlyTargetPlayer, and no selection logic of its own.
 */
using UnityEngine;

public class TargetSelector : MonoBehaviour
{
	public bool OnlyTargetPlayer;
}
