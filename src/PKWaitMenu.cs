/*
 * Drives the matchmaking wait screen with four head slots: slot 0 is the local player and slots 1
 * to 3 are opponents. Messages update the local head's picture, name label and name, and fill
 * opponent slots from a MatchingUserList. A Peipi message sends one matching request whose count
 * is the number of slots with an active icon. The hadSendMatching flag blocks repeat requests
 * until showGxZu clears it. Loading shows the match shield and resets opponent slots and the image
 * loader, while cleaning broadcasts PeipiClean so opponent names revert.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;
using System.Security.Cryptography;

/// <summary>
/// 匹配界面
/// </summary>
public class PKWaitMenu : MirebexMenu
{


    [SerializeField]
    MirebexControl matchShield;
    /// <summary>
    /// Guards Peipi so only one matching request goes out until showGxZu resets it to false.
    /// </summary>
    bool hadSendMatching = false;
    [SerializeField]
    List<Head> head4Match = new List<Head>();

    protected override void initControl()
    {
        matchShield = getControl<MirebexControl>("匹配屏蔽");
        head4Match.Clear();
        for (int i = 0; i < 4; i++)
        {
            head4Match.Add(getControl<Head>("头像_" + i));
        }
    }
    protected override void initOther()
    {

    }
    protected override void initBind()
    {
        Messager.AddListener<UIAtlas, string>(MainEType.UpdateScoreHead.ToString(), (UIAtlas atlas, string nameSprite) =>
                                   {
                                       head4Match[0].changeHeadFBIcon(atlas, nameSprite);

                                   });
        Messager.AddListener<MatchingUserList>(MainEType.PkWait.ToString(), (val) =>
        {
            Updatehead4_wait(val);
        });
        Messager.AddListener<bool>(MainEType.FBLogin.ToString(), (val) =>
        {
            // The name label's NoKey is the inverse of the login flag, so it is true when not
            // logged in.
            head4Match[0].nameLabel.NoKey = val ? false : true;
        });
        Messager.AddListener(MainEType.MainName.ToString(), () =>
        {
            head4Match[0].setHead(CNetClient.accid, MainCharacter.name, false, false);
        });
        Messager.AddListener(MainEType.Peipi.ToString(), () =>
        {
            if (!hadSendMatching)
            {
                MirebexSend.WantMatching(CNetClient.accid, getPipeiNum());
                // showGxZu also clears hadSendMatching, so the flag must be set true after this
                // call for the guard to hold.
                showGxZu(false);
                hadSendMatching = true;
            }

        });
        Messager.AddListener(MainEType.PeipiClean.ToString(), () =>
        {
            clean_piei();

        });
        Messager.AddListener<bool>(MainEType.ShowGxZu.ToString(), (show) =>
        {
            showGxZu(show);
        });
    }
    uint getPipeiNum()
    {
        uint pipeiNum = 0;
        // Counts slots whose icon GameObject is active and turns setJuhua on for each; with only
        // slots 0 and 1 showing icons, the request reports 2.
        for (int i = 0; i < head4Match.Count; i++)
        {
            if (head4Match[i].icon.gameObject.activeSelf)
            {
                pipeiNum++;
                head4Match[i].setJuhua(true);
            }
        }

        return pipeiNum;
    }

    void Updatehead4_wait(MatchingUserList proto)
    {
        reset();
        for (int i = 0; i < proto.userfbid.Count; i++)
        {
            Debug.Log("匹配界面头像开始加载 i=:" + (i + 1) + " fbuid=" + proto.userfbid[i].ToString());
            string fbuid = proto.userfbid[i].ToString();
            // Opponent i goes to slot i + 1 because slot 0 is the local player, so userfbid holds
            // at most three ids.
            head4Match[i + 1].Fbid = fbuid;
            FBUtils.updateHeadPic(fbuid);
            head4Match[i + 1].setJuhua(false);
        }

        // Turns setJuhua off from roommode up to slot 3; for example, roommode 2 clears slots 2
        // and 3.
        for (int k = (int)proto.roommode; k < 4; k++)
        {
            head4Match[k].setJuhua(false);
        }
    }
    /// <summary>
    /// 清除自动匹配的信息
    /// </summary>
    void clean_piei()
    {
        for (int i = 0; i < head4Match.Count; i++)
        {
            // Slot 0 is skipped, so the local player's name is never replaced.
            if (head4Match[i].icon.gameObject.activeSelf && i != 0)
            {
                head4Match[i].setJuhua(false);
                head4Match[i].setName(Configur.getLanguage("自动匹配"));
            }
        }
    }
    void showGxZu(bool show)
    {

        hadSendMatching = false;
        matchShield.show(show);
    }

    public override void load()
    {
        // This broadcast reaches this menu's own ShowGxZu listener, which shows the shield and
        // clears hadSendMatching.
        Messager.Broadcast<bool>(MainEType.ShowGxZu.ToString(), true);

        reset();
        ImageLoader.Instance.reset();


    }

    public override void update()
    {

    }

    public void reset()
    {

        // Starts at 1 so the local player's head keeps its name and icon.
        for (int i = 1; i < 4; i++)
        {
            head4Match[i].setName(Configur.getLanguage("自动匹配"));
            head4Match[i].resetIcon2();
        }
    }
    public override void clean()
    {
        Messager.Broadcast(MainEType.PeipiClean.ToString());
    }
}
