extern alias server;
using System;
using System.Collections.Generic;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer.Server;

// The shop (gold and in-app), lives, settings and Facebook messages, through the started program.
public class ShopTests
{
    // Chooses the hero and pages through the first tutorial talk.
    private static void ChooseHero()
    {
        GameRun.Type("click 选人OK");
        GameRun.Type("click QuestMenu");
        GameRun.Type("click QuestMenu");
    }

    // Logs in to Facebook and the server stand-in as a new player, then runs the test.
    private static void Online(Action test, Action before = null)
    {
        // The plugin's events outlive a test; IABUtils.init subscribes them again at each start.
        foreach (FieldInfo f in typeof(GoogleIABManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
        {
            f.SetValue(null, null);
        }
        GoogleIAB.resetForTest();
        Environment.SetEnvironmentVariable("GAME_LOGIN_HOST", "127.0.0.1");
        GameServer.Start();
        try
        {
            GameRun.Start();
            if (before != null)
            {
                before();
            }
            GameRun.Type("click FB登陆");
            GameRun.Until(() => GameRun.Shown<ChooseHeroMenu>());
            ChooseHero();
            test();
        }
        finally
        {
            Singleton<CNetClient>.Instance.DisconnectServer();
            GameServer.Stop();
            FacebookStandIn.Reset();
        }
    }

    [Fact]
    public void GoldBuysAnItemInTheShop()
    {
        Online(() =>
        {
            GameRun.Type("click 商店");
            Assert.True(GameRun.Until(() => GameRun.Shown<ShopMenu>()));
            Assert.Equal(4, Singleton<ShopManager>.Instance.itemGird.transform.childCount);

            GameRun.Type("click shop_item_base");     // the first item row: 3 magnifiers for 100

            Assert.Equal("500", GameRun.Label(typeof(ShopMenu), "shop_gold"));
            Assert.Equal(7, MainCharacter.Instance.itemM.getEntry(200).Count);

            // The skill row: bought at 500, then upgraded to level 2 for its price, 1000, taken once.
            MainCharacter.Instance.Gold = 3000;
            GameRun.Type("click shop_skill_base");
            GameRun.Type("click shop_skill_base");
            Assert.Equal("1500", GameRun.Label(typeof(ShopMenu), "shop_gold"));
            Assert.Equal(2, MainCharacter.Instance.skillM.getEntry(110).Data.Lv);
            GameRun.Type("click 商店返回");
            Assert.True(GameRun.Shown<SingleMenu>());
        });
    }

    [Fact]
    public void InAppGoldIsRefusedUnlessPaidThenAddedAndSynced()
    {
        Online(() =>
        {
            GameRun.Type("click 商店");
            GameRun.Until(() => GameRun.Shown<ShopMenu>());

            string log = GameRun.Logged(() => GameRun.Type("click shop_gold_base"));

            Assert.Contains("购买金币失败", log);
            Assert.Equal(600, MainCharacter.Instance.Gold);
            Assert.False(IABUtils.IsWorking);

            GoogleIAB.approveNextPurchaseForTest();
            log = GameRun.Logged(() =>
            {
                GameRun.Type("click shop_gold_base");     // 10 × 100 gold
                GameRun.Until(() => false, 0.3);
            });

            Assert.Equal(1600, MainCharacter.Instance.Gold);
            Assert.Equal(1600U, Singleton<MainNetData>.Instance.NetData.gold);
            Assert.Contains("GameServer 20101: (3,1)", log);     // the record sync
        });
    }

    // Another start on the same server and Facebook stand-in, logged in as that Facebook user.
    private static void LogInAs(string fbid)
    {
        GameRun.Start(true);
        Environment.SetEnvironmentVariable("FB_USER_ID", fbid);
        GameRun.Type("click FB登陆");
        GameRun.Until(() => GameRun.Shown<ChooseHeroMenu>() || GameRun.Shown<SingleMenu>());
        if (GameRun.Shown<ChooseHeroMenu>())
        {
            ChooseHero();
        }
    }

    [Fact]
    public void ALifeAskedOfAFriendComesBackAsAGift()
    {
        Online(() =>
        {
            // Out of lives, the player asks its friends: the stand-in's other user.
            MainCharacter.Instance.Hp = 0;
            GameRun.Type("click 血量");
            GameRun.Type("click 求助好友");

            // The friend's device shows the request; accepting it sends a life back.
            LogInAs("100000000000002");
            Assert.Equal("1", GameRun.Label(typeof(SingleMenu), "信息条数"));
            GameRun.Type("click messageCheckAll");
            GameRun.Type("click messageAccept");
            Assert.False(Singleton<MenuManager>.Instance.getControl<MirebexLabel>(typeof(SingleMenu), "信息条数").transform.parent.gameObject.activeSelf);

            // The player's device: the gift adds a life, and no request is left.
            LogInAs("100000000000001");
            MainCharacter.Instance.Hp = 3;
            Assert.Equal("1", GameRun.Label(typeof(SingleMenu), "信息条数"));
            GameRun.Type("click messageCheckAll");
            GameRun.Type("click messageAccept");
            Assert.Equal(4, MainCharacter.Instance.Hp);
            Assert.Empty(FacebookStandIn.Requests);
        }, () => FacebookStandIn.AddFriend("100000000000002", "Friend"));
    }

    [Fact]
    public void ALostLifeComesBackWithTheClockAndARefillCostsGold()
    {
        GameRun.Start();
        GameRun.Type("click 开始游戏");
        ChooseHero();
        GameRun.Type("click 关卡1");
        Database.newCharConfig.UpdateHPTime = 2;
        try
        {
            Singleton<GameLogic>.Instance.pveOKFail();
            GameRun.Type("click 失败X");
            Assert.Equal("4", GameRun.Label(typeof(SingleMenu), "hp"));

            Assert.True(GameRun.Until(() => GameRun.Label(typeof(SingleMenu), "hpTime") == "00:00:01", 1.5));
            Assert.True(GameRun.Until(() => MainCharacter.Instance.Hp == 5, 2.5));
            Assert.Equal("5", GameRun.Label(typeof(SingleMenu), "hp"));
            Assert.Equal("充满", GameRun.Label(typeof(SingleMenu), "hpTime"));
        }
        finally
        {
            Database.newCharConfig.UpdateHPTime = 1800;
        }

        Singleton<GameLogic>.Instance.pveOKFail();
        GameRun.Type("click 失败X");
        GameRun.Type("click 血量");
        GameRun.Type("click 立刻补满");
        Assert.Equal("金币不足！是否前往商店购买?", GameRun.Label(typeof(TipMenu), "提示"));
        GameRun.Type("click 取消");
        MainCharacter.Instance.Gold = 2000;

        GameRun.Type("click 立刻补满");

        Assert.Equal(5, MainCharacter.Instance.Hp);
        Assert.Equal(1, MainCharacter.Instance.Gold);
    }

    [Fact]
    public void EnglishRelabelsTheLabelsAndOutlastsAReturnToTheStart()
    {
        GameRun.Start();
        GameRun.Type("click 开始游戏");
        ChooseHero();
        Assert.Equal("充满", GameRun.Label(typeof(SingleMenu), "hpTime"));

        GameRun.Type("click 设置");
        GameRun.Type("click 语言");
        GameRun.Type("click 语言英语");

        Assert.True(GameRun.Shown<SetMenu>());
        Assert.Equal("Full", GameRun.Label(typeof(SingleMenu), "hpTime"));
        Assert.True(Singleton<MenuManager>.Instance.getControl<MirebexButton>(typeof(LanguageMenu), "语言英语").GetComponent<UICheckbox>().isChecked);

        GameRun.Type("click 返回主界面");
        GameRun.Type("click 开始游戏");     // reloads the saves: the same player, still in English

        Assert.True(GameRun.Shown<SingleMenu>());
        Assert.Equal("Full", GameRun.Label(typeof(SingleMenu), "hpTime"));
    }
}
