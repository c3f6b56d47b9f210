/*
 * Ranks players by packing each player's progress and finish time into one ulong key of a
 * SortedDictionary. Its comparer puts higher progress first and, on equal progress, the earlier
 * time first. Add and Remove edit the ranking; FillSortOut must then be called to copy it into
 * SortOutDic, which is what callers read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProgressSort
{
    private SortedDictionary<ulong, ulong> _dic;
    private int _tmpIndex;
    private MultiDictionary<ulong, uint> _sortOutDic;
	public ProgressSort()
	{
        _dic = new SortedDictionary<ulong, ulong>(new Sort());
        _sortOutDic = new MultiDictionary<ulong,uint>();

	}

    public void Add(uint progress, uint time, ulong accid)
    {
        Debug.Log(string.Format("ProgressSort Add progress({0}) time({1}) accid({2})", progress, time, accid));
        // Time goes into the high 32 bits and progress into the low 32, so progress 5 at time 2
        // gives 2 * 2^32 + 5 = 8589934597.
        ulong id = ((ulong)time << 32) + (ulong)progress;

        // A second entry with the same progress and time is logged and dropped, so that player is
        // missing from the ranking.
        if (!_dic.ContainsKey(id))
        {
            _dic.Add(id, accid);
        }
        else
        {
            Debug.LogError("ProgressSort Add error:存在相同key");
        }
    }

    public void Clear()
    {
        _dic.Clear();
        _sortOutDic.Clear();
    }

    /// <summary>
    /// Scans the values, so the cost grows with the list. Only the first key holding accid is
    /// removed, and breaking out at once means the enumerator is not used after the change.
    /// </summary>
    public void Remove(ulong accid)
    {
        foreach (var item in _dic)
        {
            if (accid == item.Value)
            {
                _dic.Remove(item.Key);
                break;
            }
        }
    }

    public int Size()
    {
        return _dic.Count;
    }

    /// <summary>
    /// Maps each accid to its progress (the low 32 bits of its key), in ranking order. Each pass walks
    /// the list from the start, so the cost is quadratic in the number of players.
    /// </summary>
    public void FillSortOut()
    {
        _sortOutDic.Clear();

       
        for (int i = 0; i < _dic.Count; ++i)
        {
            _tmpIndex = 0;
            foreach (var item in _dic)
            {
                if (_tmpIndex == i)
                {
                    _sortOutDic.Add(item.Value, (uint)item.Key);
                    break;
                }
                _tmpIndex++;
            }
        }
    }


    public MultiDictionary<ulong, uint> SortOutDic
    {
        get { return _sortOutDic; }
        set { _sortOutDic = value; }
    }

    class Sort : IComparer<ulong>
    {
        public Sort()
        {
        }

        /// <summary>
        /// Shifting left by 32 keeps only the progress bits, so the larger progress sorts first.
        /// For progress 7 at time 9 against progress 7 at time 3, the second comes first because of
        /// its earlier time. Two distinct keys never compare equal.
        /// </summary>
        public Int32 Compare(ulong s1, ulong s2)
        {
            if (s1 == s2)
            {
                return 0;
            }
            else if (((s1 << 32) > (s2 << 32)))
            {
                return -1;
            }
            else if (((s1 << 32) < (s2 << 32)))
            {
                return 1;
            }
            else
            {
                return (s1 >> 32) < (s2 >> 32) ? -1 : 1;
            }
        }
    }  
}
