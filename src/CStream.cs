/*
 * Serializes primitive values, strings, decimals, DateTime values and byte arrays into one CBuffer
 * and reads them back. Each public WriteIn overload forwards to a private ref overload. That
 * overload turns the value into bytes with BitConverter or UTF-8 and appends them. Each public
 * Read method calls the matching private ReadOut and returns what it produced. Strings and byte
 * arrays carry a 4-byte int length prefix. Because the stream holds no type tags, reads must
 * follow the exact sequence and types of the writes. Exceptions inside the private methods become
 * false results, and the public wrappers discard those results.
 */
using System;

/// <summary>
/// 流对象
/// </summary>
public class CStream
{
    public CStream()
    {
    }
    /// <summary>
    /// Every property here reads straight through to the shared CBuffer on each call, so all of
    /// them change as values are written and read.
    /// </summary>
    public byte[] Buffer
    {
        get { return m_buffer.Buffer; }
    }
    /// <summary>
    /// 获取流可用长度
    /// </summary>
    public int Length
    {
        // String and byte-array reads compare their length prefix against this same ReadSize
        // before allocating anything.
        get { return m_buffer.ReadSize; }
    }
    /// <summary>
    /// 流读取位置
    /// </summary>
    public int ReadIndex
    {
        get { return m_buffer.ReadIndex; }
    }
    /// <summary>
    /// 重置缓冲区
    /// </summary>
    public void Reset(bool clearBuffer)
    {
        // All position state lives in the CBuffer; this class keeps no read or write position of
        // its own.
        m_buffer.Reset(clearBuffer);
    }
    public int WriteIndex
    {
        get { return m_buffer.WriteIndex; }
    }
    /// <summary>
    /// A bool takes one byte, 1 for true and 0 for false. ReadOut(ref bool) treats only 1 as true,
    /// so any other stored byte reads back as false.
    /// </summary>
    private bool WriteIn(ref bool bVal)
    {
        try
        {
            byte val = 0;
            if (bVal)
            {
                val = 1;
            }

            return m_buffer.WriteByte(ref val);
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    private bool WriteIn(ref byte btVal)
    {
        try
        {
            return m_buffer.WriteByte(ref btVal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool WriteIn(ref short sVal)
    {
        try
        {
            // BitConverter uses the machine's byte order, so both ends must share endianness. For
            // example, the short 258 becomes the bytes {2, 1} on a little-endian machine.
            byte[] buf = BitConverter.GetBytes(sVal);
            return m_buffer.WriteIn(buf, 0, buf.Length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    private bool WriteIn(ref ushort sVal)
    {
        try
        {
            byte[] buf = BitConverter.GetBytes(sVal);
            return m_buffer.WriteIn(buf, 0, buf.Length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool WriteIn(ref int iVal)
    {
        try
        {
            // Four bytes. This overload also writes the length prefixes for strings and byte
            // arrays and each of the four decimal parts.
            byte[] buf = BitConverter.GetBytes(iVal);
            return m_buffer.WriteIn(buf, 0, buf.Length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool WriteIn(ref uint iVal)
    {
        try
        {
            byte[] buf = BitConverter.GetBytes(iVal);
            return m_buffer.WriteIn(buf, 0, buf.Length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool WriteIn(ref long lVal)
    {
        try
        {
            // This writes 8 bytes. DateTime depends on this same layout; the string and array
            // length prefixes are ints.
            byte[] buf = BitConverter.GetBytes(lVal);
            return m_buffer.WriteIn(buf, 0, buf.Length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool WriteIn(ref ulong lVal)
    {
        try
        {
            byte[] buf = BitConverter.GetBytes(lVal);
            return m_buffer.WriteIn(buf, 0, buf.Length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool WriteIn(ref float fVal)
    {
        try
        {
            byte[] buf = BitConverter.GetBytes(fVal);
            return m_buffer.WriteIn(buf, 0, buf.Length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool WriteIn(ref double dVal)
    {
        try
        {
            byte[] buf = BitConverter.GetBytes(dVal);
            return m_buffer.WriteIn(buf, 0, buf.Length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool WriteIn(ref string strVal)
    {
        try
        {
            int length = 0;
            // An empty string is written as only a zero length prefix, which ReadOut(ref string)
            // turns back into string.Empty. A null string throws on .Length inside the try, so the
            // method returns false with nothing written.
            if (strVal.Length == 0)
            {
                return WriteIn(ref length);
            }
            // The prefix counts UTF-8 bytes, not characters. For example, "é" gives a prefix of 2
            // followed by two bytes.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(strVal);
            length = bytes.Length;
            // The 4-byte length prefix that ReadOut(ref string) reads first.
            WriteIn(ref length);
            m_buffer.WriteIn(bytes, 0, length);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool WriteIn(ref decimal dVal)
    {
        // decimal.GetBits yields four ints, which are written in order as 16 bytes; ReadOut(ref
        // decimal) reads exactly four back. The loop stops at the first part that fails to write.
        int[] buffer = decimal.GetBits(dVal);
        for (int i = 0; i < buffer.Length; i++)
        {
            if (!WriteIn(ref buffer[i]))
            {
                return false;
            }
        }
        return true;
    }
    private bool WriteIn(ref System.DateTime dtVal)
    {
        // ToBinary packs the ticks and the DateTimeKind into one long, so FromBinary on the
        // reading side restores the Kind as well.
        long val = dtVal.ToBinary();
        return WriteIn(ref val);
    }
    private bool WriteIn(ref byte[] bufVal)
    {
        if (bufVal == null)
        {
            // A null array becomes a one-element array. It is therefore written as length 1 plus a
            // single zero byte and reads back as {0}, not null. The parameter is ref, but the
            // public wrapper passes its own parameter, so the caller's variable is not changed.
            bufVal = new byte[1];
        }

        int len = bufVal.Length;
        try
        {
            // The 4-byte length prefix that ReadOut(ref byte[]) reads first.
            WriteIn(ref len);
            m_buffer.WriteIn(bufVal, 0, len);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref bool bVal)
    {
        byte val = 0;
        try
        {
            // If the buffer has no byte to give, false is returned before bVal is set, and
            // ReadBool then returns its starting false.
            if (!m_buffer.ReadByte(ref val))
            {
                return false;
            }
        }
        catch (System.Exception)
        {
            return false;
        }

        if (val == 1)
        {
            bVal = true;
        }
        else
        {
            bVal = false;
        }

        return true;
    }
    private bool ReadOut(ref byte btVal)
    {
        try
        {
            return m_buffer.ReadByte(ref btVal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    private bool ReadOut(ref short sVal)
    {
        try
        {
            byte[] buf = new byte[2];
            // A short count means the data ran out. The out value is left unchanged, and false is
            // returned rather than decoding partial bytes.
            if (m_buffer.ReadOut(buf, 0, 2) != 2)
                return false;
            sVal = BitConverter.ToInt16(buf, 0);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref int iVal)
    {
        try
        {
            byte[] buf = new byte[4];
            if (m_buffer.ReadOut(buf, 0, 4) != 4)
                return false;
            iVal = BitConverter.ToInt32(buf, 0);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref long lVal)
    {
        try
        {
            byte[] buf = new byte[8];
            if (m_buffer.ReadOut(buf, 0, 8) != 8)
                return false;
            lVal = BitConverter.ToInt64(buf, 0);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref ushort sVal)
    {
        try
        {
            byte[] buf = new byte[2];
            if (m_buffer.ReadOut(buf, 0, 2) != 2)
                return false;
            // ToInt16 followed by the cast keeps the bit pattern in the default unchecked context.
            // For example, the bytes {0xFF, 0xFF} give -1, which casts to 65535.
            sVal = (ushort)BitConverter.ToInt16(buf, 0);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref uint iVal)
    {
        try
        {
            byte[] buf = new byte[4];
            if (m_buffer.ReadOut(buf, 0, 4) != 4)
                return false;
            iVal = (uint)BitConverter.ToInt32(buf, 0);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref ulong lVal)
    {
        try
        {
            byte[] buf = new byte[8];
            if (m_buffer.ReadOut(buf, 0, 8) != 8)
                return false;
            lVal = BitConverter.ToUInt64(buf, 0);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref float fVal)
    {
        try
        {
            byte[] buf = new byte[4];
            if (m_buffer.ReadOut(buf, 0, 4) != 4)
                return false;
            fVal = BitConverter.ToSingle(buf, 0);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref double dVal)
    {
        try
        {
            byte[] buf = new byte[8];
            if (m_buffer.ReadOut(buf, 0, 8) != 8)
                return false;
            dVal = BitConverter.ToDouble(buf, 0);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref string strVal)
    {
        int length = 0;
        // The prefix is read first; if that fails, no string bytes are requested.
        if (!ReadOut(ref length))
        {
            return false;
        }
        if (length == 0)
        {
            strVal = string.Empty;
            return true;
        }
        // A negative prefix, or one larger than the bytes still readable, is rejected before any
        // array is allocated.
        if (length < 0 || length > m_buffer.ReadSize)
        {
            return false;
        }
        try
        {
            byte[] bufVal = new byte[length];
            if (m_buffer.ReadOut(bufVal, 0, length) != length)
            {
                return false;
            }
            strVal = System.Text.Encoding.UTF8.GetString(bufVal);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref decimal dVal)
    {
        int[] buf = new int[4];
        // Rebuilds the value from four ints in the same order decimal.GetBits produced them.
        for (int i = 0; i < 4; i++)
        {
            if (!ReadOut(ref buf[i]))
                return false;
        }
        dVal = new decimal(buf);
        return true;
    }
    private bool ReadOut(ref System.DateTime dtVal)
    {
        long val = 0;
        if (!ReadOut(ref val))
        {
            return false;
        }
        try
        {
            // FromBinary throws on a long that is not a valid encoding. That becomes false here,
            // and dtVal keeps its previous value.
            dtVal = System.DateTime.FromBinary(val);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    private bool ReadOut(ref byte[] bufVal)
    {
        int length = 0;
        if (!ReadOut(ref length))
        {
            return false;
        }
        if (length < 0 || length > m_buffer.ReadSize)
        {
            return false;
        }
        try
        {
            bufVal = new byte[length];
            // A zero prefix yields an empty array, not null.
            if (length == 0)
            {
                return true;
            }
            m_buffer.ReadOut(bufVal, 0, length);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Each public writer discards the private method's bool result.
    /// </summary>
    public void WriteIn(bool bVal) { WriteIn(ref bVal); }
    public void WriteIn(byte btVal) { WriteIn(ref btVal); }
    public void WriteIn(short sVal) { WriteIn(ref sVal); }
    public void WriteIn(int iVal) { WriteIn(ref iVal); }
    public void WriteIn(long lVal) { WriteIn(ref lVal); }
    public void WriteIn(ushort sVal) { WriteIn(ref sVal); }
    public void WriteIn(uint iVal) { WriteIn(ref iVal); }
    public void WriteIn(ulong lVal) { WriteIn(ref lVal); }
    public void WriteIn(float fVal) { WriteIn(ref fVal); }
    public void WriteIn(double dVal) { WriteIn(ref dVal); }
    public void WriteIn(string strVal) { WriteIn(ref strVal); }
    public void WriteIn(decimal dVal) { WriteIn(ref dVal); }
    public void WriteIn(System.DateTime dtVal) { WriteIn(ref dtVal); }
    public void WriteIn(byte[] bufVal) { WriteIn(ref bufVal); }

    /// <summary>
    /// Each reader starts from a default: false, 0, string.Empty, new DateTime() or an empty array.
    /// For the fixed-size types, a failed read returns that starting value, so a failure looks the
    /// same as a stored default.
    /// </summary>
    public bool ReadBool() { bool bVal = false; ReadOut(ref bVal); return bVal; }
    public byte ReadByte() { byte btVal = 0; ReadOut(ref btVal); return btVal; }
    public short ReadShort() { short sVal = 0; ReadOut(ref sVal); return sVal; }
    public int ReadInt() { int iVal = 0; ReadOut(ref iVal); return iVal; }
    public long ReadLong() { long lVal = 0; ReadOut(ref lVal); return lVal; }
    public ushort ReadUShort() { ushort sVal = 0; ReadOut(ref sVal); return sVal; }
    public uint ReadUInt() { uint iVal = 0; ReadOut(ref iVal); return iVal; }
    public ulong ReadULong() { ulong lVal = 0; ReadOut(ref lVal); return lVal; }
    public float ReadSingle() { float fVal = 0; ReadOut(ref fVal); return fVal; }
    public double ReadDouble() { double dVal = 0; ReadOut(ref dVal); return dVal; }
    public string ReadString() { string strVal = string.Empty; ReadOut(ref strVal); return strVal; }
    public decimal ReadDecimal() { decimal dVal = new decimal(0); ReadOut(ref dVal); return dVal; }
    public System.DateTime ReadDateTime() { System.DateTime dtVal = new System.DateTime(); ReadOut(ref dtVal); return dtVal; }
    public byte[] ReadBytes() { byte[] bufVal = new byte[0];ReadOut(ref bufVal);return bufVal; }

    /// <summary> 外部应用程序写入缓冲区接口 </summary>
    public bool WriteIn(byte[] data, int index, int length)
    {
        // Appends raw bytes with no length prefix, so the reader must know the count in advance.
        // Any exception from the buffer becomes false.
        try
        {
            return m_buffer.WriteIn(data, index, length);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    /// <summary> 外部应用程序读取缓冲区接口 </summary>
    public int ReadOut(byte[] buffer, int offset, int writeLen)
    {
        // Returns the count the buffer reports, or -1 if it threw. Callers must tell -1 apart from
        // a short count.
        int iread = 0;
        try
        {
            iread = m_buffer.ReadOut(buffer, offset, writeLen);
        }
        catch (System.Exception)
        {
            return -1;
        }
        return iread;
    }

    /// <summary>
    /// The only state in the class. Every position, length and byte lives in this CBuffer, which is
    /// created once per stream and never reassigned; Reset clears it in place.
    /// </summary>
    private CBuffer m_buffer = new CBuffer();
}
