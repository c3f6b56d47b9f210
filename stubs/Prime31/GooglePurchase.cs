// Stand-in for Prime31 Google In-App Billing (Android): a purchase as the plugin reports it.
using System;

public class GooglePurchase
{
    public enum GooglePurchaseState
    {
        Purchased,
        Canceled,
        Refunded
    }

    public string orderId;
    public string productId;
    public long purchaseTime;
    public GooglePurchaseState purchaseState;

    public override string ToString()
    {
        return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, purchaseState: {2}, purchaseTime: {3}",
            productId, orderId, purchaseState, purchaseTime);
    }
}
