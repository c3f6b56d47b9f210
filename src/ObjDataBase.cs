/*
 * Abstract serializable base for board object data: type, name, and the atlas and sprite names
 * that MeiObjUI uses when changing an object's image. MeiObjData and SMeiObjData extend it.
 */
using UnityEngine;

[System.Serializable]
public abstract class ObjDataBase
{
    [SerializeField]
    private Enum_MeiObj _type; 
    [SerializeField]
    private string _name;
    [SerializeField]
    private string _nameAtlas;
    [SerializeField]
    private string _nameSprite;

    public Enum_MeiObj Type
    {
        get { return _type; }
        set { _type = value; }
    }
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string NameAtlas
    {
        get { return _nameAtlas; }
        set { _nameAtlas = value; }
    }

    public string NameSprite
    {
        get { return _nameSprite; }
        set { _nameSprite = value; }
    }


}
