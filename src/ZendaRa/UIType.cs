namespace ZendaRa
{
	/// <summary>
	/// A view prefab: its Resources path, and its name (the last path segment).
	/// </summary>
	public class UIType
	{
		public string Path { get; private set; }
		public string Name { get; private set; }

		public UIType(string path)
		{
			Path = path;
			Name = path.Substring(path.LastIndexOf('/') + 1);
		}
	}
}
