using System;
using System.IO;
using ProtoBuf;

/// <summary>
/// One command of the login, hall and game protocol. A frame on the wire, written with CStream
/// (little-endian):
///   int count      payload length in bytes (the header's 6 bytes not counted)
///   byte mainCmd   ProtoCmd.MainType
///   byte paraCmd   ProtoCmd.ParaType, read within its main type
///   count bytes    the protobuf-net serialized message
/// </summary>
public class CProtoCommand : CMessage
{
    public const int HeadSize = 6;

    public byte mainCmd;
    public byte paraCmd;
    public int count;
    public byte[] data;

    /// <summary>
    /// Writes the frame into stream, from its start.
    /// </summary>
    public void WriteToBuff()
    {
        stream.Reset(false);
        stream.WriteIn(count);
        stream.WriteIn(mainCmd);
        stream.WriteIn(paraCmd);
        stream.WriteIn(data, 0, count);
    }

    /// <summary>
    /// Reads the frame at the start of bytes; bytes past the frame are ignored.
    /// </summary>
    public void ReadFromBytes(byte[] bytes)
    {
        stream.Reset(false);
        stream.WriteIn(bytes, 0, bytes.Length);
        count = stream.ReadInt();
        mainCmd = stream.ReadByte();
        paraCmd = stream.ReadByte();
        data = new byte[count];
        stream.ReadOut(data, 0, count);
    }

    /// <summary>
    /// Reads one whole frame from s; throws at the end of the stream.
    /// </summary>
    public static byte[] ReadFrame(Stream s)
    {
        byte[] head = new byte[HeadSize];
        s.ReadExactly(head, 0, HeadSize);
        byte[] frame = new byte[HeadSize + BitConverter.ToInt32(head, 0)];
        Array.Copy(head, frame, HeadSize);
        s.ReadExactly(frame, HeadSize, frame.Length - HeadSize);
        return frame;
    }

    public static byte[] ProtobufSerialize<T>(T proto)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize<T>(ms, proto);
            return ms.ToArray();
        }
    }

    public static T ProtobufDeserialize<T>(byte[] bytes)
    {
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            return Serializer.Deserialize<T>(ms);
        }
    }
}
