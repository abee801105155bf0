/*
 * Forwards scene loads by index or by name to Application.LoadLevel unchanged.
 */
using UnityEngine;

public static class CustomLevelLoader
{
	public static void LoadLevel(int index)
	{
		Application.LoadLevel(index);
	}

	public static void LoadLevel(string name)
	{
		Application.LoadLevel(name);
	}
}
