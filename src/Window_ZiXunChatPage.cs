/*
 * Runs a consultation chat window for the order held in MasterHelper.NowChatRoom. Init fills the
 * header and detail dialog from that room, wires the buttons, syncs the room's entry in
 * NetMessage.chatRoomMessageKeys and draws the stored history through SetMessages. History pages
 * are inserted above the existing rows, while SendMessage appends one new row at the bottom, so
 * both keep oldest-at-top order. Outgoing text and photos go through ConnecteManager as ChatRoom
 * SendMessage requests, with MsgType 0 for text and 1 for a base64 JPEG. MasterStatement switches
 * the open page into its finished state. Init must run first, since it sets _thisPage and
 * roomMessageKey and reads NowChatRoom, which the back button clears.
 */
using BDFramework.Net;
using BDFramework.UI;
using BDFramework.ResourceMgr;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

[UI(19, "Windows/ZiXunChatPage")]
public class Window_ZiXunChatPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/title")]
    public Text txt_title;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("PersonInfo/Detail")]
    public UIMessageButton btn_detail;

    [TransformPath("DetialDialog")]
    public UIMessageButton btn_DetialDialog;

    [TransformPath("PersonInfo/HeadIcon")]
    public RoundedRawImage img_HeadIcon;

    [TransformPath("PersonInfo/Name")]
    public Text txt_Name;
    [TransformPath("PersonInfo/AskType/AskType")]
    public Text txt_AskType;

    [TransformPath("PersonInfo/Time")]
    public Text txt_Time;

    [TransformPath("PersonInfo/PingFen")]
    public Text txt_PingFen;

    [TransformPath("PersonInfo/Xing")]
    public Transform transform_Xing;

    [TransformPath("DetialDialog/BG/Gender")]
    public Text txt_Gender;
    [TransformPath("DetialDialog/BG/BaoShu")]
    public Text txt_BaoShu;
    [TransformPath("DetialDialog/BG/BrithDay")]
    public Text txt_BrithDay;
    [TransformPath("DetialDialog/BG/Ask")]
    public Text txt_Ask;
    [TransformPath("DetialDialog/BG/BrithPlace")]
    public Text txt_BrithPlace;

    /// <summary>
    /// Template row for messages sent by the current user. Its children are the text bubble (child
    /// 0, with the Text at child 0 of it), the image (child 1) and the avatar (child 2). Clones are
    /// activated and moved into transform_Content.
    /// </summary>
    [TransformPath("ScrollView/Viewport/mine")]
    public Transform transform_my;

    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;

    [TransformPath("ScrollView/Scrollbar")]
    public Scrollbar transform_Scrollbart;

    /// <summary>
    /// Template row for other members' messages, with a different child order from transform_my:
    /// the avatar is child 0, the image child 1 and the text bubble child 2.
    /// </summary>
    [TransformPath("ScrollView/Viewport/other")]
    public Transform transform_other;

    /// <summary>
    /// Template for the button that requests the next older page; SetMessages places a clone at the
    /// top of the list.
    /// </summary>
    [TransformPath("ScrollView/Viewport/LoadMore")]
    public Transform transform_LoadMore;

    /// <summary>
    /// Holds the input row. The code forces this layout to rebuild on open, after each send and
    /// after each edit, so it follows its content.
    /// </summary>
    [TransformPath("Auto")]
    public VerticalLayoutGroup layout_Auto;

    [TransformPath("Auto/SendMsg/Send")]
    public UIMessageButton btn_Send;
    [TransformPath("PingJiaFanKui")]
    public UIMessageButton btn_pinglun;
    [TransformPath("FinishOrder")]
    public Transform transform_FinishOrder;

    [TransformPath("TitleBar/finish")]
    public UIMessageButton btn_finish;

    [TransformPath("Auto/SendMsg/InputField")]
    public InputField txt_Xiaoxi;

    [TransformPath("Auto/SendMsg/Picture")]
    public UIMessageButton btn_pic;

    public Window_ZiXunChatPage(string path) : base(path)
    {
    }

    /// <summary>
    /// Set in Init to the instance being initialised, so code outside the window can call
    /// SetMessages, SendMessage or MasterStatement on it.
    /// </summary>
    public static Window_ZiXunChatPage _thisPage;
    /// <summary>
    /// Page of history last requested. It starts at 1 for the history Init draws, and each Load
    /// more click raises it by one before sending it with the GetMessage request.
    /// </summary>
    private int PageIndex = 1;
    public override void Init()
    {
        _thisPage = this;
        base.Init();

        // The skin colour is read from PlayerPrefs as a hex string, falling back to the default
        // when no SkinColor is stored.
        var color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = color;
        TitleBar.color = color;
        btn_Send.GetComponent<RoundedRawImage>().color = color;
        // The detail dialog covers the page as one button: btn_detail opens it, and a click
        // anywhere on it closes it.
        btn_DetialDialog.AddClickEvent(() =>
        {
            btn_DetialDialog.gameObject.SetActive(false);
        });
        btn_detail.AddClickEvent(() =>
        {
            btn_DetialDialog.gameObject.SetActive(true);
        });

        btn_back.AddClickEvent(() =>
        {
            MasterHelper.NowChatRoom = null;
            CommonUtil.BackPage();
        });

        btn_pinglun.AddClickEvent(() =>
        {
            CommonUtil.NextPage("PingJiaFanKui");
        });

        // Builds a confirm popup from the PopupWindow prefab. Its child 0 holds the prompt text at
        // child 1 and the buttons under child 2. Child 1 of that row only closes the popup. Child
        // 0 posts the user id and order number to ds/MasterStatement and closes the popup in the
        // same click.
        btn_finish.AddClickEvent(() =>
         {
             Transform transform_Popup = GameObject.Instantiate(
       BResources.Load<GameObject>("PrefabCommon", "PopupWindow")).transform;
             transform_Popup.GetChild(0).GetChild(1).GetComponent<Text>().text = "确定要结束订单吗？";
             transform_Popup.GetChild(0).GetChild(2).GetChild(1).GetComponent<UIMessageButton>().AddClickEvent(() =>
             {
                 GameObject.Destroy(transform_Popup.gameObject);
             });
             transform_Popup.GetChild(0).GetChild(2).GetChild(0).GetComponent<UIMessageButton>().AddClickEvent(() =>
             {
                 HttpHelper.instance.RequestPost("ds/MasterStatement", $"UId={UserData.instance.UserId}&orderid={MasterHelper.NowChatRoom.OrderNumber}", null);
                 GameObject.Destroy(transform_Popup.gameObject);
             });

             // Parenting with worldPositionStays false keeps the prefab's local layout under this
             // window.
             transform_Popup.SetParent(Transform, false);
         });

        // Empty input shows a toast instead of sending. The box is not cleared here; SendMessage
        // clears it when a message whose sender is the current user is added.
        btn_Send.AddClickEvent(() =>
         {
             if (string.IsNullOrEmpty(txt_Xiaoxi.text))
             {
                 CommonUtil.Toast("请输入要发送的内容");
             }
             else
             {
                 ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.SendMessage, new Dictionary<int, object>
                {
                    {(int)ChatRoomEnumCode.UserId, UserData.instance.UserId},
                    {(int)ChatRoomEnumCode.MessageKey, MasterHelper.NowChatRoom.OrderNumber},
                    {(int)ChatRoomEnumCode.Message, txt_Xiaoxi.text},
                    {(int)ChatRoomEnumCode.Plate, PlateEnumCode.Master.ToString()},
                    {(int)ChatRoomEnumCode.MsgType, 0 },
                });
             }

             // Tweening to zero rotation over 0.1 s leaves an unrotated row unchanged and acts as
             // a short delay, so the layout rebuild runs after the UI changes made in this click.
             // The same pattern recurs throughout the file.
             layout_Auto.transform.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
                 {
                     LayoutRebuilder.ForceRebuildLayoutImmediate(layout_Auto.GetComponent<RectTransform>());
                 });
         });

        // Shows the other side of the order. The master sees the asker's avatar and name with no
        // rating, and anyone else sees the master with score and stars.
        if (MasterHelper.NowChatRoom.MasterUserId == UserData.instance.UserId)
        {
            CommonUtil.ShowHead(MasterHelper.NowChatRoom.HeadIcon, MasterHelper.NowChatRoom.UserId.ToString(), img_HeadIcon);
            txt_Name.text = MasterHelper.NowChatRoom.NickName;
            txt_PingFen.gameObject.SetActive(false);
            transform_Xing.gameObject.SetActive(false);
        }
        else
        {
            CommonUtil.ShowHead(MasterHelper.NowChatRoom.MasterIcon, MasterHelper.NowChatRoom.MasterUserId.ToString(), img_HeadIcon);
            txt_Name.text = MasterHelper.NowChatRoom.MasterName;
            txt_PingFen.text = MasterHelper.NowChatRoom.Score.ToString("f1");
            txt_PingFen.gameObject.SetActive(true);
            // Lights one star per started point of score. With Score 3.5 the loop runs for i = 0
            // to 3, lighting four stars, while the f1 format shows 3.5; Score 4 shows 4.0 and
            // lights four stars. Stars beyond the score keep the prefab's sprite.
            for (int i = 0; i < MasterHelper.NowChatRoom.Score; i++)
            {
                transform_Xing.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
            }
            transform_Xing.gameObject.SetActive(true);
        }

        txt_Time.text = MasterHelper.NowChatRoom.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");

        txt_Gender.text = $"性别：{MasterHelper.NowChatRoom.Qsex}";
        txt_Ask.text = $"问题简介：{MasterHelper.NowChatRoom.Question}";
        // Orders with OrderType 1 show the reported number; any other type shows the name.
        txt_BaoShu.text = MasterHelper.NowChatRoom.OrderType == 1 ? $"报数：{MasterHelper.NowChatRoom.Qrandom}" : $"姓名：{MasterHelper.NowChatRoom.Qname}";
        txt_BrithDay.text = $"出生时间：{MasterHelper.NowChatRoom.Qbirthdate}";
        txt_BrithPlace.text = $"出生地址：{MasterHelper.NowChatRoom.Qaddress}";
        txt_AskType.text = MasterHelper.NowChatRoom.QTypeName;


        // Looks up this room's entry in the shared key list by MessageKey, adding a copy of
        // NetMessage.chatRoomMessageKey when none exists. It then marks the room as read by
        // zeroing the unread count and dropping the last-message preview.
        roomMessageKey = NetMessage.chatRoomMessageKeys.Find(n => n.MessageKey == NetMessage.chatRoomMessageKey.MessageKey);
        if (roomMessageKey == null)
        {
            roomMessageKey = new ChatRoomMessageKey()
            {
                CreateTime = NetMessage.chatRoomMessageKey.CreateTime,
                ExpireTime = NetMessage.chatRoomMessageKey.ExpireTime,
                Mambers = NetMessage.chatRoomMessageKey.Mambers,
                MessageKey = NetMessage.chatRoomMessageKey.MessageKey,
                SecondType = NetMessage.chatRoomMessageKey.SecondType
            };
            NetMessage.chatRoomMessageKeys.Add(roomMessageKey);
        }
        roomMessageKey.UnreadNumber = 0;
        roomMessageKey.LastMessage = null;

        // SecondType 1 titles the page as interactive Q&A; every other value titles it as instant
        // consultation.
        txt_title.text = roomMessageKey.SecondType == 1 ? "互动问答详情" : "即时咨询详情";
        // Ended orders hide the input row. The rating button appears only for a non-master user
        // who has not yet commented; otherwise the finished marker shows. The finish button stays
        // until the statement is done. While the order is open, only non-masters see the finish
        // button.
        if (MasterHelper.NowChatRoom.IsEnd)
        {
            btn_Send.transform.parent.gameObject.SetActive(false);
            if (!MasterHelper.NowChatRoom.IsComment && MasterHelper.NowChatRoom.MasterUserId != UserData.instance.UserId)
            {
                btn_pinglun.gameObject.SetActive(true);
            }
            else
            {
                btn_pinglun.gameObject.SetActive(false);
                transform_FinishOrder.gameObject.SetActive(true);
            }
            btn_finish.gameObject.SetActive(!MasterHelper.NowChatRoom.IsStatement);
        }
        else
        {
            btn_finish.gameObject.SetActive(MasterHelper.NowChatRoom.MasterUserId != UserData.instance.UserId);
        }


        // Draws the history already held in NetMessage.chatRoomMessageKey. Since PageIndex is
        // still 1, this also resets the scrollbar.
        SetMessages(NetMessage.chatRoomMessageKey.chatRoomMessages);

        layout_Auto.transform.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
       {
           LayoutRebuilder.ForceRebuildLayoutImmediate(layout_Auto.GetComponent<RectTransform>());
       });

        // Relays out the input row whenever editing ends, so the row's layout follows the field's
        // final content.
        txt_Xiaoxi.onEndEdit.AddListener((value) =>
        {
            layout_Auto.transform.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(layout_Auto.GetComponent<RectTransform>());
            });
        });


        // Photo sending is offered only on Android; other platforms get a not-supported toast.
        btn_pic.AddClickEvent(() =>
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                GameObject PhotoDialog = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "PhotoDialog"));
                PhotoDialog.transform.SetParent(Transform, false);
                PhotoDialog.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    GameObject.Destroy(PhotoDialog);
                });
                // Both options create a Java object from the given class name and call a method on
                // it by name, passing Unity's current activity and 0. They then start polling
                // GetPhotoUrl for the picked file and close the dialog.
                PhotoDialog.transform.Find("Camera").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    AndroidJavaObject androidJavaActivityClass = new AndroidJavaObject("com.renrerel.bzwnl.MainActivity");//获取对应Android的类(类的路径)
                    AndroidJavaObject androidJavaActivity
                    = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                    androidJavaActivityClass.Call("StartCameraActivity", androidJavaActivity, 0);
                    GetPhotoUrl();
                    GameObject.Destroy(PhotoDialog);
                });
                PhotoDialog.transform.Find("Album").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    AndroidJavaObject androidJavaActivityClass = new AndroidJavaObject("com.renrerel.bzwnl.MainActivity");//获取对应Android的类(类的路径)
                    AndroidJavaObject androidJavaActivity
                    = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                    androidJavaActivityClass.Call("StartAlbumActivity", androidJavaActivity, 0);
                    GetPhotoUrl();
                    GameObject.Destroy(PhotoDialog);
                });
            }
            else
            {
                CommonUtil.Toast("暂不支持");
            }
        });
    }

    /// <summary>
    /// Polls PlayerPrefs once a second for the path of the chosen photo. While PhotoUrl is empty, a
    /// one-second tween that moves the page to where it already is schedules the next check. Once a
    /// path appears, the file is reloaded, re-encoded as JPEG at quality 40 and saved as
    /// save_common.jpg in persistent data. The returned base64 is then sent as a MsgType 1 message.
    /// </summary>
    private void GetPhotoUrl()
    {
        var PhotoUrl = PlayerPrefs.GetString("PhotoUrl", string.Empty);
        if (string.IsNullOrEmpty(PhotoUrl))
        {
            Transform.DOLocalMove(Transform.transform.localPosition, 1f).OnComplete(() =>
            {
                GetPhotoUrl();
            });
        }
        else
        {
            var imgBase64 = CommonUtil.ImgToBase64(PhotoUrl);
            var texture = CommonUtil.Base64ToImg(imgBase64);
            string path = Application.persistentDataPath + "/save_common.jpg";

            string jpgBase64 = CommonUtil.SaveTexture2(texture.EncodeToJPG(40), path);

            Debug.LogError("最新base64-- " + jpgBase64);

            // Clearing the key before sending makes the next photo pick wait for a new path
            // instead of resending this one.
            PlayerPrefs.SetString("PhotoUrl", string.Empty);

            ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.SendMessage, new Dictionary<int, object>
            {
                {(int)ChatRoomEnumCode.UserId, UserData.instance.UserId},
                {(int)ChatRoomEnumCode.MessageKey, MasterHelper.NowChatRoom.OrderNumber},
                {(int)ChatRoomEnumCode.Message, jpgBase64},
                {(int)ChatRoomEnumCode.Plate, PlateEnumCode.Master.ToString()},
                {(int)ChatRoomEnumCode.MsgType, 1 },
            });
        }
    }

    /// <summary>
    /// Applies the ended and settled state to the open page, matching Init's ended branch. Because
    /// IsStatement is set true first, the final line always hides the finish button.
    /// </summary>
    internal void MasterStatement()
    {
        btn_finish.gameObject.SetActive(false);
        MasterHelper.NowChatRoom.IsStatement = true;
        MasterHelper.NowChatRoom.IsEnd = true;
        btn_Send.transform.parent.gameObject.SetActive(false);
        if (!MasterHelper.NowChatRoom.IsComment && MasterHelper.NowChatRoom.MasterUserId != UserData.instance.UserId)
        {
            btn_pinglun.gameObject.SetActive(true);
        }
        else
        {
            btn_pinglun.gameObject.SetActive(false);
            transform_FinishOrder.gameObject.SetActive(true);
        }
        btn_finish.gameObject.SetActive(!MasterHelper.NowChatRoom.IsStatement);
    }

    /// <summary>
    /// Adds a batch of history rows above the existing ones. Items are taken newest first, and each
    /// is inserted at index 0. For send times 1, 2, 3 the insertion order is 3, 2, 1, so the list
    /// reads 1, 2, 3 from top to bottom. An older page loaded later lands above all of them.
    /// </summary>
    public void SetMessages(List<ChatRoomMessage> chatRoomMessages)
    {
        foreach (var item in chatRoomMessages.OrderByDescending(n => n.SendTime))
        {
            // Rows from the current user use the transform_my template and the user's own avatar.
            // All other rows use transform_other with the sender's avatar from the room members.
            if (item.Sender == UserData.instance.UserId)
            {
                var received_message = GameObject.Instantiate(transform_my);
                if (item.MsgType == 0)
                {
                    var text = received_message.GetChild(0).GetChild(0).GetComponent<Text>();
                    received_message.GetChild(1).gameObject.SetActive(false);
                    received_message.GetChild(0).gameObject.SetActive(true);
                    // Text longer than 14 characters gets a fixed text box 450 wide with
                    // horizontal fitting turned off, so it wraps. Shorter text keeps the
                    // template's fitter and sizes to its content.
                    if (item.Message.Length > 14)
                    {
                        text.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 0);
                        text.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    }
                    text.text = item.Message;
                }
                else
                {
                    // Images decode from base64, take their native size, then scale to 144 wide
                    // while keeping the aspect ratio. For example, a 720 by 1280 picture becomes
                    // 1280 / (720 / 144) = 256 high.
                    received_message.GetChild(1).GetComponent<RawImage>().texture = CommonUtil.Base64ToImg(item.Message);
                    received_message.GetChild(1).GetComponent<RawImage>().SetNativeSize();

                    var imgsize = received_message.GetChild(1).GetComponent<RectTransform>();
                    imgsize.sizeDelta = new Vector2(144, imgsize.rect.height / (imgsize.rect.width / 144));
                    received_message.GetChild(1).gameObject.SetActive(true);
                    received_message.GetChild(0).gameObject.SetActive(false);
                }
                CommonUtil.ShowHead(UserData.instance.HeadIcon, UserData.instance.UserId.ToString(), received_message.GetChild(2).GetComponent<RoundedRawImage>());
                // The row is rebuilt before it joins the list, so its size reflects the new
                // content.
                LayoutRebuilder.ForceRebuildLayoutImmediate(received_message.GetComponent<RectTransform>());


                received_message.gameObject.SetActive(true);
                received_message.SetParent(transform_Content, false);
                received_message.SetSiblingIndex(0);
            }
            else
            {
                var sent_message = GameObject.Instantiate(transform_other);
                if (item.MsgType == 0)
                {
                    var text = sent_message.GetChild(2).GetChild(0).GetComponent<Text>();
                    sent_message.GetChild(1).gameObject.SetActive(false);
                    sent_message.GetChild(2).gameObject.SetActive(true);
                    if (item.Message.Length > 14)
                    {
                        text.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 0);
                        text.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    }
                    text.text = item.Message;
                }
                else
                {
                    sent_message.GetChild(1).GetComponent<RawImage>().texture = CommonUtil.Base64ToImg(item.Message);
                    sent_message.GetChild(1).GetComponent<RawImage>().SetNativeSize();

                    var imgsize = sent_message.GetChild(1).GetComponent<RectTransform>();
                    imgsize.sizeDelta = new Vector2(144, imgsize.rect.height / (imgsize.rect.width / 144));
                    sent_message.GetChild(1).gameObject.SetActive(true);
                    sent_message.GetChild(2).gameObject.SetActive(false);
                }

                // The avatar is looked up among the room members by sender id.
                CommonUtil.ShowHead(NetMessage.chatRoomMessageKey.Mambers.Find(n => n.UserId == item.Sender).HeadIcon, item.Sender.ToString(), sent_message.GetChild(0).GetComponent<RoundedRawImage>());
                LayoutRebuilder.ForceRebuildLayoutImmediate(sent_message.GetComponent<RectTransform>());

                sent_message.gameObject.SetActive(true);
                sent_message.SetParent(transform_Content, false);
                sent_message.SetSiblingIndex(0);
            }

        }

        // While more pages exist, a Load more button is placed at the very top. Clicking it
        // destroys the button, bumps PageIndex and requests that page with the order number, user
        // id and plate.
        if (this.PageIndex < MasterHelper.AllPage)
        {
            Transform transform = GameObject.Instantiate(transform_LoadMore);
            transform.GetComponent<UIMessageButton>().AddClickEvent(() =>
           {
               GameObject.Destroy(transform.gameObject);

               this.PageIndex++;

               ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.GetMessage, new Dictionary<int, object>
                  {
                        {(int)ChatRoomEnumCode.MessageKey, MasterHelper.NowChatRoom.OrderNumber},{(int)ChatRoomEnumCode.UserId,UserData.instance.UserId},
                      {(int)ChatRoomEnumCode.Page, PageIndex},
                        {(int)ChatRoomEnumCode.Plate, PlateEnumCode.Master.ToString()},
                  });
           });

            transform.gameObject.SetActive(true);
            transform.SetParent(transform_Content, false);
            transform.SetSiblingIndex(0);
        }

        transform_Content.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
           {
               LayoutRebuilder.ForceRebuildLayoutImmediate(transform_Content.GetComponent<RectTransform>());
           });
        // Only the first page resets the scrollbar, so loading older pages leaves the view where
        // the user scrolled.
        if (this.PageIndex == 1)
        {
            //滚动条归0
            DOTween.To(() => transform_Scrollbart.value = 0, value => transform_Scrollbart.value = value, 0f, 0.5f).SetEase(Ease.InElastic);
        }
    }


    /// <summary>
    /// This room's entry in NetMessage.chatRoomMessageKeys, found or created in Init.
    /// </summary>
    private ChatRoomMessageKey roomMessageKey;
    /// <summary>
    /// Appends one new message row at the bottom of the list, after any history. A message from the
    /// current user also clears the input box. A message from another member first sends a
    /// SetReadyMessage request with the order number and user id. The row is built the same way as
    /// in SetMessages; then the list and input row are laid out again and the scrollbar is tweened
    /// to 0.
    /// </summary>
    internal void SendMessage(ChatRoomMessage chatRoomMessage)
    {
        Transform message_item;
        if (chatRoomMessage.Sender == UserData.instance.UserId)
        {
            txt_Xiaoxi.text = string.Empty;
            message_item = GameObject.Instantiate(transform_my);
            if (chatRoomMessage.MsgType == 0)
            {
                var text = message_item.GetChild(0).GetChild(0).GetComponent<Text>();
                message_item.GetChild(1).gameObject.SetActive(false);
                message_item.GetChild(0).gameObject.SetActive(true);
                if (chatRoomMessage.Message.Length > 14)
                {
                    text.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 0);
                    text.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                }
                text.text = chatRoomMessage.Message;
            }
            else
            {
                message_item.GetChild(1).GetComponent<RawImage>().texture = CommonUtil.Base64ToImg(chatRoomMessage.Message);
                message_item.GetChild(1).GetComponent<RawImage>().SetNativeSize();

                var imgsize = message_item.GetChild(1).GetComponent<RectTransform>();
                imgsize.sizeDelta = new Vector2(144, imgsize.rect.height / (imgsize.rect.width / 144));
                message_item.GetChild(1).gameObject.SetActive(true);
                message_item.GetChild(0).gameObject.SetActive(false);
            }
            CommonUtil.ShowHead(UserData.instance.HeadIcon, UserData.instance.UserId.ToString(), message_item.GetChild(2).GetComponent<RoundedRawImage>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(message_item.GetComponent<RectTransform>());

            message_item.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
           {
               LayoutRebuilder.ForceRebuildLayoutImmediate(message_item.GetComponent<RectTransform>());
           });

        }
        else
        {

            ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.SetReadyMessage, new Dictionary<int, object>
              {

                    {(int)ChatRoomEnumCode.MessageKey, MasterHelper.NowChatRoom.OrderNumber},
                    {(int)ChatRoomEnumCode.UserId,UserData.instance.UserId },

              });



            message_item = GameObject.Instantiate(transform_other);
            if (chatRoomMessage.MsgType == 0)
            {
                var text = message_item.GetChild(2).GetChild(0).GetComponent<Text>();
                message_item.GetChild(1).gameObject.SetActive(false);
                message_item.GetChild(2).gameObject.SetActive(true);
                if (chatRoomMessage.Message.Length > 14)
                {
                    text.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 0);
                    text.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                }
                text.text = chatRoomMessage.Message;
            }
            else
            {
                message_item.GetChild(1).GetComponent<RawImage>().texture = CommonUtil.Base64ToImg(chatRoomMessage.Message);
                message_item.GetChild(1).GetComponent<RawImage>().SetNativeSize();

                var imgsize = message_item.GetChild(1).GetComponent<RectTransform>();
                imgsize.sizeDelta = new Vector2(144, imgsize.rect.height / (imgsize.rect.width / 144));
                message_item.GetChild(1).gameObject.SetActive(true);
                message_item.GetChild(2).gameObject.SetActive(false);
            }
            CommonUtil.ShowHead(NetMessage.chatRoomMessageKey.Mambers.Find(n => n.UserId == chatRoomMessage.Sender).HeadIcon, NetMessage.chatRoomMessageKey.Mambers.Find(n => n.UserId == chatRoomMessage.Sender).UserId.ToString(), message_item.GetChild(0).GetComponent<RoundedRawImage>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(message_item.GetComponent<RectTransform>());
            message_item.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
          {
              LayoutRebuilder.ForceRebuildLayoutImmediate(message_item.GetComponent<RectTransform>());
          });
        }
        message_item.gameObject.SetActive(true);
        // SetParent without a sibling index puts the row last, below the history.
        message_item.SetParent(transform_Content, false);
        transform_Content.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
          {
              LayoutRebuilder.ForceRebuildLayoutImmediate(transform_Content.GetComponent<RectTransform>());
          });

        layout_Auto.transform.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
          {
              LayoutRebuilder.ForceRebuildLayoutImmediate(layout_Auto.GetComponent<RectTransform>());
          });
        //滚动条归0
        DOTween.To(() => transform_Scrollbart.value = 0, value => transform_Scrollbart.value = value, 0f, 0.5f).SetEase(Ease.InElastic);
    }

    /// <summary>
    /// Destroy, Close and Update only call the AWindow versions.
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
