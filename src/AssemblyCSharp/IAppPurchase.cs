using System;
namespace AssemblyCSharp
{
    /// <summary>
    /// Store-neutral purchase API; IAPManager keeps one instance in a static field and credits
    /// currency from OnItemPurchased.
    /// </summary>
    public interface IAppPurchase
    {
        /// <summary>
        /// Fires when initialization is complete
        /// </summary>
        event Action<ItemInformation[]> OnInitializationComplete;

        /// <summary>
        /// Fires when there is an error with initialization
        /// </summary>
        event Action<string> OnInitializationError;

        /// <summary>
        /// Fire when purchase ends
        /// </summary>
        event Action<PurchaseInformation> OnItemPurchased;

        /// <summary>
        /// Fires when user canceles his purchase
        /// </summary>
        event Action OnItemPurchasingCancel;

        /// <summary>
        /// Fires when there is an error in purchasing processes
        /// </summary>
        event Action<string> OnItemPurchasingError;
        
        /// <summary>
        /// Boolean variable that identifies the state of plugin
        /// </summary>
        bool IsInitialized { get; set; }

        /// <summary>
        /// Array of information about available items
        /// </summary>
        ItemInformation[] Items { get; set; }

        /// <summary>
        /// Initialize plugin with available items
        /// </summary>
        /// <param name="ids"></param>
        void Initialize(string[] ids);

        /// <summary>
        /// Restore already bought items
        /// </summary>
        void RestorePurchases();

        /// <summary>
        /// Buy item
        /// </summary>
        /// <param name="id">Id of the item that should be bought</param>
        void Buy(string id);
    }
}

/// <summary>
/// Price stays the store's display string, so it is shown as is and never used in arithmetic.
/// </summary>
public class ItemInformation
{
    public string Id { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }

    public string Price { get; set; }
}

/// <summary>
/// On Android, PurchaseKey holds the store's purchase token.
/// </summary>
public class PurchaseInformation
{
    public string ItemId { get; set; }

    public string PurchaseKey { get; set; }
}
