using System;
using System.Collections.Generic;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EvtaNorSDK {
    [UI(2, "Windows/LoginRegisterPage")]
    public class Window_LoginRegisterPage : AWindow {

        [TransformPath("statusBar")] public RawImage statusBar;
        [TransformPath("titleBar")] public RawImage titleBar;
        [TransformPath("titleBar/back")] public UIMessageButton button_back;
        [TransformPath("type/register")] public UIMessageButton button_register;
        [TransformPath("type/phone/Input/InputField")] public InputField input_phone;
        [TransformPath("type/phone/Input/QuHao")] public UIMessageButton button_quhao;
        [TransformPath("type/picture/InputField")] public InputField input_picture;
        [TransformPath("type/picture/picNum")] public Image image_picNum;
        /// <summary>
        /// The same node is bound twice, once as the Image that shows the picture code and once as
        /// the button that refreshes it.
        /// </summary>
        [TransformPath("type/picture/picNum")] public UIMessageButton button_picNum;
        [TransformPath("type/phone/Input/InputField/Text")] public Text text_phone;
        [TransformPath("type/picture/InputField/Text")] public Text text_picture;
        [TransformPath("type/yanzhengma/InputField/Text")] public Text text_yanzhengma;
        [TransformPath("type/yaoqingma/InputField")] public InputField input_yaoqingma;
        [TransformPath("type/yanzhengma/getYanZheng")] public Image image_getYanZheng;
        [TransformPath("type/yanzhengma/getYanZheng/Text")] public Text text_getYanZheng;
        [TransformPath("type/yanzhengma/getYanZheng")] public UIMessageButton button_getYanZheng;
        [TransformPath("type/way/wechat")] public UIMessageButton button_wechat;
        [TransformPath("type/way/QQ")] public UIMessageButton button_QQ;

        /// <summary>
        /// Assigned in Init, so response handlers reach whichever instance initialized most
        /// recently.
        /// </summary>
        public static Window_LoginRegisterPage _thisPage;
        public Window_LoginRegisterPage(string path) : base(path) { }
        public override void Init() {
            _thisPage = this;
            base.Init();
            // Falls back to "e81123" when no SkinColor has been saved; InputChangeListener uses
            // the same fallback.
            Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            statusBar.color = color;
            titleBar.color = color;
            button_register.GetComponent<Image>().color = color;
            button_back.AddClickEvent(() => {
                CommonUtil.BackPage();
            });
            button_quhao.AddClickEvent(ClickQuHao);
            button_getYanZheng.AddClickEvent(ClickGetYZ);
            button_register.AddClickEvent(ClickRegister);
            button_picNum.AddClickEvent(ClickPicNum);
            input_phone.onValueChanged.AddListener(InputChangeListener);
            input_picture.onValueChanged.AddListener(InputChangeListener);
            button_wechat.AddClickEvent(ClickWechat);
            button_QQ.AddClickEvent(ClickQQ);

            // Asks for a picture code at once so the image is filled before the user needs it; the
            // reply lands in HandleVerifyCode.
            GetVerifyCode();

            string copyStr = CommonUtil.GetTextFromClipboard();

            // Replace strips every occurrence of the marker, not only a leading one. For example,
            // "wnl-yqmABC" gives the invite code "ABC". The field is locked only when something is
            // left after stripping.
            if (copyStr.Contains("wnl-yqm")) {
                input_yaoqingma.text = copyStr.Replace("wnl-yqm", string.Empty);
                Debug.LogError("邀请码  " + input_yaoqingma.text);

                if (!string.IsNullOrEmpty(input_yaoqingma.text)) {
                    input_yaoqingma.enabled = false;
                }
            }
        }

        public override void FirstLoadData() {
            base.FirstLoadData();
            // Unloads the MainPage window once this page's first data load runs.
            UIManager.instance.UnLoadWindows((int)WinEnum.MainPage);
        }

        void ClickQuHao(object _Message) {
            // Creates a fresh dialog on each click; tapping the "bg" child destroys it without a
            // choice.
            var QuHaoDialog = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "QuHaoDialog"));
            QuHaoDialog.transform.SetParent(this.Transform, false);
            QuHaoDialog.transform.Find("bg").GetComponent<UIMessageButton>().AddClickEvent(() => {
                UnityEngine.Object.Destroy(QuHaoDialog);
            });

            Transform item = QuHaoDialog.transform.Find("ScrollView/Viewport/item");
            Transform Content = QuHaoDialog.transform.Find("ScrollView/Viewport/Content");
            //添加国家
            for (int i = 0; i < NativeData.QuHaoCountry.Length; i++) {
                Transform tran = UnityEngine.Object.Instantiate(item).transform;
                tran.gameObject.SetActive(true);
                tran.SetParent(Content, false);
                tran.GetChild(0).GetComponent<Text>().text = NativeData.QuHaoCountry[i];
                tran.GetChild(1).GetComponent<Text>().text = NativeData.QuHaoCode[i];

                // The row index i is passed as the click argument and cast back. The chosen code
                // becomes the button text, which GetSmsCode later sends as QuHao.
                tran.GetComponent<UIMessageButton>().AddClickEvent((obj) => {
                    int num = (int)obj;
                    button_quhao.GetComponent<Text>().text = NativeData.QuHaoCode[num];
                    UnityEngine.Object.Destroy(QuHaoDialog);
                }, i);
            }
        }

        void ClickPicNum(object obj) {
            GetVerifyCode();
        }

        /// <summary>
        /// Checks the displayed Text children rather than the InputField values, and only the phone
        /// and picture code.
        /// </summary>
        void ClickGetYZ(object obj) {

            if (string.IsNullOrEmpty(text_phone.text)) {
                CommonUtil.Toast("手机号不能为空");
                return;
            }
            if (string.IsNullOrEmpty(text_picture.text)) {
                CommonUtil.Toast("图形码不能为空");
                return;
            }
            GetSmsCode();
        }

        void ClickRegister(object obj) {
            if (string.IsNullOrEmpty(text_phone.text)) {
                CommonUtil.Toast("手机号不能为空");
                return;
            }
            if (string.IsNullOrEmpty(text_picture.text)) {
                CommonUtil.Toast("图形码不能为空");
                return;
            }
            if (string.IsNullOrEmpty(text_yanzhengma.text)) {
                CommonUtil.Toast("验证码不能为空");
                return;
            }
            // Marks this as a phone login before GetZhuChe sends LoginType.
            UserData.instance.LoginType = "3";
            GetZhuChe();
        }

        void InputChangeListener(string content) {
            // Listens only to the phone and picture inputs. The SMS button is highlighted with the
            // skin color only while both are non-empty, otherwise it shows black text on white.
            if (!string.IsNullOrEmpty(text_phone.text) && !string.IsNullOrEmpty(text_picture.text)) {
                text_getYanZheng.color = CommonUtil.HexToColor("ffffff");
                image_getYanZheng.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            }
            else {
                text_getYanZheng.color = CommonUtil.HexToColor("000000");
                image_getYanZheng.color = CommonUtil.HexToColor("ffffff");

            }
        }

        void GetVerifyCode() {
            // The reply arrives through HandleVerifyCode.
            HttpHelper.instance.RequestPost("GetVerifyCode", $"Mac={ CommonUtil.GetMacValue() }");
        }

        public void HandleVerifyCode(ApiResult data) {
            switch (data.ReturnCode) {
                case 0:
                    // ReturnData is a Base64 image. The sprite spans the whole texture with a
                    // centered pivot.
                    var tex = CommonUtil.Base64ToImg(data.ReturnData);
                    image_picNum.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    break;
                default:
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
            }
        }

        void GetSmsCode() {
            // Phone, picture code and area code are URL-escaped; the MAC value is inserted as-is.
            HttpHelper.instance.RequestPost("GetSmsCode", $"Telephone={Uri.EscapeDataString(text_phone.text)}&VerifyCode={Uri.EscapeDataString(text_picture.text)}&QuHao={Uri.EscapeDataString(button_quhao.GetComponent<Text>().text)}&MAC={ CommonUtil.GetMacValue() }");
        }

        public void HandleSmsCode(ApiResult data) {
            switch (data.ReturnCode) {
                case 0:
                    CommonUtil.Toast(data.ReturnMessage);
                    // The button stays disabled until the countdown below reaches zero.
                    button_getYanZheng.interactable = false;
                    float timecal = 0.0f;
                    float showTime = 0.0f;
                    float timehelp = 0.0f;
                    float Timer = 120;
                    // A 120-second tween that moves the window to its own position serves only as
                    // a timer, and OnUpdate drives the countdown. When timecal passes each whole
                    // second, timehelp advances and showTime takes Timer before Timer drops by
                    // one. The text reads 120s on the first frame, then 119s after one second, and
                    // so on. The tick where showTime is 0 restores the label and re-enables the
                    // button.
                    Transform.DOLocalMove(Transform.transform.localPosition, Timer).OnUpdate(() => {
                        timecal += Time.deltaTime;
                        if (timecal >= timehelp) {
                            timehelp++;
                            showTime = Timer--;
                            if (showTime >= 0) {
                                button_getYanZheng.transform.Find("Text").GetComponent<Text>().text = showTime + "s后获取";
                            }
                            if (showTime <= 0) {
                                button_getYanZheng.transform.Find("Text").GetComponent<Text>().text = "获取验证码";
                                button_getYanZheng.interactable = true;
                            }
                        }
                    });
                    break;

                default:
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
            }
        }

        void GetZhuChe() {
            // Reads the InputField value, while the checks in ClickRegister read the displayed
            // Text child.
            var Tel = input_phone.text;
            var pin = text_yanzhengma.text;
            string didFatherId = input_yaoqingma.text;
            string LoginType = UserData.instance.LoginType;//1 微信，2 QQ，3 手机
            var PhoneType = Application.platform == RuntimePlatform.WindowsEditor ? "WindowsEditor" : SystemInfo.deviceModel;
            var Channel = ProjectSetting.instance.QuDaoHao.ToString();//渠道号
            var LoginPlatform = Application.platform == RuntimePlatform.Android ? "1" : "2";//1 安卓，2 IOS
            string OpenId = UserData.instance.OpenId;
            string NickName = UserData.instance.ThirdName;
            // Any value other than "男" maps to "2", including a null gender on a phone login.
            string Gender = UserData.instance.ThirdGender == "男" ? "1" : "2";
            // The head icon URL is DES-encrypted and then sent without URL escaping.
            string HeadIcon = DESHelper.EncryptString(UserData.instance.ThirdHeadUrl);

            // Only phone, pin, nickname and inviter are escaped; a null nickname is sent as empty.
            HttpHelper.instance.RequestPost("Login", $"Telephone={Uri.EscapeDataString(Tel)}" + $"&Pin={Uri.EscapeDataString(pin)}" + $"&Openid={OpenId}" + $"&LoginType={LoginType}" + $"&Gender={Gender}" + $"&PhoneType={PhoneType}" + $"&Channel={Channel}" + $"&LoginPlatform={LoginPlatform}" + $"&NickName={Uri.EscapeDataString(NickName ?? "")}" + $"&FatherId={Uri.EscapeDataString(didFatherId)}" + $"&HeadIcon={HeadIcon}" + $"&PlateType=0");
        }

        public void HandleZhuChe(ApiResult data) {
            switch (data.ReturnCode) {
                case 0:
                    PlayerPrefs.SetInt("IsLogin", 1);
                    // int.Parse throws if ReturnData is not an integer, which would skip the
                    // navigation below.
                    PlayerPrefs.SetInt("UserId", int.Parse(data.ReturnData));
                    UserData.instance.NavigationFlag = "btn_wannianli";
                    CommonUtil.NextPage("MainPage");
                    break;
                case 2:
                    // Code 2 sends the user to BindingPhone with BindPhoneType set to 1.
                    UserData.instance.BindPhoneType = 1;
                    CommonUtil.NextPage("BindingPhone");
                    break;
                default:
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
            }
        }

        //微信登陆 
        void ClickWechat(object obj) {
            UserData.instance.LoginType = "1";
            // Removes any existing WeChat authorization first; WXCallBack then starts a fresh
            // Authorize, so every click goes through authorization again.
            Social.DeleteAuthorization(Platform.Wechat, WXCallBack);
        }
        //QQ登陆
        void ClickQQ(object obj) {
            if (Application.platform == RuntimePlatform.Android) { //安卓qq登陆
                UserData.instance.LoginType = "2";
                // Starts the native QQ login activity with the current Unity activity. GetQQInfo
                // then waits for the result saved under "QQ_Info".
                AndroidJavaObject mainActivity = new AndroidJavaObject("com.licai.bzwnl.MainActivity");
                AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                mainActivity.Call("StartQQloginActivity", currentActivity);
                GetQQInfo();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            }
            else {
                Debug.Log("当前平台无法进行QQ登陆");
            }
        }

        //微信登陆
        void WXCallBack(Platform platform, int stCode, Dictionary<string, string> message) {
            Debug.Log("解除微信授权");
            Social.Authorize(Platform.Wechat, CallBack);
        }
        void CallBack(Platform platform, int stCode, Dictionary<string, string> message) {
            // Only status 200 counts as success. Each key is read by indexer, so a missing key
            // throws KeyNotFoundException.
            if (stCode == 200) {
                Debug.Log("授权成功");
                UserData.instance.OpenId = message["uid"];
                UserData.instance.ThirdName = message["name"];
                UserData.instance.ThirdGender = message["gender"];
                UserData.instance.ThirdHeadUrl = message["iconurl"];
                GetZhuChe();
            }
            else {
                Debug.Log("授权失败：！！！！！！！！！！！！");
            }
        }

        //QQ登录
        void GetQQInfo() {
            var qq_info = PlayerPrefs.GetString("QQ_Info", string.Empty);
            if (string.IsNullOrEmpty(qq_info)) {
                // While "QQ_Info" is empty, a one-second tween is used as a delay before checking
                // again, with no retry limit.
                Transform.DOLocalMove(Transform.transform.localPosition, 1f).OnComplete(() => {
                    GetQQInfo();
                });
            }
            else {
                // Expects at least four comma-separated fields in the order openid, name, head
                // URL, gender, so "a,b,c,d" sets OpenId "a" and gender "d". Fewer fields throw
                // IndexOutOfRangeException.
                var infos = qq_info.Split(',');
                UserData.instance.OpenId = infos[0];
                UserData.instance.ThirdName = infos[1];
                UserData.instance.ThirdHeadUrl = infos[2];
                UserData.instance.ThirdGender = infos[3];
                GetZhuChe();
            }
        }
        public override void Destroy() {
            base.Destroy();
            // Also releases the "LiCaiPic" resources when the window is destroyed.
            BResources.UnloadAsset("LiCaiPic", false);
        }

        public override void Close() {
            base.Close();
        }

        public override void Update() {
            base.Update();
        }
    }
}
