/*
 * Window for confirming and paying for the order held in MasterHelper.NowChatRoom. That field must
 * already be set before Init runs, and tapping an unpaid row in the order list sets it. Init tints
 * the bars and the pay button with the SkinColor preference (default "e81123") and fills in the
 * master, price, order number and creation time. The master's icon loads asynchronously. Two
 * toggles choose DeviceType. The pay button posts "ds/BuyImmediatePay" with the user id, the order
 * number and DeviceType, and ScreenView_ZiXunOrderConfirm handles the reply.
 */
using BDFramework.Net;
using BDFramework.UI;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// UI绑定代码NativeRes/UI/Windows/ZiXunOrderConfirm
/// </summary>
[UI((int)(WinEnum.ZiXunOrderConfirm),"Windows/ZiXunOrderConfirm")]
public class Window_ZiXunOrderConfirm : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("Info/HeadIcon")]
    public RoundedRawImage img_HeadIcon;

    [TransformPath("Info/Name")]
    public Text txt_name;

    [TransformPath("Info/Price")]
    public Text txt_Price;

    [TransformPath("Info/OrderNum/num")]
    public Text txt_OrderNum;

    [TransformPath("Info/OrderTime/num")]
    public Text txt_OrderTime;

    [TransformPath("PayWay/YongJin")]
    public Toggle Toggle_YongJin;

    [TransformPath("PayWay/XianJin")]
    public Toggle Toggle_XianJin;

    [TransformPath("PaySure")]
    public UIMessageButton btn_PaySure;

    /// <summary>
    /// Payment channel code that is sent. It defaults to AndroidPay on Android and to IOSPay on
    /// every other platform, including the editor, until a toggle changes it.
    /// </summary>
    int DeviceType = Application.platform == RuntimePlatform.Android ? (int)PayManufacturerEnum.AndroidPay : (int)PayManufacturerEnum.IOSPay;

    public Window_ZiXunOrderConfirm(string path) : base(path)
    {
      
    }

    public override void Init()
    {
        base.Init();

        Color NowCorlor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = NowCorlor;
        TitleBar.color = NowCorlor;
        btn_PaySure.GetComponent<RoundedRawImage>().color = NowCorlor;
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        HttpHelper.instance.GetPIC(MasterHelper.NowChatRoom.MasterIcon, (obj) => {

            img_HeadIcon.texture = obj;
        });

        txt_name.text = string.Format("{0}-{1}", MasterHelper.NowChatRoom.MasterName, MasterHelper.NowChatRoom.QTypeName);
        txt_Price.text = MasterHelper.NowChatRoom.Price.ToString();
        txt_OrderNum.text = MasterHelper.NowChatRoom.OrderNumber;
        // Zero-padded date and time on a 24-hour clock.
        txt_OrderTime.text = MasterHelper.NowChatRoom.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
      
        Toggle_YongJin.onValueChanged.AddListener((obj) => {

            // Only the switch-on event acts and switching off changes nothing, so whichever toggle
            // was turned on last sets DeviceType.
            if(obj)
            {
                DeviceType =(int)PayManufacturerEnum.YongJin;//永金
            }
        });

        Toggle_XianJin.onValueChanged.AddListener((obj) =>
        {
            if (obj)
            {
                // Repeats the platform choice from the field initializer.
                DeviceType = Application.platform == RuntimePlatform.Android ? (int)PayManufacturerEnum.AndroidPay : (int)PayManufacturerEnum.IOSPay;
            }
        });

        btn_PaySure.AddClickEvent(()=> {

            // DeviceType is read when the button is clicked, so the latest toggle choice is the
            // one sent.
            HttpHelper.instance.RequestPost("ds/BuyImmediatePay", string.Format("UId={0}&OrderNumber={1}&DeviceType={2}", UserData.instance.UserId, MasterHelper.NowChatRoom.OrderNumber, DeviceType));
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
