/*
 * Builds the shop screen from the server's shop data. init finds the four item templates and the
 * gold label in ShopMenu, and requestShopData sends the request. responseShopData clears the
 * previous items, clones one template per entry into the grid for its kind, records the logic in
 * one of four maps and then opens ShopMenu. When in-app billing is supported, each gold entry's id
 * is also broadcast, followed by -1 once the list is done.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;
using System;

public class ShopManager : Singleton<ShopManager>
{
    public ShopUI roleUI;
    public ShopUI itemUI;
    public ShopUI skillUI;
    public ShopUI goldUI;
    public MirebexLabel mygold;
    public UIGrid roleGird;
    public UIGrid itemGird;
    public UIGrid skillGird;
    public UIGrid goldGird;




    /// <summary>
    /// Cloned entries keyed by logic id; they are destroyed on every new response and on reset.
    /// </summary>
    private MultiDictionary<int, ShopUI> uiMap = new MultiDictionary<int, ShopUI>();
    private MultiDictionary<int, ShopLogic> heroMap = new MultiDictionary<int, ShopLogic>();
    private MultiDictionary<int, ShopLogic> skillMap = new MultiDictionary<int, ShopLogic>();
    private MultiDictionary<int, ShopLogic> itemMap = new MultiDictionary<int, ShopLogic>();
    private MultiDictionary<int, ShopLogic> goldMap = new MultiDictionary<int, ShopLogic>();

    public void init()
    {
        roleUI = Singleton<MenuManager>.Instance.getControl<ShopUI>(typeof(ShopMenu), "shop_rolebase");
        itemUI = Singleton<MenuManager>.Instance.getControl<ShopUI>(typeof(ShopMenu), "shop_item_base");
        skillUI = Singleton<MenuManager>.Instance.getControl<ShopUI>(typeof(ShopMenu), "shop_skill_base");
        goldUI = Singleton<MenuManager>.Instance.getControl<ShopUI>(typeof(ShopMenu), "shop_gold_base");
        mygold = Singleton<MenuManager>.Instance.getControl<MirebexLabel>(typeof(ShopMenu), "shop_gold");
        Messager.AddListener<int>(MainEType.MainGold.ToString(), _cbMainGold);
    }

    public void openShop(UnityEngine.Object o)
    {
        Singleton<MenuManager>.Instance.setState<ShopMenu>();
    }

    void _cbMainGold(int g)
    {
        mygold.setTxt(g);
    }

    /// <summary>
    /// Looks up a gold entry by the same id that was broadcast on IABSku.
    /// </summary>
    public ShopLogic getGoldRealID(int id)
    {
        return goldMap.FindOne(id);
    }

    /// <summary>
    /// The label shows the current gold at once, before any MainGold broadcast arrives.
    /// </summary>
    public void requestShopData()
    {
        _cbMainGold(MainCharacter.Instance.Gold);
        ProtoBuf.IExtensible p = CCommandPool.Instance.GetProto(typeof(RequestShopData));
        MirebexSend.send<RequestShopData>((RequestShopData)p, MainType.USERCMD_HALL, ProtoCmd.ParaType.PARA_HALL_REQUEST_SHOPDATA);
    }

    /// <summary>
    /// Everything is rebuilt on each response, so entries from an earlier response do not pile up.
    /// </summary>
    public void responseShopData(ResponseShopData rev)
    {
        heroMap.Clear();
        skillMap.Clear();
        itemMap.Clear();
        goldMap.Clear();

        foreach (var item in uiMap.KeyList)
        {
            UnityEngine.GameObject.Destroy(uiMap.FindOne(item).gameObject);
        }
        uiMap.Clear();

        foreach (ResponseShopData.ShopData item in rev.shopDataList)
        {
            // The quotient of the id divided by 1000 picks the kind: 2005 gives 2, a skill. Any
            // other quotient, for example from 4001 or 999, makes a gold entry that uses the gold
            // template.
            int type = item.id / 1000;
            ObjectType ot = ObjectType.Gold;
            ShopUI sui = null;
            switch (type)
            {
                case 1:
                    ot = ObjectType.Hero;
                    sui = MirebexTool.Clone(roleUI);
                    break;
                case 2:
                    ot = ObjectType.Skill;
                    sui = MirebexTool.Clone(skillUI);
                    break;
                case 3:
                    ot = ObjectType.Special;
                    sui = MirebexTool.Clone(itemUI);
                    break;
                default:
                    sui = MirebexTool.Clone(goldUI);
                    break;
            }
            ShopLogic logic = new ShopLogic(ot,sui, item);

            if (sui != null)
            {
                uiMap.Add(logic.Id, sui);
                sui.updateShopDataChange(logic);
                Singleton<MenuManager>.Instance.addLabel(sui.tips);
                sui.show(true);
            }

            switch (ot)
            {
                case ObjectType.Hero:
                    heroMap.Add(logic.Id, logic);
                    if (sui != null)
                    {
                        sui.transform.parent = roleGird.transform;
                    }
                    break;
                case ObjectType.Skill:
                    skillMap.Add(logic.Id, logic);
                    if (sui != null)
                    {
                        sui.transform.parent = skillGird.transform;
                    }
                    break;
                case ObjectType.Special:
                    itemMap.Add(logic.Id, logic);
                    if (sui != null)
                    {
                        sui.transform.parent = itemGird.transform;
                    }
                    break;
                case ObjectType.Gold:
                    goldMap.Add(logic.Id, logic);
                    if(sui != null)
                    {
                        sui.transform.parent = goldGird.transform;
                    }
					if(IABUtils.IsSupport)
					{
                    	Messager.Broadcast<int>(MainEType.IABSku.ToString(),logic.Id);
					}
                    break;
                default:
                    if (sui != null)
                    {
                        UnityEngine.GameObject.Destroy(uiMap.FindOne(logic.Id).gameObject);
                        uiMap.Remove(logic.Id);
                    }
                    return;
            }
            if(sui != null)
            {
                sui.transform.localScale = Vector3.one;
                // Each clone is dragged by the UIDraggablePanel on its grid's parent, so every
                // grid must sit directly under such a panel.
                sui.GetComponent<UIDragPanelContents>().draggablePanel = sui.transform.parent.parent.GetComponent<UIDraggablePanel>();
            }
        }
		// The -1 follows the last gold id on the same IABSku broadcast.
		if(IABUtils.IsSupport)
		{
        	Messager.Broadcast<int>(MainEType.IABSku.ToString(),-1);
		}
        roleGird.repositionNow = true;
        skillGird.repositionNow = true;
        itemGird.repositionNow = true;
        goldGird.repositionNow = true;
        Debug.Log("隐藏菊花：responseShopData");
        MirebexReciver.netConnectedUI(string.Empty, false);
        Singleton<MenuManager>.Instance.setState<ShopMenu>();
        
    }

    /// <summary>
    /// Gold entries are not counted, so a shop that holds only gold entries counts as empty.
    /// </summary>
    public bool dataEmpty()
    {
        return heroMap.Count == 0 && skillMap.Count == 0 && itemMap.Count == 0;
    }

    /// <summary>
    /// The same teardown as at the start of responseShopData, without building anything new.
    /// </summary>
    public void reset()
    {
        heroMap.Clear();
        skillMap.Clear();
        itemMap.Clear();
        goldMap.Clear();
        foreach (var item in uiMap.KeyList)
        {
            UnityEngine.GameObject.Destroy(uiMap.FindOne(item).gameObject);
        }
        uiMap.Clear();

    }

    /// <summary>
    /// Gold entries are not refreshed here.
    /// </summary>
    public void refreshData()
    {
        foreach (var item in heroMap.ValueOneList)
        {
            item.updateData();
        }
        foreach (var item in skillMap.ValueOneList)
        {
            item.updateData();
        }
        foreach (var item in itemMap.ValueOneList)
        {
            item.updateData();
        }
    }
}
