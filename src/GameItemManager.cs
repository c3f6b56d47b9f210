/*
 * Indexes the player's props by their PropData id for adding, removing and lookup. It also runs
 * oneSecUpdate or resetCD across every stored prop.
 */
using System.Collections.Generic;

public class GameItemManager : Manager<int, PropLogic>
{

    public GameItemManager()
    {
        
    }
    public GameItemManager(EntryPK master)
    {
    }
    ~GameItemManager()
    {
        clear();
    }

    public override void addEntry(PropLogic item)
    {
        // The key is PropData.Id, so getEntry and removeEntry take that same id, and a second prop
        // with an equal id maps to the same key.
        Add(item.PropData.Id, item);
    }

    public override void removeEntry(PropLogic item)
    {
        Remove(item.PropData.Id);        
    }


    /// <summary>
    /// 根据 id 查询道具
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public override PropLogic getEntry(int id)
    {
        return getTValue(id);
    }

    public void UpdateItemCD()
    {
        // Walks dic.ValueOneList and calls oneSecUpdate once on each stored prop; ResetCD below
        // does the same walk with resetCD.
        List<PropLogic> propList = dic.ValueOneList;
        foreach (PropLogic p in propList)
        {
            p.oneSecUpdate();
        }
    }

    public void ResetCD()
    {
        List<PropLogic> propList = dic.ValueOneList;
        foreach (PropLogic p in propList)
        {
            p.resetCD();
        }
    }
}
