/*
 * Drives the altar page: a horizontally paged list of the user's altar records from
 * BlessTowerHelper.pleaseGodsRecords, plus the dialogs for choosing offerings, dismissing a deity
 * and settings. Init wires the buttons and creates the list view. FirstLoadData must run after
 * Init, because it initialises the view that Init created. OnGetItemByIndex builds each altar page
 * from its record and attaches click handlers whose payload carries the tribute type and the page
 * transform. Changes to records are saved to PlayerPrefs under "qftGetPleaseGods", and SetListView
 * rebuilds the whole list afterwards. The transform name of each page is its record Id, which
 * every handler parses to find the record again.
 */
using BDFramework;
using BDFramework.ResourceMgr;
using BDFramework.Mgr;
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using SuperScrollView;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the window with the UI framework under id 24 and the given prefab path. The fields
/// below are bound to children at the given TransformPath.
/// </summary>
[UI(24, "Windows/QiFuTaiMainPage")]
public class Window_QiFuTaiMainPage : AWindow
{

    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("TitleBar/Setting")]
    public UIMessageButton btn_Setting;

    [TransformPath("Music")]
    public Toggle Music;

    [TransformPath("HengLiang/QiFu")]
    public UIMessageButton btn_QiFu;
    [TransformPath("HengLiang/GongShen")]
    public UIMessageButton btn_GongShen;
    [TransformPath("HengLiang/Shop")]
    public UIMessageButton btn_Shop;

    /// <summary>
    /// The prompt shown when BlessTowerHelper.UpTribute asks for a different offering to be made
    /// first. Its text is set in UpTribute.
    /// </summary>
    [TransformPath("ShunXuDialog")]
    public Transform transform_ShunXuDialog;
    [TransformPath("ShunXuDialog/BG/GongFeng/Text")]
    public Text txt_ShunXuDialog;

    /// <summary>
    /// The full-screen offering dialog. Child 0 holds the intro text and child 1 holds the
    /// instantiated goods panel. Clicking it, or calling SetTribute, destroys that panel.
    /// </summary>
    [TransformPath("GongPinDialog")]
    public UIMessageButton btn_GongPinDialog;

    /// <summary>
    /// The dismiss-deity dialog. FarewellGod fills it in, and btn_songXian confirms the dismissal
    /// for the record in SongXianId.
    /// </summary>
    [TransformPath("SongShenDialog")]
    public UIMessageButton btn_SongShenDialog;
    [TransformPath("SongShenDialog/BG/Name/Text")]
    public Text txt_name;
    [TransformPath("SongShenDialog/BG/JainJie")]
    public Text txt_JainJie;
    [TransformPath("SongShenDialog/BG/SongShen")]
    public UIMessageButton btn_songXian;

    [TransformPath("SettingDialog")]
    public UIMessageButton btn_SettingDialog;
    [TransformPath("SettingDialog/function")]
    public RawImage set_function;
    [TransformPath("SettingDialog/function/daojia")]
    public UIMessageButton set_daojia;
    [TransformPath("SettingDialog/function/fojia")]
    public UIMessageButton set_fojia;
    [TransformPath("SettingDialog/function/fankui")]
    public UIMessageButton set_fankui;

    /// <summary>
    /// The record count that the list view was last initialised with. OnGetItemByIndex uses it for
    /// its range check.
    /// </summary>
    int mPageCount;
    public LoopListView2 mLoopListView;
    /// <summary>
    /// Exposes the most recently initialised instance through a static field. Init assigns it.
    /// </summary>
    public static Window_QiFuTaiMainPage _thisPage = null;
    /// <summary>
    /// Used to publish the "ErrorLogin" message when an action needs a logged-in user.
    /// </summary>
    DataListenerService listener = DataListenerServer.Create("NetData");

    /// <summary>
    /// Id of the altar record picked in FarewellGod. The dismiss button reads it later.
    /// </summary>
    int SongXianId;

    public Window_QiFuTaiMainPage(string path) : base(path)
    {
        //热更中的Awake方法
    }

    public override void Init()
    {
        base.Init();
        _thisPage = this;
        // Uses the saved "SkinColor" hex string, or the default hex when none is saved, to tint
        // the bars and the settings panel.
        var color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = color;
        TitleBar.color = color;
        set_function.color = color;
        //播放音乐
        MonoSingleton<SoundManger>.instance.PlaySound_BG("Music", "fjjxq");
        // From now on the Music toggle starts or stops background music through MusicListener.
        Music.onValueChanged.AddListener(MusicListener);

        // Creates the list view under this window at sibling index 3, which places it in the draw
        // order among the other children. FirstLoadData configures it later. SetListView destroys
        // it and creates a replacement.
        var item1 = GameObject.Instantiate<GameObject>(BResources.Load<GameObject>("PrefabGongPin", "QifutaiItem"));
        item1.transform.SetParent(Transform, false);
        item1.transform.SetSiblingIndex(3);
        mLoopListView = item1.GetComponent<LoopListView2>();

        //返回
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        //祈福
        btn_QiFu.AddClickEvent(() =>
        {
            // Each navigation button stores the snapped page index first. SetListView and
            // FirstLoadData start the list at PleaseGodPage.
            BlessTowerHelper.PleaseGodPage = mLoopListView.CurSnapNearestItemIndex;
            CommonUtil.NextPage("QiFuXuYuanPage");
        });

        //功绩
        btn_GongShen.AddClickEvent(() =>
        {
            BlessTowerHelper.PleaseGodPage = mLoopListView.CurSnapNearestItemIndex;
            CommonUtil.NextPage("ShenMingPage");
        });

        //商店
        btn_Shop.AddClickEvent(() =>
        {
            BlessTowerHelper.PleaseGodPage = mLoopListView.CurSnapNearestItemIndex;
            BlessTowerHelper.ToShop();
        });

        //设置
        btn_Setting.AddClickEvent(() =>
        {
            btn_SettingDialog.gameObject.SetActive(true);
            // The dialog and its buttons keep their handlers between openings. Clearing them
            // before re-adding stops one click from running a handler several times after repeated
            // opens.
            btn_SettingDialog.RemoveClickEvents();
            btn_SettingDialog.AddClickEvent(() =>
            {
                btn_SettingDialog.gameObject.SetActive(false);
            });
            set_daojia.RemoveClickEvents();
            set_daojia.AddClickEvent(() =>
            {
                UserData.instance.WebViewTitle = "道家礼仪";
                UserData.instance.WebViewUrl = "https://files.example/files/BaiBaoXiang/app_bzwnl_28xiu/daojia.html";
                CommonUtil.NextPage("WebviewPage");
            });
            set_fojia.RemoveClickEvents();
            set_fojia.AddClickEvent(() =>
            {
                UserData.instance.WebViewTitle = "佛家礼仪";
                UserData.instance.WebViewUrl = "https://files.example/files/BaiBaoXiang/app_bzwnl_28xiu/fojia.html";
                CommonUtil.NextPage("WebviewPage");
            });
            set_fankui.RemoveClickEvents();
            set_fankui.AddClickEvent(() =>
            {
                CommonUtil.NextPage("FeedBackPage");
            });
        });

        btn_GongPinDialog.AddClickEvent(() =>
        {
            // Unity's Destroy is deferred to the end of the frame, so childCount does not drop
            // during this loop and every goods panel under child 1 is removed.
            for (int i = 0; i < btn_GongPinDialog.transform.GetChild(1).childCount; i++)
            {
                GameObject.Destroy(btn_GongPinDialog.transform.GetChild(1).GetChild(i).gameObject);
            }
            btn_GongPinDialog.gameObject.SetActive(false);
        });

        btn_SongShenDialog.AddClickEvent(() =>
        {
            btn_SongShenDialog.gameObject.SetActive(false);
        });

        btn_songXian.AddClickEvent(() =>
        {
            // For a logged-in user, only the server request is made here. QftFarewellGod performs
            // the local removal when it is given the result. A guest's record is removed and saved
            // locally straight away.
            if (UserData.instance.UserId > 0)
            {
                HttpHelper.instance.RequestPost("qft/FarewellGod", $"PleaseGodId={SongXianId}&UId={UserData.instance.UserId}", null);
            }
            else
            {
                BlessTowerHelper.pleaseGodsRecords.RemoveAll(n => n.Id == SongXianId);
                // Only records with Id > 0 are persisted, so any record without a positive Id
                // stays in memory but is not saved.
                PlayerPrefs.SetString("qftGetPleaseGods", JsonMapper.ToJson(BlessTowerHelper.pleaseGodsRecords.FindAll(n => n.Id > 0)));
                btn_SongShenDialog.gameObject.SetActive(false);
                SetListView();
            }
        });
    }

    /// <summary>
    /// Replaces the list view with a fresh instance after records are added or removed. The page
    /// count comes from the current record list, and the view starts at PleaseGodPage. Unlike
    /// FirstLoadData, this method uses the unchanged default init parameters.
    /// </summary>
    void SetListView()
    {
        if (mLoopListView != null)
        {
            GameObject.Destroy(mLoopListView.gameObject);
        }
        var item1 = GameObject.Instantiate<GameObject>(BResources.Load<GameObject>("PrefabGongPin", "QifutaiItem"));
        item1.transform.SetParent(Transform, false);
        item1.transform.SetSiblingIndex(3);
        mLoopListView = item1.GetComponent<LoopListView2>();
        // The end-drag hook must be set again on every new instance, because the destroyed view
        // took its callback with it.
        mLoopListView.mOnEndDragAction = OnEndDrag;
        mPageCount = BlessTowerHelper.pleaseGodsRecords.Count;
        LoopListViewInitParam param = LoopListViewInitParam.CopyDefaultInitParam();
        mLoopListView.InitListView(mPageCount, OnGetItemByIndex, param, BlessTowerHelper.PleaseGodPage);
    }

    /// <summary>
    /// 第一次加载数据，必须要有
    /// </summary>
    public override void FirstLoadData()
    {
        // The list view created in Init must exist before this call. Only the snap threshold
        // differs from the default parameters.
        LoopListViewInitParam param = LoopListViewInitParam.CopyDefaultInitParam();
        param.mSnapVecThreshold = 99999;
        mLoopListView.mOnEndDragAction = OnEndDrag;
        mPageCount = BlessTowerHelper.pleaseGodsRecords.Count;
        mLoopListView.InitListView(mPageCount, OnGetItemByIndex, param, BlessTowerHelper.PleaseGodPage);
        base.FirstLoadData();
    }

    /// <summary>
    /// Opens the offering dialog for one tribute type on the altar page itemtransform. Type 9 goes
    /// to a separate page instead. Otherwise the owned goods of that type are listed by ascending
    /// price in a prefab named after the enum value. Each entry opens a confirmation that calls
    /// BlessTowerHelper.UpTribute.
    /// </summary>
    internal void ReceiveGetShoppingMall(Transform itemtransform,int ShopType)
    {
        if (ShopType == 9)
        {
            CommonUtil.NextPage("GongDengPage");
        }
        else
        {
            var blessTowerMyGodsList = BlessTowerHelper.blessTowerMyGods.FindAll(n => n.GoodType == ShopType).OrderBy(n => n.Price).ToList();
            string GongPinType = ((TributeTypeEnum)ShopType).ToString();
            // The loaded prefab acts as a container. Its GetChild(0).GetChild(1) is the template
            // cloned for each good, and its GetChild(0).GetChild(0) receives the clones.
            var GongPin = GameObject.Instantiate<Transform>(BResources.Load<GameObject>("PrefabGongPin", GongPinType).transform);
            btn_GongPinDialog.transform.gameObject.SetActive(true);
            btn_GongPinDialog.transform.GetChild(0).GetComponent<Text>().text = BlessTowerHelper.TributeIntro(ShopType);
            int i = 0;
            foreach (var item in blessTowerMyGodsList)
            {
                
                var item2 = GameObject.Instantiate<Transform>(GongPin.GetChild(0).GetChild(1));
                // Child 1 is enabled on every third entry only. With i = 0, 1, 2, 3, 4 this means
                // entries 0 and 3.
                if (i % 3 == 0)
                {
                    item2.GetChild(1).gameObject.SetActive(true);
                }
                // Goods of type 3 have several image slots under child 2, and all of them get the
                // same PicXiang sprite. Other types use one image from the "Pic" + enum-name
                // atlas.
                if (item.GoodType == 3)
                {
                    var child = item2.GetChild(2);
                    for (int index = 0; index < child.childCount; index++)
                    {
                        child.GetChild(index).GetComponent<Image>().sprite = BResources.LoadSprite("PicXiang", item.Code.ToString());
                        child.GetChild(index).gameObject.SetActive(true);
                    }
                }
                else
                {
                    item2.GetChild(2).GetComponent<Image>().sprite = BResources.LoadSprite($"Pic{GongPinType}", item.Code.ToString());
                }
                // A free good shows "name 免费" and "0元宝". Otherwise, Price 10, Number 5 and Stock 2
                // for a good named X give "X(2)" and "10/5个".
                item2.GetChild(3).GetComponent<Text>().text = item.Price == 0 ? $"{item.Name} 免费" : $"{item.Name}({item.Stock})";
                item2.GetChild(4).GetComponent<Text>().text = item.Price == 0 ? $"0元宝" : $"{item.Price}/{item.Number}个";
                item2.gameObject.SetActive(true);
                // Each closure captures its own foreach variable, so every entry opens the
                // confirmation for its own good.
                item2.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    // Builds a confirmation popup. Clicking the popup itself closes it, while the
                    // button at GetChild(0).GetChild(2) closes it and submits the offering.
                    var ShangGong = GameObject.Instantiate<Transform>(BResources.Load<GameObject>("PrefabGongPin", "ShangGong").transform);
                    ShangGong.GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        GameObject.Destroy(ShangGong.gameObject);
                    });
                    ShangGong.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = item.Name;
                    ShangGong.GetChild(0).GetChild(1).GetComponent<Text>().text = BlessTowerHelper.TributeMoral(item.Code);
                    ShangGong.GetChild(0).GetChild(2).GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        GameObject.Destroy(ShangGong.gameObject);
                        // The altar id comes from the page transform's name. The last argument
                        // tells BlessTowerHelper.UpTribute that the good is not in stock.
                        BlessTowerHelper.UpTribute(ShopType, item.Code, int.Parse(itemtransform.name), itemtransform, item.Stock == 0);
                    });
                    if (item.Stock == 0)
                    {
                        // With zero stock, the button offers an exchange for the price. Otherwise
                        // it is a plain offer.
                        ShangGong.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = $"兑换{item.Price}元宝";
                    }
                    else
                    {
                        ShangGong.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = $"供奉";
                    }
                    ShangGong.SetParent(Transform, false);
                    // Forces a layout pass straight after the new texts are set, so the popup is
                    // sized for them when it is first shown.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(ShangGong.GetChild(0).GetComponent<RectTransform>());
                });
                item2.SetParent(GongPin.GetChild(0).GetChild(0).transform, false);
                i++;
            }
            // Parents the finished panel under dialog child 1, which is where the close handler
            // and SetTribute destroy it.
            GongPin.SetParent(btn_GongPinDialog.transform.GetChild(1), false);
        }
    }

    void MusicListener(bool value)
    {
        if (value)
        {
            //播放音乐
            MonoSingleton<SoundManger>.instance.PlaySound_BG("Music", "fjjxq");
        }
        else
        {
            MonoSingleton<SoundManger>.instance.StopSound_bg();
        }
    }

    /// <summary>
    /// The list view's item provider. It returns null for indexes outside [0, mPageCount). It
    /// reuses a pooled "Item" object, clears its old handlers, then sets every slot from record
    /// pageIndex. Handlers such as Kowtow, FarewellGod and UpTribute parse item.transform.name as
    /// the record Id, so the item's name must be that Id as text.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
    {
        string id = "0";
        if (pageIndex < 0 || pageIndex >= mPageCount)
        {
            return null;
        }
        var Gods = BlessTowerHelper.pleaseGodsRecords[pageIndex];
        LoopListViewItem2 item = listView.NewListViewItem("Item", Gods.Id.ToString());
        item.IsInitHandlerCalled = true;
        // Pooled items keep the handlers of their previous page, so they are cleared before new
        // ones are added.
        foreach (int index in new[] { 1, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 })
        {
            item.transform.GetChild(index).GetComponent<UIMessageButton>().RemoveClickEvents();
        }
        item.transform.GetChild(1).GetChild(1).GetComponent<UIMessageButton>().RemoveClickEvents();
        item.transform.GetChild(16).GetComponent<UIMessageButton>().onClick.RemoveAllListeners();
        //屏风
        item.transform.GetChild(1).GetComponent<Image>().sprite = BResources.LoadSprite("PicPingFeng2", Gods.Screen.ToString());
        // Child layout of an altar item: 1 is the screen, 3 the desk, 4 the statue, 5 incense, 6
        // and 7 flowers, 8 oil, 9 fruit, 10 the cup, 11 and 12 candles, 13 and 14 the left and
        // right lamps, 15 the bow button and 16 the empty-slot button. The second argument is the
        // tribute type passed to BlessTowerHelper.UpTribute.
        item.transform.GetChild(1).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.PingFeng));
        //供奉
        if (Gods.IsPray)
        {
            // For an altar that has been prayed at before, clicking loads its prayer records.
            // Otherwise a logged-in user goes on to the wish-writing page, and a guest triggers
            // the login message.
            item.transform.GetChild(1).GetChild(1).GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                BlessTowerHelper.IsFirstPray = false;
                BlessTowerHelper.PleaseGodId = Gods.Id;
                BlessTowerHelper.GetPrayRecords();
            });
        }
        else
        {
            item.transform.GetChild(1).GetChild(1).GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                BlessTowerHelper.PleaseGodId = Gods.Id;
                BlessTowerHelper.IsFirstPray = true;
                if (UserData.instance.UserId == 0)
                {
                    listener.SetData($"ErrorLogin{BDLauncher.LoadDllExtraPath}", new ApiResult { ReturnMessage = "跳转登录" });
                    return;
                }
                BDFramework.Mgr.ManagerBase<BDFramework.ScreenView.ScreenViewManager, BDFramework.ScreenView.ScreenViewAttribute>.instance.MainLayer.BeginNavTo("XuYuanTianXiePage");
            });
        }
        //桌子
        item.transform.GetChild(3).GetComponent<Image>().sprite = BResources.LoadSprite("PicZhuo2", Gods.Desk.ToString());
        item.transform.GetChild(3).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.Zhuo));
        //神像
        item.transform.GetChild(4).GetComponent<Image>().sprite = BResources.LoadSprite("PicShenXiang2", Gods.GodCode.ToString());
        // GodCode 0 means the altar has no deity. The empty-slot button leads to the deity page,
        // and the lamp, bow and dismiss handlers are left unattached.
        if (Gods.GodCode == 0)
        {
            item.transform.GetChild(16).gameObject.SetActive(true);
            item.transform.GetChild(16).GetComponent<UIMessageButton>().onClick.AddListener(() => {CommonUtil.NextPage("ShenMingPage"); });
        }
        else
        {
            //灯
            item.transform.GetChild(13).GetComponent<UIMessageButton>().AddClickEvent(LampTribute, UpTribute(item.transform, 1));
            item.transform.GetChild(14).GetComponent<UIMessageButton>().AddClickEvent(LampTribute, UpTribute(item.transform, 2));
            
            item.transform.GetChild(16).gameObject.SetActive(false);
            // The bow button's sprite depends on whether the deity entry in DaoJiaoShenMingDic is
            // flagged IsDao.
            item.transform.GetChild(15).GetComponent<Image>().sprite = BResources.LoadSprite("PicQiFUTai", BlessTowerHelper.DaoJiaoShenMingDic[Gods.GodCode].IsDao ? "qft_daojia" : "qft_baishen");
            item.transform.GetChild(15).GetComponent<UIMessageButton>().AddClickEvent(Kowtow, item.transform);
            item.transform.GetChild(4).GetComponent<UIMessageButton>().AddClickEvent(FarewellGod, item.transform.name);
        }

        //香
        id = "0";
        // TributeList is keyed by the tribute type's integer as a string. The entry's Key is the
        // item code, which is used as the sprite name.
        if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.Xiang).ToString()))
        {
            var XiangTrans = item.transform.GetChild(5).transform;
            id = Gods.TributeList[((int)TributeTypeEnum.Xiang).ToString()].Key.ToString();
            for (int i = 0; i < XiangTrans.childCount; i++)
            {
                XiangTrans.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicXiang", id);
                XiangTrans.GetChild(i).gameObject.SetActive(true);
            }
        }
        else
        {
            var XiangTrans = item.transform.GetChild(5).transform;
            for (int i = 0; i < XiangTrans.childCount; i++)
            {
                XiangTrans.GetChild(i).gameObject.SetActive(false);
            }
        }
        item.transform.GetChild(5).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.Xiang));
        //花
        id = "0";
        if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.Hua).ToString()))
        {
            id = Gods.TributeList[((int)TributeTypeEnum.Hua).ToString()].Key.ToString();
        }
        item.transform.GetChild(6).GetComponent<Image>().sprite = BResources.LoadSprite("PicHua", id);
        item.transform.GetChild(7).GetComponent<Image>().sprite = BResources.LoadSprite("PicHua", id);
        item.transform.GetChild(6).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.Hua));
        item.transform.GetChild(7).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.Hua));

        //酒
        for (int i = 0; i < item.transform.GetChild(8).childCount; i++)
        {
            GameObject.Destroy(item.transform.GetChild(8).GetChild(i).gameObject);
        }
        id = "0";
        if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.You).ToString()))
        {
            GameObject jiu = GameObject.Instantiate<GameObject>(BResources.Load<GameObject>("PrefabCommon", "HuoMiao"));
            jiu.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
            jiu.transform.localPosition = new Vector3(-25, 40, 0);
            jiu.transform.SetParent(item.transform.GetChild(8), false);
        }
        item.transform.GetChild(8).GetComponent<Image>().sprite = BResources.LoadSprite("PicYou", id);
        item.transform.GetChild(8).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.You));
        //果
        id = "0";
        if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.Guo).ToString()))
        {
            id = Gods.TributeList[((int)TributeTypeEnum.Guo).ToString()].Key.ToString();
        }
        item.transform.GetChild(9).GetComponent<Image>().sprite = BResources.LoadSprite("PicGuo", id);
        item.transform.GetChild(9).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.Guo));
        //杯
        id = "6001";
        if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.Bei).ToString()))
        {
            id = Gods.TributeList[((int)TributeTypeEnum.Bei).ToString()].Key.ToString();
        }
        item.transform.GetChild(10).GetComponent<Image>().sprite = BResources.LoadSprite("PicBei", id);
        item.transform.GetChild(10).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.Bei));

        //蜡烛


        for (int i = 0; i < item.transform.GetChild(11).childCount; i++)
        {
            GameObject.Destroy(item.transform.GetChild(11).GetChild(i).gameObject);
        }
        for (int i = 0; i < item.transform.GetChild(12).childCount; i++)
        {
            GameObject.Destroy(item.transform.GetChild(12).GetChild(i).gameObject);
        }
        id = "0";
        if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.LaZhu).ToString()))
        {
            id = Gods.TributeList[((int)TributeTypeEnum.LaZhu).ToString()].Key.ToString();
            GameObject huomiao = BResources.Load<GameObject>("PrefabCommon", "HuoMiao");
            // The position is set on the loaded prefab before it is cloned, so both candle flames
            // start at that local position.
            huomiao.transform.localPosition = new Vector3(0, 160, 0);
            GameObject.Instantiate<GameObject>(huomiao).transform.SetParent(item.transform.GetChild(11), false);
            GameObject.Instantiate<GameObject>(huomiao).transform.SetParent(item.transform.GetChild(12), false);
        }
        item.transform.GetChild(11).GetComponent<Image>().sprite = BResources.LoadSprite("PicLaZhu", id);
        item.transform.GetChild(12).GetComponent<Image>().sprite = BResources.LoadSprite("PicLaZhu", id);
        item.transform.GetChild(11).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.LaZhu));
        item.transform.GetChild(12).GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(item.transform, (int)TributeTypeEnum.LaZhu));

        //蜡烛灯
        for (int i = 1; i < item.transform.GetChild(13).childCount; i++)
        {
            GameObject.Destroy(item.transform.GetChild(13).GetChild(i).gameObject);
        }
        for (int i = 1; i < item.transform.GetChild(14).childCount; i++)
        {
            GameObject.Destroy(item.transform.GetChild(14).GetChild(i).gameObject);
        }
        // A lamp counts as lit when its value is above 0. Each lit lamp gets its own firefly
        // effect.
        if (Gods.LeftLamp > 0 || Gods.RigthLamp > 0)
        {
            GameObject yinghuochong = BResources.Load<GameObject>("PrefabCommon", "YingHuoChong");
            if (Gods.LeftLamp > 0)
            {
                GameObject.Instantiate<GameObject>(yinghuochong).transform.SetParent(item.transform.GetChild(13), false);
            }
            if (Gods.RigthLamp > 0)
            {
                GameObject.Instantiate<GameObject>(yinghuochong).transform.SetParent(item.transform.GetChild(14), false);
            }
        }
        item.transform.GetChild(13).GetComponent<Image>().sprite = BResources.LoadSprite("PicDeng", Gods.LeftLamp.ToString());
        item.transform.GetChild(13).GetChild(0).gameObject.SetActive(Gods.LeftLamp == 0 ? false : true);
        item.transform.GetChild(14).GetComponent<Image>().sprite = BResources.LoadSprite("PicDeng", Gods.RigthLamp.ToString());
        item.transform.GetChild(14).GetChild(0).gameObject.SetActive(Gods.RigthLamp == 0 ? false : true);

        return item;
    }

    /// <summary>
    /// Receives the page's transform name as the payload and parses it into SongXianId. It then
    /// looks up the record and its deity entry in DaoJiaoShenMingDic, and fills in and shows the
    /// dismiss dialog.
    /// </summary>
    void FarewellGod(object _Message)
    {
        SongXianId = int.Parse(_Message.ToString());
        var Gods = BlessTowerHelper.pleaseGodsRecords.Find(n => n.Id == SongXianId);
        var Shen = BlessTowerHelper.DaoJiaoShenMingDic[Gods.GodCode];
        txt_name.text = Shen.name;
        txt_JainJie.text = Shen.desc;
        btn_SongShenDialog.transform.gameObject.SetActive(true);
        // Rebuilds the description layout after a short vp_Timer delay instead of straight away,
        // so the rebuild sees the new description text.
        vp_Timer.In(0.01f, () =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(txt_JainJie.transform.parent.GetComponent<RectTransform>());
        });
    }

    /// <summary>
    /// Removes the record whose Id matches ApiResult.ReturnData parsed as an integer. It then saves
    /// the records with positive Ids, closes the dismiss dialog and rebuilds the list.
    /// </summary>
    internal void QftFarewellGod(object obj)
    {
        ApiResult apiResult = (ApiResult)obj;
        BlessTowerHelper.pleaseGodsRecords.RemoveAll(n => n.Id == int.Parse(apiResult.ReturnData));
        PlayerPrefs.SetString("qftGetPleaseGods", JsonMapper.ToJson(BlessTowerHelper.pleaseGodsRecords.FindAll(n => n.Id > 0)));
        btn_SongShenDialog.gameObject.SetActive(false);
        SetListView();
    }

    /// <summary>
    /// Plays the bow effect on the page passed as payload. A glow is placed under the page's
    /// "PingFeng" child and an overlay hand or fist sprite, chosen by IsDao, is placed on the
    /// window. The server is told only when the record is not yet IsKowtow and the user is logged
    /// in.
    /// </summary>
    void Kowtow(object _Message)
    {
        Transform Parent = (Transform)_Message;
        int PleaseGodId = int.Parse(Parent.name);
        var Gods = BlessTowerHelper.pleaseGodsRecords.Find(n => n.Id == PleaseGodId);
        var isDao = BlessTowerHelper.DaoJiaoShenMingDic[Gods.GodCode].IsDao;
        //叩首
        var FoGuangObj = GameObject.Instantiate<GameObject>(BResources.Load<GameObject>("PrefabCommon", "FoGuang"));
        FoGuangObj.transform.SetParent(Parent.Find("PingFeng"), false);
        var BaiShenObj = GameObject.Instantiate<GameObject>(BResources.Load<GameObject>("PrefabCommon", "BaiShen"));
        BaiShenObj.transform.SetParent(Transform, false);
        BaiShenObj.GetComponent<Image>().sprite = BResources.LoadSprite("PicQiFUTai", isDao? "bai_quan" : "bai_shou");
        // The timeline runs as follows. The scale tween lasts 3 s. The rotation ends at 2 s, then
        // the fade runs from 2 s to 4 s, and only then are both objects destroyed.
        BaiShenObj.transform.DOScale(0.7f, 3f);
        BaiShenObj.transform.DORotate(new Vector3(0, 0, 0), 2).OnComplete(() =>
        {
            BaiShenObj.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 0), 2).OnComplete(() =>
            {
                GameObject.Destroy(FoGuangObj);
                GameObject.Destroy(BaiShenObj);
            });
        });
        if (!Gods.IsKowtow && UserData.instance.UserId > 0)
        {
            HttpHelper.instance.RequestPost("qft/Kowtow", $"UId={UserData.instance.UserId}&PleaseGodId={PleaseGodId}", null);
        }
    }

    /// <summary>
    /// Packs a tribute type with the altar page transform as the payload for AddClickEvent
    /// handlers. UpTribute and LampTribute unpack it.
    /// </summary>
    MyKeyValue<int, Transform> UpTribute(Transform transform,int Type)
    {
        return new MyKeyValue<int, Transform>() { Key = Type, Value = transform };
    }

    /// <summary>
    /// 上香需要修改数据
    /// </summary>
    /// <param name="IsEnd"></param>
    /// <param name="SustainDay"></param>
    /// <param name="AllDay"></param>
    /// <param name="PleaseGodId"></param>
    /// <param name="TributeType"></param>
    /// <param name="TributeCode"></param>
    /// <param name="Number"></param>
    /// <param name="item"></param>
    public void SetTribute(bool IsEnd,string SustainDay, string AllDay, int PleaseGodId, int TributeType, int TributeCode, int Number, Transform item)
    {
        for (int i = 0; i < btn_GongPinDialog.transform.GetChild(1).childCount; i++)
        {
            GameObject.Destroy(btn_GongPinDialog.transform.GetChild(1).GetChild(i).gameObject);
        }
        btn_GongPinDialog.gameObject.SetActive(false);
        //修改我的人品库存
        BlessTowerHelper.blessTowerMyGods.Find(n => n.Code == TributeCode).Stock = Number;
        var Gods = BlessTowerHelper.pleaseGodsRecords.Find(n => n.Id == PleaseGodId);
        //修改天数
        if (IsEnd)
        {
            Gods.AllDay = int.Parse(AllDay);
            Gods.SustainDay = int.Parse(SustainDay);
        }
        switch ((TributeTypeEnum)TributeType)
        {
            case TributeTypeEnum.Hua:
                Gods.TributeList.Add(((int)TributeTypeEnum.Hua).ToString(), new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty });
                item.GetChild(6).GetComponent<Image>().sprite = BResources.LoadSprite("PicHua", TributeCode.ToString());
                item.GetChild(7).GetComponent<Image>().sprite = BResources.LoadSprite("PicHua", TributeCode.ToString());
                break;
            case TributeTypeEnum.Guo:
                Gods.TributeList.Add(((int)TributeTypeEnum.Guo).ToString(), new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty });
                item.GetChild(9).GetComponent<Image>().sprite = BResources.LoadSprite("PicGuo", TributeCode.ToString());
                break;
            case TributeTypeEnum.Xiang:
                Gods.TributeList.Add(((int)TributeTypeEnum.Xiang).ToString(), new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty });
                var XiangTrans = item.GetChild(5).transform;
                for (int i = 0; i < XiangTrans.childCount; i++)
                {
                    XiangTrans.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicXiang", TributeCode.ToString());
                    XiangTrans.GetChild(i).gameObject.SetActive(true);
                }
                break;
            case TributeTypeEnum.You:
                if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.You).ToString()))
                {
                    Gods.TributeList[((int)TributeTypeEnum.You).ToString()] = new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty };
                }
                else
                {
                    Gods.TributeList.Add(((int)TributeTypeEnum.You).ToString(), new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty });
                }
                // Adds a new oil flame without removing an existing one. A full rebuild in
                // OnGetItemByIndex clears the extras.
                GameObject jiu = GameObject.Instantiate<GameObject>(BResources.Load<GameObject>("PrefabCommon", "HuoMiao"));
                jiu.transform.localScale = new Vector3(0.5f, 0.5f, 0f);
                jiu.transform.localPosition = new Vector3(-25, 40, 0);
                jiu.transform.SetParent(item.transform.GetChild(8), false);
                break;
            case TributeTypeEnum.Bei:
                if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.Bei).ToString()))
                {
                    Gods.TributeList[((int)TributeTypeEnum.Bei).ToString()] = new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty };
                }
                else
                {
                    Gods.TributeList.Add(((int)TributeTypeEnum.Bei).ToString(), new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty });
                }
                item.GetChild(10).GetComponent<Image>().sprite = BResources.LoadSprite("PicBei", TributeCode.ToString());
                break;
            case TributeTypeEnum.LaZhu:
                if (Gods.TributeList.ContainsKey(((int)TributeTypeEnum.LaZhu).ToString()))
                {
                    Gods.TributeList[((int)TributeTypeEnum.LaZhu).ToString()] = new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty };
                }
                else
                {
                    Gods.TributeList.Add(((int)TributeTypeEnum.LaZhu).ToString(), new MyKeyValue<int, string>() { Key = TributeCode, Value = string.Empty });
                }
                GameObject huomiao = BResources.Load<GameObject>("PrefabCommon", "HuoMiao");
                GameObject.Instantiate<GameObject>(huomiao).transform.SetParent(item.transform.GetChild(11), false);
                GameObject.Instantiate<GameObject>(huomiao).transform.SetParent(item.transform.GetChild(12), false);
                item.transform.GetChild(11).GetComponent<Image>().sprite = BResources.LoadSprite("PicLaZhu", TributeCode.ToString());
                item.transform.GetChild(12).GetComponent<Image>().sprite = BResources.LoadSprite("PicLaZhu", TributeCode.ToString());
                break;
            case TributeTypeEnum.PingFeng:
                // Screen and desk codes are stored on the record itself rather than in
                // TributeList.
                Gods.Screen = TributeCode;
                item.transform.GetChild(1).GetComponent<Image>().sprite = BResources.LoadSprite("PicPingFeng2", Gods.Screen.ToString());
                break;
            case TributeTypeEnum.Zhuo:
                Gods.Desk = TributeCode;
                item.transform.GetChild(3).GetComponent<Image>().sprite = BResources.LoadSprite("PicZhuo2", Gods.Desk.ToString());
                break;
            // Lamp offerings change nothing here.
            case TributeTypeEnum.Deng:
                break;
            default:
                break;
        }
        PlayerPrefs.SetString("qftGetPleaseGods", JsonMapper.ToJson(BlessTowerHelper.pleaseGodsRecords.FindAll(n => n.Id > 0)));
    }
    

    /// <summary>
    /// Handles a lamp click, with the payload Key 1 for left and 2 for right. Guests get the login
    /// message. Otherwise the snapped page, the lamp side and the altar id are stored, and the flow
    /// goes through the type 9 path. With goods already cached, ReceiveGetShoppingMall(…, 9) moves
    /// to the lamp page. Without them, the shop is fetched for type 9.
    /// </summary>
    void LampTribute(object _Message)
    {
        if (UserData.instance.UserId == 0)
        {
            listener.SetData($"ErrorLogin{BDLauncher.LoadDllExtraPath}", new ApiResult { ReturnMessage = "跳转登录" });
            return;
        }
        BlessTowerHelper.PleaseGodPage = mLoopListView.CurSnapNearestItemIndex;
        MyKeyValue<int, Transform> keyValue = (MyKeyValue<int, Transform>)_Message;
        BlessTowerHelper.IsLeftLamp = keyValue.Key;
        BlessTowerHelper.PleaseGodId = int.Parse(keyValue.Value.name);
        if (BlessTowerHelper.blessTowerMyGods.Count > 0)
        {
            //上贡
            ReceiveGetShoppingMall(keyValue.Value, 9);
        }
        else
        {
            //获取商店物品
            BlessTowerHelper.GetShoppingMall(9, keyValue.Value);
        }
    }

    /// <summary>
    /// Handles a slot click. BlessTowerHelper.UpTribute decides what happens from the tribute type
    /// and the record. A result of 0 opens the offering dialog, using cached goods or fetching them
    /// from the shop first. A positive result names the type that must be offered first. A negative
    /// result does nothing.
    /// </summary>
    void UpTribute(object _Message)
    {
        transform_ShunXuDialog.gameObject.SetActive(false);
        MyKeyValue<int, Transform> keyValue = (MyKeyValue<int, Transform>)_Message;
        var Gods = BlessTowerHelper.pleaseGodsRecords.Find(n => n.Id == int.Parse(keyValue.Value.name));
        
        int UpType = BlessTowerHelper.UpTribute(keyValue.Key, Gods);
        if (UpType == 0)
        {
            if (BlessTowerHelper.blessTowerMyGods.Count > 0)
            {
                //上贡
                ReceiveGetShoppingMall(keyValue.Value, keyValue.Key);
            }
            else
            {
                //获取商店物品
                BlessTowerHelper.GetShoppingMall(keyValue.Key, keyValue.Value);
            }
        }
        else if (UpType > 0)
        {
            transform_ShunXuDialog.gameObject.SetActive(true);
            // A result of 1 shows the flower text, and any other positive value shows the fruit
            // text. The prompt's click then re-enters this method with that value as the tribute
            // type for the same page.
            if (UpType == 1)
            {
                txt_ShunXuDialog.text = "供奉鲜花";
            }
            else
            {
                txt_ShunXuDialog.text = "供奉水果";
            }
            txt_ShunXuDialog.transform.parent.GetComponent<UIMessageButton>().RemoveClickEvents();
            txt_ShunXuDialog.transform.parent.GetComponent<UIMessageButton>().AddClickEvent(UpTribute, UpTribute(keyValue.Value, UpType));
        }
    }

    /// <summary>
    /// Decides where the pager snaps after a drag. A missing item clears the snap, and a horizontal
    /// speed below 50 snaps back to the current page. Otherwise the target depends on where the
    /// page's left-top corner sits in the viewport and on the sign of the speed.
    /// </summary>
    void OnEndDrag()
    {
        float velocity = mLoopListView.ScrollRect.velocity.x;
        int curIndex = mLoopListView.CurSnapNearestItemIndex;
        LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(curIndex);
        if (item == null)
        {
            mLoopListView.ClearSnapData();
            return;
        }
        if (Mathf.Abs(velocity) < 50)
        {
            mLoopListView.SetSnapTargetItemIndex(curIndex);
            return;
        }
        Vector3 pos = mLoopListView.GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);
        // For example, with the corner at x = 20 and a speed of 300 the target is curIndex - 1.
        // With the corner at x = -20 and a speed of -300 the target is curIndex + 1.
        if (pos.x > 0)
        {
            if (velocity > 0)
                mLoopListView.SetSnapTargetItemIndex(curIndex - 1);
            else
                mLoopListView.SetSnapTargetItemIndex(curIndex);
        }
        else if (pos.x < 0)
        {
            if (velocity > 0)
            {
                mLoopListView.SetSnapTargetItemIndex(curIndex);
            }
            else
                mLoopListView.SetSnapTargetItemIndex(curIndex + 1);
        }
        else
        {
            if (velocity > 0)
                mLoopListView.SetSnapTargetItemIndex(curIndex - 1);
            else
                mLoopListView.SetSnapTargetItemIndex(curIndex + 1);
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        // Background music started in Init is stopped when the window is destroyed.
        MonoSingleton<SoundManger>.instance.StopSound_bg();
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
