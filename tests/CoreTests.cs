/*
 * Each test drives one helper through fixed inputs and checks the exact outputs, so the cases
 * double as a record of edge behaviour: inclusive range bounds, capped pick counts, boundary
 * ticks, a read past the end, and listeners added during a broadcast. The byte-stream test writes
 * a sequence and reads it back in the same order. The singleton test resets the host between its
 * two cases, and its second case expects a fresh "Singleton" object at the scene root.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules the jobs rest on: random ranges, the time format, timers, the byte stream, the event bus,
/// the multi-value map and the scene singleton.
/// </summary>
public class CoreTests
{
    [Fact]
    public void RangeIncludesBothEndsAndPicksDistinctValues()
    {
        HashSet<int> seen = new HashSet<int>();
        for (int i = 0; i < 400; i++)
        {
            int v = MirebexTool.range(2, 5);
            Assert.InRange(v, 2, 5);
            seen.Add(v);
        }
        // 400 draws must hit all four of 2, 3, 4 and 5, which shows that the upper bound 5 is
        // included.
        Assert.Equal(4, seen.Count);

        List<int> picks = MirebexTool.range(0, 9, 6);
        Assert.Equal(6, new HashSet<int>(picks).Count);
        Assert.All(picks, p => Assert.InRange(p, 0, 9));
        // More values asked for than exist: each value once.
        Assert.Equal(3, MirebexTool.range(1, 3, 10).Count);
        Assert.Equal(10, MirebexTool.range(0, 9, 20).Count);
    }

    [Fact]
    public void RangeChooseFollowsTheWeights()
    {
        for (int i = 0; i < 50; i++)
        {
            // Only index 2 has a non-zero weight, so the chosen index must be 2 every time. It
            // comes back as a float.
            Assert.Equal(2f, MirebexTool.rangeChoose(new float[] { 0f, 0f, 1f, 0f }));
        }
        int[] set = MirebexTool.rangeChooseSet(new int[] { 4, 5, 6, 7 }, 4);
        // Asking for all four of four elements returns them in their given order.
        Assert.Equal(new int[] { 4, 5, 6, 7 }, set);
    }

    [Fact]
    public void CountDownFormatsHoursMinutesSeconds()
    {
        // 3725 seconds = 3600 (1 h) + 120 (2 min) + 5 s, so the result is "01:02:05".
        Assert.Equal("01:02:05", MirebexTool.countDown(3725));
        Assert.Equal("00:00:00", MirebexTool.countDown(0));
    }

    [Fact]
    public void TimerFiresOncePerInterval()
    {
        Timer timer = new Timer(1000);
        RTime now = new RTime(0);
        // The first check fires at once, and a second check at the same time does not. 999 units
        // later it still does not fire; at exactly 1000 it fires, so the interval's end counts as
        // due.
        Assert.True(timer.Check(ref now));
        Assert.False(timer.Check(ref now));
        now.AddDelay(999);
        Assert.False(timer.Check(ref now));
        now.AddDelay(1);
        Assert.True(timer.Check(ref now));
    }

    [Fact]
    public void StreamReadsBackWhatWasWritten()
    {
        CStream s = new CStream();
        s.WriteIn(7);
        s.WriteIn(3000000000u);
        s.WriteIn(1.5f);
        s.WriteIn(true);
        s.WriteIn((byte)9);
        s.WriteIn("é1");
        s.WriteIn(new byte[] { 4, 5 });
        s.WriteIn(6);
        // 31 is 4+4+4+1+1 for the fixed-size values, plus 4+3 for the string (a four-byte length
        // and three UTF-8 bytes), plus 4+2 for the array, plus 4 for the last int.
        Assert.Equal(31, s.Length);
        Assert.Equal(7, s.ReadInt());
        Assert.Equal(3000000000u, s.ReadUInt());
        Assert.Equal(1.5f, s.ReadSingle());
        Assert.True(s.ReadBool());
        Assert.Equal((byte)9, s.ReadByte());
        Assert.Equal("é1", s.ReadString());
        Assert.Equal(new byte[] { 4, 5 }, s.ReadBytes());
        Assert.Equal(6, s.ReadInt());
        // Nothing left: a read fails and leaves the default.
        Assert.Equal(0, s.ReadInt());
    }

    [Fact]
    public void MessagerCallsEveryListenerPresentWhenTheBroadcastStarts()
    {
        string e = "CoreTests.Event";
        // Broadcasting with no listener yet must not fail.
        Messager.Broadcast(e, 1);
        List<string> calls = new List<string>();
        Messager.AddListener<int>(e, v =>
        {
            calls.Add("a" + v);
            Messager.AddListener<int>(e, w => calls.Add("late" + w));
        });
        Messager.AddListener<int>(e, v => calls.Add("b" + v));
        Messager.Broadcast(e, 1);
        // The listener added inside "a" is not called during the broadcast that was already
        // running.
        Assert.Equal(new[] { "a1", "b1" }, calls);
        calls.Clear();
        Messager.Broadcast(e, 2);
        // The listener added mid-broadcast does take part in the next broadcast.
        Assert.Contains("late2", calls);
    }

    [Fact]
    public void MultiDictionaryReplacesOrAppends()
    {
        MultiDictionary<string, int> one = new MultiDictionary<string, int> { { "b", 1 }, { "a", 2 } };
        one.Add("b", 3);
        // Without the flag, Add on an existing key replaces its value, and the key keeps its first
        // place in KeyList.
        Assert.Equal(3, one.FindOne("b"));
        Assert.Equal(new List<string> { "b", "a" }, one.KeyList);
        // A null key gives the default (0), and an unknown key gives a null list from Find.
        Assert.Equal(0, one.FindOne(null));
        Assert.Null(one.Find("zz"));

        MultiDictionary<int, string> many = new MultiDictionary<int, string>(true);
        many.Add(1, "x");
        many.Add(1, "y");
        many.Add(2, "z");
        // Count counts keys, not values: key 1 holds two values and key 2 holds one.
        Assert.Equal(2, many.Count);
        Assert.Equal(2, many.getCount(1));
        Assert.Equal(new List<string> { "x", "y", "z" }, many.ValueOneList);
        // Removing from the list that Find returns changes the map itself.
        many.Find(1).Remove("x");
        Assert.Equal("y", many.FindOne(1));
        // The keys are removed while KeyList is being walked.
        foreach (int key in many.KeyList)
        {
            many.Remove(key);
        }
        Assert.Equal(0, many.Count);
    }

    [Fact]
    public void SingletonIsTheSceneComponentElseOneOnSingleton()
    {
        Host.Reset();
        GameObject scene = new GameObject("Managers");
        SoundManager placed = scene.AddComponent<SoundManager>();
        Assert.Same(placed, Singleton<SoundManager>.Instance);

        Host.Reset();
        ScoreManager made = Singleton<ScoreManager>.Instance;
        // With no ScoreManager present, one is created on a new root object named "Singleton",
        // which the rooted path "/Singleton" finds.
        Assert.Equal("Singleton", made.gameObject.name);
        Assert.Same(made, GameObject.Find("/Singleton").GetComponent<ScoreManager>());
    }
}
