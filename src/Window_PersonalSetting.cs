/*
 * Personal-settings window, UI id 67. It shows the phone number and the QQ and WeChat bind state,
 * and lets the user change nickname or head icon, start a phone rebind, unbind QQ or WeChat, quit,
 * or log out. Handlers open in-page dialogs and post requests through HttpHelper. Replies come
 * back later through ScreenView_PersonalSetting, which calls the public Handle methods on the
 * static _thisPage. The head-icon change polls once a second for a PhotoUrl preference, then
 * re-encodes that picture and uploads it.
 */
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

[UI(67, "Windows/PersonalSetting")]
public class Window_PersonalSetting : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("FunctionCentent/TouXiang")]
    public UIMessageButton btn_TouXiang;

    [TransformPath("FunctionCentent/NickName")]
    public UIMessageButton btn_NickName;

    [TransformPath("FunctionCentent/PhoneNum")]
    public UIMessageButton btn_PhoneNum;

    [TransformPath("FunctionCentent/PhoneNum/phone")]
    public Text text_Phone;

    [TransformPath("FunctionCentent/QQNum")]
    public UIMessageButton btn_QQNum;

    [TransformPath("FunctionCentent/QQNum/bindqq")]
    public Text text_bindqq;

    [TransformPath("FunctionCentent/WeiXinNum")]
    public UIMessageButton btn_WeiXinNum;

    [TransformPath("FunctionCentent/WeiXinNum/bindwx")]
    public Text text_bindwx;

    [TransformPath("FunctionCentent/Exit")]
    public UIMessageButton btn_Exit;

    [TransformPath("NickNameDialog")]
    public RawImage NickNameDialog;

    [TransformPath("BindPhoneDialog")]
    public RawImage BindPhoneDialog;

    [TransformPath("BindQQDialog")]
    public RawImage BindQQDialog;

    [TransformPath("BindWXDialog")]
    public RawImage BindWXDialog;

    [TransformPath("ExitDialog")]
    public UIMessageButton ExitDialog;

    /// <summary>
    /// Set first thing in Init so that the reply bindings in ScreenView_PersonalSetting can reach
    /// this window. It keeps pointing at the most recently initialised instance.
    /// </summary>
    public static Window_PersonalSetting _thisPage;

    public Window_PersonalSetting(string path) : base(path)
    {
    }

    public override void Init()
    {
        _thisPage = this;
        base.Init();
        //入口
        #region   << 00 >>
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        btn_TouXiang.AddClickEvent(TouXiangCkick);
        btn_NickName.AddClickEvent(NickNameClick);
        btn_PhoneNum.AddClickEvent(PhoneNumClick);
        btn_QQNum.AddClickEvent(QQNumClick);
        btn_WeiXinNum.AddClickEvent(WeiXinNumClick);
        btn_Exit.AddClickEvent(ExitClick);

        text_Phone.text = UserData.instance.Telephone;
        // These labels are filled in Init; a successful unbind clears its flag and label.
        text_bindqq.text = UserData.instance.IsBindQQ ? "已绑定" : "未绑定";
        text_bindwx.text = UserData.instance.IsBindWx ? "已绑定" : "未绑定";
        #endregion
    }

    void TouXiangCkick(object _Message)
    {
        // Only Android starts the native camera activity; other platforms just get a toast.
        // GetPhotoUrl then begins waiting for the PhotoUrl preference to become non-empty.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject javaObject = new AndroidJavaObject("com.renrerel.bzwnl.MainActivity");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            javaObject.Call("StartCameraActivity", jo, 1);
            GetPhotoUrl();
        }
        else
        {
            CommonUtil.Toast("暂不支持");
        }
    }

    void NickNameClick(object _Message)
    {
        NickNameDialog.gameObject.SetActive(true);

        // Dialog children are looked up by name on each open. RemoveClickEvents comes before
        // AddClickEvent so repeated opens don't stack handlers, and one tap on Sure sends one
        // request.
        var inputfield = NickNameDialog.transform.Find("InputField").GetComponent<InputField>();
        var btn_cancel = NickNameDialog.transform.Find("Cancel").GetComponent<UIMessageButton>();
        btn_cancel.RemoveClickEvents();
        btn_cancel.AddClickEvent(() =>
        {
            NickNameDialog.gameObject.SetActive(false);
        });

        var btn_sure = NickNameDialog.transform.Find("Sure").GetComponent<UIMessageButton>();
        btn_sure.RemoveClickEvents();
        btn_sure.AddClickEvent(() =>
        {
            // Empty input is refused with a toast and the dialog stays open. Whitespace-only text
            // is not empty, so it passes this check and is sent.
            if (string.IsNullOrEmpty(inputfield.text))
            {
                CommonUtil.Toast("昵称不能为空");
            }
            else
            {
                // This only sends the request; UserData.NickName changes in HandleReviseNickname
                // when the reply arrives.
                GetReviseNickname(inputfield.text);
                NickNameDialog.gameObject.SetActive(false);
            }
        });
    }

    void PhoneNumClick(object _Message)
    {

        BindPhoneDialog.gameObject.SetActive(true);

        var num = BindPhoneDialog.transform.Find("Num").GetComponent<Text>();
        // The stored number is written into the dialog again on every open, so it reflects the
        // latest UserData.
        num.text = UserData.instance.Telephone;

        var btn_cancel = BindPhoneDialog.transform.Find("Cancel").GetComponent<UIMessageButton>();
        btn_cancel.RemoveClickEvents();
        btn_cancel.AddClickEvent(() =>
        {
            BindPhoneDialog.gameObject.SetActive(false);
        });

        var btn_sure = BindPhoneDialog.transform.Find("Change").GetComponent<UIMessageButton>();
        btn_sure.RemoveClickEvents();
        btn_sure.AddClickEvent(() =>
        {
            // BindPhoneType is set before NextPage, so the value is already in UserData when
            // BindingPhone opens.
            UserData.instance.BindPhoneType = 2;//更换绑定手机号
            CommonUtil.NextPage("BindingPhone");
            BindPhoneDialog.gameObject.SetActive(false);
        });
    }

    void QQNumClick(object _Message)
    {
        // When QQ is not bound, the tap does nothing; no bind flow starts from this page.
        if (UserData.instance.IsBindQQ)
        {
            BindQQDialog.gameObject.SetActive(true);

            var btn_cancel = BindQQDialog.transform.Find("Cancel").GetComponent<UIMessageButton>();
            btn_cancel.RemoveClickEvents();
            btn_cancel.AddClickEvent(() =>
            {
                BindQQDialog.gameObject.SetActive(false);
            });

            var btn_sure = BindQQDialog.transform.Find("Unbind").GetComponent<UIMessageButton>();
            btn_sure.RemoveClickEvents();
            btn_sure.AddClickEvent(() =>
            {
                // "2" marks a QQ unbind and "1" a WeChat unbind. HandleRelieveBindQQWx reads the
                // same codes back through relieveType.
                GetRelieveBindQQWx("2");
                BindQQDialog.gameObject.SetActive(false);
            });
        }
    }

    void WeiXinNumClick(object _Message)
    {
        // Same steps as QQNumClick, using the WeChat flag, the BindWXDialog and type "1".
        if (UserData.instance.IsBindWx)
        {
            BindWXDialog.gameObject.SetActive(true);

            var btn_cancel = BindWXDialog.transform.Find("Cancel").GetComponent<UIMessageButton>();
            btn_cancel.RemoveClickEvents();
            btn_cancel.AddClickEvent(() =>
            {
                BindWXDialog.gameObject.SetActive(false);
            });

            var btn_sure = BindWXDialog.transform.Find("Unbind").GetComponent<UIMessageButton>();
            btn_sure.RemoveClickEvents();
            btn_sure.AddClickEvent(() =>
            {
                GetRelieveBindQQWx("1");
                BindWXDialog.gameObject.SetActive(false);
            });
        }
    }

    void ExitClick(object _Message)
    {
        // ExitDialog is itself a button whose click hides it. Its handlers are reset before being
        // added, like the child buttons.
        ExitDialog.gameObject.SetActive(true);
        ExitDialog.RemoveClickEvents();
        ExitDialog.AddClickEvent(() =>
        {
            ExitDialog.gameObject.SetActive(false);
        });

        // This child is ExitBzwnl, which quits the whole application. ExitAccount below logs out
        // instead.
        var btn_cancel = ExitDialog.transform.Find("ExitBzwnl").GetComponent<UIMessageButton>();
        btn_cancel.RemoveClickEvents();
        btn_cancel.AddClickEvent(() =>
        {
            Application.Quit();
        });

        var btn_sure = ExitDialog.transform.Find("ExitAccount").GetComponent<UIMessageButton>();
        btn_sure.RemoveClickEvents();
        btn_sure.AddClickEvent(() =>
        {
            // Logout unloads window id 1 and zeroes the IsLogin and UserId preferences. It then
            // resets each listed UserData field to null, false or -99 and sets NavigationFlag to
            // "btn_wannianli" before opening MainPage.
            BDFramework.UI.UIManager.instance.UnLoadWindows(1);
            PlayerPrefs.SetInt("IsLogin", 0);
            PlayerPrefs.SetInt("UserId", 0);
            UserData.instance.NavigationFlag = "btn_wannianli";

            UserData.instance.UserId = -99;
            UserData.instance.NickName = null;
            UserData.instance.Telephone = null;
            UserData.instance.HeadIcon = null;
            UserData.instance.Gender = -99;
            UserData.instance.Yuanbao = -99;
            UserData.instance.Commission = -99;
            UserData.instance.MemberNumber1 = -99;
            UserData.instance.MemberNumber2 = -99;
            UserData.instance.IsVip = false;
            UserData.instance.IsSign = false;
            UserData.instance.IsMaster = -99;
            UserData.instance.MasterId = -99;
            UserData.instance.Grade = -99;
            UserData.instance.IsBindQQ = false;
            UserData.instance.IsBindWx = false;
            UserData.instance.ThirdGender = null;
            UserData.instance.ThirdHeadUrl = null;
            UserData.instance.ThirdName = null;
            CommonUtil.NextPage("MainPage");
        });
    }

    //修改昵称
    private void GetReviseNickname(string NickName)
    {
        // The nickname goes into a key=value&key=value body, so it is escaped. Otherwise an & or =
        // typed by the user would split it into extra fields.
        MonoSingleton<HttpHelper>.instance.RequestPost("ReviseNickname", string.Format("UId={0}&NickName={1}", UserData.instance.UserId, System.Uri.EscapeDataString(NickName)));
    }
    public void HandleReviseNickname(ApiResult data)
    {
        // Both branches toast the server message. Only code 0 copies ReturnData into
        // UserData.NickName, and no label on this page is refreshed.
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                UserData.instance.NickName = data.ReturnData;
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    //解绑QQ微信
    // RelieveType of the unbind request sent last, which its reply applies to
    private string relieveType;
    /// <summary>
    /// The type is stored before posting so the reply can tell which account it belongs to. If two
    /// unbind requests overlap, both replies see the second request's type.
    /// </summary>
    private void GetRelieveBindQQWx(string RelieveType)
    {
        relieveType = RelieveType;
        MonoSingleton<HttpHelper>.instance.RequestPost("RelieveBindQQWx", string.Format("UId={0}&RelieveType={1}", UserData.instance.UserId, RelieveType));
    }
    public void HandleRelieveBindQQWx(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                // Any type other than "2" is treated as WeChat. On success the flag and the label
                // set in Init are both cleared, so the row reads 未绑定 without reopening the page.
                if (relieveType == "2")
                {
                    UserData.instance.IsBindQQ = false;
                    text_bindqq.text = "未绑定";
                }
                else
                {
                    UserData.instance.IsBindWx = false;
                    text_bindwx.text = "未绑定";
                }
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }


    //修改头像
    private void GetPhotoUrl()
    {
        // An empty or missing PhotoUrl means no picture is ready yet.
        string PhotoUrl = PlayerPrefs.GetString("PhotoUrl", string.Empty);
        if (!string.IsNullOrEmpty(PhotoUrl))
        {
            // The file is turned into Base64 and back into a Texture2D so it can be re-encoded as
            // a JPEG at quality 40. It is saved to persistentDataPath/save_common.jpg, and
            // SaveTexture2 returns the Base64 that is uploaded.
            string imgBase64 = CommonUtil.ImgToBase64(PhotoUrl);//图片转64
            Texture2D oldm = CommonUtil.Base64ToImg(imgBase64);//64转图片

            //下一步将64转图片保存至本地，再修改头像至服务器
            byte[] pngbytes = oldm.EncodeToJPG(40); //Texture2d转jpg byte[]
            string savePath = UnityEngine.Application.persistentDataPath + "/save_common.jpg";//保存路径
            string newimg64 = CommonUtil.SaveTexture2(pngbytes, savePath);//保存图片后返回base64
            Debug.LogError("最新base64-- " + newimg64);

            // PhotoUrl is cleared before the upload, so the next avatar change waits for a new
            // path instead of reusing this one.
            PlayerPrefs.SetString("PhotoUrl", string.Empty);
            ReviseHeadIcon(newimg64);
        }
        else
        {
            // With no path yet, a one-second tween that moves the transform to its current
            // position acts as a timer, and its completion calls GetPhotoUrl again. There is no
            // retry count, so polling continues until PhotoUrl is set.
            Transform.DOLocalMove(Transform.transform.localPosition, 1).OnComplete(() =>
            {
                GetPhotoUrl();
            });
        }
    }

    private void ReviseHeadIcon(string HeadIconBase64)
    {
        // Base64 text contains +, / and =, so it is escaped before going into the key=value body.
        MonoSingleton<HttpHelper>.instance.RequestPost("ReviseHeadIcon", string.Format("UId={0}&HeadIcon={1}", UserData.instance.UserId, System.Uri.EscapeDataString(HeadIconBase64)));
    }
    public void HandleReviseHeadIcon(ApiResult data)
    {
        // Both outcomes only toast; a successful upload changes no UserData field or image on this
        // page.
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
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
