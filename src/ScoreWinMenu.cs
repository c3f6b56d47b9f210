/*
 * Result panel for a won level. initControl finds the labels, the head sprite, the score widget,
 * the login button and three stars by child name. initBind subscribes to broadcast messages. A
 * PveScore message resets the counters and starts a score count-up that hands off to a gold
 * count-up. It also arms the earned stars' animations with playStar and starts the first one once
 * the menu is active. Each playStar call shows an effect and plays the next earned star, so the
 * stars light up in a chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoCmd;

public class ScoreWinMenu : MirebexMenu
{
    [SerializeField]
    private MirebexLabel lvWin;
    [SerializeField]
    private MirebexLabel scoreWin;
    [SerializeField]
    private MirebexLabel goldWin;
    [SerializeField]
    private MirebexSprite headWin;
    [SerializeField]
    private StageScoreUI myScoreWin;

    [SerializeField]
    private MirebexButton btn_lv_sns;

    [SerializeField]
    private List<Star> starWinList = new List<Star>();

    override protected void initControl()
    {

        // Each string must match a child control's name in the menu's prefab.
        btn_lv_sns = getControl<MirebexButton>("FB登陆");

        lvWin = getControl<MirebexLabel>("关卡id");
        scoreWin = getControl<MirebexLabel>("分数");
        goldWin = getControl<MirebexLabel>("金币");
        myScoreWin = getControl<StageScoreUI>("MyScoreWin");
        headWin = getControl<MirebexSprite>("Win头像");
        starWinList.Clear();
        // Exactly three stars, "星0" to "星2"; list position i is star number i + 1.
        for (int i = 0; i < 3; i++)
        {
            Star s = getControl<Star>("星" + i);
            starWinList.Add(s);
        }
    }
    override protected void initOther()
    {
    }
    override protected void initBind()
    {
        Messager.AddListener<int, int, int>(MainEType.PveScore.ToString(), (score, gold, star) =>
        {
            scoreWin.setTxt(0);
            goldWin.setTxt(0);
            // Coroutines run on GameApp's instance, so they do not stop when this menu's
            // GameObject is inactive; IEPlay relies on that while it waits for the menu to appear.
            GameApp.Instance.StartCoroutine(IEaddScore(score, gold));
            for (int i = 0; i < starWinList.Count; i++)
            {
                MirebexAnimation h = starWinList[i].mask.GetComponent<MirebexAnimation>();
                h.StopAnimation();
                // Every star is reset first, so masks and shine left over from a previous result
                // are hidden before the new count plays.
                starWinList[i].mask.Sprite.enabled = false;
                starWinList[i].showShine(false);
                // Only earned stars get playStar attached, with their one-based index and the
                // total; for example, star = 2 arms stars 1 and 2.
                if (i < star)
                    h.setDelegate("score_star_00" + (i + 1), playStar, new MultiDictionary<string, object> { { "index", i + 1 }, { "star", star } });
            }
            GameApp.Instance.StartCoroutine(IEPlay(star));
        });

        Messager.AddListener<int, LevelLogic>(MainEType.UpdateLevelPanel.ToString(), (type, ls) =>
        {
            LevelData levelData = ls.LevelData;
            // Level IDs are zero-based; ID 0 displays as 1.
            lvWin.setTxt(levelData.Id + 1);
            // While connected, this handler leaves the score widget unchanged; only offline play
            // shows the local level score here.
            if (!CNetClient.Instance.isConnected())
            {
                myScoreWin.update(ls.Score.ToString());
            }
        });

        Messager.AddListener<PropData>(MainEType.UpdateLocalHead.ToString(), (pd) =>
        {
            // The local head goes on the score widget only when not logged in to the social
            // account, while the win head always updates.
            if (!FBUtils.IsLogin)
                myScoreWin.uisprite.changeOtherObjSprite(pd.NameAtlas, pd.NameSprite);
            headWin.changeOtherObjSprite(pd.NameWinAtlas, pd.NameWinSprite);
        });
        Messager.AddListener<UIAtlas, string>(MainEType.UpdateScoreHead.ToString(), (atlas, nameSprite) =>
        {
            myScoreWin.changeHeadFBIcon(atlas, nameSprite);
        });
        Messager.AddListener<ResponseFriendSelectedStage.FriendStage>(MainEType.UpdateStageScoreUI.ToString(), (val) =>
        {
            myScoreWin.update(val);
        });

        Messager.AddListener<bool>(MainEType.FBLogin.ToString(), (val) =>
        {
            // The login button shows when val is false and hides when it is true.
            btn_lv_sns.show(!val);
        });
    }

    IEnumerator IEaddScore(int score, int gold)
    {
        float time = 2f;
        SoundManager.Instance.PlayLoopSound("sound_ui_score", time);
        int ss = 0;
        float DeltaTime = 0;
        // Lerp clamps its factor to 1, so after about two seconds ss reaches score and the loop
        // ends; for example, at 60 frames per second a score of 1000 takes about 120 frames, and a
        // score of 0 or less skips the loop.
        while (ss < score)
        {
            DeltaTime += Time.deltaTime / time;
            ss = (int)Mathf.Lerp(0, score, DeltaTime);
            scoreWin.setTxt(ss);
            yield return null;
        }
        // The cast truncates, so the exact final value is set here before gold starts counting.
        scoreWin.setTxt(score);
        GameApp.Instance.StartCoroutine(IEaddGlod(gold));
        yield return null;
    }

    private void playStar(object o)
    {
        GameApp.Instance.StartCoroutine(IEplayStar(o));
    }

    IEnumerator IEplayStar(object o)
    {
        MultiDictionary<string, object> objects = o as MultiDictionary<string, object>;
        // Unboxes the ints stored by the PveScore handler; any other value type would throw
        // InvalidCastException.
        int index = (int)objects.FindOne("index");
        int star = (int)objects.FindOne("star");

        SoundManager.Instance.PlaySound("sound_ui_star_1");
        // index is one-based, so index - 1 is this star and index is the next one.
        EffectTool.creatEffect(starWinList[index - 1].transform.position, Enum_Effect.BoomStar);
        starWinList[index - 1].showShine(true);
        yield return new WaitForSeconds(0.5f);
        // Continues the chain half a second later; with star = 3, index 1 plays star 2's
        // animation, and index 3 stops.
        if (index < star)
        {
            Debug.Log("index " + index);
            MirebexAnimation animation = starWinList[index].mask.GetComponent<MirebexAnimation>();
            animation.playAnimation(true);
        }
    }

    IEnumerator IEPlay(int star)
    {
        yield return new WaitForSeconds(0.1f);
        // Polls once per frame until the menu's object is active, with no time limit.
        while (!MenuManager.Instance.getMenu<ScoreWinMenu>().gameObject.activeSelf)
            yield return null;

        MirebexAnimation animation0 = starWinList[0].mask.GetComponent<MirebexAnimation>();
        // Starts only the first star's animation; later stars are started by IEplayStar.
        animation0.playAnimation("score_star_001", true);
    }

    IEnumerator IEaddGlod(int gold)
    {
        float time = 1f;
        SoundManager.Instance.PlayLoopSound("sound_ui_gold", time);
        int ss = 0;
        float DeltaTime = 0;
        // Same count-up as the score, over one second; a gold amount of 0 or less skips the loop.
        while (ss < gold)
        {
            DeltaTime += Time.deltaTime / time;
            ss = (int)Mathf.Lerp(0, gold, DeltaTime);
            goldWin.setTxt(ss);
            yield return null;
        }
        goldWin.setTxt(gold);
        yield return null;
    }

    public override void load()
    {
        SoundManager.Instance.PlaySound("music_ui_win");
    }

    public override void update()
    {
    }

    public override void clean()
    {
    }
}
