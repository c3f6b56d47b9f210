/*
 * Runs one timed round. startLoading sets the countdown from the server's time in PVP, or from the
 * configured length plus a talent bonus in PVE. Reset then clears cooldowns, skills, quests and
 * score, and one scaled second later it resets the objects, deals quests and shows Load321Menu.
 * Each setTimeGameUp call lowers the countdown by one and adds queued bonuses. Once the countdown
 * goes below zero, pveOK settles the round, either granting stars, progress and the win menu or
 * costing one life. IsStop pauses the game by setting Time.timeScale to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoCmd;

public class GameLogic : Singleton<GameLogic>
{

    public bool isFen;

    public int timeGame;

    bool _isStop = false;
    public int soundBGIndex;

    [SerializeField]
    LevelLogic _levelLog;

    //PVP模式的信息
    public ProtoCmd.GameInitParam _gameInitParam;

    public int histroyMaxPlayer;

    /// <summary>
    /// Time changes queued by addTimeCount; the next setTimeGameUp sums and empties them, and
    /// overRest drops them.
    /// </summary>
    List<int> timeList = new List<int>();

    public bool IsStop
    {
        get
        {
            return _isStop;
        }
        set
        {
            _isStop = value;
            // A scale of 0 also freezes scaled waits such as the one in IEReset. The stop panel is
            // left alone while the induct talk is in its START state.
            Time.timeScale = value?0:1;
            if (InductDeal.Instance.CurTalkState != INDUCTSTATE.START)
            {
                NGUITools.SetActiveSelf(Singleton<GlobalController>.Instance.panelStop.gameObject, value);
            }
        }
    }

    public LevelLogic LevelLog
    {
        get { return _levelLog; }
        set 
        { 
            _levelLog = value;
        }
    }

    /// <summary>
    /// Loads the saved level for index, then announces its monster stars, builds its Npc and sends
    /// panel type 0, which StageScoreManager maps to the start rank grid.
    /// </summary>
    public void setLevelLogic(int index,bool needupdate)
    {
        LevelLog = MainCharacter.Instance.levelSaveDic.FindOne(index);

        Messager.Broadcast<LevelData>(MainEType.MonsterStarUpdate.ToString(), LevelLog.LevelData);
        Npc.create(LevelLog.LevelData);
        Messager.Broadcast<int, LevelLogic>(MainEType.UpdateLevelPanel.ToString(), 0, LevelLog);
    }


    public void init()
    {
    }

    public void setTimeGame(int _timeGame)
    {
        setTimeGame(_timeGame, 0);
    }

    /// <summary>
    /// Example: timeGame 30 with queued 5 and -2 gives tmp 3. timeGame -= 1 makes 29, and
    /// setTimeGame stores 32 but announces 29 with delta 3. The end test uses 29, the value before
    /// the bonus.
    /// </summary>
    public void setTimeGameUp()
    {
        int tmp = 0;
        foreach (var i in timeList)
        {
            tmp += i;
        }
        timeList.Clear();
        setTimeGame(timeGame -= 1, tmp);
    }

    public void addTimeCount(int val)
    {
        timeList.Add(val);
    }

    void setTimeGame(int _timeGame, int _deltaTime)
    {
        timeGame = _timeGame + _deltaTime;
        if (_timeGame >= 0)
        {
            Messager.Broadcast<int, int>(MainEType.TimeGame.ToString(), _timeGame, _deltaTime);
            Messager.Broadcast<int>(MainEType.UpdateRed.ToString(), _timeGame);
            Singleton<ScoreManager>.Instance.TimeRemain = timeGame;
        }
        else
        {
            pveOK();
        }
    }

    /// <summary>
    /// Clears state shared by a finished round and a new one: the two named coroutines on GameApp,
    /// item cooldowns, skills and the queued time, and it broadcasts UpdateRed with 100.
    /// </summary>
    public void overRest()
    {
                Singleton<GameApp>.Instance.StopCoroutine("IEPlay");
                Singleton<GameApp>.Instance.StopCoroutine("IEonClick");
        MainCharacter.Instance.itemM.ResetCD();
        CharacterManager.Instance.cleanAllSkill();
      Messager.Broadcast<int>(MainEType.UpdateRed.ToString(), 100);
        timeList.Clear();
    }

    /// <summary>
    /// 生命值减1的操作
    /// </summary>
    public void pveOKFail()
    {
        // When Hp is at the configured maximum, the current time is stored as LastUpdateHPTime
        // before Hp drops by one, so that stamp is taken only on leaving full health.
        isFen = true;
       
        if (MainCharacter.Instance.Hp == Database.newCharConfig.MaxHP)
        {
            MainCharacter.Instance.LastUpdateHPTime = GameApp.CurrentTime.Msecs;
        }
        MainCharacter.Instance.Hp--;
        
        Singleton<MenuManager>.Instance.setState<ScoreFailMenu>();
        Messager.Broadcast<int, LevelLogic>(MainEType.UpdateLevelPanel.ToString(), 2, LevelLog);
    }
    
    /// <summary>
    /// Only PVE rounds are settled here; in PVP it only flags the end and clears round state.
    /// </summary>
    public void pveOK()
    {

        isFen = true;
        overRest();
        
        
        if (GameApp.Mode == GameMode.PVE)
        {
            if (Npc.Instance.Star > 0)
            {
                if (Singleton<GameLogic>.Instance.LevelLog.LevelData.Id + 1 > MainCharacter.Instance.LevelProcess)     //设置过关音效用
                {
                    CallWhenFinished.Instance.isPass = true; 
                }

                LevelLog.Star = Npc.Instance.Star;

                // The setter drops a lower value, so replaying an earlier stage keeps
                // LevelProcess.
                MainCharacter.Instance.LevelProcess = Singleton<GameLogic>.Instance.LevelLog.LevelData.Id + 1;

                Singleton<ScoreManager>.Instance.settlement(LevelLog, Npc.Instance.Star);

                Singleton<MenuManager>.Instance.setState<ScoreWinMenu>();

                Messager.Broadcast<int>(MainEType.MainHp.ToString(), MainCharacter.Instance.Hp);

                Messager.Broadcast<LevelLogic>(MainEType.UpdateLevelPanelToServer.ToString(), LevelLog);
                Messager.Broadcast<int, LevelLogic>(MainEType.UpdateLevelPanel.ToString(), 1, LevelLog);
            }
            else
            {
                // With no stars, the score is still settled before the life is taken.
                Singleton<ScoreManager>.Instance.settlement(LevelLog, Npc.Instance.Star);


                pveOKFail();
            }
            Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.None);
        }

        
    }

    /// <summary>
    /// PVP deals a random quest list from all objects. PVE deals one quest for each tip slot with a
    /// nonzero count and shows 0 for empty slots, and then the game switches to Load321Menu.
    /// </summary>
    IEnumerator IEReset()
    {
        yield return new WaitForSeconds(1f);

        Singleton<MeiObjManager>.Instance.Reset();

        if (GameApp.Mode == GameMode.PVP)
        {

            Messager.Broadcast<int>(MainEType.MainProgress.ToString(), 0);
            Singleton<GameQuestManager>.Instance.RandQuestList(Singleton<MeiObjManager>.Instance.TotalObjList);
        }
        else if (GameApp.Mode == GameMode.PVE)
        {
            for (int i = 0; i < LevelLog.LevelData.Tips.Count; i++)
            {
                int count = LevelLog.LevelData.Tips[i];
                if (count != 0)
                {
                    Singleton<GameQuestManager>.Instance.RandQuest(Singleton<MeiObjManager>.Instance.TotalObjList, i);
                }
                else
                {
                    Messager.Broadcast<int, string>(MainEType.UpdateQuest.ToString(), i, " [9bff00]× " + 0);
                }
            }
        }
        Singleton<MenuManager>.Instance.setState<Load321Menu>(); 
    }

    /// <summary>
    /// overRest runs before the quest and score resets. The delayed part runs as a coroutine on
    /// GameApp, and the camera returns to the origin.
    /// </summary>
    public void Reset()
    {
        overRest();

        Singleton<GameQuestManager>.Instance.Reset();
        Singleton<ScoreManager>.Instance.rest();
        
        UICamera.currentCamera.transform.position = Vector3.zero;
        
         Singleton<GameApp>.Instance.StartCoroutine(IEReset());
    }

    public void setTipTrick()
    {
        // Assumes MirebexTool.range is inclusive of both bounds; an empty tipTrick list breaks here.
        int ind = MirebexTool.range(0,GameApp.configur.tipTrick.Count-1);
        Messager.Broadcast<string>(MainEType.TipTrick.ToString(), Configur.getLanguage(GameApp.configur.tipTrick[ind])) ;
    }


    /// <summary>
    /// PVP registers every player, records the count and starts the clock 5 below the server's
    /// time, so 120 gives 115. PVE uses the config length plus the GameTimelen talent and zeroes
    /// the PVE energy. Both then call Reset and show LoadingMenu.
    /// </summary>
    public void startLoading(ProtoCmd.GameInitParam proto)
    {
        if (proto != null)//pvp
        {
            _gameInitParam = proto;
            for (int i = 0; i < proto.userdataList.Count; i++)
            {
                Singleton<ProgressSortManage>.Instance.AddPlayer(proto.userdataList[i]);
            }
            histroyMaxPlayer = proto.userdataList.Count;
            setTimeGame((int)proto.time - 5);
        }
        else
        {
            int totalSec = GameApp.configur.timeGame + MainCharacter.Instance.talentFixT(SkillKind.GameTimelen);

            setTimeGame(totalSec);
            //关卡开始的时候，直接将pve能量值清零
            Singleton<PveEnergyManager>.Instance.reset();
        }
        Reset();
        
        Singleton<MenuManager>.Instance.setState<LoadingMenu>();
    }

    /// <summary>
    /// Reads _gameInitParam, which only startLoading sets, in PVP; progress 3 with questcount 10
    /// gives "3/10".
    /// </summary>
    public string GetFormatProcess(int process)
    {
        return string.Format("{0}/{1}",process, _gameInitParam.questcount);
    }

}
