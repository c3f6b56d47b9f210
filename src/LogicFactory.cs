/*
 * Factories for field objects in two parallel families, Mei and SMei. The logic factories wrap a
 * MeiObjUI in MeiObjLogic or SMeiObjLogic. The data factories look up ObjDataBase by sprite name
 * through Configur.getItem or Configur.getSItem. MeiObjFactory and SMeiObjFactory each pair one of
 * each kind by forwarding to those singletons.
 */
using UnityEngine;

public class Factory
{
}

public class MeiObjLogicFactory : SingletonManager<MeiObjLogicFactory>, LogicFactory
{
    #region LogicFactory 成员

    /// <summary>
    /// Each call builds a new MeiObjLogic, so no logic object is shared between UIs.
    /// </summary>
    public ObjLogic GetObjLogic(MeiObjUI meiObjUI)
    {
        return new MeiObjLogic(meiObjUI);
    }

    #endregion
}


public class SMeiObjLogicFactory : SingletonManager<SMeiObjLogicFactory>, LogicFactory
{
    #region LogicFactory 成员

    public ObjLogic GetObjLogic(MeiObjUI meiObjUI)
    {
        return new SMeiObjLogic(meiObjUI);
    }

    #endregion
}

public class MeiObjDataFactory : SingletonManager<MeiObjDataFactory>, ObjDataFactory
{
    #region LogicFactory 成员

    public ObjDataBase GetObjData(string NameSprite)
    {
        return Configur.getItem(NameSprite);
    }

    #endregion
}


public class SMeiObjDataFactory : SingletonManager<SMeiObjDataFactory>, ObjDataFactory
{
    #region ObjLogicAndDataFactory 成员

    public ObjDataBase GetObjData(string NameSprite)
    {
        return Configur.getSItem(NameSprite);
    }

    #endregion
}

public class MeiObjFactory : SingletonManager<MeiObjFactory>, ObjLogicAndDataFactory
{

    #region LogicFactory 成员

    /// <summary>
    /// Forwards to the MeiObjLogicFactory singleton, so its results match calling that factory
    /// directly.
    /// </summary>
    public ObjLogic GetObjLogic(MeiObjUI meiObjUI)
    {
        return SingletonManager<MeiObjLogicFactory>.Instance.GetObjLogic(meiObjUI);
    }

    public ObjDataBase GetObjData(string NameSprite)
    {
        return SingletonManager<MeiObjDataFactory>.Instance.GetObjData(NameSprite);
    }
    #endregion
}
public class SMeiObjFactory : SingletonManager<SMeiObjFactory>, ObjLogicAndDataFactory
{

    #region LogicFactory 成员

    public ObjLogic GetObjLogic(MeiObjUI meiObjUI)
    {
        return SingletonManager<SMeiObjLogicFactory>.Instance.GetObjLogic(meiObjUI);
    }

    /// <summary>
    /// SMei data comes from Configur.getSItem, while Mei data comes from getItem.
    /// </summary>
    public ObjDataBase GetObjData(string NameSprite)
    {
        return SingletonManager<SMeiObjDataFactory>.Instance.GetObjData(NameSprite);
    }
    #endregion
}

/// <summary>
/// Makes the logic of one picture on the field.
/// </summary>
public interface LogicFactory
{
    ObjLogic GetObjLogic(MeiObjUI meiObjUI);
}
