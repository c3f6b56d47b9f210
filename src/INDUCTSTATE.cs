/// <summary>
/// Three states in order: NONE is 0, START 1 and DONE 2.
/// </summary>
public enum INDUCTSTATE
{
    NONE,
    START,
    DONE
}
