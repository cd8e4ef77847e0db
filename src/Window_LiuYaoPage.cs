/*
 * Window where the user casts six lines by tapping a button or shaking the device. Each cast spins
 * three coins and reads their final faces, and setGua turns those faces into one row and one value
 * in guaList. After the sixth line a JieGua button appears, and tapping it posts an eligibility
 * check whose reply leads to the reading request, a purchase dialog or a toast. A successful
 * reading stores the server data and guaList in UserData, then opens GuaXiangJieGua.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using BDFramework.UI;
using DG.Tweening;
using System.Collections.Generic;
using BDFramework.ResourceMgr;

[UI((int)WinEnum.LiuYaoPage,"Windows/LiuYaoPage")]
public class Window_LiuYaoPage : AWindow
{

    //--------------------------------- 绑定变量命名规则  类型简写+绑定名称-------------------------
    [TransformPath("StatusBar")]
    public RawImage StatusBar;


    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/title")]
    public Text text_title;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("GuiKe")]
    public UIMessageButton btn_GuiKe;
    [TransformPath("Music")]
    public Toggle Music;

    [TransformPath("GuaBang/Gua")]
    public Transform gua_content;
    [TransformPath("GuaBang/item")]
    public Transform gua_item;

    /// <summary>
    /// Labels for the six rows, indexed by index after setGua increments it, so only positions 0 to
    /// 5 are read.
    /// </summary>
    public string[] guaNum = new string[] { "初爻", "二爻", "三爻", "四爻", "五爻", "上爻" };
    /// <summary>
    /// One entry per cast line, in cast order, holding 0, 1, 2 or 3 as chosen in setGua. The same
    /// list object, not a copy, is later assigned to UserData.
    /// </summary>
    public List<int> guaList = new List<int>();
    /// <summary>
    /// Index of the last drawn row. The value -1 means no row yet, so the first setGua call writes
    /// row 0.
    /// </summary>
    private int index = -1;

    /// <summary>
    /// Coin prefab instance from the latest cast. It is destroyed before the next one is created,
    /// so only one set of coins is on screen.
    /// </summary>
    private GameObject YaoGua;
    /// <summary>
    /// Gates the shake callback. It is cleared when a cast starts and set again only after a line
    /// is drawn while fewer than six exist.
    /// </summary>
    private bool shakeFlag = true;

    //--------------------------------- 注册协议-------------------------
    public static Window_LiuYaoPage _thisPage;// 用于事件委托

    public Window_LiuYaoPage(string path) : base(path)
    {

    }

    public override void Init()
    {
        _thisPage = this;
        base.Init();

        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(()=> {
            CommonUtil.BackPage();
        });

        this.text_title.text = "您现在占卜的是：" + UserData.instance.ZhanBuType;

        // Both the button and the shake call qianAnimation: the button passes its message, the
        // shake passes null, and the argument is never read.
        btn_GuiKe.AddClickEvent(qianAnimation);// 绑定

        // This needs a ShakePhone component on the window root. The flag check stops a shake from
        // starting a cast while another is running or after the sixth line.
        Transform.GetComponent<ShakePhone>().ShakeAction = () => {
            if (shakeFlag)
            {
                qianAnimation(null);
            }
        };//摇动手机触发
    }
    
    private void qianAnimation(object _Message)
    {
        shakeFlag = false;
        btn_GuiKe.enabled = false;
        var qianNum1 = 0;
        var qianNum2 = 0;
        var qianNum3 = 0;

        var timer1 = .5f;
        var timer2 = .5f;
        var timer3 = .5f;
        var nextTimer1 = 0f;
        var nextTimer2 = 0f;
        var nextTimer3 = 0f;

        // The button rocks to 30, -30, 30 and back to 0 degrees about Y, at 0.2 seconds per step,
        // for 0.8 seconds in total; this movement has no effect on the result.
        btn_GuiKe.transform.DOLocalRotate(new Vector3(0, 30, 0), 0.2f).
            OnComplete(() => {
                btn_GuiKe.transform.DOLocalRotate(new Vector3(0, -30, 0), 0.2f).
                OnComplete(() => {
                    btn_GuiKe.transform.DOLocalRotate(new Vector3(0, 30, 0), 0.2f).
                    OnComplete(() => {
                        btn_GuiKe.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
                    });
                });
            });//摇动铜钱
        if (Music.isOn)
        {
            SoundManger.instance.PlaySound_yinxiao("Music", "yg");
        }

        if (YaoGua != null)
        {
            GameObject.Destroy(YaoGua);
        }
        // The prefab must have at least three children, which are taken as the three coins by
        // child index 0, 1 and 2.
        YaoGua = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "YaoGua"));
        YaoGua.transform.SetParent(this.Transform, false);
        YaoGua.transform.SetSiblingIndex(3);//放到里面
        var qian1 = YaoGua.transform.GetChild(0);
        // The rotate-to-zero tweens of 0.5, 0.58 and 0.65 seconds stagger the coins, so each one
        // starts falling slightly after the previous one.
        qian1.DOLocalRotate(new Vector3(0, 0, 0), 0.5f).
            OnComplete(() => {
                 // Next(1, 20) yields 1 to 19, so % 2 gives 1 for the ten odd values and 0 for the
                 // nine even ones. The result picks sprite gx_qb_0 or gx_qb_1.
                 qianNum1 = (new System.Random()).Next(1, 20) % 2;//生成随机数
                qian1.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_qb_" + qianNum1);
                qian1.DOLocalMove(new Vector3(-130, -230, 0), 1f);//下落
                qian1.DOScale(new Vector3(1, 1, 0), 1f);//变小
                // Two loops of a 0.5-second spin last 1 second. Because nextTimer1 starts at 0,
                // the first update flips the face at once, and later updates flip it every 0.5
                // seconds. The value setGua finally receives is therefore the face after these
                // flips, not the first random draw.
                qian1.DOLocalRotate(new Vector3(360, 0, 0), 0.5f, RotateMode.FastBeyond360).SetLoops(2).SetEase(Ease.Linear).
                OnUpdate(() => {
                    if (Time.time > nextTimer1)
                    {
                        nextTimer1 = Time.time + timer1;
                        qianNum1 = qianNum1 == 0 ? 1 : 0;
                        qian1.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_qb_" + qianNum1);
                    };
                });
                
            });
        var qian2 = YaoGua.transform.GetChild(1);
        qian2.DOLocalRotate(new Vector3(0, 0, 0), 0.58f).
            OnComplete(() => {
                qianNum2 = (new System.Random()).Next(1, 20) % 2;//生成随机数
                qian2.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_qb_" + qianNum2);
                qian2.DOLocalMove(new Vector3(0, -230, 0), 1f);//下落
                qian2.DOScale(new Vector3(1, 1, 0), 1f);//变小
                qian2.DOLocalRotate(new Vector3(360, 0, 0), 0.5f, RotateMode.FastBeyond360).SetLoops(2).SetEase(Ease.Linear).
                    OnUpdate(() => {
                        if (Time.time > nextTimer2)
                        {
                            nextTimer2 = Time.time + timer2;
                            qianNum2 = qianNum2 == 0 ? 1 : 0;
                            qian2.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_qb_" + qianNum2);
                        };
                    });
            });
        var qian3 = YaoGua.transform.GetChild(2);
        qian3.DOLocalRotate(new Vector3(0, 0, 0), 0.65f).
            OnComplete(() => {
                qianNum3 = (new System.Random()).Next(1, 20) % 2;//生成随机数
                qian3.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_qb_" + qianNum3);
                qian3.DOLocalMove(new Vector3(130, -230, 0), 1f);//下落
                qian3.DOScale(new Vector3(1, 1, 0), 1f);//变小
                // Only the third coin has a completion handler. Its spin ends at about 0.65 + 1 =
                // 1.65 seconds, after the first coin (1.5) and the second (1.58), so all three
                // faces are settled when setGua reads them.
                qian3.DOLocalRotate(new Vector3(360, 0, 0), 0.5f, RotateMode.FastBeyond360).SetLoops(2).SetEase(Ease.Linear).
                    OnUpdate(() => {
                        if (Time.time > nextTimer3)
                        {
                            nextTimer3 = Time.time + timer3;
                            qianNum3 = qianNum3 == 0 ? 1 : 0;
                            qian3.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_qb_" + qianNum3);
                        };
                }).OnComplete(() => {
                    setGua(qianNum1, qianNum2, qianNum3);
                    // index now holds the row just drawn. Values 0 to 4 re-enable casting; 5 means
                    // six lines exist, so JieGua is shown instead and both inputs stay disabled.
                    if (index < 5)
                    {
                        shakeFlag = true;
                        btn_GuiKe.enabled = true;
                    }
                    else
                    {
                        GameObject JieGua = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "JieGua"));
                        JieGua.transform.SetParent(this.Transform, false);
                        JieGua.transform.DOScale(new Vector3(1, 1, 0), 2f);//变大
                        JieGua.GetComponent<UIMessageButton>().AddClickEvent(() => {
                            GetIsBuyDivination();
                        });// 解卦
                    }

                });
            });
        
    }
    //绘制卦象
    private void setGua(int num1,int num2,int num3)
    {
        index = index + 1;
        var item = GameObject.Instantiate(gua_item).gameObject;
        item.SetActive(true);
        item.transform.SetParent(gua_content, false);
        item.transform.SetSiblingIndex(0);//放到前面来
        item.transform.Find("Text1").GetComponent<Text>().text = guaNum[index];
        // Each coin is 0 or 1, so the four checks cover all eight combinations exactly once,
        // grouped by the count of ones. Two ones give 少阴 and add 0, one gives 少阳 and 1, none gives
        // 老阴 and 2, and three give 老阳 and 3. Example: (1, 0, 1) has two ones and adds 0.
        if ((num1 == 1 && num2 == 1 && num3 == 0) || (num1 == 1 && num2 == 0 && num3 == 1) ||(num1 == 0 && num2 == 1 && num3 == 1))
        {
            item.transform.Find("Text2").GetComponent<Text>().text = "少阴";
            item.transform.Find("Image").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_syin");
            guaList.Add(0);
        }
        if((num1 == 0 && num2 == 0 && num3 == 1) || (num1 == 0 && num2 == 1 && num3 == 0) || (num1 == 1 && num2 == 0 && num3 == 0))
        {
            item.transform.Find("Text2").GetComponent<Text>().text = "少阳";
            item.transform.Find("Image").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_syang");
            guaList.Add(1);
        }
        if (num1 == 0 && num2 == 0 && num3 == 0) 
        {
            item.transform.Find("Text2").GetComponent<Text>().text = "老阴";
            item.transform.Find("Image").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_lyin");
            guaList.Add(2);
        }
        if (num1 == 1 && num2 == 1 && num3 == 1) 
        {
            item.transform.Find("Text2").GetComponent<Text>().text = "老阳";
            item.transform.Find("Image").GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "gx_lyang");
            guaList.Add(3);
        }
    }

    // 是否能占卜判断
    public void GetIsBuyDivination()
    {
        // ZBLX is sent as 1. ScreenView_LiuYaoPage binds this same path name to
        // HandleIsBuyDivination.
        HttpHelper.instance.RequestPost("qg/GetIsBuyDivination",
            string.Format("Uid={0}&ZBLX={1}", UserData.instance.UserId,1), null);
    }
    
    public void HandleIsBuyDivination(ApiResult data)
    {
        // Code 0 goes straight to the reading request, code 1 opens VipDialog with the server
        // message, and any other code only shows the message.
        switch (data.ReturnCode)
        {
            case 0:// 可以占卜
                GetLiuYaoZhanBuData();
                break;
            case 1:// vip支付弹窗
                var vipDialog = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
                vipDialog.transform.SetParent(this.Transform, false);
                vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = data.ReturnMessage;
                // The YuanBao button posts the purchase and closes the dialog. It does not re-run
                // the eligibility check, so JieGua has to be tapped again afterwards.
                vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() => {
                    UserGouMaiDivination();
                    GameObject.Destroy(vipDialog);
                });//元宝购买
                vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(() => {
                    CommonUtil.NextPage("HuiYuanOrder");
                });// 会员购买
                // Tapping the dialog's root button closes it without a purchase. The HuiYuan
                // button opens HuiYuanOrder but leaves the dialog in place.
                vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() => {
                    GameObject.Destroy(vipDialog);
                });
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    // 元宝购买占卜
    private void UserGouMaiDivination()
    {
        var zfType = (Application.platform == RuntimePlatform.Android) ? 1 : 2;// IOS是2
        var sbType = 1;// 付款  退款是2
        HttpHelper.instance.RequestPost("qg/UserGouMaiDivination",
            string.Format("Uid={0}&zfType={1}&sbType={2}&zbType={3}", UserData.instance.UserId, 0, zfType, sbType), null);
    }

    public void HandleUserGouMaiDivination(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                // On success, ReturnData is parsed as the new Yuanbao count, and int.Parse throws
                // if it is not an integer.
                UserData.instance.Yuanbao = int.Parse(data.ReturnData);
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    // 发送占卜
    public void GetLiuYaoZhanBuData()
    {
        // All six time fields come from a single DateTime.Now read, so they describe one
        // consistent local moment.
        var date = System.DateTime.Now;
        var Uid = UserData.instance.UserId;
        var year = date.Year;
        var month = date.Month;
        var day = date.Day;
        var hour = date.Hour;
        var minute = date.Minute;
        var second = date.Second;
        HttpHelper.instance.RequestPost("qg/GetLiuYaoZhanBuData",
            string.Format("Uid={0}&year={1}&month={2}&day={3}&hour={4}&minute={5}&second={6}", Uid, year, month, day, hour, minute, second), null);
    }

    public void HandleLiuYaoZhanBuData(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                // The raw reply string and the cast guaList are stored in UserData before the page
                // switch, so both are there when GuaXiangJieGua opens.
                UserData.instance.LiuYaoBeanString = data.ReturnData;
                UserData.instance.LiuGuaList = this.guaList;
                CommonUtil.NextPage("GuaXiangJieGua");
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    //--------------------------------- 销毁代码-------------------------

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }

    //--------------------------------- 业务逻辑代码-------------------------

    public override void Update()
    {
        base.Update();
    }
}
