/*
 * Fires periodically: Check returns true once the deadline, first set to now plus delay, has
 * passed, then moves it to the given time plus the period.
 */
using UnityEngine;

public class Timer
{
	private RTime _timer;
	private int _long;
	
	public Timer(int how_long) : this(how_long, 0)
	{
	}

	public Timer(int how_long, int delay)
	{
		_long = how_long;
		_timer = new RTime(delay);
	}

	public bool Check(ref RTime curT)
	{
		if(_timer.CompareTo(ref curT) <= 0)
		{
			_timer.Msecs = curT.Msecs;
			_timer.AddDelay(_long);
			return true;	
		}  

		return false;
	}
}
