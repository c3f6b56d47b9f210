/*
 * Extends the portrait with a health slider, an energy bar, hit animations and three threshold
 * stars. showStar places each star on a circle beside the HP bar at its share of the level's HP,
 * and turns its highlight off. setHp moves the slider and lights the first star-count stars. reset
 * zeroes both bars before the base restores the photo.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeadBoss : Head
{
    public EnergyUI energy;
    public MirebexSlider hp;
    public List<Star> starList;

    public MirebexAnimation hammer;
    public MirebexAnimation fist;
    public MirebexAnimation beAtt;

    public Transform hammerBase;
    public Transform fistBase;

    public override void init()
    {
        base.init();

        this.energy = MirebexTool.getChild<EnergyUI>(this.transform, "mapbar");
        this.hp = MirebexTool.getChild<MirebexSlider>(this.transform, "Progress Bar");
        this.hammer = MirebexTool.getChild<MirebexAnimation>(this.transform, "chuizi");
        this.fist = MirebexTool.getChild<MirebexAnimation>(this.transform, "quanji");
        this.beAtt = MirebexTool.getChild<MirebexAnimation>(this.transform, "beAtt");

        this.hammerBase = MirebexTool.getChild<Transform>(this.transform, "chuiziBase");
        this.fistBase = MirebexTool.getChild<Transform>(this.transform, "quanjiBase");

        // The list is cleared first, so calling init again still leaves exactly three stars.
        this.starList.Clear();
        for (int i = 0; i < 3; i++)
        {
            Star star = MirebexTool.getChild<Star>(this.transform, "Star" + (i + 1));
            starList.Add(star);
        }



    }

    public void showStar(LevelData level)
    {
        // The cast applies before halving, so a foreground height of 101 gives r = 50.
        int r = (int)(this.hp.Slider.foreground.transform.localScale.y) / 2;
        for (int i = 0; i < this.starList.Count; i++)
        {
            //10,20,30,40

            //10/50,20/50,30/50,40/50

            float f = (float)level.Stars[i] / level.Hp;

            // f = Stars[i] / Hp gives x = -2r·√(f(1−f)) and y = r − 2rf, which keeps x² + y² = r²
            // on the circle's left half. For example, r = 50 and f = 0.2 give o = 20, x = −40 and
            // y = 30. f = 0 puts the star at the top and f = 1 at the bottom. level.Stars needs at
            // least three entries.
            float o = 2 * r * f;
            float x = -Mathf.Sqrt(4 * r * r * (f - (f * f)));
            float y = r - o;

            this.starList[i].showBack(false);

            this.starList[i].transform.localPosition = new Vector3(x, y, this.starList[i].transform.localPosition.z);


        }

    }

    public override void reset()
    {
        this.setHp(0, 0);
        this.setEnergy(0);
        base.reset();
        this.beAtt.StopAnimation();

        this.beAtt.transform.localPosition = Vector3.zero;
    }

    public void setHp(float process, int star)
    {

        this.hp.setValue(process);

        // Stars at or above star are left as they are, not turned off. Only showStar clears every
        // highlight.
        for (int i = 0; i < this.starList.Count; i++)
        {

            if (i < star)
            {
                this.starList[i].showBack(true);
            }

        }

    }

    public void setEnergy(float process)
    {

        this.energy.setValue(process);


    }
}
