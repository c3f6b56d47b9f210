/*
 * Shop entry record: id, item type, item id and count, gold and tips. parsePackage fills the item
 * id and count from a comma-separated string.
 */
using UnityEngine;
using ProtoCmd;

[System.Serializable]
public class ShopData
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private ObjectType _type;
    [SerializeField]
    private int _objid;
    [SerializeField]
    private int _objcount;
    [SerializeField]
    private int _gold;
    [SerializeField]
    private string _tips;

    /// <summary>
    /// valie="Id,Count"
    /// </summary>
    public void parsePackage(string data)
    {
        char[] cp = new char[] { ',' };
        // For "12,3", Objid becomes 12 and Objcount 3. A string without a comma leaves ss[1] out
        // of range, and non-numeric parts make int.Parse throw. Any parts after the second are
        // ignored.
        string[] ss = data.Split(cp);
        Objid = int.Parse(ss[0]);
        Objcount = int.Parse(ss[1]);
    }




    /// <summary>
    /// 本次购买物品的原型类型。
    /// </summary>
    public ObjectType Type
    {
        get { return _type; }
        set { _type = value; }
    }
    /// <summary>
    /// 本次购买物品的数量。
    /// </summary>
    public int Objcount
    {
        get { return _objcount; }
        set { _objcount = value; }
    }
    /// <summary>
    /// 本次购买物品的Id。
    /// </summary>
    public int Objid
    {
        get { return _objid; }
        set { _objid = value; }
    }
    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public string Tips
    {
        get { return _tips; }
        set { _tips = value; }
    }
}
