/*
 * Holds the player's main character: gold, HP, current hero, level progress and friend maps, saved
 * and loaded through PlayerPrefsX under "MC" plus saveKey. Setters for gold, HP, level progress,
 * hero and head prop store the new value and broadcast a MainEType event through Messager. The
 * numeric ones are stored through Armour.encrypt. loadMainChar restores the saved instance once
 * uid is known, re-sends those events, then rebuilds skills from props and refreshes level
 * entries; saveMainChar writes the instance back. Cleared stages queue in ReadyStageSendList and
 * go to the server as one SynStageData, while responseTotalStage rebuilds levelSaveDic from the
 * server's list. Item and skill use is sent as RequestUseObject with values scaled by talentFix,
 * and responseUseObject plays back the server's answer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoCmd;

/// <summary>
/// 主角类
/// 实体PK的主类型
/// 
///属性集：
///有个Gold属性
/// </summary>
public class MainCharacter : Character
{
    /// <summary>
    /// Each constructor sets this, and loadMainChar replaces it or sets it to null when no save
    /// exists.
    /// </summary>
    public static MainCharacter Instance;

    /// <summary>
    /// Sent as targetid by requestUseObj and requestUseSkill when the skill targets
    /// SkillTarget.RankFirst.
    /// </summary>
    public ulong rankfirst;
    private int _gold;
    private ulong _lastUpdateHPTime;
    private PropData _headProp;

    /// <summary>
    /// 当前选取的英雄
    /// </summary>
    private int _curHeroID;
    /// <summary>
    /// Setting a hero first removes the previous hero's skill and item entry, but only if one was
    /// set (0 means none). It then adds the new hero as one item, sets HeadProp from its config and
    /// broadcasts PickHero. Setting the same id again removes the entry and adds it back.
    /// </summary>
    public int CurHeroID
    {
        get
        {
            return _curHeroID;
        }
        set
        {
            if(_curHeroID != 0)
            {
                PropData p1 = Configur.getProp(_curHeroID);
                skillM.removeSkill(skillM.getEntry(p1.SkillID));
                PropLogic p = itemM.getEntry(_curHeroID);
                itemM.removeEntry(p);
            }
        
            _curHeroID = value;
            
            AddGameItem(_curHeroID, 1);
            
            HeadProp = Configur.getProp(_curHeroID);
            
            Messager.Broadcast<int>(MainEType.PickHero.ToString(), CurHeroID);
        }
    }
    
    private string _fbname;
    private string _fbuid;
    /// <summary>
    /// Suffix of the PlayerPrefsX key, so each account has its own save. loadMainChar copies uid
    /// into it; resetFBInfo clears uid but leaves this unchanged.
    /// </summary>
    public static string saveKey = "0";
    public static string name = string.Empty;
    public static string uid = "0";

    /// <summary>
    /// Stages waiting to be sent, keyed by their nextStageID; synStageDataToServer empties it after
    /// a send.
    /// </summary>
    public MultiDictionary<int, StageData> ReadyStageSendList = new MultiDictionary<int, StageData>();

    private int _lastStageID;
    public int LastStageID
    {
        get
        {
            return _lastStageID;
        }
        set
        {
            _lastStageID = value;
        }
    }

    private int _levelprocess;
    /// <summary>
    /// 当前关卡通过的信息
    /// </summary>
    public int LevelProcess
    {
        get
        {
           return Armour.decryptor(_levelprocess);
        }
        set
        {
            // Progress never moves back: with progress 5, setting 3 is ignored and no
            // UpdateLevelButton goes out, while setting 5 again broadcasts again.
            if (value >= LevelProcess)
            {
				_levelprocess = Armour.encrypt(value);
				
                Messager.Broadcast<int>(MainEType.UpdateLevelButton.ToString(), value);
            }
        }
    }

    public MultiDictionary<int, LevelLogic> levelSaveDic = new MultiDictionary<int, LevelLogic>();

    /// <summary>
    /// 战胜过的朋友Pid
    /// </summary>
    private MultiDictionary<int, byte> _inductDoneMap = new MultiDictionary<int, byte>();
	

    public MultiDictionary<int, byte> InductDoneMap
    {
        get { return _inductDoneMap; }
        set { _inductDoneMap = value; }
    }

    /// <summary>
    /// 本地的朋友信息
    /// </summary>
    private MultiDictionary<string, byte> _requestDoneMap = new MultiDictionary<string, byte>();  
    private List<string> _appFriend = new List<string>();
    public List<string> AppFriend { get { return _appFriend; } set { _appFriend = value; } }


    private ulong _minT;
    /// <summary>
    /// Seconds left until the next HP point, written by oneMinUpdate; only values above 0 are
    /// broadcast, so 0 is stored silently.
    /// </summary>
    public ulong MinT
    {
        get
        {
            return _minT;
        }
        set
        {
            _minT = value;
            if(value > 0)
            {
                Messager.Broadcast<int>(MainEType.MainHpTime.ToString(), (int)value);
            }
        }
    }

    public static void resetFBInfo()
    {
        name = string.Empty;
        uid = "0";
    }
    

    public MultiDictionary<string, byte> RequestDoneMap
    {
        get
        {
            return _requestDoneMap;
        }
        set
        {
            _requestDoneMap = value;
        }
    }

    /// <summary>
    /// Clamped into 0..MaxGold before it is stored and broadcast: with MaxGold 9999, setting 12000
    /// stores and sends 9999, and a negative result stores 0. Skill.upgrade pays through this
    /// setter.
    /// </summary>
    public int Gold
    {
        get
        {
            return Armour.decryptor(_gold);
        }
        set
        {
            if (value > Database.newCharConfig.MaxGold)
            {
                value = Database.newCharConfig.MaxGold;
            }
            if (value < 0)
            {
                value = 0;
            }
            _gold = Armour.encrypt(value);
            Messager.Broadcast<int>(MainEType.MainGold.ToString(), value);
        }
    }

    /// <summary>
    /// Clamped into 0..MaxHP. Reaching MaxHP also broadcasts MainHpTime with -1, a value MinT's
    /// setter never sends, so listeners can tell a full bar from a countdown.
    /// </summary>
    public int Hp
    {
        get
        {
            return Armour.decryptor(_hp);
        }
        set
        {
            if (value >= Database.newCharConfig.MaxHP)
            {
                value = Database.newCharConfig.MaxHP;
                Messager.Broadcast<int>(MainEType.MainHpTime.ToString(), -1);
            }
            if (value < 0)
            {
                value = 0;
            }
            _hp = Armour.encrypt(value);
            Messager.Broadcast<int>(MainEType.MainHp.ToString(), value);
        }
    }

    public ulong LastUpdateHPTime
    {
        get
        {
            return _lastUpdateHPTime;
        }
        set
        {
            _lastUpdateHPTime = value;
        }
    }

    public PropData HeadProp
    {
        get
        {
            return _headProp;
        }
        set
        {
            _headProp = value;
            Messager.Broadcast<PropData>(MainEType.UpdateLocalHead.ToString(), _headProp);
        }
    }

    /// <summary>
    /// Numbers the stage after LastStageID: with LastStageID 4 the entry gets lastStageID 5 and
    /// nextStageID 6. The score is cast to int.
    /// </summary>
    public void synStageDataToServer(long score,int star)
    {
        UnityEngine.Debug.Log("开始同步关卡数据");
        // Stages still pending from earlier calls go with this one. A score of 0 sends nothing.
        if(score == 0)
        {
            return;
        }
        StageData sd = new StageData();
        sd.lastStageID = LastStageID + 1;
        sd.lastStageTime = GameApp.CurrentTime.Msecs;
        sd.lastStageScore = (int)score;
        sd.nextStageID = LastStageID + 2;
        sd.lastStageStar = star;
        ReadyStageSendList.Add(sd.nextStageID, sd);

        // When not connected or not logged in, the entry stays pending until a call that can
        // send.
        if (Singleton<CNetClient>.Instance.isConnected())
        {
            if(FBUtils.IsLogin || MirebexTool.isDebugPlat())
            {
	            // Every pending entry is copied into one proto. The list is cleared before the
	            // send, so entries are not resent on later calls.
	            SynStageData p = (SynStageData)CCommandPool.Instance.GetProto(typeof(SynStageData));
	            p.accid = CNetClient.accid;

	            foreach (var item in ReadyStageSendList.ValueOneList)
	            {
	                SynStageData.StageData newStage = new SynStageData.StageData();
	                newStage.lastStageID = item.lastStageID;
	                newStage.lastStageTime = item.lastStageTime;
	                newStage.lastStageScore = item.lastStageScore;
	                newStage.nextStageID = item.nextStageID;
	                newStage.lastStageStar = item.lastStageStar;
	                p.stageList.Add(newStage);
	                UnityEngine.Debug.Log("添加关卡 id=" + newStage.lastStageID);
	            }
				ReadyStageSendList.Clear();
	            MirebexSend.send<SynStageData>(p, MainType.USERCMD_HALL, ParaType.PARA_HALL_SYN_STAGEDATA);
	            UnityEngine.Debug.Log("结束同步关卡数据");
			}
        }
    }

    public void requestTotalStage()
    {
        // Sends a pooled RequestTotalStageData without setting any of its fields.
        RequestTotalStageData proto = (RequestTotalStageData)CCommandPool.Instance.GetProto(typeof(RequestTotalStageData));
        MirebexSend.send<RequestTotalStageData>(proto, MainType.USERCMD_HALL, ParaType.PARA_HALL_REQUEST_TOTALSTAGEDATA);
    }
    public void responseTotalStage(SynStageData rev)
    {
        // lastNum ends as the id of the last positive entry in list order, not necessarily the
        // largest id. An empty list gives LevelProcess 0, the first level.
        int lastNum = -1;
        foreach (var item in rev.stageList)
        {
            if(item.lastStageID > 0)
            {
                // The server id is one above the local level id, because synStageDataToServer
                // sends LastStageID+1, so server id 5 becomes level 4. Ids of 0 or below are
                // skipped.
                LevelLogic l1 = LevelLogic.create(item.lastStageID - 1, item.lastStageScore, item.lastStageStar);
                levelSaveDic.Add(l1.Id, l1);
                lastNum = l1.Id;
                UnityEngine.Debug.Log(string.Format("添加了关卡进度信息 id={0} score={1} star={2}", l1.Id,l1.Score,l1.Star));
            }
           
        }
        // The LevelProcess setter ignores values below the current progress, so a server list that
        // is behind does not lower it. UpdateLevelRabbit still goes out with whatever progress
        // remains.
        LevelProcess = lastNum + 1;
        Messager.Broadcast<int>(MainEType.UpdateLevelRabbit.ToString(), LevelProcess);
    }

    /// <summary>
    /// Only sets Instance and the entry type and registers the level panel listeners. It loads no
    /// data, gives no hero and does not add itself to CharacterManager.
    /// </summary>
    public MainCharacter()
    {
        Instance = this;
        Type = EntryType.Main;
        rankfirst = 0;

        Messager.AddListener<int,LevelLogic> (MainEType.UpdateLevelPanel.ToString(), CallbackUpdateLevelPanel);
        Messager.AddListener<LevelLogic>     (MainEType.UpdateLevelPanelToServer.ToString(), CallbackUpdateLevelPanelToServer);
    }

    /// <summary>
    /// Builds a character for hero objid. UlongID is set to the account id before CurHeroID, whose
    /// setter adds the hero item and broadcasts PickHero. realNew sends PickHero a second time and
    /// grants the starting gold, HP and items. Only after SaveLevel is broadcast is the character
    /// registered with CharacterManager. HeadProp is set again to the same config the setter
    /// already chose.
    /// </summary>
    public MainCharacter(int objid, bool realNew)
    {
        Instance = this;
        LevelProcess = 0;
		
        //物理id和pk_id一致
        Type = EntryType.Main;
        UlongID = CNetClient.accid;
        
        CurHeroID = objid;
        

        if (realNew)
        {
            Messager.Broadcast<int>(MainEType.PickHero.ToString(), CurHeroID);
            newCharacterAward();
        }
        
        Messager.Broadcast(MainEType.SaveLevel.ToString());

        CharacterManager.Instance.addEntry(this);

        HeadProp = Configur.getProp(CurHeroID);
        
        Messager.AddListener<int,LevelLogic> (MainEType.UpdateLevelPanel.ToString(), CallbackUpdateLevelPanel);
        Messager.AddListener<LevelLogic>     (MainEType.UpdateLevelPanelToServer.ToString(), CallbackUpdateLevelPanelToServer);
    }

    public void updateLevel()
    {
        // Reloads config data into each saved level entry by its own id.
        foreach (var item in levelSaveDic.ValueOneList)
        {
            item.setData(item.Id);
        }
    }

    /// <summary>
    /// For every owned prop, reloads its config and makes the skill manager hold that prop's skill
    /// at the prop's skill level, creating the skill if it is absent. It reads props from Instance
    /// but adds skills to this; loadMainChar calls it on Instance, so both are the same object
    /// there.
    /// </summary>
    public void updatePropAndSkill()
    {
        foreach (PropLogic p in Instance.itemM.dic.ValueOneList)
        {
            p.setData(p.PropData.Id);

            Skill s = skillM.getEntry(p.PropData.SkillID);
            if(s == null)
            {
                s = Skill.create(p.PropData.SkillID, p.PropData.SkillLv, this);
                skillM.addSkill(s);
            }
            else
            {
                s.Data.Lv = p.PropData.SkillLv;
            }

            //这个用人物下的装备数据,只要根据prop的就ok了.
            //技能数据.直接在这设为和道具一致.
        }
    }

    private void CallbackUpdateLevelPanel(int type, LevelLogic ls)
    {
        // LastStageID ends equal to ls.LevelData.Id in every case; the type argument is not read.
        // synStageDataToServer numbers the next sync from this value.
        if(LastStageID != ls.LevelData.Id || ls.LevelData.Id == 0)
        {
            LastStageID = ls.LevelData.Id;
        }
    }
    private void CallbackUpdateLevelPanelToServer(LevelLogic ls)
    {
        // A character replaced by another (an offline one after the login) still listens; its
        // pending stages are not the current account's.
        if (Instance != this)
        {
            return;
        }
        synStageDataToServer(ls.Score, ls.Star);
    }

    public static MainCharacter create(int objid,bool realNew)
    {
        // Only negative ids are refused and return null; 0 goes on to the constructor.
        if (objid < 0)
        {
            return null;
        }
        return new MainCharacter(objid, realNew);
    }

    ~MainCharacter()
    {
    
    }

    /**
     *  和服务器连接成功之后要进行的操作
     *  这是可以对玩家的数据进行加载
     */
    public static void loadMainChar()
    {
		// Must run after uid is set, because the save key is copied from it. If no save is found,
		// Instance becomes null, the hero choice menu opens, and nothing is registered or
		// broadcast.
		saveKey = uid;
		UnityEngine.Debug.Log("更新 loadMainChar saveKey=" + saveKey);
        Instance = PlayerPrefsX.LoadData<MainCharacter>("MC" + saveKey);
        if (Instance == null)
        {
			Singleton<MenuManager>.Instance.setState<ChooseHeroMenu>();
			UnityEngine.Debug.Log("加载主角数据出错！！！！重新创建英雄");

            return;
        }
        //物理id和pk_id一致
        Instance.UlongID = CNetClient.accid;
        CharacterManager.Instance.addEntry(Instance);

        Messager.Broadcast<int>(MainEType.UpdateLevelRabbit.ToString(),  Instance.LevelProcess);
        // The saved fields were restored without their setters, so their broadcasts go out here.
        Messager.Broadcast<int>(MainEType.UpdateLevelButton.ToString(), Instance.LevelProcess);
        Messager.Broadcast<int>(MainEType.MainHp.ToString(), Instance.Hp);
        Messager.Broadcast<int>(MainEType.MainGold.ToString(), Instance.Gold);
		UnityEngine.Debug.Log("load"+Instance.LevelProcess);

        Singleton<MenuManager>.Instance.setState<SingleMenu>();

        // Props and skills are rebuilt before levels. refreshFBInfo runs last because it reads
        // LevelProcess and uid.
        Instance.updatePropAndSkill();
        Instance.updateLevel();
        Instance.refreshFBInfo();
    }

    /// <summary>
    /// Logs each owned prop's configured skill beside its live skill data, then every skill the
    /// manager holds.
    /// </summary>
    private static void debugInfo()
    {
        UnityEngine.Debug.Log("==========================================================");
        foreach (PropLogic p in Instance.itemM.dic.ValueOneList)
        {
            UnityEngine.Debug.Log(string.Format("PropData objid={0} sid={1} slv={2}", p.PropData.Id, p.PropData.SkillID, p.PropData.SkillLv));
            UnityEngine.Debug.Log(string.Format("SkillData sid={0} slv={1}", p.SkillData.Id, p.SkillData.Lv));
            UnityEngine.Debug.Log("==========================================================");
        }
        
        foreach (Skill p in Instance.skillM.dic.ValueOneList)
        {
            UnityEngine.Debug.Log(string.Format("Skill sid={0} slv={1}", p.Data.Id, p.Data.Lv));
            UnityEngine.Debug.Log("==========================================================");
        }
    }

    /**
     *  客户端的Save数据方法，在这里调用savedata的save方法
     * 
     */
    public static void saveMainChar()
    {
        // Nothing is written while Instance is null, for example after loadMainChar found no save.
        if (Instance != null)
        {
            PlayerPrefsX.SaveData<MainCharacter>("MC" + saveKey, Instance);
            UnityEngine.Debug.Log("saveMainChar saveKey=" + saveKey);
        }
    }



    public void newCharacterAward()
    {
        // Gold and HP pass through the clamping setters, so the config values are limited to their
        // maximums. Then four each of items 200, 201 and 202 are granted.
        Gold = Database.newCharConfig.Gold;
        Hp = Database.newCharConfig.DefaultHP;

        AddGameItem(200, 4);
        AddGameItem(201, 4);
        AddGameItem(202, 4);

    }

    public void refreshFBInfo()
    {
       
        // On a real platform with a valid session, sends a map of this player's uid to
        // LevelProcess, refreshes both friend lists and asks for messages. The debug platform only
        // syncs app friends to the server.
        if (!MirebexTool.isDebugPlat()&& FBUtils.isSessionValid())
        {
			UnityEngine.Debug.Log("开始下载自己头像=" + uid);

            MultiDictionary<ulong, uint> myMD = new MultiDictionary<ulong, uint>();
            myMD.Add(ulong.Parse(uid), (uint)Instance.LevelProcess); 
            Messager.Broadcast<MultiDictionary<ulong, uint>>(MainEType.MainCharStage.ToString(), myMD);
            FBUtils.updateFriends();
            FBUtils.updateAppFriends();
            Messager.Broadcast(MainEType.RequestFBMsg.ToString());          
        }

        if(MirebexTool.isDebugPlat())
        {
            Singleton<FBSocial>.Instance.synAppFriendToServer();
        }
    }

    public bool hpIsFull()
    {
        return Hp >= Database.newCharConfig.MaxHP;
    }

    public void oneMinUpdate()
    {
        // UpdateHPTime is in seconds and the clock in milliseconds, so each HP point takes
        // UpdateHPTime*1000 ms. With UpdateHPTime 300 and 200000 ms elapsed, resT is 100000, MinT
        // becomes 100 and the method returns early. With 700000 ms elapsed, resT is -400000 and
        // fullN is 400000/300000+1 = 2, so LastUpdateHPTime resets to now and Hp gains 2, clamped
        // at MaxHP.
        if(hpIsFull())
        {
            return;
        }
        //计算  
        long resT = Database.newCharConfig.UpdateHPTime * 1000L - (long)(GameApp.CurrentTime.Msecs - LastUpdateHPTime);
        int fullN = 0;
        if (resT < 0)
        {
            fullN = (int)(-resT / (Database.newCharConfig.UpdateHPTime * 1000))+1;
        }
        else
        {   
            MinT = (ulong)(resT) / 1000;
        }

        if (GameApp.CurrentTime.Msecs - LastUpdateHPTime < (ulong)(Database.newCharConfig.UpdateHPTime * 1000))
        {
            return;
        }

        LastUpdateHPTime = GameApp.CurrentTime.Msecs;
		if(!hpIsFull())
		{
        	Hp += fullN;
		}
    }
    /// <summary>
    /// 天赋修饰（cd缩减）
    /// </summary>
    public float talentFix(PropLogic item, TalentFixType type)
    {
        Skill s = skillM.getSkill(item);
        return talentFix(s,type);
    }
    /// <summary>
    /// Returns 0 for a null skill. Otherwise it takes the skill's CD, Duration or Value for the
    /// type and walks the matching talent list from config. Rate kinds add to a percentage that
    /// starts at 100, number kinds add a flat amount, and other kinds are ignored. With base 10, a
    /// rate total of -20 and a flat total of 2, the result is 10*80/100+2 = 10. A percentage of
    /// exactly 0 returns base+flat instead of zeroing the base.
    /// </summary>
    public float talentFix(Skill s, TalentFixType type)
    {
        if(s == null)
        {
            return 0.0f;
        }

        float tbase = type == TalentFixType.CD ? s.CD : type == TalentFixType.DURATION ? s.Duration : s.Value;

        float tralive = 100.0f;
        float tn = 0;
        Configur_Skill data = s.Data;
        List<SkillKind> skr = type == TalentFixType.CD ? data.CdTalent : type == TalentFixType.DURATION ? data.TimeTalent : data.ValueTalent;
        foreach (SkillKind item in skr)
        {
            if (Skill.SkillKindType(item) == SkillKind.ForeverRateMax)
            {
                tralive += skillM.getTotalValue(item);
            }
            else if (Skill.SkillKindType(item) == SkillKind.ForeverNumberMax)
            {
                tn += skillM.getTotalValue(item);
            }
        }
        return tralive == 0 ? tbase + tn : tbase * tralive / 100 + tn;
    }

    /// <summary>
    /// Uses the skill locally without the server; the item's use history is updated only when
    /// useSkill reports success.
    /// </summary>
    public void useForNoNet(PropLogic item,ulong target)
    {
        if(skillM.useSkill(item, target, Vector3.zero))
        {
            item.updateUseHistroy();
        }
    }

    /// <summary>
    /// Sums Data.Value, truncated to int, of every forever and passive skill whose kind equals sk.
    /// </summary>
    public int talentFixT(SkillKind sk)
    {
        int tn = 0;
        List<Skill> values = skillM._dicForever.ValueOneList;
        foreach (Skill item in values)
        {
            if (item.Data.SkillKind == sk)
            {
                tn += (int)item.Data.Value;
            }
        }
        values = skillM._dicPassive.ValueOneList;
        foreach (Skill item in values)
        {
            if (item.Data.SkillKind == sk)
            {
                tn += (int)item.Data.Value;
            }
        }
        return tn;
    }
    /// <summary>
    /// 玩家请求使用道具
    /// </summary>
    public void requestUseObj(PropLogic item)
    {
        // targetid is set only for RankFirst targets. time carries the talent-fixed duration
        // truncated to int, and value carries the talent-fixed value.
        if (item.canUse()) //拿道具用是会调用canUse来检查冷却时间，所以吧useskill函数里的canuse删除了
        {
            RequestUseObject p = (RequestUseObject)CCommandPool.Instance.GetProto(typeof(RequestUseObject));
            p.accid = UlongID;
            p.objid = (uint)item.PropData.Id;
            p.targettype = (uint)item.SkillData.SkillTarget;
            if (p.targettype == (uint)SkillTarget.RankFirst)
            {
                p.targetid = rankfirst;
            }
            p.time = (int)talentFix(item, TalentFixType.DURATION);
            p.value = talentFix(item, TalentFixType.VALUE);
            MirebexSend.send<RequestUseObject>(p, MainType.USERCMD_GAME, ParaType.PARA_GAME_REQUEST_USEOBJECT);
        }

    }
    /// <summary>
    /// 玩家请求使用技能（例如boss）
    /// </summary>
    public void requestUseSkill(Skill item)
    {
        // Same request as requestUseObj, but with no cooldown check and objid taken from the
        // skill's config id.
        RequestUseObject p = (RequestUseObject)CCommandPool.Instance.GetProto(typeof(RequestUseObject));
        p.accid = UlongID;
        p.objid = (uint)item.Data.Id;
        p.targettype = (uint)item.Data.SkillTarget;
        if (p.targettype == (uint)SkillTarget.RankFirst)
        {
            p.targetid = rankfirst;
        }
        p.time = (int)talentFix(item, TalentFixType.DURATION);
        p.value = talentFix(item, TalentFixType.VALUE);
        MirebexSend.send<RequestUseObject>(p, MainType.USERCMD_GAME, ParaType.PARA_GAME_REQUEST_USEOBJECT);
    }

    public void responseUseObject(ResponseUseObject proto)
    {
        // Handles results for any player's use. Only when the accid is this character's is the
        // local item's use history updated.
        bool issend = false;
        if (proto.accid == UlongID)
        {
            issend = true;

        }

        PropData p = Configur.getProp((int)proto.objid);
        if (p != null)
        {
            // A new skill with no master is built from the prop's config, and the server's time
            // and value are applied as its CD and Value. For RankFirst targets these are
            // recomputed from local talents and truncated to int. The effect is always played on
            // this character's id; an unknown objid does nothing.
            Skill s = Skill.create(p.SkillID, p.SkillLv, null);

            if (s != null)
            {
                s.CD = proto.time;
                s.Value = proto.value;
                if (s.Data.SkillTarget == SkillTarget.RankFirst)
                {
                    s.CD = (int)talentFix(s, TalentFixType.CD);
                    s.Value = (int)talentFix(s, TalentFixType.VALUE);
                }
                skillM.useSkill(s, UlongID, Vector3.zero);

                if (issend)
                {
                    PropLogic pp = itemM.getEntry((int)proto.objid);
                    if (pp != null)
                    {
                        pp.updateUseHistroy();
                    }
                }
            }

        }
        else
        {

        }
    }
}
