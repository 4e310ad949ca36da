// Stand-in for Unity's Debug, Time, Application, Screen, Input, KeyCode, attributes, exceptions, yield instructions, JsonUtility, WWW and GUI (UnityEngine); not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string prefix, object message) =>
			Console.Out.WriteLine(prefix + (message?.ToString() ?? "Null").Replace("\r", "").Replace("\n", " | "));
		public static void Log(object message) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogException(Exception exception)
		{
			// The first frame outside the framework and the stand-in, else the first frame.
			string at = "";
			if (exception.StackTrace != null)
				foreach (string line in exception.StackTrace.Split('\n'))
				{
					string l = line.Trim();
					if (l.Length == 0) continue;
					if (at == "") at = " " + l;
					if (!l.StartsWith("at System.") && !l.StartsWith("at UnityEngine.") && !l.StartsWith("at DG.Tweening.")) { at = " " + l; break; }
				}
			Write("Exception: ", exception.GetType().Name + ": " + exception.Message + at);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; } = StandIn.FrameTime;
		public static float unscaledDeltaTime { get; private set; } = StandIn.FrameTime;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			unscaledTime += step;
			// Every clock moves by the step the host passes in, so realtimeSinceStartup is game
			// time here. In Unity it follows the wall clock.
			realtimeSinceStartup += step;
		}
		internal static void ResetTime()
		{
			deltaTime = unscaledDeltaTime = StandIn.FrameTime;
			time = unscaledTime = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		internal static string dataPathValue;
		public static string persistentDataPath
		{
			get
			{
				if (dataPathValue == null)
				{
					dataPathValue = Path.Combine(Path.GetTempPath(), "standin-persistent");
					Directory.CreateDirectory(dataPathValue);
				}
				return dataPathValue;
			}
		}
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate { get; set; } = -1;
		public static void Quit() => Debug.Log("Application.Quit");
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Always 1920 by 1080, unlike Unity, which reports the real window or display size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool mouseHeld;
		static bool mouseDownPending, mouseUpPending, mouseDown, mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		/// <summary>
		/// Only button 0 is tracked. Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

		internal static void SetMouse(bool pressed, Vector3 position)
		{
			mousePosition = position;
			if (pressed && !mouseHeld) { mouseHeld = true; mouseDownPending = true; }
			else if (!pressed && mouseHeld) { mouseHeld = false; mouseUpPending = true; }
		}

		internal static void BeginFrame()
		{
			// A key is held for one frame only. Keys queued before frame n are down and held in n,
			// and up in n+1. In Unity, GetKey stays true for as long as the key is pressed.
			up = held;
			held = new HashSet<KeyCode>(pendingKeys);
			down = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
			mouseDown = mouseDownPending;
			mouseUp = mouseUpPending;
			mouseDownPending = mouseUpPending = false;
		}

		internal static void ResetInput()
		{
			pendingKeys.Clear();
			held.Clear(); down.Clear(); up.Clear();
			mouseHeld = mouseDownPending = mouseUpPending = mouseDown = mouseUp = false;
			mousePosition = Vector3.zero;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public abstract class PropertyAttribute : Attribute { }
	public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
	public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
	}

	public class UnityException : Exception { public UnityException() { } public UnityException(string message) : base(message) { } }
	public class MissingComponentException : Exception { public MissingComponentException(string message) : base(message) { } }
	public class UnassignedReferenceException : Exception { public UnassignedReferenceException(string message) : base(message) { } }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		public float waitTime { get; set; }
		readonly float until;
		public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < until;
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int kind, frame;
		internal float until;
		internal Coroutine waitFor;
		internal CustomYieldInstruction custom;
		internal Coroutine() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => true;
	}

	public static class JsonUtility
	{
		static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// System.Text.Json also reads public properties and skips private [SerializeField] fields,
		/// which is the reverse of Unity's JsonUtility.
		/// </summary>
		public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
	}

	// A real HTTP GET. Unity's frames follow the clock, so when asked the request has had as long as the game has run since it began.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
		readonly System.Threading.CancellationTokenSource cancel = new System.Threading.CancellationTokenSource();
		readonly System.Threading.Tasks.Task<(string text, string error)> request;
		readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		readonly float startedAt = Time.realtimeSinceStartup;

		public WWW(string url) { request = Get(url, cancel.Token); }

		static async System.Threading.Tasks.Task<(string, string)> Get(string url, System.Threading.CancellationToken token)
		{
			try
			{
				using (var answer = await client.GetAsync(url, token).ConfigureAwait(false))
				{
					string body = await answer.Content.ReadAsStringAsync(token).ConfigureAwait(false);
					return (body, answer.IsSuccessStatusCode ? null : (int)answer.StatusCode + " " + answer.ReasonPhrase);
				}
			}
			catch (Exception e) { return ("", e.Message); }
		}

		public bool isDone
		{
			get
			{
				double behind = Time.realtimeSinceStartup - startedAt - clock.Elapsed.TotalSeconds;
				// Unlike Unity, reading isDone can block the caller until wall time catches up
				// with game time.
				if (!request.IsCompleted && behind > 0) request.Wait(TimeSpan.FromSeconds(behind));
				return request.IsCompleted;
			}
		}
		public float progress => isDone ? 1f : 0f;
		public string error => isDone ? request.Result.error : null;
		public string text => isDone ? request.Result.text : "";
		public override bool keepWaiting => !isDone;
		public void Dispose() => cancel.Cancel();
	}

	public static class GUI
	{
		// The label of the button the host presses in the next OnGUI pass.
		internal static string pressed;
		/// <summary>
		/// Draws nothing and ignores the rectangle. It is true only when the host set this label as
		/// pressed, where Unity returns true on a real click.
		/// </summary>
		public static bool Button(Rect position, string text) => text == pressed;
	}
}
