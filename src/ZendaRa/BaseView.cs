using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// A view driven by the ContextManager. The base does nothing: each view shows, hides or destroys itself.
	/// </summary>
	public abstract class BaseView : MonoBehaviour
	{
		/// <summary>
		/// Called once per view instance, before its first OnEnter.
		/// </summary>
		public virtual void InitOnce(BaseContext context)
		{
		}

		public virtual void OnEnter(BaseContext context)
		{
		}

		public virtual void OnExit(BaseContext context)
		{
		}

		public virtual void OnPause(BaseContext context)
		{
		}

		public virtual void OnResume(BaseContext context)
		{
		}
	}
}
