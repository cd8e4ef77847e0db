/*
 * Window listing the user's consultation orders from the MasterHelper caches, with four toggle
 * tabs. Init tints the bars and the tab underlines, wires the tabs, renders the "All" view once,
 * and sets the title from MasterHelper.OTypeId. GetOrders rebuilds the list by cloning a template
 * row. It adds one row per unpaid order for WaitPay and All, and one row per Master_Orders entry
 * filtered by IsEnd for InPay, End and All. Tapping an unpaid row copies it into NowChatRoom and
 * posts "ds/PayOrders". Tapping a paid row requests its chat messages when its details are
 * complete, and opens the form page otherwise. Unread badges come from
 * NetMessage.chatRoomMessageKeys, and a missing entry is created while the list renders.
 */
using BDFramework.Net;
using BDFramework.UI;
using BDFramework.ScreenView;

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// UI绑定代码NativeRes/UI/Windows/ZiXunOrderList
/// </summary>
[UI((int)(WinEnum.ZiXunOrderList),"Windows/ZiXunOrderList")]
public class Window_ZiXunOrderList : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/title")]
    public Text txt_title;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("Founction/daizhifu")]
    public Toggle Toggle_daizhifu;

    [TransformPath("Founction/jinxingzhong")]
    public Toggle Toggle_JXZ;

    [TransformPath("Founction/yiwancheng")]
    public Toggle Toggle_YWC;

    [TransformPath("Founction/quanbu")]
    public Toggle Toggle_QB;

    [TransformPath("Founction/daizhifu/Background/Checkmark")]
    public Image line_daizhifu;

    [TransformPath("Founction/jinxingzhong/Background/Checkmark")]
    public Image line_JXZ;

    [TransformPath("Founction/yiwancheng/Background/Checkmark")]
    public Image line_YWC;

    [TransformPath("Founction/quanbu/Background/Checkmark")]
    public Image line_QB;

    /// <summary>
    /// Template row cloned for each order. Its children are read by index: 0 order number, 1
    /// status, 3 head image, 4 question or type, 5 master name, 6 time, 7 price, 8 unread badge
    /// with its count text in child 0.
    /// </summary>
    [TransformPath("ScrollView/Viewport/item")]
    public Transform transform_item;

    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;

    /// <summary>
    /// Placeholder that is active when the selected tab has no rows.
    /// </summary>
    [TransformPath("ScrollView/Viewport/NoData")]
    public Transform transform_NoData;

    public Window_ZiXunOrderList(string path) : base(path)
    {
        
    }

    public override void Init()
    {
        base.Init();

        Color NowCorlor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = NowCorlor;
        TitleBar.color = NowCorlor;
        line_daizhifu.color = NowCorlor;
        line_JXZ.color = NowCorlor;
        line_YWC.color = NowCorlor;
        line_QB.color = NowCorlor;

        btn_back.AddClickEvent(()=> {

            CommonUtil.BackPage();
        });

        // Each tab reloads only when it turns on, so one switch between tabs runs GetOrders once.
        Toggle_daizhifu.onValueChanged.AddListener((obj) => {

            if(obj)
            {
                GetOrders((int)MasterOrderStatus.WaitPay);
            }
        });

        Toggle_JXZ.onValueChanged.AddListener((obj) => {

            if (obj)
            {
                GetOrders((int)MasterOrderStatus.InPay);
            }
        });

        Toggle_YWC.onValueChanged.AddListener((obj) => {

            if (obj)
            {
                GetOrders((int)MasterOrderStatus.End);
            }
        });

        Toggle_QB.onValueChanged.AddListener((obj) => {

            if (obj)
            {
                GetOrders((int)MasterOrderStatus.All);
            }
        });

        // Draws the "All" view at start, whichever toggle the prefab has on.
        GetOrders((int)MasterOrderStatus.All);

        // Only an OTypeId equal to Immediate gets "即时咨询订单"; any other value shows "互动问答订单".
        if(MasterHelper.OTypeId==Convert.ToInt32(MasterOrderTypeEnum.Immediate))
        {
            txt_title.text = "即时咨询订单";
        }
        else
        {
            txt_title.text = "互动问答订单";
        }
      
    }

    /// <summary>
    /// Rebuilds the rows for one MasterOrderStatus passed as an int. WaitPay shows only unpaid
    /// orders, InPay and End show paid orders filtered by IsEnd, and All shows unpaid orders
    /// followed by every paid order.
    /// </summary>
    void GetOrders(int status)
    {
        //清空
        for(int i=0;i< transform_Content.childCount;i++)
        {
            // Object.Destroy takes effect only after the current frame, so childCount does not
            // shrink during the loop and index i reaches each old row once.
            GameObject.Destroy(transform_Content.GetChild(i).gameObject);
        }
        if (status == Convert.ToInt32(MasterOrderStatus.WaitPay) || status == Convert.ToInt32(MasterOrderStatus.All))
        {
            // Only final for WaitPay; for All the placeholder is decided again further down.
            if (MasterHelper.UnpaidOrders.Count == 0)
            {
                transform_NoData.gameObject.SetActive(true);
            }
            else
            {
                transform_NoData.gameObject.SetActive(false);
            }

            foreach (var item in MasterHelper.UnpaidOrders)
            {
                var obj = GameObject.Instantiate(transform_item);
                obj.GetChild(0).GetComponent<Text>().text = string.Format("订单号：{0}", item.OrderNumber);
                obj.GetChild(1).GetComponent<Text>().text = "未付款";

                CommonUtil.ShowHead(item.MasterIcon, item.MasterUserId.ToString(), obj.GetChild(3).GetComponent<RoundedRawImage>());
                // Interact orders show their question text, and every other type shows QTypeName.
                obj.GetChild(4).GetComponent<Text>().text = item.OrderType == Convert.ToInt32(MasterOrderTypeEnum.Interact) ? item.Question : item.QTypeName;
                obj.GetChild(5).GetComponent<Text>().text = item.MasterUserName;
                obj.GetChild(6).GetComponent<Text>().text = item.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
                obj.GetChild(7).GetComponent<Text>().text = string.Format("￥{0}", item.Price);
                // Unpaid rows never show an unread badge.
                obj.GetChild(8).gameObject.SetActive(false);
                obj.GetComponent<UIMessageButton>().AddClickEvent(() => {

                    // A new object built from the unpaid row, with IsDataIntact false, so the
                    // confirm and form pages read these fields. MasterUserId, OrderType and Qsex
                    // are not copied into it.
                    MasterHelper.NowChatRoom= new LC_T_Master_Order() {

                        CreateTime=item.CreateTime,
                        IsDataIntact=false,
                        MasterIcon=item.MasterIcon,
                        MasterName=item.MasterUserName,
                        Price=item.Price,
                        OrderNumber=item.OrderNumber,
                        Question=item.Question,
                        Qaddress=item.Qaddress,
                        Qbirthdate=item.Qbirthdate,
                        Qname=item.Qname,
                        Qrandom=item.Qrandom,
                        QTypeName=item.QTypeName,
                        Score=item.Score

                    };
                    // The channel here is always the platform one (AndroidPay or IOSPay); the
                    // YongJin choice exists only on the confirm page.
                    HttpHelper.instance.RequestPost("ds/PayOrders", string.Format("uid={0}&OTypeId={1}&OId={2}&DeviceType={3}", UserData.instance.UserId, item.OrderType, item.OrderNumber, Application.platform == RuntimePlatform.Android ? (int)PayManufacturerEnum.AndroidPay : (int)PayManufacturerEnum.IOSPay));
                });
                obj.name = item.OrderNumber.ToString();
                obj.gameObject.SetActive(true);
                // Passing false keeps the template's local layout instead of its world position.
                obj.SetParent(transform_Content, false);
            }
        }

        // WaitPay ends after the unpaid section.
        if (status == Convert.ToInt32(MasterOrderStatus.WaitPay))
        {
            return;
        }

        List<LC_T_Master_Order> tempChatRooms = null;
        switch (status)
        {
            // InPay keeps orders with IsEnd false and End keeps those with IsEnd true; both come
            // back as new lists from FindAll.
            case (int)MasterOrderStatus.InPay:
                tempChatRooms = MasterHelper.Master_Orders.FindAll(n => n.IsEnd == false);
                break;

            case (int)MasterOrderStatus.End:
                tempChatRooms = MasterHelper.Master_Orders.FindAll(n => n.IsEnd == true);
                break;

            default:
                // All, and any other status value, uses the cached list itself rather than a copy.
                tempChatRooms = MasterHelper.Master_Orders;
                break;
        }

        // For All the placeholder appears only when both lists are empty. Example: All with 0 paid
        // and 2 unpaid gives true && (false || false), so it stays hidden. InPay with 0 matches
        // shows it.
        if (tempChatRooms.Count == 0 && (status != Convert.ToInt32(MasterOrderStatus.All) || MasterHelper.UnpaidOrders.Count == 0))
        {
             transform_NoData.gameObject.SetActive(true);
        }
        else
        {
            transform_NoData.gameObject.SetActive(false);
        }
     

        foreach (var item in tempChatRooms)
        {
            var obj = GameObject.Instantiate(transform_item);
            obj.GetChild(0).GetComponent<Text>().text = string.Format("订单号：{0}", item.OrderNumber);
            // IsEnd wins first, giving "已完成"; otherwise IsDataIntact gives "进行中", and anything
            // else gives "请完善".
            obj.GetChild(1).GetComponent<Text>().text = item.IsEnd ? "已完成" : item.IsDataIntact ? "进行中" : "请完善";

            CommonUtil.ShowHead(item.MasterIcon, item.MasterUserId.ToString(), obj.GetChild(3).GetComponent<RoundedRawImage>());
            obj.name = item.OrderNumber.ToString();
            obj.GetChild(4).GetComponent<Text>().text = item.OrderType == Convert.ToInt32(MasterOrderTypeEnum.Interact) ? item.Question : item.QTypeName;
            // Paid rows use MasterName, whereas unpaid rows use MasterUserName.
            obj.GetChild(5).GetComponent<Text>().text = item.MasterName;
            obj.GetChild(6).GetComponent<Text>().text = item.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
            obj.GetChild(7).GetComponent<Text>().text = string.Format("￥{0}", item.Price);
         
           
            int tempChatRoomMessageKeyCount = 0;

            // Looks up the chat entry whose MessageKey equals the order number.
            var tempChatRoom = NetMessage.chatRoomMessageKeys.Find(n => n.MessageKey == item.OrderNumber);

            if (tempChatRoom == null)
            {
                tempChatRoom = new ChatRoomMessageKey()
                {
                    SecondType = item.OrderType,
                     MessageKey=item.OrderNumber,
                     CreateTime=DateTime.Now,chatRoomMessages=new List<ChatRoomMessage>()

                };

                // After this loop every paid order listed has an entry, and a new one starts with
                // a badge count of 0.
                NetMessage.chatRoomMessageKeys.Add(tempChatRoom);
            }
            else
            {

                tempChatRoomMessageKeyCount = tempChatRoom.UnreadNumber;
            }

            // A count of 0 hides the badge; any other value shows it with the number.
            if (tempChatRoomMessageKeyCount == 0)
            {
                obj.GetChild(8).gameObject.SetActive(false);
            }
            else
            {

                obj.GetChild(8).gameObject.SetActive(true);
                obj.GetChild(8).GetChild(0).GetComponent<Text>().text = tempChatRoomMessageKeyCount.ToString();
            }

            obj.GetComponent<UIMessageButton>().AddClickEvent(()=> {

                // Stores the same object that is in Master_Orders, not a copy, so the form page's
                // writes to NowChatRoom (the Q fields and IsDataIntact) change this list's record
                // as well.
                MasterHelper.NowChatRoom = item;

                if (item.IsDataIntact)
                {
                    // Requests page 1 of messages on the Master plate, keyed by the order number.
                    ConnecteManager.instance.OnOperationRequest(Convert.ToInt32(OptCode.ChatRoom), Convert.ToInt32(ChatRoomEnum.GetMessage),
                        new System.Collections.Generic.Dictionary<int, object> {
                     { (int)ChatRoomEnumCode.UserId,UserData.instance.UserId },
                     { (int)ChatRoomEnumCode.MessageKey,item.OrderNumber},
                    { (int)ChatRoomEnumCode.Page,1},
                     { (int)ChatRoomEnumCode.Plate ,PlateEnumCode.Master.ToString() }

                        });
                }
                else
                {
                    // Only ReceiveDsBuyInteract reads this; the form page steps back one page itself.
                    MasterHelper.DsBuyInteractBackPage = 2;
                    // An order with incomplete details opens the form page instead of the chat.
                    ScreenViewManager.instance.MainLayer.BeginNavTo("ZiXunTianXiePage");
                }
                
            });

            // The clone is activated whatever the template's active state is.
            obj.gameObject.SetActive(true);
            obj.SetParent(transform_Content, false);
        }
    }

    /// <summary>
    /// Destroy, Close and Update only pass through to AWindow.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Update()
    {
        base.Update();
    }

   
}
