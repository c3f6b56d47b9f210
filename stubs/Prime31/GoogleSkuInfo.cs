// Stand-in for Prime31 Google In-App Billing (Android): a product's store listing.
public class GoogleSkuInfo
{
    public string productId;
    public string title;
    public string price;
    public string description;

    public override string ToString()
    {
        return string.Format("<GoogleSkuInfo> productId: {0}, title: {1}, price: {2}", productId, title, price);
    }
}
