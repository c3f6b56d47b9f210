/// <summary>
/// None is 0, then Yellow, Green and Purple as 1 to 3.
/// </summary>
public enum Enum_Energy
{
    None,
    Yellow,
    Green,
    Purple
}
