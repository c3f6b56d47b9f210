/*
 * Keeps every UI menu in a table keyed by its runtime type, and every control in a three-level
 * table keyed by menu type, control type and control name. init runs init_menuBase, which gathers
 * the menus under the two roots, then makes StartMenu current. setState hides and cleans the
 * current menu before showing and loading the next one. shiying copies the current menu's scale to
 * all menus and then has MeiObjManager refit its anchors.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MenuManager
    : Singleton<MenuManager>
{
    public MirebexMenu menuCurrent;
    /// <summary>
    /// Type of menuCurrent; setState and init_menu keep the two in step.
    /// </summary>
    public Type state;

    public MirebexMenu gameMenu;

    /// <summary>
    /// Filled by addControl, and cleared at the start of init_menuBase before the menus are
    /// initialised.
    /// </summary>
    public MultiDictionary<Type, MultiDictionary<Type, MultiDictionary<string, MirebexControl>>> controlDic = new MultiDictionary<Type, MultiDictionary<Type, MultiDictionary<string, MirebexControl>>>();

    /// <summary>
    /// 基础菜单摆放
    /// </summary>
    private MultiDictionary<Type, MirebexMenu> menuDic = new MultiDictionary<Type, MirebexMenu>();

    private List<MirebexMenu> menuList = new List<MirebexMenu>();

    /// <summary>
    /// Scale that shiying last copied to all menus; getMostX subtracts its x.
    /// </summary>
    private Vector3 _scaleStart = Vector3.one;

    public List<MirebexButton> allButtonList = new List<MirebexButton>();
	public List<MirebexLabel> allLabelList = new List<MirebexLabel>();

    public void addButton(MirebexButton button)
    {
        allButtonList.Add(button);
    }
	
	public void addLabel(MirebexLabel label)
    {
        allLabelList.Add(label);
    }
	
	
	  public void setAllLabelLanguage(Enum_Language language)
    {
		 
        foreach (MirebexLabel item in  allLabelList)
        {
            item.setLanguage(language);
        }
		
		
    }

    public void setAllButtonUse(bool use)
    {
        foreach (MirebexButton item in allButtonList)
        {
            // Enables or disables each registered button's collider.
            item.collider.enabled = use;
        }
    }

    public void setGameMenu( GameMode _moshi )
    {
        // Only PVP and PVE change gameMenu; PVP also calls Npc.create(null) first.
        if(_moshi==GameMode.PVP)
        {
            Npc.create(null);
            gameMenu = getMenu<PVPMenu>();
        }
        else if (_moshi == GameMode.PVE)
        {
            gameMenu = getMenu<PVEMenu>();
        }
    }

    public Vector3 ScaleStart
    {
        get { return _scaleStart; }
        set { this._scaleStart = value; }
    }

    public bool isState(Type _state)
    {
        return this.state == _state;
    }

    public void init()
    {
        init_menu();
    }

    public void init_menuBase()
    {

        controlDic.Clear();
        allButtonList.Clear();
		allLabelList.Clear();

        List<MirebexMenu> list = new List<MirebexMenu>();
        MirebexTool.getChild<MirebexMenu>(Singleton<GlobalController>.Instance.root.transform, list);
        MirebexTool.getChild<MirebexMenu>(Singleton<GlobalController>.Instance.root2.transform, list);

        // The first pass registers each menu by type and shows only AnchorMenu, LevelMenu and
        // NetStateMenu.
        for (int k = 0; k < list.Count; k++)
        {
            list[k].initMenuBase();

            menuDic.Add(list[k].GetType(), list[k]);

            if (list[k].GetType() != typeof(AnchorMenu) && list[k].GetType() != typeof(LevelMenu) && list[k].GetType() != typeof(NetStateMenu))
            {
                list[k].show(false);
            }else
            {
                list[k].show(true);
            }

            menuList.Add(list[k]);


        }

        // initMenu runs in a second pass, so getMenu already finds every menu while any of them
        // initialises.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].initMenu();
        }

    }

    public void init_menu()
    {
        init_menuBase();

        // StartMenu becomes the first current menu.
        state = typeof(StartMenu);

        menuCurrent = getMenu(state);
        menuCurrent.show(true);

        MirebexMenu menu = getMenu(typeof(StartMenu));
        Debug.Log(menu.transform.localScale + " " + Screen.width + " " + Screen.height);
    }

    public void updateFBStateControl()
    {

        // Outside the debug platform, broadcasts the FBLogin state and asks the option grid to
        // reposition.
        if (!MirebexTool.isDebugPlat())
        {
            Messager.Broadcast<bool>(MainEType.FBLogin.ToString(), FBUtils.IsLogin);
            Singleton<GlobalController>.Instance.optionGird.repositionNow = true;
        }
    }



    void Launch()
    {
        shiying();
    }

    public void shiying()
    {
        // Runs only when the current menu's scale differs from the one last applied.
        if (ScaleStart != menuCurrent.transform.localScale)
        {
            Vector3 temp = menuCurrent.transform.localScale;

            for (int i = 0; i < menuList.Count; i++)
            {
                menuList[i].transform.localScale = temp;
            }

            foreach (UIPanel item in Singleton<GlobalController>.Instance.clipsList)
            {
                // Each clip panel keeps its x and y scale and takes the new x scale as its z.
                item.transform.localScale = new Vector3(item.transform.localScale.x, item.transform.localScale.y, temp.x);
            }
            ScaleStart = temp;
            // Must follow the rescale, so the anchor copies are rebuilt from the rescaled anchors.
            Singleton<MeiObjManager>.Instance.ScreenFit();
            Debug.Log("temp.x=" + temp.x);
        }
    }

    public void setState<T>() where T : MirebexMenu
    {
        Type nextState = typeof(T);

        // Switching to the current state only logs a warning; the menu is still hidden, cleaned,
        // shown and loaded again.
        if (nextState == state)
        {
            Debug.LogWarning("" + nextState);
        }

        MirebexMenu previous = getMenu(state);
        previous.show(false);
        previous.clean();


        state = nextState;

        menuCurrent = getMenu(nextState);
        menuCurrent.show(true);
        menuCurrent.load();


    }

    MirebexMenu getMenu(Type _stateMenu)
    {
        return menuDic.FindOne(_stateMenu);
    }

    public T getMenu<T>() where T : MirebexMenu
    {
        // Looks up by typeof(T), so T must be the exact type the menu was registered under.
        return menuDic.FindOne(typeof(T)).GetComponent<T>();
    }

    public void update()
    {
        menuCurrent.update();
    }




    public T getControl<T>(Type enum_Menu, string _name)
        where T : MirebexControl
    {
        // Returns null when the menu type is not a MirebexMenu subclass or T is not MirebexControl or one
        // of its subclasses.
        if (!enum_Menu.IsSubclassOf(typeof(MirebexMenu)))
        {
            return null;
        }

        if (!typeof(T).IsSubclassOf(typeof(MirebexControl)) && typeof(T) != typeof(MirebexControl))
        {
            return null;
        }

        // Null also when the menu registered no control, or none of exactly the type T.
        MultiDictionary<Type, MultiDictionary<string, MirebexControl>> typeDic = controlDic.FindOne(enum_Menu);
        MultiDictionary<string, MirebexControl> nameDic = typeDic == null ? null : typeDic.FindOne(typeof(T));
        MirebexControl temp = nameDic == null ? null : nameDic.FindOne(_name);
        // Unity's bool test on an object also treats a destroyed control as missing.
        if (temp)
        {
            return temp.GetComponent<T>();
        }
        return null;
    }

    /// <summary>
    /// Creates the inner tables on first use; a later control with the same menu type, control type
    /// and name is ignored, so the first one registered stays.
    /// </summary>
    public void addControl(Type enum_Menu, MirebexControl control)
    {
        MultiDictionary<Type, MultiDictionary<string, MirebexControl>> typeDic = controlDic.FindOne(enum_Menu);
        if (typeDic == null)
        {
            typeDic = new MultiDictionary<Type, MultiDictionary<string, MirebexControl>>();
            controlDic.Add(enum_Menu, typeDic);
        }

        MultiDictionary<string, MirebexControl> nameDic = typeDic.FindOne(control.GetType());
        if (nameDic == null)
        {
            nameDic = new MultiDictionary<string, MirebexControl>();
            typeDic.Add(control.GetType(), nameDic);
        }

        if (!nameDic.ContainsKey(control.NameControl))
            nameDic.Add(control.NameControl, control);
        else
        {

        }

    }

}
