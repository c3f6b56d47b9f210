/*
 * Control that shows a head picture. init finds the child sprite "lv_fphoto". setHead swaps that
 * sprite to a named one from the loader's head atlas, and clean with false clears its atlas.
 */
using UnityEngine;

public class MyHeadFB : MirebexControl
{
    public MirebexSprite icon;
    public MirebexAnimation animationP;

    public override void init()
    {
        base.init();
        // init must run before setHead or clean, or icon stays at whatever the Inspector assigned.
        icon = MirebexTool.getChild<MirebexSprite>(transform, "lv_fphoto");
    }

    public void clean(bool val)
    {
        if (!val)
        {
            icon.Sprite.atlas = null;
        }
    }



    public void setHead(string spriteName)
    {
        // These checks only write to the log and do not return, so a missing icon, loader or atlas
        // still reaches the call below.
        if (icon == null)
        {
            Debug.Log("Has not ICON");
        }
        if (ImageLoader.Instance == null)
        {
            Debug.Log("ImageLoader.Instance = null");
        }
        if (ImageLoader.Instance.atlasFBHead == null)
        {
            Debug.Log("ImageLoader.Instance.atlasFBHead = null");
        }
        icon.changeSpriteBase(ImageLoader.Instance.atlasFBHead, spriteName);
    }

    public void playAnimation()
    {
        animationP.playAnimation(false);
    }
}
