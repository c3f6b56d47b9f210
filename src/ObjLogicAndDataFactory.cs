/// <summary>
/// Makes both the logic and the data of a picture.
/// </summary>
public interface ObjLogicAndDataFactory : LogicFactory, ObjDataFactory
{
}
