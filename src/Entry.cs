/*
 * Abstract base holding a ulong id and a name that starts as an empty string, each behind a plain
 * get/set property.
 */
using UnityEngine;

public abstract class Entry
{

    private ulong _ulongID;
    private string _name = string.Empty;

    #region Property
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    public ulong UlongID
    {
        get { return _ulongID; }
        set { _ulongID = value; }
    }
    #endregion
}
