extern alias server;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Assets.Scripts;
using Assets.Scripts.manager;
using Assets.Scripts.net;
using Assets.Scripts.tool;
using Player;
using UnityEngine;
using Xunit;
using MinerServer = server::Server.MinerServer;

namespace Tests.Jobs
{
    // Each job test: a fresh server stand-in on free ports, fresh game statics, a private data folder, the host at "Login".
    public abstract class JobBase : IDisposable
    {
        protected MinerServer S;
        protected readonly StringWriter Out = new StringWriter();
        protected readonly Commands C;
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));

        readonly ClientSocket inherited = NetManager.clientSocket;

        protected JobBase()
        {
            C = new Commands(Out);
            Reset();
            Serve(null);
            Host.Start();
        }

        // A server stand-in on free ports, keeping its state in stateFile (null: in memory), reached through the hosts map.
        protected void Serve(string stateFile)
        {
            S = new MinerServer { AccountPort = 0, CenterPort = 0, LogPort = 0, GamePort = 0, StateFile = stateFile };
            S.Start();
            EngineHost.Hosts["203.0.113.10:8080"] = "127.0.0.1:" + S.AccountPort;
            EngineHost.Hosts["203.0.113.11:8081"] = "127.0.0.1:" + S.CenterPort;
            EngineHost.Hosts["203.0.113.10:9527"] = "127.0.0.1:" + S.LogPort;
        }

        // Closes only this test's own connection (another fixture may still use the one it found).
        void Reset()
        {
            if (NetManager.clientSocket != inherited) NetManager.clientSocket?.close();
            NetManager.clientSocket = null;
            GameState.Reset(Dir);
        }

        // The app quits and starts again: same data folder and server, fresh statics, the Login scene.
        protected void Restart()
        {
            Reset();
            Host.Start();
        }

        // Restart, then the saved login back to the lobby of role name.
        protected void Relaunch(string name)
        {
            Restart();
            Run(2);
            Do("click Login/TapTapLoginPlane/ButtonLogin");
            UntilShows("CanvasFront/Name \"" + name + "\"", 15);
            Until(() => PlayerManager.getInstance().RoleQuests != null && PlayerManager.getInstance().resSeasonRoleInfo != null, 10, "lobby data");
        }

        // An account made on the account service as another device would (not through this client).
        protected void Account(string name, string psw)
        {
            using (var http = new System.Net.Http.HttpClient())
                http.PostAsync("http://127.0.0.1:" + S.AccountPort + "/TSDK/account/register", new System.Net.Http.FormUrlEncodedContent(
                    new System.Collections.Generic.Dictionary<string, string> { { "username", name }, { "psw", psw } })).Result.EnsureSuccessStatusCode();
        }

        protected static T Ui<T>(string path) where T : Component
        {
            GameObject g = Commands.Lookup(path);
            Assert.True(g != null, "no " + path);
            return g.GetComponent<T>();
        }

        // Puts a recorder between the game and the game server: every message the game sends lands in Sent.
        protected readonly System.Collections.Concurrent.ConcurrentQueue<object> Sent = new System.Collections.Concurrent.ConcurrentQueue<object>();
        TcpListener recorder;

        protected void Record()
        {
            recorder = new TcpListener(IPAddress.Loopback, 0);
            recorder.Start();
            int real = S.GamePort;
            S.GamePort = ((IPEndPoint)recorder.LocalEndpoint).Port;
            Background(() =>
            {
                while (true)
                {
                    TcpClient c = recorder.AcceptTcpClient(), up = new TcpClient("127.0.0.1", real);
                    NetworkStream cs = c.GetStream(), us = up.GetStream();
                    Background(() => { us.CopyTo(cs); c.Close(); });
                    Background(() =>
                    {
                        object m;
                        while (MessageCodec.TryRead(cs, out m))
                            if (m != null) { Sent.Enqueue(m); byte[] f = MessageCodec.Encode(m); us.Write(f, 0, f.Length); }
                        up.Close();
                    });
                }
            });
        }

        static void Background(Action a) { new Thread(() => { try { a(); } catch (Exception) { } }) { IsBackground = true }.Start(); }

        public void Dispose()
        {
            recorder?.Stop();
            Reset();
            S.Stop();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }


        protected string Screen { get { return C.Screen(); } }

        // Steps frames until cond holds; fails with the screen.
        protected void Until(Func<bool> cond, float timeoutSeconds = 10, string what = null)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!cond())
            {
                if (clock.Elapsed.TotalSeconds > timeoutSeconds)
                    Assert.Fail("timed out waiting for " + (what ?? "condition") + "\n" + Screen + "\n" + Out);
                EngineHost.Step(1 / 30f);
                Thread.Sleep(2);
            }
        }

        protected bool Shows(string text) { return Screen.Contains(text); }
        protected void UntilShows(string text, float timeout = 10) { Until(() => Shows(text), timeout, "\"" + text + "\""); }

        // Runs command lines; each must run without an error line.
        protected void Do(params string[] lines)
        {
            foreach (string l in lines)
            {
                int mark = Out.GetStringBuilder().Length;
                C.Play(l);
                string said = Out.ToString().Substring(mark);
                Assert.False(said.Contains("error:"), l + " -> " + said + "\n" + Screen);
            }
        }

        // From the Login screen to the lobby as a new guest: the role panel, or with name, the role made and its data shown.
        protected void Guest(string name = null)
        {
            Run(2);
            Do("click Login/TapTapLoginPlane/ButtonLogin");
            UntilShows("CanvasFront/NicknamePlane/Macth/BtnOk", 15);
            if (name == null) return;
            Do("type CanvasFront/NicknamePlane/Macth/Nickname " + name, "click CanvasFront/NicknamePlane/Macth/BtnOk");
            UntilShows("CanvasFront/Name \"" + name + "\"");
            Until(() => PlayerManager.getInstance().RoleQuests != null && PlayerManager.getInstance().resSeasonRoleInfo != null, 10, "lobby data");
            Run(0.5f);
        }

        // Game seconds, stepped without sleeping.
        protected static void Run(float seconds, float dt = 1 / 30f)
        {
            for (float t = 0; t < seconds; t += dt) EngineHost.Step(dt);
        }
    }
}
