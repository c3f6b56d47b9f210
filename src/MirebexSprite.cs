/*
 * Wraps an NGUI sprite and swaps its picture. The picture can be chosen from an atlas given
 * directly or from one found by name in one of the MeiObjManager's two atlas lookups. After each
 * swap the sprite is resized to the picture's native size.
 */
using UnityEngine;

public class MirebexSprite : MirebexControl
{
    [SerializeField]
    private UISprite sprite;

    public UISprite Sprite
    {
        get
        {
            return this.sprite;
        }
        set
        {
            this.sprite = value;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void init()
    {

        base.init();
        this.sprite = this.GetComponent<UISprite>();
    }
    
    /// <summary>
    /// 改变sprite
    /// 改变图片层级,后面有个Makepixe妙法可以用
    /// </summary>
    /// <param name="atlas"></param>
    /// <param name="spriteName"></param>
    public UISprite changeSpriteBase(UIAtlas atlas, string spriteName)
    {

        // A null atlas changes nothing and returns null, so callers such as changeOtherObjSprite
        // can tell that the lookup failed.
        if (atlas != null)
        {

            this.Sprite.atlas = atlas;
            this.Sprite.spriteName = spriteName;
            // MakePixelPerfect resizes the sprite to the new picture's native pixel size.
            this.Sprite.MakePixelPerfect();
            return this.Sprite;
        }
        return null;
    }


    /// <summary>
    /// 不用设置atlas
    /// 改变sprite
    /// 改变图片层级
    /// </summary>
    /// <param name="spriteName"></param>
    public void changeSprite(string spriteName)
    {

        // This keeps the current atlas, so spriteName must exist in it.
        this.Sprite.spriteName = spriteName;
        this.Sprite.MakePixelPerfect();
    }
    /// <summary>
    /// 根据名字切换到WuPin图集（在外部特定Scene中使用）
    /// </summary>
    /// <param name="nameAtlas"></param>
    /// <param name="spriteName"></param>
    public void changeMeiObjSprite(string nameAtlas, string spriteName)
    {
        UIAtlas atlas = Singleton<MeiObjManager>.Instance.getAtlas(nameAtlas);

        this.changeSpriteBase(atlas, spriteName);

    }

    public UISprite changeOtherObjSprite(string nameAtlas, string spriteName)
    {
        UIAtlas atlas = Singleton<MeiObjManager>.Instance.getOtherAtlas(nameAtlas);

        return this.changeSpriteBase(atlas, spriteName);

    }
}
