using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the program as the example does, after putting the game's static state back to that of a
/// fresh process; typed commands go through the example's own Command.
/// </summary>
public static class GameRun
{
    /// <summary>
    /// Engine, static state and PlayerPrefs (a fresh folder) as in a new process; the Facebook
    /// stand-in's shared state is emptied unless kept.
    /// </summary>
    public static void Reset(bool keepFacebook = false)
    {
        Host.Reset();
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs");
        if (Directory.Exists(prefs))
        {
            Directory.Delete(prefs, true);
        }
        PlayerPrefs.Folder = prefs;
        Environment.SetEnvironmentVariable("EXAMPLE_FAST", "1");
        Environment.SetEnvironmentVariable("GAME_LOGIN_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("FB_STANDIN_DIR", Path.Combine(Path.GetTempPath(), "game-tests-facebook"));
        Environment.SetEnvironmentVariable("FB_USER_ID", null);
        ((IDictionary)typeof(Messager).GetField("_events", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // InductDeal registers its listeners once, when it is made.
        typeof(InductDeal).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(LoginModel).GetField("_gameStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        SingletonT<GameSave>.Instance = null;
        MainCharacter.Instance = null;
        MainCharacter.uid = "0";
        GameApp.Mode = GameMode.None;
        MirebexButton.isSynToServer = false;
        FBUtils.IsLogin = false;
        CNetClient.socket = CNetClient.loginSocket = CNetClient.hallSocket = CNetClient.gameSocket = null;
        CNetClient.endConnectTime = 0;
        // The plugins' stand-ins keep their state and listeners in statics too.
        foreach (FieldInfo f in typeof(GoogleIABManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
        {
            f.SetValue(null, null);
        }
        GoogleIAB.resetForTest();
        IABUtils.IsWorking = false;
        if (keepFacebook)
        {
            FacebookAndroid.logout();
        }
        else
        {
            Prime31.FacebookStandIn.Reset();
        }
    }

    /// <summary>
    /// Loads the Load scene, runs frames until Game is up and has run its first second; returns
    /// what the game logged meanwhile.
    /// </summary>
    public static string Start(bool keepFacebook = false)
    {
        Reset(keepFacebook);
        return Logged(Load);
    }

    /// <summary>
    /// Loads the Load scene and runs frames until Game is up and has run its first second.
    /// </summary>
    public static void Load()
    {
        Host.LoadFirstScene("Load");
        for (int i = 0; i < 100 && Application.loadedLevelName != "Game"; i++)
        {
            Host.Step();
        }
        Host.Run(1.2f);
    }

    /// <summary>
    /// Runs frames at a real-time pace, so the sockets' threads, the server's replies and the wall
    /// clock keep up, until done or that many seconds have passed; gives done().
    /// </summary>
    public static bool Until(Func<bool> done, double seconds = 5)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < seconds)
        {
            Host.Step();
            Thread.Sleep(5);
        }
        return done();
    }

    public static string Label(Type menu, string name)
    {
        return Singleton<MenuManager>.Instance.getControl<MirebexLabel>(menu, name).getTxt();
    }

    public static string Logged(Action a)
    {
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(TextWriter.Synchronized(log));
        try
        {
            a();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return log.ToString();
    }

    /// <summary>
    /// A typed command, as the example runs it; gives the screen printed after it.
    /// </summary>
    public static string Type(string command)
    {
        string screen = Program.Command(command);
        if (screen.StartsWith("no "))
        {
            throw new InvalidOperationException(screen);
        }
        return screen;
    }

    /// <summary>
    /// How many listeners the event has.
    /// </summary>
    public static int Listeners(MainEType e)
    {
        IDictionary events = (IDictionary)typeof(Messager).GetField("_events", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        return events.Contains(e.ToString()) ? ((IList)events[e.ToString()]).Count : 0;
    }

    public static bool Shown<T>() where T : MirebexMenu
    {
        return Singleton<MenuManager>.Instance.getMenu<T>().gameObject.activeInHierarchy;
    }
}
