/*
 * View side of a board object: a sprite, a sprite animation, an animation player and a tk2d sprite
 * whose mesh backs the click collider. ObjLogic points objLogic back to its owner.
 */
using UnityEngine;

public class MeiObjUI : MonoBehaviour
{
    public MirebexSprite sprite;
    public UISpriteAnimation spriteAnimation;
    public MirebexAnimation animationP;
    public tk2dSprite tk2d;
    public ObjLogic objLogic;

    private Mesh mee;
    public void playAnimation(string name)
    {
        animationP.playAnimation(name, true);
    }

    public void stopAnimation(string name)
    {
        animationP.StopAnimation(name);
    }

    public void init()
    {
        // Copies the collider mesh only on the first init. Later calls reuse the same copy, so the
        // object does not edit the tk2d asset's mesh.
        if (mee == null)
        {
            mee = (Mesh)Instantiate(tk2d.meshColliderMesh);
        }
        tk2d.GetComponent<MeshCollider>().sharedMesh = mee;
        spriteAnimation = sprite.GetComponent<UISpriteAnimation>();
    }

    public void changeSprite(ObjDataBase configur)
    {
        sprite.changeMeiObjSprite(configur.NameAtlas, configur.NameSprite);
        // The tk2d sprite is switched by the same sprite name, scaled to a fixed 494 and rebuilt,
        // so the collider shape follows the new image.
        tk2d.spriteId = tk2d.GetSpriteIdByName(configur.NameSprite);
        tk2d.scale = new Vector3(494, 494, 1);
        tk2d.Build();
    }

    public void changeSSprite(ObjDataBase configur)
    {
        // Differs from changeSprite only in which sprite-change method it uses; the tk2d steps are
        // the same.
        sprite.changeOtherObjSprite(configur.NameAtlas, configur.NameSprite);
        tk2d.spriteId = tk2d.GetSpriteIdByName(configur.NameSprite);
        tk2d.scale = new Vector3(494, 494, 1);
        tk2d.Build();
    }
}
