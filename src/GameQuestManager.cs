/*
 * Runs the tap-to-find round: up to three quest slots each hold a tag and a required count, and
 * tapping an object that carries a slot's tag counts that slot down. Tags are read by casting each
 * object's ObjDat to MeiObjData and scanning its ValueList, and candidates come from
 * MeiObjManager's TotalObjList. Reset must run before the other calls because the slots start as
 * null strings. AddQuest tallies a count per tag in _totalQuestDic, RandQuestList fills the slots
 * through RandQuest and _UpdateQuest, and each correct tap in OnClickMeiObj counts down through
 * RemoveQuest, replaces the object and re-rolls emptied slots. Results reach the UI through
 * Messager broadcasts and skills used on MainCharacter.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameQuestManager :Singleton<GameQuestManager>
{
    /*
     * 1个card 中 有 3 个 玩法要求。
     * 每个玩法要求 需要点击 取得总任务中 随机 数量的 对象
     * 任务 id
     * 任务数量
     * 
     * 每个玩法要求所对应的 对象 标记，地图中 哪些对象 对应了此标记
     */
    public string[] QuestKeyArray = new string[3];  

    //当前对应 标记 及 数量
    private MultiDictionary<string, int> _questDic = new MultiDictionary<string, int>();
    //提示最大值
    public const float maxTipConst = 3f;
    //达成对应的 标记 及 数量 总数。
    private MultiDictionary<string, int> _totalQuestDic = new MultiDictionary<string, int>();
    //每个标记所对应的 obj
    public MultiDictionary<string, ObjLogic> _magnItemDic = new MultiDictionary<string, ObjLogic>(true);
    /// <summary>
    /// Object last highlighted by FindRightOne; OnClickMeiObj stops its highlight animation on any
    /// correct tap, whichever object was tapped.
    /// </summary>
    private ObjLogic magn;

	public GameQuestManager()
	{
		
	}

	/// <summary>
	/// Sets every slot to string.Empty, not null; the Equals calls on slots elsewhere need this to
	/// have run first.
	/// </summary>
	public void Reset()
	{
		_totalQuestDic.Clear();
		_questDic.Clear();
		_magnItemDic.Clear();
		for(int i=0;i<QuestKeyArray.Length;i++)
		{
			QuestKeyArray[i] = string.Empty;
		}
	}
    /// <summary>
    /// Reads the stored count with FindOne and adds it back plus one, or starts it at 1;
    /// _UpdateQuest uses this tally as the cap on a slot's required count.
    /// </summary>
    public void AddQuest(string s)
    {
        if (_totalQuestDic.ContainsKey(s))
        {
            int i = _totalQuestDic.FindOne(s);
            _totalQuestDic.Add(s, i + 1);
        }
        else
        {
            _totalQuestDic.Add(s, 1);
        }

    }

    public void RemoveQuest(string s)
    {
        // Only the first slot holding s is counted down, so one call advances at most one slot.
        for (int i = 0; i < QuestKeyArray.Length; i++)
        {
            if (QuestKeyArray[i].Equals(s))
            {
                _RemoveQuest(i, s);
                break;
            }
        }

        // The tally drops whether or not any slot held s; at zero or below the tag is removed, so
        // RandQuest no longer offers it. Example: a tally of 1 becomes 0 and the key is removed.
        int num = _totalQuestDic.FindOne(s);
        num--;
        
        _totalQuestDic.Add(s, num);
        if (num <= 0)
        {
            _totalQuestDic.Remove(s);
        }
    }

    /// <summary>
    /// Decrements slot n's remaining count and broadcasts its new "name × count" label; at zero the
    /// key leaves _questDic, which OnClickMeiObj detects through HasQuest to re-roll the slot.
    /// Example: 2 becomes 1 and the label shows × 1.
    /// </summary>
    private void _RemoveQuest(int n,string s)
    {
        int i = _questDic.FindOne(s);
        i--;
        _questDic.Add(s, i);



        Messager.Broadcast<int, string>(MainEType.RemoveQuest.ToString(),n,Configur.getLanguage(s) + " [9bff00]× " + i);

        if (i <= 0)
        {
            _questDic.Remove(s);
        }
    }

    /// <summary>
    /// 随机 3 个唯一 需求
    /// </summary>
    public void RandQuestList(List<ObjLogic> _totalObj)
    {
        // Each pass sees the slots filled by earlier passes, so later picks exclude tags that
        // share objects with earlier ones.
        for (int i = 0; i < 3; i++)
        {
            RandQuest(_totalObj, i);
        }
    }

    /// <summary>
    /// 随机改变一个需求 
    /// </summary>
    public void RandQuest(List<ObjLogic> _totalObj,int index)
    {
        // Candidates start as every tag still tallied in _totalQuestDic.
        List<string> tmpList = _totalQuestDic.KeyList;

        // Gathers, each once, every object carrying a tag now in any slot, including the old tag
        // of the slot being replaced.
        List<ObjLogic> tmpObjList = new List<ObjLogic>();
        for (int i = 0; i < QuestKeyArray.Length; i++)
        {
            if (!QuestKeyArray[i].Equals(string.Empty))
            {
                for (int m = 0; m < _totalObj.Count; m++)
                {
                    for (int n = 0; n < ((MeiObjData)_totalObj[m].ObjDat).ValueList.Count; n++)
                    {
                        if (QuestKeyArray[i].Equals(((MeiObjData)_totalObj[m].ObjDat).ValueList[n]))
                        {
                            if (!tmpObjList.Contains(_totalObj[m]))
                            {
                                tmpObjList.Add(_totalObj[m]);
                            }
                        }
                    }
                }   
            }
            
        }

        // Drops every tag those objects carry, so the new tag shares no object with any current
        // slot. Example: slots hold A and B, and object X carries A and C; A and C both leave the
        // candidates, while a tag D carried only by other objects stays.
        for(int i=0;i<tmpObjList.Count;i++)
        {
            for(int j=0;j<((MeiObjData)tmpObjList[i].ObjDat).ValueList.Count;j++)
            {
                tmpList.Remove(((MeiObjData)tmpObjList[i].ObjDat).ValueList[j]);
            }
        }

        // With every tag excluded there is nothing to choose, and the slot stays as it is.
        if (tmpList.Count == 0)
        {
            return;
        }
        // Unity's integer Random.Range excludes the upper bound, so pick is a valid index from 0
        // to Count - 1.
        int pick = UnityEngine.Random.Range(0, tmpList.Count);
        _UpdateQuest(index, tmpList[pick]);
    }
    //取得不含当前quest标记的美食对象列表
    public List<ObjLogic> getWithQuestMeiObj(List<ObjLogic> _totalObj)
    {
        List<ObjLogic> tmpObjList = new List<ObjLogic>();

        // Each object once, and only if it carries none of the current quest tags.
        for (int i = 0; i < _totalObj.Count; i++)
        {
            bool untagged = true;
            for (int s = 0; s < QuestKeyArray.Length; s++)
            {
                if (!QuestKeyArray[s].Equals(string.Empty))
                {
                    for (int j = 0; j < ((MeiObjData)_totalObj[i].ObjDat).ValueList.Count; j++)
                    {

                        if (QuestKeyArray[s].Equals(((MeiObjData)_totalObj[i].ObjDat).ValueList[j]))
                        {
                            untagged = false;
                            // The break only ends the scan of this slot's tag; the other slots are
                            // still checked, but untagged stays false.
                            break;
                        }
                    }
                }
            }
            if(untagged)
            {
                tmpObjList.Add(_totalObj[i]);
            }
        }
        return tmpObjList;
    }

    public string GetQuestAndNum(int n)
    {
        // The number shown is the remaining count in _questDic, not the original requirement.
        return Configur.getLanguage(QuestKeyArray[n]) + " [9bff00]× " + _questDic.FindOne(QuestKeyArray[n]);
    }

    public void _UpdateQuest(int n,string tip)
    {
        // The old tag's remaining count and bound objects are dropped before the slot changes, so
        // no stale entries survive under it.
        _questDic.Remove(QuestKeyArray[n]);
        _magnItemDic.RemoveList(QuestKeyArray[n]);
        QuestKeyArray[n] = tip;
        int childTotalNum = _totalQuestDic.FindOne(tip);
        // A zero tally is only logged; a count is still chosen below.
        if(childTotalNum == 0)
        {
            UnityEngine.Debug.LogError("tipMax :" + childTotalNum);
        }
        int num = 0;
        
        // In PVP every slot asks for exactly one object.
        if (GameApp.Mode == GameMode.PVP)
        {
            num = 1;
        }
        else
        {
            // In PVE the count is drawn from 1 up to the smaller of the level's Tips[n] and the
            // tally. Example: Tips[n] = 4 and a tally of 2 give selNum 2, so num comes from
            // MirebexTool.range(1, 2).
            int tmpMaxNum = Singleton<GameLogic>.Instance.LevelLog.LevelData.Tips[n];    //最大值 tmpMaxNum
            int selNum = tmpMaxNum > childTotalNum ? childTotalNum : tmpMaxNum;
            num = MirebexTool.range(1, selNum );         
        }  
        _questDic.Add(tip, num);
        Messager.Broadcast<int, string>(MainEType.UpdateQuest.ToString(), n, Configur.getLanguage(tip) + " [9bff00]× " + num);
        // Binds the objects carrying the new tag so that taps and FindRightOne can find them.
        BindMagn(tip);
    }

    public bool HasQuest(string k)
    {
        return _questDic.ContainsKey(k);
    }


    /// <summary>
    /// Swaps an object out without tap rewards: it counts down each slot matching the object's tags
    /// through RemoveQuest, then replaces the object in MeiObjManager. Unlike a correct tap, it
    /// does not re-roll emptied slots or edit _magnItemDic.
    /// </summary>
    public void changeMeiObj(ObjLogic mObj)
    {
        EffectTool.creatEffect(mObj.ObjUI.transform.position, Enum_Effect.XiaoChu);
        for (int j = 0; j < ((MeiObjData)mObj.ObjDat).ValueList.Count;j++ )
        {
            Singleton<GameQuestManager>.Instance.RemoveQuest(((MeiObjData)mObj.ObjDat).ValueList[j]);
        }
        Singleton<MeiObjManager>.Instance.RemoveMeiObj(mObj);
        Singleton<MeiObjManager>.Instance.CreateOneMeiObj(mObj);
    }

    public void OnClickMeiObj(ObjLogic mObj)
    {
        bool ClickOK = false;
        // The inner break stops at this slot's first matching tag, but every slot is tried. An
        // object matching two slots is therefore removed from both bound lists, and in PVE it adds
        // energy once per matched slot, passing the slot index.
        for (int i = 0; i < Singleton<GameQuestManager>.Instance.QuestKeyArray.Length; i++)
        {
            for (int j = 0; j < ((MeiObjData)mObj.ObjDat).ValueList.Count; j++)
            {
                if (Singleton<GameQuestManager>.Instance.QuestKeyArray[i].Equals(((MeiObjData)mObj.ObjDat).ValueList[j]))
                {
                    List<ObjLogic> objList = _magnItemDic.Find(((MeiObjData)mObj.ObjDat).ValueList[j]);
                    objList.Remove(mObj);
                    ClickOK = true;
                    if(magn!=null && magn.ObjUI!=null)
                    {
                        magn.ObjUI.stopAnimation("skill_fdj");
                    }                    
                    if (GameApp.Mode == GameMode.PVE)
                    {
                        Singleton<PveEnergyManager>.Instance.addEnergy(mObj.ObjUI.transform.position,i);
                    }
                    break;
                }
            }
            
        }

        // Reports the hit or miss through MirebexSend.GameClickOK before any reward or penalty is
        // applied.
        MirebexSend.GameClickOK(ClickOK);

        if (ClickOK == false)
        {
            Singleton<SoundManager>.Instance.PlaySound("touchWrong");

            // Mode picks the penalty: PVE reads ClickErrorTime from the level data, PVP uses skill
            // 904 at level 1 with value -7, and any other mode keeps id 0, level 0 and value 0.
            int skillID = 0;
            int skillLv = 0;
            float tips = 0;

            if (GameApp.Mode == GameMode.PVE)
            {
                skillID = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickErrorTime.Id;
                skillLv = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickErrorTime.Lv;
                tips = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickErrorTime.Val;
            }
            else if (GameApp.Mode == GameMode.PVP)
            {
                skillID = 904;
                skillLv = 1;                
                tips = -7;
            }

            Skill subTimeSkill = Skill.create(skillID,skillLv, MainCharacter.Instance);
            // subTime only feeds the floating number: the value plus the talent adjustment.
            // useSkill gets the unadjusted tips. Example: -7 with a talent fix of 2 shows -5.
            float subTime = tips + MainCharacter.Instance.talentFix(subTimeSkill, TalentFixType.VALUE);
            MainCharacter.Instance.skillM.useSkill(subTimeSkill, MainCharacter.Instance.UlongID, tips);
            EffectTool.creatEffectScore(mObj.ObjUI.transform.position, Enum_Effect.TiemLessen, subTime);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySound("touchRight");

            int skillID = 0;
            int skillLv = 0;
            float tips = 0;

            //增加时间

            if (GameApp.Mode == GameMode.PVE)
            {
                // The reward for a hit comes in two steps: time first, then gold, each chosen per
                // mode the same way as the penalty.
                skillID = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickOkTime.Id;
                skillLv = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickOkTime.Lv;
                tips = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickOkTime.Val;
            }
            else if (GameApp.Mode == GameMode.PVP)
            {
                skillID = 901;
                skillLv = 1;                
                tips = 1;
            }

            Skill addTimeSkill = Skill.create(skillID, skillLv, MainCharacter.Instance);
            float addTime = tips + MainCharacter.Instance.talentFix(addTimeSkill, TalentFixType.VALUE);
            MainCharacter.Instance.skillM.useSkill(addTimeSkill, MainCharacter.Instance.UlongID,tips);
            EffectTool.creatEffectScore(mObj.ObjUI.transform.position, Enum_Effect.TimeAdd, addTime);

            //金币+
            if (GameApp.Mode == GameMode.PVE)
            {
                skillID = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickOkGold.Id;
                skillLv = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickOkGold.Lv;
                tips = Singleton<GameLogic>.Instance.LevelLog.LevelData.ClickOkGold.Val;
            }
            else if (GameApp.Mode == GameMode.PVP)
            {
                skillID = 902;
                skillLv = 1;                
                tips = 1;
            }
            // The same variables are reused for the gold reward; in PVP that is skill 902 at level
            // 1 with value 1.
            addTimeSkill = Skill.create(skillID, skillLv, MainCharacter.Instance);
            addTime = tips + MainCharacter.Instance.talentFix(addTimeSkill, TalentFixType.VALUE);
            MainCharacter.Instance.skillM.useSkill(addTimeSkill, MainCharacter.Instance.UlongID, tips);
            EffectTool.creatEffectScore(mObj.ObjUI.transform.position, Enum_Effect.GoldAdd, addTime);


            // Quest counts drop before the object is replaced, and slots are re-rolled only
            // afterwards, so RandQuest scans TotalObjList after the swap.
            for (int j = 0; j < ((MeiObjData)mObj.ObjDat).ValueList.Count; j++)
            {
                Singleton<GameQuestManager>.Instance.RemoveQuest(((MeiObjData)mObj.ObjDat).ValueList[j]);
            }

            EffectTool.creatEffect(mObj.ObjUI.transform.position,Enum_Effect.XiaoChu);

            //（被点击的会消失，再出现） 刷新对象
            Singleton<MeiObjManager>.Instance.RemoveMeiObj(mObj);
            Singleton<MeiObjManager>.Instance.CreateOneMeiObj(mObj);

            // Only the first getCountMax() slots are checked; a slot whose tag left _questDic
            // because its count reached zero gets a new tag.
            for (int i = 0; i < getCountMax(); i++)
            {
                if (!Singleton<GameQuestManager>.Instance.HasQuest(Singleton<GameQuestManager>.Instance.QuestKeyArray[i]))
                {
                    if (GameApp.Mode == GameMode.PVE)
                    {
                        Singleton<GameQuestManager>.Instance.RandQuest(Singleton<MeiObjManager>.Instance.TotalObjList, i);
                    }
                    else
                    {
                        Singleton<GameQuestManager>.Instance.RandQuest(Singleton<MeiObjManager>.Instance.TotalObjList, i);
                    }
                    
                }                       
            }
        }

    }

    public int getCountMax()
    {
        // PVP always uses three slots; PVE counts the nonzero entries in the level's Tips.
        // Example: Tips [2, 0, 3] gives 2, and callers then check slots 0 and 1.
        if (GameApp.Mode == GameMode.PVP)
        {
            return 3;
        }
        int n = 0;
        for(int i=0;i<Singleton<GameLogic>.Instance.LevelLog.LevelData.Tips.Count;i++)
        {
            int x = Singleton<GameLogic>.Instance.LevelLog.LevelData.Tips[i];
            if(x!=0)
            {
                n += 1;
            }
        }
        return n;
    }

    public void FindRightOne()
    {
        // Picks a random active slot and, if objects are bound to its tag, highlights the first
        // one and scrolls the UI camera to it.
        int selIndex = MirebexTool.range(0,getCountMax() - 1);
        if(_magnItemDic.ContainsKey(QuestKeyArray[selIndex]))
        {
            List<ObjLogic> oList = _magnItemDic.Find(QuestKeyArray[selIndex]);           
            // Camera x is clamped to the range from 0 to mostObjX; an object at x = -1.5 puts the
            // camera at 0, and only x moves.
            float x = oList[0].ObjUI.transform.position.x;
            if (x < 0)
            {
                x = 0;
            }
            if (x > Singleton<MeiObjManager>.Instance.mostObjX)
            {
                x = Singleton<MeiObjManager>.Instance.mostObjX;
            }
            magn = oList[0];
            oList[0].ObjUI.playAnimation("skill_fdj");
            UICamera.currentCamera.transform.position = new Vector3(x, UICamera.currentCamera.transform.position.y, UICamera.currentCamera.transform.position.z);
        }
    }

    private void BindMagn(string tip)
    {
        // Adds under tip every object in TotalObjList whose tags contain it; OnClickMeiObj removes
        // tapped objects from these lists.
        for (int m = 0; m < Singleton<MeiObjManager>.Instance.TotalObjList.Count; m++)
        {
            if (((MeiObjData)Singleton<MeiObjManager>.Instance.TotalObjList[m].ObjDat).ValueList.Contains(tip))
            {
                _magnItemDic.Add(tip, Singleton<MeiObjManager>.Instance.TotalObjList[m]);
            }
        }
    }
}
