/// <summary>
/// Which server a CSocketConnector talks to.
/// </summary>
public enum CSocketType
{
    SOCKET_LOGIN,
    SOCKET_HALL,
    SOCKET_GAME
}
