/// <summary>
/// Three kinds a talent fix can take: CD, DURATION or VALUE.
/// </summary>
public enum TalentFixType
{
    CD,
    DURATION,
    VALUE
}
