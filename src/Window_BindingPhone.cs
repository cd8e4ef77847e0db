/*
 * Page for binding a phone number with a picture captcha and an SMS code. Init tints the bars with
 * the stored skin colour, wires the buttons and inputs, and requests the first captcha at once.
 * Tapping "get code" checks the phone and captcha fields, then sends GetSmsCode. On success a
 * 120-second countdown blocks the button. Submit checks all three fields, then sends either a
 * "Login" registration request when BindPhoneType is 1 or a ChangeTelePhone request. The public
 * Handle methods each take an ApiResult and branch on ReturnCode 0.
 */
using UnityEngine;
using UnityEngine.UI;
using BDFramework.UI;
using BDFramework;
using BDFramework.ResourceMgr;
using DG.Tweening;
using System.IO;
using System;
using System.Linq;

[UI((int)WinEnum.BindingPhone, "Windows/BindingPhone")]
public class Window_BindingPhone : AWindow
{
    /// 顶部和底部按钮
    [TransformPath("StatusBar")]
    public RawImage statusBar;
    [TransformPath("TitleBar")]
    public RawImage titleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton button_back;
    [TransformPath("explain")]
    public Image explain;
    [TransformPath("explain/Image")]
    public RoundedRawImage image_explain;
    [TransformPath("explain/Text")]
    public Text text_explain;
    [TransformPath("type/next")]
    public UIMessageButton button_next;
    [TransformPath("type/phone/Input/InputField")]
    public InputField input_phone;
    [TransformPath("type/phone/Input/QuHao")]
    public UIMessageButton button_quhao;
    [TransformPath("type/picture/InputField")]
    public InputField input_picture;
    [TransformPath("type/picture/picNum")]
    public Image image_picNum;
    [TransformPath("type/picture/picNum")]
    public UIMessageButton button_picNum;
    [TransformPath("type/phone/Input/InputField/Text")]
    public Text text_phone;
    [TransformPath("type/picture/InputField/Text")]
    public Text text_picture;
    [TransformPath("type/yanzhengma/InputField/Text")]
    public Text text_yanzhengma;
    [TransformPath("type/yanzhengma/getYanZheng")]
    public Image image_getYanZheng;
    [TransformPath("type/yanzhengma/getYanZheng/Text")]
    public Text text_getYanZheng;
    [TransformPath("type/yanzhengma/getYanZheng")]
    public UIMessageButton button_getYanZheng;
    [TransformPath("type/yaoqingma")]
    public HorizontalLayoutGroup yaoqingma;
    [TransformPath("type/yaoqingma/InputField")]
    public InputField input_yaoqingma;
    /// <summary>
    /// Static reference to the most recently initialised instance, assigned at the start of Init
    /// and never cleared in this class.
    /// </summary>
    public static Window_BindingPhone _thisPage;

    public Window_BindingPhone(string path) : base(path)
    {
    }

    public override void Init()
    {
        _thisPage = this;
        base.Init();
        // "SkinColor" falls back to e81123 when unset. InputChangeListener uses the same default,
        // so the active code button matches the bars.
        Color skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        statusBar.color = skinColor;
        titleBar.color = skinColor;
        button_next.GetComponent<Image>().color = skinColor;
        button_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        button_quhao.AddClickEvent(ClickQuHao);
        button_getYanZheng.AddClickEvent(ClickGetYZ);
        button_next.AddClickEvent(ClickChangePhone);
        button_picNum.AddClickEvent(ClickPicNum);
        // Both fields share one handler. It ignores its argument and rereads both labels, so a
        // change in either field refreshes the button.
        input_phone.onValueChanged.AddListener(InputChangeListener);
        input_picture.onValueChanged.AddListener(InputChangeListener);
        // A captcha is requested as soon as the page opens. Tapping the picture requests a new one
        // through ClickPicNum.
        GetVerifyCode();

        // BindPhoneType 1 is the first-login path after authorisation. It shows the avatar, the
        // explanation and the invite-code row, and submitting registers the user. Any other value
        // hides both rows, and submitting changes the bound number.
        if (UserData.instance.BindPhoneType == 1)
        {
            MonoSingleton<HttpHelper>.instance.GetPIC(UserData.instance.ThirdHeadUrl, (Texture2D texture) => { image_explain.texture = texture; });
            text_explain.text = "<color=#00DD00>√</color>授权成功！\n首次登录需绑定手机号码\n以后用手机号码也可登录";

            var s = CommonUtil.GetTextFromClipboard();
            // Clipboard text carrying the "wnl-yqm" marker fills the invite code with the marker
            // removed. For example, "wnl-yqm12345" gives "12345", and the field is then disabled.
            // If only the marker was copied, the field stays empty and editable.
            if (s.Contains("wnl-yqm"))
            {
                input_yaoqingma.text = s.Replace("wnl-yqm", string.Empty);
                if (!string.IsNullOrEmpty(input_yaoqingma.text))
                {
                    input_yaoqingma.enabled = false;
                }
            }
        }
        else
        {
            explain.gameObject.SetActive(false);
            yaoqingma.gameObject.SetActive(false);
        }
    }
    private void ClickQuHao(object _Message)
    {
        //国家区号选择
        GameObject QuHaoDialog = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "QuHaoDialog"));
        QuHaoDialog.transform.SetParent(Transform, false);

        //关闭弹窗
        QuHaoDialog.transform.Find("bg").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UnityEngine.Object.Destroy(QuHaoDialog);
        });

        var quhaoitem = QuHaoDialog.transform.Find("ScrollView/Viewport/item");
        var quhaocontent = QuHaoDialog.transform.Find("ScrollView/Viewport/Content");
        // QuHaoCountry and QuHaoCode are read by the same index. QuHaoCode must be at least as
        // long as QuHaoCountry, which sets the row count. Each row is a clone of the "item"
        // template, activated and placed under Content.
        for (int i = 0; i < NativeData.QuHaoCountry.Length; i++)
        {
            var item = UnityEngine.Object.Instantiate(quhaoitem).transform;
            item.gameObject.SetActive(true);
            item.SetParent(quhaocontent, false);
            item.GetChild(0).GetComponent<Text>().text = NativeData.QuHaoCountry[i];
            item.GetChild(1).GetComponent<Text>().text = NativeData.QuHaoCode[i];
            // The loop index goes in as the click argument and is cast back. The chosen code is
            // written to the area-code button's Text, which GetSmsCode later sends as QuHao.
            item.GetComponent<UIMessageButton>().AddClickEvent((obj) =>
             {
                 int index = (int)obj;
                 button_quhao.GetComponent<Text>().text = NativeData.QuHaoCode[index];
                 UnityEngine.Object.Destroy(QuHaoDialog);
             }, i);
        }
    }
    private void ClickPicNum(object obj)
    {
        GetVerifyCode();
    }
    private void ClickGetYZ(object obj)
    {
        // The checks read the display Text labels under the inputs, not InputField.text.
        if (string.IsNullOrEmpty(text_phone.text))
        {
            CommonUtil.Toast("手机号不能为空");
            return;
        }
        if (string.IsNullOrEmpty(text_picture.text))
        {
            CommonUtil.Toast("图形码不能为空");
            return;
        }
        GetSmsCode();
    }
    private void ClickChangePhone(object obj)
    {
        // All three labels must be non-empty before the request is chosen by BindPhoneType.
        if (string.IsNullOrEmpty(text_phone.text))
        {
            CommonUtil.Toast("手机号不能为空");
            return;
        }
        if (string.IsNullOrEmpty(text_picture.text))
        {
            CommonUtil.Toast("图形码不能为空");
            return;
        }
        if (string.IsNullOrEmpty(text_yanzhengma.text))
        {
            CommonUtil.Toast("验证码不能为空");
            return;
        }
        if (UserData.instance.BindPhoneType == 1)
        {
            GetZhuChe();
        }
        else
        {
            GetChangeTelePhone();
        }
    }
    /// <summary>
    /// 输入框监听
    /// </summary>
    private void InputChangeListener(string content)
    {
        // This only recolours the button: skin colour with white text when both fields are filled,
        // white with black text otherwise. ClickGetYZ repeats its own checks.
        if (!string.IsNullOrEmpty(text_phone.text) && !string.IsNullOrEmpty(text_picture.text))
        {
            text_getYanZheng.color = CommonUtil.HexToColor("ffffff");
            image_getYanZheng.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        }
        else
        {
            text_getYanZheng.color = CommonUtil.HexToColor("000000");
            image_getYanZheng.color = CommonUtil.HexToColor("ffffff");
        }
    }
    /// <summary>
    /// 获取图片验证码
    /// </summary>
    private void GetVerifyCode()
    {
        // The same GetMacValue result is also sent with GetSmsCode.
        MonoSingleton<HttpHelper>.instance.RequestPost("GetVerifyCode", $"Mac={CommonUtil.GetMacValue()}");
    }
    public void HandleVerifyCode(ApiResult data)
    {
        if (data.ReturnCode == 0)
        {
            // ReturnData is decoded from Base64 into a texture, which is wrapped in a sprite
            // covering the whole texture with a centred pivot.
            var texture = CommonUtil.Base64ToImg(data.ReturnData);
            image_picNum.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            CommonUtil.Toast(data.ReturnMessage);
        }
    }
    /// <summary>
    /// 获取手机验证码
    /// </summary>
    private void GetSmsCode()
    {
        // The three user-entered values are escaped so that characters such as & or + do not break
        // the form body. The MAC value goes in unescaped.
        MonoSingleton<HttpHelper>.instance.RequestPost("GetSmsCode", $"Telephone={Uri.EscapeDataString(text_phone.text)}" +
            $"&VerifyCode={Uri.EscapeDataString(text_picture.text)}" +
            $"&QuHao={Uri.EscapeDataString(button_quhao.GetComponent<Text>().text)}" +
            $"&MAC={CommonUtil.GetMacValue()}");

    }
    public void HandleSmsCode(ApiResult data)
    {
        if (data.ReturnCode == 0)
        {
            CommonUtil.Toast(data.ReturnMessage);
            // The button stays disabled until the countdown reaches zero.
            button_getYanZheng.interactable = false;
            //倒计时
            float timecal = 0f;
            float showTime = 0;
            float timehelp = 0f;
            float Timer = 120f;
            // The tween moves Transform to its own current position over 120 s, so nothing moves
            // on screen. It serves only as a 120-second timer whose OnUpdate runs every frame.
            Transform.DOLocalMove(Transform.transform.localPosition, Timer).OnUpdate(() =>
            {
                timecal += Time.deltaTime;
                // timehelp is the next whole-second mark. On the first frame it is 0, so Timer
                // drops to 119 at once and shows "119s". One second later it shows 118. At 0 both
                // branches run on the same step, so the label ends as "获取验证码" and the button is
                // enabled again.
                if (timecal >= timehelp)
                {
                    timehelp = timehelp + 1;
                    showTime = Timer -= 1;
                    if (showTime >= 0)
                    {
                        button_getYanZheng.transform.Find("Text").GetComponent<Text>().text = showTime + "s后获取";
                    }
                    if (showTime <= 0)
                    {
                        button_getYanZheng.transform.Find("Text").GetComponent<Text>().text = "获取验证码";
                        button_getYanZheng.interactable = true;
                    }
                }
            });
        }
        else
        {
            CommonUtil.Toast(data.ReturnMessage);
        }
    }
    /// <summary>
    /// 注册
    /// </summary>
    private void GetZhuChe()
    {
        // The phone is taken from InputField.text, while ClickChangePhone validated the display
        // label.
        var telephone = input_phone.text;
        var PIN = text_yanzhengma.text;
        var fatherid = input_yaoqingma.text;
        var LogType = UserData.instance.LoginType;
        // PhoneType is "WindowsEditor" in the editor and the device model elsewhere. LoginPlatform
        // is "1" only on Android. Gender is "1" only when ThirdGender equals "男".
        var PlateType = (Application.platform == RuntimePlatform.WindowsEditor) ? "WindowsEditor" : SystemInfo.deviceModel;
        var Channel = MonoSingleton<ProjectSetting>.instance.QuDaoHao.ToString();
        var LoginPlatform = (Application.platform == RuntimePlatform.Android) ? "1" : "2";
        var OpenId = UserData.instance.OpenId;
        var NickName = UserData.instance.ThirdName;
        var Gender = UserData.instance.ThirdGender == "男" ? "1" : "2";
        // The head-icon URL is sent DES-encrypted.
        var HeadIcon = DESHelper.EncryptString(UserData.instance.ThirdHeadUrl);
        // A null NickName is sent as an empty string. Telephone, Pin, NickName and FatherId are
        // escaped, and the other values are inserted as they are.
        MonoSingleton<HttpHelper>.instance.RequestPost("Login", $"Telephone={Uri.EscapeDataString(telephone)}&Pin={Uri.EscapeDataString(PIN)}&Openid={OpenId}&LoginType={LogType}&Gender={Gender}" +
            $"&PhoneType={PlateType}&Channel={Channel}&LoginPlatform={LoginPlatform}&NickName={Uri.EscapeDataString(NickName ?? "")}&FatherId={Uri.EscapeDataString(fatherid)}&HeadIcon={HeadIcon}&PlateType=0");


    }
    public void HandleZhuChe(ApiResult data)
    {
        if (data.ReturnCode == 0)
        {
            PlayerPrefs.SetInt("IsLogin", 1);
            // ReturnData must parse as an int user id, because int.Parse throws on anything else.
            // The login flag, id and navigation flag are all stored before moving to MainPage.
            PlayerPrefs.SetInt("UserId", int.Parse(data.ReturnData));
            UserData.instance.NavigationFlag = "btn_wannianli";
            CommonUtil.NextPage("MainPage");
        }
        else
        {
            CommonUtil.Toast(data.ReturnMessage);
        }
    }
    /// <summary>
    /// 修改绑定号码
    /// </summary>
    private void GetChangeTelePhone()
    {
        // Only the user id, the typed number and the SMS code label are sent. Neither the captcha
        // nor the area code is included.
        MonoSingleton<HttpHelper>.instance.RequestPost("ChangeTelePhone", $"UId={UserData.instance.UserId}&Telephone={Uri.EscapeDataString(input_phone.text)}&Pin={Uri.EscapeDataString(text_yanzhengma.text)}");
    }
    public void HandleChangeTelePhone(ApiResult data)
    {
        // Both outcomes only show ReturnMessage, and the page stays open either way.
        if (data.ReturnCode == 0)
        {
            CommonUtil.Toast(data.ReturnMessage);
        }
        else
        {
            CommonUtil.Toast(data.ReturnMessage);
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        BResources.UnloadAsset("LiCaiPic", false);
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
