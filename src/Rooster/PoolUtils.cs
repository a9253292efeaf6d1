/*
 * Recycles instances of Resources prefabs by key. Spawn takes the oldest pooled instance, or
 * instantiates and renames one, then places and activates it. Despawn deactivates an instance and
 * files it under its name.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace Rooster {
	public class PoolUtils {
		// Despawned instances by the name of their prefab in Resources
		static Dictionary<string, List<Transform>> pools = new Dictionary<string, List<Transform>>();

		public static T Spawn<T>(string name, Vector3 position, Quaternion rotation) where T : Component
		{
			return Spawn(name, position, rotation).GetComponent<T>();
		}

		public static Transform Spawn(string name, Vector3 position, Quaternion rotation)
		{
			List<Transform> pool = GetPool(name);
			// Pooled objects destroyed since they were despawned compare equal to null and are
			// dropped first.
			pool.RemoveAll(t => t == null);
			Transform trans;
			if (pool.Count > 0)
			{
				trans = pool[0];
				pool.RemoveAt(0);
			}
			else
			{
				GameObject obj = GameObject.Instantiate((GameObject)Resources.Load(name));
				// The rename replaces Instantiate's "(Clone)" name, so Despawn's lookup by name
				// returns it to this pool.
				obj.name = name;
				trans = obj.transform;
			}
			trans.position = position;
			trans.localRotation = rotation;
			trans.gameObject.SetActive(true);
			return trans;
		}

		public static void Despawn(Transform trans)
		{
			// Skipping inactive objects keeps one object from entering its pool twice.
			if (!trans.gameObject.activeSelf)
			{
				return;
			}
			trans.gameObject.SetActive(false);
			GetPool(trans.name).Add(trans);
		}

		public static void Despawn(Transform trans, float delay)
		{
			DOTween.Sequence().AppendInterval(delay).AppendCallback(delegate {
				Despawn(trans);
			});
		}

		static List<Transform> GetPool(string name)
		{
			if (!pools.ContainsKey(name))
			{
				pools[name] = new List<Transform>();
			}
			return pools[name];
		}
	}
}
