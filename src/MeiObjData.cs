/*
 * Serializable data for a common board object: the base atlas and sprite names plus a list of
 * string values. The constructor always sets Type to Common.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MeiObjData : ObjDataBase
{
    [SerializeField]
    private List<string> _valueList = new List<string>();//值需要共享 方便修改
    public MeiObjData()
    {
        Type = Enum_MeiObj.Common;
    }

    public List<string> ValueList
    {
        get { return _valueList; }
        // Replaces the list reference itself, so any holder of the old list no longer sees the
        // changes.
        set { _valueList = value; }
    }
}
