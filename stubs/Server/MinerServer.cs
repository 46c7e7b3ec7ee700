// Stand-in for the game's servers on 127.0.0.1: account service (TSDK), certify (center), game log, notice URL and the game server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Server
{
    public partial class MinerServer
    {
        public const uint START_GOLD = 1000;
        public const uint START_DIAMOND = 100;
        public const uint SEASON_ID = 1;
        public const uint SEASON_JOIN_DIAMOND = 20;

        public int AccountPort = 8080, CenterPort = 8081, LogPort = 9527, GamePort = 9000;
        public string DataDir = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public DateTime SeasonBegin = DateTime.UtcNow, SeasonEnd = DateTime.UtcNow.AddDays(30);
        public double DaySeconds = 86400;
        /// <summary>Where accounts, roles and id counters are kept between starts; null keeps them in memory only.</summary>
        public string StateFile;
        public readonly List<string> Logs = new List<string>();

        private class Account { public int Id; public string Name, Md5, Token; }
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly object gate = new object();
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private volatile bool running;

        /// <summary>Settings from "KEY=VALUE" arguments, else environment variables, else the defaults.</summary>
        public static MinerServer FromSettings(string[] args)
        {
            Dictionary<string, string> set = new Dictionary<string, string>();
            foreach (System.Collections.DictionaryEntry e in Environment.GetEnvironmentVariables()) set[(string)e.Key] = (string)e.Value;
            foreach (string a in args) if (a.Contains('=')) set[a.Substring(0, a.IndexOf('='))] = a.Substring(a.IndexOf('=') + 1);
            MinerServer s = new MinerServer();
            string v;
            if (set.TryGetValue("MINER_ACCOUNT_PORT", out v)) s.AccountPort = int.Parse(v);
            if (set.TryGetValue("MINER_CENTER_PORT", out v)) s.CenterPort = int.Parse(v);
            if (set.TryGetValue("MINER_LOG_PORT", out v)) s.LogPort = int.Parse(v);
            if (set.TryGetValue("MINER_GAME_PORT", out v)) s.GamePort = int.Parse(v);
            if (set.TryGetValue("MINER_DATA_DIR", out v)) s.DataDir = v;
            if (set.TryGetValue("MINER_SEASON_END", out v)) s.SeasonEnd = DateTime.Parse(v, null, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
            if (set.TryGetValue("MINER_STATE_FILE", out v) && v.Length > 0) s.StateFile = v;
            if (set.TryGetValue("MINER_DAY_SECONDS", out v)) s.DaySeconds = double.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
            return s;
        }

        /// <summary>Loads the tables, binds every port on 127.0.0.1 (port 0 picks a free one and is replaced by the bound port).</summary>
        public void Start()
        {
            LoadTables();
            Restore();
            running = true;
            AccountPort = Listen(AccountPort, ServeHttp);
            CenterPort = Listen(CenterPort, ServeHttp);
            LogPort = Listen(LogPort, ServeHttp);
            GamePort = Listen(GamePort, ServeGame);
        }

        public void Stop()
        {
            running = false;
            lock (listeners)
            {
                foreach (TcpListener l in listeners) l.Stop();
                foreach (TcpClient c in clients) c.Close();
                listeners.Clear();
                clients.Clear();
            }
        }

        private int Listen(int port, Action<TcpClient> serve)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            lock (listeners) listeners.Add(l);
            new Thread(() =>
            {
                while (running)
                {
                    TcpClient c;
                    try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
                    lock (listeners) clients.Add(c);
                    new Thread(() =>
                    {
                        try { serve(c); } catch (Exception) { }
                        c.Close();
                        lock (listeners) clients.Remove(c);
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        private void ServeHttp(TcpClient c)
        {
            NetworkStream s = c.GetStream();
            List<byte> head = new List<byte>();
            while (head.Count < 4 || head[head.Count - 1] != '\n' || head[head.Count - 3] != '\n')
            {
                int b = s.ReadByte();
                if (b < 0) return;
                head.Add((byte)b);
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
            string[] first = lines[0].Split(' ');
            int length = 0;
            foreach (string line in lines)
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
            byte[] body = new byte[length];
            for (int n = 0; n < length;) n += Math.Max(1, s.Read(body, n, length - n));
            string path = first[1], query = string.Empty;
            if (path.Contains('?')) { query = path.Substring(path.IndexOf('?') + 1); path = path.Substring(0, path.IndexOf('?')); }
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string part in (query + "&" + Encoding.UTF8.GetString(body)).Split('&'))
            {
                string[] kv = part.Split('=', 2);
                if (kv[0].Length > 0) form[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : string.Empty;
            }
            string json;
            lock (gate)
            {
                json = JsonSerializer.Serialize(Answer(path, form));
                Save();
            }
            byte[] outBytes = Encoding.UTF8.GetBytes(json);
            byte[] outHead = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + outBytes.Length + "\r\nConnection: close\r\n\r\n");
            s.Write(outHead, 0, outHead.Length);
            s.Write(outBytes, 0, outBytes.Length);
        }

        private class State
        {
            public Dictionary<string, Account> Accounts; public Dictionary<ulong, Role> Roles;
            public uint NextPropUid; public ulong NextRoleUid, NextQuestUid; public long Joins;
        }
        private static readonly JsonSerializerOptions STATE_JSON = new JsonSerializerOptions { IncludeFields = true, ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve };

        /// <summary>Reads the accounts, roles and counters that an earlier start wrote to StateFile.</summary>
        private void Restore()
        {
            if (StateFile == null || !File.Exists(StateFile)) return;
            State st = JsonSerializer.Deserialize<State>(File.ReadAllText(StateFile), STATE_JSON);
            foreach (KeyValuePair<string, Account> a in st.Accounts) accounts[a.Key] = a.Value;
            foreach (KeyValuePair<ulong, Role> r in st.Roles) roles[r.Key] = r.Value;
            nextPropUid = st.NextPropUid; nextRoleUid = st.NextRoleUid; nextQuestUid = st.NextQuestUid; joins = st.Joins;
        }

        /// <summary>Writes the accounts, roles and counters to StateFile (under gate), whole, through a temporary file.</summary>
        private void Save()
        {
            if (StateFile == null) return;
            State st = new State { Accounts = accounts, Roles = roles, NextPropUid = nextPropUid, NextRoleUid = nextRoleUid, NextQuestUid = nextQuestUid, Joins = joins };
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StateFile)));
            string temp = StateFile + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(st, STATE_JSON));
            File.Move(temp, StateFile, true);
        }

        private static string Md5(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }

        private object Answer(string path, Dictionary<string, string> form)
        {
            string name, psw;
            form.TryGetValue("username", out name);
            form.TryGetValue("psw", out psw);
            Account a;
            if (path.EndsWith("/account/guest"))
            {
                a = new Account { Id = 10001 + accounts.Count, Name = "guest" + (10001 + accounts.Count), Token = string.Empty };
                string plain = Guid.NewGuid().ToString("N").Substring(0, 8);
                a.Md5 = Md5(plain);
                accounts[a.Name] = a;
                return new { state = 1, des = "ok", data = new { guestName = a.Name, psw = plain } };
            }
            if (path.EndsWith("/account/register"))
            {
                if (name == null || psw == null || name.Length < 6 || name.Length > 16 || psw.Length < 6 || psw.Length > 16) return new { state = 8, des = "name or password not 6-16 characters" };
                if (accounts.ContainsKey(name)) return new { state = 9, des = "user exists" };
                accounts[name] = new Account { Id = 10001 + accounts.Count, Name = name, Md5 = Md5(psw), Token = string.Empty };
                return new { state = 1, des = "ok" };
            }
            if (path.EndsWith("/account/login"))
            {
                if (name == null || psw == null || !accounts.TryGetValue(name, out a) || !string.Equals(a.Md5, psw, StringComparison.OrdinalIgnoreCase)) return new { state = 5, des = "wrong user or password" };
                a.Token = Guid.NewGuid().ToString("N");
                return new { state = 1, des = "ok", data = new { userID = a.Id, username = a.Name, token = a.Token } };
            }
            if (path.EndsWith("/user/certify"))
            {
                string id, token;
                form.TryGetValue("userId", out id);
                form.TryGetValue("token", out token);
                foreach (Account x in accounts.Values)
                    if (x.Id.ToString() == id && x.Token.Length > 0 && x.Token == token)
                        return new { code = 0, dec = "ok", data = new { accountId = (ulong)x.Id, token = x.Token, logicServer = new { host = "127.0.0.1", port = GamePort } } };
                return new { code = 1, dec = "certify failed" };
            }
            if (path.StartsWith("/gamelog/"))
            {
                Logs.Add(path + "?" + string.Join("&", new List<string>(form.Keys).ConvertAll(k => k + "=" + form[k])));
                Console.WriteLine("log " + Logs[Logs.Count - 1]);
                return new { code = 0, dec = "ok" };
            }
            if (path.EndsWith("/notice"))
                return new { code = 0, dec = "ok", data = new { id = 1, updateTime = SeasonBegin.ToString("yyyy-MM-dd"), title = "公告", content = "欢迎来到矿场!第" + SEASON_ID + "赛季进行中,结束时间 " + SeasonEnd.ToString("yyyy-MM-dd HH:mm") + " (UTC)。", uri = string.Empty } };
            return new { code = 404, dec = "unknown path " + path };
        }
    }
}
