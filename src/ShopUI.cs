/*
 * Paints one shop entry from a ShopLogic: tip text, icon, price and count label, with separate
 * rules for skill, hero, special and gold entries. ShopLogic calls this after each updateData and
 * each successful purchase. For heroes, it also sets the UICheckbox that ShopLogic.onClick reads
 * to pick the current hero.
 */
using System.Collections.Generic;

public class ShopUI : MirebexControl
{
    /// <summary>
    /// 描述
    /// </summary>
    public MirebexLabel tips;
    /// <summary>
    /// 价格 icon
    /// </summary>
    public MirebexSprite goldIcon;
    /// <summary>
    /// 价格
    /// </summary>
    public MirebexLabel goldNum;
    /// <summary>
    /// 物品 icon
    /// </summary>
    public MirebexSprite itemIcon;
    /// <summary>
    /// 物品数量
    /// </summary>
    public MirebexLabel itemNum;
    public List<MirebexSprite> skillLvStar;
    

    public ShopUI():base()
    {
    }

    public override void init()
    {
        base.init();
    }
    
    public void updateShopDataChange(ShopLogic data)
    {
        tips.setKeyTxt(data.Tips);
        var sp = itemIcon.changeOtherObjSprite(data.itemAltas, data.itemSprite);
        if (sp != null)
        {
            // The returned sprite is resized to 64 by 64 units whatever its source size.
            sp.transform.localScale = new UnityEngine.Vector3(64, 64, 1);
        }
        if (data.CaseType == ProtoCmd.ObjectType.Skill)
        {
            if (skillLvStar != null)
            {
                // Hides the first Skilllv stars, capped by the number of star sprites; nothing
                // here shows them again. Example: level 2 with five stars hides stars 0 and 1.
                for (int i = 0; i < data.Skilllv && i < skillLvStar.Count; i++)
                {
                    skillLvStar[i].show(false);
                }
            }
            itemNum.setTxt("Lv" + data.Skilllv.ToString());
            if (data.Lock)
            {
                goldNum.setTxt("MaxLevel");
            }
            else
            {
                goldNum.setTxt(data.Gold);
            }
            
            itemNum.setTxt("Lv" + data.Skilllv);
        }
        else if (data.CaseType == ProtoCmd.ObjectType.Hero)
        {
            // Owned heroes show no price and an enabled checkbox, checked when this is the current
            // hero; unowned heroes show the price, Unlock, and a cleared, disabled checkbox so
            // they cannot be picked.
            if (data.Lock)
            {
                goldNum.setTxt(string.Empty);
                itemNum.setTxt(string.Empty);
                UICheckbox checkbox = GetComponent<UICheckbox>();
                if (data.ObjID == MainCharacter.Instance.CurHeroID)
                {
                    checkbox.isChecked = true;
                }
                checkbox.enabled = true;
            }
            else
            {                
                goldNum.setTxt(data.Gold);
                itemNum.setTxt("Unlock");
                UICheckbox checkbox = GetComponent<UICheckbox>();
                checkbox.isChecked = false;
                checkbox.enabled = false;
            }
        }
        else if (data.CaseType == ProtoCmd.ObjectType.Special)
        {
            goldNum.setTxt(data.Gold);
            
            itemNum.setTxt("×" + data.ObjCount);
        }
        else if(data.CaseType == ProtoCmd.ObjectType.Gold)
        {
            // Gold entries show the float fGold price, which the constructor sets only for
            // fractional server prices.
            goldNum.setTxt(data.fGold);
            itemNum.setTxt(string.Empty);
        }
    }
}
