// Stand-in for Prime31 Google In-App Billing (Android): the plugin's events. GoogleIAB raises them on
// the calling thread. The answer to init is kept for a listener that subscribes after init ran
// (the real plugin answers init later, after binding to the store).
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
    private static Action _billingSupported;
    private static Action<string> _billingNotSupported;
    private static bool? _pendingSupport;
    private static string _pendingError;

    public static event Action billingSupportedEvent
    {
        add
        {
            _billingSupported += value;
            if (_pendingSupport == true)
            {
                _pendingSupport = null;
                value();
            }
        }
        remove { _billingSupported -= value; }
    }

    public static event Action<string> billingNotSupportedEvent
    {
        add
        {
            _billingNotSupported += value;
            if (_pendingSupport == false)
            {
                _pendingSupport = null;
                value(_pendingError);
            }
        }
        remove { _billingNotSupported -= value; }
    }

    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void reportBilling(bool supported, string error)
    {
        if (supported && _billingSupported != null)
        {
            _billingSupported();
        }
        else if (!supported && _billingNotSupported != null)
        {
            _billingNotSupported(error);
        }
        else
        {
            _pendingSupport = supported;
            _pendingError = error;
        }
    }

    internal static void reportInventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus, string error)
    {
        if (error == null)
        {
            if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
        }
        else if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error);
    }

    internal static void reportPurchase(GooglePurchase purchase, string error)
    {
        if (error == null)
        {
            if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
        }
        else if (purchaseFailedEvent != null) purchaseFailedEvent(error);
    }

    internal static void reportConsume(GooglePurchase purchase, string error)
    {
        if (error == null)
        {
            if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
        }
        else if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
    }
}
