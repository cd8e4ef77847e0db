/*
 * Lets the user pick a number type, enter a number, and request a calculation. Success stores the
 * entered number and the integer result in NetMessage's data store under "jc/GetHaoMaCeSuanData"
 * and navigates to HaoMaDetail, which reads them back. ReturnCode 1 opens a dialog offering either
 * a paid purchase or a switch to the membership screen. The purchase reply comes back through
 * ScreenView_HaoMaCeSuan into HandleBuyHaoMaCeSuan via the static _thisPage.
 */
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ScreenView;
using BDFramework.ResourceMgr;

/// <summary>
/// The id must match the one ScreenView_HaoMaCeSuan loads and shows.
/// </summary>
[UI((int)WinEnum.HaoMaCeSuan, "Windows/HaoMaCeSuan")]
/// <summary>
/// 号码测算
/// </summary>
public class Window_HaoMaCeSuan : AWindow
{
    #region UGUI属性声明
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("Info")]
    public ToggleGroup group_CeSuanLeiXing;

    /// <summary>
    /// This is the input's root object. The entered text and the hint are read from its "Text" and
    /// "Placeholder" children by name.
    /// </summary>
    [TransformPath("Info/num")]
    public Image text_CeSuanHaoMa;

    //类型选择
    [TransformPath("Info/phone")]
    public Toggle toggle_CSLX_ShouJi;

    [TransformPath("Info/qq")]
    public Toggle toggle_CSLX_QQ;

    [TransformPath("Info/vehicle")]
    public Toggle toggle_CSLX_ChePai;

    [TransformPath("Info/weixin")]
    public Toggle toggle_CSLX_WeiXin;

    [TransformPath("Info/shenfenzheng")]
    public Toggle toggle_CSLX_SFZH;
    [TransformPath("CeSuan")]
    public UIMessageButton btn_KaiShiCeSuan;
    #endregion UGUI属性声明

    // 当前界面类
    public static Window_HaoMaCeSuan _thisPage;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="path">AB包路径</param>
    public Window_HaoMaCeSuan(string path) : base(path)
    {
    }

    public override void Init()
    {
        // This is set before anything else so the screen binding can reach this instance when a
        // purchase reply arrives.
        _thisPage = this;
        //执行基类window里面的init（）
        base.Init();
        // The theme colour comes from the "SkinColor" preference, falling back to "e81123" when it
        // is unset. The start button must carry a RoundedRawImage for the tint to apply.
        var SkinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor","e81123"));
        StatusBar.color = SkinColor;
        TitleBar.color = SkinColor;
        btn_KaiShiCeSuan.GetComponent<RoundedRawImage>().color = SkinColor;

        btn_back.AddClickEvent(() =>
        {
            //返回上一个界面
            CommonUtil.BackPage();
        });
        
        // Each type toggle only rewrites the placeholder hint when it turns on. Turning a toggle
        // off changes nothing, so the hint always follows the last selected type.
        toggle_CSLX_QQ.onValueChanged.AddListener(delegate (bool ison)
        {
            if (ison)
                text_CeSuanHaoMa.transform.Find("Placeholder").GetComponent<Text>().text = "请输入QQ号码";
        });
        toggle_CSLX_ChePai.onValueChanged.AddListener(delegate (bool ison)
        {
            if (ison)
                text_CeSuanHaoMa.transform.Find("Placeholder").GetComponent<Text>().text = "例：京A 888888";
        });
        toggle_CSLX_ShouJi.onValueChanged.AddListener(delegate (bool ison)
        {
            if (ison)
                text_CeSuanHaoMa.transform.Find("Placeholder").GetComponent<Text>().text = "请输入手机号码";
        });
        toggle_CSLX_WeiXin.onValueChanged.AddListener(delegate (bool ison)
        {
            if (ison)
                text_CeSuanHaoMa.transform.Find("Placeholder").GetComponent<Text>().text = "请输入微信号码";
        });
        toggle_CSLX_SFZH.onValueChanged.AddListener(delegate (bool ison)
        {
            if (ison)
                text_CeSuanHaoMa.transform.Find("Placeholder").GetComponent<Text>().text = "请输入身份证号码";
        });

        // No message payload is needed; KaiShiCeSuanClick reads the number straight from the
        // input.
        btn_KaiShiCeSuan.AddClickEvent(KaiShiCeSuanClick, null);
    }

    void KaiShiCeSuanClick(object _Message)
    {
        // The number comes from the input's display Text child, not from a stored field.
        string CeSuanHaoMa = text_CeSuanHaoMa.transform.Find("Text").GetComponent<Text>().text;
        // Empty or whitespace-only input never reaches the server; it only shows a toast.
        if (!string.IsNullOrWhiteSpace(CeSuanHaoMa))
        {
            ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("HaoMaDetail", () => {
                // The number is percent-encoded so characters such as spaces, '&' or Chinese text
                // keep the form body intact. For example, "京A 888888" becomes UTF-8 percent
                // escapes with the space sent as %20.
                MonoSingleton<HttpHelper>.instance.RequestPost("jc/GetHaoMaCeSuanData", string.Format("Uid={0}&Number={1}", UserData.instance.UserId, System.Uri.EscapeDataString(CeSuanHaoMa)));
            }, (result) => {
                var apiResult = (ApiResult)result;
                switch (apiResult.ReturnCode)
                {
                    // 0 is returned only on this path, and only after the result has been stored
                    // for Window_HaoMaDetail.FirstLoadData to read.
                    case 0:
                        // ReturnData must be an integer string here, since int.Parse throws
                        // otherwise. CSJG later becomes the key for DbData.GetHaoMaResult.
                        NetMessage.AddDataManager("jc/GetHaoMaCeSuanData", new HaMaCeSuanResult
                        {
                            CSHM=CeSuanHaoMa,
                            CSJG=int.Parse(apiResult.ReturnData)
                        });
                        return 0;

                    // The dialog is parented under this window without keeping world position, and
                    // its message text comes from the server.
                    case 1:
                        var vipDialog = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
                        vipDialog.transform.SetParent(this.Transform, false);
                        vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = apiResult.ReturnMessage;
                        // Choosing the paid option sends the purchase request and closes the
                        // dialog. The outcome arrives later in HandleBuyHaoMaCeSuan.
                        vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() =>
                        {
                            BuyHaoMaCeSuan();
                            GameObject.Destroy(vipDialog);
                        });
                        // This button navigates away but leaves the dialog in place.
                        vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(() =>
                        {
                            CommonUtil.NextPage("HuiYuanOrder");
                        });
                        // Clicking the dialog root itself dismisses it.
                        vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() =>
                        {
                            GameObject.Destroy(vipDialog);
                        });
                        return 1;
                    default:
                        CommonUtil.Toast(apiResult.ReturnMessage);
                        return 1;
                }
            });
        }
        else CommonUtil.Toast("请输入需要测算的号码");
    }

    void BuyHaoMaCeSuan()
    {
        // The device type sent to the server is 1 on Android and 2 on every other platform. The
        // payment type is always 0.
        int sbType = Application.platform == RuntimePlatform.Android ? 1 : 2;
        MonoSingleton<HttpHelper>.instance.RequestPost("jc/UserBuyHaoMaCeSuan", string.Format("uid={0}&zfType={1}&sbType={2}", UserData.instance.UserId, 0, sbType));
    }

    /// <summary>
    /// This is called from ScreenView_HaoMaCeSuan's binding when the "jc/UserBuyHaoMaCeSuan" reply
    /// arrives.
    /// </summary>
    public void HandleBuyHaoMaCeSuan(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                // On success ReturnData holds the new balance, which replaces the stored value
                // rather than being added to it. It must parse as an integer.
                UserData.instance.Yuanbao = int.Parse(data.ReturnData);
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// 销毁释放
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
    }

    /// <summary>
    /// 关闭销毁
    /// </summary>
    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Adds no per-frame work beyond AWindow's.
    /// </summary>
    public override void Update()
    {
        base.Update();
    }
}
