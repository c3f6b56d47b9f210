/*
 * Shared base for the PvE and PvP battle screens. It collects three quest labels, up to four item
 * widgets keyed by item type, and the gold and time labels. It then binds the messages that update
 * them. Item messages look up the widget by ObjectType in itemDic and do nothing when no widget of
 * that type was registered. Subclasses call base.initControl and base.initBind before adding their
 * own controls and listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;
using System;

/// <summary>
/// pvp和pve界面的公共方法和数据
/// </summary>
public abstract class PMenu : MirebexMenu
{
    [SerializeField]
    MirebexLabel _goldLabel;
    [SerializeField]
    MirebexLabel _timeLabel;
    [SerializeField]
    List<MirebexLabel> _questLabelList = new List<MirebexLabel>();
    [SerializeField]
    List<PropUI> _itemList = new List<PropUI>();

    /// <summary>
    /// Filled in initControl from the item widgets that were found, one entry per widget's
    /// typeItem.
    /// </summary>
    public MultiDictionary<ProtoCmd.ObjectType, PropUI> itemDic = new MultiDictionary<ProtoCmd.ObjectType, PropUI>();

    /// <summary>
    /// 设置任务label
    /// </summary>
    /// <param name="index"></param>
    /// <param name="s"></param>
    public void SetQuestLabel(int index, string s)
    {
        // index must be 0 to 2, matching the three labels collected in initControl.
        _questLabelList[index].setTxt(s);
    }

    protected override void initControl()
    {
        //任务
        _questLabelList.Clear();
        for (int i = 0; i < 3; i++)
        {
            MirebexLabel label = getControl<MirebexLabel>("提示" + i);
            _questLabelList.Add(label);
        }
        //道具
        _itemList.Clear();
        for (int i = 0; i < 4; i++)
        {
            PropUI item = getControl<PropUI>("物品_" + i);
            // Missing widgets are skipped, so fewer than four items may be registered and absent
            // types are ignored by the item listeners.
            if (item != null)
            {
                _itemList.Add(item);
                itemDic.Add(item.typeItem, item);

            }
        }

        _goldLabel = getControl<MirebexLabel>("金币");
        _timeLabel = getControl<MirebexLabel>("时间");
    }
    protected override void initBind()
    {
        //时间
        Messager.AddListener<int, int>(MainEType.TimeGame.ToString(), (_time, _deltaTime) =>
                                         {
                                             CallbackTimeGame(_time, _deltaTime);
                                         });

        Messager.AddListener<int, string>(MainEType.UpdateQuest.ToString(), (index, s) =>
                                         {
                                             SetQuestLabel(index, s);
                                         });
        // Sets the widget's count from the PropLogic's Count when a widget of that type exists.
        Messager.AddListener<ProtoCmd.ObjectType, PropLogic>(MainEType.UpdateItem.ToString(), (type, item) =>
                                {
                                    PropUI prop = itemDic.FindOne(type);
                                    if (prop != null)
                                    {
                                        prop.setNum(item.Count);
                                    }
                                });

        // Sets the cooldown value on the matching widget; unknown types are ignored.
        Messager.AddListener<ProtoCmd.ObjectType, float>(MainEType.UpdateItemCD.ToString(), (type, val) =>
                               {
                                   PropUI prop = itemDic.FindOne(type);
                                   if (prop != null)
                                   {
                                       prop.setValue(val);
                                   }
                               });

        Messager.AddListener<int>(MainEType.MainGold.ToString(), (val) =>
                                {
                                    _goldLabel.setTxt(val);
                                });

        // Removing a quest goes through the same setter, writing the given text into slot n.
        Messager.AddListener<int, string>(MainEType.RemoveQuest.ToString(), (n, s) =>
                       {
                           SetQuestLabel(n, s);
                       });


        // Lets a PropLogic bind itself to the widget of its type; nothing is bound when no such
        // widget exists.
        Messager.AddListener<ObjectType, PropLogic>(MainEType.PropLogicInitBind.ToString(), (val, pl) =>
        {
            PropUI prop = itemDic.FindOne(val);

            if (prop != null)
            {
                pl.initBind(prop);
            }
        });
    }

    private void CallbackTimeGame(int _time, int _deltaTime)
    {
        // Builds an NGUI-coloured suffix: a delta of -5 gives "[ff0000]-5[-]" and +3 gives
        // "[00ff00]+3[-]", where [-] ends the colour.
        string nv = string.Format("{0}{1}[-]", _deltaTime < 0 ? "[ff0000]-" : "[00ff00]+", Mathf.Abs(_deltaTime));
        // A zero delta shows the time alone, without the suffix.
        if (_deltaTime == 0)
            _timeLabel.setTxt(_time);
        else
            _timeLabel.setTxt(_time, nv);
    }

}
