using UnityEngine;
using System.Collections.Generic;


public class GlobalController : Singleton<GlobalController>
{
    public List<UIPanel> clipsList;


    public UIRoot root;
    public UIRoot root2;
    public UIPanel panelStop;

    public UIGrid optionGird;

    public void init()
    {
        this.showGuanqia(false);
    }

    /// <summary>
    /// 显示或者隐藏
    /// </summary>
    /// <param name="go"></param>
    /// <param name="show"></param>
    public void showMenu(GameObject go, bool show)
    {

        NGUITools.SetActiveSelf(go, show);

    }

    /// <summary>
    /// This throws if MenuManager has no MumMenu. It returns true while that menu is shown, and
    /// MirebexButton ignores presses then.
    /// </summary>
    public bool bJuhuaIsShow()
    {

        MumMenu mum = Singleton<MenuManager>.Instance.getMenu<MumMenu>();



        return NGUITools.GetActive(mum.gameObject);

    }

    public void showGuanqia(bool show)
    {
        // root2 holds the level screen, and init always starts with it hidden.
        this.showMenu(root2.gameObject, show);
    }
}
