/*
 * Posts fake successful "iap_event" results from the keyboard. Holding F1 to F5 sends the Id of
 * iapProductList entry 0, 1, 2, 4 or 5 respectively.
 */
using UnityEngine;
using ZendaRa;

namespace ZendaRa
{
	/// <summary>
	/// Iap test.
	/// </summary>
	public class IapTest : MonoBehaviour {
		void Update()
		{
			// GetKey is true on every frame the key is held, so holding F1 for ten frames posts
			// ten events. The else-if chain sends at most one event per frame.
			if(Input.GetKey(KeyCode.F1))
			{
				Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[0].Id));
			}
			else if(Input.GetKey(KeyCode.F2))
			{
				Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[1].Id));
			}
			else if(Input.GetKey(KeyCode.F3))
			{
				Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[2].Id));
			}
			else if(Input.GetKey(KeyCode.F4))
			{
				Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[4].Id));
			}
			else if(Input.GetKey(KeyCode.F5))
			{
				Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[5].Id));
			}
		}
	}
}
