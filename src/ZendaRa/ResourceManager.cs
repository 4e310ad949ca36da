using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// Pools of prefab copies, one pool per Resources path.
	/// </summary>
	public class ResourceManager : Singleton<ResourceManager>
	{
		Dictionary<string, Queue<GameObject>> pools = new Dictionary<string, Queue<GameObject>>();
		Dictionary<GameObject, string> poolNames = new Dictionary<GameObject, string>();

		/// <summary>
		/// The first call for a path fills its pool with initialPoolSize copies. An empty pool grows
		/// by one when autoResize, else gives null. The copy has componentType (added if the prefab
		/// lacks it) and is activated only when autoActive.
		/// </summary>
		public GameObject GetObjectFromPool(string poolName, bool autoResize, int initialPoolSize, System.Type componentType, bool autoActive)
		{
			Queue<GameObject> pool;
			if (!pools.TryGetValue(poolName, out pool))
			{
				pool = new Queue<GameObject>();
				pools.Add(poolName, pool);
				for (int i = 0; i < initialPoolSize; i++)
				{
					CreateObject(poolName, componentType);
				}
			}
			if (pool.Count == 0)
			{
				if (!autoResize)
				{
					return null;
				}
				CreateObject(poolName, componentType);
			}
			GameObject go = pool.Dequeue();
			go.GetComponent<PoolObject>().isPooled = false;
			if (autoActive)
			{
				go.SetActive(true);
			}
			return go;
		}

		void CreateObject(string poolName, System.Type componentType)
		{
			GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(poolName));
			if (go.GetComponent(componentType) == null)
			{
				go.AddComponent(componentType);
			}
			go.GetComponent<PoolObject>().InitOnce();
			poolNames.Add(go, poolName);
			ReturnObjectToPool(go, true);
		}

		/// <summary>
		/// deactivate false leaves the object visible (a trail may finish) while it waits.
		/// </summary>
		public void ReturnObjectToPool(GameObject go, bool deactivate)
		{
			PoolObject poolObject = go.GetComponent<PoolObject>();
			if (poolObject.isPooled)
			{
				return;
			}
			poolObject.isPooled = true;
			if (deactivate)
			{
				go.SetActive(false);
			}
			pools[poolNames[go]].Enqueue(go);
		}

		/// <summary>
		/// Forgets every pool; their objects belong to the scene that was left.
		/// </summary>
		public void ClearPool()
		{
			pools.Clear();
			poolNames.Clear();
		}
	}
}
