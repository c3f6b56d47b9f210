/*
 * PvP battle screen built on PMenu, adding four player heads, four backgrounds and a progress
 * label. Each Progress message rewrites the heads in the order of SortOutDic's key list. Each
 * known player gets their formatted progress, the local player's progress is rebroadcast to update
 * the label, and the first key is recorded as rankfirst. Slots past the present players read
 * offline up to histroyMaxPlayer, read loading up to the room mode, and are hidden up to four.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;

public class PVPMenu : PMenu
{



    [SerializeField]
    MirebexLabel _processLabel;
    [SerializeField]
    List<Head> _headList = new List<Head>();

    [SerializeField]
    List<MirebexSprite> bgList = new List<MirebexSprite>();
    protected override void initControl()
    {
        base.initControl();

        _headList.Clear();
        for (int i = 0; i < 4; i++)
        {
            _headList.Add(getControl<Head>("头像_" + i));

        }

        bgList.Clear();
        for (int i = 0; i < 4; i++)
        {
            MirebexSprite bg = MirebexTool.getChild<MirebexSprite>(this.transform, "bg" + (i + 1));
            bgList.Add(bg);
        }

        _processLabel = getControl<MirebexLabel>("进度");
    }
    protected override void initOther()
    {

    }
    protected override void initBind()
    {
        base.initBind();
        Messager.AddListener<ProgressSort>(MainEType.Progress.ToString(), (_progressSort) =>
                        {
                            UpdateProgress(_progressSort);

                        });
        Messager.AddListener<int>(MainEType.MainProgress.ToString(), (val) =>
                               {
                                   // Also reached from UpdateProgress, which rebroadcasts the
                                   // local player's progress here.
                                   SetProcessLabel(GameLogic.Instance.GetFormatProcess(val));
                               });

        Messager.AddListener(MainEType.GameStart.ToString(), () =>
                       {
                           foreach (MirebexSprite bg in bgList)
                           {
                               bg.show(false);
                           }
                           int ret = MirebexTool.range(0, 3);
                           bgList[ret].show(true);
                       });

    }



    private void SetProcessLabel(string s)
    {
        _processLabel.setTxt(s);
        Debug.Log("设置进度: " + s);
    }

    private void SetHeadLabel(int index, ulong accid, string s)
    {
        _headList[index].setHead(accid, s, false, true);
        Debug.Log("设置头像" + index + ": " + s);
    }

    private void SetHeadEnable(int index, bool b)
    {
        _headList[index].show(b);
    }




    private void UpdateProgress(ProgressSort _progressSort)
    {
        int i = 0;
        int nowPlayer = _progressSort.SortOutDic.Count; // 实际房间人数
        Debug.Log("房间人数=" + nowPlayer);
        List<ulong> keys = _progressSort.SortOutDic.KeyList;
        // Key order decides slot order, so the first key takes slot 0.
        foreach (ulong key in keys)
        {
            EntryPK ch = CharacterManager.Instance.getEntry(key);
            // Keys with no entry still advance i, so that slot keeps whatever it showed before.
            if (ch != null)
            {
                ch.Process = _progressSort.SortOutDic.FindOne(key);

                string label = GameLogic.Instance.GetFormatProcess((int)ch.Process);

                SetHeadEnable(i, true);
                Debug.Log("设置头像，索引=" + i);
                SetHeadLabel(i, key, label);


                if (key == CNetClient.accid)
                {
                    Messager.Broadcast<int>(MainEType.MainProgress.ToString(), (int)ch.Process);
                }
                // Only the key in slot 0 becomes rankfirst, and only when it has an entry.
                if (i == 0)
                {
                    MainCharacter.Instance.rankfirst = key;
                }
            }
            i++;
        }

        // The three loops share nowPlayer and each continues where the last stopped. With 2
        // players, a history maximum of 3 and roommode 4, slot 2 reads offline, slot 3 reads
        // loading, and none is hidden.
        for (; nowPlayer < GameLogic.Instance.histroyMaxPlayer; nowPlayer++)
        {
            SetHeadEnable(nowPlayer, true);
            SetHeadLabel(nowPlayer, 0, "离线");
        }
        for (; nowPlayer < (int)CNetClient.roommode; nowPlayer++)
        {
            SetHeadEnable(nowPlayer, true);
            SetHeadLabel(nowPlayer, 0, "加载中");
        }
        for (; nowPlayer < 4; nowPlayer++)
        {
            SetHeadEnable(nowPlayer, false);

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
