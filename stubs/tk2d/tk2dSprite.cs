// Stand-in for 2D Toolkit (tk2d): tk2dSprite and tk2dSpriteCollectionData. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();
}

public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData collection;
    public int spriteId;
    public Vector3 scale = Vector3.one;
    public Mesh meshColliderMesh;

    void Awake()
    {
        if (meshColliderMesh == null)
        {
            meshColliderMesh = new Mesh();
        }
    }

    // The index of the named sprite in the collection, or -1.
    public int GetSpriteIdByName(string name)
    {
        return collection != null ? collection.spriteNames.IndexOf(name) : -1;
    }

    // Rebuilds the render mesh from spriteId and scale; there is no rendering here.
    public void Build()
    {
    }
}
