/*
 * Holds an inclusive integer range, Min to Max, that SMeiObjLogic.open builds for each box to make
 * a weighted pick.
 */
using UnityEngine;

[System.Serializable]
public class Chance
{
    [SerializeField]
    private int _min;
    [SerializeField]
    private int _max;

    public int Max
    {
        get { return _max; }
        set { _max = value; }
    }

    public int Min
    {
        get { return _min; }
        set { _min = value; }
    }

}
