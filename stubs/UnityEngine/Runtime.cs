// Stand-in for Unity's player loop: object lifetime, messages, coroutines, Invoke, the frame step and the StandIn hooks (UnityEngine); not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// Stand-in-only hooks for the host and the tests.
	public static class StandIn
	{
		public const float FrameTime = 1f / 45f;

		public static void Step() => Engine.Step();
		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < n; i++) Engine.Step();
		}
		public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;
		public static void Reset() => Engine.Reset();
		public static string DataPath
		{
			get => Application.persistentDataPath;
			set { Application.dataPathValue = value; PlayerPrefs.Load(); }
		}
		public static GameObject[] Roots => Engine.Roots();
		public static bool Click(GameObject go) => Engine.AsEvent(() => EventSystems.Pointer.Click(go));
		public static void Drag(GameObject from, GameObject to) => Engine.AsEvent(() => { EventSystems.Pointer.Drag(from, to); return true; });
		public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);
		public static void SetMouse(bool down, Vector3 position) => Input.SetMouse(down, position);
		public static void PressGuiButton(string label) => GUI.pressed = label;
		// The player going to the background (true) or coming back (false), and quitting.
		public static void Pause(bool paused) => Engine.SendAll("OnApplicationPause", paused);
		public static void Quit() => Engine.SendAll("OnApplicationQuit");
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static bool inFrame;

		internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }
		internal static void Register(Component c) { if (c is MonoBehaviour mb) behaviours.Add(mb); }

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.go.IsLive) return;
			if (!mb.awoken) { mb.awoken = true; Messages.Send(mb, "Awake"); }
			if (mb.enabled && !mb.isOn && !mb.destroyed && mb.go.IsLive) { mb.isOn = true; Messages.Send(mb, "OnEnable"); }
		}

		internal static void Activate(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) { if (!g.IsLive) return; Wake(c); }
			foreach (Transform t in g.tr.children.ToArray())
				if (t.go.activeSelf && t.go.IsLive) Activate(t.go);
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					Coroutines.Stop(mb, co => true);
					if (mb.isOn) { mb.isOn = false; Messages.Send(mb, "OnDisable"); }
				}
			foreach (Transform t in g.tr.children.ToArray())
				if (t.go.activeSelf && !t.go.destroyed) Deactivate(t.go);
		}

		internal static void EnableChanged(MonoBehaviour mb)
		{
			if (mb.enabled) Wake(mb);
			else if (mb.isOn) { mb.isOn = false; Messages.Send(mb, "OnDisable"); }
		}

		internal static RectTransform MakeRect(GameObject g)
		{
			Transform old = g.tr;
			var rt = new RectTransform { go = g, parentT = old.parentT, localPos = old.localPos, localRot = old.localRot, localScl = old.localScl };
			rt.children.AddRange(old.children);
			foreach (Transform c in rt.children) c.parentT = rt;
			if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
			g.components[g.components.IndexOf(old)] = rt;
			g.tr = rt;
			old.destroyed = true;
			return rt;
		}

		internal static void Collect(GameObject g, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform t in g.tr.children) Collect(t.go, type, includeInactive, list);
		}

		internal static GameObject[] Roots() => objects.FindAll(g => !g.destroyed && g.tr.parentT == null).ToArray();

		internal static GameObject FindByName(string name)
		{
			if (name.IndexOf('/') < 0)
				return objects.Find(g => !g.destroyed && g.activeInHierarchy && g.name == name);
			bool rootOnly = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in objects)
			{
				if (g.destroyed || g.name != parts[0] || (rootOnly && g.tr.parentT != null)) continue;
				Transform t = parts.Length > 1 ? g.tr.Find(parts[1]) : g.tr;
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		internal static GameObject FindByTag(string tag) => objects.Find(g => !g.destroyed && g.activeInHierarchy && g.tag == tag);
		internal static GameObject[] FindAllByTag(string tag) => objects.FindAll(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject g && g.isAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject g)
			{
				if (g.IsLive) Deactivate(g);
				SendDestroy(g);
				if (g.destroyed) return;
				g.tr.parentT?.children.Remove(g.tr);
				MarkDestroyed(g);
			}
			else if (o is Transform)
				Debug.LogError("Destroying the transform component is not permitted.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					Coroutines.Stop(mb, co => true);
					if (mb.isOn) { mb.isOn = false; Messages.Send(mb, "OnDisable"); }
					if (mb.awoken) Messages.Send(mb, "OnDestroy");
					Invokes.Cancel(mb, null);
				}
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else
				o.destroyed = true;
		}

		static void SendDestroy(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Send(mb, "OnDestroy");
			foreach (Transform t in g.tr.children.ToArray()) SendDestroy(t.go);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) { Coroutines.Stop(mb, co => true); Invokes.Cancel(mb, null); }
			}
			foreach (Transform t in g.tr.children) MarkDestroyed(t.go);
		}

		static void ProcessDestroys()
		{
			for (int i = 0; i < pendingDestroys.Count; i++)
			{
				var p = pendingDestroys[i];
				if (p.Value > Time.time) continue;
				pendingDestroys.RemoveAt(i--);
				DestroyNow(p.Key);
			}
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void Step()
		{
			if (inFrame) throw new InvalidOperationException("StandIn.Step was called inside a frame.");
			inFrame = true;
			try
			{
				// Game time advances by the fixed FrameTime each step, whatever real time has
				// passed, unlike Unity's variable deltaTime.
				Time.Advance(StandIn.FrameTime);
				Input.BeginFrame();
				MonoBehaviour[] snap = behaviours.ToArray();
				// No FixedUpdate is ever sent, unlike Unity's player loop.
				foreach (MonoBehaviour mb in snap)
					if (!mb.destroyed && mb.isOn && !mb.started) { mb.started = true; Messages.Send(mb, "Start"); }
				foreach (MonoBehaviour mb in snap)
					if (!mb.destroyed && mb.isOn && mb.started) Messages.Send(mb, "Update");
				Coroutines.Tick(false);
				Invokes.Tick();
				DG.Tweening.DOTween.Tick(Time.deltaTime);
				Spine.Unity.SkeletonAnimation.TickAll(Time.deltaTime);
				// Physics and trigger messages run after Update and coroutines, whereas Unity runs
				// them in the fixed step before Update.
				Physics2D.Tick(Time.deltaTime);
				foreach (MonoBehaviour mb in snap)
					if (!mb.destroyed && mb.isOn && mb.started) Messages.Send(mb, "LateUpdate");
				// OnGUI is sent once per frame, and the pressed button is cleared after it. Unity
				// calls OnGUI several times a frame, once per GUI event.
				foreach (MonoBehaviour mb in snap)
					if (!mb.destroyed && mb.isOn && mb.started) Messages.Send(mb, "OnGUI");
				GUI.pressed = null;
				Coroutines.Tick(true);
				ProcessDestroys();
			}
			finally { inFrame = false; }
			SceneManager.LoadPending();
		}

		// Pointer events run as inside a frame (as the EventSystem's Update does), so a scene load they ask for waits for the frame's end.
		internal static bool AsEvent(Func<bool> send)
		{
			bool outer = inFrame;
			inFrame = true;
			try { return send(); }
			finally { inFrame = outer; }
		}

		internal static void SendAll(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.isOn) Messages.Send(mb, name, args);
		}

		internal static void Reset()
		{
			// As when the player quits: every object gets OnDisable and OnDestroy, so no listener outlives it.
			foreach (GameObject g in Roots()) DestroyNow(g);
			foreach (GameObject g in objects) MarkDestroyed(g);
			objects.Clear();
			behaviours.Clear();
			pendingDestroys.Clear();
			Coroutines.all.Clear();
			Invokes.entries.Clear();
			DG.Tweening.DOTween.tweens.Clear();
			Physics2D.contacts.Clear();
			Physics2D.cachedFrame = -1;
			Resources.cache.Clear();
			SceneManager.ResetState();
			Time.ResetTime();
			Input.ResetInput();
			GUI.pressed = null;
			Random.Reset();
			UnityEngine.Purchasing.UnityPurchasing.StandInPays = false;
			inFrame = false;
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most-derived method of the name (any access), as Unity finds message methods.
		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			if (cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsAbstract) { found = m; break; }
				if (found != null) break;
			}
			cache[key] = found;
			return found;
		}

		internal static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m != null) Call(mb, m, args);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args.Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return null;
		}

		// Runs any script callback, logging its exception so that the frame goes on.
		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.go.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
			co.stack.Push(routine);
			all.Add(co);
			Advance(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in all)
				if (ReferenceEquals(co.owner, owner) && !co.done && match(co)) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count > 0) continue;
					co.done = true;
					// As in Unity, a coroutine waiting on this one resumes at once.
					foreach (Coroutine w in all.ToArray())
						if (!w.done && w.kind == 4 && ReferenceEquals(w.waitFor, co)) Advance(w);
					return;
				}
				co.waitFor = null;
				co.custom = null;
				switch (top.Current)
				{
					case WaitForSeconds w: co.kind = 1; co.until = Time.time + w.seconds; return;
					case WaitForSecondsRealtime r: co.kind = 2; co.until = Time.realtimeSinceStartup + r.waitTime; return;
					case WaitForEndOfFrame _: co.kind = 3; co.frame = Engine.inFrame ? Time.frameCount : Time.frameCount + 1; return;
					case Coroutine c: co.kind = 4; co.waitFor = c; return;
					case CustomYieldInstruction cy: if (!cy.keepWaiting) continue; co.kind = 5; co.custom = cy; return;
					case IEnumerator e: co.stack.Push(e); continue;
					default: co.kind = 0; co.frame = Time.frameCount + 1; return;
				}
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (endOfFrame) return co.kind == 3 && co.frame <= Time.frameCount;
			switch (co.kind)
			{
				case 0: return co.frame <= Time.frameCount;
				case 1: return Time.time >= co.until;
				case 2: return Time.realtimeSinceStartup >= co.until;
				case 4: return co.waitFor.done;
				case 5: return !co.custom.keepWaiting;
				default: return false;
			}
		}

		internal static void Tick(bool endOfFrame)
		{
			foreach (Coroutine co in all.ToArray())
				if (!co.done && Ready(co, endOfFrame)) Advance(co);
			all.RemoveAll(c => c.done);
		}
	}

	internal static class Invokes
	{
		internal class Entry { internal MonoBehaviour owner; internal string name; internal float time, repeat; internal int frame; internal bool dead; }
		internal static readonly List<Entry> entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
		{
			if (Messages.FindMethod(owner.GetType(), name, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			entries.Add(new Entry { owner = owner, name = name, time = Time.time + time, repeat = repeat, frame = Time.frameCount });
		}

		internal static void Cancel(MonoBehaviour owner, string name)
		{
			foreach (Entry e in entries)
				if (ReferenceEquals(e.owner, owner) && (name == null || e.name == name)) e.dead = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string name) =>
			entries.Exists(e => !e.dead && ReferenceEquals(e.owner, owner) && (name == null || e.name == name));

		internal static void Tick()
		{
			foreach (Entry e in entries.ToArray())
			{
				if (e.dead || e.frame >= Time.frameCount || Time.time < e.time) continue;
				if (e.owner.destroyed) { e.dead = true; continue; }
				if (e.repeat > 0) e.time += e.repeat; else e.dead = true;
				Messages.Send(e.owner, e.name);
			}
			entries.RemoveAll(e => e.dead);
		}
	}
}
