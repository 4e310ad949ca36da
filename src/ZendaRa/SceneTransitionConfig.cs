namespace ZendaRa
{
	/// <summary>
	/// Scene changes play no transition in this build, so there is nothing to set up.
	/// </summary>
	[System.Serializable]
	public class SceneTransitionConfig
	{
		public void Init()
		{
		}
	}
}
