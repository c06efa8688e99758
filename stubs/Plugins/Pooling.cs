// Stand-in for the two pooling plugins the game uses (not the real plugins): the pooling system
// (PoolingSystem, ...APS calls) hands out inactive copies of its prefabs by name and takes them back
// by deactivating them; the pool extension Recycle() gives an object back to that pool when it came
// from it and destroys it otherwise.
using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem : MonoBehaviour {
	public static PoolingSystem Instance;

	// The prefabs, looked up by name.
	public GameObject[] poolItems = new GameObject[0];

	// The copies this pool made, by prefab name.
	readonly Dictionary<string, List<GameObject>> made = new Dictionary<string, List<GameObject>>();

	void Awake()
	{
		Instance = this;
	}

	// Reuses an inactive copy of the named prefab made by this pool, or makes a new one; puts it at
	// the pose given and activates it.
	public GameObject InstantiateAPS(string itemType, Vector3 itemPosition, Quaternion itemRotation)
	{
		List<GameObject> copies;
		if (!made.TryGetValue(itemType, out copies))
			made[itemType] = copies = new List<GameObject>();
		copies.RemoveAll(c => c == null);
		foreach (GameObject c in copies) {
			if (!c.activeSelf) {
				c.transform.position = itemPosition;
				c.transform.rotation = itemRotation;
				c.SetActive(true);
				return c;
			}
		}
		foreach (GameObject prefab in poolItems) {
			if (prefab != null && prefab.name == itemType) {
				GameObject copy = (GameObject)Instantiate(prefab, itemPosition, itemRotation);
				copies.Add(copy);
				return copy;
			}
		}
		Debug.LogError("PoolingSystem: no pool item named " + itemType);
		return null;
	}

	// Deactivates a copy the pool made; destroys any other object.
	public static void DestroyAPS(GameObject myObject)
	{
		if (Instance != null && Instance.Made(myObject))
			myObject.SetActive(false);
		else
			Destroy(myObject);
	}

	internal bool Made(GameObject go)
	{
		foreach (List<GameObject> copies in made.Values)
			foreach (GameObject c in copies)
				if (ReferenceEquals(c, go))
					return true;
		return false;
	}
}

public static class ObjectPoolExtensions {
	public static void Recycle<T>(this T obj) where T : Component
	{
		PoolingSystem.DestroyAPS(obj.gameObject);
	}
}
