/// <summary>
/// A message as bytes: its stream holds the frame that is sent or was received.
/// </summary>
public class CMessage
{
    public CStream stream = new CStream();
}
