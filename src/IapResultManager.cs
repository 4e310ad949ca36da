/*
 * Credits in-app purchases to the first player profile by listening for the "iap_event"
 * notification posted by XJIAPManager and IapTest. For a successful result, the product Id is
 * matched against the first six recharge entries through the product dictionary. The matching
 * entry's diamondCount is then added to the profile's Coins. Failed results change nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using ZendaRa;

public class IapResultManager : MonoBehaviour
{
	void OnEnable()
	{
		Singleton<XJEventManager>.Instance.AddListener("iap_event", ProcessIapResult);
		Singleton<XJEventManager>.Instance.AddListener("non_consumable_restore", ProcessNonConsumableRestore);
	}
	
	void OnDisable()
	{
		Singleton<XJEventManager>.Instance.RemoveListener("iap_event", ProcessIapResult);
	}
	
	public void ProcessIapResult(object sender, EventArgs args)
	{
		var rechargeList = GameData.Instance.rechargeDataList;
		var iapProductDictionary = GameData.Instance.iapProductDictionary;

		// The cast assumes that anything posted on "iap_event" is an IapEventArgs; any other
		// EventArgs type throws InvalidCastException.
		IapEventArgs iapResult = (IapEventArgs)args;
		if(iapResult.Success)
		{
			// Entries are tried in order from 0 to 5 and the first match wins. An Id that matches
			// none of them reads all six, so rechargeList needs at least six entries, and each
			// rechargeId must be a dictionary key or the lookup throws. Example: if the Id matches
			// entry 2 and its diamondCount is 50, Coins rises from 100 to 150.
			if(iapResult.iapProductId == GameData.Instance.iapProductDictionary[rechargeList[0].rechargeId].Id)
			{
				GameData.Instance.profileList[0].Coins += rechargeList[0].diamondCount;
				// The ads switch runs on every matched purchase while the FIRST_PURCHASE_IS_OVER
				// key is absent, and this method never writes that key.
				if(!PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
				{
					PluginManager.Instance.SetDontShowAds();
				}
				Singleton<ContextManager>.Instance.Pop();
			}
			else if(iapResult.iapProductId == iapProductDictionary[rechargeList[1].rechargeId].Id)
			{
				GameData.Instance.profileList[0].Coins += rechargeList[1].diamondCount;
				if(!PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
				{
					PluginManager.Instance.SetDontShowAds();
				}
				Singleton<ContextManager>.Instance.Pop();
			}
			else if(iapResult.iapProductId == iapProductDictionary[rechargeList[2].rechargeId].Id)
			{
				GameData.Instance.profileList[0].Coins += rechargeList[2].diamondCount;
				if(!PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
				{
					PluginManager.Instance.SetDontShowAds();
				}
				Singleton<ContextManager>.Instance.Pop();
			}
			else if(iapResult.iapProductId == iapProductDictionary[rechargeList[3].rechargeId].Id)
			{
				GameData.Instance.profileList[0].Coins += rechargeList[3].diamondCount;
				if(!PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
				{
					PluginManager.Instance.SetDontShowAds();
				}
				Singleton<ContextManager>.Instance.Pop();
			}
			else if(iapResult.iapProductId == iapProductDictionary[rechargeList[4].rechargeId].Id)
			{
				GameData.Instance.profileList[0].Coins += rechargeList[4].diamondCount;
				if(!PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
				{
					PluginManager.Instance.SetDontShowAds();
				}
				Singleton<ContextManager>.Instance.Pop();
			}
			else if(iapResult.iapProductId == iapProductDictionary[rechargeList[5].rechargeId].Id)
			{
				GameData.Instance.profileList[0].Coins += rechargeList[5].diamondCount;
				if(!PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
				{
					PluginManager.Instance.SetDontShowAds();
				}
				Singleton<ContextManager>.Instance.Pop();
			}
		}
		
	}
	
	public void ProcessNonConsumableRestore(object sender, EventArgs args)
	{

	}
}
