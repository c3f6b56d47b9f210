// Stand-in for Prime31 Google In-App Billing (Android): the plugin's events. GoogleIAB raises them on
// the calling thread.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void reportBilling(bool supported, string error)
    {
        if (supported)
        {
            if (billingSupportedEvent != null) billingSupportedEvent();
        }
        else if (billingNotSupportedEvent != null) billingNotSupportedEvent(error);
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
