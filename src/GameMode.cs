/// <summary>
/// The mode being played; None (0) is neither, so the first setMoshi always changes it.
/// </summary>
public enum GameMode
{
    None,
    PVE,
    PVP
}
