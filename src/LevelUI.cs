/*
 * Level-select cell that finds its child widgets by name, shows the level number, switches between
 * locked and unlocked looks and shows up to three stars. LevelLogic.initBind reads button and
 * buttonAsk, so init must run before binding.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUI : MirebexControl
{
    const int num_star = 3;
    public List<MirebexSprite> star;
    public MirebexButton button;
    public MirebexButton buttonAsk;
    public MirebexSprite bg;
    public MirebexSprite mask;
    public MirebexLabel label;
    public MirebexSprite circle;
    public Transform ask;
    public Transform lvv;

    public override void init()
    {
        base.init();
        button = MirebexTool.getChild<MirebexButton>(transform, "btn_lv");
        buttonAsk = MirebexTool.getChild<MirebexButton>(transform, "btn_ask");
        // Clears the list before refilling it, so repeated init calls do not stack stars. The
        // children are found by the names Star1 to Star3.
        star.Clear();
        for (int i = 0; i < num_star; i++)
        {
            MirebexSprite hs = MirebexTool.getChild<MirebexSprite>(transform, "Star" + (i + 1));
            star.Add(hs);
        }
        
        bg = MirebexTool.getChild<MirebexSprite>(transform, "bg");
        mask = MirebexTool.getChild<MirebexSprite>(transform, "mask");
        label = MirebexTool.getChild<MirebexLabel>(transform, "label_lv_numb");
        circle = MirebexTool.getChild<MirebexSprite>(transform, "effect_q");

        ask = MirebexTool.getChild<Transform>(transform, "btn_ask");
        lvv = MirebexTool.getChild<Transform>(transform, "btn_lv");
    }

    public void setIndex(int _index)
    {
         // The index is zero-based, so index 0 shows 1.
         label.setTxt(_index + 1);
    }
    public void change(bool show)
    {
        // Unlocked hides the mask and shows the number. Locked does the reverse and disables the
        // button collider so it cannot be clicked.
        mask.show(!show);
        label.show(show);
        button.collider.enabled = show;
    }

    public void showStar(long process)
    {
        for (int i = 0; i < num_star; i++)
        {
            // Shows the first process stars. For example, process 2 lights stars 0 and 1 and hides
            // star 2; any value of 3 or more lights all three, and 0 or less lights none.
            if (i < process)
            {
                star[i].show(true);
            }
            else
            {
                star[i].show(false);
            }
        }
    }
}
