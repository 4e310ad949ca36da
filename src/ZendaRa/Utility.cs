using UnityEngine;

namespace ZendaRa
{
	public static class Utility
	{
		/// <summary>
		/// Screen width / height, set at start-up.
		/// </summary>
		public static float DeviceAspect { get; set; }

		/// <summary>
		/// The world x-range that the main camera shows: (left edge, right edge).
		/// </summary>
		public static Vector2 GetScreenWidthLimit()
		{
			Camera camera = Camera.main;
			float halfWidth = camera.orthographicSize * DeviceAspect;
			return new Vector2(camera.transform.position.x - halfWidth, camera.transform.position.x + halfWidth);
		}

		/// <summary>
		/// The store page is not part of this build; the request is logged.
		/// </summary>
		public static void RateUs()
		{
			Debugx.Log("Rate us");
		}

		public static void SendEmail(string address)
		{
			Application.OpenURL("mailto:" + address);
		}
	}
}
