/*
 * Persistent bootstrap object. It loads the ZendaRaData asset, adds GameData and TimeManager, and
 * sets the clock from either the server or local time. It then adds the remaining manager
 * components and reports the outcome through loadEvent. With useServerTime on, the WWW request is
 * polled for up to NETWORK_TIMEOUT seconds while a second coroutine copies its progress into
 * progress. It also stores the rate-us and notification switches in PlayerPrefs, and both default
 * to on.
 */
using UnityEngine;
using System.Collections;

namespace ZendaRa
{
	public class ZendaRaFramework : MonoBehaviour
	{
		/// <summary>
		/// Measured in seconds and compared against the sum of Time.deltaTime in DoInitFramework.
		/// </summary>
		private const int NETWORK_TIMEOUT = 20;
		
		private static ZendaRaFramework instance;

		[HideInInspector] public float progress;

		[Tooltip("使用服务器时间，发布的时候选中")]
		public bool useServerTime;
		private WWW wwwTime;

		public string[] gameDataToLoad;
		
		public static string KEY_ALLOW_RATE_US = "allow_rate_us";
		
		private bool allowRateusPopup;
		
		private bool notificationSwitch;
		
		/// <summary>
		/// 加载事件。
		/// </summary>
		public System.Action<LoadEventType> loadEvent;
		
		
		public static ZendaRaFramework Instance
		{
			get
			{
				return instance;
			}
		}
		
		
		
		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			Application.targetFrameRate = 45;
		}
		
		/// <summary>
		/// Destroys any existing framework object before instantiating the prefab from the given
		/// Resources path. Awake on the new copy then reassigns instance.
		/// </summary>
		public static ZendaRaFramework Create(string path)
		{
			if(instance != null)
			{
				GameObject.Destroy(ZendaRaFramework.Instance.gameObject);
				instance = null;
			}

			GameObject zendaRaPrefab = Resources.Load<GameObject>(path);
			GameObject zendaRaGO = GameObject.Instantiate(zendaRaPrefab);
			DontDestroyOnLoad(zendaRaGO);
			return zendaRaGO.GetComponent<ZendaRaFramework>();
		}
		

		
		public bool AllowRateusPopup
		{
			get
			{
				return this.allowRateusPopup;
			}
			// Writes 1 or 0 under KEY_ALLOW_RATE_US so the choice survives restarts.
			set
			{
				if(value)
				{
					PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 1);
				}
				else
				{
					PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 0);
				}
				this.allowRateusPopup = value;
			}
		}
		
		/// <summary>
		/// Initializes [AllowRateusPopup] from the saved preference and the daily gift streak.
		/// </summary>
		public void InitGlobalValue()
		{
			if(!PlayerPrefs.HasKey(KEY_ALLOW_RATE_US))
			{
				PlayerPrefs.SetInt(KEY_ALLOW_RATE_US, 1);
			}
			
			// When the stored value is nonzero, the popup is allowed only once the DailyGift
			// streak reaches 4 periods. At a streak of 3 the field keeps its current value, which
			// is false on a fresh component.
			int allow = PlayerPrefs.GetInt(KEY_ALLOW_RATE_US);
			if(allow == 0)
			{
				allowRateusPopup = false;
			}
			else
			{
				// Relies on ClaimTimerHelper having been added earlier in DoInitFramework.
				var claimTimer = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
				if(claimTimer.ContinuePeriods >= 4)
				{
					allowRateusPopup = true;
				}
			}
		}
		
		void Start()
		{
			StartCoroutine(DoInitFramework());
			Utility.DeviceAspect = ((float)Screen.width)/((float)Screen.height);
		}
		
		public bool NotificationSwitch
		{
			get
			{
				return this.notificationSwitch;
			}
			set
			{
				this.notificationSwitch = value;
				if(this.notificationSwitch)
				{
					PlayerPrefs.SetInt("notification", 1);
				}
				else
				{
					PlayerPrefs.SetInt("notification", 0);
				}
			}
		}

		private void InitNotificationStatus()
		{
			if(!PlayerPrefs.HasKey("notification"))
			{
				PlayerPrefs.SetInt("notification", 1);
				this.notificationSwitch = true;
			}
			else
			{
				// Any nonzero stored value counts as on.
				this.notificationSwitch = PlayerPrefs.GetInt("notification") == 0 ? false : true;
			}
		}

		private IEnumerator GetLoadProgress()
		{
			while(!wwwTime.isDone)
			{
				yield return null;
				// Progress is read after each yield, so it lags the request by one frame.
				progress = wwwTime.progress;
			}
		}

		/// <summary>
		/// Returns false when no request exists, for example when useServerTime is off.
		/// </summary>
		public bool WWWTimeIsDone()
		{
			if(wwwTime != null)
			{
				return wwwTime.isDone;
			}
			return false;
		}

		
		/// <summary>
		/// 加载游戏数据，同步时间并初始化各管理器
		/// </summary>
		private IEnumerator DoInitFramework()
		{
			string zendaRaDataPath = "GameData/ZendaRaData";
			ResourceRequest resourceRequest = Resources.LoadAsync(zendaRaDataPath);
			yield return resourceRequest;

			ZendaRaData zendaRaData = resourceRequest.asset as ZendaRaData;
			zendaRaData.Init();
			Resources.UnloadUnusedAssets();

			GameData gd = gameObject.AddComponent<GameData>();
			gd.Init();

			TimeManager timeManager = gameObject.AddComponent<TimeManager>();
			if(useServerTime)
			{
				float networkTimer = 0;
				bool timeOut = false;
				wwwTime = Singleton<WebServerConnecter>.Instance.GetTimeStamp();
				Coroutine loadProgress = StartCoroutine(GetLoadProgress());
				// Example: at 45 fps each frame adds about 0.022 s, so the loop gives up after
				// roughly 900 frames, once the timer exceeds 20.
				while(!wwwTime.isDone)
				{
					if(networkTimer > NETWORK_TIMEOUT)
					{
						timeOut = true;
						break;
					}
					
					networkTimer += Time.deltaTime;
					yield return null;
				}

				// On a timeout or an error the coroutine ends before any manager is added, so
				// SUCCESS is never raised.
				if(timeOut)
				{
					StopCoroutine(loadProgress);
					wwwTime.Dispose();
					loadEvent?.Invoke(LoadEventType.NETWORK_TIMEOUT);
					yield break;
				}

				// An empty response body counts as a server error even when no error string is
				// set.
				if(!string.IsNullOrEmpty(wwwTime.error) || string.IsNullOrEmpty(wwwTime.text))
				{
					wwwTime.Dispose();
					loadEvent?.Invoke(LoadEventType.SERVER_ERROR);
					yield break;
				}

				WebDataModel.TimestampModel timeModel = JsonUtility.FromJson<WebDataModel.TimestampModel>(wwwTime.text);
				if(timeModel.status)
				{
					timeManager.TimeStamp = timeModel.time;
				}
				else
				{
					// Falls back to local seconds since TimeManager.TimeZeroPoint, as in the
					// useServerTime-off branch. Convert.ToInt32 rounds the value and throws
					// OverflowException outside the int range.
					timeManager.TimeStamp = System.Convert.ToInt32((System.DateTime.Now - TimeManager.TimeZeroPoint).TotalSeconds);
				}
			}
			else
			{
				timeManager.TimeStamp = System.Convert.ToInt32((System.DateTime.Now - TimeManager.TimeZeroPoint).TotalSeconds);
			}
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			gameObject.AddComponent<AudioManager>();
			gameObject.AddComponent<ClaimTimerHelper>();
			gameObject.AddComponent<PluginManager>();
			gameObject.AddComponent<GuideManager>();
			// XJIAPManager's Start reads GameData.Instance, which exists because GameData was
			// added above.
			gameObject.AddComponent<XJIAPManager>();
			gameObject.AddComponent<IapResultManager>();

			InitGlobalValue();
			InitNotificationStatus();

			yield return new WaitForEndOfFrame();
			
			// Only listeners attached before this point receive SUCCESS.
			if(loadEvent != null)
			{
				loadEvent(LoadEventType.SUCCESS);
				Debugx.Log("SUCCESS");
			}
		}
	}
}
