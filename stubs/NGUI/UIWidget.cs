// Stand-in for NGUI 2.x: UIWidget, UILabel and UISprite (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    // Sizes the widget to its content; a plain widget has none.
    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    // Scales the widget to the sprite's size in pixels.
    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sp != null && atlas.coordinates == UIAtlas.Coordinates.Pixels)
        {
            Vector3 s = transform.localScale;
            transform.localScale = new Vector3(Mathf.Round(sp.outer.width), Mathf.Round(sp.outer.height), s.z);
        }
    }
}
