/*
 * Item-slot widget that finds its count label, button and cooldown slider by child name in init.
 * PropLogic.initBind attaches its click handler to button, so init must run first.
 */
using UnityEngine;
using ProtoCmd;

public class PropUI : MirebexControl
{
    public MirebexLabel num;
    public MirebexButton button;
    public MirebexSlider cd;

    public ObjectType typeItem;
    public override void init()
    {
        base.init();
        num = MirebexTool.getChild<MirebexLabel>(transform, "number");
        button = MirebexTool.getChild<MirebexButton>(transform, "btn_item");
        cd = MirebexTool.getChild<MirebexSlider>(transform, "cd");
    }

    public void setNum(int count)
    {
        num.setTxtX(count);
    }
    public void setValue(float val)
    {
        cd.setValue(val);
    }

}
