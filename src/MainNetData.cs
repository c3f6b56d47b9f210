/*
 * Keeps the player's saved record as a BinaryFile received through updateFromServer, and copies it
 * onto MainCharacter when DataNeedUpdate arrives. After init subscribes it, local events for hp,
 * gold, name, items, hero pick and finished guides write into the record and mark it dirty.
 * DataSynStart starts a coroutine that builds a pooled BinaryFile command from the record, sends
 * it and shows network state indicators. The coroutine then broadcasts DataSynComplete with the
 * signal it was given.
 */
using UnityEngine;
using System.Collections;
using ProtoCmd;

public class MainNetData : Singleton<MainNetData>
{
    /// <summary>
    /// Becomes true only at the end of _updateNetData and is never cleared here; until then the hp,
    /// gold and item handlers hold back their changes.
    /// </summary>
    private bool _updateComplete = false;
    //是否有数据变动
    private bool _dirtyData = false;
    private BinaryFile _netData;
    public BinaryFile NetData
    {
        get
        {
            return _netData;
        }
        set
        {
            _netData = value;
        }
    }
    
    public void init()
    {
        Messager.AddListener<int>(MainEType.MainHp.ToString(), _cbMainHp);
        Messager.AddListener<int>(MainEType.PickHero.ToString(), _cbPickHero);
        Messager.AddListener<int>(MainEType.InductOK.ToString(), _cbInductOK);
        Messager.AddListener<int>(MainEType.MainGold.ToString(), _cbMainGold);
        Messager.AddListener(MainEType.MainName.ToString(), _cbMainName);
        Messager.AddListener<PropLogic, bool>(MainEType.ItemChangeToSer.ToString(), _cbItemChangeToSer);
        Messager.AddListener(MainEType.ShopBuyGold.ToString(), _cbShopBuyGold);
        Messager.AddListener<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(), _cbDataSynStart);

        Messager.AddListener(MainEType.DataNeedUpdate.ToString(), _cbDataNeedUpdate);
    }
    
    public void updateFromServer(BinaryFile data)
    {
        NetData = data;
        // The record now matches the server, so nothing is pending; MainCharacter is updated
        // later, by DataNeedUpdate.
        _dirtyData = false;
        Debug.Log("netData updateFromServer");
    }

    public bool hasInduct(int id)
    {
        if (NetData == null)
            return false;

        // Ids are stored as uint, so the int id is cast to match the saved list.
        return (NetData.inductList.Contains((uint)id));
    }

    private void _cbInductOK(int induct)
    {
        if (NetData == null)
            return;

        NetData.inductList.Add((uint)induct);
        _dirtyData = true;
        Debug.Log("_cbInductOK:netData is changed " + induct);
    }

    private void _cbPickHero(int heroid)
    {
        if (NetData == null)
            return;

        NetData.heroid = (uint)heroid;
        _dirtyData = true;
        Debug.Log("_cbPickHero:netData is changed " + heroid);
    }

    private void _cbMainHp(int data)
    {
        if (NetData == null)
            return;

        // Hp and gold changes are ignored until server data has been applied once, so start-up
        // values do not overwrite the saved ones; a new server character has none saved, so its
        // starter award is kept (as its items are, through ItemChangeToSer's updateNow).
        if (!_updateComplete && !NetData.newchar)
            return;

        NetData.hp = (uint)data;
        // The hp timestamp is saved together with hp; _updateNetData restores both before calling
        // oneMinUpdate.
        NetData.curtime = MainCharacter.Instance.LastUpdateHPTime;
        _dirtyData = true;
        Debug.Log("_cbMainHp:netData is changed " + data);
       
    }   

    private void _cbMainGold(int data)
    {
        if (NetData == null)
            return;

        if (!_updateComplete && !NetData.newchar)
            return;
        NetData.gold = (uint)data;
        _dirtyData = true;
        Debug.Log("_cbMainGold:netData is changed " + data);
    }   

    private void _cbMainName()
    {
        if (NetData == null)
            return;

        // The event carries no value, so the name is read from the static MainCharacter.name.
        NetData.name = MainCharacter.name;
        _dirtyData = true;

        Debug.Log("_cbMainName:netData is changed：" + NetData.name);
    }   

    private void _cbItemChangeToSer(PropLogic data,bool updateNow)
    {
        if (NetData == null)
            return;

        if (!_updateComplete && !updateNow)
            return;
        bool find = false;
        // The item is matched by baseid, and the first match gets the new count and skill level;
        // with no match a new entry is appended.
        foreach (BinaryFile.Object obj in NetData.objList)
        {
            if ((int)obj.baseid == data.PropData.Id)
            {
                obj.count = (uint)data.Count;
                obj.skilllv = (uint)data.SkillData.Lv;
                find = true;
                break;
            }
        }
        if (!find)
        {
            BinaryFile.Object newItem = new BinaryFile.Object();
            newItem.baseid = (uint)data.PropData.Id;
            newItem.count = (uint)data.Count;
            newItem.skilllv=(uint)data.SkillData.Lv;
            NetData.objList .Add(newItem);
        }
        Debug.Log("_cbItemChangeToSer:netData is changed");
        _dirtyData = true;
    }

    private void _cbShopBuyGold()
    {
        // Buying with gold triggers an immediate sync with no follow-up signal.
        Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(), UpdateSingal.None);
    }

    private void _cbDataSynStart(MainNetData.UpdateSingal signal)
    {
        StartCoroutine(_updateToServer(signal));
    }

    private void _cbDataNeedUpdate()
    {
        _updateNetData();
    }

    IEnumerator _updateToServer(MainNetData.UpdateSingal singal)
    {
        
        if (NetData != null )
        {
            // A send needs a live connection and either a Facebook login or the debug platform;
            // otherwise the error indicator and a tip are shown instead.
            if (Singleton<CNetClient>.Instance.isConnected() && (FBUtils.IsLogin || MirebexTool.isDebugPlat()))
            {
                // When connected but not dirty, and not on the debug platform, nothing is sent and
                // no indicator is shown, but DataSynComplete still follows.
                if (this._dirtyData || MirebexTool.isDebugPlat())
                {
                    BinaryFile cmd = (BinaryFile)CCommandPool.Instance.GetProto(typeof(BinaryFile));
                    foreach (BinaryFile.Object oldObj in NetData.objList)
                    {
                        cmd.objList.Add(oldObj);
                    }

                    cmd.name = NetData.name;
                    cmd.gold = NetData.gold;
                    cmd.hp = NetData.hp;
                    cmd.heroid = NetData.heroid;
                    cmd.curtime = NetData.curtime;
                    cmd.newchar = NetData.newchar;

                    foreach (uint inductid in NetData.inductList)
                    {
                        cmd.inductList.Add(inductid);
                    }
                    
                    MirebexSend.send(cmd, MainType.USERCMD_HALL, ParaType.PARA_HALL_MAINDATA);
                    // Dirty is cleared straight after the send, so a change made during the
                    // indicator waits marks the record again for the next sync.
                    this._dirtyData = false;

                    Messager.Broadcast<NetStateMenu.NetState,bool>(MainEType.NetState.ToString(), NetStateMenu.NetState.Working,true);
                    // The Working indicator stays up for 3.5 s and the Complete indicator for 1.5
                    // s, so DataSynComplete comes about 5 s after the send.
                    yield return new WaitForSeconds(3.5f);
                    Messager.Broadcast<NetStateMenu.NetState,bool>(MainEType.NetState.ToString(), NetStateMenu.NetState.Working,false);

                    Messager.Broadcast<NetStateMenu.NetState, bool>(MainEType.NetState.ToString(), NetStateMenu.NetState.Complete, true);
                    yield return new WaitForSeconds(1.5f);
                    Messager.Broadcast<NetStateMenu.NetState, bool>(MainEType.NetState.ToString(), NetStateMenu.NetState.Complete,false);

                }
            }
            else
            {
                Debug.LogError("CNetClient is not connected");
                Messager.Broadcast<NetStateMenu.NetState, bool>(MainEType.NetState.ToString(), NetStateMenu.NetState.Error, true);
                MultiDictionary<string, object> info = new MultiDictionary<string, object>();
                info.Add("val", "服务器断开连接,购买将无法同步存档,请稍后再尝试。");
                Messager.Broadcast<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), info);
                yield return new WaitForSeconds(3f);
                Messager.Broadcast<NetStateMenu.NetState, bool>(MainEType.NetState.ToString(), NetStateMenu.NetState.Error, false);
            }
        }
        else
        {
            Debug.LogError("netData is null");
            yield return 0;
        }

        // Reached on every path, so whatever waits for this signal carries on even when nothing
        // was sent.
        Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynComplete.ToString(), singal);
    }

    private void _updateNetData()
    {
        if (NetData == null)
            return;

        MainCharacter.Instance.Gold = (int)NetData.gold;
        MainCharacter.Instance.Hp = (int)NetData.hp;
        MainCharacter.Instance.LastUpdateHPTime = NetData.curtime;
        MainCharacter.Instance.oneMinUpdate();
        MainCharacter.Instance.Name = MainCharacter.name;

        foreach (BinaryFile.Object obj in NetData.objList)
        {
            // Existing items only get their count; missing ones are created through AddGameItem,
            // and both then receive the saved skill level on the item and on the matching skill.
            PropLogic curitem = MainCharacter.Instance.itemM.getEntry((int)obj.baseid);
            if (curitem != null)
            {
                curitem.Count = (int)obj.count;
            }
            else
            {
                curitem =MainCharacter.Instance.AddGameItem((int)obj.baseid, (int)obj.count, (int)obj.skilllv);
            }
            if (curitem != null)
            {
                curitem.SkillData.Lv = (int)obj.skilllv;
                Skill curskill = MainCharacter.Instance.skillM.getEntry(curitem.SkillData.Id);
                if (curskill != null)
                {
                    curskill.Data.Lv = (int)obj.skilllv;
                }
            }
        }
        Singleton<ShopManager>.Instance.refreshData();
        MainCharacter.Instance.requestTotalStage();
        Messager.Broadcast(MainEType.MainName.ToString());
        // From here on, hp, gold and item changes are written into the record.
        _updateComplete = true;
    }

    /// <summary>
    /// The signal is passed through to DataSynComplete unchanged; nothing here branches on its
    /// value.
    /// </summary>
    public enum UpdateSingal
    {
        None,
        QuitGame,
        CloseHallSocket,
        CloseGameSocket,
        ReLogin,
        FBLogout
    }

}
