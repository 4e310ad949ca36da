using UnityEngine.SceneManagement;

namespace ZendaRa
{
	/// <summary>
	/// Scene changes. LastScene is static, as callers also use fresh instances.
	/// </summary>
	public class SMSceneManager : Singleton<SMSceneManager>
	{
		private static string lastScene;

		/// <summary>
		/// The scene that was active when LoadScreen was last called.
		/// </summary>
		public string LastScene
		{
			get
			{
				return lastScene;
			}
		}

		/// <summary>
		/// The context stack is cleared, since the views of this scene go with it.
		/// </summary>
		public void LoadScreen(string sceneName)
		{
			lastScene = SceneManager.GetActiveScene().name;
			Singleton<ContextManager>.Instance.Clear();
			SceneManager.LoadScene(sceneName);
		}
	}
}
