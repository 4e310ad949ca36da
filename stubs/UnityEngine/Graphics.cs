// Stand-in for Unity's renderers, Camera, Canvas, Animator, ParticleSystem, AudioSource and RectTransformUtility (UnityEngine); nothing is drawn, and a sound is only logged.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	// Screen and world coordinates are the same here.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.FindAllByTag("MainCamera"))
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			// Always succeeds. Unity returns false when the ray misses the rect's plane.
			worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect != null ? rect.position.z : 0);
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		/// <summary>
		/// Empty, so the Animator never changes state, unlike Unity's Animator.Play.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play() { Debug.Log("sound: play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : "")); }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + (clip == null ? "nothing" : clip.name)); }
	}
}
