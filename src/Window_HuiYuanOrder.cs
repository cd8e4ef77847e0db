/*
 * Builds the VIP purchase page. Init tints the bars and buttons with the stored skin color, then
 * posts GetVipList. HandleVipList receives the reply and clones the type template into OrderWay,
 * one button per plan; clicking a clone stores its Id in VipTypeId and highlights it. SurePay
 * combines VipTypeId and the payment toggle into a BuyVip post. HandleBuyVip then either shows a
 * toast or opens WebviewPage at the returned payment url.
 */
using BDFramework.UI;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.HuiYuanOrder, "Windows/HuiYuanOrder")]
public class Window_HuiYuanOrder : AWindow
{
    //VIP开通

    #region ui variable define

    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("OrderWay")]
    public HorizontalLayoutGroup OrderWay;

    [TransformPath("type")]
    public UIMessageButton type;

    [TransformPath("PayWay/XianJin")]
    public Toggle PayWay_XianJin;

    [TransformPath("SurePay")]
    public UIMessageButton SurePay;

    private Color skinColor;

    private int PayWayFlag = 2;
    /// <summary>
    /// Zero means no plan has been picked yet. It is only ever set from a clicked clone in
    /// HandleVipList.
    /// </summary>
    private int VipTypeId;//充值typeId

    /// <summary>
    /// Static handle to the latest instance, assigned first thing in Init.
    /// </summary>
    public static Window_HuiYuanOrder _thisPage;
    #endregion

    public Window_HuiYuanOrder(string path) : base(path) { }

    public override void Init()
    {
        _thisPage = this;
        base.Init();
        // When no preference is stored, the built-in default string is used, so a fresh install
        // still gets a color.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        type.GetComponent<Outline>().effectColor = skinColor;
        SurePay.GetComponent<RoundedRawImage>().color = skinColor;

        btn_back.AddClickEvent(() => {
            CommonUtil.BackPage();
        });

        SurePay.AddClickEvent(ClickSurePay);

        // The post passes a null callback, so the plan buttons appear only when HandleVipList is
        // called with the reply.
        GetVipList();

    }

    private void ClickSurePay(object _Message)
    {
        if (VipTypeId == 0)
        {
            CommonUtil.Toast("请选择订购方式");
            return;
        }
        // Chooses the equipment code: toggle on and Android gives 1, toggle on on any other
        // platform gives 2, and toggle off gives 0.
        if (PayWay_XianJin.isOn)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                GetBuyVip(1);
            }
            else
            {
                GetBuyVip(2);
            }
        }
        else
        {
            GetBuyVip(0);
        }
    }


    private void GetVipList()
    {
        HttpHelper.instance.RequestPost("GetVipList", string.Empty, null);
    }

    /// <summary>
    /// 处理VIP列表返回
    /// </summary>
    /// <param name="data"></param>
    public void HandleVipList(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                List<VipDataBean> _list = JsonMapper.ToObject<List<VipDataBean>>(data.ReturnData);
                for (int i = 0; i < _list.Count; i++)
                {
                    // Each clone of the template is activated and parented without keeping its
                    // world position, so OrderWay's layout places it.
                    Transform _item = UnityEngine.Object.Instantiate(type).transform;
                    _item.gameObject.SetActive(true);
                    _item.SetParent(OrderWay.transform, false);
                    //金额显示
                    _item.Find("Text").GetComponent<Text>().text = _list[i].Title + _list[i].Price + "元";
                    int index = i;
                    // The row index is passed as the click payload and read back from obj, so each
                    // clone selects its own plan.
                    _item.GetComponent<UIMessageButton>().AddClickEvent((obj) => {
                        int _thisIndex = (int)obj;
                        VipTypeId = _list[_thisIndex].Id;
                        // Children are matched to rows by position, so child x of OrderWay must be
                        // the clone for row x. The chosen child gets the skin color with white
                        // text; every other child gets white with dark text.
                        for (int x = 0; x < OrderWay.transform.childCount; x++)
                        {
                            if (_thisIndex == x)
                            {
                                OrderWay.transform.GetChild(x).GetComponent<RoundedRawImage>().color = skinColor;
                                OrderWay.transform.GetChild(x).Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
                            }
                            else
                            {
                                OrderWay.transform.GetChild(x).GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("ffffff");
                                OrderWay.transform.GetChild(x).Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("323232");
                            }
                        }
                    }, index);
                }
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    private void GetBuyVip(int equipment)
    {
        // Posts a form string of user, plan Id and equipment code. For example, user 5 choosing
        // plan 3 with cash on Android sends UId=5&Id=3&Equipment=1.
        HttpHelper.instance.RequestPost("BuyVip", string.Format("UId={0}&Id={1}&Equipment={2}", UserData.instance.UserId, VipTypeId, equipment), null);
    }

    /// <summary>
    /// 处理VIP订单返回
    /// </summary>
    /// <param name="data"></param>
    public void HandleBuyVip(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                break;
            // A -1 reply carries a PayBean whose url is passed through UserData to the web view
            // before moving to WebviewPage.
            case -1:
                PayBean _payBean = JsonMapper.ToObject<PayBean>(data.ReturnData);
                UserData.instance.WebViewTitle = "支付";
                UserData.instance.WebViewUrl = _payBean.url;
                CommonUtil.NextPage("WebviewPage");
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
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
