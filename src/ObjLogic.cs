/*
 * Game logic for one clickable board object, bound to a MeiObjUI view. The constructor registers
 * the click handler on the tk2d object and sets the view's back-reference. changeSprite in each
 * subclass loads data from its factory, updates the view and then calls setRad. setRad picks a
 * random scale and rotation, and init passes the object to MeiObjManager.initDian4 before
 * initialising the view. MeiObjLogic forwards clicks to the quest manager. SMeiObjLogic runs a
 * skill once, then removes and replaces itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public abstract class ObjLogic
{
    [SerializeField]
    private MeiObjUI _objUI;
    [SerializeField]
    private ObjDataBase _objDat;
    [SerializeField]
    private float sca;

    [SerializeField]
    private float rot; //0 or 180 or 360 or 90 or 270
    /// <summary>
    /// Used as the width only when rot is not a right angle. At 0, 90, 180, 270 or 360 the width
    /// comes from the sprite scale.
    /// </summary>
    [SerializeField]
    private float oW; //width object
    [SerializeField]
    private float oH; //heigh obejct 
    [SerializeField]
    private float oX; //x offset
    [SerializeField]
    private float oY; //y offset

    [SerializeField]
    private float maxW;
    [SerializeField]
    private float maxH; 

    [SerializeField]
    private float rx;
    [SerializeField]
    private bool isDi;
    [SerializeField]
    private bool _isChange;

    public abstract void changeSprite(string NameSprite);

    public abstract void onClick(GameObject go);

    /// <summary>
    /// With a null view the error is logged and ObjUI stays null. setChange then does nothing, and
    /// other members that use ObjUI will fail.
    /// </summary>
    public ObjLogic(MeiObjUI meiObjUI)
    {
        if (meiObjUI != null)
        {
            ObjUI = meiObjUI;
            UIEventListener.Get(ObjUI.tk2d.gameObject).onClick = onClick;
            ObjUI.objLogic = this;
        }
        else
        {
            Debug.LogError("meiObjUI = null");
        }
    }

    public bool IsChange
    {
        get { return _isChange; }
        set { _isChange = value; }
    }
    public bool IsDi
    {
        get { return isDi; }
        set { isDi = value; }
    }
    public float MaxH
    {
        get { return maxH; }
        set { maxH = value; }
    }
    public float MaxW
    {
        get { return maxW; }
        set { maxW = value; }
    }
    public float OH
    {
        // The getter is computed by getoH, so setting OH has an effect only when rot is not a
        // right angle.
        get { return getoH(); }
        set { oH = value; }
    }
    public float OW
    {
        get { return getoW(); }
        set { oW = value; }
    }
    public float OX
    {
        get { return oX; }
        set { oX = value; }
    }
    public float OY
    {
        get { return oY; }
        set { oY = value; }
    }
    public float Rot
    {
        get { return rot; }
        set { rot = value; }
    }
    public float Rx
    {
        get { return rx; }
        set { rx = value; }
    }
    public float Sca
    {
        get { return sca; }
        set { sca = value; }
    }

    public ObjDataBase ObjDat
    {
        get { return _objDat; }
        set { _objDat = value; }
    }

    public MeiObjUI ObjUI
    {
        get { return _objUI; }
        set { _objUI = value; }
    }

    public void setChange(bool change)
    {
        if (ObjUI == null)
        {
            return;
        }
        this.IsChange = change;
        // Starts or stops the looping item_loop animation on the view.
        if (this.IsChange)
        {
            ObjUI.playAnimation("item_loop");
        }
        else
        {
            ObjUI.stopAnimation("item_loop");
        }
    } 

    public void setRad()
    {
        // Random.Range with int arguments excludes the maximum, so the scale is one of 0.7, 0.8,
        // 0.9 or 1.0, and the rotation is a whole degree from 0 to 359.
        Sca = Random.Range(7, 11) / 10f;
        Rot = Random.Range(0, 360);
        init();
    }

    public void init()
    {
        
        // The manager is called before the view's init, so it sees the new scale and rotation.
        Singleton<MeiObjManager>.Instance.initDian4(this);
        ObjUI.init();
    }

    /// <summary>
    /// At 90 or 270 degrees width and height swap. For example, a local scale of (2, 3) with sca
    /// 0.8 at rot 90 gives a width of 3 × 0.8 = 2.4. Rotations that are not exact right angles,
    /// such as 45, return the stored oW.
    /// </summary>
    public float getoW()
    {
        if (rot == 0 || rot == 180 || rot == 360)
        {
            return ObjUI.sprite.transform.localScale.x * sca;
        }
        else if (rot == 90 || rot == 270)
        {
            return ObjUI.sprite.transform.localScale.y * sca;
        }
        return oW;
    }
    public float getoH()
    {
        if (rot == 0 || rot == 180 || rot == 360)
        {
            return ObjUI.sprite.transform.localScale.y * sca;
        }
        else if (rot == 90 || rot == 270)
        {
            return ObjUI.sprite.transform.localScale.x * sca;
        }
        return oH;
    } 
}

[System.Serializable]
public class MeiObjLogic : ObjLogic
{
    public MeiObjLogic(MeiObjUI meiObjUI)
        : base(meiObjUI)
    { 
    }

    public override void changeSprite(string NameSprite)
    {
        ObjDat = SingletonManager<MeiObjFactory>.Instance.GetObjData(NameSprite);
        ObjUI.changeSprite(ObjDat); 
        setRad();
    }

    public override void onClick(GameObject go)
    {
        // Clicks are ignored while a server sync is in progress.
        if (MirebexButton.isSynToServer)
        {
            return;
        }
        Singleton<GameQuestManager>.Instance.OnClickMeiObj(this);
    }
}

 
[System.Serializable]
public class SMeiObjLogic : ObjLogic
{
    /// <summary>
    /// Set on the first accepted click so the object's effect runs only once.
    /// </summary>
    [SerializeField]
    private bool dead ;
    public SMeiObjLogic(MeiObjUI meiObjUI)
        : base(meiObjUI)
    { 
    }

    public bool Dead
    {
        get { return dead; }
        set { dead = value; }
    }

    public override void changeSprite(string NameSprite)
    {
        ObjDat = SingletonManager<SMeiObjFactory>.Instance.GetObjData(NameSprite);
        ObjUI.changeSSprite(ObjDat);
        setRad();
    }

    IEnumerator IEonClick()
    {
        // Waits zero seconds, which still resumes on a later frame.
        yield return new WaitForSeconds(0f);
        switch (ObjDat.Type)
        {
            case Enum_MeiObj.Bomb:
                Singleton<SoundManager>.Instance.PlaySound("sound_sitem_boom");
                break;
            case Enum_MeiObj.Chest:
                Singleton<SoundManager>.Instance.PlaySound("sound_sitem_chest");
                break;
            case Enum_MeiObj.Tombstone:
                Singleton<SoundManager>.Instance.PlaySound("sound_sitem_tomb");
                break;
            case Enum_MeiObj.Gold:
                Singleton<SoundManager>.Instance.PlaySound("sound_sitem_gold");
                break;
            case Enum_MeiObj.Clock:
                Singleton<SoundManager>.Instance.PlaySound("sound_sitem_clock");
                break;
        }
        CellSkill cs = null;
        // Gold and Clock play their own sounds but, like other types, take the first box's skill.
        // Only Chest draws a weighted box.
        switch (ObjDat.Type)
        {
            case Enum_MeiObj.Bomb:
                cs = (ObjDat as SMeiObjData).BoxList[0].CellSkill;
                break;
            case Enum_MeiObj.Chest:
                cs = open((ObjDat as SMeiObjData).BoxList);
                break;
            case Enum_MeiObj.Tombstone:
                cs = (ObjDat as SMeiObjData).BoxList[0].CellSkill;
                break;
            default:
                cs = (ObjDat as SMeiObjData).BoxList[0].CellSkill;
                break;
        }

        Npc.Instance.useSkill(cs.Id, cs.Lv, ObjUI.transform.position);
        EffectTool.creatEffect(ObjUI.transform.position, Enum_Effect.XiaoChu);
        
        // The object removes itself, then the manager makes a new object from it, after the skill
        // and effect have fired at its position.
        Singleton<MeiObjManager>.Instance.RemoveMeiObj(this);
        Singleton<MeiObjManager>.Instance.CreateOneMeiObj(this);
    }

    public override void onClick(GameObject go)
    {
        if (MirebexButton.isSynToServer)
        {
            return;
        } 

        if (Dead == false)
        {
            // Marked dead before the coroutine starts, so further clicks during the delay do
            // nothing.
            Dead = true;
            Singleton<GameApp>.Instance.StartCoroutine(IEonClick()); 
        }
    }

    //开宝箱
    public CellSkill open(List<CellBox> BoxList)
    {
        List<Chance> ChanceList = new List<Chance>();
        int total = 0;
        for (int i = 0; i < BoxList.Count; i++)
        {
            Chance chance = new Chance();

            if (BoxList[i].CellSkill.Id == 1009)
            {
                // Boxes with skill id 1009 get the BoxCoinRate talent bonus added to their weight
                // before their range is built.
                BoxList[i].Chance+= MainCharacter.Instance.talentFixT(SkillKind.BoxCoinRate);
            }

            for (int k = 0; k < i; k++)
            {
                // Min is the sum of the earlier weights. For weights 30, 50 and 20 the ranges are
                // 0–29, 30–79 and 80–99, and total is 100.
                chance.Min += BoxList[k].Chance;
            }
            // A weight of 0 gives Max = Min − 1, an empty range that no roll can match.
            chance.Max = chance.Min + BoxList[i].Chance - 1;
            ChanceList.Add(chance);
            total += BoxList[i].Chance;
        }

        int randon = MirebexTool.range(0, total - 1);

        if (randon == total)
        {
            return BoxList[0].CellSkill;
        }

        for (int i = 0; i < ChanceList.Count; i++)
        {
            Debug.Log(ChanceList[i].Min + "    " + ChanceList[i].Max);
            if (randon >= ChanceList[i].Min && randon <= ChanceList[i].Max)
            {
                return BoxList[i].CellSkill;
            }
        }
        Debug.LogError("open null");
        return null;
    }
}
