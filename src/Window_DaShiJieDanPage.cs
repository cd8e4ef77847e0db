/*
 * Window for a master's own order list and order-taking settings. Init colours the bars from the
 * saved skin, wires the three status toggles to RequestOrders, and sets up the settings and
 * order-taking dialogs; FirstLoadData then renders the first page already cached for
 * ds/GetMasterOrders. Each page request posts to the server, and GetMasterOrders, fed with the
 * reply, appends one cloned row per order plus a LoadMore button while pages remain. PageIndex,
 * Zhuangtai and AllPage are shared by these steps so LoadMore can fetch the next page under the
 * same status, and the static _thisPage exposes the live instance to outside callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.Net;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using LitJson;

/// <summary>
/// Window大师订单
/// </summary>
[UI(14, "Windows/DaShiJieDanPage")]
public class Window_DaShiJieDanPage : AWindow
{
        #region 主题色

		//状态条
		[TransformPath("StatusBar")]
		public RawImage StatusBar;

		//标题条
		[TransformPath("TitleBar")]
		public RawImage TitleBar;
		#endregion

        #region 布局

        //左边的 X 按钮
        [TransformPath("TitleBar/back")]
        public UIMessageButton btn_back;

        //设置
        [TransformPath("TitleBar/Setting")]
        public UIMessageButton btn_Setting;

        //设置弹窗
        [TransformPath("SettingDialog")]
        public UIMessageButton SettingDialog;

        //设置面板
        [TransformPath("SettingDialog/function")]
        public RawImage Set_function;

        //服务定价
        [TransformPath("SettingDialog/function/FuWuDingJia")]
        public UIMessageButton Set_FuWuDingJia;
        //是否结单
        [TransformPath("SettingDialog/function/ShiFouJieDan")]
        public UIMessageButton Set_ShiFouJieDan;
        //大师规范
        [TransformPath("SettingDialog/function/DaShiGuiFan")]
        public UIMessageButton Set_DaShiGuiFan;

        //内容列表样式
        [TransformPath("ScrollView/Viewport/item")]
        public Transform transform_item;

        // 内容子节点
        [TransformPath("ScrollView/Viewport/Content")]
        public Transform transform_Content;

        // 加载更多
        [TransformPath("ScrollView/Viewport/LoadMore")]
        public Transform transform_LoadMore;

        //进行中
        [TransformPath("Founction/jinxingzhong")]
        public Toggle Toggle_JXZ;
        //已完成
        [TransformPath("Founction/yiwancheng")]
        public Toggle Toggle_YWC;
        //全部
        [TransformPath("Founction/quanbu")]
        public Toggle Toggle_QB;

        //是否结单/休息
        [TransformPath("IsJieDanDialog")]
        public Transform transform_IsJieDanDialog;

        // 判断是否在专心版面小红点背景
        [TransformPath("IsJieDanDialog/Type/kaiguan1")]
        public RawImage img_zx;
        // 判断是否在专心状态
        bool IsZx = UserData.instance.IsOrderTakingJs;
        // 判断是否在手机和电脑版小红点背景图
        [TransformPath("IsJieDanDialog/Type/kaiguan2")]
        public RawImage img_hd;
        //判断是否启用无PC端收单服务
        bool IsHd = UserData.instance.IsOrderTakingHd;

        /// <summary>
        /// Cancel and Sure close out the order-taking dialog that opens from the settings panel.
        /// </summary>
        [TransformPath("IsJieDanDialog/Operation/Cencle")]
        public UIMessageButton btn_Cencle;
        /// <summary>
        /// Sure only posts the new flags; UserData changes only in MasterEditOrderTaking.
        /// </summary>
        [TransformPath("IsJieDanDialog/Operation/Sure")]
        public UIMessageButton btn_Sure;

        #endregion

        /// <summary>
        /// Theme colour parsed from the SkinColor preference, which falls back to the hex string
        /// e81123 when unset.
        /// </summary>
        private Color skinColor;
        //int 当前页
        private int PageIndex;
        //int 订单状态
        private int Zhuangtai;
        //所有页数
        public int AllPage;




        //-------vvv   private vars   vvv---
        public static Window_DaShiJieDanPage _thisPage;

        public Window_DaShiJieDanPage(string path) : base(path)
        {
        }

        public override void Init()
        {
            // The static reference is replaced on every Init, so it points at the most recently
            // initialised window.
            _thisPage = this;
            base.Init();
            skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            StatusBar.color = skinColor;
            TitleBar.color = skinColor;
            Set_function.color = skinColor;
            btn_back.AddClickEvent(delegate
            {
                CommonUtil.BackPage();
            });
            btn_Setting.AddClickEvent(new OnMessageClick(ClickSrtting), null);
            // Each toggle reacts only when switched on, restarting at page 1 with its status: 1
            // for JXZ, 2 for YWC, 0 for QB. The switch-off event of the previously selected toggle
            // is ignored.
            Toggle_JXZ.onValueChanged.AddListener(delegate(bool obj)
            {
                if (obj)
                {
                    RequestOrders(1, 1);
                }
            });
            Toggle_YWC.onValueChanged.AddListener(delegate(bool obj)
            {
                if (obj)
                {
                    RequestOrders(1, 2);
                }
            });
            Toggle_QB.onValueChanged.AddListener(delegate(bool obj)
            {
                if (obj)
                {
                    RequestOrders(1, 0);
                }
            });
            // Both switch images start from UserData, while IsZx and IsHd were read from UserData
            // when the window object was built; clicks flip only those local copies.
            img_zx.texture = BResources.Load<Texture2D>("PicCommon", UserData.instance.IsOrderTakingJs ? "zhedie_guan" : "zhedie_kai");
            img_hd.texture = BResources.Load<Texture2D>("PicCommon", UserData.instance.IsOrderTakingHd ? "zhedie_guan" : "zhedie_kai");
            //在专心状态下修改其标志，关闭专心  
            img_zx.GetComponent<UIMessageButton>().AddClickEvent(delegate
            {
                // Toggling stays local to the dialog until Sure is pressed; nothing is sent here.
                IsZx = !IsZx;
                img_zx.texture = BResources.Load<Texture2D>("PicCommon", IsZx ? "zhedie_guan" : "zhedie_kai");
            });
            //接大师端订单标志
            img_hd.GetComponent<UIMessageButton>().AddClickEvent(delegate
            {
                IsHd = !IsHd;
                img_hd.texture = BResources.Load<Texture2D>("PicCommon", IsHd ? "zhedie_guan" : "zhedie_kai");
            });
            //取消按钮绑定事件
            btn_Cencle.AddClickEvent(delegate
            {
                // Restoring from UserData undoes any switch flips made since the dialog opened, so
                // reopening it shows the stored state.
                IsHd = UserData.instance.IsOrderTakingHd;
                IsZx = UserData.instance.IsOrderTakingJs;
                img_zx.texture = BResources.Load<Texture2D>("PicCommon", IsZx ? "zhedie_guan" : "zhedie_kai");
                img_hd.texture = BResources.Load<Texture2D>("PicCommon", IsHd ? "zhedie_guan" : "zhedie_kai");
                transform_IsJieDanDialog.gameObject.SetActive(false);
            });
            //确定按钮绑定事件
            btn_Sure.AddClickEvent(delegate
            {
                // Flags are sent as C# bool text (True or False) together with the user id; the
                // dialog stays open until MasterEditOrderTaking hides it.
                MonoSingleton<HttpHelper>.instance.RequestPost("ds/MasterEditOrderTaking", string.Format("IsHd={0}&IsZx={1}&UId={2}", IsHd, IsZx, UserData.instance.UserId), null);
            });
        }

        /// <summary>
        /// Copies the pending IsHd and IsZx into UserData and closes the dialog. Until this runs,
        /// the stored flags, and the state Cancel restores, keep their old values.
        /// </summary>
        internal void MasterEditOrderTaking()
        {
            UserData.instance.IsOrderTakingHd = IsHd;
            UserData.instance.IsOrderTakingJs = IsZx;
            transform_IsJieDanDialog.gameObject.SetActive(false);
        }

        public override void FirstLoadData()
        {
            // Window 1 is unloaded when this page first shows. The cached reply's ReturnCode is
            // taken as the total page count and its ReturnData as a JSON array of orders; the view
            // starts at page 1 with status 0, the same filter as the QB toggle.
            UIManager.instance.UnLoadWindows(1);
            ApiResult result = NetMessage.GetDataManager<ApiResult>("ds/GetMasterOrders", false);
            AllPage = result.ReturnCode;
            PageIndex = 1;
            Zhuangtai = 0;
            GetMasterOrders(JsonMapper.ToObject<List<LC_T_Master_Order>>(result.ReturnData));
            base.FirstLoadData();
        }

        /// <summary>
        /// 请求大师订单
        /// </summary>
        /// <param name="page">获取第几页的信息</param>
        /// <param name="zt">订单状态 0为全部、1为进行中、2为已完成</param>
        private void RequestOrders(int page, int zt)
        {
            // Stored before posting so that GetMasterOrders, rendering the reply, compares the
            // right page with AllPage and LoadMore keeps the status.
            PageIndex = page;
            Zhuangtai = zt;
            // Page 1 means a fresh list, so every existing row and any LoadMore button are
            // removed; later pages keep them and append. Unity defers Destroy to the end of the
            // frame, so childCount stays fixed while the loop runs.
            if (page == 1)
            {
                for (int i = 0; i < transform_Content.childCount; i++)
                {
                    UnityEngine.Object.Destroy(transform_Content.GetChild(i).gameObject);
                }
            }
            MonoSingleton<HttpHelper>.instance.RequestPost("ds/GetMasterOrders", string.Format("MId={0}&PageIndex={1}&Zt={2}", UserData.instance.MasterId, PageIndex, zt), null);
        }

        /// <summary>
        /// Appends rows in list order; an empty list adds none. A LoadMore button follows when
        /// PageIndex &lt; AllPage, e.g. page 2 of 3 gets one and page 3 of 3 does not.
        /// </summary>
        internal void GetMasterOrders(List<LC_T_Master_Order> list)
        {
            using (List<LC_T_Master_Order>.Enumerator enumerator = list.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LC_T_Master_Order item = enumerator.Current;
                    Transform transform = UnityEngine.Object.Instantiate<Transform>(transform_item);
                    // Rows from a page load pass 0, so a chat key first created here starts with
                    // no unread badge.
                    AddMasterOrder(item, transform, 0);
                }
            }
            if (PageIndex < AllPage)
            {
                Transform temp = UnityEngine.Object.Instantiate<Transform>(transform_LoadMore);
                temp.GetComponent<UIMessageButton>().AddClickEvent(delegate
                {
                    // The button removes itself before the request, so at most one LoadMore
                    // exists; the next reply adds a new one at the end if pages remain.
                    UnityEngine.Object.Destroy(temp.gameObject);
                    PageIndex++;
                    RequestOrders(PageIndex, Zhuangtai);
                });
                temp.gameObject.SetActive(true);
                temp.SetParent(transform_Content, false);
            }
        }

        /// <summary>
        /// Inserts a single order at the top of the list outside the paged load. It is skipped
        /// while the completed filter (2) is active; a chat key created here starts with one unread
        /// message, so the badge shows 1.
        /// </summary>
        internal void AddMasterOrder(LC_T_Master_Order masterOrder)
        {
            if ((Zhuangtai == 0) || (Zhuangtai == 1))
            {
                Transform transform = UnityEngine.Object.Instantiate<Transform>(transform_item);
                AddMasterOrder(masterOrder, transform, 1);
                // Runs after the private overload has parented the row under Content, moving it
                // ahead of the existing rows.
                transform.SetSiblingIndex(0);
            }
        }

        /// <summary>
        /// Fills a cloned row from an order by child index: 0 order number, 1 status, 3 avatar, 4
        /// question or type name, 5 nickname, 6 creation time, 7 price, 8 unread badge, so the row
        /// template must keep this child order. num seeds UnreadNumber only when no chat key exists
        /// yet for the order.
        /// </summary>
        private void AddMasterOrder(LC_T_Master_Order item, Transform transform, int num)
        {
            transform.GetChild(0).GetComponent<Text>().text = string.Format("订单号：{0}", item.OrderNumber);
            // Open orders show one label; ended orders show one of two labels chosen by
            // IsStatement.
            transform.GetChild(1).GetComponent<Text>().text = item.IsEnd ? (item.IsStatement ? "已结单" : "未结单") : "进行中";
            CommonUtil.ShowHead(item.HeadIcon, item.UserId.ToString(), transform.GetChild(3).GetComponent<RoundedRawImage>());
            transform.name = item.OrderNumber.ToString();
            // Interact orders show the question text; other types show the type name.
            transform.GetChild(4).GetComponent<Text>().text = (item.OrderType == (int)MasterOrderTypeEnum.Interact) ? item.Question : item.QTypeName;
            transform.GetChild(5).GetComponent<Text>().text = item.NickName;
            transform.GetChild(6).GetComponent<Text>().text = item.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
            transform.GetChild(7).GetComponent<Text>().text = string.Format("￥{0}", item.Price);
            // Chat keys are shared through NetMessage and matched by order number. At most one is
            // created here per order, tagged with the Master plate and the order's type.
            ChatRoomMessageKey key = NetMessage.chatRoomMessageKeys.Find(delegate(ChatRoomMessageKey n)
            {
                return n.MessageKey == item.OrderNumber;
            });
            if (key == null)
            {
                key = new ChatRoomMessageKey
                {
                    MessageKey = item.OrderNumber,
                    SecondType = item.OrderType,
                    CreateTime = DateTime.Now,
                    chatRoomMessages = new List<ChatRoomMessage>(),
                    UnreadNumber = num,
                    allPage = 1,
                    Plate = PlateEnumCode.Master.ToString()
                };
                NetMessage.chatRoomMessageKeys.Add(key);
            }
            // An existing key keeps its own count, so even a page-load row shows a badge when the
            // key already holds unread messages.
            if (key.UnreadNumber == 0)
            {
                transform.GetChild(8).gameObject.SetActive(false);
            }
            else
            {
                transform.GetChild(8).gameObject.SetActive(true);
                transform.GetChild(8).GetChild(0).GetComponent<Text>().text = key.UnreadNumber.ToString();
            }
            // Clicking a row records the order as MasterHelper.NowChatRoom and asks the connection
            // for page 1 of that order's messages in the Master plate.
            transform.GetComponent<UIMessageButton>().AddClickEvent(delegate
            {
                MasterHelper.NowChatRoom = item;
                ConnecteManager.instance.OnOperationRequest((int)OptCode.ChatRoom, (int)ChatRoomEnum.GetMessage, new Dictionary<int, object> {
                    {(int)ChatRoomEnumCode.UserId, UserData.instance.UserId},
                    {(int)ChatRoomEnumCode.MessageKey, item.OrderNumber},
                    {(int)ChatRoomEnumCode.Page, 1},
                    {(int)ChatRoomEnumCode.Plate, PlateEnumCode.Master.ToString()}
                });
            });
            transform.gameObject.SetActive(true);
            // Parenting with worldPositionStays false keeps the template's local layout under
            // Content.
            transform.SetParent(transform_Content, false);
        }

        /// <summary>
        /// Opens the settings panel. Handlers are removed before being added, so opening the panel
        /// many times still leaves one handler per button; clicking the dialog background closes
        /// it.
        /// </summary>
        private void ClickSrtting(object _Message)
        {
            SettingDialog.gameObject.SetActive(true);
            SettingDialog.RemoveClickEvents();
            SettingDialog.AddClickEvent(delegate
            {
                SettingDialog.gameObject.SetActive(false);
            });
            Set_FuWuDingJia.RemoveClickEvents();
            Set_FuWuDingJia.AddClickEvent(delegate
            {
                CommonUtil.NextPage("FuWuDingJia");
            });
            Set_ShiFouJieDan.RemoveClickEvents();
            Set_ShiFouJieDan.AddClickEvent(delegate
            {
                transform_IsJieDanDialog.gameObject.SetActive(true);
            });
            Set_DaShiGuiFan.RemoveClickEvents();
            Set_DaShiGuiFan.AddClickEvent(delegate
            {
                // Sets the title and address that WebviewPage reads from UserData before
                // navigating there.
                UserData.instance.WebViewTitle = "老师规范";
                UserData.instance.WebViewUrl = "https://www.baidu.com";
                CommonUtil.NextPage("WebviewPage");
            });
        }

        /// <summary>
        /// Destroy, Close and Update add nothing to the base behaviour.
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
