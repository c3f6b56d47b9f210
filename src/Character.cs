/*
 * Builds a player entry from the server's initial user data. Create copies the account ID, name,
 * login time and social ID into a new Character of type Player. When the login time is zero, the
 * account ID is used in its place.
 */
using System;
using UnityEngine;
using ProtoCmd;

public class Character : EntryPK
{
  

    private ulong _fbid;

    /// <summary>
    /// 記錄該帳號最近一次的登錄時間，為0時以帳號ID代替
    /// </summary>
    private uint _okTime;

    private EntryState _state;

    private string _fbname = string.Empty;

    public static Character Create(GameUserInitData proto)
    {
        // Missing data gives a null result instead of an entry, so callers must check what Create
        // returns.
        if (proto == null)
            return null;

        Character c = new Character();
        c.Type = EntryType.Player;
        c.UlongID = proto.accid;
        c.Name = proto.username;
        c.OkTime = proto.time;
        c.FBID = proto.fbid;
        // The cast keeps only the low 32 bits of the account ID; for example, accid 4294967301
        // (2^32 + 5) stores 5.
        if (c.OkTime == 0)
        {
            //如果是空號的時候 時間設為遊戲建立時間
            c.OkTime = (uint)proto.accid;
        }
        Debug.Log("====初始创建用户 accid=" + proto.accid + ", fbid=" + c.FBID + ", name=" + c.Name + "====");
        return c;
    }

    public EntryState State
    {
        get { return _state; }
        set { _state = value; }
    }

    public uint OkTime
    {
        get { return _okTime; }
        set { _okTime = value; }
    }

    public ulong FBID
    {
        get { return _fbid; }
        set { _fbid = value; }
    }
}
