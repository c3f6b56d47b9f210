/*
 * Level failure screen. A level panel update shows the level number, and it shows the stored score
 * only when the client is offline. Head messages set the failure head and, without a Facebook
 * login, the local head on the score widget; a Facebook icon message sets the score widget's head
 * directly. Friend stage data fills the score widget, the Facebook login button is visible only
 * while not logged in, and loading the screen plays the failure sound.
 */
using ProtoCmd;
using System.IO.IsolatedStorage;
using UnityEngine;
/// <summary>
/// 战斗失败界面
/// </summary>
public class ScoreFailMenu : MirebexMenu
{
    [SerializeField]
    MirebexLabel lvFail;      // 关卡lv
    [SerializeField]
    MirebexLabel scoreFail;  // 分数
    [SerializeField]
    MirebexSprite headFail;    // 失败头像
    [SerializeField]
    StageScoreUI myScoreFail;  // 关卡分数
    [SerializeField]
    MirebexButton btn_lv_sns;   // Fb登陆按钮
    protected override void initControl()
    {
        lvFail = getControl<MirebexLabel>("关卡id");
        scoreFail = getControl<MirebexLabel>("分数");
        myScoreFail = getControl<StageScoreUI>("MyScoreFail");
        headFail = getControl<MirebexSprite>("Fail头像");
        btn_lv_sns = getControl<MirebexButton>("FB登陆"); 


    }
    protected override void initOther()
    {

    }
    protected override void initBind()
    {
        Messager.AddListener<int, LevelLogic>(MainEType.UpdateLevelPanel.ToString(), (type, ls) =>
                                        {
                                            LevelData ld = ls.LevelData;
                                            // Id is shown one higher; for example, Id 0 displays
                                            // as 1.
                                            lvFail.setTxt(ld.Id + 1);
                                            // Offline, the score comes from LevelLogic; online,
                                            // the score widget is filled by UpdateStageScoreUI
                                            // instead.
                                            if (!CNetClient.Instance.isConnected())
                                            {
                                                myScoreFail.update("" + ls.Score);
                                            }

                                        });
        Messager.AddListener<PropData>(MainEType.UpdateLocalHead.ToString(), (pd) =>
        {
            // Without a Facebook login the score widget uses the local head sprite; when logged
            // in, UpdateScoreHead supplies the Facebook icon.
            if (!FBUtils.IsLogin)
            {
                myScoreFail.uisprite.changeOtherObjSprite(pd.NameAtlas, pd.NameSprite);
            }
            // The failure head is updated whether or not the player is logged in.
            headFail.changeOtherObjSprite(pd.NameFailAtlas, pd.NameFailSprite);
            

        });

        Messager.AddListener<UIAtlas, string>(MainEType.UpdateScoreHead.ToString(), (atlas, nameSprite) =>
                                 {
                                     myScoreFail.changeHeadFBIcon(atlas, nameSprite);

                                 });
        Messager.AddListener<ProtoCmd.ResponseFriendSelectedStage.FriendStage>(MainEType.UpdateStageScoreUI.ToString(), (val) =>
        {
            myScoreFail.update(val);
        });
        // 判断是否登陆
        Messager.AddListener<bool>(MainEType.FBLogin.ToString(), (val) =>
        {
            // The login flag is inverted, so the button shows only while not logged in.
            btn_lv_sns.show(val ? false : true); // 没登陆要显示FB按钮

        });


    }

    public override void load()
    {
        SoundManager.Instance.PlaySound("music_ui_fail");

    }

    public override void update()
    {

    }
    public override void clean()
    {

    }
}
