// Stand-in for the Unity engine's web requests (UnityWebRequest, DownloadHandler, WWW) over one HttpClient, written for this project.
using System;
using System.Collections.Generic;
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

        /// <summary>
        /// A request is given up after 60 seconds and reported as "Request timeout", while Unity's
        /// UnityWebRequest has no time limit by default.
        /// </summary>
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        /// <summary>GET, or POST of body with its content type.</summary>
        internal static Task<Result> Send(string url, byte[] body, string contentType)
        {
            url = EngineLoop.RewriteUrl(url);
            return System.Threading.Tasks.Task.Run(async () =>
            {
                var r = new Result();
                try
                {
                    var msg = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (body != null)
                    {
                        msg.Content = new ByteArrayContent(body);
                        msg.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    using (var resp = await s_Client.SendAsync(msg))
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
            System.Threading.Tasks.Task.WaitAll(list.Select(q => (Task)q.Task).ToArray(), (int)Math.Ceiling(frameSeconds * 1000));
            foreach (var q in list.ToArray())
            {
                if (!q.Task.IsCompleted) continue;
                list.Remove(q);
                EngineLoop.Safe(() => q.Complete(q.Task.Result));
            }
        }
    }

    public class DownloadHandler
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    /// <summary>
    /// It has no Dispose and does not implement IDisposable, unlike Unity's UnityWebRequest, so a
    /// using block around it will not compile; it also has no responseCode.
    /// </summary>
    public class UnityWebRequest : IRequest
    {
        readonly string m_Url, m_ContentType;
        readonly byte[] m_Body;
        Http.Result m_Result;
        Task<Http.Result> m_Task;
        UnityWebRequestAsyncOperation m_Op;

        UnityWebRequest(string url, byte[] body, string contentType) { m_Url = url; m_Body = body; m_ContentType = contentType; }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone { get; private set; }
        public bool isNetworkError { get { return m_Result != null && m_Result.NetworkError; } }
        public bool isHttpError { get { return m_Result != null && !m_Result.NetworkError && m_Result.Code >= 400; } }
        public string error { get { return m_Result?.Error; } }
        /// <summary>
        /// While the request is in flight this stays 0 and jumps to 1 when the frame loop hands the
        /// result back; Unity reports partial progress during the download.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : m_Task == null ? -1f : 0f; } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, null, null); }
        /// <summary>The string is sent as it is, with the given content type.</summary>
        public static UnityWebRequest Post(string uri, string postData, string contentType) { return new UnityWebRequest(uri, Encoding.UTF8.GetBytes(postData ?? ""), contentType); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Op != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_Op = new UnityWebRequestAsyncOperation();
            m_Task = Http.Send(m_Url, m_Body, m_ContentType);
            EngineLoop.s_Requests.Add(this);
            return m_Op;
        }

        Task<Http.Result> IRequest.Task { get { return m_Task; } }
        void IRequest.Complete(Http.Result r)
        {
            m_Result = r;
            downloadHandler.m_Data = r.Data;
            isDone = true;
            m_Op.m_Done = true;
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    /// <summary>Sent (GET) on construction.</summary>
    public class WWW : CustomYieldInstruction, IRequest
    {
        readonly Task<Http.Result> m_Task;
        Http.Result m_Result;

        public WWW(string url)
        {
            this.url = url;
            m_Task = Http.Send(url, null, null);
            EngineLoop.s_Requests.Add(this);
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return m_Result?.Error; } }
        public string text { get { return m_Result == null ? "" : Encoding.UTF8.GetString(m_Result.Data); } }

        Task<Http.Result> IRequest.Task { get { return m_Task; } }
        void IRequest.Complete(Http.Result r) { m_Result = r; isDone = true; }
    }
}
