using System.Collections.Generic;

namespace ZendaRa
{
	/// <summary>
	/// The stack of open contexts. Each step calls its view at once, so a view may push or pop from inside its callbacks.
	/// </summary>
	public class ContextManager : Singleton<ContextManager>
	{
		private Stack<BaseContext> contextStack = new Stack<BaseContext>();

		/// <summary>
		/// Builds the view of the new context, pauses the view on top, then enters the new one. A view that
		/// can't be built leaves the stack as it was.
		/// </summary>
		public void Push(BaseContext nextContext)
		{
			BaseView nextView = Singleton<UIManager>.Instance.GetSingleUI(nextContext);
			if(contextStack.Count != 0)
			{
				BaseContext curContext = contextStack.Peek();
				Singleton<UIManager>.Instance.GetSingleUI(curContext).OnPause(curContext);
			}

			contextStack.Push(nextContext);
			nextView.transform.SetAsLastSibling();
			nextView.OnEnter(nextContext);
		}

		/// <summary>
		/// Exits the view on top, then resumes the one below it.
		/// </summary>
		public void Pop()
		{
			if(contextStack.Count != 0)
			{
				BaseContext curContext = contextStack.Pop();
				Singleton<UIManager>.Instance.GetSingleUI(curContext).OnExit(curContext);
			}

			if(contextStack.Count != 0)
			{
				BaseContext lastContext = contextStack.Peek();
				Singleton<UIManager>.Instance.GetSingleUI(lastContext).OnResume(lastContext);
			}
		}

		public BaseContext PeekOrNull()
		{
			if(contextStack.Count != 0)
			{
				return contextStack.Peek();
			}
			return null;
		}

		/// <summary>
		/// Drops every context without calling its view (the views go with the scene).
		/// </summary>
		public void Clear()
		{
			contextStack.Clear();
		}
	}
}
