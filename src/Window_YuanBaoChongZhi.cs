/*
 * Yuanbao top-up screen. Init colours the bars, shows the current Yuanbao count and posts
 * GetYuanBaoList. HandleYuanBaoList clones the type button into the OrderWay grid once per option,
 * and clicking a tile records its Id, Price and Number and highlights it. SurePay buys directly
 * when the cash toggle is on, or after a balance-payment popup otherwise. HandleBuyYuanBao opens a
 * web view for ReturnCode -1, credits Yuanbao for 0 and toasts anything else.
 */
using System.Collections.Generic;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.YuanBaoChongZhi, "Windows/YuanBaoChongZhi")]
public class Window_YuanBaoChongZhi : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("Top")]
    public Text Top;
    [TransformPath("OrderWay")]
    public GridLayoutGroup OrderWay;
    [TransformPath("type")]
    public UIMessageButton type;
    [TransformPath("PayWay/XianJin")]
    public Toggle PayWay_XianJin;
    [TransformPath("SurePay")]
    public UIMessageButton SurePay;

    private Color skinColor;
    /// <summary>
    /// Price of the selected option, shown in the balance-payment popup.
    /// </summary>
    private int Money;
    /// <summary>
    /// -1 means no option is selected, and ClickSurePay refuses to buy until a tile click replaces
    /// it.
    /// </summary>
    private int Id = -1;
    /// <summary>
    /// Sent as Equipment in BuyYuanBao: 1 on Android and 2 elsewhere for cash payment, 0 for
    /// balance payment.
    /// </summary>
    private int Equipment;
    public static Window_YuanBaoChongZhi _thisPage;
    /// <summary>
    /// Number of the selected option, added to the local Yuanbao by the cash-path PayCallBack.
    /// </summary>
    private int YuanBao;

    public Window_YuanBaoChongZhi(string path) : base(path)
    {
    }
    public override void Init()
    {
        // Set before anything else because replies reach this window only through _thisPage.
        _thisPage = this;
        base.Init();
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;

        type.GetComponent<Outline>().effectColor = skinColor;
        SurePay.GetComponent<RoundedRawImage>().color = skinColor;

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        SurePay.AddClickEvent(ClickSurePay);

        Top.text = "您当前的元宝数量：" + UserData.instance.Yuanbao;

        // The reply is routed by ScreenView_YuanBaoChongZhi's GetYuanBaoList binding to
        // HandleYuanBaoList.
        HttpHelper.instance.RequestPost("GetYuanBaoList", string.Empty);
    }

    private void ClickSurePay(object _Message)
    {
        if (Id == -1)
        {
            CommonUtil.Toast("请选择充值金额"); return;
        }
        if (PayWay_XianJin.isOn)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Equipment = 1;
            }
            else { Equipment = 2; }
            // Stored before the request, replacing any earlier PayCallBack. It credits the
            // selected option's Number, and reads YuanBao when it runs.
            NetMessageProcessing.instance.PayCallBack = () =>
            {
                UserData.instance.Yuanbao += YuanBao;
            };
            HttpHelper.instance.RequestPost("BuyYuanBao", string.Format("Id={0}&UId={1}&Equipment={2}", Id, UserData.instance.UserId, Equipment));
        }
        else
        {
            // The balance path sets no PayCallBack. Its Sure button destroys the popup and then
            // posts the same BuyYuanBao request with Equipment 0.
            Equipment = 0;
            GameObject popupWindow = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "PopupWindow"));
            popupWindow.transform.SetParent(this.Transform, false);
            popupWindow.transform.Find("BG/Content").GetComponent<Text>().text = string.Format("您本次使用余额支付{0}元", Money);
            popupWindow.transform.Find("BG/Function/Cancel").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                GameObject.Destroy(popupWindow);
            });
            popupWindow.transform.Find("BG/Function/Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                GameObject.Destroy(popupWindow);
                HttpHelper.instance.RequestPost("BuyYuanBao", string.Format("Id={0}&UId={1}&Equipment={2}", Id, UserData.instance.UserId, Equipment));
            });
        }
    }

    public void HandleYuanBaoList(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                List<ChongZhiBean> ClientList = LitJson.JsonMapper.ToObject<List<ChongZhiBean>>(data.ReturnData);
                for (var i = 0; i < ClientList.Count; i++)
                {
                    // Each option becomes a clone of the type button under OrderWay, with Title,
                    // Remarks and the price formatted as ￥{Price}元 in Text1 to Text3.
                    Transform GameObj = GameObject.Instantiate(type).transform;
                    GameObj.gameObject.SetActive(true);
                    GameObj.SetParent(OrderWay.transform, false);
                    GameObj.Find("Text1").GetComponent<Text>().text = ClientList[i].Title;
                    GameObj.Find("Text2").GetComponent<Text>().text = ClientList[i].Remarks;
                    GameObj.Find("Text3").GetComponent<Text>().text = string.Format("￥{0}元", ClientList[i].Price);
                    // The loop index i is passed as the click argument and cast back to int to
                    // pick the option.
                    GameObj.GetComponent<UIMessageButton>().AddClickEvent((obj) =>
                    {
                        int GameObjIndex = (int)obj;
                        Id = ClientList[GameObjIndex].Id;
                        Money = ClientList[GameObjIndex].Price;
                        YuanBao = ClientList[GameObjIndex].Number;
                        // Relies on child j of OrderWay being the clone made for option j. The
                        // chosen tile gets the skin colour and white texts, and every other tile
                        // gets white with grey (50,50,50) texts in GetChild(0) to GetChild(2).
                        for (var j = 0; j < OrderWay.transform.childCount; j++)
                        {
                            if (GameObjIndex == j)
                            {
                                OrderWay.transform.GetChild(j).GetComponent<RoundedRawImage>().color = skinColor;
                                OrderWay.transform.GetChild(j).GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                                OrderWay.transform.GetChild(j).GetChild(1).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                                OrderWay.transform.GetChild(j).GetChild(2).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                                continue;
                            }
                            OrderWay.transform.GetChild(j).GetComponent<RoundedRawImage>().color = new Color32(255, 255, 255, 255);
                            OrderWay.transform.GetChild(j).GetChild(0).GetComponent<Text>().color = new Color32(50, 50, 50, 255);
                            OrderWay.transform.GetChild(j).GetChild(1).GetComponent<Text>().color = new Color32(50, 50, 50, 255);
                            OrderWay.transform.GetChild(j).GetChild(2).GetComponent<Text>().color = new Color32(50, 50, 50, 255);
                        }
                    }, i);
                }
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }
    public void HandleBuyYuanBao(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case -1:
                // The PayBean url is handed to WebviewPage through UserData's WebViewTitle and
                // WebViewUrl before navigating.
                PayBean model = LitJson.JsonMapper.ToObject<PayBean>(data.ReturnData);
                UserData.instance.WebViewTitle = "元宝充值";
                UserData.instance.WebViewUrl = model.url;
                CommonUtil.NextPage("WebviewPage");
                break;
            case 0:
                // ReturnData is parsed as the count to credit, so "100" adds 100 to the local
                // Yuanbao.
                UserData.instance.Yuanbao += int.Parse(data.ReturnData);
                CommonUtil.Toast(data.ReturnMessage);
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }



    // 销毁这个窗口
    public override void Destroy()
    {
        // These overrides only delegate to AWindow.
        base.Destroy();
    }

    // 关闭窗口
    public override void Close()
    {
        base.Close();
    }

    // 窗口刷新
    public override void Update()
    {
        base.Update();
    }
}
