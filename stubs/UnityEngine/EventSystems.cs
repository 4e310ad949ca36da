// Stand-in for Unity's EventSystems: pointer handler interfaces, PointerEventData and the pointer that StandIn.Click/Drag drive (UnityEngine.EventSystems); not the engine.
using System;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class PointerEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		internal PointerEventData() { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public InputButton button { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerDrag { get; set; }
		internal GameObject pointerPress;
		public Camera pressEventCamera => Camera.main;
	}

	// Sends pointer events as the EventSystem does: to the first object up the parents that handles them.
	internal static class Pointer
	{
		static bool Handles<T>(Component c) => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled);

		static GameObject Handler<T>(GameObject go)
		{
			for (Transform t = go?.transform; t != null; t = t.parentT)
				if (t.gameObject.IsLive)
					foreach (Component c in t.gameObject.components) if (Handles<T>(c)) return t.gameObject;
			return null;
		}

		static GameObject Execute<T>(GameObject target, Action<T> call)
		{
			if (target == null) return null;
			foreach (Component c in target.components.ToArray())
				if (!c.destroyed && Handles<T>(c)) Messages.Guard(() => call((T)(object)c));
			return target;
		}

		/// <summary>
		/// Uses the transform position as the screen point and does no raycast, so a covering
		/// object never blocks the event, unlike Unity's EventSystem.
		/// </summary>
		static Vector2 ScreenPoint(GameObject go) => go.transform.position;

		internal static bool Click(GameObject go)
		{
			if (Object.IsNull(go) || !go.IsLive) { Debug.Log("StandIn.Click: '" + (go?.name ?? "null") + "' is not active"); return false; }
			var ev = new PointerEventData { position = ScreenPoint(go) };
			Input.mousePosition = ev.position;
			GameObject pressed = Execute<IPointerDownHandler>(Handler<IPointerDownHandler>(go), h => h.OnPointerDown(ev)) ?? Handler<IPointerClickHandler>(go);
			ev.pointerPress = pressed;
			Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(ev));
			GameObject click = Handler<IPointerClickHandler>(go);
			if (click == null || !ReferenceEquals(click, pressed)) return false;
			Execute<IPointerClickHandler>(click, h => h.OnPointerClick(ev));
			return true;
		}

		/// <summary>
		/// Runs the whole drag in one call, with no frames between steps, no drag threshold and no
		/// exit events. Unity spreads a drag over the frames it takes.
		/// </summary>
		internal static void Drag(GameObject from, GameObject to)
		{
			var ev = new PointerEventData { position = ScreenPoint(from) };
			// Held while the handlers run; the next frame sees only the release.
			Input.mouseHeld = true;
			Input.mousePosition = ev.position;
			ev.pointerPress = Execute<IPointerDownHandler>(Handler<IPointerDownHandler>(from), h => h.OnPointerDown(ev)) ?? Handler<IPointerClickHandler>(from);
			ev.pointerDrag = Handler<IDragHandler>(from) ?? Handler<IBeginDragHandler>(from);
			Execute<IBeginDragHandler>(ev.pointerDrag, h => h.OnBeginDrag(ev));
			ev.delta = ScreenPoint(to) - ev.position;
			ev.position = ScreenPoint(to);
			Input.mousePosition = ev.position;
			ev.pointerEnter = Execute<IPointerEnterHandler>(Handler<IPointerEnterHandler>(to), h => h.OnPointerEnter(ev)) ?? to;
			Execute<IDragHandler>(ev.pointerDrag, h => h.OnDrag(ev));
			Execute<IDropHandler>(Handler<IDropHandler>(to), h => h.OnDrop(ev));
			Execute<IEndDragHandler>(ev.pointerDrag, h => h.OnEndDrag(ev));
			Execute<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
			Input.SetMouse(false, ev.position);
		}
	}
}
