/*
 * Wraps the NGUI slider on the same object. init finds it, and setValue writes its sliderValue,
 * which NGUI reads as a fraction from 0 to 1.
 */
using UnityEngine;

public class MirebexSlider : MirebexControl
{
    [SerializeField]
    private UISlider slider;
    public UISlider Slider
    {
        get
        {
            return slider;
        }
        set {

            this.slider = value;
        }
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public override void init()
    {

        base.init();

        this.slider = this.GetComponent<UISlider>();
    }
    public void setValue(float res)
    {
        slider.sliderValue = res;
    }
}
