/*
 * Static hub for the master-consultation screens: it keeps shared static state (current question
 * type, page counters, master lists, order lists, the order being chatted on) that its navigation
 * methods fill from server responses. Each navigation method hands BeginNavToLoadApi a request
 * action and a parser, and the parser writes the parsed data into these static fields. Paging
 * handlers append to Master_QTypePrices and pass only the new slice to the open window, so a
 * first-page navigation has to create that list before any later page arrives. Payment responses
 * with code -1 install a one-shot PayCallBack and open a web page at the returned payment URL.
 * SetOrderTell requests the online chat-room list and totals unread messages per order type for
 * badge display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BDFramework.Mgr;

using BDFramework.ScreenView;
using LitJson;
using BDFramework.Net;
using UnityEngine;
using UnityEngine.UI;

public class MasterHelper
{
    /// <summary>
    /// Total page count from the server. The master-list endpoints send it in ReturnCode and the
    /// chat query sends it in allPage. Every list response overwrites it, so it always belongs to
    /// whichever list loaded last.
    /// </summary>
    public static int AllPage = 0;
    /// <summary>
    /// Set to 1 here only, just before each first-page master request.
    /// </summary>
    public static int PageIndex;

    /// <summary>
    /// 分类Id
    /// </summary>
    public static int QTypeId;
    /// <summary>
    /// 分类名称
    /// </summary>
    public static string QTypeName;
    /// <summary>
    /// 预测提问ID
    /// </summary>
    public static int QId;
    /// <summary>
    /// 预测提问字
    /// </summary>
    public static string Question;
    /// <summary>
    /// 预测提问
    /// </summary>
    public static List<LC_T_Master_Question> Master_Questions;
    /// <summary>
    /// 大师集合
    /// </summary>
    public static List<LC_V_Master_QTypePrice> Master_QTypePrices;
    /// <summary>
    /// 未支付订单表
    /// </summary>
    public static List<MasterOrder> UnpaidOrders;
    /// <summary>
    /// 已支付订单表
    /// </summary>
    public static List<LC_T_Master_Order> Master_Orders;
    /// <summary>
    /// 正在聊天的人
    /// </summary>
    public static LC_T_Master_Order NowChatRoom;

    /// <summary>
    /// Opens FindDaShi and fetches question types only while Master_QuestionTypes is null or empty.
    /// Once it holds entries it is reused without a request. If the server returns an empty list,
    /// the next visit requests again.
    /// </summary>
    internal static void ToMasterQTypes()
    {
        if (Master_QuestionTypes == null || Master_QuestionTypes.Count == 0)
        {
            ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("FindDaShi", () =>
            {
                HttpHelper.instance.RequestPost("ds/GetQuestionTypes", "tid=0");
            }, (obj) =>
            {
                var result = obj as ApiResult;
                // The parser reads ReturnData straight into the list without checking ReturnCode,
                // then returns 0.
                Master_QuestionTypes = JsonMapper.ToObject<List<LC_T_Master_QuestionType>>(result.ReturnData);
                return 0;
            });
        }
        else
        {
            ScreenViewManager.instance.MainLayer.BeginNavTo("FindDaShi");
        }
    }

    /// <summary>
    /// 所有分类、所有询问类型、热门询问类型
    /// </summary>
    public static List<LC_T_Master_QuestionType> Master_QuestionTypes;
    /// <summary>
    /// 热门询问类型
    /// </summary>
    public static List<LC_T_Master_QuestionType> Master_HotQuestionType;

    /// <summary>
    /// Stores BackPage so that ReceiveDsBuyInteract can pass it to BeginToBackToNext after a
    /// purchase. It then loads page 1 of masters for the current QTypeId, so QTypeId must already
    /// be set, for example by ToMasterlist.
    /// </summary>
    internal static void ToChooseDaShi(int BackPage)
    {
        DsBuyInteractBackPage = BackPage;
        ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ChooseDaShi", () =>
        {
            PageIndex = 1;
            HttpHelper.instance.RequestPost("ds/SelectMaster", string.Format("QTypeId={0}&Page=1", QTypeId));
        },
        (obj) =>
        {
            var result = obj as ApiResult;
            // On this endpoint ReturnCode carries the total page count rather than a status, so
            // the parser has no error branch.
            AllPage = result.ReturnCode;
            // Replaces the list, so later pages delivered to ReceiveDsSelectMaster append to this
            // fresh first page.
            Master_QTypePrices = JsonMapper.ToObject<List<LC_V_Master_QTypePrice>>(result.ReturnData);
            return 0;
        });
    }

    /// <summary>
    /// Binds ReceiveDsGetMasters to the ds/GetMasters code for the page requests that follow. It
    /// then records the chosen question type and loads page 1 of its masters into a fresh
    /// Master_QTypePrices.
    /// </summary>
    internal static void ToMasterlist(int Id, string Name)
    {
        NetMessage.BlindCode("ds/GetMasters", ReceiveDsGetMasters, false);
        // Must be assigned before the request action runs, because that action builds its query
        // from this field. For example, Id 7 produces "QTypeId=7&Page=1".
        QTypeId = Id;
        QTypeName = Name;
        ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("DaShiList", () =>
        {
            PageIndex = 1;
            HttpHelper.instance.RequestPost("ds/GetMasters", string.Format("QTypeId={0}&Page=1", QTypeId));
        },
        (obj) =>
        {
            var result = obj as ApiResult;
            AllPage = result.ReturnCode;
            // As in ToChooseDaShi, the first page replaces the list, and ReceiveDsGetMasters
            // appends later pages to it.
            Master_QTypePrices = JsonMapper.ToObject<List<LC_V_Master_QTypePrice>>(result.ReturnData);
            return 0;
        });
    }
    /// <summary>
    /// 预测提问
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static int ReceiveDsGetQuestions(object obj)
    {
        // Returns 0 and stores the questions only when ReturnCode is 0. On any other code it shows
        // ReturnMessage as a toast, returns 1 and leaves Master_Questions unchanged.
        var result = obj as ApiResult;
        if (result.ReturnCode == 0)
        {
            Master_Questions = JsonMapper.ToObject<List<LC_T_Master_Question>>(result.ReturnData);
            return 0;
        }
        CommonUtil.Toast(result.ReturnMessage);
        return 1;
    }

    internal static void ReceiveDsBuyInteract(object obj)
    {
        // Handles three outcomes: 0 means paid from the balance, -1 means an external payment is
        // needed, and any other code just shows ReturnMessage.
        var result = obj as ApiResult;
        if (result.ReturnCode == 0)
        {
            // ReturnData holds the price as an integer string, and int.Parse throws on anything
            // else. For example, a Commission of 500 and a price of 120 leave 380.
            int price = int.Parse(result.ReturnData);
            UserData.instance.Commission -= price;
            CommonUtil.Toast("购买成功");
            // With both transforms null, the callback only refreshes
            // NetMessage.chatRoomMessageKeys and updates no badge.
            SetOrderTell(null, null);

            // Returns using the page saved by ToChooseDaShi, then opens ZiXunOrderList and loads
            // the user's orders. ReceiveDsGetOrders fills UnpaidOrders and Master_Orders from that
            // response.
            ScreenViewManager.instance.MainLayer.BeginToBackToNext(DsBuyInteractBackPage, () =>
            {
                ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ZiXunOrderList", () =>
                {
                    OTypeId = (int)MasterOrderTypeEnum.Interact;
                    HttpHelper.instance.RequestPost("ds/GetOrders", string.Format("UId={0}&OTypeId=1", UserData.instance.UserId));
                },
   (obj1) =>
   {
       ReceiveDsGetOrders(obj1);
       return 0;
   });
            });
        }
        else if (result.ReturnCode == -1)
        {
            // The -1 path defers the same refresh, return and order-list load into PayCallBack.
            // The callback nulls itself so it runs once. Unlike the 0 path, Commission is not
            // reduced locally.
            NetMessageProcessing.instance.PayCallBack = () =>
            {
                SetOrderTell(null, null);
                NetMessageProcessing.instance.PayCallBack = null;
                ScreenViewManager.instance.MainLayer.BeginToBackToNext(DsBuyInteractBackPage, () =>
                {
                    ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ZiXunOrderList", () =>
                    {
                        OTypeId = (int)MasterOrderTypeEnum.Interact;
                        HttpHelper.instance.RequestPost("ds/GetOrders", string.Format("UId={0}&OTypeId=1", UserData.instance.UserId));
                    },
       (obj1) =>
       {
           ReceiveDsGetOrders(obj1);
           return 0;
       });
                });
            };
            // ReturnData here is a PayBean, and its url becomes the address of WebviewPage under
            // the title 支付.
            PayBean payBean = JsonMapper.ToObject<PayBean>(result.ReturnData);
            UserData.instance.WebViewTitle = "支付";
            UserData.instance.WebViewUrl = payBean.url;
            CommonUtil.NextPage("WebviewPage");
        }
        else
        {
            CommonUtil.Toast(result.ReturnMessage);
        }
    }

    /// <summary>
    /// 大师详情
    /// </summary>
    internal static void ToDaShiDetail(object MasterId)
    {
        // MasterId is an object and is formatted into the query through its ToString. The current
        // user id is sent alongside, and the parsed result goes into DaShiDetail.
        ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("DaShiDetail", () =>
        {
            HttpHelper.instance.RequestPost("ds/GetMasterDetail", string.Format("MId={0}&UId={1}", MasterId, UserData.instance.UserId));
  },
    (obj) =>
    {
        var result = obj as ApiResult;
        DaShiDetail = JsonMapper.ToObject<LC_V_Master_QTypePrice>(result.ReturnData);
        return 0;
    });
    }

    public static LC_V_Master_QTypePrice DaShiDetail;
    /// <summary>
    /// Handler for later pages of the ds/SelectMaster list. It appends the page to the list that
    /// ToChooseDaShi created and hands only the new entries to the open Window_ChooseDaShi. It
    /// needs Master_QTypePrices to be non-null and that window to be open.
    /// </summary>
    public static void ReceiveDsSelectMaster(object obj)
    {
        var result = obj as ApiResult;
        AllPage = result.ReturnCode;
        List<LC_V_Master_QTypePrice> MP = JsonMapper.ToObject<List<LC_V_Master_QTypePrice>>(result.ReturnData);
        Master_QTypePrices.AddRange(MP);
        Window_ChooseDaShi._thisPage.ReceiveDsSelectMaster(MP);
    }

    /// <summary>
    /// Handler bound by ToMasterlist for later ds/GetMasters pages. It appends to
    /// Master_QTypePrices and gives only the new entries to the open Window_DaShiList. Like the
    /// other paging handler, it needs the list to exist already.
    /// </summary>
    public static void ReceiveDsGetMasters(object obj)
    {
        var result = obj as ApiResult;
        AllPage = result.ReturnCode;
        List<LC_V_Master_QTypePrice> MP = JsonMapper.ToObject<List<LC_V_Master_QTypePrice>>(result.ReturnData);
        Master_QTypePrices.AddRange(MP);
        Window_DaShiList._thisPage.ReceiveDsGetMasters(MP);
    }

    /// <summary>
    /// 获取订单
    /// </summary>
    /// <param name="obj"></param>
    internal static void ReceiveDsGetOrders(object obj)
    {
        // Replaces both order lists with the server's split into unpaid and paid orders.
        // ReturnCode is not checked.
        var result = obj as ApiResult;
        var DsGetOrders = JsonMapper.ToObject<DsGetOrdersModel>(result.ReturnData);
        UnpaidOrders = DsGetOrders.UnpaidOrders;
        Master_Orders = DsGetOrders.Master_Orders;
    }

    /// <summary>
    /// 购买订单，期待到原来页面更新数据
    /// </summary>
    /// <param name="obj"></param>
    internal static void ReceiveDsPayOrders(object obj)
    {
        // Only -1 leads to payment. Every other code, including 0, just shows ReturnMessage. When
        // the code is -1, ReturnMessage "1" chooses the chat follow-up and any other value chooses
        // the fill-in page.
        var result = obj as ApiResult;
        if (result.ReturnCode == -1)
        {
            if (result.ReturnMessage == "1")
            {
                // After payment, the callback clears itself, drops the paid order from
                // UnpaidOrders, goes back one page and asks the chat server for page 1 of that
                // order's messages on the Master plate.
                NetMessageProcessing.instance.PayCallBack = () =>
                {
                    NetMessageProcessing.instance.PayCallBack = null;
                    // NowChatRoom is read when the payment completes, not when this callback is
                    // built, so it must still hold the order being paid at that point.
                    UnpaidOrders.RemoveAll((n) => { return n.OrderNumber == NowChatRoom.OrderNumber; });//这个订单变已支付
                    ScreenViewManager.instance.MainLayer.BeginToBackToNext(1/*订单详情*/, () =>
                    {
                        #region 订单自动发送开场白
                        // The chat room is keyed by the order number, so the opening request goes
                        // to the conversation of the order just paid.
                        ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.GetMessage,
                           new System.Collections.Generic.Dictionary<int, object>
                    {
                       {(int)ChatRoomEnumCode.MessageKey,NowChatRoom.OrderNumber },
                       {(int)ChatRoomEnumCode.UserId,UserData.instance.UserId },
                       {(int)ChatRoomEnumCode.Page,1},
                       {(int)ChatRoomEnumCode.Plate,PlateEnumCode.Master.ToString() }
                    });
                        #endregion
                    });
                };
            }
            else
            {
                // Unlike the "1" branch, this one removes the order before clearing PayCallBack,
                // then goes back one page and opens ZiXunTianXiePage instead of requesting
                // messages.
                NetMessageProcessing.instance.PayCallBack = () =>
                {
                    UnpaidOrders.RemoveAll((n) => { return n.OrderNumber == NowChatRoom.OrderNumber; });//这个订单变已支付
                    NetMessageProcessing.instance.PayCallBack = null;
                    ScreenViewManager.instance.MainLayer.BeginToBackToNext(1/*订单详情*/, () =>
                    {
                        ScreenViewManager.instance.MainLayer.BeginNavTo("ZiXunTianXiePage");
                    });
                };
            }
            // Both branches share this step: they read the PayBean from ReturnData and show its
            // url in WebviewPage under the title 支付.
            PayBean payBean = JsonMapper.ToObject<PayBean>(result.ReturnData);
            UserData.instance.WebViewTitle = "支付";
            UserData.instance.WebViewUrl = payBean.url;
            CommonUtil.NextPage("WebviewPage");
        }
        else
        {
            CommonUtil.Toast(result.ReturnMessage);
        }
    }

    /// <summary>
    /// 订单类型
    /// </summary>
    public static int OTypeId;

    /// <summary>
    /// Binds a handler for chat-message responses of the Master plate. The key is "GetMessage"
    /// followed by the plate's integer value. The handler uses the response in one of two ways,
    /// depending on NetMessageProcessing.totalGamePage.WinCode. Both ways copy allPage into
    /// AllPage.
    /// </summary>
    internal static void ToZiXun()
    {
        NetMessage.BlindCode(string.Format("GetMessage{0}", (int)PlateEnumCode.Master), (obj) =>
        {
            var op = obj as OperationResponse;
            // When WinCode equals QueryChatMessage, the chat page is already open, so only its
            // message list is replaced and no navigation happens.
            if (NetMessageProcessing.totalGamePage.WinCode == (int)SingleReturnCode.QueryChatMessage)//聊天室查询
            {
                var chatRoomMessageKey = JsonMapper.ToObject<ChatRoomMessageKey>(op.ReturnData);
                AllPage = chatRoomMessageKey.allPage;
                Window_ZiXunChatPage._thisPage.SetMessages(chatRoomMessageKey.chatRoomMessages);
            }
            else
            {
                // Otherwise the whole room is stored in NetMessage.chatRoomMessageKey before
                // ZiXunChatPage opens.
                NetMessage.chatRoomMessageKey = JsonMapper.ToObject<ChatRoomMessageKey>(op.ReturnData);
                AllPage = NetMessage.chatRoomMessageKey.allPage;
                ScreenViewManager.instance.MainLayer.BeginNavTo("ZiXunChatPage");
            }
        }, false);
    }

    /// <summary>
    /// 买道具返回页面
    /// </summary>
    public static int DsBuyInteractBackPage;

    /// <summary>
    /// 重设订单小红点
    /// </summary>
    /// <param name="transform_zixun">咨询</param>
    /// <param name="transform_wenda">问答</param>
    private static void SetOrderTell(Transform transform_zixun, Transform transform_wenda)
    {
        ConnecteManager.instance.MsgCallBack = (newdata) =>
        {
            // Clears itself first, so a later message does not run this handler again.
            ConnecteManager.instance.MsgCallBack = null;
            NetMessage.chatRoomMessageKeys = JsonMapper.ToObject<List<ChatRoomMessageKey>>(newdata.ReturnData);
            if (transform_wenda != null)//问答
            {
                // Adds up UnreadNumber over the rooms whose SecondType is Interact. For example,
                // rooms with 2 and 3 unread give 5, and an empty list gives 0.
                int count = NetMessage.chatRoomMessageKeys.FindAll((n) => { return n.SecondType == (int)MasterOrderTypeEnum.Interact; }).Sum((n) =>
                {
                    return n.UnreadNumber;
                });
                if (count > 0)
                {
                    // Child 2 is the badge and its child 0 holds the Text. The badge is shown with
                    // the count only when the total is above 0, and is hidden otherwise.
                    transform_wenda.GetChild(2).gameObject.SetActive(true);
                    transform_wenda.GetChild(2).GetChild(0).GetComponent<Text>().text = count.ToString();
                }
                else
                {
                    transform_wenda.GetChild(2).gameObject.SetActive(false);
                }
            }
            if (transform_zixun != null)//咨询
            {
                // Same counting as the wenda badge, but over rooms whose SecondType is Immediate.
                int count = NetMessage.chatRoomMessageKeys.FindAll((n) => { return n.SecondType == (int)MasterOrderTypeEnum.Immediate; }).Sum((n) =>
                {
                    return n.UnreadNumber;
                });
                if (count > 0)
                {
                    transform_zixun.GetChild(2).gameObject.SetActive(true);
                    transform_zixun.GetChild(2).GetChild(0).GetComponent<Text>().text = count.ToString();
                }
                else
                {
                    transform_zixun.GetChild(2).gameObject.SetActive(false);
                }
            }
        };
        ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.ChatRoomOnLine, new System.Collections.Generic.Dictionary<int, object> {
                {(int)ChatRoomEnumCode.Plate,PlateEnumCode.Master.ToString()},
                {(int)ChatRoomEnumCode.UserId,UserData.instance.UserId}
             });
    }
}

///There are some Model
///

/// <summary>
///预测提问
/// </summary>
public class LC_T_Master_Question
{

    public LC_T_Master_Question()
    {

    }
    /// <summary>
    /// 编号
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; set; }

    /// <summary>
    /// 热度
    /// </summary>
    public int Heat { get; set; }

    /// <summary>
    /// 询问类型编号
    /// </summary>
    public int QTypeId { get; set; }

    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; set; }
}


/// <summary>
/// 大师展示
/// </summary>
public class LC_V_Master_QTypePrice
{

    public LC_V_Master_QTypePrice()
    {
    }

    /// <summary>
    /// 态度评分
    /// </summary>
    public decimal ScoreAttitude { get; set; }
    /// <summary>
    /// 回复评分
    /// </summary>
    public decimal ScoreReply { get; set; }
    /// <summary>
    /// 质量评分
    /// </summary>
    public decimal ScoreQuality { get; set; }
    /// <summary>
    /// 评论人数
    /// </summary>
    public int CommentNumber { get; set; }
    /// <summary>
    /// 身份
    /// </summary>
    public int MasterIdentity { get; set; }
    /// <summary>
    /// 是否开放互动接取
    /// </summary>
    public bool IsOrderTakingHd { get; set; }
    /// <summary>
    /// 是否开放咨询类型接取
    /// </summary>
    public bool IsOrderTakingJs { get; set; }
    /// <summary>
    /// 是否关注
    /// </summary>
    public int FollowId { get; set; }
    /// <summary>
    /// 定价ID
    /// </summary>
    public int PriceId { get; set; }
    /// <summary>
    /// 互动价格(课堂互动)
    /// </summary>
    public int HdPrice { get; set; }
    /// <summary>
    /// 咨询价格
    /// </summary>
    public int ZxPrice { get; set; }
    /// <summary>
    /// 当价格录入给出ID
    /// </summary>
    public int QTypeId { get; set; }
    /// <summary>
    /// 接单数
    /// </summary>
    public int OrderNumber { get; set; }
    /// <summary>
    /// 被关注数
    /// </summary>
    public int FollowNumber { get; set; }
    /// <summary>
    /// 执业年限
    /// </summary>
    public decimal WorkYear { get; set; }
    /// <summary>
    /// 回复速度
    /// </summary>
    public int ReplySpeed { get; set; }
    /// <summary>
    /// 擅长
    /// </summary>
    public string Skill { get; set; }
    /// <summary>
    /// 回复速度和回复质量加和平均
    /// </summary>
    public decimal Score { get; set; }
    /// <summary>
    /// 大师头像
    /// </summary>
    public string MasterIcon { get; set; }
    /// <summary>
    /// 大师照片
    /// </summary>
    public string MasterPhoto { get; set; }
    /// <summary>
    /// 评论
    /// </summary>
    public string Comment { get; set; }
    /// <summary>
    /// 大师名称
    /// </summary>
    public string MasterName { get; set; }
    public bool IsOnLine { get; set; }
    /// <summary>
    /// 大师编号
    /// </summary>
    public int MasterId { get; set; }
    /// <summary>
    /// 用户编号
    /// </summary>
    public int MasterUserId { get; set; }
    /// <summary>
    /// 简介
    /// </summary>
    public string MasterIntro { get; set; }

    /// <summary>
    /// 全部定价
    /// </summary>
    public List<LC_V_Master_Price> lC_V_Master_Prices { get; set; }

    /// <summary>
    /// 评论 
    /// </summary>
    public List<LC_V_Master_Comment> lC_V_Master_Comments { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreateTime { get; set; }

}

/// <summary>
/// 大师评论
/// </summary>
public class LC_V_Master_Comment
{

    public LC_V_Master_Comment()
    {

    }
    public int UserId { get; set; }

    /// <summary>
    /// 编号
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// 询问类型名称
    /// </summary>
    public string QuestionType { get; set; }

    /// <summary>
    /// 评论
    /// </summary>
    public string Comment { get; set; }
    public string NickName { get; set; }
    public string HeadIcon { get; set; }
}

/// <summary>
/// 未支付订单视图
/// </summary>
public class MasterOrder
{

    public MasterOrder()
    {

    }
    /// <summary>
    /// 综合评分
    /// </summary>
    public decimal Score { get; set; }
    /// <summary>
    /// 订单类型(必需类型为询问类型下咨询价格不为0的大师)0是预测1是咨询
    /// </summary>
    public int OrderType { get; set; }

    /// <summary>
    /// 订单编号
    /// </summary>
    public string OrderNumber { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// 询问类型编号
    /// </summary>
    public int QTypeId { get; set; }

    public int QId { get; set; }
    /// <summary>
    /// 询问类型名称
    /// </summary>
    public string QTypeName { get; set; }

    /// <summary>
    /// 大师编号
    /// </summary>
    public int MasterId { get; set; }

    /// <summary>
    /// 大师用户编号
    /// </summary>
    public int MasterUserId { get; set; }

    /// <summary>
    /// 大师名称
    /// </summary>
    public string MasterUserName { get; set; }
    /// <summary>
    /// 大师头像
    /// </summary>
    public string MasterIcon { get; set; }

    /// <summary>
    /// 姓名
    /// </summary>
    public string Qname { get; set; }

    /// <summary>
    /// 性别
    /// </summary>
    public string Qsex { get; set; }

    /// <summary>
    /// 出生年月
    /// </summary>
    public string Qbirthdate { get; set; }

    /// <summary>
    /// 出生地
    /// </summary>
    public string Qaddress { get; set; }

    /// <summary>
    /// 其他信息
    /// </summary>
    public string Qrandom { get; set; }

    /// <summary>
    /// 价格
    /// </summary>
    public int Price { get; set; }

    /// <summary>
    /// 所测问题
    /// </summary>
    public string Question { get; set; }
    /// <summary>
    /// 委托方编号
    /// </summary>
    public int UserId { get; set; }

    /// <summary>
    /// 委托方名称
    /// </summary>
    public string UserName { get; set; }
    public string HeadIcon { get; set; }
}

/// <summary>
/// Shape of the ds/GetOrders ReturnData. ReceiveDsGetOrders copies both lists into MasterHelper's
/// static fields.
/// </summary>
public class DsGetOrdersModel
{

    public DsGetOrdersModel()
    {

    }

    /// <summary>
    /// 未支付
    /// </summary>
    public List<MasterOrder> UnpaidOrders { get; set; }
    /// <summary>
    /// 已支付
    /// </summary>
    public List<LC_T_Master_Order> Master_Orders { get; set; }
}

/// <summary>
/// 已支付订单表
/// </summary>
public class LC_T_Master_Order
{

    public LC_T_Master_Order()
    {

    }
    /// <summary>
    /// 评分
    /// </summary>
    public decimal Score { get; set; }

    /// <summary>
    /// 所测问题
    /// </summary>
    public string Question { get; set; }

    /// <summary>
    /// 信息完整
    /// </summary>
    public bool IsDataIntact { get; set; }

    /// <summary>
    /// 订单编号
    /// </summary>
    public string OrderNumber { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// 大师名称
    /// </summary>
    public string MasterName { get; set; }
    /// <summary>
    /// 大师图标
    /// </summary>
    public string MasterIcon { get; set; }

    /// <summary>
    /// 价格
    /// </summary>
    public int Price { get; set; }

    /// <summary>
    /// 姓名
    /// </summary>
    public string Qname { get; set; }

    /// <summary>
    /// 性别
    /// </summary>
    public string Qsex { get; set; }

    /// <summary>
    /// 出生年月
    /// </summary>
    public string Qbirthdate { get; set; }

    /// <summary>
    /// 出生地
    /// </summary>
    public string Qaddress { get; set; }

    /// <summary>
    /// 其他信息
    /// </summary>
    public string Qrandom { get; set; }
    /// <summary>
    /// 问题类型Name
    /// </summary>
    public string QTypeName { get; set; }
    /// <summary>
    /// 订单类型(预测/咨询)
    /// </summary>
    public int OrderType { get; set; }
    /// <summary>
    /// 回答结束
    /// </summary>
    public bool IsEnd { get; set; }
    /// <summary>
    /// 已评论
    /// </summary>
    public bool IsComment { get; set; }

    /// <summary>
    /// 已出预测书
    /// </summary>
    public bool IsStatement { get; set; }
    /// <summary>
    /// 大师的用户ID
    /// </summary>
    public int MasterUserId { get; set; }
    /// <summary>
    /// 委托方UserID
    /// </summary>
    public int UserId { get; set; }

    /// <summary>
    /// 委托方昵称
    /// </summary>
    public string NickName { get; set; }
    /// <summary>
    /// 委托方图标
    /// </summary>
    public string HeadIcon { get; set; }
}

/// <summary>
/// 询问类型
/// </summary>
public class LC_T_Master_QuestionType
{

    public LC_T_Master_QuestionType()
    {

    }

    /// <summary>
    /// 问题大类型
    /// </summary>
    public int QBigId { get; set; }

    /// <summary>
    /// 编号
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 介绍
    /// </summary>
    public string Intro { get; set; }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; set; }
}

/// <summary>
/// Element type of LC_V_Master_QTypePrice.lC_V_Master_Prices, with one price row per question type
/// for a master.
/// </summary>
public class LC_V_Master_Price
{
    /// <summary>
    /// 定价编号
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// 大师编号
    /// </summary>
    public int MasterId { get; set; }
    /// <summary>
    /// 询问类型编号
    /// </summary>
    public int QTypeId { get; set; }
    /// <summary>
    /// 互动价格(课堂互动)
    /// </summary>
    public int HdPrice { get; set; }
    /// <summary>
    /// 咨询价格
    /// </summary>
    public int ZxPrice { get; set; }
    /// <summary>
    /// 询问类型名称
    /// </summary>
    public string QTypeName { get; set; }
    /// <summary>
    /// 询问类型图标
    /// </summary>
    public string Icon { get; set; }
    /// <summary>
    /// 说明
    /// </summary>
    public string Detail { get; set; }
}
/// <summary>
/// 推广信息
/// </summary>
public class SpreadInfoModel
{

    public SpreadInfoModel()
    {

    }
    /// <summary>
    /// 累积
    /// </summary>
    public decimal AllMoney { get; set; }
    /// <summary>
    /// 可提现
    /// </summary>
    public decimal CanMoney { get; set; }
    /// <summary>
    /// 级别
    /// </summary>
    public int Grade { get; set; }
    /// <summary>
    /// 社会
    /// </summary>
    public int MemberNumber1 { get; set; }
    /// <summary>
    /// 个人
    /// </summary>
    public int MemberNumber2 { get; set; }
    /// <summary>
    /// 不可提现
    /// </summary>
    public decimal CanNotMoney { get; set; }
    /// <summary>
    /// 【主推广码】
    /// </summary>
    public string InviteCode { get; set; }
    /// <summary>
    /// 【我的注册】我的注册总人数 
    /// </summary>
    public string MyRegisterCount { get; set; }
    /// <summary>
    /// 【主推广码】 我的推广总码数
    /// </summary>
    public string MySpreadCount { get; set; }
    /// <summary>
    /// （与以上相同码将会删除） 推广所有码数
    /// </summary>
    public string AllSpreadCount { get; set; }
    /// <summary>
    /// 【推广人数】 推广人数总数
    /// </summary>
    public string AllMembersCount { get; set; }
    /// <summary>
    /// 【我的推广】 今日推广收益
    /// </summary>
    public string TodayProfit { get; set; }
    /// <summary>
    /// 【我的推广】 昨日推广收益
    /// </summary>
    public string YesterdayProfit { get; set; }
    /// <summary>
    /// 【奖励详单】 本月部落消耗金额
    /// </summary>
    public string TeamSpend { get; set; }
    /// <summary>
    /// 【奖励详单】 本月部落奖励金额
    /// </summary>
    public string TeamReward { get; set; }

}
