/*
 * On a click anywhere on this background, converts the current touch position to world space
 * through the UI camera and spawns a touch effect there.
 */
using UnityEngine;



public class LevelPanelBg : MirebexControl
{
    public override void init()
    {
        base.init();

        UIEventListener.Get(this.gameObject).onClick = this.onClick; 
    }

    private void onClick(GameObject go)
    {
        Vector3 target = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);

        EffectTool.creatEffect(target, Enum_Effect.PointTouch, 1);
    }
}
