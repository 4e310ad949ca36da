// Stand-in for Unity's SceneManager and Scene (UnityEngine.SceneManagement): scenes are builders the host registers through StandIn.RegisterScene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public bool IsValid() => name != null;
	}

	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string active, pending;

		public static Scene GetActiveScene() => new Scene { name = active ?? "" };

		public static void LoadScene(string sceneName)
		{
			if (!builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pending = sceneName;
			// Outside a frame the scene is built at once; Unity always defers a LoadScene call to
			// the next frame.
			if (!Engine.inFrame) LoadPending();
		}

		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			foreach (GameObject g in Engine.Roots())
				if (!g.dontDestroy) Engine.DestroyNow(g);
			active = name;
			builders[name]();
		}

		internal static void ResetState() { active = null; pending = null; }
	}
}
