using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of loaded objects by name. AddChild takes an idle object of the pool or loads a new one;
/// Despawner hides an object and keeps it for the next AddChild of its pool. A name that no pool has
/// is left alone.
/// </summary>
public class PoolGTool : MonoBehaviour
{
	static PoolGTool father;
	static Dictionary<string, List<Transform>> idle = new Dictionary<string, List<Transform>>();
	static Dictionary<string, List<Transform>> spawned = new Dictionary<string, List<Transform>>();
	static Dictionary<Transform, Transform> poolParents = new Dictionary<Transform, Transform>();

	/// <summary>
	/// YT above zero despawns the object after that many seconds. The object keeps the prefab's own
	/// scale and sits at the parent's origin.
	/// </summary>
	public static Transform AddChild(string path, string prefabName, string poolName, float YT, Transform parent, Transform pos, Transform poolParent)
	{
		if (!idle.ContainsKey(poolName)) {
			idle[poolName] = new List<Transform>();
			spawned[poolName] = new List<Transform>();
		}
		List<Transform> pool = idle[poolName];
		pool.RemoveAll(t => t == null);
		Transform tr = null;
		Vector3 scale = Vector3.one;
		if (pool.Count > 0) {
			tr = pool[0];
			pool.RemoveAt(0);
			scale = tr.localScale;
		} else {
			GameObject prefab = (GameObject)Resources.Load(path + prefabName);
			if (prefab == null) Debug.LogError("找不到预制路径为:" + path + prefabName);
			tr = ((GameObject)Object.Instantiate(prefab)).transform;
			scale = prefab.transform.localScale;
		}
		tr.parent = parent;
		tr.localPosition = pos ? pos.localPosition : Vector3.zero;
		tr.localEulerAngles = Vector3.zero;
		tr.localScale = scale;
		tr.gameObject.SetActive(true);
		spawned[poolName].Add(tr);
		poolParents[tr] = poolParent;
		if (YT > 0) GetFather().StartCoroutine(DespawnerLater(poolName, tr, YT));
		return tr;
	}

	static IEnumerator DespawnerLater(string poolName, Transform tr, float YT)
	{
		yield return new WaitForSeconds(YT);
		Despawner(poolName, tr);
	}

	public static void Despawner(string poolName, Transform tr)
	{
		if (tr == null || !spawned.ContainsKey(poolName) || !spawned[poolName].Remove(tr)) return;
		tr.gameObject.SetActive(false);
		Transform poolParent = poolParents[tr];
		tr.parent = poolParent ? poolParent : GetPoolModelFather();
		idle[poolName].Add(tr);
	}

	public static void DespawnerPool(string poolName)
	{
		if (!spawned.ContainsKey(poolName)) return;
		foreach (Transform tr in spawned[poolName].ToArray()) Despawner(poolName, tr);
	}

	public static Transform GetPoolModelFather()
	{
		return GetFather().transform;
	}

	static PoolGTool GetFather()
	{
		if (father == null) {
			GameObject obj = new GameObject("PoolModelFather");
			DontDestroyOnLoad(obj);
			father = (PoolGTool)obj.AddComponent(typeof(PoolGTool));
		}
		return father;
	}
}
