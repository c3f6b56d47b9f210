/// <summary>
/// Has one member, NONE, whose value is 0.
/// </summary>
public enum INDUCTTARGETTYPE
{
    NONE
}
