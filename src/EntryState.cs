/// <summary>
/// Has a single member, None, whose value is 0.
/// </summary>
public enum EntryState
{
    None
}
