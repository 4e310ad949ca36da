using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// Builds the views of the current scene under its "UIRoot" canvas, one instance per prefab path.
	/// </summary>
	public class UIManager : Singleton<UIManager>
	{
		private Transform uiRoot;
		private Dictionary<string, BaseView> viewDictionary = new Dictionary<string, BaseView>();

		/// <summary>
		/// Called once per scene, before its first Push.
		/// </summary>
		public void Init()
		{
			uiRoot = GameObject.Find("UIRoot").transform;
			viewDictionary.Clear();
			Singleton<ContextManager>.Instance.Clear();
		}

		/// <summary>
		/// Returns the live view of the context; a missing or destroyed one is built anew and gets InitOnce.
		/// </summary>
		public BaseView GetSingleUI(BaseContext context)
		{
			UIType uiType = context.ViewType;
			BaseView view;
			if(!viewDictionary.TryGetValue(uiType.Path, out view) || view == null)
			{
				GameObject viewGO = GameObject.Instantiate(Resources.Load<GameObject>(uiType.Path), uiRoot);
				viewGO.name = uiType.Name;
				view = viewGO.GetComponent<BaseView>();
				viewDictionary[uiType.Path] = view;
				view.InitOnce(context);
			}
			return view;
		}
	}
}
