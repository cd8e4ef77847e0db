/*
 * Talks to the chat service over one TCP connection that carries UTF-8 JSON, one line per message.
 * Connect opens the socket within three seconds and starts a background thread that queues each
 * received line. OnOperationRequest writes one request line and briefly waits for a reply to reach
 * the queue. Dispatch is hooked to BDLauncher.OnUpdate, decodes the queued lines on the frame loop
 * and routes them by SubCode. The class also shows a shared offline notice and keeps two static
 * key-value stores.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BDFramework;
using BDFramework.ResourceMgr;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 聊天服务连接：TCP，一行一个 JSON。
/// 发送 {"OpCode":1,"SubCode":2,"Parameters":{"0":..}}，回包为 OperationResponse；
/// 主机取 SERVER_URL 的主机，端口取 CHAT_PORT（未设时为 SERVER_URL 的端口 + 1）。
/// 回包在后台线程排队，在帧循环（BDLauncher.OnUpdate）里分发
/// </summary>
public class ConnecteManager
{
    public static ConnecteManager instance = new ConnecteManager();

    /// <summary>
    /// The shared "NetData" service, so any code that registers "GetMessage" plus a plate value
    /// there receives those replies.
    /// </summary>
    static DataListenerService listener = DataListenerServer.Create("NetData");

    TcpClient client;
    StreamWriter writer;
    /// <summary>
    /// A concurrent queue because the reader thread adds lines while the frame loop removes them.
    /// </summary>
    readonly ConcurrentQueue<string> received = new ConcurrentQueue<string>();

    /// <summary>
    /// 聊天室列表的回包（GetChatRoomList / ChatRoomOnLine）交给它
    /// </summary>
    public Action<OperationResponse> MsgCallBack;

    public bool connected
    {
        // TcpClient.Connected reflects the last socket operation, so it can stay true for a while
        // after the server has gone.
        get { return client != null && client.Connected; }
    }

    public bool Connect()
    {
        // Any previous connection is closed first, which also ends its reader thread when that
        // thread's pending read fails.
        Dispose(true);
        try
        {
            var server = new Uri(Environment.GetEnvironmentVariable("SERVER_URL") ?? "http://127.0.0.1:5080/");
            var port = Environment.GetEnvironmentVariable("CHAT_PORT");
            var tcp = new TcpClient();
            // Wait returns false after three seconds without a connection. A refused connection
            // instead throws from Wait and is logged in the catch.
            if (!tcp.ConnectAsync(server.Host, string.IsNullOrEmpty(port) ? server.Port + 1 : int.Parse(port)).Wait(3000))
            {
                tcp.Close();
                return false;
            }
            client = tcp;
            // No byte order mark, so the first line is plain JSON. AutoFlush sends each line as
            // soon as it is written, ending in "\n".
            writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            var reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
            // Runs until the server closes the stream, when ReadLine returns null, or until a read
            // throws after Dispose. Then it closes its own socket. It is a background thread, so
            // it never keeps the process alive.
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        received.Enqueue(line);
                    }
                }
                catch (Exception)
                {
                }
                tcp.Close();
            }) { IsBackground = true }.Start();
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("聊天服务连接失败 " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// 发送聊天请求（未连接时先上线）
    /// </summary>
    public void OnOperationRequest(int opCode, int subCode, Dictionary<int, object> parameters)
    {
        // When offline, the request goes out only if NetMessageProcessing.instance.OnlineSocket
        // succeeds; otherwise it is dropped without notice.
        if (!connected && !NetMessageProcessing.instance.OnlineSocket())
        {
            return;
        }
        // 启动时 OnUpdate 会被清空，每次发送都重新挂上分发
        BDLauncher.OnUpdate -= Dispatch;
        BDLauncher.OnUpdate += Dispatch;
        // JSON object keys must be strings, so parameter key 0 is sent as "0".
        var data = new Dictionary<string, object>();
        foreach (var item in parameters)
        {
            data[item.Key.ToString()] = item.Value;
        }
        try
        {
            // The queue length is taken before writing, so any line that arrives afterwards counts
            // as the reply.
            int count = received.Count;
            writer.WriteLine(JsonMapper.ToJson(new Dictionary<string, object> { { "OpCode", opCode }, { "SubCode", subCode }, { "Parameters", data } }));
            // 除已读外服务器都回一行：等它进队列（至多 2 秒），下一帧即可分发
            var end = DateTime.Now.AddSeconds(2);
            // This loop blocks the calling thread, checking every millisecond for up to two
            // seconds. SetReadyMessage requests get no reply, so they return at once.
            while (subCode != (int)ChatRoomEnum.SetReadyMessage && received.Count <= count && DateTime.Now < end)
            {
                Thread.Sleep(1);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("聊天消息发送失败 " + e.Message);
            // Any send error drops the connection, and the next request brings it back through
            // OnlineSocket.
            Dispose(true);
        }
    }

    /// <summary>
    /// 分发回包：新消息交给聊天页，消息记录按板块触发 "GetMessage{板块值}"，聊天室列表交给 MsgCallBack
    /// </summary>
    void Dispatch()
    {
        string line;
        // Drains every queued line each frame.
        while (received.TryDequeue(out line))
        {
            // A line that does not parse as OperationResponse throws out of this loop, and the
            // remaining lines wait for the next frame.
            var response = JsonMapper.ToObject<OperationResponse>(line);
            if (response.SubCode == (int)ChatRoomEnum.SendMessage)
            {
                NetMessageProcessing.instance.ReceiveMessage(response);
            }
            else if (response.SubCode == (int)ChatRoomEnum.GetMessage)
            {
                // Plate must name a PlateEnumCode member, or Enum.Parse throws. Its numeric value
                // builds the event name, so a member with value 3 fires "GetMessage3".
                listener.TriggerEvent("GetMessage" + (int)(PlateEnumCode)Enum.Parse(typeof(PlateEnumCode), response.Plate), response);
            }
            else if (MsgCallBack != null)
            {
                // Replies with any other SubCode are dropped while MsgCallBack is null.
                MsgCallBack(response);
            }
        }
    }

    public void Dispose(bool disposing)
    {
        if (client != null)
        {
            // Closing the client also ends the reader thread, whose pending read then fails.
            client.Close();
            client = null;
            writer = null;
        }
    }

    #region 等待提示
    public static GameObject OffLineNotice;

    public static void ShowNotice(string text)
    {
        // Created once under UIRoot/Top and reused afterwards; later calls only change the text
        // and show the notice again.
        if (OffLineNotice == null)
        {
            OffLineNotice = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "OffLineNotice"));
            OffLineNotice.transform.SetParent(GameObject.Find("UIRoot/Top").transform, false);
        }
        OffLineNotice.transform.Find("Text").GetComponent<Text>().text = text;
        OffLineNotice.SetActive(true);
    }
    #endregion

    #region 数据存储
    static Dictionary<string, object> DataManagerGame = new Dictionary<string, object>();
    static Dictionary<string, object> DataManagerUser = new Dictionary<string, object>();

    public static void AddDataManagerGame(string key, object value)
    {
        DataManagerGame[key] = value;
    }
    public static T GetDataManagerGame<T>(string key)
    {
        object value;
        // A missing key gives default(T). A stored value of another type throws on the cast, for
        // example an int read back as long.
        return DataManagerGame.TryGetValue(key, out value) ? (T)value : default(T);
    }
    public static void AddDataManagerUser(string key, object value)
    {
        DataManagerUser[key] = value;
    }
    public static T GetDataManagerUser<T>(string key)
    {
        object value;
        return DataManagerUser.TryGetValue(key, out value) ? (T)value : default(T);
    }
    #endregion
}
