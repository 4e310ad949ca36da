namespace ZendaRa
{
	/// <summary>
	/// A lazily created plain object, shared for the whole run (it outlives scene loads).
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}
