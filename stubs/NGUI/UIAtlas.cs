// Stand-in for NGUI 2.x: UIAtlas, a list of named sprite rectangles on one material.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public enum Coordinates
    {
        Pixels,
        TexCoords,
    }

    [Serializable]
    public class Sprite
    {
        public string name;
        public Rect outer;
        public Rect inner;
    }

    public Material spriteMaterial;
    public List<Sprite> spriteList = new List<Sprite>();
    [SerializeField]
    private Coordinates mCoordinates = Coordinates.Pixels;

    // Switching converts every sprite's rectangles with the material's texture size
    // (pixels count from the top, texture coordinates from the bottom).
    public Coordinates coordinates
    {
        get { return mCoordinates; }
        set
        {
            if (mCoordinates == value)
            {
                return;
            }
            Texture tex = spriteMaterial != null ? spriteMaterial.mainTexture : null;
            if (tex == null)
            {
                Debug.LogError("UIAtlas " + name + ": no texture to convert the sprites with");
                return;
            }
            float w = tex.width;
            float h = tex.height;
            foreach (Sprite sp in spriteList)
            {
                sp.outer = Convert(sp.outer, value, w, h);
                sp.inner = Convert(sp.inner, value, w, h);
            }
            mCoordinates = value;
        }
    }

    static Rect Convert(Rect r, Coordinates to, float w, float h)
    {
        if (to == Coordinates.Pixels)
        {
            return new Rect(r.xMin * w, (1f - r.yMax) * h, r.width * w, r.height * h);
        }
        return new Rect(r.xMin / w, 1f - r.yMax / h, r.width / w, r.height / h);
    }

    public Sprite GetSprite(string spriteName)
    {
        return spriteList.Find(s => s.name == spriteName);
    }

    // Tells the sprites using this atlas to rebuild; nothing is drawn here, so there is nothing to rebuild.
    public void MarkAsDirty()
    {
    }
}
