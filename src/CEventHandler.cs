/// <summary>
/// Type of CSocketConnector.CEvent. mainCmd and paraCmd are 0 and cmd is null except for
/// ReceiveMessage.
/// </summary>
public delegate void CEventHandler(CEventType eType, byte mainCmd, byte paraCmd, CMessage cmd);
