/// <summary>
/// Default is set to 0, and China, English and ChinaFan follow as 1 to 3.
/// </summary>
public enum Enum_Language
{
    Default = 0,
    China,
    English,
    ChinaFan
}
