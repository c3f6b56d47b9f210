/// <summary>
/// Field items: the special kinds are 0..N-1 in the order of the special sprites, then Common.
/// </summary>
public enum Enum_MeiObj
{
    Bomb,
    Chest,
    Tombstone,
    Gold,
    Clock,
    Common
}
