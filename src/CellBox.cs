/*
 * Serializable cell holding a chance value and a nested skill cell, saved by Unity through its
 * private fields.
 */
using UnityEngine;

[System.Serializable]
public class CellBox : Cell {
    [SerializeField]
    int _chance;

    [SerializeField]
    CellSkill _cellSkill;


    public CellBox() {
        // Every new box gets its own skill object, which starts at level 1.
        CellSkill = new CellSkill();
    }

    public CellSkill CellSkill {
        get { return _cellSkill; }
        set { _cellSkill = value; }
    }

    public int Chance {
        get { return _chance; }
        set { _chance = value; }
    }
}
