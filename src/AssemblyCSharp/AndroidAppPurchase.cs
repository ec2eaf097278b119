/*
 * Wraps the Google Play billing plugin behind IAppPurchase. The constructor hooks the plugin
 * callbacks, Initialize sends the key and queries the given product ids, and the inventory
 * callback turns the returned SKU details into ItemInformation and marks the object ready. Buying
 * takes two steps: Buy stores the id in a field and first asks the plugin to consume it. Either
 * consume callback then starts the real purchase of that stored id, and its success is passed on
 * as OnItemPurchased with the product id and purchase token.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class AndroidAppPurchase: IAppPurchase
	{
		private IAppPurchaseManager _purchaseManager;

		public AndroidAppPurchase()
		{
			// The plugin events are static, so each AndroidAppPurchase created adds its own set of
			// handlers.
			GoogleIABManager.queryInventorySucceededEvent += InitializationComplete;
			GoogleIABManager.purchaseSucceededEvent += PurchaseComplete;
			GoogleIABManager.consumePurchaseSucceededEvent += ConsumeComplete;
			GoogleIABManager.consumePurchaseFailedEvent += ConsumeFailed;
			GoogleIABManager.purchaseFailedEvent += obj => 
			{
				if(OnItemPurchasingError != null)
					OnItemPurchasingError(obj);
			};

			GoogleIAB.enableLogging(true);
		}

		void InitializationComplete (List<GooglePurchase> arg1, List<GoogleSkuInfo> arg2)
		{
			var a = new ItemInformation[arg2.Count];
			for(int i =0;i<arg2.Count;i++)
			{
				a[i] = new ItemInformation()
				{
					Id = arg2[i].productId,
					Description = arg2[i].description,
					Price = arg2[i].price,
					Title = arg2[i].title
				};
			}

			Items = a;
			isInitialized = true;

			if(OnInitializationComplete != null)
				OnInitializationComplete(a);
		}

		void PurchaseComplete (GooglePurchase obj)
		{
			if(OnItemPurchased != null)
				OnItemPurchased(new PurchaseInformation()
				{
					ItemId = obj.productId,
					PurchaseKey = obj.purchaseToken
				});
		}

		public string EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		private bool isInitialized;
		private string id = string.Empty;

		void ConsumeComplete (GooglePurchase obj)
		{
			// Runs after both consume success and consume failure, so the purchase of the stored
			// id starts either way.
			GoogleIAB.purchaseProduct(id);
		}

		void ConsumeFailed (string obj)
		{
			GoogleIAB.purchaseProduct(id);
		}

		public event Action<ItemInformation[]> OnInitializationComplete;
		public event Action<string> OnInitializationError;
		public event Action<PurchaseInformation> OnItemPurchased;
		public event Action OnItemPurchasingCancel;
		public event Action<string> OnItemPurchasingError;

		public bool IsInitialized {
			get {
				return isInitialized;
			}
			set {
				isInitialized = value;
			}
		}

		public ItemInformation[] Items {
			get;
			set;
		}

		public void Initialize(string[] ids)
		{
			GoogleIAB.init(EncodedPublicKey);
			GoogleIAB.queryInventory(ids);
		}

		public void RestorePurchases()
		{
		}

		public void Buy(string id)
		{
			this.id = id;
			GoogleIAB.consumeProduct(id);
		}
	}



}
