// Stand-in for Unity's Debug, Time, Application, Resources, JsonUtility, WWW, SceneManager and the plain asset types.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[Log] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static double now;
        internal static int frameCount;
        internal const float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                // Unity builds this path from the company and product names. Here it comes from
                // UNITY_PERSISTENT_DATA_PATH or a fixed folder under local application data, and
                // the folder is created on each read.
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Miner");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string streamingAssetsPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH");
                if (!string.IsNullOrEmpty(p)) return p;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        string s = Path.Combine(d.FullName, "src", "Assets", "StreamingAssets");
                        if (Directory.Exists(s)) return s;
                    }
                return Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");
            }
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // A blank prefab named after the path's last part, filled from EngineHost.Prefabs; kept out of the scene.
        public static Object Load(string path)
        {
            Object o;
            if (cache.TryGetValue(path, out o)) return o;
            GameObject g = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
            cache[path] = g;
            Action<GameObject> fill;
            // A path with no registered fill still returns the blank object and caches it, whereas
            // Unity's Resources.Load returns null.
            if (EngineHost.Prefabs.TryGetValue(path, out fill))
            {
                EngineHost.prefabDepth++;
                try { fill(g); }
                finally { EngineHost.prefabDepth--; }
            }
            return g;
        }
    }

    // Public fields only, as Unity's serializer; a value of the wrong JSON kind leaves the field as it was.
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return (T)Read(JToken.Parse(json), typeof(T), null); }

        static object Read(JToken tok, Type type, object old)
        {
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum)
            {
                if (!(tok is JValue) || tok.Type == JTokenType.Null) return old;
                try { return tok.ToObject(type); }
                catch (Exception) { return old; }
            }
            if (type.IsArray || typeof(System.Collections.IList).IsAssignableFrom(type))
            {
                if (!(tok is JArray arr)) return old;
                Type e = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                foreach (JToken x in arr) list.Add(Read(x, e, e.IsValueType ? Activator.CreateInstance(e) : null));
                if (!type.IsArray) return list;
                Array a = Array.CreateInstance(e, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            if (!(tok is JObject obj)) return old;
            object o = Activator.CreateInstance(type, true);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                JToken v;
                if (obj.TryGetValue(f.Name, out v)) f.SetValue(o, Read(v, f.FieldType, f.GetValue(o)));
            }
            return o;
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        byte[] data;
        string err;
        volatile bool done;

        public WWW(string url) { Task.Run(() => Fetch(url, null)); }
        public WWW(string url, WWWForm form) { Task.Run(() => Fetch(url, form.data)); }

        public bool isDone { get { return done; } }
        /// <summary>
        /// Unity reports fractional download progress; here it stays 0 until the fetch is done,
        /// then becomes 1.
        /// </summary>
        public float progress { get { return done ? 1 : 0; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data ?? new byte[0] : new byte[0]; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        /// <summary>
        /// Unity's Dispose aborts a running download; here it does nothing, and the fetch carries
        /// on.
        /// </summary>
        public void Dispose() { }

        async Task Fetch(string url, byte[] post)
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    UriBuilder u = new UriBuilder(url);
                    string[] hp = EngineHost.MapAddress(u.Host + ":" + u.Port).Split(':');
                    u.Host = hp[0];
                    u.Port = int.Parse(hp[1]);
                    HttpContent body = null;
                    if (post != null)
                    {
                        body = new ByteArrayContent(post);
                        body.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage r = post != null ? await http.PostAsync(u.Uri, body) : await http.GetAsync(u.Uri))
                    {
                        data = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                else
                {
                    string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else err = "Couldn't open file " + path;
                }
            }
            catch (Exception e) { err = e.Message; }
            done = true;
        }
    }

    public class WWWForm
    {
        readonly StringBuilder sb = new StringBuilder();
        public void AddField(string fieldName, string value)
        {
            if (sb.Length > 0) sb.Append('&');
            sb.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }
        public byte[] data { get { return Encoding.UTF8.GetBytes(sb.ToString()); } }
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Unity returns null for an unknown shader name; this stub always returns a new Shader
        /// with that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(Shader shader) { name = shader != null ? shader.name : ""; }
        internal Material() { }
        public Vector2 mainTextureOffset { get; set; }
        public void SetColor(string name, Color color) { colors[name] = color; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material { name = "Default-Material" } };
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; } }
        /// <summary>
        /// Unity's materials getter returns per-renderer copies; this stub returns the stored array
        /// itself, so edits reach the shared materials.
        /// </summary>
        public Material[] materials { get { return mats; } set { mats = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load happens at the start of the next frame (EngineHost.Step).
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.pendingScene = sceneName;
            return EngineHost.pendingOp = new AsyncOperation();
        }
    }
}
