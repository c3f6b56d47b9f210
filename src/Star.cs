/*
 * Star widget. init finds the child sprite "star_fore" as mask and "star_effect_loop" as shine.
 * showBack toggles the mask, and showShine toggles the shine when it was found.
 */
using UnityEngine;

public class Star : MirebexControl
{
    public MirebexSprite mask;
    public Transform shine;

    public override void init()
    {
        base.init();
        mask = MirebexTool.getChild<MirebexSprite>(transform, "star_fore");
        shine = MirebexTool.getChild<Transform>(transform, "star_effect_loop");
    }

    public void showShine(bool show)
    {
        // Only shine is null-checked; showBack requires the mask child to exist.
        if (shine!= null)
            NGUITools.SetActiveSelf(shine.gameObject, show);
    }

    public void showBack(bool show)
    {
        mask.show(show);
    }
}
