// Stand-in for the Unity engine's platform services (Time, Debug, Application, Screen, Input, PlayerPrefs, AndroidJavaObject), written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Frame time, not the wall clock: each EngineLoop.Frame adds 1/Application.targetFrameRate (30 fps when unset).</summary>
    public static class Time
    {
        static double s_Time;
        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Advance()
        {
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            deltaTime = 1f / fps;
            s_Time += 1.0 / fps;
            frameCount++;
        }
        internal static void Reset() { s_Time = 0; deltaTime = 0; frameCount = 0; }
    }

    /// <summary>Writes to standard error, so standard output stays the player's screen.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// These values never change: the platform is always Android, the version "1.0.0" and the
        /// network always reachable, whereas Unity reports the real device.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static string version { get { return "1.0.0"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>$APP_DATA (default ./appdata), created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("APP_DATA");
                p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "appdata" : p);
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>
        /// Only logs the URL and opens nothing, unlike Unity, which hands it to the system browser
        /// or app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        /// <summary>Set by Quit: the player ends its run after the command that quit.</summary>
        public static bool quitting { get; private set; }
        /// <summary>
        /// Control returns to the caller and the program goes on running; Unity's Application.Quit
        /// shuts the player down.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); quitting = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is a fixed portrait 1080 by 1920, whereas Unity gives the real display
        /// size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in Android phone"; } }
    }

    public class Compass
    {
        public bool enabled { get; set; }
        /// <summary>A settable stand-in heading in degrees (default 0).</summary>
        public float magneticHeading { get; set; }
    }

    public static class Input
    {
        public static Compass compass { get; } = new Compass();
    }

    /// <summary>Kept as the JSON file PlayerPrefs.json in Application.persistentDataPath, written on every Set.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }
        static Store s_Store;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Store S
        {
            get
            {
                if (s_Store != null) return s_Store;
                try { if (File.Exists(FilePath)) s_Store = Read(System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(FilePath)).AsObject()); }
                catch (Exception e) { Debug.LogError("PlayerPrefs.json unreadable: " + e.Message); }
                return s_Store ?? (s_Store = new Store());
            }
        }
        /// <summary>The file as saved, or a plain object of key -> value (whole numbers Int, other numbers Float).</summary>
        static Store Read(System.Text.Json.Nodes.JsonObject o)
        {
            if (o.ContainsKey("Int")) return o.Deserialize<Store>();
            var st = new Store();
            foreach (var p in o)
                if (p.Value.GetValueKind() == JsonValueKind.String) st.String[p.Key] = (string)p.Value;
                else if (p.Value.AsValue().TryGetValue(out int i)) st.Int[p.Key] = i;
                else st.Float[p.Key] = (float)p.Value;
            return st;
        }
        internal static void ClearCache() { s_Store = null; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return S.String.TryGetValue(key, out var v) ? v : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return S.Int.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key) { return S.Float.TryGetValue(key, out var v) ? v : 0f; }
        public static void SetString(string key, string value) { Remove(key); S.String[key] = value ?? ""; Save(); }
        public static void SetInt(string key, int value) { Remove(key); S.Int[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); S.Float[key] = value; Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true })); }
        static void Remove(string key) { S.String.Remove(key); S.Int.Remove(key); S.Float.Remove(key); }
    }

    /// <summary>Plain stand-ins for the Java classes the app calls: clipboard in memory; camera and album
    /// hand back $PHOTO_FILE through PlayerPrefs "PhotoUrl" (as the app's Android side did); WeChat and
    /// Alipay pay never report paid; QQ login grants the account that QQ_USER ("openid,name,headurl,gender") names
    /// through PlayerPrefs "QQ_Info" (as the app's Android side did), unset it refuses. Unknown calls do nothing.</summary>
    public class AndroidJavaObject
    {
        internal static string s_Clipboard = "";
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        public void Call(string methodName, params object[] args) { Run(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Run(methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Run(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Run(methodName, args)); }
        /// <summary>
        /// Whatever T is, this builds an AndroidJavaObject named class.field and casts it, so a T
        /// other than AndroidJavaObject (such as int) throws InvalidCastException; Unity reads the
        /// Java static field's value.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName); }

        static T As<T>(object v) { return v is T t ? t : default(T); }

        object Run(string method, object[] args)
        {
            switch (method)
            {
                case "copyTextToClipboard":
                    // The last argument is taken as the text, so copyTextToClipboard("a", "b")
                    // stores "b"; with no arguments, or a last argument that is not a string, the
                    // clipboard becomes empty.
                    s_Clipboard = args.Length > 0 ? args[args.Length - 1] as string ?? "" : "";
                    return null;
                case "getTextFromClipboard":
                    return s_Clipboard;
                case "getMAC":
                    // Every call gives back this same fixed address.
                    return "02:00:00:00:00:00";
                case "StartCameraActivity":
                case "StartAlbumActivity":
                    string photo = Environment.GetEnvironmentVariable("PHOTO_FILE");
                    if (!string.IsNullOrEmpty(photo) && File.Exists(photo)) PlayerPrefs.SetString("PhotoUrl", Path.GetFullPath(photo));
                    else Debug.Log(m_ClassName + "." + method + ": no picture (PHOTO_FILE unset or missing)");
                    return null;
                case "WeiXinPay":
                case "AliPay":
                    Debug.Log(m_ClassName + "." + method + ": payment is not available in the stand-in; nothing was paid");
                    return null;
                case "StartQQloginActivity":
                    string qq = Environment.GetEnvironmentVariable("QQ_USER");
                    if (!string.IsNullOrEmpty(qq)) PlayerPrefs.SetString("QQ_Info", qq);
                    else Debug.Log(m_ClassName + "." + method + ": QQ login refused by the stand-in");
                    return null;
                default:
                    Debug.Log("AndroidJavaObject stand-in: " + m_ClassName + "." + method + " does nothing");
                    return null;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
