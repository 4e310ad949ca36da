/*
 * Base ScriptableObject with an empty virtual Init, which ZendaRaData calls on gameConfig.
 */
using UnityEngine;

namespace ZendaRa
{
	public class XJScriptableObject : ScriptableObject
	{
		/// <summary>
		/// 做一些预处理
		/// </summary>
		public virtual void Init()
		{
			
		}
	}
}
