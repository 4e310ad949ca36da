using System;
using UnityEngine;

namespace ZendaRa
{
	/// <summary>
	/// The game clock (seconds since TimeZeroPoint) and the gameplay pause.
	/// </summary>
	public class TimeManager : MonoBehaviour
	{
		public static TimeManager Instance;

		public static readonly DateTime TimeZeroPoint = new DateTime(1970, 1, 1);

		private int timeStamp;
		private float timeStampSetAt;
		private bool isPaused;

		void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// The value last set plus the unscaled seconds since, so it keeps running while paused.
		/// </summary>
		public int TimeStamp
		{
			get
			{
				return timeStamp + (int)(Time.unscaledTime - timeStampSetAt);
			}
			set
			{
				timeStamp = value;
				timeStampSetAt = Time.unscaledTime;
			}
		}

		public bool IsPaused
		{
			get
			{
				return isPaused;
			}
		}

		public static float FrameTime
		{
			get
			{
				return Time.deltaTime;
			}
		}

		/// <summary>
		/// stopTime also stops scaled time (Time.timeScale 0).
		/// </summary>
		public void Pause(bool stopTime)
		{
			isPaused = true;
			if(stopTime)
			{
				Time.timeScale = 0;
			}
		}

		public void UnPause(bool startTime)
		{
			isPaused = false;
			if(startTime)
			{
				Time.timeScale = 1;
			}
		}
	}
}
