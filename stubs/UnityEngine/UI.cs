// Stand-in for Unity's UI package: Graphic, Image, Text, Outline, Button, CanvasScaler, GraphicRaycaster (UnityEngine.UI); nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public bool raycastTarget = true;
	}
	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		/// <summary>
		/// Empty here; Unity resizes the RectTransform to the sprite's native size.
		/// </summary>
		public virtual void SetNativeSize() { }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public Font font;
		public int fontSize = 14;
	}

	public abstract class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
		public Vector2 effectDistance = new Vector2(1, -1);
	}
	public class Outline : Shadow { }

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public virtual bool IsInteractable() => interactable;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>
		/// Ignores eventData; Unity reacts only to a left-button click.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			onClick.Invoke();
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public float matchWidthOrHeight;
	}

	public class GraphicRaycaster : UIBehaviour { }
}
