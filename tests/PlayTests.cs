using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// A PVE level through the started program: the map, "推图", the field, the result. Clicks on field
// items are typed by the clone's name, as the example's click finds it. The level's 3-2-1 and its
// seconds tick on the wall clock (RTime), so a test broadcasts the tick those timers would send.
public class PlayTests
{
    static void Begin()
    {
        GameRun.Start();
        GameRun.Type("click 开始游戏");
        GameRun.Type("click 选人OK");
        GameRun.Type("click QuestMenu");
        GameRun.Type("click QuestMenu");
    }

    static void StartLevel(string level)
    {
        GameRun.Type("click " + level);
        GameRun.Type("click 推图");
        Assert.True(GameRun.Shown<LoadingMenu>());
        GameRun.Type("wait 1.2");
        for (int i = 0; i < 5 && !GameRun.Shown<GameMenu>(); i++)
        {
            Messager.Broadcast(MainEType.Time321.ToString());
        }
        GameRun.Type("wait 0.2");
    }

    // What GameMenu.update does when its one-second timer fires.
    static void Second()
    {
        Singleton<GameLogic>.Instance.setTimeGameUp();
        CharacterManager.Instance.oneSecUpdate();
    }

    // Time changes as the ticks show them, whichever tick (the test's or the wall clock's) applies them.
    static List<int> TimeDeltas()
    {
        List<int> deltas = new List<int>();
        Messager.AddListener<int, int>(MainEType.TimeGame.ToString(), (t, d) =>
        {
            if (d != 0)
            {
                deltas.Add(d);
            }
        });
        return deltas;
    }

    static ObjLogic FieldItem(bool inQuest)
    {
        foreach (ObjLogic o in Singleton<MeiObjManager>.Instance.TotalObjList)
        {
            bool match = false;
            foreach (string key in Singleton<GameQuestManager>.Instance.QuestKeyArray)
            {
                match |= key != "" && ((MeiObjData)o.ObjDat).ValueList.Contains(key);
            }
            if (match == inQuest)
            {
                return o;
            }
        }
        return null;
    }

    [Fact]
    public void KillingTheBossWinsThreeStarsGoldAndTheNextLevel()
    {
        Begin();
        StartLevel("关卡1");
        // Tutorial step 2 opens in play and pauses it; paging it to the end resumes.
        Assert.True(GameRun.Shown<PVEMenu>() && GameRun.Shown<QuestMenu>());
        Assert.Equal(0f, Time.timeScale);
        for (int i = 0; i < 3; i++)
        {
            GameRun.Type("click QuestMenu");
        }
        Assert.False(GameRun.Shown<QuestMenu>() || Time.timeScale == 0f);
        Assert.True(MainCharacter.Instance.InductDoneMap.ContainsKey(2));

        int gold = MainCharacter.Instance.Gold;
        GameRun.Type("click " + FieldItem(true).ObjUI.name);
        Assert.Equal(14, Npc.Instance.Hp);
        Assert.Equal(gold + 1, MainCharacter.Instance.Gold);
        int hits = 1;
        for (; hits < 40 && GameRun.Shown<GameMenu>(); hits++)
        {
            GameRun.Type("click " + FieldItem(true).ObjUI.name);
        }
        GameRun.Type("wait 1");
        Assert.True(GameRun.Shown<ScoreWinMenu>());

        ScoreManager sm = Singleton<ScoreManager>.Instance;
        Configur c = GameApp.configur;
        Assert.Equal(3, Singleton<GameLogic>.Instance.LevelLog.Star);
        Assert.Equal(1, MainCharacter.Instance.LevelProcess);
        Assert.Equal(15, sm.Damage);
        Assert.Equal(3 * (c.starGoldConst + MainCharacter.Instance.talentFixT(SkillKind.PassStageGold)), sm.Gold);
        Assert.Equal((int)((sm.TimeRemain * c.timeConst + 15 * c.damageConst) * c.scoreStar[2]), (int)sm.Score);
        Assert.Equal(gold + hits + sm.Gold, MainCharacter.Instance.Gold);
        GameRun.Type("wait 3.5");
        Assert.Equal(((int)sm.Score).ToString(), GameRun.Label(typeof(ScoreWinMenu), "分数"));
        Assert.Equal(sm.Gold.ToString(), GameRun.Label(typeof(ScoreWinMenu), "金币"));

        // Back on the map the rabbit jumps on and level 2 opens; level 1 shows its stars.
        GameRun.Type("click 过关X");
        GameRun.Type("wait 3");
        LevelUI lv1 = Program.Find("level1").GetComponent<LevelUI>();
        LevelUI lv2 = Program.Find("level2").GetComponent<LevelUI>();
        Assert.True(lv1.star[2].gameObject.activeSelf && lv2.button.collider.enabled && !lv2.mask.gameObject.activeSelf);
        Assert.False(Program.Find("level3").GetComponent<LevelUI>().button.collider.enabled);
        // Past the last level, as after winning it, a button change is dropped.
        Messager.Broadcast<int, bool>(MainEType.lButtonChange.ToString(), 3, false);
    }

    [Fact]
    public void TimeRunningOutWithNoStarLosesALife()
    {
        Begin();
        StartLevel("关卡1");
        while (GameRun.Shown<QuestMenu>())
        {
            GameRun.Type("click QuestMenu");
        }
        int gold = MainCharacter.Instance.Gold;
        List<int> deltas = TimeDeltas();
        GameRun.Type("click " + FieldItem(false).ObjUI.name);
        Second();
        Assert.Equal(new[] { -5 }, deltas);

        for (int i = 0; i < 100 && GameRun.Shown<GameMenu>(); i++)
        {
            Second();
        }
        GameRun.Type("wait 0.5");
        Assert.True(GameRun.Shown<ScoreFailMenu>());
        Assert.Equal(4, MainCharacter.Instance.Hp);
        Assert.Equal(0, MainCharacter.Instance.LevelProcess);
        Assert.Equal(gold, MainCharacter.Instance.Gold);
        Assert.Equal(0, Singleton<ScoreManager>.Instance.Gold);

        // The level panel, opened from the level's button, closed as the level started.
        Assert.DoesNotContain("推图", GameRun.Type("click 失败X"));
        Assert.True(GameRun.Shown<SingleMenu>());
        Assert.Equal("4", GameRun.Label(typeof(SingleMenu), "hp"));
        Assert.False(Program.Find("level2").GetComponent<LevelUI>().button.collider.enabled);
    }

    [Fact]
    public void PauseStopsTheClockResumeGoesOnAndLeavingIsALoss()
    {
        Begin();
        StartLevel("关卡1");
        while (GameRun.Shown<QuestMenu>())
        {
            GameRun.Type("click QuestMenu");
        }
        string screen = GameRun.Type("click 暂停");
        Assert.Contains("继续游戏 退出关卡", screen);
        Assert.Equal(0f, Time.timeScale);
        string time = GameRun.Label(typeof(PVEMenu), "时间");
        Thread.Sleep(1100);
        GameRun.Type("wait 0.1");
        Assert.Equal(time, GameRun.Label(typeof(PVEMenu), "时间"));

        Assert.DoesNotContain("继续游戏", GameRun.Type("click 继续游戏"));
        Assert.Equal(1f, Time.timeScale);

        GameRun.Type("click 暂停");
        GameRun.Type("click 退出关卡");
        Assert.True(GameRun.Shown<ScoreFailMenu>());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(4, MainCharacter.Instance.Hp);
    }

    [Fact]
    public void PickedAndUsedBoostersRunWithTheirCooldown()
    {
        Begin();
        GameRun.Type("click 关卡1");
        GameRun.Type("click 心0");
        StartLevel("关卡1");
        // The level's time, the hero's 5 s and the booster's 10 s (paused by the tutorial).
        Assert.Equal((GameApp.configur.timeGame + 5 + 10).ToString(), GameRun.Label(typeof(PVEMenu), "时间"));
        while (GameRun.Shown<QuestMenu>())
        {
            GameRun.Type("click QuestMenu");
        }

        List<int> deltas = TimeDeltas();
        PropUI clock = Singleton<MenuManager>.Instance.getMenu<PVEMenu>().itemDic.FindOne(ProtoCmd.ObjectType.Clock);
        GameRun.Logged(() => UICamera.Notify(clock.button.gameObject, "OnClick", null));
        GameRun.Logged(() => UICamera.Notify(clock.button.gameObject, "OnClick", null));
        GameRun.Type("wait 0.1");
        Second();
        Assert.Equal("×3", clock.num.getTxt());
        Assert.Equal(new[] { 10 }, deltas);
        Assert.Equal(1, Singleton<ScoreManager>.Instance.Clock);
        Assert.InRange(clock.cd.GetComponent<UISlider>().sliderValue, 0.5f, 1f);

        // Out and in again with the box still ticked: one booster more, not the last run's again.
        int booster = Singleton<GameLogic>.Instance.LevelLog.LevelData.LevelSkills[0];
        GameRun.Type("click 暂停");
        GameRun.Type("click 退出关卡");
        GameRun.Type("click 失败X");
        int count = MainCharacter.Instance.itemM.getEntry(booster).Count;
        StartLevel("关卡1");
        Assert.Equal(count + 1, MainCharacter.Instance.itemM.getEntry(booster).Count);
    }

    [Fact]
    public void TheFieldHasEveryPlannedSpecialItemRightOfTheAnchorAndItsOwnExtent()
    {
        Begin();
        StartLevel("关卡1");
        MeiObjManager field = Singleton<MeiObjManager>.Instance;
        MethodInfo plan = typeof(MeiObjManager).GetMethod("getRandXList", BindingFlags.Instance | BindingFlags.NonPublic);
        float first = 0;
        for (int seed = 1; seed <= 6; seed++)
        {
            UnityEngine.Random.seed = seed;
            int planned = ((IList)plan.Invoke(field, new object[] { 100 })).Count;
            UnityEngine.Random.seed = seed;
            field.Reset();
            Assert.Equal(planned, field.sTotalObjList.Count);
            Assert.All(field.AllTotalObjList, o => Assert.True(o.ObjUI.transform.localPosition.x - o.OW / 2 > field.GetLeft2Pos().x - 0.01f));
            first = seed == 1 ? field.mostObjX : first;
        }
        // The same field again: the extent is its own, not the widest before it.
        UnityEngine.Random.seed = 1;
        field.Reset();
        Assert.Equal(first, field.mostObjX);
    }

    [Fact]
    public void QuestsAndSkillsKeepToWhatTheFieldAndTheDataHold()
    {
        Begin();
        StartLevel("关卡1");
        GameQuestManager quests = Singleton<GameQuestManager>.Instance;
        List<ObjLogic> field = Singleton<MeiObjManager>.Instance.TotalObjList;
        Assert.True(Array.FindAll(quests.QuestKeyArray, k => k != "").Length > 1);

        // The objects free of every quest tag, each once: what a boss's item change may take.
        List<ObjLogic> free = field.FindAll(o => !((MeiObjData)o.ObjDat).ValueList.Exists(t => Array.IndexOf(quests.QuestKeyArray, t) >= 0));
        Assert.Equal(free, quests.getWithQuestMeiObj(field));

        // No tag left to ask for: the slot stays as it is.
        quests.Reset();
        quests.RandQuest(field, 0);
        Assert.Equal("", quests.QuestKeyArray[0]);

        // A skill the data lacks is not made.
        Assert.Null(MainCharacter.Instance.skillM.getSkill(999, 1, MainCharacter.Instance));
    }

    [Fact]
    public void StagesWonOfflineWaitTogetherToBeSent()
    {
        Begin();
        foreach (string level in new[] { "关卡1", "关卡2" })
        {
            StartLevel(level);
            while (GameRun.Shown<QuestMenu>())
            {
                GameRun.Type("click QuestMenu");
            }
            for (int i = 0; i < 40 && GameRun.Shown<GameMenu>(); i++)
            {
                GameRun.Type("click " + FieldItem(true).ObjUI.name);
            }
            GameRun.Type("wait 1");
            GameRun.Type("click 过关X");
            GameRun.Type("wait 3");
        }

        Assert.Equal(new List<int> { 2, 3 }, MainCharacter.Instance.ReadyStageSendList.KeyList);
    }
}
