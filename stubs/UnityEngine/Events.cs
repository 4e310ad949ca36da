// Stand-in for Unity's UnityAction and UnityEvent (UnityEngine.Events); not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Only runtime listeners; they are not serialized, so a copy starts without them.
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal List<Delegate> calls = new List<Delegate>();
		public void RemoveAllListeners() => calls.Clear();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void Invoke()
		{
			foreach (Delegate d in calls.ToArray()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in calls.ToArray()) ((UnityAction<T0>)d)(arg0);
		}
	}
}
