/*
 * Holds a car's AIMode, Ram or Shooter, and has no behaviour of its own.
 */
using UnityEngine;

public class AIFollower : MonoBehaviour
{
	public AIMode BotMode;
}
