using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// Base of every object that ResourceManager pools.
	/// </summary>
	public class PoolObject : MonoBehaviour
	{
		/// <summary>
		/// True while the object waits in its pool; ResourceManager sets it.
		/// </summary>
		[System.NonSerialized]
		public bool isPooled;

		/// <summary>
		/// Called by ResourceManager once, right after the object is created.
		/// </summary>
		public virtual void InitOnce()
		{
		}
	}
}
