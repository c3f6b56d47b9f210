/// <summary>
/// Names of the methods on the "/Singleton" object that a finished tween calls.
/// </summary>
public enum Enum_CallFinished
{
    None,
    ButtonEffective
}
