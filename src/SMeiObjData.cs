/*
 * Data for special board objects: a speed and a list of boxes. SMeiObjLogic uses the first box's
 * skill, or for chests draws one box by weight.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SMeiObjData : ObjDataBase
{
    [SerializeField]
    private int _speed;
    [SerializeField]
    private List<CellBox> _boxList = new List<CellBox>();
    public List<CellBox> BoxList
    {
        get { return _boxList; }
        set { _boxList = value; }
    }

    public int Speed
    {
        get { return _speed; }
        set { _speed = value; }
    }
}
