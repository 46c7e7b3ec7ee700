// Stand-in for the game's servers: starts MinerServer with the settings from arguments and environment and runs until stopped.
using System;
using System.IO;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            MinerServer server = MinerServer.FromSettings(args);
            server.Start();
            string ports = "account=" + server.AccountPort + " center=" + server.CenterPort + " log=" + server.LogPort + " game=" + server.GamePort;
            int i = Array.IndexOf(args, "--ports-file");
            if (i >= 0 && i + 1 < args.Length) File.WriteAllText(args[i + 1], ports.Replace(' ', '\n') + "\n");
            Console.WriteLine("miner server " + ports);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
