/*
 * Passes store messages on to subscribers: each method raises the matching event with the same
 * string and does nothing when nobody is subscribed.
 */
using System;

internal interface IAppPurchaseManager
{
    event Action<string> OnPurchaseComplete;

    event Action<string> OnInitializationComplete;

    void PurchaseComplete(string message);

    void InitializationComplete(string message);
}

public class AppPurchaseManager : IAppPurchaseManager
{
    bool _isInitialized;

    public event Action<string> OnPurchaseComplete;

    public event Action<string> OnInitializationComplete;

    public void PurchaseComplete(string message)
    {
        if (OnPurchaseComplete != null)
            OnPurchaseComplete(message);
    }

    public void InitializationComplete(string message)
    {
        if (OnInitializationComplete != null)
            OnInitializationComplete(message);
    }

    /// <summary>
    /// Only stored here; neither method sets it.
    /// </summary>
    public bool IsInitialized
    {
        get { return _isInitialized; }
        set { _isInitialized = value; }
    }
}
