// Stand-in for the Unity player: starts the first scene, runs frames in real time and hands typed commands to the game.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static class Host
    {
        public static float FrameTime
        {
            get
            {
                int rate = Application.targetFrameRate;
                // A targetFrameRate of -1, Unity's default, gives 30 frames per second here;
                // Unity's player uses the platform's default rate instead.
                return 1f / (rate > 0 ? rate : 30);
            }
        }

        public static void Start()
        {
            EngineHost.Reset();
            Tables.Register();
            SceneManager.LoadScene("Login");
        }

        public static void Frame()
        {
            EngineHost.Step(FrameTime);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                lines.Add("quit");
            });
            reader.IsBackground = true;
            var commands = new Commands(Console.Out);
            Host.Start();
            reader.Start();
            var clock = Stopwatch.StartNew();
            double next = 0;
            while (!commands.Quit)
            {
                float dt = Host.FrameTime;
                Host.Frame();
                commands.Wait -= dt;
                while (commands.Wait <= 0 && !commands.Quit && lines.TryTake(out string line)) commands.Run(line);
                next += dt;
                double ahead = next - clock.Elapsed.TotalSeconds;
                if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
                else if (ahead < -1) next = clock.Elapsed.TotalSeconds;
            }
            EngineHost.Quit();
            return 0;
        }
    }
}
