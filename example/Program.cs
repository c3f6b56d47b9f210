using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the "Load" scene, runs 30 frames a second, and reads one command a
/// line: click NAME, key KEYCODE, wait SECONDS, screen, quit. After each command it prints the screen.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // The login server is the stand-in on this machine unless GAME_LOGIN_HOST says otherwise.
        if (Environment.GetEnvironmentVariable("GAME_LOGIN_HOST") == null)
        {
            Environment.SetEnvironmentVariable("GAME_LOGIN_HOST", "127.0.0.1");
        }
        Host.LoadFirstScene("Load");
        Pace(1f);
        Console.WriteLine(Screen());
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Console.WriteLine(Command(line));
        }
        if (!Host.QuitRequested)
        {
            Application.Quit();
        }
        return 0;
    }

    /// <summary>
    /// Runs one typed command and gives the screen after it, or an error line.
    /// </summary>
    public static string Command(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            case "click":
                GameObject go = Find(arg);
                if (go == null)
                {
                    return "no active control or object named " + arg;
                }
                // NGUI's touch reaches only an enabled collider.
                Collider hit = go.GetComponent<Collider>();
                if (hit != null && !hit.enabled)
                {
                    return "no click: " + arg + " is off";
                }
                UICamera.currentTouchID = -1;
                UICamera.Notify(go, "OnClick", null);
                Pace(0.2f);
                break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, true, out key))
                {
                    return "no key " + arg;
                }
                Host.PressKey(key);
                Pace(0.2f);
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                {
                    return "wait needs seconds";
                }
                Pace(seconds);
                break;
            case "screen":
                break;
            case "quit":
                Application.Quit();
                return "quit";
            default:
                return "commands: click NAME[#N], key KEYCODE, wait SECONDS, screen, quit";
        }
        return Screen();
    }

    /// <summary>
    /// Runs frames for that many seconds, at the pace of the clock, so the game's own timers
    /// (which read the system time) keep step with game time.
    /// </summary>
    static void Pace(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds * 30));
        for (int i = 0; i < frames && !Host.QuitRequested; i++)
        {
            Host.Step();
            if (Environment.GetEnvironmentVariable("EXAMPLE_FAST") == null)
            {
                Thread.Sleep(33);
            }
        }
    }

    static List<MirebexMenu> ActiveMenus()
    {
        List<MirebexMenu> menus = new List<MirebexMenu>();
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MirebexMenu)))
        {
            MirebexMenu menu = (MirebexMenu)o;
            if (menu.gameObject.activeInHierarchy)
            {
                menus.Add(menu);
            }
        }
        return menus;
    }

    /// <summary>
    /// The active control of that NameControl (or list row of that name) in the active menus, else an
    /// active object of that name; "NAME#N" is the N-th of them in screen order, from 1; "A/B" is the
    /// child B of the control or object A.
    /// </summary>
    public static GameObject Find(string name)
    {
        int slash = name.IndexOf('/');
        if (slash > 0)
        {
            GameObject parent = Find(name.Substring(0, slash));
            Transform child = parent == null ? null : parent.transform.Find(name.Substring(slash + 1));
            return child == null ? null : child.gameObject;
        }
        int n = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n))
        {
            name = name.Substring(0, hash);
        }
        List<GameObject> found = new List<GameObject>();
        foreach (MirebexMenu menu in ActiveMenus())
        {
            foreach (MirebexControl c in Controls(menu.transform))
            {
                if (ShownName(c) == name)
                {
                    found.Add(c.gameObject);
                }
            }
        }
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            GameObject go = ((Transform)o).gameObject;
            if (go.name == name && go.activeInHierarchy && !found.Contains(go))
            {
                found.Add(go);
            }
        }
        return n >= 1 && n <= found.Count ? found[n - 1] : null;
    }

    /// <summary>
    /// A control's name on the screen: its NameControl, or for a list row (a clone under a grid) its
    /// object's name; null for the others.
    /// </summary>
    static string ShownName(MirebexControl c)
    {
        if (!string.IsNullOrEmpty(c.NameControl))
        {
            return c.NameControl;
        }
        Transform parent = c.transform.parent;
        return parent != null && parent.GetComponent<UIGrid>() != null ? c.name : null;
    }

    static List<MirebexControl> Controls(Transform t)
    {
        List<MirebexControl> list = new List<MirebexControl>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf || child.GetComponent<MirebexMenu>() != null)
            {
                continue;
            }
            MirebexControl c = child.GetComponent<MirebexControl>();
            if (c != null && ShownName(c) != null)
            {
                list.Add(c);
            }
            list.AddRange(Controls(child));
        }
        return list;
    }

    /// <summary>
    /// The texts of the shown labels on t and inside it, and the count of its shown star sprites,
    /// leaving out the named controls and rows inside it, which show for themselves.
    /// </summary>
    static int Inside(Transform t, List<string> texts)
    {
        UILabel label = t.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
        {
            texts.Add(label.text.Replace("\n", " "));
        }
        int stars = t.GetComponent<UISprite>() != null && t.name.StartsWith("star", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            MirebexControl c = child.GetComponent<MirebexControl>();
            if (child.gameObject.activeSelf && child.GetComponent<MirebexMenu>() == null && (c == null || ShownName(c) == null))
            {
                stars += Inside(child, texts);
            }
        }
        return stars;
    }

    /// <summary>
    /// The active menus, and in each the active named controls and list rows with the texts of their
    /// shown labels, a ★ for each shown star.
    /// </summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (MirebexMenu menu in ActiveMenus())
        {
            sb.Append("[" + menu.GetType().Name + "]");
            foreach (MirebexControl c in Controls(menu.transform))
            {
                List<string> texts = new List<string>();
                int stars = Inside(c.transform, texts);
                sb.Append(" " + ShownName(c));
                if (texts.Count > 0)
                {
                    sb.Append("=\"" + string.Join("\",\"", texts) + "\"");
                }
                sb.Append(new string('★', stars));
                UICheckbox box = c.GetComponent<UICheckbox>();
                Collider col = c.GetComponent<Collider>();
                sb.Append(box != null && box.isChecked ? "(on)" : col != null && !col.enabled ? "(off)" : "");
            }
            // The field items have no control name: each shows as its object's name and its item's name.
            foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MeiObjUI)))
            {
                MeiObjUI item = (MeiObjUI)o;
                if (item.objLogic != null && item.transform.parent == menu.transform && item.gameObject.activeInHierarchy)
                {
                    sb.Append(" " + item.name + "=" + item.objLogic.ObjDat.Name);
                }
            }
            sb.AppendLine();
        }
        return sb.ToString().TrimEnd();
    }
}
