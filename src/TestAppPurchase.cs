/*
 * Works without a store: Initialize ignores the ids, fills in one fixed item and raises
 * OnInitializationComplete at once. Buy and RestorePurchases do nothing, so OnItemPurchased never
 * fires.
 */
using System;
using AssemblyCSharp;

public class TestAppPurchase: IAppPurchase
{
	public event Action<ItemInformation[]> OnInitializationComplete;
	public event Action<string> OnInitializationError;
	public event Action<PurchaseInformation> OnItemPurchased;
	public event Action OnItemPurchasingCancel;
	public event Action<string> OnItemPurchasingError;

	public bool IsInitialized {
		get;
		set;
	}
	public ItemInformation[] Items {
		get;
		set;
	}
	public void Initialize (string[] ids)
	{
		Items = new[]{
			new ItemInformation
			{
				Price = "33 ??????",
				Description = "???????????? 100 ??????????",
				Title = "???????????? 100 ??????????",
				Id = "com.pririrex.warrior.coins0",
			}
		};
		IsInitialized = true;
		if (OnInitializationComplete != null)
			OnInitializationComplete(Items);
	}
	public void RestorePurchases ()
	{
	}
	public void Buy (string id)
	{
	}
}
