/// <summary>
/// Finds the data of a picture by its sprite name.
/// </summary>
public interface ObjDataFactory
{
    ObjDataBase GetObjData(string NameSprite);
}
