// Stand-in for the company's web API: what a user sends, kept in memory while the server runs, written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

/// <summary>
/// What a user sends is kept while the server runs (a restart starts again from DIR): each read in Reads
/// answers its stored reply as the writes since have changed it, kept apart by the parameters listed (the
/// user's id where the read sends it); a write's reply answers changed where it holds what the change sets
/// (a new id, a balance). Replies that the client reads as refused change nothing.
/// </summary>
public partial class StandInServer
{
    static readonly Dictionary<string, string[]> Reads = new Dictionary<string, string[]>
    {
        ["GetUserInfo"] = new[] { "UId" }, ["GetMyMoney"] = new[] { "UId" }, ["GetUserFanKuiList"] = new[] { "Page" },
        ["tg/GetSpreadInfo"] = new[] { "UId" }, ["tg/GetCommissionTakeRecord"] = new[] { "UId" },
        ["ds/GetMasterFollow"] = new[] { "UId" }, ["ds/GetMasterDetail"] = new[] { "MId" }, ["ds/GetOrders"] = new[] { "UId", "OTypeId" }, ["xs/GetCeShiDuiXiangList"] = new[] { "UId" },
        ["qft/GetPleaseGods"] = new[] { "UId" }, ["qft/GetTributeRecord"] = new[] { "UId", "PleaseGodId" }, ["qft/GetPrayRecords"] = new[] { "PleaseGodId" },
        ["qft/GetShoppingMall"] = new[] { "UId" }, ["GetIntegralDetailed"] = new[] { "UId" }, ["bz/GetUserAddBaZi"] = new[] { "Uid", "Page" }, ["ds/MasterSetPriceList"] = new[] { "MId" },
    };
    /// <summary>The kept ReturnData of each read ("name?value&amp;value"), and the head pictures sent ("HeadIcon/UId.jpg": base64).</summary>
    readonly Dictionary<string, JsonNode> kept = new Dictionary<string, JsonNode>();

    void Keep(string name, Dictionary<string, string> values, JsonObject reply, string authority)
    {
        int code = (int)reply["ReturnCode"];
        if (name is "ds/GetMasters" or "ds/SelectMaster" && ((string)reply["ReturnData"])?.StartsWith("[") == true)
        {
            // Every user's master lists show a master's order taking as he set it and his followers (kept in his detail).
            // A master is listed under the type asked (QTypeId) only while his detail has a price of it, his entry's price fields that price's.
            var masters = JsonNode.Parse((string)reply["ReturnData"]).AsArray();
            lock (kept)
            {
                foreach (var m in masters.ToList())
                {
                    var prices = Kept("ds/GetMasterDetail", m["MasterId"].ToJsonString())?["lC_V_Master_Prices"].AsArray();
                    var typePrice = prices?.FirstOrDefault(p => p["QTypeId"].ToJsonString() == values.GetValueOrDefault("QTypeId"));
                    if (prices != null && typePrice == null)
                    {
                        masters.Remove(m);
                    }
                    foreach (var (field, key) in new[] { ("PriceId", "Id"), ("QTypeId", "QTypeId"), ("HdPrice", "HdPrice"), ("ZxPrice", "ZxPrice") }.Where(f => typePrice?[f.Item2] != null))
                    {
                        m[field] = typePrice[key].DeepClone();
                    }
                }
                foreach (var (m, key) in masters.SelectMany(m => new[] { (m, "IsOrderTakingHd"), (m, "IsOrderTakingJs"), (m, "FollowNumber") }))
                {
                    if (Kept("ds/GetMasterDetail", m["MasterId"].ToJsonString())?[key] is JsonNode set)
                    {
                        m[key] = set.DeepClone();
                    }
                }
            }
            reply["ReturnData"] = masters.ToJsonString(Json);
            return;
        }
        if (name == "ds/GetMasterComment" && values.GetValueOrDefault("Page") == "1")
        {
            // The ratings sent in this run (ds/MasterComment) come first on the master's first page, newest first.
            var comments = JsonNode.Parse((string)reply["ReturnData"]).AsArray();
            lock (kept)
            {
                foreach (var rating in kept.GetValueOrDefault("ds/MasterComment?" + values.GetValueOrDefault("MasterId"))?.AsArray().Reverse() ?? new JsonNode[0])
                {
                    comments.Insert(0, rating.DeepClone());
                }
            }
            reply["ReturnData"] = comments.ToJsonString(Json);
            return;
        }
        if (code != 0 && !(code == 2 && name == "tg/CommissionTake") && !(code == -1 && name == "ds/BuyInteract") && name != "GetMyMambers")
        {
            return;
        }
        string V(string key) => values.GetValueOrDefault(key, "");
        string uid = V("UId"), today = DateTime.Now.ToString("yyyy-MM-dd");
        lock (kept)
        {
            if (Reads.TryGetValue(name, out var by))
            {
                var read = Kept(name, by.Select(V).ToArray())?.DeepClone();
                if (name == "ds/GetMasterDetail")
                {
                    // One detail of a master for every user: FollowId is the user's, from their follows.
                    read?["FollowId"] = Kept("ds/GetMasterFollow", uid)?.AsArray().FirstOrDefault(m => m["MasterId"].ToJsonString() == V("MId"))?["FollowId"]?.DeepClone() ?? 0;
                }
                if (name == "GetUserInfo")
                {
                    // Signed in today: the user's last 每日签到 is of today.
                    read?["IsSign"] = Kept("GetIntegralDetailed", uid)?.AsArray().Any(r => (string)r["Remarks"] == "每日签到" && ((string)r["CreateTime"]).StartsWith(today)) ?? false;
                }
                if (name == "ds/GetMasterFollow")
                {
                    // Each master followed as his detail is now (order taking, followers, prices), FollowId the user's.
                    foreach (var m in read.AsArray())
                    {
                        foreach (var (key, now) in Kept("ds/GetMasterDetail", m["MasterId"].ToJsonString()).AsObject().Where(f => f.Key != "FollowId").ToList())
                        {
                            m[key] = now?.DeepClone();
                        }
                    }
                }
                if (name == "tg/GetSpreadInfo")
                {
                    read?["InviteCode"] = InviteCode(uid);
                }
                reply["ReturnData"] = read?.ToJsonString(Json) ?? (string)reply["ReturnData"];
                if (name == "qft/GetShoppingMall")
                {
                    // The whole stock, its ReturnCode the ShopType asked: the client lists that type's goods from it.
                    reply["ReturnCode"] = int.Parse(V("ShopType"));
                }
                return;
            }
            // The prayer tower's replies are JSON records, the others plain values.
            bool tower = name.StartsWith("qft/");
            var data = tower && ((string)reply["ReturnData"])?.StartsWith("{") == true ? JsonNode.Parse((string)reply["ReturnData"]) : null;
            var god = tower ? Kept("qft/GetPleaseGods", uid)?["BlessTower_Pleases"].AsArray().FirstOrDefault(g => g["Id"].ToJsonString() == V("PleaseGodId")) : null;
            // The user's stock of the offering sent (-1: free, no stock kept) and the lamps they bought.
            var good = tower ? Kept("qft/GetShoppingMall", uid)?.AsArray().FirstOrDefault(g => g["Code"].ToJsonString() == V("TributeCode")) : null;
            var lamps = tower ? Kept("qft/GetPleaseGods", uid)?["blessTowerLampBuys"]?.AsArray() : null;
            switch (name)
            {
                case "ReviseNickname":
                    Kept("GetUserInfo", uid)?["NickName"] = V("NickName");
                    break;
                case "ReviseHeadIcon":
                    kept[$"HeadIcon/{uid}.jpg"] = V("HeadIcon");
                    Kept("GetUserInfo", uid)?["HeadIcon"] = $"http://{authority}/HeadIcon/{uid}.jpg";
                    break;
                case "RelieveBindQQWx":
                    // RelieveType 2 unbinds QQ, 1 WeChat (its LoginType): the openid bound to the user no longer logs him in.
                    Kept("GetUserInfo", uid)?[V("RelieveType") == "2" ? "IsBindQQ" : "IsBindWx"] = false;
                    foreach (var openid in kept.Where(k => k.Key.StartsWith("Openid?" + V("RelieveType") + "&") && k.Value.ToJsonString() == uid).ToList())
                    {
                        kept.Remove(openid.Key);
                    }
                    break;
                case "ds/MasterApply":
                    // 1: under review.
                    Kept("GetUserInfo", uid)?["IsMaster"] = 1;
                    break;
                case "tg/CommissionTake":
                    // T=2 takes the team reward, 20000 for each 500000 of team spend (as the page counts it): that spend is used up;
                    // else the sum leaves CanMoney and AllMoney (as the page lowers it). Either waits frozen, applied for (Status 0) in the records.
                    bool team = V("T") == "2";
                    string balance = team ? "TeamSpend" : "CanMoney", frozen = team ? "FrozenTeamMoney" : "FrozenMoney";
                    decimal sum = decimal.Parse(V("Money"));
                    foreach (var money in new[] { Kept("tg/GetSpreadInfo", uid), Kept("GetMyMoney", uid) })
                    {
                        money[balance] = (decimal)money[balance] - sum * (team ? 25 : 1);
                        money["AllMoney"] = (decimal)money["AllMoney"] - (team ? 0 : sum);
                        money[frozen] = (decimal)money[frozen] + sum;
                    }
                    var takes = Kept("tg/GetCommissionTakeRecord", uid).AsArray();
                    takes.Add(new JsonObject { ["Id"] = Next(takes, "Id", 1), ["Money"] = sum, ["Status"] = 0, ["HandleTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["UserId"] = int.Parse(uid) });
                    Kept("GetUserInfo", uid)?["Commission"] = (decimal)Kept("GetMyMoney", uid)["AllMoney"];
                    reply["ReturnData"] = Kept("GetMyMoney", uid)[balance].ToJsonString();
                    break;
                case "UserSign":
                    var info = Kept("GetUserInfo", uid);
                    info?["Yuanbao"] = (int)info["Yuanbao"] + int.Parse((string)reply["ReturnData"]);
                    Kept("GetIntegralDetailed", uid)?.AsArray().Insert(0, new JsonObject { ["Remarks"] = "每日签到", ["CreateTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["Integral"] = int.Parse((string)reply["ReturnData"]), ["IsAdd"] = true });
                    break;
                case "BuyYuanBao":
                    // Paid: the package's 元宝 (GetYuanBaoList by Id) join the user's.
                    var package = JsonNode.Parse((string)Load(Stored("GetYuanBaoList", values), values)["ReturnData"]).AsArray().First(p => p["Id"].ToJsonString() == V("Id"));
                    reply["ReturnData"] = package["Number"].ToJsonString();
                    var user = Kept("GetUserInfo", uid);
                    user?["Yuanbao"] = (int)user["Yuanbao"] + (int)package["Number"];
                    break;
                case "ds/MasterEditOrderTaking":
                    // His profile and his detail, which every user's master lists read.
                    var me = Kept("GetUserInfo", uid);
                    foreach (var taking in new[] { me, Kept("ds/GetMasterDetail", me?["MasterId"]?.ToJsonString() ?? "") })
                    {
                        taking?["IsOrderTakingHd"] = V("IsHd") == "True";
                        taking?["IsOrderTakingJs"] = V("IsZx") == "True";
                    }
                    break;
                case "ds/MasterAddPrice" or "ds/MasterEditPrice" or "ds/MasterDeletePrice":
                    // QTypeId sends the row's Id; a deleted price goes back among the types not chosen (MasterId 0).
                    // The master's detail lists his price of that type (an added one under the next price Id), his entry's price fields those of the first.
                    var row = Kept("ds/MasterSetPriceList", V("MasterId"))?.AsArray().FirstOrDefault(r => r["Id"].ToJsonString() == V("QTypeId"));
                    var master = Kept("ds/GetMasterDetail", V("MasterId"));
                    var prices = master?["lC_V_Master_Prices"].AsArray();
                    var typePrice = prices?.FirstOrDefault(p => p["QTypeId"].ToJsonString() == V("QTypeId"));
                    row?["MasterId"] = name == "ds/MasterDeletePrice" ? 0 : int.Parse(V("MasterId"));
                    if (name == "ds/MasterAddPrice" && row != null && prices != null)
                    {
                        prices.Add(typePrice = row.DeepClone());
                        typePrice["Id"] = Next(Masters().SelectMany(m => m["lC_V_Master_Prices"].AsArray()), "Id", 1);
                        typePrice["QTypeId"] = int.Parse(V("QTypeId"));
                    }
                    if (name == "ds/MasterDeletePrice")
                    {
                        prices?.Remove(typePrice);
                    }
                    foreach (var key in name == "ds/MasterDeletePrice" || row == null ? new string[0] : new[] { "ZxPrice", "HdPrice" })
                    {
                        row[key] = int.Parse(V(key));
                        typePrice?[key] = int.Parse(V(key));
                    }
                    foreach (var (field, key) in prices?.Count > 0 ? new[] { ("PriceId", "Id"), ("QTypeId", "QTypeId"), ("HdPrice", "HdPrice"), ("ZxPrice", "ZxPrice") } : new (string, string)[0])
                    {
                        master[field] = prices[0][key].DeepClone();
                    }
                    break;
                case "ds/BuyImmediate" or "ds/BuyInteract":
                    // A new unpaid order of each master's price entry sent, numbered on from today's orders of its kind (paid or not), first among the user's 咨询 (OTypeId 2) orders;
                    // a question's (its PriceIds, made when its pay page opens) among his 问答 (OTypeId 1) ones, holding the question (the title of the QId asked, the text typed
                    // only for the custom one, QId 0: the app sends the text left from an earlier custom question with a chosen one) and the form sent,
                    // paid at once when the payment answers paid (the reply its price). The user's nickname and head go with it for the master's desk.
                    bool asks = name == "ds/BuyInteract";
                    var orders = Kept("ds/GetOrders", uid, asks ? "1" : "2");
                    var asker = Kept("GetUserInfo", uid);
                    string number = (asks ? "HD" : "ZX") + DateTime.Now.ToString("yyyyMMdd"), question = asks && V("QId") != "0" ? "" : V("Question");
                    int cost = 0;
                    if (asks && question == "" && Stored("ds/GetQuestions", values) is string questions)
                    {
                        question = (string)JsonNode.Parse((string)Load(questions, values)["ReturnData"]).AsArray().FirstOrDefault(q => q["Id"].ToJsonString() == V("QId"))?["Title"] ?? "";
                    }
                    foreach (var (seller, entry) in Masters().SelectMany(m => m["lC_V_Master_Prices"].AsArray().Select(p => (m, p))).Where(s => V(asks ? "PriceIds" : "PriceId").Split(',').Contains(s.p["Id"].ToJsonString())).ToList())
                    {
                        var order = new JsonObject
                        {
                            ["Score"] = seller["Score"].DeepClone(), ["OrderType"] = asks ? 1 : 2, ["OrderNumber"] = number + (All("ds/GetOrders", "UnpaidOrders").Concat(All("ds/GetOrders", "Master_Orders")).Count(o => ((string)o["OrderNumber"]).StartsWith(number)) + 1).ToString("000"),
                            ["CreateTime"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), ["QTypeId"] = entry["QTypeId"].DeepClone(), ["QTypeName"] = entry["QTypeName"].DeepClone(), ["MasterId"] = seller["MasterId"].DeepClone(),
                            ["MasterUserId"] = seller["MasterUserId"].DeepClone(), ["MasterUserName"] = seller["MasterName"].DeepClone(), ["MasterIcon"] = seller["MasterIcon"].DeepClone(), ["Price"] = entry[asks ? "HdPrice" : "ZxPrice"]?.DeepClone() ?? 0, ["UserId"] = int.Parse(uid),
                            ["MasterName"] = seller["MasterName"].DeepClone(), ["NickName"] = asker?["NickName"]?.DeepClone(), ["HeadIcon"] = asker?["HeadIcon"]?.DeepClone(), ["IsDataIntact"] = asks
                        };
                        foreach (var key in asks ? new[] { "Qsex", "Qbirthdate", "Qaddress", "Qrandom" } : new string[0])
                        {
                            order[key] = V(key);
                        }
                        if (asks)
                        {
                            order["Question"] = question;
                            order["QId"] = int.Parse(V("QId"));
                        }
                        orders[code == 0 && asks ? "Master_Orders" : "UnpaidOrders"].AsArray().Insert(0, order);
                        cost += (int)order["Price"];
                        reply["ReturnData"] = !asks ? order.ToJsonString(Json) : code == 0 ? cost.ToString() : (string)reply["ReturnData"];
                    }
                    break;
                case "ds/BuyImmediatePay" or "ds/PayOrders":
                    // Paid (only after a test's MarkPaid): the order leaves the user's unpaid orders for his paid ones, which the master's desk lists.
                    var payOrders = Kept("ds/GetOrders", uid, name == "ds/PayOrders" ? V("OTypeId") : "2");
                    foreach (var paying in payOrders["UnpaidOrders"].AsArray().Where(o => (string)o["OrderNumber"] == V(name == "ds/PayOrders" ? "OId" : "OrderNumber")).ToList())
                    {
                        payOrders["UnpaidOrders"].AsArray().Remove(paying);
                        payOrders["Master_Orders"].AsArray().Insert(0, paying);
                    }
                    break;
                case "ds/GetMasterOrders":
                    // The paid orders of every user placed with the master (MId, by his user id), newest first, 10 a page (ReturnCode the page count); Zt 1 those going on, 2 those ended.
                    var deskUser = Kept("ds/GetMasterDetail", V("MId"))?["MasterUserId"]?.ToJsonString();
                    var desk = All("ds/GetOrders", "Master_Orders").Where(o => o["MasterUserId"]?.ToJsonString() == deskUser && (V("Zt") == "0" || ((bool?)o["IsEnd"] == true) == (V("Zt") == "2")))
                        .OrderByDescending(o => (string)o["CreateTime"]).ToList();
                    reply["ReturnCode"] = (desk.Count + 9) / 10;
                    reply["ReturnData"] = new JsonArray(desk.Skip((int.Parse(V("PageIndex")) - 1) * 10).Take(10).Select(o => o.DeepClone()).ToArray()).ToJsonString(Json);
                    break;
                case "ds/ImmediateWrite" or "ds/MasterStatement" or "ds/MasterComment":
                    // The paid order sent (in the user's kept ds/GetOrders) takes the form filled in, the end of the order or the rating.
                    string sent = name == "ds/ImmediateWrite" ? V("Onum") : name == "ds/MasterStatement" ? V("orderid") : V("OrderNumber");
                    foreach (var paidOrder in All("ds/GetOrders", "Master_Orders").Where(o => (string)o["OrderNumber"] == sent))
                    {
                        foreach (var key in name == "ds/ImmediateWrite" ? new[] { "Qname", "Qsex", "Qbirthdate", "Qaddress", "Question" } : new string[0])
                        {
                            paidOrder[key] = V(key);
                        }
                        foreach (var flag in name == "ds/ImmediateWrite" ? new[] { "IsDataIntact" } : name == "ds/MasterStatement" ? new[] { "IsEnd", "IsStatement" } : new[] { "IsComment" })
                        {
                            paidOrder[flag] = true;
                        }
                        // A rating's comment is the first of the latest three in the order's master's detail (CommentNumber counting it) and kept for his ds/GetMasterComment.
                        if (name == "ds/MasterComment" && Masters().FirstOrDefault(m => m["MasterUserId"].ToJsonString() == paidOrder["MasterUserId"]?.ToJsonString()) is JsonNode rated)
                        {
                            var rater = Kept("GetUserInfo", uid);
                            var ratings = kept["ds/MasterComment?" + rated["MasterId"].ToJsonString()] = kept.GetValueOrDefault("ds/MasterComment?" + rated["MasterId"].ToJsonString()) ?? new JsonArray();
                            var comment = new JsonObject
                            {
                                ["UserId"] = int.Parse(uid), ["Id"] = Next(Masters().SelectMany(m => m["lC_V_Master_Comments"].AsArray()).Concat(ratings.AsArray()), "Id", 1), ["CreateTime"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                                ["QuestionType"] = paidOrder["QTypeName"]?.DeepClone(), ["Comment"] = V("Comment"), ["NickName"] = rater?["NickName"]?.DeepClone(), ["HeadIcon"] = rater?["HeadIcon"]?.DeepClone()
                            };
                            ratings.AsArray().Insert(0, comment);
                            rated["lC_V_Master_Comments"] = new JsonArray(rated["lC_V_Master_Comments"].AsArray().Prepend(comment).Take(3).Select(c => c.DeepClone()).ToArray());
                            rated["CommentNumber"] = (int)rated["CommentNumber"] + 1;
                        }
                    }
                    break;
                case "bz/DeleteUserAddBaZi" or "bz/StickieUserAddBaZi" or "bz/CancelStickieUserAddBaZi":
                case "bz/GetBaZiPaiPan" when V("isxbz") == "True":
                    // The chart leaves its page; pinned it goes first on page 1, unpinned, or new (a chart cast with isxbz=True), after the pinned ones.
                    // ZYS counts the pages up to the last holding a chart.
                    var pages = Enumerable.Range(1, Math.Max(1, (int?)Kept("bz/GetUserAddBaZi", uid, "1")?["ZYS"] ?? 0)).Select(n => Kept("bz/GetUserAddBaZi", uid, n.ToString())).ToList();
                    var charts = pages.Select(p => p["BZSJ"].AsArray()).ToList();
                    var cast = name == "bz/GetBaZiPaiPan" ? JsonNode.Parse((string)reply["ReturnData"]) : null;
                    var chart = cast?["MLBZ"].DeepClone() ?? charts.SelectMany(c => c).FirstOrDefault(c => c["JLID"].ToJsonString() == V("JLID"));
                    charts.FirstOrDefault(c => c.Contains(chart))?.Remove(chart);
                    if (cast != null)
                    {
                        chart["JLID"] = Next(All("bz/GetUserAddBaZi", "BZSJ"), "JLID", 1);
                        chart["XM"] = V("xm");
                        chart["CSRQ"] = cast["GLSJ"].DeepClone();
                        chart["XB"] = int.Parse(V("xb"));
                        chart["JD"] = double.Parse(V("jd"), CultureInfo.InvariantCulture);
                        chart["WD"] = double.Parse(V("wd"), CultureInfo.InvariantCulture);
                    }
                    if (chart != null && name != "bz/DeleteUserAddBaZi")
                    {
                        chart["SFZD"] = name == "bz/StickieUserAddBaZi";
                        charts[0].Insert((bool)chart["SFZD"] ? 0 : charts[0].Count(c => (bool)c["SFZD"]), chart);
                    }
                    pages.ForEach(p => p["ZYS"] = charts.FindLastIndex(c => c.Count > 0) + 1);
                    break;
                case "Login" when V("Openid") != "" && V("Telephone") == "":
                    // A third-party sign-in (LoginType 1 WeChat, 2 QQ) logs in the user its openid was bound to in this run; an openid never bound is asked to bind a phone.
                    if (kept.TryGetValue("Openid?" + V("LoginType") + "&" + V("Openid"), out var bound))
                    {
                        reply["ReturnData"] = bound.ToJsonString();
                    }
                    else
                    {
                        reply["ReturnCode"] = 2;
                        reply["ReturnMessage"] = "请绑定手机号";
                        reply["ReturnData"] = "";
                    }
                    break;
                case "Login" when V("Telephone") != "":
                    // A phone with no user in DIR (reply 0) registers: a new user (ids from 1000 on, above the sample's and each above the last, a changed phone's too) kept for that phone, a zero profile holding it.
                    // BindingPhone after a third-party sign-in (LoginType 1 WeChat, 2 QQ) sends its openid; a phone login (3) sends the openid of an earlier sign-in, which binds nothing.
                    bool binding = V("LoginType") is "1" or "2" && V("Openid") != "";
                    if ((string)reply["ReturnData"] == "0")
                    {
                        if (!kept.TryGetValue("Login?" + V("Telephone"), out var newUser))
                        {
                            newUser = kept["Login?" + V("Telephone")] = kept.Where(k => k.Key.StartsWith("Login?")).Select(k => (int)k.Value + 1).Append(1000).Max();
                            Kept("GetUserInfo", newUser.ToJsonString())?["Telephone"] = V("Telephone");
                            // A binding login's new user takes the account granted: its name, head (sent DES-encrypted) and gender (1 男, 2 other).
                            if (binding && Kept("GetUserInfo", newUser.ToJsonString()) is JsonNode granted)
                            {
                                granted["NickName"] = V("NickName");
                                granted["HeadIcon"] = V("HeadIcon") == "" ? "" : DESHelper.DecryptString(V("HeadIcon"));
                                granted["Gender"] = int.Parse(V("Gender"));
                            }
                            // Registered with an invite code (FatherId): the user holding it (his own in DIR, else worked out from the id) counts the new user
                            // among his registered members, first in his list (GetMyMambers).
                            var users = Directory.GetFiles(Inside("api/GetUserInfo"), "UId=*.json").Select(f => Path.GetFileNameWithoutExtension(f).Substring(4)).Concat(kept.Where(k => k.Key.StartsWith("Login?")).Select(k => k.Value.ToJsonString())).ToList();
                            string father = users.FirstOrDefault(u => InviteCode(u) == V("FatherId"));
                            if (father != null)
                            {
                                var spread = Kept("tg/GetSpreadInfo", father);
                                spread["MyRegisterCount"] = (int)spread["MyRegisterCount"] + 1;
                                spread["AllMembersCount"] = (int)spread["AllMembersCount"] + 1;
                                var invited = kept.TryGetValue("GetMyMambers?" + father, out var members) ? members.AsArray() : (JsonArray)(kept["GetMyMambers?" + father] = new JsonArray());
                                invited.Insert(0, new JsonObject { ["Id"] = newUser.DeepClone(), ["RegisterDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
                            }
                        }
                        reply["ReturnData"] = newUser.ToJsonString();
                    }
                    // A binding login's openid is bound to the phone's user, whose profile shows it bound.
                    if (binding)
                    {
                        kept["Openid?" + V("LoginType") + "&" + V("Openid")] = int.Parse((string)reply["ReturnData"]);
                        Kept("GetUserInfo", (string)reply["ReturnData"])?[V("LoginType") == "2" ? "IsBindQQ" : "IsBindWx"] = true;
                    }
                    break;
                case "GetMyMambers" when V("Page") == "1" && V("IsFx") == "false" && kept.TryGetValue("GetMyMambers?" + uid, out var invitees):
                    // Those registered with the user's invite code come first on the first page of his registered members (one page at least),
                    // each with the name, head and phone (its middle hidden) of his profile as it is now.
                    var listed = JsonNode.Parse((string)reply["ReturnData"]).AsArray();
                    for (int i = 0; i < invitees.AsArray().Count; i++)
                    {
                        var member = invitees[i].DeepClone();
                        var profile = Kept("GetUserInfo", member["Id"].ToJsonString());
                        string phone = (string)profile["Telephone"];
                        member["NickName"] = profile["NickName"].DeepClone();
                        member["HeadIcon"] = profile["HeadIcon"].DeepClone();
                        member["Telephone"] = string.Concat(phone.Take(3)) + "****" + string.Concat(phone.Skip(7));
                        listed.Insert(i, member);
                    }
                    reply["ReturnData"] = listed.ToJsonString(Json);
                    reply["ReturnCode"] = Math.Max(code, 1);
                    break;
                case "ChangeTelePhone":
                    // The new phone logs in to this user; the old one, registered in this run, no longer does (its next login registers anew).
                    kept.Remove("Login?" + (string)Kept("GetUserInfo", uid)?["Telephone"]);
                    Kept("GetUserInfo", uid)?["Telephone"] = V("Telephone");
                    kept["Login?" + V("Telephone")] = int.Parse(uid);
                    break;
                case "AddUserFanKui":
                    Kept("GetUserFanKuiList", "1")?["FKSJ"].AsArray().Insert(0, new JsonObject { ["GSD"] = "", ["FKNR"] = V("Content"), ["FKSJ"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), ["HFNR"] = "", ["HFSJ"] = "" });
                    break;
                case "ds/FollowMaster":
                    // FollowId 0 follows (the reply holds the new FollowId), any other unfollows.
                    // The master's FollowNumber counts it.
                    var follows = Kept("ds/GetMasterFollow", uid).AsArray();
                    var unfollowed = follows.Where(m => m["MasterId"].ToJsonString() == V("MId")).ToList();
                    unfollowed.ForEach(m => follows.Remove(m));
                    var followed = Kept("ds/GetMasterDetail", V("MId"));
                    followed?["FollowNumber"] = (int)followed["FollowNumber"] + (V("FollowId") == "0" ? 1 : 0) - unfollowed.Count;
                    if (V("FollowId") == "0")
                    {
                        var detail = followed.DeepClone();
                        detail["FollowId"] = int.Parse((string)reply["ReturnData"]);
                        follows.Add(detail);
                    }
                    break;
                case "xs/AddCeShiDuiXiang":
                    var persons = Kept("xs/GetCeShiDuiXiangList", uid).AsArray();
                    var person = new JsonObject { ["ID"] = Next(persons, "ID", int.Parse((string)reply["ReturnData"])), ["ZT"] = null };
                    foreach (var p in values)
                    {
                        person[p.Key] = p.Key is "UID" or "XB" or "SFNL" ? int.Parse(p.Value) : p.Value;
                    }
                    persons.Add(person);
                    reply["ReturnData"] = person["ID"].ToJsonString();
                    break;
                case "xs/DeleteCeShiDuiXiang":
                    var list = Kept("xs/GetCeShiDuiXiangList", uid).AsArray();
                    list.Remove(list.FirstOrDefault(p => p["ID"].ToJsonString() == V("ID")));
                    break;
                case "qft/PleaseGod":
                    // An Id handed out is never handed out again, a sent-off deity's neither (its wishes and records are kept per PleaseGodId): the highest is kept.
                    data["Id"] = Next(All("qft/GetPleaseGods", "BlessTower_Pleases"), "Id", Math.Max((int)data["Id"], (int?)kept.GetValueOrDefault("qft/PleaseGod") + 1 ?? 0));
                    kept["qft/PleaseGod"] = (int)data["Id"];
                    data["PleaseGodTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Kept("qft/GetPleaseGods", uid)["BlessTower_Pleases"].AsArray().Add(data.DeepClone());
                    break;
                case "qft/FarewellGod":
                    Kept("qft/GetPleaseGods", uid)?["BlessTower_Pleases"].AsArray().Remove(god);
                    break;
                case "qft/UpTribute":
                    // The offering joins today's record of that deity; AllDay counts the days with offerings, SustainDay those in a row up to today.
                    var days = Kept("qft/GetTributeRecord", uid, V("PleaseGodId")).AsArray();
                    var day = days.FirstOrDefault(d => (string)d["BlessTowerData"] == today);
                    // A screen (7) or a desk (10) stands on the altar instead of joining the day's offerings.
                    bool stands = V("TributeType") is "7" or "10";
                    if (day == null && !stands)
                    {
                        days.Add(day = new JsonObject { ["Id"] = int.Parse(V("PleaseGodId")), ["UserId"] = int.Parse(uid), ["BlessTowerData"] = today, ["TributeList"] = new JsonObject() });
                    }
                    if (stands)
                    {
                        god?[V("TributeType") == "7" ? "Screen" : "Desk"] = int.Parse(V("TributeCode"));
                    }
                    else
                    {
                        day["TributeList"][V("TributeType")] = new JsonObject { ["Key"] = int.Parse(V("TributeCode")), ["Value"] = (string)good?["Name"] };
                    }
                    // Exchanged: the stock gains the shop's number; the offering uses one of it.
                    if (good != null && (int)good["Stock"] >= 0)
                    {
                        good["Stock"] = Math.Max(0, (int)good["Stock"] + (V("IsExChange") == "True" ? (int)good["Number"] : 0) - 1);
                    }
                    data["Number"] = (int?)good?["Stock"] ?? -1;
                    data["IsEnd"] = true;
                    int run = 0;
                    while (days.Any(d => (string)d["BlessTowerData"] == DateTime.Now.AddDays(-run).ToString("yyyy-MM-dd")))
                    {
                        run++;
                    }
                    foreach (var record in new[] { god, data }.Where(r => r != null))
                    {
                        record["AllDay"] = days.Count;
                        record["SustainDay"] = run;
                    }
                    if (day != null)
                    {
                        god?["TributeList"] = day["TributeList"].DeepClone();
                    }
                    break;
                case "qft/ExchangeShop":
                    if ((int?)good?["Stock"] >= 0)
                    {
                        good["Stock"] = (int)good["Stock"] + (int)good["Number"];
                    }
                    data["Stock"] = good?["Stock"]?.DeepClone();
                    break;
                case "qft/GetLamps":
                    reply["ReturnData"] = lamps?.ToJsonString(Json) ?? (string)reply["ReturnData"];
                    break;
                case "qft/BuyLamp":
                    // The LampId's price entry, as GetLampPrice lists it for each lamp: a lamp bought again keeps its place and burns that much longer.
                    var price = Directory.GetFiles(Inside("api/qft/GetLampPrice")).Append(Stored("qft/GetLampPrice", values))
                        .SelectMany(f => JsonNode.Parse((string)Load(f, values)["ReturnData"]).AsArray()).First(p => p["Id"].ToJsonString() == V("LampId"));
                    var bought = lamps.FirstOrDefault(l => l["LampCode"].ToJsonString() == price["Code"].ToJsonString());
                    if (bought == null)
                    {
                        lamps.Add(bought = new JsonObject { ["LampCode"] = (int)price["Code"], ["PleaseGodId"] = 0, ["LampLeftOrRight"] = 0 });
                    }
                    var start = bought["ExpireTime"] == null ? DateTime.Now : new[] { DateTime.Parse((string)bought["ExpireTime"]), DateTime.Now }.Max();
                    bought["ExpireTime"] = start.AddDays((int)price["Duration"]).ToString("yyyy-MM-dd HH:mm:ss");
                    reply["ReturnData"] = bought.ToJsonString(Json);
                    break;
                case "qft/TributeLamp":
                    // An expired lamp leaves its slot (code 1, its own side and deity); another moves to the slot sent, and the lamp that stood there leaves it.
                    // A lamp moves from its deity only while that deity is on the altar: a sent-off deity's lamp comes from none (OldPleaseGodId 0).
                    var lamp = lamps?.FirstOrDefault(l => l["LampCode"].ToJsonString() == V("TributeCode"));
                    if (lamp == null || god == null)
                    {
                        reply["ReturnCode"] = 2;
                        reply["ReturnMessage"] = "请先点灯";
                        break;
                    }
                    string Slot(string side) => side == "1" ? "LeftLamp" : "RigthLamp";
                    int oldGod = (int)lamp["PleaseGodId"], oldLamp = (int?)god[Slot(V("LeftOrRight"))] ?? 0;
                    var from = Kept("qft/GetPleaseGods", uid)["BlessTower_Pleases"].AsArray().FirstOrDefault(g => (int)g["Id"] == oldGod);
                    from?[Slot(lamp["LampLeftOrRight"].ToJsonString())] = 0;
                    if (DateTime.Parse((string)lamp["ExpireTime"]) < DateTime.Now)
                    {
                        reply["ReturnCode"] = 1;
                        data = new JsonObject { ["LeftOrRight"] = (int)lamp["LampLeftOrRight"], ["TributeCode"] = (int)lamp["LampCode"], ["PleaseGodId"] = oldGod };
                        lamp["PleaseGodId"] = 0;
                        lamp["LampLeftOrRight"] = 0;
                        break;
                    }
                    foreach (var other in lamps.Where(l => l != lamp && (int)l["LampCode"] == oldLamp))
                    {
                        other["PleaseGodId"] = 0;
                        other["LampLeftOrRight"] = 0;
                    }
                    god[Slot(V("LeftOrRight"))] = (int)lamp["LampCode"];
                    lamp["PleaseGodId"] = (int)god["Id"];
                    lamp["LampLeftOrRight"] = int.Parse(V("LeftOrRight"));
                    data = new JsonObject { ["LampBuyRecord"] = lamp.DeepClone(), ["OldLampCode"] = oldLamp == (int)lamp["LampCode"] ? 0 : oldLamp, ["OldPleaseGodId"] = (int?)from?["Id"] ?? 0 };
                    break;
                case "qft/Kowtow":
                    god?["Sincerity"] = ((int?)god["Sincerity"] ?? 0) + (int)data["Sincerity"];
                    god?["IsKowtow"] = true;
                    break;
                case "qft/Pray":
                    data["Id"] = Next(All("qft/GetPrayRecords", "NowPray").Concat(All("qft/GetPrayRecords", "AchievePray")), "Id", (int)data["Id"]);
                    data["PrayDate"] = today;
                    Kept("qft/GetPrayRecords", V("PleaseGodId"))["NowPray"].AsArray().Add(data.DeepClone());
                    god?["IsPray"] = true;
                    break;
                case "qft/Votive":
                    foreach (var wishes in kept.Where(k => k.Key.StartsWith("qft/GetPrayRecords?") && k.Value != null).Select(k => k.Value))
                    {
                        var wish = wishes["NowPray"].AsArray().FirstOrDefault(w => w["Id"].ToJsonString() == V("PrayId"));
                        if (wish != null)
                        {
                            wishes["NowPray"].AsArray().Remove(wish);
                            wishes["AchievePray"].AsArray().Add(wish);
                        }
                    }
                    break;
            }
            if (data != null)
            {
                reply["ReturnData"] = data.ToJsonString(Json);
            }
        }
    }

    /// <summary>The kept ReturnData of a read for these values of its Reads parameters: at first use its stored reply, null when that is missing or refused.</summary>
    JsonNode Kept(string read, params string[] by)
    {
        string key = read + "?" + string.Join("&", by);
        if (!kept.TryGetValue(key, out var node))
        {
            var values = Reads[read].Zip(by).ToDictionary(p => p.First, p => p.Second, StringComparer.OrdinalIgnoreCase);
            string file = Stored(read, values);
            var reply = file == null ? null : Load(file, values);
            kept[key] = node = reply != null && (int)reply["ReturnCode"] == 0 ? JsonNode.Parse((string)reply["ReturnData"]) : null;
        }
        return node;
    }

    /// <summary>The items of a list in every kept reply of a read (all users).</summary>
    IEnumerable<JsonNode> All(string read, string list) =>
        kept.Where(k => k.Key.StartsWith(read + "?") && k.Value?[list] != null).SelectMany(k => k.Value[list].AsArray()).ToList();

    /// <summary>Every master's kept detail (those stored as api/ds/GetMasterDetail/MId=N.json).</summary>
    IEnumerable<JsonNode> Masters() =>
        Directory.GetFiles(Inside("api/ds/GetMasterDetail"), "MId=*.json").Select(f => Kept("ds/GetMasterDetail", Path.GetFileNameWithoutExtension(f).Substring(4))).Where(m => m != null).ToList();

    /// <summary>The user's invite code: his own in DIR, else one worked out from the id (six hex digits).</summary>
    string InviteCode(string uid) =>
        (string)Kept("tg/GetSpreadInfo", uid)?["InviteCode"] is string code && code != "" ? code : int.Parse(uid).ToString("X6");

    /// <summary>The id a stored reply gives a new record, or the next free one when that is taken.</summary>
    static int Next(IEnumerable<JsonNode> records, string id, int given) =>
        Math.Max(given, records.Select(r => (int)r[id]).DefaultIfEmpty(0).Max() + 1);

    /// <summary>A head picture sent with ReviseHeadIcon (GET HeadIcon/UId.jpg), else null.</summary>
    byte[] Picture(string path)
    {
        lock (kept)
        {
            return kept.TryGetValue(path, out var picture) ? Convert.FromBase64String((string)picture) : null;
        }
    }
}
