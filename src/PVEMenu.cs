/*
 * PvE battle screen built on PMenu's shared widgets, adding the player head, boss head, finger
 * hint, three energy bars, two red warning overlays and four backgrounds. A boss hit runs as a
 * chain of animation callbacks. CallbackBossHp plays the player's attack, and when a clone of it
 * finishes, killBoss spawns a hammer or fist effect. When that effect finishes, BossHp updates the
 * boss bar. From there, either a death sequence ends in pveOK, or the anger check runs, where full
 * anger plays the boss attack and then the boss skill. The same props object, a MultiDictionary of
 * named values, is passed through every step.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;

public class PVEMenu : PMenu
{
    [SerializeField]
    Head mine;
    [SerializeField]
    HeadBoss boss;
    [SerializeField]
    MirebexSprite finger;

    [SerializeField]
    List<EnergyUI> energyList = new List<EnergyUI>();

    [SerializeField]
    List<Transform> reds = new List<Transform>();
    [SerializeField]
    List<MirebexSprite> bgList = new List<MirebexSprite>();

    protected override void initControl()
    {
        base.initControl();

        mine = getControl<Head>("mine");
        boss = getControl<HeadBoss>("boss");
        finger = getControl<MirebexSprite>("finger");

        energyList.Clear();

        for (int i = 0; i < 3; i++)
        {
            energyList.Add(getControl<EnergyUI>("能量" + i));
        }

        reds.Clear();
        // 红光
        for (int i = 0; i < 2; i++)
        {
            // Overlays and backgrounds are found by child name under this menu, not through
            // getControl.
            Transform a = MirebexTool.getChild<Transform>(this.transform, "bg_red" + i);
            reds.Add(a);
        }

        bgList.Clear();
        for (int i = 0; i < 4; i++)
        {
            MirebexSprite bg = MirebexTool.getChild<MirebexSprite>(this.transform, "bg" + (i + 1));
            bgList.Add(bg);
        }
    }
    protected override void initOther()
    {

    }
    protected override void initBind()
    {
        base.initBind();

        // 副本战斗过程中，技能快捷键，pve用
        Messager.AddListener<int>(MainEType.ShotStart.ToString(), (val) =>
            {
                shotStart(val);
            });

        Messager.AddListener<LevelData>(MainEType.MonsterStarUpdate.ToString(), (level) =>
       {
           CallbackMonsterStarUpdate(level);
       });

        Messager.AddListener(MainEType.GameStart.ToString(), () =>
                            {
                                // Hides every background, then shows the one picked by
                                // MirebexTool.range(0, 3).
                                foreach (MirebexSprite bg in bgList)
                                {
                                    bg.show(false);
                                }
                                int ret = MirebexTool.range(0, 3);
                                bgList[ret].show(true);
                            });


        Messager.AddListener<int, float>(MainEType.MyEnergy3.ToString(), (index, process) =>
                                         {
                                             energyList[index].setValue(process);
                                         });
        Messager.AddListener<object>(MainEType.BossHp.ToString(), (o) =>
                   {
                       CallbackBossHp(o);
                   });
        Messager.AddListener<int, bool>(MainEType.OpenEnergy3.ToString(), (index, show) =>
                   {
                       energyList[index].show(show);
                   });

        Messager.AddListener<int, LevelLogic>(MainEType.UpdateLevelPanel.ToString(), (type, ls) =>
                                          {

                                              LevelData ld = ls.LevelData;
                                              boss.changeMeiObjSprite(ld.NameAtlas, ld.NameSprite);
                                          });

        Messager.AddListener<PropData>(MainEType.UpdateLocalHead.ToString(), (pd) =>
        {
            mine.changeOtherObjSprite(pd.NameAtlas, pd.NameSprite);
        });
        Messager.AddListener<int>(MainEType.UpdateRed.ToString(), (val) =>
        {
            CallbackUpdateRed(val);
        });

    }
    /// <summary>
    /// Toggles both red overlays and the finger hint together, and switches the background music to
    /// match. While shown, the warning track plays. When hidden, the track numbered by soundBGIndex
    /// is restored, except when that index is 0, in which case the music is left unchanged.
    /// </summary>
    private void setRed(bool show)
    {
        foreach (Transform red in reds)
        {
            NGUITools.SetActiveSelf(red.gameObject, show);
        }
        // 手指提示
        finger.show(show);
        // bgRed和music同时变化
        if (show)
        {
            SoundManager.Instance.PlayBGSound("music_ui_warring", true);
        }
        else if (GameLogic.Instance.soundBGIndex != 0)
        {
            SoundManager.Instance.PlayBGSound("music_bg_rand_" + GameLogic.Instance.soundBGIndex, true);
        }
    }
    private void CallbackUpdateRed(int val)
    {
        // Values above 10 hide the warning and 10 or below show it; for example, 11 hides it and
        // 10 shows it.
        bool show = val > 10 ? false : true;
        setRed(show);

    }
    // 技能释放触发，pve改变能量交互表现,必须放在这里才能用
    private void shotStart(int n)
    {
        // Plays the looping "power" animation on energy bar n when a skill is released.
        energyList[n].mirebexAnimation.playAnimation("power", true);
    }
    // boss愤怒度回调
    private void CallbackBossAnger(object o)
    {
        MultiDictionary<string, object> props = o as MultiDictionary<string, object>;
        // The unbox requires "processAnger" to be stored as a boxed float.
        float processEnergy4 = (float)props.FindOne("processAnger");

        boss.setEnergy(processEnergy4);
        // At full anger (1 or more), the boss attack animation plays, and on its end bossSkill
        // runs with the same props.
        if (processEnergy4 >= 1)
        {
            SoundManager.Instance.PlaySound("sound_ui_boss_power");
            // boss愤怒表现
            boss.animationP.playAnimation("_guaiwu_attack", true);
            boss.animationP.setDelegate("_guaiwu_attack", new dicDelegate(bossSkill), o);
        }
    }
    // boss逻辑和表现
    private void bossSkill(object o)
    {
        MultiDictionary<string, object> props = o as MultiDictionary<string, object>;
        float processEnergy4 = (float)props.FindOne("processAnger");

        // Re-reads anger from the same props and refreshes the bar before the NPC fires its skill.
        boss.setEnergy(processEnergy4);
        // boss反弹的技能
        Npc.Instance.useSkill();
    }
    // boss被打中时，逻辑和主角的表现，受到攻击表现
    private void CallbackBossHp(object o)
    {
        // The player's head plays the attack once in place, while a clone plays it without looping
        // and calls killBoss when done. The clone is marked to destroy its parent afterwards.
        mine.animationP.playAnimation("monster_gj 1", true);
        MirebexAnimation clone = MirebexTool.Clone<MirebexAnimation>(mine.animationP);
        clone.playAnimation("monster_gj 1", false);
        clone.setDelegate("monster_gj 1", new dicDelegate(killBoss), o);
        clone.autoDestroyParent = true;
    }
    private void killBoss(object o)
    {
        MultiDictionary<string, object> props = o as MultiDictionary<string, object>;
        // isBig selects the hammer effect; otherwise the fist effect is used.
        bool _isBig = (bool)props.FindOne("isBig");
        if (_isBig)
        {
            // 锤子
            SoundManager.Instance.PlaySound("sound_attack_hammer");
            Transform hammerBaseClone = MirebexTool.Clone<Transform>(boss.hammerBase);
            // Copying parent, position and scale places the clone exactly over the template it was
            // cloned from.
            hammerBaseClone.parent = boss.hammerBase.parent;
            hammerBaseClone.localPosition = boss.hammerBase.localPosition;
            hammerBaseClone.localScale = boss.hammerBase.localScale;
            MirebexAnimation chuiziClone = MirebexTool.getChild<MirebexAnimation>(hammerBaseClone, "chuizi");
            chuiziClone.playAnimation(false);
            chuiziClone.setDelegate(new dicDelegate(BossHp), o);
        }
        else
        {
            //拳击
            SoundManager.Instance.PlaySound("sound_attack_1");
            Transform fistBaseClone = MirebexTool.Clone<Transform>(boss.fistBase);
            fistBaseClone.parent = boss.fistBase.parent;
            fistBaseClone.localPosition = boss.fistBase.localPosition;
            fistBaseClone.localScale = boss.fistBase.localScale;
            // Random.Range with ints excludes the maximum, so the fist gets a random Z rotation
            // from 0 to 359 degrees.
            fistBaseClone.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0, 360)));
            MirebexAnimation quanjiClone = MirebexTool.getChild<MirebexAnimation>(fistBaseClone, "quanji");
            quanjiClone.playAnimation(false);
            quanjiClone.setDelegate(new dicDelegate(BossHp), o);
        }
    }
    private void BossHp(object o)
    {
        MultiDictionary<string, object> props = o as MultiDictionary<string, object>;
        // Expects the props to hold "process" as a float and "star" as an int.
        float processBossBlood1 = (float)props.FindOne("process");
        int bossStar = (int)props.FindOne("star");
        boss.beAtt.playAnimation("monster_gj", true);

        // A process of 1 or more sends the boss to BossDown after the hit animation. Lower values
        // run the anger check instead, so anger is not processed on the killing hit.
        if (processBossBlood1 >= 1)
        {
            boss.beAtt.setDelegate("monster_gj", new dicDelegate(BossDown));
        }
        else
        {
            CallbackBossAnger(o);
        }
        // The boss bar is updated on both branches, after the follow-up has been chosen.
        boss.setHp(processBossBlood1, bossStar);
    }

    private void BossDown(object o)
    {
        SoundManager.Instance.PlaySound("bossDead");
        boss.animationP.playAnimation("_siwang", true);
        // The death animation's end calls BossDead, which reports the level as cleared.
        boss.animationP.setDelegate("_siwang", new dicDelegate(BossDead));
    }
    private void BossDead(object o)
    {
        GameLogic.Instance.pveOK();
    }

    /// <summary>
    /// boss切星回调
    /// </summary>
    /// <param name="level"></param>
    private void CallbackMonsterStarUpdate(LevelData level)
    {
        mine.reset();
        // A negative Anger hides the anger bar for this star level, while zero or above shows it.
        if (level.Anger < 0) boss.energy.show(false);
        else boss.energy.show(true);
        boss.reset();
        boss.showStar(level);
    }
    public override void load()
    {


    }

    public override void update()
    {

    }
    public override void clean()
    {

    }
}
