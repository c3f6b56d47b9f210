namespace ProtoCmd
{
    /// <summary>
    /// Kind of an item (PropData, PropUI) or shop row (ShopData). Hero, Skill and Special take the
    /// shop page numbers (shop id / 1000, ShopManager.responseShopData); Gold is the page of the
    /// other ids.
    /// </summary>
    public enum ObjectType
    {
        Hero = 1,
        Skill = 2,
        Special = 3,
        Gold = 4,
        Hp = 5,
        Magn = 6,
        Clock = 7,
        Broom = 8
    }
}
