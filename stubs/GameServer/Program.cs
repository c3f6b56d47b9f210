// Stands in for the game's login, hall and game servers: `dotnet run --project stubs/GameServer`.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server.Start();
            Console.WriteLine("GameServer on {0}: login {1}, hall {2}, game {3}. Ctrl+C stops it.",
                Server.Host, Server.LoginPort, Server.HallPort, Server.GamePort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
