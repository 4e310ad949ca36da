using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

namespace ZendaRa
{
	/// <summary>
	/// Registers every GameData product with Unity IAP as consumable under its IapKey. Purchase
	/// results are forwarded as "iap_event" notifications.
	/// </summary>
	public class XJIAPManager : MonoBehaviour, IStoreListener
	{
		private static XJIAPManager instance;
		private IStoreController controller;
		private IExtensionProvider extensions;
		private List<IapProduct> iapProductDataList;
		private Dictionary<string, IapProduct> iapIdProductDataDictionary;
		private Dictionary<string, IapProduct> iapKeyToProductDataDictionary;
		private Dictionary<string, string> iapKeyToIapIdDictionary;

		public static XJIAPManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// The last instance to wake wins. OnDestroy sets Instance back to null.
		/// </summary>
		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			instance = null;
		}

		void Start()
		{
			if (IsInitialized()) { return; }

			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			iapProductDataList = GameData.Instance.iapProductList;
			iapIdProductDataDictionary = GameData.Instance.iapProductDictionary;
			// IapKey must be unique across products, or ToDictionary throws and purchasing is
			// never initialized.
			iapKeyToProductDataDictionary = iapProductDataList.ToDictionary(dd => dd.IapKey, dd => dd);
			iapKeyToIapIdDictionary = iapProductDataList.ToDictionary(dd => dd.IapKey, dd => dd.Id);

			for(int i = 0;i < iapProductDataList.Count;i++)
			{
				var item = iapProductDataList[i];
				// The IapKey doubles as the store product id on both Google Play and Mac App
				// Store.
				builder.AddProduct(item.IapKey, ProductType.Consumable, new IDs(){{item.IapKey, GooglePlay.Name}, {item.IapKey, MacAppStore.Name}});
			}
			
			UnityPurchasing.Initialize(this, builder);
		}

		public void BuyProduct(string productId)
		{
			if(IsInitialized())
			{
				// productId is the game-side Id, translated to its IapKey for the store. An
				// unknown Id throws KeyNotFoundException.
				Product product = controller.products.WithID(iapIdProductDataDictionary[productId].IapKey);
				if (product != null && product.availableToPurchase)
				{
					Debugx.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					controller.InitiatePurchase(product);
				}
				else
				{
					Debugx.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else
			{
				Debugx.Log("BuyProductID FAIL. Not initialized.");
			}
		}

		/// <summary>
		/// Called when Unity IAP is ready to make purchases.
		/// </summary>
		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			this.controller = controller;
			this.extensions = extensions;
			foreach (var item in controller.products.all)
			{
				// Copies the localized price into the matching IapProduct. Store products without
				// a GameData entry are only logged.
				if (iapKeyToProductDataDictionary.ContainsKey(item.definition.id))
				{
					IapProduct data = iapKeyToProductDataDictionary[item.definition.id];
					data.Price = (float)item.metadata.localizedPrice;
					data.PriceTag = item.metadata.localizedPriceString;
				}
				else
				{
					Debugx.LogError("iap product List not contain this key:" + item.definition.id);
				}
			}

			// On Apple platforms we need to handle deferred purchases caused by Apple's Ask to Buy feature.
			// On non-Apple platforms this will have no effect; OnDeferred will never be called.
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
			{
				// A successful restore posts "non_consumable_restore" with null event args.
				var apple = extensions.GetExtension<IAppleExtensions> ();
				apple.RestoreTransactions((result) => {
				if(result)
				{
					Singleton<XJEventManager>.Instance.PostNotification("non_consumable_restore", this, null);
				}
					
				});
			}
			else
			{
				Debugx.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
		}
		
		/// <summary>
		/// Called when Unity IAP encounters an unrecoverable initialization error.
		///
		/// Note that this will not be called if Internet is unavailable; Unity IAP
		/// will attempt initialization until it becomes available.
		/// </summary>
		public void OnInitializeFailed(InitializationFailureReason error)
		{
		}

		/// <summary>
		/// Called when a purchase completes.
		/// 
		/// May be called at any time after OnInitialized().
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			// Maps the store id (IapKey) back to the game Id that iap_event listeners compare
			// against. Returning Complete means Unity IAP will not deliver this purchase again.
			string iapKey = iapKeyToIapIdDictionary[e.purchasedProduct.definition.id];
			Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, iapKey));
			return PurchaseProcessingResult.Complete;
		}
		
		/// <summary>
		/// Called when a purchase fails.
		/// </summary>
		public void OnPurchaseFailed(Product product, PurchaseFailureReason p)
		{
			// A failure carries the store id (IapKey), not the game Id.
			Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, new IapEventArgs(false, product.definition.id));
		}

		private bool IsInitialized()
		{
			// Only say we are initialized if both the Purchasing references are set.
			return controller != null && extensions != null;
		}
	}
}
