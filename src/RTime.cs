/*
 * Holds a millisecond timestamp taken from the local clock plus an optional delay, and orders two
 * timestamps with CompareTo (-1, 0 or 1).
 */
using UnityEngine;
using System;

public class RTime
{	
	private UInt64 _msecs;

	public RTime(int delay)
	{
        _NowByDelay(delay);
	}

	public UInt64 Msecs
	{
		get{ return _msecs; }
		set{_msecs = value;}
	}
	
    private UInt64 _Now()
    {	
		UInt64 cur = 0;

        cur = (UInt64)System.DateTime.Now.ToFileTime();

		// ToFileTime counts 100-nanosecond ticks, so dividing by 10000 gives milliseconds; for
		// example, 10,000,000 ticks become 1000.
		cur /= 10000;
	
		return cur; 
	}

    private void _NowByDelay(int delay)
    {
		Msecs = _Now();
		AddDelay(delay);
    }

    public void AddDelay(int delay)
	{
		Msecs += (UInt64)delay;
	}

    public void Now()
    {
        Msecs = this._Now();
    }

    public int CompareTo(ref RTime rt)
    {
        if (Msecs == rt.Msecs)
        {
            return 0;
        }
        else if (Msecs < rt.Msecs)
        {
            return -1;
        }

        return 1;
    }
}
