extern alias server;
using System;
using System.IO;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer.Server;

// The login as a player does it: the offline first play and the local save, and the Facebook login
// through the server stand-in's login and hall to the player's server data.
public class LoginTests
{
    // A new process on the same PlayerPrefs: fresh statics, the saved file put back, Load → Game.
    private static void Restart()
    {
        string file = Path.Combine(PlayerPrefs.Folder, "PlayerPrefs.json");
        string saved = File.ReadAllText(file);
        GameRun.Reset();
        Directory.CreateDirectory(PlayerPrefs.Folder);
        File.WriteAllText(file, saved);
        GameRun.Load();
    }

    private static void AssertStarterAward()
    {
        Assert.True(GameRun.Shown<SingleMenu>());
        Assert.Equal((600, 5), (MainCharacter.Instance.Gold, MainCharacter.Instance.Hp));
        foreach (int id in new int[] { 200, 201, 202 })
        {
            Assert.Equal(4, MainCharacter.Instance.itemM.getEntry(id).Count);
        }
    }

    [Fact]
    public void FirstPlayGetsTheStarterAwardAndTheNextStartLoadsIt()
    {
        GameRun.Start();
        GameRun.Type("click 开始游戏");
        Assert.Contains("选人标识2", GameRun.Type("click 选人2"));
        Assert.Contains("hp=\"5\"", GameRun.Type("click 选人OK"));
        AssertStarterAward();
        GameRun.Type("quit");

        Restart();
        GameRun.Type("click 开始游戏");

        Assert.False(GameRun.Shown<ChooseHeroMenu>());
        AssertStarterAward();
        Assert.Equal(3, MainCharacter.Instance.CurHeroID);
        // The loaded player shows as the saved one did: lives, gold in play, level 2 locked.
        Assert.Equal("5", GameRun.Label(typeof(SingleMenu), "hp"));
        Assert.Equal("600", GameRun.Label(typeof(PVEMenu), "金币"));
        Assert.False(Program.Find("level2").GetComponent<LevelUI>().button.collider.enabled);
    }

    [Fact]
    public void FacebookLoginReachesTheHallAndTheServersData()
    {
        Environment.SetEnvironmentVariable("GAME_LOGIN_HOST", "127.0.0.1");
        GameServer.Start();
        try
        {
            // A new server account: the hero choice once the hall has answered, the busy overlay gone.
            GameRun.Start();
            GameRun.Type("click FB登陆");
            Assert.True(FBUtils.IsLogin);
            GameRun.Until(() => GameRun.Shown<ChooseHeroMenu>());
            Assert.Equal(CSocketType.SOCKET_HALL, CNetClient.socketType);
            Assert.False(GameRun.Shown<MumMenu>());
            GameRun.Type("click 选人OK");
            AssertStarterAward();
            Host.Run(0.5f);

            // The same account on a new device: the server's record, no hero choice.
            GameRun.Start();
            GameRun.Type("click FB登陆");
            GameRun.Until(() => GameRun.Shown<SingleMenu>() || GameRun.Shown<ChooseHeroMenu>());
            Assert.False(GameRun.Shown<ChooseHeroMenu>() || GameRun.Shown<MumMenu>());
            AssertStarterAward();
            Assert.Equal(1, MainCharacter.Instance.CurHeroID);
            Assert.Equal(CNetClient.accid, MainCharacter.Instance.UlongID);
        }
        finally
        {
            GameServer.Stop();
            FacebookStandIn.Reset();
        }
    }

    [Fact]
    public void EachFacebookLogoutGoesBackToTheLocalPlayerOnce()
    {
        Environment.SetEnvironmentVariable("GAME_LOGIN_HOST", "127.0.0.1");
        GameServer.Start();
        try
        {
            GameRun.Start();
            GameRun.Type("click 开始游戏");
            foreach (string step in new[] { "选人OK", "QuestMenu", "QuestMenu", "FB登陆", "选人OK", "QuestMenu", "QuestMenu" })
            {
                GameRun.Until(() => Program.Find(step) != null);
                GameRun.Type("click " + step);
            }
            int listeners = GameRun.Listeners(MainEType.DataSynComplete);
            for (int i = 0; i < 2; i++)
            {
                GameRun.Type("click 设置");
                GameRun.Type("click FB登出");
                string log = GameRun.Logged(() =>
                {
                    GameRun.Type("click 确定");
                    GameRun.Until(() => !FBUtils.IsLogin, 8);
                    Host.Run(0.5f);
                });
                // The local player, loaded once; the online one comes back with the next login.
                Assert.Single(Regex.Matches(log, "loadMainChar"));
                Assert.Equal(listeners, GameRun.Listeners(MainEType.DataSynComplete));
                Assert.Contains("[SingleMenu] 血量 hp=\"5\" hpTime=\"充满\" FB登陆", GameRun.Type("screen"));
                GameRun.Type("click FB登陆");
                Assert.True(GameRun.Until(() => FBUtils.IsLogin && GameRun.Shown<SingleMenu>() && !GameRun.Shown<MumMenu>()));
            }
        }
        finally
        {
            GameServer.Stop();
            FacebookStandIn.Reset();
        }
    }
}
