/*
 * Shows friends' results for a stage as cloned rows in a rank grid. init finds the template row
 * and listens for UpdateLevelPanel. The handler picks the start, win or fail grid from the panel
 * type and requests the next stage id. A request first destroys all current rows and is sent only
 * when connected and FBUtils.IsLogin is true. The response rebuilds one row per friend, while
 * entries for the player or for uid 0 are broadcast as UpdateStageScoreUI instead.
 */
using UnityEngine;
using System;
using ProtoCmd;

public class StageScoreManager : Singleton<StageScoreManager>
{
    public StageScoreUI normalUI;
    public UIGrid startRankGird;
    public UIGrid winRankGird;
    public UIGrid failRankGird;

    /// <summary>
    /// Holds whichever grid the last UpdateLevelPanel chose; response rows go into it.
    /// </summary>
    public UIGrid curRankGird;

    MultiDictionary<ulong, StageScoreUI> uiMap = new MultiDictionary<ulong, StageScoreUI>(); 

    public void init()
    {
        normalUI = Singleton<MenuManager>.Instance.getControl<StageScoreUI>(typeof(SingleMenu), "stage_score_base");

        Messager.AddListener<int, LevelLogic>(MainEType.UpdateLevelPanel.ToString(), _cbUpdateLevelPanel);

    }

    /// <summary>
    /// Rows are cleared even when the request is not sent, so the previous stage's rows disappear
    /// either way.
    /// </summary>
    public void requestAppFriendSelectedStage(int stageid)
    {
        foreach (UInt64 uid in uiMap.KeyList)
        {
            GameObject.Destroy(uiMap.FindOne(uid).gameObject);
        }

        uiMap.Clear();
        Singleton<MenuManager>.Instance.updateFBStateControl();

        if (!(Singleton<CNetClient>.Instance.isConnected() && FBUtils.IsLogin))
        {
            return;
        }


        Debug.Log("requestAppFriendSelectedStage:" + MainCharacter.uid);
        ProtoCmd.RequestFriendSelectedStage command = (ProtoCmd.RequestFriendSelectedStage)CCommandPool.Instance.GetProto(typeof(ProtoCmd.RequestFriendSelectedStage));
        command.uid = UInt64.Parse(MainCharacter.uid);
        command.selectedStageID = stageid;
        MirebexSend.send<RequestFriendSelectedStage>(command, MainType.USERCMD_HALL, ParaType.PARA_HALL_REQUEST_FRIENDSELECTEDSTAGE);
    }

    public void responseAppFriendSelectedStage(ProtoCmd.ResponseFriendSelectedStage rev)
    {
        foreach (UInt64 uid in uiMap.KeyList)
        {
            GameObject.Destroy(uiMap.FindOne(uid).gameObject);
        }

        uiMap.Clear();

        // Reverses the received list in place before rows are built.
        rev.friendStageList.Reverse();

        foreach (ResponseFriendSelectedStage.FriendStage stage in rev.friendStageList)
        {
            // uid 0 passes this test only on the debug platform, where it is broadcast below;
            // elsewhere it is logged as an error.
            if (stage.uid > 0 || MirebexTool.isDebugPlat())
            {
                if (stage.uid.ToString() != MainCharacter.uid)
                {
                    if (stage.uid.ToString() != "0")
                    {
                        StageScoreUI clone = MirebexTool.Clone<StageScoreUI>(normalUI);
                        clone.update(stage);
                        // A duplicate uid in one response keeps its last row; the earlier one goes.
                        if (uiMap.ContainsKey(stage.uid))
                        {
                            GameObject.Destroy(uiMap.FindOne(stage.uid).gameObject);
                        }
                        uiMap.Add(stage.uid, clone);

                        Debug.Log("排行榜 uid=" + stage.uid + ",rank=" + stage.rank);

                        // Assigning parent keeps the world transform, so local scale and depth are
                        // reset to fit the grid.
                        clone.transform.parent = curRankGird.transform;
                        clone.transform.localScale = Vector3.one;
                        clone.transform.localPosition = new Vector3(clone.transform.localPosition.x, clone.transform.localPosition.y, 0);
                        clone.show(true);
                    }
                    else
                    {
                        Messager.Broadcast<ProtoCmd.ResponseFriendSelectedStage.FriendStage>(
                            MainEType.UpdateStageScoreUI.ToString(), stage);
                    }
                }
                else
                {
                    Messager.Broadcast<ProtoCmd.ResponseFriendSelectedStage.FriendStage>(
                        MainEType.UpdateStageScoreUI.ToString(), stage);
                }
            }
            else
            {
                Debug.LogError(stage.ToString());
            }
        }

        // Asks the grid to lay out the new rows.
        curRankGird.repositionNow = true;

    }

    public bool dataEmpty()
    {
        return uiMap.Count == 0;
    }

    private void _cbUpdateLevelPanel(int type, LevelLogic ls)
    {
        // Types 0, 1 and 2 pick the start, win and fail grids; any other type keeps the current
        // grid. An Id of 4 requests stage 5.
        switch (type)
        {
            case 0:
                curRankGird = startRankGird;
                break;
            case 1:
                curRankGird = winRankGird;
                break;
            case 2:
                curRankGird = failRankGird;
                break;
        }

        requestAppFriendSelectedStage(ls.Id +1);
    }
}
