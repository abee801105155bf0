/*
 * Passes a message to Debug.Log only when Debug.isDebugBuild is on; otherwise it does nothing.
 */
using UnityEngine;

public static class CDebug
{
	public static void Log(object message)
	{
		if (Debug.isDebugBuild)
			Debug.Log(message);
	}
}
