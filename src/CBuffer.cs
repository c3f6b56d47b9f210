using System;

/// <summary>
/// The bytes behind a CStream: written at WriteIndex, read from ReadIndex. The array grows as
/// needed; Buffer is the array itself, stale bytes included.
/// </summary>
public class CBuffer
{
    private byte[] m_buffer = new byte[256];
    private int m_readIndex = 0;
    private int m_writeIndex = 0;

    public byte[] Buffer
    {
        get { return m_buffer; }
    }
    /// <summary> bytes written and not yet read </summary>
    public int ReadSize
    {
        get { return m_writeIndex - m_readIndex; }
    }
    public int ReadIndex
    {
        get { return m_readIndex; }
    }
    public int WriteIndex
    {
        get { return m_writeIndex; }
    }

    public void Reset(bool clearBuffer)
    {
        m_readIndex = 0;
        m_writeIndex = 0;
        if (clearBuffer)
        {
            Array.Clear(m_buffer, 0, m_buffer.Length);
        }
    }

    public bool WriteByte(ref byte val)
    {
        Reserve(1);
        m_buffer[m_writeIndex++] = val;
        return true;
    }

    public bool WriteIn(byte[] data, int index, int length)
    {
        if (data == null || index < 0 || length < 0 || index + length > data.Length)
        {
            return false;
        }
        Reserve(length);
        Array.Copy(data, index, m_buffer, m_writeIndex, length);
        m_writeIndex += length;
        return true;
    }

    public bool ReadByte(ref byte val)
    {
        if (ReadSize < 1)
        {
            return false;
        }
        val = m_buffer[m_readIndex++];
        return true;
    }

    /// <summary>
    /// Copies up to len unread bytes into buf; returns how many were copied.
    /// </summary>
    public int ReadOut(byte[] buf, int offset, int len)
    {
        int n = Math.Min(len, ReadSize);
        if (n <= 0)
        {
            return 0;
        }
        Array.Copy(m_buffer, m_readIndex, buf, offset, n);
        m_readIndex += n;
        return n;
    }

    private void Reserve(int n)
    {
        if (m_writeIndex + n > m_buffer.Length)
        {
            Array.Resize(ref m_buffer, Math.Max(m_buffer.Length * 2, m_writeIndex + n));
        }
    }
}
