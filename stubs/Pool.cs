// Stand-in for the PathologicalGames object pool, written from its callers: Spawn hands out a free copy
// of a prefab (or a new one), Recycle puts a copy back; an object no pool made is destroyed.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolExtensions
	{
		static readonly Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();
		static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

		public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
		{
			if (!free.TryGetValue(prefab, out var pool)) free[prefab] = pool = new List<GameObject>();
			pool.RemoveAll(go => !go);
			GameObject copy;
			if (pool.Count > 0)
			{
				copy = pool[0];
				pool.RemoveAt(0);
			}
			else
			{
				copy = Object.Instantiate(prefab);
				prefabOf[copy] = prefab;
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(true);
			return copy;
		}

		public static void Recycle(this GameObject copy)
		{
			if (!prefabOf.TryGetValue(copy, out var prefab))
			{
				Object.Destroy(copy);
				return;
			}
			copy.SetActive(false);
			if (!free[prefab].Contains(copy)) free[prefab].Add(copy);
		}
	}
}
