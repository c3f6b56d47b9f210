/*
 * Serializable cell storing a skill id, level and value, exposed through plain properties over
 * Unity-saved fields.
 */
using UnityEngine;

[System.Serializable]
public class CellSkill : Cell {
    [SerializeField]
    int _id;
    [SerializeField]
    int _lv;
    [SerializeField]
    int _val;

    public CellSkill() {
        // A new skill starts at level 1 rather than the int default of 0.
        Lv = 1;
    }

    public int Id {
        get { return _id; }
        set { _id = value; }
    }

    public int Lv {
        get { return _lv; }
        set { _lv = value; }
    }

    public int Val {
        get { return _val; }
        set { _val = value; }
    }
}
