using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// One TCP connection to the login, hall or game server. Connecting and reading run on a
/// background thread; what they report (Connect, each received command, Disconnect) is queued and
/// handed to CEvent on the caller's thread by ParseCmd. IsConnect stays true until a queued
/// Disconnect has been handed over. A Disconnect() of our own reports nothing.
/// </summary>
public class CSocketConnector
{
    public CEventHandler CEvent;

    private readonly string m_host;
    private readonly uint m_port;
    private readonly Queue<KeyValuePair<CEventType, CProtoCommand>> m_events = new Queue<KeyValuePair<CEventType, CProtoCommand>>();
    private TcpClient m_client = null;
    private NetworkStream m_stream = null;

    public CSocketConnector(CSocketType type, string host, uint port)
    {
        m_host = host;
        m_port = port;
    }

    public bool IsConnect()
    {
        lock (m_events)
        {
            return m_stream != null || m_events.Count > 0;
        }
    }

    /// <summary>
    /// Reports BeginConnect at once, then connects in the background.
    /// </summary>
    public void StartClient()
    {
        Disconnect();
        TcpClient client = new TcpClient();
        lock (m_events)
        {
            m_client = client;
        }
        if (CEvent != null)
        {
            CEvent(CEventType.BeginConnect, 0, 0, null);
        }
        Thread thread = new Thread(() => Run(client));
        thread.IsBackground = true;
        thread.Start();
    }

    public void Disconnect()
    {
        TcpClient client;
        lock (m_events)
        {
            client = m_client;
            m_client = null;
            m_stream = null;
            m_events.Clear();
        }
        if (client != null)
        {
            client.Close();
        }
    }

    /// <summary>
    /// Sends the frame in msg.stream (see CProtoCommand.WriteToBuff). A failed write closes the
    /// connection, which the reader then reports as Disconnect.
    /// </summary>
    public void SendCmd(CMessage msg)
    {
        TcpClient client;
        NetworkStream ns;
        lock (m_events)
        {
            client = m_client;
            ns = m_stream;
        }
        if (ns == null)
        {
            return;
        }
        try
        {
            ns.Write(msg.stream.Buffer, msg.stream.ReadIndex, msg.stream.Length);
        }
        catch (Exception)
        {
            client.Close();
        }
    }

    /// <summary>
    /// Hands every queued event to CEvent; stops when the handler disconnects or restarts us.
    /// </summary>
    public void ParseCmd()
    {
        TcpClient client = m_client;
        while (true)
        {
            KeyValuePair<CEventType, CProtoCommand> e;
            lock (m_events)
            {
                if (client != m_client || m_events.Count == 0)
                {
                    return;
                }
                e = m_events.Dequeue();
            }
            if (CEvent != null)
            {
                CProtoCommand cmd = e.Value;
                CEvent(e.Key, cmd == null ? (byte)0 : cmd.mainCmd, cmd == null ? (byte)0 : cmd.paraCmd, cmd);
            }
        }
    }

    private void Run(TcpClient client)
    {
        try
        {
            client.Connect(m_host, (int)m_port);
            NetworkStream ns = client.GetStream();
            lock (m_events)
            {
                if (client != m_client)
                {
                    return;
                }
                m_stream = ns;
                m_events.Enqueue(new KeyValuePair<CEventType, CProtoCommand>(CEventType.Connect, null));
            }
            while (true)
            {
                CProtoCommand cmd = new CProtoCommand();
                cmd.ReadFromBytes(CProtoCommand.ReadFrame(ns));
                Post(client, CEventType.ReceiveMessage, cmd);
            }
        }
        catch (Exception)
        {
            client.Close();
            Post(client, CEventType.Disconnect, null);
        }
    }

    private void Post(TcpClient client, CEventType type, CProtoCommand cmd)
    {
        lock (m_events)
        {
            if (client != m_client)
            {
                return;
            }
            if (type == CEventType.Disconnect)
            {
                m_stream = null;
            }
            m_events.Enqueue(new KeyValuePair<CEventType, CProtoCommand>(type, cmd));
        }
    }
}
