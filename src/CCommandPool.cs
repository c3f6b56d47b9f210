using System;

/// <summary>
/// Hands out command and message objects. Each one is new and empty: callers keep using objects
/// after giving them back (GameApp keeps its TimeCheck; MainNetData fills the getter-only lists of
/// a BinaryFile), so reusing them would mix old data into new messages. Push* keep nothing.
/// </summary>
public class CCommandPool
{
    private static readonly CCommandPool s_instance = new CCommandPool();

    public static CCommandPool Instance
    {
        get { return s_instance; }
    }

    public CMessage GetMessage(Type type)
    {
        return (CMessage)Activator.CreateInstance(type);
    }

    public void PushMessage(CMessage msg)
    {
    }

    public ProtoBuf.IExtensible GetProto(Type type)
    {
        return (ProtoBuf.IExtensible)Activator.CreateInstance(type);
    }

    public void PushProto(ProtoBuf.IExtensible proto)
    {
    }
}
