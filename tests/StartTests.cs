using UnityEngine;
using Xunit;

// The start as the example does it: the Load scene loads Game, which shows StartMenu; typed clicks
// go through MirebexButton's handler; the first tutorial talk pages through QuestMenu.
public class StartTests
{
    [Fact]
    public void StartShowsStartMenuWithTheAlwaysOnMenus()
    {
        string log = GameRun.Start();

        Assert.Equal("Game", Application.loadedLevelName);
        Assert.DoesNotContain("Exception", log);
        Assert.True(Singleton<MenuManager>.Instance.isState(typeof(StartMenu)));
        Assert.True(GameRun.Shown<StartMenu>() && GameRun.Shown<AnchorMenu>() && GameRun.Shown<NetStateMenu>());
        Assert.False(GameRun.Shown<ChooseHeroMenu>() || GameRun.Shown<SetMenu>() || GameRun.Shown<TipMenu>() || GameRun.Shown<MumMenu>() || GameRun.Shown<QuestMenu>());
        Assert.False(Singleton<GlobalController>.Instance.root2.gameObject.activeSelf);
        Assert.Contains("bg_common", AudioSource.played);
        // A menu with no control of that type: no control.
        Assert.Null(Singleton<MenuManager>.Instance.getControl<ShopUI>(typeof(StartMenu), "开始游戏"));
    }

    [Fact]
    public void StartGameOnAFirstPlayOpensChooseHero()
    {
        GameRun.Start();

        GameRun.Type("click 开始游戏");

        Assert.True(Singleton<MenuManager>.Instance.isState(typeof(ChooseHeroMenu)));
        Assert.True(GameRun.Shown<ChooseHeroMenu>());
        Assert.False(GameRun.Shown<StartMenu>());
    }

    [Fact]
    public void FirstTutorialTalkPagesThroughAndResumes()
    {
        GameRun.Start();
        GameRun.Type("click 开始游戏");
        GameRun.Type("click 选人OK");

        // SingleMenu opens tutorial step 1: the game pauses and QuestMenu shows its first line.
        MirebexLabel talk = Singleton<MenuManager>.Instance.getControl<MirebexLabel>(typeof(QuestMenu), "talk_label");
        Assert.True(GameRun.Shown<SingleMenu>() && GameRun.Shown<QuestMenu>());
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("欢迎来到游戏!", talk.getTxt());

        GameRun.Type("click QuestMenu");
        Assert.Equal("点击关卡按钮开始挑战", talk.getTxt());
        GameRun.Type("click QuestMenu");

        Assert.False(GameRun.Shown<QuestMenu>());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(MainCharacter.Instance.InductDoneMap.ContainsKey(1));
    }

    [Fact]
    public void ATalkWhoseNextStepIsDoneEndsAndResumes()
    {
        GameRun.Start();
        GameRun.Type("click 开始游戏");
        // Step 1 names step 2 as its next, and step 2 is done already.
        InductNpc.Instance.getInduct(1).inductData.nextInduct = 2;
        GameRun.Type("click 选人OK");
        MainCharacter.Instance.InductDoneMap.Add(2, 0);

        GameRun.Type("click QuestMenu");
        GameRun.Type("click QuestMenu");

        Assert.False(GameRun.Shown<QuestMenu>());
        Assert.Equal(1f, Time.timeScale);
        Assert.True(MainCharacter.Instance.InductDoneMap.ContainsKey(1));
    }
}
