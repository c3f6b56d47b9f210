/*
 * Confirmation dialog driven by the ShowTipMenu message. The message's dictionary gives the text
 * key "val", an optional "x" that shows the cancel button, and optional "td_ok" and "td_no"
 * callbacks. Clicking confirm or cancel runs the matching callback once, clears it and hides the
 * dialog.
 */
using UnityEngine;
public class TipMenu : MirebexMenu
{

    private dicDelegate d_ok;
    private dicDelegate d_no;

    [SerializeField]
    private MirebexLabel tip;
    [SerializeField]
    private MirebexButton btn_ok;
    [SerializeField]
    private MirebexButton btn_no;

    override protected void initControl()
    {
        tip = getControl<MirebexLabel>("提示");
        btn_ok = getControl<MirebexButton>("确定");
        btn_no = getControl<MirebexButton>("取消");
    }
    override protected void initOther()
    {
    }
    override protected void initBind()
    {
        // Only controls whose exact type is MirebexButton get the click handler; subclasses are
        // skipped.
        foreach (MirebexControl h in controlList)
        {
            if (h.GetType() == typeof(MirebexButton))
            {
                UIEventListener.Get(h.gameObject).onClick = onClick;
            }
        }

        Messager.AddListener<MultiDictionary<string, object>>(MainEType.ShowTipMenu.ToString(), (objects) =>
        {
            showTipMenu(objects);
        });
    }

    private void onClick(GameObject go)
    {
        MirebexButton h = go.GetComponent<MirebexButton>();
        // Matches the clicked button's control name; any other button that gets this handler just
        // hides the dialog.
        switch (h.NameControl)
        {
            case "确定":
                if (d_ok != null)
                {
                    // Called with null and then cleared, so a second click does nothing; the other
                    // callback stays stored until the next showTipMenu replaces it.
                    d_ok(null);
                    d_ok = null;
                }
                break;
            case "取消":
                if (d_no != null)
                {
                    d_no(null);
                    d_no = null;
                }
                break;
        }
        show(false);
    }

    private void showTipMenu(string val, bool x)
    {
        tip.setTxt(Configur.getLanguage(val));
        btn_ok.show(true);
        // With x false, only the confirm button shows.
        btn_no.show(x);
        show(true);
    }

    private void showTipMenu(MultiDictionary<string, object> objects)
    {
        // "val" must hold a string and "x", when present, a boxed bool, or the casts throw
        // InvalidCastException.
        string val = (string)objects.FindOne("val");
        bool x = false;
        if (objects.ContainsKey("x"))
            x = (bool)objects.FindOne("x");

        dicDelegate td1 = null;
        if (objects.ContainsKey("td_ok"))
            td1 = (dicDelegate)objects.FindOne("td_ok");

        dicDelegate td2 = null;
        if (objects.ContainsKey("td_no"))
            td2 = (dicDelegate)objects.FindOne("td_no");

        showTipMenu(val, x);
        // Both callbacks are always replaced, so a key left out clears any callback from an
        // earlier tip.
        d_ok = td1;
        d_no = td2;

    }

    public override void load()
    {
    }

    public override void update()
    {
    }

    public override void clean()
    {
    }

}
