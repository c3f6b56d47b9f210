/*
 * Level panel shown before play. initControl finds its labels and buttons, eight named HP boxes
 * and three star/heart pairs. initBind subscribes to messages for several things: the HP value and
 * refill countdown, level data (number, boss HP and head, earned stars, the level's skill items on
 * the hearts), score and head widgets, login state and the message count. A PVE message runs pve,
 * which grants the checked hearts' items and starts loading. load and clean show and hide the
 * level map through GlobalController.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;

public class SingleMenu : MirebexMenu
{
    [SerializeField]
    private MirebexLabel hp;
    [SerializeField]
    private MirebexButton hpButton;
    [SerializeField]
    private MirebexLabel hpTime;
    [SerializeField]
    private MirebexLabel hpTimeBox;
    [SerializeField]
    private MirebexLabel number;
    [SerializeField]
    private MirebexLabel lv;
    [SerializeField]
    private MirebexLabel hpBoss;
    [SerializeField]
    private MirebexSprite bossHead;
    [SerializeField]
    private StageScoreUI myScoreLv;

    [SerializeField]
    private MirebexButton btn_lv_sns;
    [SerializeField]
    private MirebexButton Btn_msg;
    [SerializeField]
    private MirebexButton Btn_shop_x;

    [SerializeField]
    private MirebexButton Btn_pk;

    [SerializeField]
    private List<int> _lvSkillItemList = new List<int>();

    /// <summary>
    /// 关卡星
    /// </summary>
    [SerializeField]
    private List<Star> starList = new List<Star>();
    [SerializeField]
    private List<MirebexCheckBox> heartList = new List<MirebexCheckBox>();
    [SerializeField]
    private List<Transform> boxList = new List<Transform>();
    private MultiDictionary<string, Transform> boxDic = new MultiDictionary<string, Transform>();
    override protected void initControl()
    {
        hp = getControl<MirebexLabel>("hp"); //血量
        hpTime = getControl<MirebexLabel>("hpTime");
        hpTimeBox = getControl<MirebexLabel>("hpTimeBox");
        hpButton = getControl<MirebexButton>("血量");

        boxList.Clear();
        boxDic.Clear();

        // Each name must be a direct lookup target under this transform; setShowSingleHp can only
        // show names added here, and changeSingleHp uses just "2a" and "2b".
        addBoxDic("2a");
        addBoxDic("2b");
        addBoxDic("2d");
        addBoxDic("3b");
        addBoxDic("3d");
        addBoxDic("4a");
        addBoxDic("4b");
        addBoxDic("4d");

        Btn_pk = getControl<MirebexButton>("在线pk");
        btn_lv_sns = getControl<MirebexButton>("FB登陆");
        Btn_msg = getControl<MirebexButton>("信息");
        Btn_shop_x = getControl<MirebexButton>("商店");

        number = getControl<MirebexLabel>("信息条数");

        // The message-count badge starts hidden until FBMsgCount reports a non-zero count.
        NGUITools.SetActiveSelf(number.transform.parent.gameObject, false);

        lv = getControl<MirebexLabel>("关卡id"); //关卡ui
        hpBoss = getControl<MirebexLabel>("hpBoss"); //boss血量
        bossHead = getControl<MirebexSprite>("boss头像"); //关卡boss头像ui

        myScoreLv = getControl<StageScoreUI>("MyScoreLv");

        // 取得 starList 和 heartList
        starList.Clear();
        heartList.Clear();
        // Position i pairs star i with heart i; heart i also matches LevelSkills[i] in
        // UpdateLevelPanel and in pve.
        for (int i = 0; i < 3; i++)
        {
            Star s = getControl<Star>("星" + i);
            starList.Add(s);
            MirebexCheckBox h = getControl<MirebexCheckBox>("心" + i);
            heartList.Add(h);
        }
    }

    private void setShowSingleHp(string name)
    {
        // Hides every box and then shows the named one, so only one box stays visible.
        List<Transform> list = boxDic.ValueOneList;
        foreach (Transform t in list)
        {
            NGUITools.SetActiveSelf(t.gameObject, false);
        }
        NGUITools.SetActiveSelf(boxDic.FindOne(name).gameObject, true);
    }

    private void changeSingleHp()
    {
        // HP above 0 shows box "2a"; HP of 0 or below shows "2b".
        if (MainCharacter.Instance.Hp > 0)
        {
            setShowSingleHp("2a");
        }
        else
        {
            setShowSingleHp("2b");
        }
    }

    private void addBoxDic(string name)
    {
        Transform t = MirebexTool.getChild<Transform>(transform, name);
        boxDic.Add(name, t);
        boxList.Add(t);
    }

    override protected void initOther()
    {
    }
    override protected void initBind()
    {
        Messager.AddListener<string>(MainEType.NotifyHpButton.ToString(), (val) =>
        {
            // Sends OnClick to the HP button through UICamera, so the button's normal click
            // handling runs; the string argument is not used.
            UICamera.Notify(hpButton.gameObject, "OnClick", null);
        });

        Messager.AddListener(MainEType.TouchHp.ToString(), () =>
        {
            changeSingleHp();
        });

        Messager.AddListener<int>(MainEType.MainHp.ToString(), (val) =>
        {
            hp.setTxt(val);
        });
        Messager.AddListener<int>(MainEType.MainHpTime.ToString(), (val) =>
        {
            // -1 means HP is full and shows the localized "充满" text; any other value is a
            // countdown shown on both labels, and in the -1 case hpTimeBox keeps its last text.
            if (val == -1)
            {
                hpTime.NoKey = false;
                hpTime.setTxt(Configur.getLanguage("充满"));                
            }
            else
            {
                hpTime.NoKey = true;
                hpTime.setTxt(MirebexTool.countDown(val));
                hpTimeBox.setTxt(MirebexTool.countDown(val));
            }
        });

        Messager.AddListener<int, LevelLogic>(MainEType.UpdateLevelPanel.ToString(), (type, ls) =>
        {
            
            LevelData levelData = ls.LevelData;
            // Zero-based level ID displayed plus one, so ID 0 shows 1.
            lv.setTxt(levelData.Id + 1);
            hpBoss.setTxt(levelData.Hp);
            bossHead.changeMeiObjSprite(levelData.NameAtlas, levelData.NameSprite);
            if (!CNetClient.Instance.isConnected()){
                myScoreLv.update(ls.Score.ToString());
            }
            // Lights the first ls.Star stars; for example, Star = 2 shows stars 0 and 1 and hides
            // star 2.
            for (int i = 0; i < starList.Count; i++)
            {
                if (i < ls.Star)
                {
                    starList[i].showBack(true);
                }
                else
                {
                    starList[i].showBack(false);
                }
            }

            // Indexes heartList by the level's skill slots, so LevelSkills must have no more than
            // three entries.
            for (int i = 0; i < levelData.LevelSkills.Count; i++)
            {
                int skillType = levelData.LevelSkills[i];
                // -1 marks an empty slot, and its heart is hidden.
                if (skillType != -1)
                {
                    // An owned item shows its icon and count; an unowned one gets a fresh
                    // PropLogic only to look up its icon, with count "0".
                    PropLogic p = MainCharacter.Instance.itemM.getEntry(skillType);
                    if (p != null)
                    {
                        heartList[i].changeSprite(p.PropData.NameAtlas, p.PropData.NameSprite);
                        heartList[i].setLabel(p.Count.ToString());
                    }
                    else
                    {
                        p = PropLogic.create(skillType);
                        heartList[i].changeSprite(p.PropData.NameAtlas, p.PropData.NameSprite);
                        heartList[i].setLabel("0");
                    }
                    heartList[i].show(true);
                }
                else
                {
                    heartList[i].show(false);
                }
            }
        });

        Messager.AddListener<PropData>(MainEType.UpdateLocalHead.ToString(), (pd) =>
        {
            if (!FBUtils.IsLogin)
                myScoreLv.changeHeadIcon(pd.NameAtlas, pd.NameSprite);
        });

        Messager.AddListener<UIAtlas, string>(MainEType.UpdateScoreHead.ToString(), (atlas, nameSprite) =>
        {
            myScoreLv.changeHeadFBIcon(atlas, nameSprite);
        });
        Messager.AddListener<ResponseFriendSelectedStage.FriendStage>(MainEType.UpdateStageScoreUI.ToString(), (val) =>
        {
            myScoreLv.update(val);
        });

        Messager.AddListener(MainEType.PVE.ToString(), () =>
        {
            pve();
        });

        Messager.AddListener<bool>(MainEType.FBLogin.ToString(), (val) =>
        {
            Btn_pk.show(val);
            btn_lv_sns.show(!val);
            Btn_msg.show(val);
        });

        Messager.AddListener<int>(MainEType.FBMsgCount.ToString(), (val) =>
        {
            Debug.Log("MainEType.FBMsgCount=" + val);
            // A count of 0 hides the badge; any other count shows it with the number.
            if(val != 0)
            {
                number.setTxt(val);
                NGUITools.SetActiveSelf(number.transform.parent.gameObject, true);
            }
            else
            {
                NGUITools.SetActiveSelf(number.transform.parent.gameObject, false);
            }
            
        });
    }

    private void pve()
    {
        // Only this run's picks are granted.
        _lvSkillItemList.Clear();
        // Checked heart i picks LevelSkills[i] from GameLogic's current level; for example, hearts
        // 0 and 2 checked with LevelSkills [5, -1, 7] give [5, 7].
        for (int i = 0; i < heartList.Count; i++)
        {
            if (heartList[i].isChecked)
            {
                addLevelSkills(i);
            }
        }

        // Passive skills are cleared before the picked items are granted and before loading
        // starts.
        MainCharacter.Instance.skillM._dicPassive.Clear();

        initLevelSkill();

        GameLogic.Instance.startLoading(null);
    }

    private void addLevelSkills(int index)
    {
        _lvSkillItemList.Add(GameLogic.Instance.LevelLog.LevelData.LevelSkills[index]);
    }
    private void initLevelSkill()
    {
        for (int i = 0; i < _lvSkillItemList.Count; i++)
        {
            int id = _lvSkillItemList[i];
            // -1 entries are skipped; every other ID grants one item.
            if (id != -1)
            {
                MainCharacter.Instance.AddGameItem(id, 1);

            }
        }
    }
    public override void load()
    {
        MirebexButton.isSynToServer = false;
        SoundManager.Instance.PlayBGSound("bg_common", true);
        GlobalController.Instance.showGuanqia(true);
        ImageLoader.Instance.reset();
        Messager.Broadcast<int>(MainEType.ActiveNpc.ToString(), 1);
    }

    public override void update()
    {

    }

    public override void clean()
    {
        // Hides the level map shown in load.
        GlobalController.Instance.showGuanqia(false);
    }
}
