using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rebuilds the Facebook head atlas from every downloaded picture.
/// </summary>
public static class CreatAtlas
{
    public static void CreatAtlasFromTex(List<Texture2D> texs)
    {
        // GenerateAtlas packs all the pictures again and appends one sprite each, so the old
        // sprites, whose places change with the new packing, are dropped first.
        ImageLoader.Instance.atlasFBHead.spriteList.Clear();
        MirebexTool.GenerateAtlas(texs);
    }
}
