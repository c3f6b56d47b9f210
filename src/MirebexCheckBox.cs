/*
 * Wraps an NGUI checkbox together with its number label and background sprite, all found in init.
 * It exposes the checked state as a pass-through property, and sets the label text or background
 * picture through the Mirebex wrappers.
 */
using UnityEngine;

public class MirebexCheckBox : MirebexControl
{
    [SerializeField]
    private UICheckbox checkBox;
    [SerializeField]
    private MirebexLabel label;
    [SerializeField]
    private MirebexSprite sprite;
    /// <summary>
    /// 初始化
    /// </summary>
    public override void init()
    {

        base.init();
        this.label = MirebexTool.getChild<MirebexLabel>(this.transform, "Label_number");

        // The UICheckbox must be on this same object. isChecked reads and writes it directly.
        this.checkBox = this.GetComponent<UICheckbox>();
        this.sprite = MirebexTool.getChild<MirebexSprite>(this.transform, "Background");

    }

    public void setLabel(string str)
    {
        label.setTxt(str);
    }
    public void changeSprite(string nameAtlas,string spriteName)
    {
        sprite.changeOtherObjSprite(nameAtlas, spriteName);
        

    }

    /// <summary>
    /// 是否选中
    /// </summary>
    public bool isChecked
    {
        get
        {
            return this.checkBox.isChecked;
        }
        set
        {
            this.checkBox.isChecked = value;
        }
    }

}
