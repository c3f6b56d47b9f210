/// <summary>
/// None is 0, then Main, Player and Monster as 1 to 3.
/// </summary>
public enum EntryType
{
    None,
    Main,
    Player,
    Monster
}
