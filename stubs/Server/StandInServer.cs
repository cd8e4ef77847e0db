// Stand-in for the company's web API, data host and chat server, written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>
/// HTTP on 127.0.0.1: POST /name answers DIR/api/name.json (or the most specific
/// DIR/api/name/k=v,k2=v2.json whose pairs all match the form), {Name} in a reply filled with the value sent; the calendar,
/// the charts and the dream search are worked out (WanNianLi, PaiPan, JieMeng); anything else with no reply stored: 404.
/// GET answers the file under DIR (a head picture sent, the calendar's year files worked out). Purchase checks, payments and spending 元宝 never succeed whatever DIR holds.
/// Chat on 127.0.0.1:chatPort: one JSON object per line, see HandleChat.
/// </summary>
public partial class StandInServer
{
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly string[] PayNames = { "BuyYuanBao", "BuyVip", "RechargeMoney", "tg/SpreadGradeRenew", "qm/BuyQiMing", "ds/BuyInteract", "ds/BuyImmediatePay", "ds/PayOrders", "ds/Reward", "qft/BuyLamp" };

    HttpListener http;
    TcpListener chat;
    string data;
    readonly HashSet<string> paid = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    readonly List<Client> clients = new List<Client>();
    Dictionary<string, JsonObject> rooms;

    public int Port { get; private set; }
    public int ChatPort { get; private set; }
    /// <summary>Where each request is printed (stdout by default, cut at 300 characters).</summary>
    public Action<string> Log = s => Console.WriteLine(s.Length > 300 ? s.Substring(0, 300) + "..." : s);

    /// <summary>chatPort 0 means port + 1.</summary>
    public void Start(int port, string dataDir, int chatPort = 0)
    {
        Port = port;
        ChatPort = chatPort == 0 ? port + 1 : chatPort;
        data = Path.GetFullPath(dataDir);
        http = new HttpListener();
        http.Prefixes.Add($"http://127.0.0.1:{port}/");
        http.Start();
        chat = new TcpListener(IPAddress.Loopback, ChatPort);
        chat.Start();
        Task.Run(async () =>
        {
            while (http.IsListening)
            {
                var context = await http.GetContextAsync();
                _ = Task.Run(() => HandleHttp(context));
            }
        });
        Task.Run(async () =>
        {
            while (true)
            {
                var tcp = await chat.AcceptTcpClientAsync();
                _ = Task.Run(() => HandleChat(tcp));
            }
        });
    }

    public void Stop()
    {
        http?.Close();
        chat?.Stop();
        lock (clients)
        {
            clients.ForEach(c => c.Tcp.Close());
        }
    }

    /// <summary>For tests only: lets the purchase check or buy of this API name succeed.</summary>
    public void MarkPaid(string apiName)
    {
        lock (paid)
        {
            paid.Add(apiName);
        }
    }

    /// <summary>A free loopback port.</summary>
    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    void HandleHttp(HttpListenerContext context)
    {
        var request = context.Request;
        var response = context.Response;
        string name = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
        byte[] body = null;
        string type = "application/json; charset=utf-8";
        try
        {
            if (request.HttpMethod == "POST")
            {
                string form = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                Log($"POST {name} {form}");
                var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var pair in form.Split('&'))
                {
                    int i = pair.IndexOf('=');
                    if (i > 0)
                    {
                        values[pair.Substring(0, i)] = WebUtility.UrlDecode(pair.Substring(i + 1));
                    }
                }
                string reply = Answer(name, values, request.Url.Authority) ?? WanNianLi.Answer(name, values) ?? JieMeng(name, values);
                body = reply == null ? null : Encoding.UTF8.GetBytes(reply);
            }
            else if (name == "pay")
            {
                Log($"GET {name}");
                type = "text/html; charset=utf-8";
                body = Encoding.UTF8.GetBytes("<html><body>支付未完成（测试服务器不收款）<a href=\"uniwebview://Cancel\">取消</a></body></html>");
            }
            else
            {
                Log($"GET {name}");
                string file = Inside(name);
                if (file != null && File.Exists(file))
                {
                    body = File.ReadAllBytes(file);
                    type = "application/octet-stream";
                }
                body ??= Picture(name) ?? WanNianLi.Wnl(name);
            }
            response.StatusCode = body == null ? 404 : 200;
            response.ContentType = type;
            if (body != null)
            {
                response.OutputStream.Write(body, 0, body.Length);
            }
        }
        catch (Exception e)
        {
            Log("ERROR " + e.Message);
            response.StatusCode = 500;
        }
        response.Close();
    }

    /// <summary>Full path of a relative path under DIR, or null when it leaves DIR.</summary>
    string Inside(string relative)
    {
        string full = Path.GetFullPath(Path.Combine(data, relative));
        return full.StartsWith(data + Path.DirectorySeparatorChar, StringComparison.Ordinal) ? full : null;
    }

    string Answer(string name, Dictionary<string, string> values, string authority)
    {
        bool isPaid;
        lock (paid)
        {
            isPaid = paid.Contains(name);
        }
        bool check = Has(name, "IsBuy") || Same(name, "jc/GetHaoMaCeSuanData") || Same(name, "qm/GetQiMing");
        bool pay = PayNames.Any(n => Same(name, n));
        // Paying from the balance (BuyYuanBao, BuyVip and qft/BuyLamp Equipment=0, ds/BuyImmediatePay DeviceType=3, ds/BuyInteract PayWay=1) is a buy, not a pay page.
        bool buy = Has(name, "GouMai") || Has(name, "UserBuy") || Same(name, "xs/AddTieZiWenTi") || new[] { "BuyYuanBao", "BuyVip", "qft/BuyLamp" }.Any(n => Same(name, n)) && values.GetValueOrDefault("Equipment") == "0"
            || Same(name, "ds/BuyImmediatePay") && values.GetValueOrDefault("DeviceType") == "3" || Same(name, "ds/BuyInteract") && values.GetValueOrDefault("PayWay") == "1";
        pay &= !buy;
        bool spend = Same(name, "qft/ExchangeShop") || Same(name, "qft/UpTribute") && values.TryGetValue("IsExChange", out var exchange) && Same(exchange, "True");
        if (!isPaid && check)
        {
            return WanNianLi.Result(1, "该功能需要购买后使用", "该功能需要购买后使用");
        }
        if (!isPaid && pay)
        {
            var bean = new JsonObject { ["paytype"] = "web", ["url"] = $"http://{authority}/pay", ["paymsg"] = "" };
            // A question asked (ds/BuyInteract) is kept as an unpaid order while its pay page is open.
            var payPage = JsonNode.Parse(WanNianLi.Result(-1, bean.ToJsonString(Json), "请在支付页完成支付")).AsObject();
            Keep(name, values, payPage, authority);
            return payPage.ToJsonString(Json);
        }
        if (!isPaid && buy)
        {
            return WanNianLi.Result(2, "", "余额不足，购买未完成");
        }
        if (!isPaid && spend)
        {
            return WanNianLi.Result(3, "", "元宝不足");
        }
        string file = Stored(name, values), computed = PaiPan.Answer(name, values, data, file);
        if (file == null && computed == null && isPaid && (check || pay || buy || spend))
        {
            var bought = JsonNode.Parse(WanNianLi.Result(0, "0", "购买成功")).AsObject();
            Keep(name, values, bought, authority);
            return bought.ToJsonString(Json);
        }
        if (file == null && computed == null)
        {
            return null;
        }
        var reply = computed == null ? Load(file, values) : JsonNode.Parse(computed).AsObject();
        Keep(name, values, reply, authority);
        return reply.ToJsonString(Json);
    }

    /// <summary>A stored reply, its ReturnData as a string with the values sent filled in.</summary>
    static JsonObject Load(string file, Dictionary<string, string> values)
    {
        var reply = JsonNode.Parse(File.ReadAllText(file)).AsObject();
        var returnData = reply["ReturnData"];
        if (returnData != null)
        {
            reply["ReturnData"] = Fill(returnData.GetValueKind() == JsonValueKind.String ? (string)returnData : returnData.ToJsonString(Json), values);
        }
        return reply;
    }

    /// <summary>
    /// The reply text with each {Name} of a sent parameter replaced by the value sent: JSON-escaped
    /// where it stands inside a string of the reply's JSON, as sent elsewhere (a number, or a plain-text reply).
    /// </summary>
    static string Fill(string text, Dictionary<string, string> values) =>
        Regex.Replace(text, @"""(?:[^""\\]|\\.)*""|\{\w+\}", s => Regex.Replace(s.Value, @"\{(\w+)\}", m =>
            !values.TryGetValue(m.Groups[1].Value, out var v) ? m.Value : s.Value[0] == '"' ? JsonEncodedText.Encode(v, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).ToString() : v));

    static bool Has(string name, string part) => name.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;

    static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>The stored reply file for a request: the per-parameter file with most matching pairs (ties: first by file name), else DIR/api/name.json.</summary>
    string Stored(string name, Dictionary<string, string> values)
    {
        string basePath = Inside(Path.Combine("api", name));
        if (basePath == null)
        {
            return null;
        }
        string best = null;
        int bestCount = -1;
        if (Directory.Exists(basePath))
        {
            foreach (var file in Directory.GetFiles(basePath, "*.json").OrderBy(f => f, StringComparer.Ordinal))
            {
                var pairs = Path.GetFileNameWithoutExtension(file).Split(',').Select(p => p.Split('=')).ToList();
                if (pairs.Count > bestCount && pairs.All(p => p.Length == 2 && values.TryGetValue(p[0], out var v) && v == p[1]))
                {
                    best = file;
                    bestCount = pairs.Count;
                }
            }
        }
        return best ?? (File.Exists(basePath + ".json") ? basePath + ".json" : null);
    }

    class Client
    {
        public TcpClient Tcp;
        public StreamWriter Writer;
        public int User = -1;
        public readonly HashSet<string> Rooms = new HashSet<string>();
    }

    /// <summary>
    /// Request line {"OpCode":1,"SubCode":n,"Parameters":{"0":user,"1":room key,"2":text,"3":page,"4":plate,"5":type}}.
    /// Sub 0/3: room list. Sub 2: one page of a room's history (ChatRoomMessageKey).
    /// Sub 1: the message is kept and relayed to every connection in the room, the sender included, as sub 1
    /// with a ChatRoomMessage. Replies {"OpCode","SubCode","ReturnCode","ReturnData","ReturnMessage","Plate","MessageKey"}.
    /// </summary>
    void HandleChat(TcpClient tcp)
    {
        var client = new Client { Tcp = tcp, Writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
        lock (clients)
        {
            clients.Add(client);
        }
        try
        {
            var reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var request = JsonNode.Parse(line).AsObject();
                int op = (int)request["OpCode"], sub = (int)request["SubCode"];
                var p = request["Parameters"]?.AsObject() ?? new JsonObject();
                Log($"CHAT {op}/{sub} {(line.Length > 300 ? line.Substring(0, 300) + "..." : p.ToJsonString(Json))}");
                string Param(string key) => p[key] == null ? null : p[key].GetValueKind() == JsonValueKind.String ? (string)p[key] : p[key].ToJsonString();
                if (Param("0") != null)
                {
                    client.User = int.Parse(Param("0"));
                }
                string key = Param("1"), plate = Param("4");
                lock (clients)
                {
                    if (sub == 0 || sub == 3)
                    {
                        // The user's rooms (created or joined) and the notice room every user sees.
                        var list = new JsonArray(Rooms().Values.Where(r => (plate == null || (string)r["Plate"] == plate) && ((string)r["Plate"] == "Notice" || (int)r["CreateUserId"] == client.User
                            || r["Mambers"].AsArray().Any(m => (int)m["UserId"] == client.User))).Select(r => r.DeepClone()).ToArray());
                        Send(client, sub, list.ToJsonString(Json), plate, null);
                    }
                    else if ((sub == 1 || sub == 2) && key != null)
                    {
                        client.Rooms.Add(key);
                        var room = Room(key, plate ?? "KeFu", client.User);
                        var messages = room["chatRoomMessages"].AsArray();
                        if (sub == 2)
                        {
                            int page = int.TryParse(Param("3"), out var n) && n > 0 ? n : 1;
                            var copy = room.DeepClone().AsObject();
                            copy["allPage"] = Math.Max(1, (messages.Count + 19) / 20);
                            copy["chatRoomMessages"] = new JsonArray(messages.Reverse().Skip((page - 1) * 20).Take(20).Select(m => m.DeepClone()).ToArray());
                            Send(client, 2, copy.ToJsonString(Json), (string)room["Plate"], key);
                        }
                        else
                        {
                            var message = new JsonObject { ["Sender"] = client.User, ["Message"] = Param("2"), ["SendTime"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), ["MsgType"] = int.TryParse(Param("5"), out var t) ? t : 0 };
                            messages.Add(message);
                            var members = room["Mambers"].AsArray().Select(m => (int)m["UserId"]).ToList();
                            foreach (var other in clients.Where(c => c.Rooms.Contains(key) || members.Contains(c.User)))
                            {
                                Send(other, 1, message.ToJsonString(Json), (string)room["Plate"], key);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Log("CHAT closed " + e.Message);
        }
        lock (clients)
        {
            clients.Remove(client);
        }
        tcp.Close();
    }

    void Send(Client client, int sub, string returnData, string plate, string key)
    {
        var reply = new JsonObject { ["OpCode"] = 1, ["SubCode"] = sub, ["ReturnCode"] = 0, ["ReturnData"] = returnData, ["ReturnMessage"] = "", ["Plate"] = plate, ["MessageKey"] = key };
        try
        {
            client.Writer.WriteLine(reply.ToJsonString(Json));
        }
        catch (Exception e)
        {
            Log("CHAT send failed " + e.Message);
        }
    }

    /// <summary>Rooms from DIR/chat/rooms.json (a ChatRoomMessageKey array), kept in memory.</summary>
    Dictionary<string, JsonObject> Rooms()
    {
        if (rooms == null)
        {
            rooms = new Dictionary<string, JsonObject>();
            string file = Path.Combine(data, "chat", "rooms.json");
            if (File.Exists(file))
            {
                foreach (var room in JsonNode.Parse(File.ReadAllText(file)).AsArray())
                {
                    rooms[(string)room["MessageKey"]] = room.AsObject();
                }
            }
        }
        return rooms;
    }

    /// <summary>The room of that key (a new one when unknown), with the user among its members. A new room of a paid order (its number the key)
    /// is its customer's, of its type (SecondType 1 问答, 2 咨询), holding him and its master; a new 客服 room holds the customer service of
    /// DIR's 客服 rooms (their members besides the user who made them): the other side's messages show with their sender.</summary>
    JsonObject Room(string key, string plate, int user)
    {
        var joining = new List<int> { user };
        if (!Rooms().TryGetValue(key, out var room))
        {
            string now = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            JsonNode order;
            lock (kept)
            {
                order = All("ds/GetOrders", "Master_Orders").FirstOrDefault(o => (string)o["OrderNumber"] == key);
            }
            var staff = plate != "KeFu" ? new JsonNode[0] : Rooms().Values.Where(r => (string)r["Plate"] == "KeFu")
                .SelectMany(r => r["Mambers"].AsArray().Where(m => (int)m["UserId"] != (int)r["CreateUserId"])).DistinctBy(m => (int)m["UserId"]).Select(m => m.DeepClone()).ToArray();
            room = new JsonObject { ["MessageKey"] = key, ["Plate"] = plate, ["SecondType"] = (int?)order?["OrderType"] ?? 2, ["CreateUserId"] = (int?)order?["UserId"] ?? user, ["CreateTime"] = now, ["ExpireTime"] = now, ["UnreadNumber"] = 0, ["Mambers"] = new JsonArray(staff) };
            rooms[key] = room;
            joining.AddRange(new[] { order?["UserId"], order?["MasterUserId"] }.Where(p => p != null).Select(p => (int)p));
        }
        room["chatRoomMessages"] ??= new JsonArray();
        room["Mambers"] ??= new JsonArray();
        var members = room["Mambers"].AsArray();
        foreach (int id in joining.Distinct().Where(id => id >= 0 && !members.Any(m => (int)m["UserId"] == id)).ToList())
        {
            members.Add(new JsonObject { ["UserId"] = id, ["HeadIcon"] = "", ["UserName"] = "用户" + id });
        }
        return room;
    }
}
