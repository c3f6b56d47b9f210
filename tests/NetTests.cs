/*
 * Checks the CProtoCommand frame: a header with the payload count and the main and para command
 * bytes, then the protobuf payload. It also drives CNetClient's login against the in-process
 * server. The Login helper clears the socket statics, captures the console, starts the server and
 * steps frames until a condition holds or 10 seconds pass. It then stops the server and restores
 * the console. The tests then check where the client ended: the hall socket connected with the
 * account's data, or, on a version mismatch, the error logged and the sockets cleared.
 */
extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ProtoCmd;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer.Server;

// The network layer: the frame format, and CNetClient's login to the hall against the server stand-in.
public class NetTests
{
    [Fact]
    public void FrameCarriesHeaderAndPayload()
    {
        CProtoCommand cmd = new CProtoCommand();
        cmd.mainCmd = 2;
        cmd.paraCmd = 4;
        cmd.data = CProtoCommand.ProtobufSerialize(new LoginResponseHallInfo { accid = 7, passwd = 99, hallip = "127.0.0.1", hallport = 20101 });
        // The header carries count, so it must equal the payload length before WriteToBuff.
        cmd.count = cmd.data.Length;
        cmd.WriteToBuff();

        // The three bytes past the frame mean ReadFrame must use the header's count to find where
        // the frame ends.
        byte[] wire = new byte[cmd.stream.Length + 3];     // a frame, then the start of the next
        Array.Copy(cmd.stream.Buffer, wire, cmd.stream.Length);
        // Count's first byte then three zeros is a four-byte little-endian length; this holds only
        // while the payload is under 256 bytes.
        Assert.Equal(new byte[] { (byte)cmd.count, 0, 0, 0, 2, 4 }, wire[..6]);
        CProtoCommand got = new CProtoCommand();
        got.ReadFromBytes(CProtoCommand.ReadFrame(new MemoryStream(wire)));

        Assert.Equal((2, 4, cmd.count), (got.mainCmd, got.paraCmd, got.count));
        LoginResponseHallInfo info = CProtoCommand.ProtobufDeserialize<LoginResponseHallInfo>(got.data);
        Assert.Equal((7UL, 99UL, "127.0.0.1", 20101U), (info.accid, info.passwd, info.hallip, info.hallport));
    }

    // Runs CNetClient.LoginIn against the stand-in, calling refresh each frame until done; returns the log.
    private static string Login(string account, Func<bool> done)
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("GAME_LOGIN_HOST", "127.0.0.1");
        // Clears sockets left from an earlier test so LoginIn opens new ones.
        CNetClient.socket = CNetClient.loginSocket = CNetClient.hallSocket = null;
        CNetClient.endConnectTime = 0;
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        // Synchronized keeps writes from other threads safe while the log is captured.
        Console.SetOut(TextWriter.Synchronized(log));
        GameServer.Start();
        try
        {
            Singleton<CNetClient>.Instance.LoginIn(account);
            Stopwatch watch = Stopwatch.StartNew();
            // On timeout the loop just ends; the caller's asserts then fail.
            while (!done() && watch.Elapsed.TotalSeconds < 10)
            {
                Host.Step();
                Singleton<CNetClient>.Instance.refresh();
                Thread.Sleep(5);
            }
        }
        finally
        {
            // Runs even if LoginIn throws, so the server's ports and the console are released for
            // the next test.
            GameServer.Stop();
            Console.SetOut(stdout);
        }
        return log.ToString();
    }

    [Fact]
    public void LoginEndsInTheHallWithTheServersFile()
    {
        Login("100000000000001", () => Singleton<MainNetData>.Instance.NetData != null);

        Assert.True(Singleton<MainNetData>.Instance.NetData.newchar);   // a new account
        Assert.Equal(10001UL, CNetClient.accid);
        Assert.Equal(CSocketType.SOCKET_HALL, CNetClient.socketType);
        Assert.True(CNetClient.hallSocket.IsConnect());
    }

    [Fact]
    public void TheDeviceAccountWithoutTheSocialLoginReachesTheHall()
    {
        // The account init() gives when the player is not logged in: the device id.
        FBUtils.IsLogin = false;
        Login(SystemInfo.deviceUniqueIdentifier, () => Singleton<MainNetData>.Instance.NetData != null);

        Assert.Equal(CSocketType.SOCKET_HALL, CNetClient.socketType);
        Assert.True(CNetClient.hallSocket.IsConnect());
    }

    [Fact]
    public void WrongVersionEndsInLoginError()
    {
        // A version the client does not send, so the login is refused.
        GameServer.Version = "9.9.9";
        try
        {
            // Done once the client has dropped its socket.
            string log = Login("100000000000001", () => CNetClient.socket == null);

            Assert.Contains("LOGIN_RET_VERSIONERROR", log);
            Assert.Null(CNetClient.socket);
            Assert.Null(CNetClient.hallSocket);
        }
        finally
        {
            // Restores the version the other tests log in with.
            GameServer.Version = "0.1.1";
        }
    }
}
