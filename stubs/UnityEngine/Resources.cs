// Stand-in for Unity's Resources, assets (TextAsset, ScriptableObject, blank art placeholders) and PlayerPrefs (UnityEngine); not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Art types are never read from disk, so any path yields a named blank object, unlike
			// Unity, which returns null when no asset exists there.
			if (Art.IsArt(systemTypeInstance)) return Cached(path + "|" + systemTypeInstance.Name, () => Art.Make(systemTypeInstance, path));
			Object o = Cached(path, () => LoadFile(path));
			if (o is GameObject g && typeof(Component).IsAssignableFrom(systemTypeInstance)) return g.GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };
		public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { asset = Load(path, type) };
		public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load(path, typeof(T)) };
		/// <summary>
		/// Unloads nothing, unlike Unity.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
		public static T GetBuiltinResource<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		static Object Cached(string key, Func<Object> load)
		{
			if (cache.TryGetValue(key, out Object o) && !Object.IsNull(o)) return o;
			o = load();
			if (!ReferenceEquals(o, null)) cache[key] = o;
			return o;
		}

		static Object LoadFile(string path)
		{
			string file = Path.Combine(Root, path);
			if (File.Exists(file + ".txt"))
			{
				string text = File.ReadAllText(file + ".txt", new UTF8Encoding(false));
				if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
				return new TextAsset(text) { name = Path.GetFileName(path) };
			}
			if (File.Exists(file + ".prefab")) return AssetLoader.LoadPrefab(File.ReadAllText(file + ".prefab"), Path.GetFileName(path), path);
			if (File.Exists(file + ".asset")) return AssetLoader.LoadAsset(File.ReadAllText(file + ".asset"), Path.GetFileName(path), path);
			return null;
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text; }
		public string text => content;
		/// <summary>
		/// Re-encodes the loaded text, without its byte-order mark, as UTF-8, unlike Unity, which
		/// gives the file's raw bytes.
		/// </summary>
		public byte[] bytes => Encoding.UTF8.GetBytes(content);
		public override string ToString() => content;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Serial.FillEmpty(so, 0);
			Awake(so);
			return so;
		}
		internal static void Awake(ScriptableObject so)
		{
			foreach (string m in new[] { "Awake", "OnEnable" })
			{
				var mi = Messages.FindMethod(so.GetType(), m, 0);
				if (mi != null) Messages.Call(so, mi, new object[0]);
			}
		}
	}

	// Blank art: only the name is kept.
	internal static class Art
	{
		internal static bool IsArt(Type t) => t == typeof(Sprite) || typeof(Texture).IsAssignableFrom(t) || t == typeof(AudioClip) || t == typeof(Font)
			|| t == typeof(Material) || t == typeof(Shader) || t == typeof(RuntimeAnimatorController) || t == typeof(AnimationClip);
		internal static Object Make(Type t, string path)
		{
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = Path.GetFileName(path);
			return o;
		}
	}

	public class Sprite : Object
	{
		Texture2D tex;
		public Texture2D texture => tex ??= new Texture2D(1, 1) { name = name };
		/// <summary>
		/// Always one unit square, unlike Unity, which gives the sprite's pixel rectangle in its
		/// texture.
		/// </summary>
		public Rect rect => new Rect(0, 0, 1, 1);
	}
	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}
	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class AudioClip : Object { }
	public class Font : Object { }
	public class Shader : Object
	{
		/// <summary>
		/// Never returns null; Unity returns null for a shader name it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}
	public class Material : Object
	{
		internal Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
	}
	public class AnimationClip : Object { }
	public class RuntimeAnimatorController : Object
	{
		/// <summary>
		/// Always empty, unlike Unity, which lists the controller's clips.
		/// </summary>
		public AnimationClip[] animationClips => new AnimationClip[0];
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		internal static void Load()
		{
			store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
		}
		static Store S { get { if (store == null) Load(); return store; } }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(S));
		}
		static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

		/// <summary>
		/// Each setter writes the whole store to disk at once, unlike Unity, which writes on Save
		/// or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); S.strings[key] = value ?? ""; Save(); }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => S.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => S.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => S.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
		public static void DeleteKey(string key) { Remove(key); Save(); }
		public static void DeleteAll() { store = new Store(); Save(); }
	}
}
