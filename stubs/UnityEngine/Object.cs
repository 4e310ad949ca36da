// Stand-in for Unity's Object and GameObject (UnityEngine); not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal readonly int id = nextId++;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, true);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Cloner.Instantiate(original, null, true);
			Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, true);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false);

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal Transform tr;
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, dontDestroy;
		bool selfActive = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false) { Engine.Register(this); }
		public GameObject(string name, params Type[] components) : this(name, false, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			Engine.Register(this);
			foreach (Type t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}
		internal GameObject(string name, bool asset, bool rect)
		{
			this.name = name;
			isAsset = asset;
			tr = rect ? new RectTransform() : new Transform();
			tr.go = this;
			components.Add(tr);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public int layer { get; set; }
		/// <summary>
		/// Accepts any string, and CompareTag just compares text. Unity throws when an undefined
		/// tag is set and logs an error when one is compared.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string t) => tag == t;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);
		internal bool IsLive => !destroyed && !isAsset && activeInHierarchy;
		internal void SetActiveRaw(bool v) { selfActive = v; }

		public void SetActive(bool value)
		{
			if (selfActive == value || destroyed) return;
			bool was = IsLive;
			selfActive = value;
			bool now = IsLive;
			if (was && !now) Engine.Deactivate(this);
			else if (!was && now) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			if (type == typeof(RectTransform)) return tr as RectTransform ?? Engine.MakeRect(this);
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type r in ((RequireComponent)a).types)
					if (r != null && GetComponent(r) == null) AddComponent(r);
			Component c = (Component)Activator.CreateInstance(type, true);
			Serial.FillEmpty(c, 0);
			c.go = this;
			components.Add(c);
			if (!isAsset) Engine.Register(c);
			if (c is Collider2D) Physics2D.cachedFrame = -1;
			if (IsLive) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component[] GetComponents(Type type) => components.FindAll(c => type.IsInstanceOfType(c)).ToArray();

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<Component>();
			Engine.Collect(this, typeof(T), includeInactive, list);
			return list.ConvertAll(c => (T)(object)c).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parentT)
				if (t.gameObject.activeInHierarchy)
				{
					T c = t.gameObject.GetComponent<T>();
					if (c != null) return c;
				}
			return default;
		}

		public static GameObject Find(string name) => Engine.FindByName(name);
		public static GameObject FindWithTag(string tag) => Engine.FindByTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.FindByTag(tag);
	}
}
