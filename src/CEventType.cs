/// <summary>
/// What a CSocketConnector reports to its CEvent handler.
/// </summary>
public enum CEventType
{
    BeginConnect,
    Connect,
    ReceiveMessage,
    Disconnect
}
