/*
 * Shows the end-of-match result screen. A SetPKScore message carrying a GameResult first resets
 * the round through GameLogic. It then fills one head slot per player with that player's gold,
 * adds the local player's gold to the character, hides the unused slots and switches the menu
 * manager to this menu. It finishes by logging in again directly when there is at most one player,
 * or by broadcasting DataSynStart otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;
/// <summary>
/// 分数界面
/// </summary>
public class PKScoreMenu : MirebexMenu
{
    [SerializeField]
    List<Head> head4Score = new List<Head>();

    protected override void initControl()
    {
        // Clearing first keeps exactly four slots if initControl runs more than once.
        head4Score.Clear();
        for (int i = 0; i < 4; i++)
        {
            head4Score.Add(getControl<Head>("头像_" + i));
        }
    }
    protected override void initOther()
    {

    }
    protected override void initBind()
    {
        Messager.AddListener<GameResult>(MainEType.SetPKScore.ToString(), (val) =>
        {
            SetScore(val);
        });
    }
    private void SetScore(GameResult proto)
    {
        GameLogic.Instance.overRest();
        Updatehead4Score(proto);
        MenuManager.Instance.setState<PKScoreMenu>();
    }
    private void Updatehead4Score(GameResult proto)
    {
        // Players map to slots by list position, so the result holds at most four entries.
        for (int i = 0; i < proto.userdataList.Count; i++)
        {
            head4Score[i].show(true);
            // Only the entry whose accid matches the local client adds to the character's gold;
            // for example, a gold value of 50 raises Gold by 50.
            if (proto.userdataList[i].accid == CNetClient.accid)
            {
                MainCharacter.Instance.Gold += (int)proto.userdataList[i].gold;
            }
            head4Score[i].setHead(proto.userdataList[i].accid, "   $" + proto.userdataList[i].gold, true, true);
        }

        // Starts at the player count, so with two players slots 2 and 3 are hidden.
        for (int i = proto.userdataList.Count; i < 4; i++)
        {
            head4Score[i].show(false);
        }
        // 单人时，直接发login，否则先同步数据
        if (proto.userdataList.Count <= 1)
        {
            CNetClient.Instance.loginin();
        }
        else
        {
            Messager.Broadcast<MainNetData.UpdateSingal>(MainEType.DataSynStart.ToString(), MainNetData.UpdateSingal.None);
        }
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
