/*
 * Slider control for energy whose animation's "power" event calls PveEnergyManager.shot; init must
 * run before setValue.
 */
using UnityEngine;

public class EnergyUI : MirebexControl {
	
	public MirebexSlider slider;
	public MirebexAnimation mirebexAnimation;
	public EnergyUI():base(){}
	public override void init ()
	{
		base.init ();
		slider = GetComponent<MirebexSlider>();
		mirebexAnimation = GetComponent<MirebexAnimation>();
		if(mirebexAnimation != null)
		{
			mirebexAnimation.AutoDestroyDelegate = false;
			mirebexAnimation.setDelegate("power",Singleton<PveEnergyManager>.Instance.shot);
		}
	}
	
	public void setValue(float val){
		slider.setValue(val);	
	}
}
