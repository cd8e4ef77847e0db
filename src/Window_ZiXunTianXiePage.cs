/*
 * Form where the user completes personal details for MasterHelper.NowChatRoom before chatting with
 * the master. Init tints the bars and the submit button, shows the master's icon, name, type and
 * question, and follows the gender toggles. It opens date and place pickers, and their
 * GainDataAction callbacks write both the label and a matching field. Submit refuses orders
 * already marked complete, then checks the inputs in a fixed order. It copies the answers into
 * NowChatRoom and posts "ds/ImmediateWrite", whose reply ScreenView_ZiXunTianXiePage handles.
 */
using BDFramework.Net;
using BDFramework.UI;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI绑定代码NativeRes/UI/Windows/ZiXunTianXiePage
/// </summary>
[UI((int)(WinEnum.ZiXunTianXiePage),"Windows/ZiXunTianXiePage")]
public class Window_ZiXunTianXiePage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("Info/Icon")]
    public RoundedRawImage img_Icon;

    [TransformPath("Info/Name")]
    public Text txt_Name;

    [TransformPath("Info/Type")]
    public Text txt_Type;

    [TransformPath("Info/Desc")]
    public Text txt_Desc;

    [TransformPath("PersonInfo/name/InputField")]
    public InputField txt_PersonInfo_name;

    [TransformPath("PersonInfo/gender/Man")]
    public Toggle Toggle_Man;

    [TransformPath("PersonInfo/gender/Woman")]
    public Toggle Toggle_Woman;

    [TransformPath("InputField")]
    public InputField txt_question;

    [TransformPath("ZiXun")]
    public UIMessageButton btn_ZiXun;

    [TransformPath("PersonInfo/birthdate/Time")]
    public Text txt_birthdate;

    [TransformPath("PersonInfo/birthdate")]
    public UIMessageButton btn_birthdate;

    [TransformPath("PersonInfo/birthplace")]
    public UIMessageButton btn_birthplace;

    [TransformPath("PersonInfo/birthplace/Place")]
    public Text txt_birthplace;

    /// <summary>
    /// Stays empty until the place picker returns, and validation reads this field rather than the
    /// label text.
    /// </summary>
    string birthplace = string.Empty;

    /// <summary>
    /// Filled only by the date picker callback, and validation checks it for emptiness.
    /// </summary>
    string birthdate = string.Empty;

    /// <summary>
    /// Starts as "女", so if neither gender toggle is ever turned on, "女" is submitted.
    /// </summary>
    string sex = "女";
    public Window_ZiXunTianXiePage(string path) : base(path)
    {
        
    }

    public override void Init()
    {
        base.Init();

        Color NowCorlor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = NowCorlor;
        TitleBar.color = NowCorlor;
        btn_ZiXun.GetComponent<RoundedRawImage>().color = NowCorlor;

        btn_back.AddClickEvent(()=> {

            CommonUtil.BackPage();
        });

        HttpHelper.instance.GetPIC(MasterHelper.NowChatRoom.MasterIcon, (obj) => {

            img_Icon.texture = obj;
        });

        txt_Name.text = MasterHelper.NowChatRoom.MasterName;
        txt_Type.text = MasterHelper.NowChatRoom.QTypeName;
        // For an order that came from the unpaid list, this is the question copied from that row.
        txt_Desc.text = MasterHelper.NowChatRoom.Question;

        Toggle_Man.onValueChanged.AddListener((obj) => {

            if(obj)
            {
                sex = "男";
            }
        });

        Toggle_Woman.onValueChanged.AddListener((obj) => {

            if (obj)
            {
                sex = "女";
            }
        });
        btn_birthdate.AddClickEvent(() =>
        {

            // A new picker is created on every click, and the callback reads that same instance.
            var DGongNongLi = new ChooseGongNongLi();
            DGongNongLi.GainDataAction = () => {

                // "农历" uses nSelectedData and any other calendar uses gSelectedData. For example,
                // "农历" produces "【农历】" followed by nSelectedData.
                if (DGongNongLi.SelectedRiLi == "农历")
                {
                    txt_birthdate.text = string.Format("【{0}】{1}", DGongNongLi.SelectedRiLi, DGongNongLi.nSelectedData);
                }
                else
                {
                    txt_birthdate.text = string.Format("【{0}】{1}", DGongNongLi.SelectedRiLi, DGongNongLi.gSelectedData);
                }

                // Stores the whole label text, bracketed calendar prefix included, and that text
                // is sent to the server.
                birthdate = txt_birthdate.text;

            };
            // The picker is given this window's root transform.
            DGongNongLi.Init(Transform);
        });

        btn_birthplace.AddClickEvent(() =>
        {
            var dizhi = new ChoosePlace();
            dizhi.GainDataAction = () =>
            {

                // Country, province, city and county, separated by single spaces.
                txt_birthplace.text = string.Format("{0} {1} {2} {3}", dizhi.chooseCountry, dizhi.chooseProvince, dizhi.chooseCity, dizhi.chooseCounties);

                birthplace = txt_birthplace.text;
            };
            dizhi.Init(Transform);


        });

        btn_ZiXun.AddClickEvent(()=> {

            // IsDataIntact becomes true after a successful write or for an order that was already
            // complete, so a second submission stops here.
            if(MasterHelper.NowChatRoom.IsDataIntact)
            {
                CommonUtil.Toast("操作失败，请返回订单列表重试！");
            }
            else
            {
                // Checks run in order: name, question, birth date, then birthplace. The first
                // empty one shows its toast and nothing is sent.
                if ( string.IsNullOrEmpty(txt_PersonInfo_name.text))
                {
                    CommonUtil.Toast("请输入您的姓名！");
                }
                else if (string.IsNullOrEmpty(txt_question.text))
                {
                    CommonUtil.Toast("请简述您的问题！");
                }
                else if(string.IsNullOrEmpty(birthdate))
                {
                    CommonUtil.Toast("请选择您的出生时间！");
                }
                else if (string.IsNullOrEmpty(birthplace))
                {
                    CommonUtil.Toast("请选择您的出生地址！");
                }
                else
                {
                    // The local order is updated before the request and stays updated even if the
                    // server rejects it. Qrandom is cleared.
                    MasterHelper.NowChatRoom.Qaddress = birthplace;
                    MasterHelper.NowChatRoom.Qbirthdate = birthdate;
                    MasterHelper.NowChatRoom.Qname = txt_PersonInfo_name.text;
                    MasterHelper.NowChatRoom.Qrandom = string.Empty;
                    MasterHelper.NowChatRoom.Qsex = sex;
                    MasterHelper.NowChatRoom.Question = txt_question.text;
                    // Name and question go through Uri.EscapeDataString, so characters such as &
                    // or = in them do not split the form body.
                    HttpHelper.instance.RequestPost("ds/ImmediateWrite", string.Format("UId={0}&Onum={1}&Qname={2}&Qsex={3}&Qbirthdate={4}&Qaddress={5}&Question={6}", UserData.instance.UserId, MasterHelper.NowChatRoom.OrderNumber, Uri.EscapeDataString(txt_PersonInfo_name.text), sex, birthdate, birthplace, Uri.EscapeDataString(txt_question.text)));
                }
            }
           
        });

      
    }

    /// <summary>
    /// Destroy, Close and Update only pass through to AWindow.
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
