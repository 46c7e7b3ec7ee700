/*
 * Gives rule tests a shared base that, on its first construction only, loads the game's binary
 * tables into their singleton readers and opens a loopback listener whose background thread
 * decodes what the game sends into a queue. Every construction then swaps in a new temporary data
 * folder, resets game state to it, and sets a fixed config, role and login result before emptying
 * the queue. Reflection helpers reach fields, properties and methods by name, while Step, Load,
 * Text and Notice drive frames and read the UI. Sent polls the queue so a test can check the
 * message an action produced.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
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
using com.obrerio.miner.pbm;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Tests.Rules
{
    // Each rule test starts from a fresh engine, fresh game statics, a private data folder and a socket to a local sink.
    public abstract class RulesBase
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly Assembly game = typeof(MainController).Assembly;
        static readonly ConcurrentQueue<object> sent = new ConcurrentQueue<object>();
        /// <summary>
        /// Static, so the one-time setup below runs once per process and is shared by every test
        /// instance.
        /// </summary>
        static bool ready;
        static ClientSocket socket;
        static string dir;

        protected RulesBase()
        {
            if (!ready)
            {
                ready = true;
                Player.Tables.Register();
                foreach (string f in new[] { "Weapon", "Award", "Bag", "Cup", "Lantern", "Quest", "QuestTarget", "RoleModel", "store", "Ranking", "AIConfig" })
                {
                    // Maps file names to type names where they differ: "Award" loads into AwardCfg
                    // and "store" into Store, while the rest keep the file name.
                    string n = f == "Award" ? "AwardCfg" : f == "store" ? "Store" : f;
                    object db = Type("DataBase." + n).GetMethod("getInstance").Invoke(null, null);
                    // Each table's s_reader gets a stream over the whole .bin from streaming
                    // assets, and only then is initData called on that same instance.
                    Set(db, "s_reader", new BinaryReader(new MemoryStream(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, f + ".bin")))));
                    Call(db, "initData");
                }
                // Port 0 lets the system pick a free port, which is read back from LocalEndpoint
                // when the client socket is created.
                TcpListener sink = new TcpListener(IPAddress.Loopback, 0);
                sink.Start();
                new Thread(() =>
                {
                    // Accepts a single connection, the one ClientSocket opens, and enqueues each
                    // decoded message until TryRead returns false.
                    NetworkStream s = sink.AcceptTcpClient().GetStream();
                    object m;
                    while (MessageCodec.TryRead(s, out m)) sent.Enqueue(m);
                }) { IsBackground = true }.Start();
                socket = new ClientSocket("127.0.0.1", ((IPEndPoint)sink.LocalEndpoint).Port);
                // Waits at most 500 × 10 ms, about 5 seconds, for the connection and carries on
                // either way.
                for (int i = 0; i < 500 && !socket.mySocket.Connected; i++) Thread.Sleep(10);
            }
            // Only the latest folder is remembered, so each test deletes the previous test's
            // folder before making its own.
            if (dir != null && Directory.Exists(dir)) Directory.Delete(dir, true);
            dir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
            GameState.Reset(dir);
            NetManager.clientSocket = socket;
            GameConfig.mapName = "com_1";
            GameConfig.renameNeedDiamond = 20;
            GameConfig.reviveNeedDiamond = 10;
            PlayerManager.getInstance().RoleInfo = new ResRoleInfoMessage { role_name = "Me", rankSid = 1 };
            PlayerManager.getInstance().LoginResult = new ResLoginResultMessage();
            // Drops messages left from earlier tests so Sent only sees what this test triggers.
            while (sent.TryDequeue(out _)) { }
        }

        protected static Type Type(string name) { return game.GetType(name); }

        static FieldInfo Field(object o, string name)
        {
            // Walks up BaseType because GetField does not return private fields declared on base
            // classes.
            for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return f;
            }
            return null;
        }

        // Private members, as the scripts offer no public entry; o is an instance or a Type for statics.
        protected static object Get(object o, string name)
        {
            FieldInfo f = Field(o, name);
            // Falls back to a property of that name when no field in the chain matches.
            return f != null ? f.GetValue(o is Type ? null : o) : (o as Type ?? o.GetType()).GetProperty(name, All).GetValue(o is Type ? null : o);
        }

        protected static void Set(object o, string name, object v)
        {
            FieldInfo f = Field(o, name);
            if (f != null) f.SetValue(o is Type ? null : o, v);
            else (o as Type ?? o.GetType()).GetProperty(name, All).SetValue(o is Type ? null : o, v);
        }

        protected static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            // Chooses the first method with a matching name and parameter count, so overloads with
            // the same count are not told apart by parameter types.
            MethodInfo m = t.GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            // Unwraps the reflection wrapper so a test sees the game's own exception type.
            try { return m.Invoke(o is Type ? null : o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>
        /// With the default dt, Step(3) advances three frames, which is 0.1 seconds of game time.
        /// </summary>
        protected static void Step(int frames = 1, float dt = 1 / 30f)
        {
            for (int i = 0; i < frames; i++) EngineHost.Step(dt);
        }

        protected static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            // LoadScene completes on the next frame, so two steps let the new scene load and run a
            // frame.
            Step(2);
        }

        protected static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

        // The last notice shown under the canvas (Tool.noticeStandard).
        protected static string Notice()
        {
            Transform c = GameObject.Find(PopupManager.CANVAS_NAME).transform;
            // Scans from the last child back so the newest notice wins, returning null when none
            // is open.
            for (int i = c.childCount - 1; i >= 0; i--)
                if (c.GetChild(i).name.StartsWith("Notice")) return c.GetChild(i).GetComponentInChildren<Text>().text;
            return null;
        }

        // Waits for the next message of type T that the game sent to the server.
        protected static T Sent<T>() where T : class
        {
            // Polls for up to 300 × 10 ms, about 3 seconds; dequeued messages of other types are
            // dropped, and null means nothing matched in time.
            for (int i = 0; i < 300; i++)
            {
                object m;
                while (sent.TryDequeue(out m)) if (m is T t) return t;
                Thread.Sleep(10);
            }
            return null;
        }
    }
}
