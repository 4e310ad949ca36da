// Stand-in for Unity's serializer: Instantiate's copy and the plain JSON prefab/asset forms (UnityEngine); not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serial
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly stubs = typeof(Object).Assembly;

		// Unity's rule: public or [SerializeField], not [NonSerialized], of a type it can store.
		internal static bool IsSerialized(FieldInfo f) =>
			!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsStorable(f.FieldType, true);

		static bool IsStorable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsStorable(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && IsStorable(t.GetGenericArguments()[0], false);
			// Any value type from the stub assembly counts as storable here, while Unity stores
			// only its own fixed set of built-in structs, such as vectors, colors and rects.
			if (t.IsValueType && t.Assembly == stubs) return true;
			return IsUserSerializable(t);
		}

		internal static bool IsUserSerializable(Type t) =>
			!t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
			&& !(t.Namespace ?? "").StartsWith("System") && t.Assembly != typeof(object).Assembly;

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (IsSerialized(f)) yield return f;
		}

		internal static object New(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth), i);
				return na;
			}
			if (v is IList list && t.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in list) nl.Add(Copy(e, map, depth));
				return nl;
			}
			// Past ten levels the clone shares the original's nested object, while Unity's
			// serializer stops at its depth limit of ten and carries no deeper data over.
			if (depth > 10 || (t.IsValueType && t.Assembly == stubs)) return v;
			object n = t.IsValueType ? v : New(t);
			CopyFields(v, n, map, depth + 1);
			return n;
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, depth));
		}

		// Unity gives a serialized array, list or class field a value when the data leaves it out.
		internal static void FillEmpty(object target, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (v == null)
				{
					if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
					else if (!t.IsValueType && IsUserSerializable(t)) { v = New(t); FillEmpty(v, depth + 1); f.SetValue(target, v); }
				}
				else if (!t.IsValueType && IsUserSerializable(t)) FillEmpty(v, depth + 1);
			}
		}

		internal static bool IsStubType(Type t) => t.Assembly == stubs;
	}

	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (!(original is GameObject) && !(original is Component))
			{
				var o = (Object)Serial.New(original.GetType());
				Serial.CopyFields(original, o, map, 0);
				o.name = original.name + "(Clone)";
				if (o is ScriptableObject so) ScriptableObject.Awake(so);
				return o;
			}
			GameObject src = original as GameObject ?? ((Component)original).go;
			GameObject copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) Serial.CopyFields(c, pair.Value, map, 0);
			Transform t = copy.tr;
			if (parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			if (parent == null || worldPositionStays)
			{
				t.position = src.tr.position;
				t.rotation = src.tr.rotation;
			}
			RegisterTree(copy);
			if (copy.IsLive) Engine.Activate(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name, false, src.tr is RectTransform) { layer = src.layer, tag = src.tag };
			g.SetActiveRaw(src.activeSelf);
			map[src] = g;
			map[src.tr] = g.tr;
			g.tr.localPos = src.tr.localPos;
			g.tr.localRot = src.tr.localRot;
			g.tr.localScl = src.tr.localScl;
			if (src.tr is RectTransform srt) Serial.CopyFields(srt, g.tr, map, 0);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				if (c is Behaviour b) ((Behaviour)n).on = b.on;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.tr.children)
			{
				GameObject cg = CloneTree(child.go, map);
				cg.tr.parentT = g.tr;
				g.tr.children.Add(cg.tr);
			}
			return g;
		}

		static void RegisterTree(GameObject g)
		{
			Engine.Register(g);
			foreach (Component c in g.components) Engine.Register(c);
			foreach (Transform t in g.tr.children) RegisterTree(t.go);
		}
	}

	internal static class AssetLoader
	{
		static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
		static readonly string[] nodeKeys = { "active", "tag", "layer", "position" };

		class Ctx
		{
			internal string where;
			internal Dictionary<string, GameObject> nodes;
		}

		internal static GameObject LoadPrefab(string json, string name, string path)
		{
			using JsonDocument doc = JsonDocument.Parse(json, options);
			var ctx = new Ctx { where = path + ".prefab", nodes = new Dictionary<string, GameObject>() };
			GameObject root = new GameObject(name, true, false);
			ctx.nodes[""] = root;
			var fills = new List<KeyValuePair<Component, JsonElement>>();
			foreach (JsonProperty node in doc.RootElement.EnumerateObject())
			{
				GameObject g = Node(ctx, node.Name);
				foreach (JsonProperty p in node.Value.EnumerateObject())
				{
					switch (p.Name)
					{
						case "active": g.SetActiveRaw(p.Value.GetBoolean()); continue;
						case "tag": g.tag = p.Value.GetString(); continue;
						case "layer": g.layer = p.Value.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(p.Value.GetString()) : p.Value.GetInt32(); continue;
						case "position": g.tr.localPos = (Vector3)Convert(p.Value, typeof(Vector3), ctx); continue;
					}
					Type type = ComponentType(p.Name, ctx);
					Component c = type == typeof(RectTransform) || type == typeof(Transform) ? g.AddComponent(type)
						: g.components.Find(x => x.GetType() == type) ?? g.AddComponent(type);
					fills.Add(new KeyValuePair<Component, JsonElement>(c, p.Value.Clone()));
				}
			}
			foreach (var f in fills) SetMembers(f.Key, f.Value, ctx);
			foreach (GameObject g in ctx.nodes.Values)
				foreach (Component c in g.components) if (!(c is Transform)) Serial.FillEmpty(c, 0);
			return root;
		}

		static GameObject Node(Ctx ctx, string path)
		{
			if (ctx.nodes.TryGetValue(path, out GameObject g)) return g;
			int slash = path.LastIndexOf('/');
			GameObject parent = Node(ctx, slash < 0 ? "" : path.Substring(0, slash));
			g = new GameObject(path.Substring(slash + 1), true, false);
			g.tr.parentT = parent.tr;
			parent.tr.children.Add(g.tr);
			ctx.nodes[path] = g;
			return g;
		}

		internal static ScriptableObject LoadAsset(string json, string name, string path)
		{
			using JsonDocument doc = JsonDocument.Parse(json, options);
			var ctx = new Ctx { where = path + ".asset" };
			foreach (JsonProperty p in doc.RootElement.EnumerateObject())
			{
				Type t = FindType(p.Name, false);
				if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t))
					throw new InvalidDataException(ctx.where + ": no ScriptableObject type named '" + p.Name + "'.");
				var so = (ScriptableObject)Activator.CreateInstance(t, true);
				SetMembers(so, p.Value, ctx);
				Serial.FillEmpty(so, 0);
				so.name = name;
				ScriptableObject.Awake(so);
				return so;
			}
			throw new InvalidDataException(ctx.where + ": empty asset.");
		}

		static Dictionary<string, List<Type>> types;
		static Type FindType(string name, bool componentsOnly)
		{
			for (int pass = 0; pass < 2; pass++)
			{
				if (types == null || pass == 1)
				{
					types = new Dictionary<string, List<Type>>();
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						if (a.IsDynamic) continue;
						Type[] all;
						try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
						foreach (Type t in all)
						{
							if (t == null) continue;
							foreach (string key in new[] { t.Name, t.FullName })
							{
								if (key == null) continue;
								if (!types.TryGetValue(key, out var l)) types[key] = l = new List<Type>();
								if (!l.Contains(t)) l.Add(t);
							}
						}
					}
				}
				if (types.TryGetValue(name, out var list))
				{
					var found = componentsOnly ? list.FindAll(t => typeof(Component).IsAssignableFrom(t)) : list.FindAll(t => t.FullName == name);
					if (found.Count == 1) return found[0];
					if (found.Count > 1) throw new InvalidDataException("Type name '" + name + "' is ambiguous (" + string.Join(", ", found.ConvertAll(t => t.FullName)) + "); use the full name.");
				}
			}
			return null;
		}

		static Type ComponentType(string key, Ctx ctx) =>
			FindType(key, true) ?? throw new InvalidDataException(ctx.where + ": unknown component type '" + key + "'.");

		static void SetMembers(object target, JsonElement obj, Ctx ctx)
		{
			if (obj.ValueKind != JsonValueKind.Object) throw new InvalidDataException(ctx.where + ": " + target.GetType().Name + " needs an object of fields.");
			foreach (JsonProperty p in obj.EnumerateObject())
			{
				if (!SetMember(target, p.Name, p.Value, ctx))
					throw new InvalidDataException(ctx.where + ": " + target.GetType().FullName + " has no serialized field '" + p.Name + "'.");
			}
		}

		static bool SetMember(object target, string name, JsonElement v, Ctx ctx)
		{
			const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Declared);
				if (f != null && (Serial.IsSerialized(f) || Serial.IsStubType(t) && !f.IsStatic))
				{
					f.SetValue(target, Convert(v, f.FieldType, ctx));
					return true;
				}
				PropertyInfo p = Serial.IsStubType(t) ? t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly) : null;
				if (p != null && p.CanWrite)
				{
					p.SetValue(target, Convert(v, p.PropertyType, ctx));
					return true;
				}
			}
			return false;
		}

		static float[] Floats(JsonElement v, params string[] names)
		{
			var r = new List<float>();
			if (v.ValueKind == JsonValueKind.Array)
				foreach (JsonElement e in v.EnumerateArray()) r.Add(e.GetSingle());
			else
				foreach (string n in names)
				{
					if (!v.TryGetProperty(n, out JsonElement e)) break;
					r.Add(e.GetSingle());
				}
			return r.ToArray();
		}
		static float At(float[] f, int i, float def) => i < f.Length ? f[i] : def;

		static object Convert(JsonElement v, Type t, Ctx ctx)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, ctx);
			string raw = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(string)) return raw;
			if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : Enum.Parse(t, raw, true);
			if (t == typeof(bool)) return bool.Parse(raw);
			if (t == typeof(float)) return float.Parse(raw, CultureInfo.InvariantCulture);
			if (t == typeof(double)) return double.Parse(raw, CultureInfo.InvariantCulture);
			if (t.IsPrimitive) return System.Convert.ChangeType(long.Parse(raw, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2)) { var f = Floats(v, "x", "y"); return new Vector2(At(f, 0, 0), At(f, 1, 0)); }
			if (t == typeof(Vector3)) { var f = Floats(v, "x", "y", "z"); return new Vector3(At(f, 0, 0), At(f, 1, 0), At(f, 2, 0)); }
			if (t == typeof(Vector4)) { var f = Floats(v, "x", "y", "z", "w"); return new Vector4(At(f, 0, 0), At(f, 1, 0), At(f, 2, 0), At(f, 3, 0)); }
			if (t == typeof(Color)) { var f = Floats(v, "r", "g", "b", "a"); return new Color(At(f, 0, 0), At(f, 1, 0), At(f, 2, 0), At(f, 3, 1)); }
			if (t == typeof(Color32)) { var f = Floats(v, "r", "g", "b", "a"); return new Color32((byte)At(f, 0, 0), (byte)At(f, 1, 0), (byte)At(f, 2, 0), (byte)At(f, 3, 255)); }
			if (t == typeof(Rect)) { var f = Floats(v, "x", "y", "width", "height"); return new Rect(At(f, 0, 0), At(f, 1, 0), At(f, 2, 0), At(f, 3, 0)); }
			if (t == typeof(Quaternion))
			{
				var f = Floats(v, "x", "y", "z", "w");
				return f.Length == 4 ? new Quaternion(f[0], f[1], f[2], f[3]) : Quaternion.Euler(At(f, 0, 0), At(f, 1, 0), At(f, 2, 0));
			}
			if (t == typeof(LayerMask))
			{
				if (v.ValueKind == JsonValueKind.Number) return (LayerMask)v.GetInt32();
				var names = new List<string>();
				if (v.ValueKind == JsonValueKind.Array) foreach (JsonElement e in v.EnumerateArray()) names.Add(e.GetString());
				else names.AddRange(raw.Split(','));
				return (LayerMask)LayerMask.GetMask(names.ConvertAll(s => s.Trim()).ToArray());
			}
			if (t.IsArray)
			{
				var items = new List<JsonElement>(v.EnumerateArray());
				Array a = Array.CreateInstance(t.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) a.SetValue(Convert(items[i], t.GetElementType(), ctx), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (JsonElement e in v.EnumerateArray()) l.Add(Convert(e, t.GetGenericArguments()[0], ctx));
				return l;
			}
			if (v.ValueKind == JsonValueKind.Object && (t.IsValueType || Serial.IsUserSerializable(t)))
			{
				object o = Serial.New(t);
				SetMembers(o, v, ctx);
				Serial.FillEmpty(o, 0);
				return o;
			}
			throw new InvalidDataException(ctx.where + ": cannot read " + v.ValueKind + " as " + t.FullName + ".");
		}

		static object Reference(string s, Type t, Ctx ctx)
		{
			if (string.IsNullOrEmpty(s)) return null;
			if (s.StartsWith("#"))
			{
				if (ctx.nodes == null || !ctx.nodes.TryGetValue(s.Substring(1), out GameObject g))
					throw new InvalidDataException(ctx.where + ": no node '" + s + "'.");
				if (t.IsAssignableFrom(typeof(GameObject))) return g;
				return g.GetComponent(t) ?? throw new InvalidDataException(ctx.where + ": node '" + s + "' has no " + t.Name + ".");
			}
			Object o = Resources.Load(s, t);
			if (Object.IsNull(o)) throw new InvalidDataException(ctx.where + ": no resource '" + s + "' of type " + t.Name + ".");
			return o;
		}
	}
}
