/*
 * Debug-platform helper that GameApp initializes in place of FBUtils. It keeps three fixed test
 * users keyed by id. Each login method records its id in _curID and logs in with it. addfriend and
 * uploadStage then send, for that user, a friend sync listing the other test users and a canned
 * set of stage results. loadhead loads a test user's head image through ImageLoader.
 */
using System;
using UnityEngine;
using ProtoCmd;

public class GameTest:Singleton<GameTest>
{
    public MultiDictionary<string, TestFBUser> testUserMap = new MultiDictionary<string, TestFBUser>();

    /// <summary>
    /// Empty until a login method runs; until then, addfriend skips no user and uploadStage sends
    /// an empty stage list.
    /// </summary>
    string _curID = string.Empty;

    public void init()
    {


        testUserMap.Add("100000000000001", new TestFBUser("100000000000001", "测试甲", "https://images.example/head/test1.jpg"));
        testUserMap.Add("100000000000002", new TestFBUser("100000000000002", "测试乙", "https://images.example/head/test2.gif"));
        testUserMap.Add("100000000000003", new TestFBUser("100000000000003", "测试丙", "https://images.example/head/test3.jpg"));
    }

    public void addfriend()
    {
        SynFriendData cmd = (SynFriendData)CCommandPool.Instance.GetProto(typeof(SynFriendData));
        cmd.accid = CNetClient.accid;
        foreach (var fbUser in testUserMap.ValueOneList)
        {
            // Skips the logged-in user, so only the others are sent as added friends.
            if (_curID.Equals(fbUser.fbid))
            {
                continue;
            }
            SynFriendData.Friend friend = new SynFriendData.Friend();

            // The three ids are all digits, so parsing them to UInt64 succeeds.
            friend.uid = UInt64.Parse(fbUser.fbid);
            friend.add = true;
            cmd.friendList.Add(friend);
        }

        MirebexSend.send<SynFriendData>(cmd, MainType.USERCMD_HALL, ParaType.PARA_HALL_SYN_FRIEND);

    }

    public void requestFriendInfo()
    {
        Singleton<FBSocial>.Instance.requestAppFriendStage();
    }

    public void loadhead(string fbid)
    {
        // An unknown id only logs an error.
        TestFBUser user = testUserMap.FindOne(fbid);
        if (user != null)
        {
            Singleton<ImageLoader>.Instance.load(user.fbhead, user.fbid, user.fbname);
        }
        else
        {
            Debug.LogError("GameTest.loadhead error");

        }

    }


    public void loginYazi()
    {
        // Each login sets _curID before logging in; addfriend and uploadStage read it later.
        _curID = "100000000000001";
        Singleton<CNetClient>.Instance.LoginIn(_curID);
    }

    public void loginWenhao()
    {
        _curID = "100000000000002";
        Singleton<CNetClient>.Instance.LoginIn(_curID);
    }

    public void loginRentou()
    {
        _curID = "100000000000003";
        Singleton<CNetClient>.Instance.LoginIn(_curID);
    }

    /// <summary>
    /// The first user gets one stage, the second two and the third three, each with an id, time,
    /// score, next id and star count.
    /// </summary>
    public void uploadStage()
    {
        SynStageData cmd = (SynStageData)CCommandPool.Instance.GetProto(typeof(SynStageData));
        cmd.accid = CNetClient.accid;
        
        if (_curID.Equals("100000000000001"))
        {
            SynStageData.StageData stage = new SynStageData.StageData();
            stage.lastStageID = 1;
            stage.lastStageTime = 1000;
            stage.lastStageScore = 4001;
            stage.nextStageID = 2;
            stage.lastStageStar = 3;
            cmd.stageList.Add(stage);
        }
        else if (_curID.Equals("100000000000002"))
        {
            SynStageData.StageData stage1 = new SynStageData.StageData();
            stage1.lastStageID = 1;
            stage1.lastStageTime = 1200;
            stage1.lastStageScore = 3001;
            stage1.nextStageID = 2;
            stage1.lastStageStar = 2;
            cmd.stageList.Add(stage1);

            SynStageData.StageData stage2 = new SynStageData.StageData();
            stage2.lastStageID = 2;
            stage2.lastStageTime = 1300;
            stage2.lastStageScore = 1000;
            stage2.nextStageID = 3;
            stage2.lastStageStar = 1;
            cmd.stageList.Add(stage2);
        }
        else if (_curID.Equals("100000000000003"))
        {
            SynStageData.StageData stage1 = new SynStageData.StageData();
            stage1.lastStageID = 1;
            stage1.lastStageTime = 1250;
            stage1.lastStageScore = 3501;
            stage1.nextStageID = 2;
            stage1.lastStageStar = 2;
            cmd.stageList.Add(stage1);

            SynStageData.StageData stage2 = new SynStageData.StageData();
            stage2.lastStageID = 2;
            stage2.lastStageTime = 1350;
            stage2.lastStageScore = 5000;
            stage2.nextStageID = 3;
            stage2.lastStageStar = 3;
            cmd.stageList.Add(stage2);

            SynStageData.StageData stage3 = new SynStageData.StageData();
            stage3.lastStageID = 3;
            stage3.lastStageTime = 1300;
            stage3.lastStageScore = 600;
            stage3.nextStageID = 4;
            stage3.lastStageStar = 1;
            cmd.stageList.Add(stage3);
        }

        MirebexSend.send<SynStageData>(cmd, MainType.USERCMD_HALL, ParaType.PARA_HALL_SYN_STAGEDATA);
    }


    /// <summary>
    /// Plain holder for a test user's id, name and head image address.
    /// </summary>
    public class TestFBUser
    {
        public string fbid;
        public string fbname;
        public string fbhead;

        public TestFBUser(string id, string name, string head)
        {
            fbid = id;
            fbname = name;
            fbhead = head;
        }
    }
}
