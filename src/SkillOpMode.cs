/// <summary>
/// Four operating modes a skill can have: Active, Forever, Passive and State.
/// </summary>
public enum SkillOpMode
{
    Active,
    Forever,
    Passive,
    State
}
