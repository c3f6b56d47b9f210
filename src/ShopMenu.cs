/*
 * Shop panel. initControl collects the four item controls "物品_0" to "物品_3" into a list and into a
 * map keyed by each control's item type. An UpdateItem message then sets the count on the control
 * for that type.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoCmd;

public class ShopMenu : MirebexMenu
{
    [SerializeField]
    private List<PropUI> _itemShopList;

    private MultiDictionary<ObjectType, PropUI> itemShopDic = new MultiDictionary<ObjectType, PropUI>();

    override protected void initControl()
    {
        // 取得 itemShopList和 itemShopDic
        _itemShopList.Clear();
        for (int i = 0; i < 4; i++)
        {
            PropUI p = getControl<PropUI>("物品_" + i);
            _itemShopList.Add(p);
            // The key comes from each control's own typeItem, so the shop only reacts to the types
            // those four controls carry.
            itemShopDic.Add(p.typeItem, p);
        }
    }

    override protected void initOther()
    {
    }

    override protected void initBind()
    {
        Messager.AddListener<ObjectType, PropLogic>(MainEType.UpdateItem.ToString(), (type, item) =>
        {
            PropUI ui = itemShopDic.FindOne(type);
            // null means the shop has no control for this type, and the update is ignored.
            if (ui != null)
            {
                ui.setNum(item.Count);
            }
        });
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
