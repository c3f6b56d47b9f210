// Stand-in for Prime31 Google In-App Billing (Android): the store answers unpaid. A purchase fails
// unless a test has called approveNextPurchaseForTest(); an approved purchase is owned until consumed.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
    private static bool _logging;
    private static bool _bound;
    private static bool _approveNext;
    private static int _orderSeq;
    private static readonly Dictionary<string, GooglePurchase> _owned = new Dictionary<string, GooglePurchase>();

    public static void enableLogging(bool shouldEnable)
    {
        _logging = shouldEnable;
    }

    /// <summary>
    /// The public key is ignored, and billing is bound and reported as supported at once, whereas
    /// Prime31's plugin binds to Google Play's billing service and reports the result when it
    /// answers.
    /// </summary>
    public static void init(string publicKey)
    {
        _bound = true;
        log("init: billing supported");
        GoogleIABManager.reportBilling(true, null);
    }

    public static void unbindService()
    {
        _bound = false;
        log("unbindService");
    }

    public static void queryInventory(string[] skus)
    {
        if (!_bound)
        {
            GoogleIABManager.reportInventory(null, null, "billing service is not bound");
            return;
        }
        List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
        foreach (string sku in skus)
        {
            // In this stub every sku asked for is reported as found, with its own id as title and
            // description and a fixed price, whereas Google Play returns only the products set up
            // for the app.
            infos.Add(new GoogleSkuInfo { productId = sku, title = sku, description = sku, price = "US$0.99" });
        }
        log("queryInventory: " + _owned.Count + " owned, " + infos.Count + " skus");
        GoogleIABManager.reportInventory(new List<GooglePurchase>(_owned.Values), infos, null);
    }

    public static void purchaseProduct(string sku)
    {
        string error = null;
        if (!_bound)
            error = "billing service is not bound";
        else if (_owned.ContainsKey(sku))
            error = "item already owned: " + sku;
        else if (!_approveNext)
            error = "purchase not paid: " + sku;
        log("purchaseProduct " + sku + ": " + (error ?? "ok"));
        if (error != null)
        {
            GoogleIABManager.reportPurchase(null, error);
            return;
        }
        _approveNext = false;
        GooglePurchase purchase = new GooglePurchase();
        purchase.productId = sku;
        purchase.orderId = "standin.order." + (++_orderSeq);
        purchase.purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        purchase.purchaseState = GooglePurchase.GooglePurchaseState.Purchased;
        _owned[sku] = purchase;
        GoogleIABManager.reportPurchase(purchase, null);
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase purchase;
        if (_bound && _owned.Remove(sku, out purchase))
        {
            log("consumeProduct " + sku + ": ok");
            GoogleIABManager.reportConsume(purchase, null);
        }
        else
        {
            log("consumeProduct " + sku + ": not owned");
            GoogleIABManager.reportConsume(null, "item not owned: " + sku);
        }
    }

    public static void consumeProducts(string[] skus)
    {
        foreach (string sku in skus)
        {
            consumeProduct(sku);
        }
    }

    /// <summary>Tests only: the next purchase is paid and succeeds.</summary>
    public static void approveNextPurchaseForTest()
    {
        _approveNext = true;
    }

    /// <summary>Tests only: forget owned purchases and any approval.</summary>
    public static void resetForTest()
    {
        _owned.Clear();
        _approveNext = false;
    }

    private static void log(string message)
    {
        if (_logging)
            Console.WriteLine("[GoogleIAB] " + message);
    }
}
