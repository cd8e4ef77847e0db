/*
 * Shows the user's saved BaZi records, fetched from the server one page at a time. For each record
 * it clones a template row into the Content list, and it adds a "loadmore" button after the rows
 * while more pages remain. Static methods post the requests through HttpHelper, and the Handle
 * methods consume the ApiResult replies. Each row's settings button opens one shared dialog and
 * rebinds its confirm button to that row. Confirming sends pin, unpin or delete requests and
 * stores the row in ThisItemTrfm, so the reply handler can recolor, move or destroy it.
 */
using System.Timers;
using BDFramework;
using BDFramework.UI;
using BDFramework.Mgr;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

[UI(37, "Windows/BaZiListPage")]
public class Window_BaZiListPage : AWindow
{
    /// <summary>
    /// Set in Init, so static code can reach the live window instance.
    /// </summary>
    public static Window_BaZiListPage _thisPage = null;

    /// <summary>
    /// 标题栏
    /// </summary>
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    /// <summary>
    /// 已保存排盘
    /// </summary>
    [TransformPath("ScrollView/Viewport/item")]
    public UIMessageButton btn_BaZiJiLuItem;
    [TransformPath("ScrollView/Viewport/Content")]
    public RectTransform btn_BaZiJiLuList;
    [TransformPath("ScrollView/Viewport/loadmore")]
    public UIMessageButton btn_HuoQuGengDuo;
    [TransformPath("ScrollView/Viewport/NoData")]
    public RawImage NoData;
    /// <summary>
    /// 设置弹窗
    /// </summary>
    [TransformPath("SettingDialog")]
    public RawImage SettingDialog;
    [TransformPath("SettingDialog/Title")]
    public RawImage Dialog_title;
    [TransformPath("SettingDialog/option/cancel")]
    public UIMessageButton btn_QuXiaoBianJi;
    [TransformPath("SettingDialog/option/sure")]
    public UIMessageButton btn_QueDingBianJi;

    /// <summary>
    /// Last requested page number. It is static so the static UserAddBaZiListData can read it. Init
    /// resets it to 0, and it is incremented before each request, so the first request sends
    /// Page=1.
    /// </summary>
    private static int Page = 0;

    /// <summary>
    /// Accumulates every record received across all pages; it is only appended to.
    /// </summary>
    private List<BaZiJiLuShuJu> _tempJLSJ = new List<BaZiJiLuShuJu>();
    /// <summary>
    /// The row targeted by the most recent confirm. The pin, unpin and delete reply handlers act on
    /// whatever row it holds when the reply arrives.
    /// </summary>
    private Transform ThisItemTrfm;

    public Window_BaZiListPage(string path) : base(path)
    {
    }

    #region 初始化

    public override void Init()
    {
        _thisPage = this;
        base.Init();
        // The skin color is stored as hex under "SkinColor", defaulting to e81123. It tints the
        // status bar, title bar, dialog title and confirm text.
        Color ShiSeSheZhiColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = ShiSeSheZhiColor;
        TitleBar.color = ShiSeSheZhiColor;
        Dialog_title.color = ShiSeSheZhiColor;
        btn_QueDingBianJi.GetComponent<Text>().color = ShiSeSheZhiColor;

        // Reset so the initial HuoQuGengDuoShuJu call asks for page 1.
        Page = 0;

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        btn_HuoQuGengDuo.AddClickEvent(HuoQuGengDuoShuJu);

        // Loads the first page as soon as the window initialises.
        HuoQuGengDuoShuJu(null);
    }

    /// <summary>
    /// 获取更多数据
    /// </summary>
    private void HuoQuGengDuoShuJu(object _Message)
    {
        // Incrementing first means Page holds the page being requested, which HandleUserAddBaZI
        // later compares against ZYS.
        Page++;
        UserAddBaZiListData(null);
    }

    /// <summary>
    /// 确定编辑
    /// </summary>
    private void ClickQueDingBianJi(BaZiJiLuShuJu data, Transform item)
    {
        // Both toggles can be on at once. Then a pin or unpin request and a delete request are
        // both sent, and both target the same ThisItemTrfm.
        bool ZhiDingBiaoQian = SettingDialog.transform.Find("Popup/totop").GetComponent<Toggle>().isOn;
        bool ShanChuBiaoQian = SettingDialog.transform.Find("Popup/delete").GetComponent<Toggle>().isOn;

        if (ZhiDingBiaoQian || ShanChuBiaoQian)
        {
            if (ZhiDingBiaoQian)
            {
                // SFZD is flipped as soon as the request is sent, so the next dialog open offers
                // the opposite action.
                if (data.SFZD)
                {
                    ThisItemTrfm = item;
                    QuXiaoZhiDingBaZi(data.JLID);
                    data.SFZD = false;
                }
                else
                {
                    ThisItemTrfm = item;
                    ZhiDingBaZiJiLu(data.JLID);
                    data.SFZD = true;
                }
            }

            if (ShanChuBiaoQian)
            {
                ThisItemTrfm = item;
                ShanChuBaZiJiLu(data.JLID);
            }
        }
        else
        {
            // With neither toggle checked, confirm only closes the dialog.
            SettingDialog.gameObject.SetActive(false);
        }
    }

    #endregion

    #region 用户添加的八字列表

    /// <summary>
    /// 获取用户添加的八字信息
    /// </summary>
    public static void UserAddBaZiListData(object _Message)
    {
        // Uid and Page are posted form-encoded, and Page is read at send time. For example, after
        // one load-more click following Init, Page=2 is sent.
        MonoSingleton<HttpHelper>.instance.RequestPost("bz/GetUserAddBaZi", string.Format("Uid={0}&Page={1}", UserData.instance.UserId, Page));
    }

    public void HandleUserAddBaZI(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                {
                    // ReturnCode 0 means success. ReturnData is parsed into BZSJ, the records for
                    // this page, and ZYS, compared below with Page to decide whether more pages
                    // exist.
                    UserAddBaZiJiLu UerAddBaZiJiLu = JsonMapper.ToObject<UserAddBaZiJiLu>(data.ReturnData);
                    _tempJLSJ.AddRange(UerAddBaZiJiLu.BZSJ);
                    // NoData is shown only when page 1 comes back empty; any other response hides
                    // it.
                    if(Page == 1 && UerAddBaZiJiLu.BZSJ.Count == 0)
                    {
                        NoData.gameObject.SetActive(true);
                    }
                    else
                    {
                        NoData.gameObject.SetActive(false);
                    }
                    //加载更多按钮，在下面，每次添加数据都将更多按钮置为最后
                    if (btn_BaZiJiLuList.transform.Find("loadmore") != null)
                    {
                        // Removes the previous "loadmore" clone from Content, so a new one, if
                        // needed, ends up after this page's rows.
                        GameObject.Destroy(btn_BaZiJiLuList.transform.Find("loadmore").gameObject);
                    }

                    for (int i = 0; i < UerAddBaZiJiLu.BZSJ.Count; i++)
                    {
                        // Declared inside the loop, so each row's click closures capture their own
                        // record.
                        BaZiJiLuShuJu ThisITEMZZ = UerAddBaZiJiLu.BZSJ[i];

                        Transform itemObject = GameObject.Instantiate(btn_BaZiJiLuItem).transform;
                        itemObject.gameObject.SetActive(true);
                        itemObject.SetParent(btn_BaZiJiLuList.transform, false);

                        // Pinned records get the grey DBDBDB background, the same color
                        // HandleZhiDingBaZI applies.
                        if (ThisITEMZZ.SFZD)
                        {
                            itemObject.GetComponent<RawImage>().color = CommonUtil.HexToColor("DBDBDB");
                        }

                        itemObject.Find("ngz").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(ThisITEMZZ.NGZ);
                        itemObject.Find("ygz").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(ThisITEMZZ.YGZ);
                        itemObject.Find("rgz").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(ThisITEMZZ.RGZ);
                        itemObject.Find("sgz").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(ThisITEMZZ.SGZ);
                        itemObject.Find("name").GetComponent<Text>().text = ThisITEMZZ.XM;
                        // XB 1 shows 男; any other value shows 女.
                        itemObject.Find("gender").GetComponent<Text>().text = ThisITEMZZ.XB == 1 ? "男" : "女";
                        // Month, day, hour and minute are zero-padded. For example, 2001-3-5 7:09
                        // renders as 2001年03月05日07点09分.
                        itemObject.Find("date").GetComponent<Text>().text = string.Format("{0}年{1:00}月{2:00}日{3:00}点{4:00}分", ThisITEMZZ.CSRQ.Year, ThisITEMZZ.CSRQ.Month, ThisITEMZZ.CSRQ.Day, ThisITEMZZ.CSRQ.Hour, ThisITEMZZ.CSRQ.Minute);

                        // Tapping a row copies its name, gender, birth time and JD/WD into
                        // UserData.instance.BaZiPaiPanData, then opens the XianTianMingPan page.
                        itemObject.GetComponent<UIMessageButton>().AddClickEvent((object o) =>
                        {
                            //录入个人资料
                            UserData.instance.BaZiPaiPanData.XM = ThisITEMZZ.XM;
                            UserData.instance.BaZiPaiPanData.XB = ThisITEMZZ.XB;
                            UserData.instance.BaZiPaiPanData.SRLX = 1;
                            UserData.instance.BaZiPaiPanData.IsRun = false;
                            UserData.instance.BaZiPaiPanData.CSRQ = new DateTimeEntity()
                            {
                                Year = ThisITEMZZ.CSRQ.Year,
                                Month = ThisITEMZZ.CSRQ.Month,
                                Day = ThisITEMZZ.CSRQ.Day,
                                Hour = ThisITEMZZ.CSRQ.Hour,
                                Minute = ThisITEMZZ.CSRQ.Minute,
                                Second = ThisITEMZZ.CSRQ.Second
                            };
                            UserData.instance.BaZiPaiPanData.JD = ThisITEMZZ.JD;
                            UserData.instance.BaZiPaiPanData.WD = ThisITEMZZ.WD;
                            UserData.instance.BaZiPaiPanData.IsXBZ = false;
                            CommonUtil.NextPage("XianTianMingPan");
                        });




                        // Clears existing handlers on the clone, so only this row's handler stays
                        // bound.
                        itemObject.Find("setting").GetComponent<UIMessageButton>().RemoveClickEvents();
                        itemObject.Find("setting").GetComponent<UIMessageButton>().AddClickEvent((object o) =>
                        {
                            //点击三角，显示弹窗

                            SettingDialog.gameObject.SetActive(true);
                            // The toggle label is chosen from SFZD each time the dialog opens.
                            if (ThisITEMZZ.SFZD)
                            {
                                SettingDialog.transform.Find("Popup/totop/Label").GetComponent<Text>().text = "取消置顶";
                            }
                            else
                            {
                                SettingDialog.transform.Find("Popup/totop/Label").GetComponent<Text>().text = "置顶记录";
                            }

                            // Confirm and cancel are shared by all rows. Rebinding them on every
                            // open ties them to the row just tapped.
                            btn_QueDingBianJi.RemoveClickEvents();
                            btn_QueDingBianJi.AddClickEvent(() =>
                            {
                                ClickQueDingBianJi(ThisITEMZZ, itemObject);
                                // Unchecks both toggles after confirming, so the next open starts
                                // clean.
                                SettingDialog.transform.Find("Popup/totop").GetComponent<Toggle>().isOn = false;
                                SettingDialog.transform.Find("Popup/delete").GetComponent<Toggle>().isOn = false;

                            });

                            btn_QuXiaoBianJi.RemoveClickEvents();
                            btn_QuXiaoBianJi.AddClickEvent(() =>
                            {
                                //全部弹窗设置隐藏
                                SettingDialog.transform.Find("Popup/totop").GetComponent<Toggle>().isOn = false;
                                SettingDialog.transform.Find("Popup/delete").GetComponent<Toggle>().isOn = false;
                                SettingDialog.gameObject.SetActive(false);
                            });
                        });

                    }
                    // ZYS is the total page count. With ZYS=3, Page=2 adds a button, while Page=3
                    // adds none.
                    if (UerAddBaZiJiLu.ZYS > Page)
                    {
                        //创建 更多 按钮
                        Transform itemObject = GameObject.Instantiate(btn_HuoQuGengDuo).transform;
                        itemObject.gameObject.SetActive(true);
                        // The "loadmore" name lets the next successful response find and remove
                        // this clone.
                        itemObject.name = "loadmore";
                        itemObject.SetParent(btn_BaZiJiLuList.transform, false);
                        itemObject.GetComponent<UIMessageButton>().AddClickEvent(HuoQuGengDuoShuJu);
                    }
                    break;
                }
            default:
                {
                    // On any non-zero ReturnCode, the server message is shown as a toast and the
                    // list is left unchanged.
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
                }
        }
    }

    #endregion

    #region 置顶记录

    /// <summary>
    /// 置顶八字记录 
    /// </summary>
    /// <param name="JLID"></param>
	public static void ZhiDingBaZiJiLu(int JLID)
    {
        // Posts Uid and the record's JLID.
        MonoSingleton<HttpHelper>.instance.RequestPost("bz/StickieUserAddBaZi", string.Format("Uid={0}&JLID={1}", UserData.instance.UserId, JLID));
    }

    public void HandleZhiDingBaZI(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                {
                    SettingDialog.gameObject.SetActive(false);
                    // ThisItemTrfm is null after a successful delete. In that case only the dialog
                    // closes.
                    if (ThisItemTrfm == null) break;
                    ThisItemTrfm.GetComponent<RawImage>().color = CommonUtil.HexToColor("DBDBDB");
                    // Moves the pinned row to the top of the list.
                    ThisItemTrfm.SetAsFirstSibling();
                    break;
                }
            default:
                {
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
                }
        }
    }

    #endregion

    #region 取消置顶八字记录

    /// <summary>
    /// 取消置顶八字记录 
    /// </summary>
    /// <param name="JLID"></param>
	public static void QuXiaoZhiDingBaZi(int JLID)
    {
        MonoSingleton<HttpHelper>.instance.RequestPost("bz/CancelStickieUserAddBaZi", string.Format("Uid={0}&JLID={1}", UserData.instance.UserId, JLID));
    }

    public void HandleQuXiaoZhiDingBaZi(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                {
                    SettingDialog.gameObject.SetActive(false);
                    if (ThisItemTrfm == null) break;
                    ThisItemTrfm.GetComponent<RawImage>().color = CommonUtil.HexToColor("FFFFFF");
                    // Places the row at index childCount-2, just before the last child. For
                    // example, with 4 rows plus loadmore (5 children), it moves to index 3, right
                    // above the button.
                    ThisItemTrfm.SetSiblingIndex(btn_BaZiJiLuList.childCount - 2);
                    break;
                }
            default:
                {
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
                }
        }
    }

    #endregion

    #region 删除八字计录

    /// <summary>
    /// 删除八字记录 
    /// </summary>
    /// <param name="JLID"></param>
	public static void ShanChuBaZiJiLu(int JLID)
    {
        MonoSingleton<HttpHelper>.instance.RequestPost("bz/DeleteUserAddBaZi", string.Format("Uid={0}&JLID={1}", UserData.instance.UserId, JLID));
    }

    public void HandleShanChuBaZiJiLu(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                {
                    SettingDialog.gameObject.SetActive(false);
                    // Destroys the targeted row, then clears the reference so later pin and unpin
                    // replies skip the row update.
                    GameObject.Destroy(ThisItemTrfm.gameObject);
                    ThisItemTrfm = null;
                    break;
                }
            default:
                {
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
                }
        }
    }

    #endregion

    /// <summary>
    /// Destroy, Close and Update only defer to AWindow.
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
