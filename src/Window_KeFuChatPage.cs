/*
 * Runs a two-tab chat page: a KeFu conversation and a read-only notice list sit side by side
 * inside FunContent, which slides by 360 either way to switch tabs. Init requests page 1 of the
 * KeFu history. Replies arrive in GetMessage, which builds bubbles from the hidden mine and other
 * templates and adds a LoadMore button while pages remain. Sent text goes out over
 * ConnecteManager, and the echoed message comes back through SendMessage, which appends one
 * bubble. Layout rebuilds are deferred through 0.1-second zero-rotation tweens.
 */
using BDFramework.Net;
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.KeFuChatPage, "Windows/KeFuChatPage")]
public class Window_KeFuChatPage : AWindow
{
    //Contact us
    //联系我们
    #region ui variable define

    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("KeFu")]
    public UIMessageButton btn_KeFu;

    [TransformPath("TongZhi")]
    public UIMessageButton btn_TongZhi;

    [TransformPath("FunContent")]
    public RawImage FunContent;

    [TransformPath("FunContent/ScrollViewKeFu/Viewport/mine")]
    public Transform transform_my;

    [TransformPath("FunContent/ScrollViewKeFu/Viewport/Content")]
    public Transform transform_Content;

    [TransformPath("FunContent/ScrollViewKeFu/Scrollbar")]
    public Scrollbar transform_Scrollbart;

    [TransformPath("FunContent/ScrollViewKeFu/Viewport/other")]
    public Transform transform_other;

    [TransformPath("FunContent/ScrollViewKeFu/Viewport/LoadMore")]
    public Transform transform_LoadMore;

    [TransformPath("FunContent/Auto")]
    public VerticalLayoutGroup layout_Auto;

    [TransformPath("FunContent/Auto/SendMsg/Send")]
    public UIMessageButton btn_Send;

    [TransformPath("FunContent/Auto/SendMsg/InputField")]
    public InputField txt_Xiaoxi;

    [TransformPath("FunContent/ScrollViewTongZhi/Viewport/Content")]
    public Transform transform_TZ_Content;

    [TransformPath("FunContent/ScrollViewTongZhi/Viewport/Item")]
    public Transform transform_TZ_Item;

    //状态数据改变的值颜色
    private Color skinColor;
    /// <summary>
    /// Name of the current tab, sent as the Plate field of every request. ClickKeFu and
    /// ClickTongZhi switch it.
    /// </summary>
    private string Plate = PlateEnumCode.KeFu.ToString();

    /// <summary>
    /// Cleared on the first TongZhi click, so notices are requested only once per window instance.
    /// </summary>
    private bool IsFirst = true;

    /// <summary>
    /// 聊天记录分页index
    /// </summary>
    public static int IndexPage;

    //引用本页面
    public static Window_KeFuChatPage _thisPage;

    #endregion

    public Window_KeFuChatPage(string path) : base(path) { }

    public override void Init()
    {
        base.Init();
        // IndexPage is static, so it must be reset here; otherwise a reopened page would continue
        // from the previous page count.
        IndexPage = 1;
        _thisPage = this;

        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        btn_KeFu.transform.Find("title").GetComponent<Text>().color = skinColor;
        btn_KeFu.transform.Find("pointer").GetComponent<Image>().color = skinColor;
        btn_TongZhi.transform.Find("pointer").GetComponent<Image>().color = skinColor;
        btn_Send.GetComponent<RoundedRawImage>().color = skinColor;

        btn_back.AddClickEvent(() => {
            CommonUtil.BackPage();
        });

        btn_KeFu.AddClickEvent(ClickKeFu);
        btn_TongZhi.AddClickEvent(ClickTongZhi);

        // Requests page 1 of the KeFu history. ScreenView_KeFuChatPage routes the reply to
        // GetMessage.
        ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.GetMessage, new Dictionary<int, object>() {
            {(int)ChatRoomEnumCode.MessageKey,NetMessageProcessing.instance.GetChatRoomKey(1)},
            {(int)ChatRoomEnumCode.UserId,UserData.instance.UserId},
            {(int)ChatRoomEnumCode.Page,1},
                {(int)ChatRoomEnumCode.Plate,Plate }});

        // An empty input only shows a toast. Otherwise the text is posted, and the field is
        // cleared later in SendMessage, when the server echoes the message back with this user as
        // Sender.
        btn_Send.AddClickEvent(() => {
            if (string.IsNullOrEmpty(txt_Xiaoxi.text))
            {
                CommonUtil.Toast("请输入要发送的内容");
            }
            else
            {
                ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.SendMessage, new Dictionary<int, object>() {
            {(int)ChatRoomEnumCode.UserId,UserData.instance.UserId},
            {(int)ChatRoomEnumCode.MessageKey,NetMessageProcessing.instance.GetChatRoomKey(1)},
            {(int)ChatRoomEnumCode.Message,txt_Xiaoxi.text},
                {(int)ChatRoomEnumCode.Plate,Plate},
            {(int)ChatRoomEnumCode.MsgType,0}});
            }
            // Rotating to zero over 0.1 s leaves an unrotated object unchanged and acts as a short
            // delay, so the bar is rebuilt after its content has settled.
            layout_Auto.transform.DORotate(new Vector3(0f, 0f, 0f), .1f).OnComplete(() =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(layout_Auto.GetComponent<RectTransform>());
            });
        });
        layout_Auto.transform.DORotate(new Vector3(0f, 0f, 0f), .1f).OnComplete(() =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(layout_Auto.GetComponent<RectTransform>());
        });

        // Runs the same delayed rebuild whenever editing of the input ends, so the send bar is
        // laid out again.
        txt_Xiaoxi.onEndEdit.AddListener((value) =>
        {
            Debug.LogError("借宿编辑");
            layout_Auto.transform.DORotate(new Vector3(0f, 0f, 0f), .1f).OnComplete(() =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(layout_Auto.GetComponent<RectTransform>());
            });
        }
        );

    }



    /// <summary>
    /// 获取消息
    /// </summary>
    /// <param name="chatRoomMessageKey"></param>
    internal void GetMessage(ChatRoomMessageKey chatRoomMessageKey)
    {
        // Kept in NetMessage so that SendMessage can look up head icons from the same Mambers
        // list.
        NetMessage.chatRoomMessageKey = chatRoomMessageKey;
        // Messages are taken newest first and each is put at sibling index 0, which leaves the
        // oldest at the top. For example, send times 3, 2, 1 give [3], then [2,3], then [1,2,3].
        // Later pages insert their messages above those already shown.
        foreach (var item in chatRoomMessageKey.chatRoomMessages.OrderByDescending(n => n.SendTime))
        {
            if (item.Sender == UserData.instance.UserId)
            {
                Transform item_my = UnityEngine.Object.Instantiate(transform_my);
                var t = item_my.GetChild(0).GetChild(0).GetComponent<Text>();
                // Text longer than 14 characters gets a fixed width of 450 and stops fitting
                // horizontally, so it wraps. Shorter text keeps the width the fitter gives it.
                if (item.Message.Length > 14)
                {
                    t.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 0);
                    t.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                }
                t.text = item.Message;
                CommonUtil.ShowHead(UserData.instance.HeadIcon, UserData.instance.UserId.ToString(), item_my.GetChild(1).GetComponent<RoundedRawImage>());
                LayoutRebuilder.ForceRebuildLayoutImmediate(item_my.GetComponent<RectTransform>());
                item_my.gameObject.SetActive(true);
                // Passing false keeps the template's local layout values, so Content's layout
                // decides the position.
                item_my.SetParent(transform_Content, false);
                item_my.SetSiblingIndex(0);
            }
            else
            {

                Transform item_my = UnityEngine.Object.Instantiate(transform_other);
                var t = item_my.GetChild(1).GetChild(0).GetComponent<Text>();
                if (item.Message.Length > 14)
                {
                    t.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 0);
                    t.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                }
                t.text = item.Message;
                // The sender's head icon comes from Mambers. Every sender must appear there,
                // because the result of Find is used directly.
                CommonUtil.ShowHead(NetMessage.chatRoomMessageKey.Mambers.Find(n => n.UserId == item.Sender).HeadIcon, item.Sender.ToString(), item_my.GetChild(0).GetComponent<RoundedRawImage>());
                LayoutRebuilder.ForceRebuildLayoutImmediate(item_my.GetComponent<RectTransform>());
                item_my.gameObject.SetActive(true);
                item_my.SetParent(transform_Content, false);
                item_my.SetSiblingIndex(0);

            }

        }
        // While pages remain, a LoadMore button goes on top. Clicking it removes the button,
        // increments IndexPage and requests that page; the reply comes back here and adds a new
        // button if more pages are left. For example, with allPage 3 the button shows after pages
        // 1 and 2 but not after page 3.
        if (IndexPage < chatRoomMessageKey.allPage)
        {
            Transform item_up = UnityEngine.Object.Instantiate(transform_LoadMore);
            item_up.GetComponent<UIMessageButton>().AddClickEvent(() =>
             {
                 UnityEngine.Object.Destroy(item_up.gameObject);
                 IndexPage++;
                 ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.GetMessage, new Dictionary<int, object>() {
            {(int)ChatRoomEnumCode.MessageKey,NetMessageProcessing.instance.GetChatRoomKey(1)},
            {(int)ChatRoomEnumCode.UserId,UserData.instance.UserId},
            {(int)ChatRoomEnumCode.Page,IndexPage},
                    {(int)ChatRoomEnumCode.Plate,Plate} });
             });
            item_up.gameObject.SetActive(true);
            item_up.SetParent(transform_Content, false);
            item_up.SetSiblingIndex(0);
        }

        // Rebuilds the whole list after the same 0.1-second delay, once every new bubble is
        // parented.
        transform_Content.DORotate(new Vector3(0f, 0f, 0f), .1f).OnComplete(() =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform_Content.GetComponent<RectTransform>());
        });

        // The getter writes 0 and returns it, and tweening from 0 to 0 keeps writing 0 for half a
        // second. This holds the scrollbar at 0 while the list grows.
        DOTween.To(() => transform_Scrollbart.value = 0, (float v) =>
        {
            transform_Scrollbart.value = v;
        }, 0, .5f).SetEase(Ease.InElastic);
    }

    /// <summary>
    /// 获取通知
    /// </summary>
    /// <param name="chatRoomMessageKey"></param>
    internal void GetTongZhi(ChatRoomMessageKey chatRoomMessageKey)
    {
        // Notices are appended in the order received, with no sorting and no paging.
        for (int i = 0; i < chatRoomMessageKey.chatRoomMessages.Count; i++)
        {
            Transform transform = UnityEngine.Object.Instantiate(transform_TZ_Item);
            transform.GetChild(0).GetComponent<Text>().text = chatRoomMessageKey.chatRoomMessages[i].Message;
            transform.gameObject.SetActive(true);
            transform.SetParent(transform_TZ_Content, false);
        }
    }



    private void ClickKeFu(object obj)
    {
        Plate = PlateEnumCode.KeFu.ToString();
        btn_KeFu.transform.Find("title").GetComponent<Text>().color = skinColor;
        btn_KeFu.transform.Find("pointer").gameObject.SetActive(true);
        btn_TongZhi.transform.Find("title").GetComponent<Text>().color = new Color32(50, 50, 50, 255);
        btn_TongZhi.transform.Find("pointer").gameObject.SetActive(false);

        // Moving FunContent to x = 360 shows the KeFu side; ClickTongZhi moves it to -360 for
        // notices.
        FunContent.transform.DOLocalMoveX(360, .3f);
    }

    private void ClickTongZhi(object obj)
    {
        Plate = PlateEnumCode.Notice.ToString();
        // Notices are requested only once. Unlike the KeFu requests, MessageKey here is the Plate
        // string rather than GetChatRoomKey(1).
        if (IsFirst)
        {
            IsFirst = false;
            ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.GetMessage, new Dictionary<int, object>() {
            {(int)ChatRoomEnumCode.MessageKey,Plate},
            {(int)ChatRoomEnumCode.UserId,UserData.instance.UserId},
            {(int)ChatRoomEnumCode.Page,1},
                {(int)ChatRoomEnumCode.Plate,Plate} });
        }

        btn_TongZhi.transform.Find("title").GetComponent<Text>().color = skinColor;
        btn_TongZhi.transform.Find("pointer").gameObject.SetActive(true);
        btn_KeFu.transform.Find("title").GetComponent<Text>().color = new Color32(50, 50, 50, 255);
        btn_KeFu.transform.Find("pointer").gameObject.SetActive(false);

        FunContent.transform.DOLocalMoveX(-360, .3f);
    }
    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="chatRoomMessage"></param>
    internal void SendMessage(ChatRoomMessage chatRoomMessage)
    {
        // Handles one message pushed from the server. The user's own echo clears the input and
        // uses the mine template. A message from anyone else triggers a SetReadyMessage request
        // and uses the other template.
        Transform item_my;
        if (chatRoomMessage.Sender == UserData.instance.UserId)
        {
            txt_Xiaoxi.text = string.Empty;
            item_my = UnityEngine.Object.Instantiate(transform_my);
            var t = item_my.GetChild(0).GetChild(0).GetComponent<Text>();
            if (chatRoomMessage.Message.Length > 14)
            {
                t.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 0);
                t.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            }
            t.text = chatRoomMessage.Message;
            CommonUtil.ShowHead(UserData.instance.HeadIcon, UserData.instance.UserId.ToString(), item_my.GetChild(1).GetComponent<RoundedRawImage>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(item_my.GetComponent<RectTransform>());

            item_my.transform.DORotate(new Vector3(0f, 0f, 0f), .1f).OnComplete(() =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(item_my.GetComponent<RectTransform>());
            });
        }
        else
        {
            // Sent for each incoming message from another user while this page is alive.
            ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.SetReadyMessage, new Dictionary<int, object>() {
            {(int)ChatRoomEnumCode.MessageKey,NetMessageProcessing.instance.GetChatRoomKey(1)},
            {(int)ChatRoomEnumCode.UserId,UserData.instance.UserId}});

            item_my = UnityEngine.Object.Instantiate(transform_other);
            var t = item_my.GetChild(1).GetChild(0).GetComponent<Text>();
            if (chatRoomMessage.Message.Length > 14)
            {
                t.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 0);
                t.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            }
            t.text = chatRoomMessage.Message;
            // Relies on the Mambers list stored by the last GetMessage call, so the history must
            // have loaded first.
            CommonUtil.ShowHead(NetMessage.chatRoomMessageKey.Mambers.Find(n => n.UserId == chatRoomMessage.Sender).HeadIcon, chatRoomMessage.Sender.ToString(), item_my.GetChild(0).GetComponent<RoundedRawImage>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(item_my.GetComponent<RectTransform>());
            item_my.transform.DORotate(new Vector3(0f, 0f, 0f), .1f).OnComplete(() =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(item_my.GetComponent<RectTransform>());
            });
        }
        item_my.gameObject.SetActive(true);
        // No sibling index is set, so the new bubble lands after the existing ones, at the bottom.
        item_my.SetParent(transform_Content, false);

        transform_Content.DORotate(new Vector3(0f, 0f, 0f), .1f).OnComplete(() =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform_Content.GetComponent<RectTransform>());
        });
        layout_Auto.transform.DORotate(new Vector3(0f, 0f, 0f), .1f).OnComplete(() =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(layout_Auto.GetComponent<RectTransform>());
        });
        // Uses the same hold at 0 as GetMessage, but for a shorter 0.3 s.
        DOTween.To(() => transform_Scrollbart.value = 0, (float v) =>
        {
            transform_Scrollbart.value = v;
        }, 0, .3f).SetEase(Ease.InElastic);
    }


    /// <summary>
    /// 销毁
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();

    }

    /// <summary>
    /// 页面关闭时调用面板
    /// </summary>
    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// 更新页面数据
    /// </summary>
    public override void Update()
    {
        base.Update();
    }
}
