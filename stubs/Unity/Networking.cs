// Stand-in for the Unity engine's web requests (UnityWebRequest, DownloadHandler, WWWForm, WWW) over one HttpClient, written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal interface IRequest
    {
        Task<Http.Result> Task { get; }
        void Complete(Http.Result r);
    }

    /// <summary>Real HTTP, asynchronous; results are handed back on the frame loop (EngineLoop.Frame).
    /// Every http(s) URL goes to $SERVER_URL (EngineLoop.RewriteUrl).</summary>
    internal static class Http
    {
        internal sealed class Result
        {
            public long Code;
            public byte[] Data = new byte[0];
            public string Error;
            public bool NetworkError;
        }

        static readonly HttpClient s_Client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        internal static Task<Result> Send(string method, string url, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            url = EngineLoop.RewriteUrl(url);
            return System.Threading.Tasks.Task.Run(async () =>
            {
                var r = new Result();
                try
                {
                    if (Uri.TryCreate(url, UriKind.Absolute, out var u) && u.IsFile)
                    {
                        if (File.Exists(u.LocalPath)) { r.Code = 200; r.Data = File.ReadAllBytes(u.LocalPath); }
                        else { r.NetworkError = true; r.Error = "Cannot open file " + u.LocalPath; }
                        return r;
                    }
                    var msg = new HttpRequestMessage(new HttpMethod(method), url);
                    string contentType = null;
                    foreach (var h in headers)
                        if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                        else msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    if (body != null)
                    {
                        msg.Content = new ByteArrayContent(body);
                        msg.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    }
                    using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60)))
                    using (var resp = await s_Client.SendAsync(msg, cts.Token))
                    {
                        r.Code = (long)resp.StatusCode;
                        r.Data = await resp.Content.ReadAsByteArrayAsync();
                        if (r.Code >= 400) r.Error = "HTTP/1.1 " + r.Code + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    r.NetworkError = true;
                    r.Error = e is TaskCanceledException || e is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host";
                }
                return r;
            });
        }

        // Waits at most one frame of wall-clock time for requests in flight, then hands back the finished ones in order.
        internal static void Apply(List<IRequest> list, float frameSeconds)
        {
            if (list.Count == 0) return;
            var tasks = list.Select(q => (Task)q.Task).ToArray();
            try { System.Threading.Tasks.Task.WaitAll(tasks, (int)Math.Ceiling(frameSeconds * 1000)); } catch (AggregateException) { }
            foreach (var q in list.ToArray())
            {
                if (!q.Task.IsCompleted) continue;
                list.Remove(q);
                var r = q.Task.IsCompletedSuccessfully ? q.Task.Result : new Result { NetworkError = true, Error = "Cannot connect to destination host" };
                EngineLoop.Safe(() => q.Complete(r));
            }
        }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }
        public bool isDone { get; internal set; }
        internal virtual void Receive(byte[] d) { m_Data = d; isDone = true; }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get; private set; }
        internal override void Receive(byte[] d)
        {
            base.Receive(d);
            texture = new Texture2D(2, 2);
            texture.LoadImage(d);
        }
        public static Texture2D GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerTexture)?.texture; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override float progress { get { return webRequest.downloadProgress; } }
    }

    public class UnityWebRequest : IDisposable, IRequest
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        Http.Result m_Result;
        Task<Http.Result> m_Task;
        UnityWebRequestAsyncOperation m_Op;
        internal byte[] m_Body;

        public UnityWebRequest() : this(null, "GET") { }
        public UnityWebRequest(string url) : this(url, "GET") { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get { return m_Result != null && m_Result.NetworkError; } }
        public bool isHttpError { get { return m_Result != null && !m_Result.NetworkError && m_Result.Code >= 400; } }
        public string error { get { return m_Result?.Error; } }
        public long responseCode { get { return m_Result == null ? 0 : m_Result.Code; } }
        public float downloadProgress { get { return isDone ? 1f : m_Task == null ? -1f : 0f; } }
        public ulong downloadedBytes { get { return (ulong)(m_Result?.Data.Length ?? 0); } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() }; }
        public static UnityWebRequest Post(string uri, WWWForm formData) { return Post(uri, formData.data, "application/x-www-form-urlencoded"); }
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var f = new WWWForm();
            foreach (var kv in formFields) f.AddField(kv.Key, kv.Value);
            return Post(uri, f);
        }
        /// <summary>The string is sent as it is, with the given content type.</summary>
        public static UnityWebRequest Post(string uri, string postData, string contentType) { return Post(uri, Encoding.UTF8.GetBytes(postData ?? ""), contentType); }
        static UnityWebRequest Post(string uri, byte[] body, string contentType)
        {
            var r = new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), m_Body = body };
            r.m_Headers["Content-Type"] = contentType;
            return r;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Op != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            m_Task = Http.Send(method, url, m_Body, m_Headers, timeout);
            EngineLoop.s_Requests.Add(this);
            return m_Op;
        }
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        Task<Http.Result> IRequest.Task { get { return m_Task; } }
        void IRequest.Complete(Http.Result r)
        {
            m_Result = r;
            downloadHandler?.Receive(r.Data);
            isDone = true;
            m_Op.Finish();
        }

        public void Dispose() { }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        /// <summary>URL-encoded form body (k=v&amp;...).</summary>
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)))); }
        }
    }

    /// <summary>Sent on construction; GET, or POST when a form is given.</summary>
    public class WWW : CustomYieldInstruction, IDisposable, IRequest
    {
        readonly Task<Http.Result> m_Task;
        Http.Result m_Result;
        Texture2D m_Texture;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            var headers = new Dictionary<string, string>();
            m_Task = Http.Send(postData == null ? "GET" : "POST", url, postData, headers, 0);
            EngineLoop.s_Requests.Add(this);
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return m_Result?.Error; } }
        public byte[] bytes { get { return m_Result?.Data ?? new byte[0]; } }
        public string text { get { return m_Result == null ? "" : Encoding.UTF8.GetString(m_Result.Data); } }
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null) { m_Texture = new Texture2D(2, 2); m_Texture.LoadImage(bytes); }
                return m_Texture;
            }
        }

        Task<Http.Result> IRequest.Task { get { return m_Task; } }
        void IRequest.Complete(Http.Result r) { m_Result = r; isDone = true; }
        public void Dispose() { }
    }
}
