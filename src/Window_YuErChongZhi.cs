/*
 * Lets the user top up the non-withdrawable balance by picking one of six preset amounts. Init
 * builds one option button per dictionary entry, and picking one stores its amount in Price and
 * highlights it. Confirming sets a PayCallBack that adds Price to the cached balances, then posts
 * RechargeMoney. The screen view's handler for that reply either opens the returned payment URL in
 * WebviewPage, or clears that callback and shows the server message.
 */
using System.Collections.Generic;
using BDFramework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ScreenView;

[ScreenView("YuErChongZhi", false)]
public class ScreenView_YuErChongZhi : BDFramework.ScreenView.IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        // 66 matches the UI attribute id on Window_YuErChongZhi.
        UIManager.instance.UnLoadWindows(66);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows(66);
        if (IsLoadPage)
            UIManager.instance.ShowWindow(66);
        Debug.Log("进入  YuErChongZhi");
    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("RechargeMoney", (obj) =>
        {
            var _obj = (ApiResult)obj;

            // A ReturnCode of -1 is the branch that goes on to payment; ReturnData then holds a
            // PayBean whose url is opened.
            if (_obj.ReturnCode == -1)
            {
                var _payBean = LitJson.JsonMapper.ToObject<PayBean>(_obj.ReturnData);
                UserData.instance.WebViewTitle = "余额充值";
                UserData.instance.WebViewUrl = _payBean.url;
                CommonUtil.NextPage("WebviewPage");
            }
            else
            {
                // Clears the credit callback set by the pay button, so it no longer stays attached
                // after this reply.
                NetMessageProcessing.instance.PayCallBack = null;
                CommonUtil.Toast(_obj.ReturnMessage);
            }
        }, false);
    }

}

[UI(66, "Windows/YuErChongZhi")]
public class Window_YuErChongZhi : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("Top")]
    public Text txt_Top;
    [TransformPath("OrderWay")]
    public Transform transform_OrderWay;
    [TransformPath("type")]
    public Transform transform_type;

    [TransformPath("SurePay")]
    public UIMessageButton btn_SurePay;
    /// <summary>
    /// The keys only number the options; the values are the amounts shown on the buttons.
    /// </summary>
    Dictionary<int, decimal> keyValuePairsDic;
    /// <summary>
    /// Stays 0 until an option is clicked, which the pay button checks for.
    /// </summary>
    decimal Price;
    public Window_YuErChongZhi(string path) : base(path)
    {
    }

    public override void Init()
    {
        base.Init();

        txt_Top.text = $"您当前的不可提现余额为：<color=#e81123><size=35>{UserData.instance.userMyMoney.CanNotMoney}</size></color> 元";

        keyValuePairsDic = new Dictionary<int, decimal>();
        keyValuePairsDic.Add(1, 10);
        keyValuePairsDic.Add(2, 50);
        keyValuePairsDic.Add(3, 100);
        keyValuePairsDic.Add(4, 300);
        keyValuePairsDic.Add(5, 500);
        keyValuePairsDic.Add(6, 1000);

        Color skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        transform_type.GetComponent<Outline>().effectColor = skinColor;
        btn_SurePay.GetComponent<RoundedRawImage>().color = skinColor;
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        foreach (var item in keyValuePairsDic)
        {
            // Each foreach iteration gets its own item and local, so every click handler captures
            // its own amount and button.
            Transform transform = Instantiate(transform_type);
            transform.GetChild(0).GetComponent<Text>().text = $"￥{item.Value}元";
            transform.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                Price = item.Value;
                // Resets every child of OrderWay to the unselected colors before highlighting the
                // clicked one, so only one option looks selected.
                for (int i = 0; i < transform_OrderWay.childCount; i++)
                {
                    transform_OrderWay.GetChild(i).GetComponent<RoundedRawImage>().color = new Color32(255, 255, 255, 255);
                    transform_OrderWay.GetChild(i).GetChild(0).GetComponent<Text>().color = new Color32(50, 50, 50, 255);
                }
                transform.GetComponent<RoundedRawImage>().color = skinColor;
                transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            });
            transform.gameObject.SetActive(true);
            transform.SetParent(transform_OrderWay, false);
        }
        btn_SurePay.AddClickEvent(()=> {
            if (Price == 0)
            {
                CommonUtil.Toast("请选择充值金额");
                return;
            }
            // Set before posting. When invoked, it credits both AllMoney and CanNotMoney by the
            // chosen Price; for example, 50 adds 50 to each.
            NetMessageProcessing.instance.PayCallBack = () =>
            {
                UserData.instance.userMyMoney.AllMoney += Price;
                UserData.instance.userMyMoney.CanNotMoney += Price;
            };
                
            // DeviceType is 1 on Android and 2 on every other platform.
            HttpHelper.instance.RequestPost("RechargeMoney", $"UId={UserData.instance.UserId}&Money={Price}&DeviceType={(Application.platform == RuntimePlatform.Android ? 1 : 2)}");
        });

    }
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
