/*
 * Window for posting a paid question. The user picks a consultation category, writes the content,
 * chooses or adds a person the question is about, and picks a reward level before submitting. Each
 * picker sends an HTTP POST, and the matching public Handle method takes the ApiResult reply,
 * rebuilds its list or dialog from a cloned template, and lets a click store the chosen ID in a
 * private field. PostQuestion checks those fields and sends them in one form-encoded request. Init
 * publishes this instance through the static _thisPage, and the privacy toggle is gated by the
 * reward level chosen last.
 */
using System;
using System.Collections.Generic;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Registers the window under WinEnum.FaTieTiWen with its resource path. Each TransformPath
/// attribute below names the child under the window that its field maps to.
/// </summary>
[UI((int)WinEnum.FaTieTiWen, "Windows/FaTieTiWen")]
public class Window_FaTieTiWen : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("TitleBar/Add")]
    public UIMessageButton btn_Add;

    /// <summary>
    /// The form's numbered steps are the category button, the content field, the person section and
    /// the reward button, followed by the privacy toggle and the submit button.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/AskType")]
    public UIMessageButton btn_AskType;
    [TransformPath("ScrollView/Viewport/Content/AskInfo")]
    public InputField input_AskInfo;
    [TransformPath("ScrollView/Viewport/Content/SetMoney")]
    public UIMessageButton btn_SetMoney;
    [TransformPath("ScrollView/Viewport/Content/Person/Text")]
    public Text text_person;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo")]
    public RawImage image_PersonInfo;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo/name/InputField")]
    public InputField input_name;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo/gender/Man")]
    public Toggle info_Man;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo/gender/Woman")]
    public Toggle info_Woman;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo/birthdate")]
    public UIMessageButton btn_birthdate;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo/birthdate/Time")]
    public Text text_birthdate;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo/birthplace")]
    public UIMessageButton btn_birthplace;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo/birthplace/Place")]
    public Text text_birthplace;
    [TransformPath("ScrollView/Viewport/Content/PersonInfo/WarmAlert/Save")]
    public UIMessageButton btn_Save;
    [TransformPath("ScrollView/Viewport/Content/InfoList")]
    public VerticalLayoutGroup InfoList;
    /// <summary>
    /// Template row for the person list. The rebuild in HandleCeShiDuiXiangList keeps child 0 of
    /// InfoList and destroys the rest, so this template must stay first.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/InfoList/item")]
    public RawImage InfoList_item;
    [TransformPath("ScrollView/Viewport/Content/SetPrivacy/Toggle")]
    public Toggle SetPrivacy;
    [TransformPath("ScrollView/Viewport/Content/PostQuestion")]
    public UIMessageButton btn_PostQuestion;


    [TransformPath("AskTypeDialog")]
    public RawImage AskTypeDialog;
    [TransformPath("AskTypeDialog/ScrollView/Viewport/Content")]
    public GridLayoutGroup AskTypeDialog_Content;
    /// <summary>
    /// The category template sits beside Content, not inside it. That is why the category rebuild
    /// can destroy every child of Content, starting at index 0.
    /// </summary>
    [TransformPath("AskTypeDialog/ScrollView/Viewport/item")]
    public UIMessageButton AskTypeDialog_item;


    [TransformPath("SetMoneyDialog")]
    public RawImage SetMoneyDialog;
    [TransformPath("SetMoneyDialog/Bg/Close")]
    public UIMessageButton SetMoney_Close;
    [TransformPath("SetMoneyDialog/Bg/Center")]
    public VerticalLayoutGroup SetMoney_Center;
    /// <summary>
    /// This template sits inside SetMoney_Center as its first child, so the reward rebuild starts
    /// destroying at index 1.
    /// </summary>
    [TransformPath("SetMoneyDialog/Bg/Center/item")]
    public UIMessageButton SetMoney_item;

    [TransformPath("ChoosePersonDialog")]
    public RawImage ChoosePersonDialog;

    /// <summary>
    /// Selected person, category and reward IDs, with 0 meaning nothing is chosen yet. PostQuestion
    /// refuses to submit while any of the three is 0.
    /// </summary>
    private int ceshiPeopleId;
    private int ziXunTypeId;
    /// <summary>
    /// 1 only when the privacy toggle is on and the chosen reward level allows privacy, otherwise
    /// 0. It is sent as SFYS.
    /// </summary>
    private int isYinSi = 0;
    private int priceId;

    /// <summary>
    /// Holds the instance that ran Init most recently, so code outside the window can call its
    /// Handle methods.
    /// </summary>
    public static Window_FaTieTiWen _thisPage = null;
    /// <summary>
    /// -1 until a reward level is picked, then 1 or 0 copied from that level's SFYS. PrivacyClick
    /// uses it to decide whether the toggle may stay on.
    /// </summary>
    private int isZhiChiYinSi = -1;

    public Window_FaTieTiWen(string path) : base(path)
    {
    }
    public override void Init()
    {
        // Publishes this instance before any request is sent, so the handlers are reachable when
        // the first reply comes back.
        _thisPage = this;
        base.Init();
        // Reads the saved skin colour as hex, falling back to "e81123" if none is stored, and
        // tints the status bar, the title bar and the submit button with it.
        Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = color;
        TitleBar.color = color;
        btn_PostQuestion.GetComponent<RawImage>().color = color;

        // Only a toggle turning on changes gender: man gives 1, woman gives 2. Turning a toggle
        // off leaves the last value, which starts at 2.
        info_Man.onValueChanged.AddListener((value) =>
        {
            if (value)
            {
                gender = 1;
            }
        });
        info_Woman.onValueChanged.AddListener((value) =>
        {
            if (value)
            {
                gender = 2;
            }
        });

        input_AskInfo.onValueChanged.AddListener(AskInfoListener);
        SetPrivacy.onValueChanged.AddListener(PrivacyClick);

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        // Opens the inline form for adding a new person and changes the step label to prompt for
        // details.
        btn_Add.AddClickEvent(() =>
        {
            image_PersonInfo.gameObject.SetActive(true);
            text_person.text = "2.请添加资料";
        });
        btn_AskType.AddClickEvent(() =>
        {
            GetZiXunLeiBieList();
        });
        btn_birthdate.AddClickEvent(() =>
        {
            // Each click builds a fresh picker. csrq and sfnl change only when its GainDataAction
            // runs, so closing the picker without choosing leaves the earlier values.
            var riLi = new ChooseGongNongLi();
            riLi.GainDataAction = () =>
            {
                // The label shows the picked calendar as the other birth forms do; the request
                // takes that calendar's numbers (the lunar hour without its branch) and its flag.
                if (riLi.SelectedRiLi == "农历")
                {
                    text_birthdate.text = string.Format("【{0}】{1}", riLi.SelectedRiLi, riLi.nSelectedData);
                    // Drops the last character of nSelectedHour and pads the minute to two digits,
                    // so minute "8" becomes "08".
                    csrq = string.Format("{0}-{1}-{2} {3}:{4}", riLi.nSelectedYear2, riLi.nSelectedMonth2, riLi.nSelectedDay2, riLi.nSelectedHour.Substring(0, riLi.nSelectedHour.Length - 1), riLi.nSelectedMinute.PadLeft(2, '0'));
                    sfnl = "1";
                }
                else
                {
                    text_birthdate.text = string.Format("【{0}】{1}", riLi.SelectedRiLi, riLi.gSelectedData);
                    // Example: year 2020, month 8, day 8, hour 20, minute "8" gives "2020-8-8
                    // 20:08" with sfnl "0".
                    csrq = string.Format("{0}-{1}-{2} {3}:{4}", riLi.gSelectedYear, riLi.gSelectedMonth, riLi.gSelectedDay, riLi.gSelectedHour, riLi.gSelectedMinute.PadLeft(2, '0'));
                    sfnl = "0";
                }
            };
            riLi.Init(Transform);
        });
        btn_birthplace.AddClickEvent(() =>
        {
            // The whole picker is kept in place, because AddCeShiDuiXiang later reads both the
            // region codes and the region names from it.
            var dizhi = new ChoosePlace();
            dizhi.GainDataAction = () =>
            {
                text_birthplace.text = string.Format("{0} {1} {2} {3}", dizhi.chooseCountry, dizhi.chooseProvince, dizhi.chooseCity, dizhi.chooseCounties);
                place = dizhi;
            };
            dizhi.Init(Transform);
        });
        btn_Save.AddClickEvent(SaveClick);
        btn_SetMoney.AddClickEvent(() =>
        {
            GetJinBiJiBieList();
        });
        btn_PostQuestion.AddClickEvent(PostQuestion);

        // Loads the user's saved people as soon as the window initialises, so the list is filled
        // before any click.
        GetCeShiDuiXiangList();
    }

    private void AskInfoListener(string content)
    {
    }

    /// <summary>
    /// With no reward level chosen (-1), or a level that forbids privacy (0), the toggle is forced
    /// off with a toast. Only a level whose SFYS is 1 lets the toggle set isYinSi.
    /// </summary>
    private void PrivacyClick(bool value)
    {
        if (isZhiChiYinSi == -1)
        {
            isYinSi = 0;
            SetPrivacy.isOn = false;
            CommonUtil.Toast("请选择需要悬赏的金额");
        }
        else if (isZhiChiYinSi == 0)
        {
            isYinSi = 0;
            SetPrivacy.isOn = false;
            CommonUtil.Toast("该悬赏的金额不支持隐私设置");
        }
        else
        {
            if (value)
            {
                isYinSi = 1;
            }
            else
            {
                isYinSi = 0;
            }
        }
    }

    private void SaveClick(object _Message)
    {
        AddCeShiDuiXiang();
    }

    /// <summary>
    /// Checks the category, the content, the person and the reward in that order. The first one
    /// missing shows its toast and stops the submission.
    /// </summary>
    private void PostQuestion(object _Message)
    {
        if (ziXunTypeId == 0)
        {
            CommonUtil.Toast("请选择您需要咨询的类别");
            return;
        }
        if (string.IsNullOrEmpty(input_AskInfo.text))
        {
            CommonUtil.Toast("请填写您的咨询内容");
            return;
        }
        if (ceshiPeopleId == 0)
        {
            CommonUtil.Toast("请设置您要测算的对象");
            return;
        }
        if (priceId == 0)
        {
            CommonUtil.Toast("请选择您悬赏的金额");
            return;
        }

        GetAddTieZiWenTi();
    }

    private void GetCeShiDuiXiangList()
    {
        // Requests the saved people for the current user ID.
        HttpHelper.instance.RequestPost(NetMessage.CeShiDuiXiangList, String.Format("UId={0}", UserData.instance.UserId), null);
    }

    public void HandleCeShiDuiXiangList(ApiResult data)
    {
        // ReturnCode 0 means success. Any other code only shows the server's message, and the
        // current list stays as it is.
        int code = data.ReturnCode;
        switch (code)
        {
            case 0:
                var list = LitJson.JsonMapper.ToObject<List<CeShiDuiXiang>>(data.ReturnData);
                // An empty list opens the add form, and then the loops below leave only the
                // template row.
                if (list.Count == 0)
                {
                    text_person.text = "2.请添加资料";
                    image_PersonInfo.gameObject.SetActive(true);
                }
                // Destroy in Unity is deferred to the end of the frame, so childCount does not
                // shrink during this loop. Starting at 1 keeps the template at child 0.
                for (int i = 1; i < InfoList.transform.childCount; i++)
                {
                    GameObject.Destroy(InfoList.transform.GetChild(i).gameObject);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    var item = GameObject.Instantiate(InfoList_item).transform;
                    item.gameObject.SetActive(true);
                    item.SetParent(InfoList.transform, false);
                    // The row's name stores the record ID. The choose action parses it back with
                    // int.Parse, and the delete action sends it as-is.
                    item.name = list[i].ID.ToString();
                    // XB 1 shows as male, and any other value shows as female.
                    string sex = list[i].XB == 1 ? "男" : "女";
                    var infoText = item.Find("info").GetComponent<Text>();
                    infoText.text = list[i].XM + "  " + sex + "  " + list[i].CSDD1MC + list[i].CSDD2MC + list[i].CSDD3MC;
                    item.Find("date").GetComponent<Text>().text = list[i].CSRQ;
                    // The Toggle fires on every change, on or off, and each firing opens the
                    // option dialog for this row. The dialog is shared, so both buttons are
                    // cleared and rewired each time, and only this row's actions run.
                    item.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
                    {
                        ChoosePersonDialog.gameObject.SetActive(true);

                        var deleteBtn = ChoosePersonDialog.transform.Find("option/delete").GetComponent<UIMessageButton>();
                        deleteBtn.RemoveClickEvents();
                        deleteBtn.AddClickEvent(() =>
                        {
                            DeleteCeShiDuiXiang(item.name);
                            ChoosePersonDialog.gameObject.SetActive(false);
                        });
                        var chooseBtn = ChoosePersonDialog.transform.Find("option/choose").GetComponent<UIMessageButton>();
                        chooseBtn.RemoveClickEvents();
                        chooseBtn.AddClickEvent(() =>
                        {
                            // Choosing only records the ID for PostQuestion and closes the dialog.
                            // The row's text does not change.
                            ceshiPeopleId = int.Parse(item.name);
                            ChoosePersonDialog.gameObject.SetActive(false);
                        });

                    });
                    // Rebuilds the list layout after each row is added so that the vertical
                    // group's sizes are current.
                    LayoutRebuilder.ForceRebuildLayoutImmediate((InfoList.GetComponent<RectTransform>()));
                }
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// Gender sent as XB. It starts at 2 and is set to 1 or 2 by the gender toggles in Init.
    /// </summary>
    private int gender = 2;
    /// <summary>
    /// Birth date ("2020-8-8 20:08"), its calendar flag and birthplace, empty until picked.
    /// </summary>
    private string csrq, sfnl;
    private ChoosePlace place;
    /// <summary>
    /// A birth time and a birthplace must both be picked first. An empty name is replaced in the
    /// field itself with the anonymous label and sent that way.
    /// </summary>
    private void AddCeShiDuiXiang()
    {
        if (string.IsNullOrEmpty(csrq))
        {
            CommonUtil.Toast("请选择您的出生时间！");
            return;
        }
        if (place == null)
        {
            CommonUtil.Toast("请选择您的出生地址！");
            return;
        }
        if (string.IsNullOrEmpty(input_name.text))
        {
            input_name.text = "匿名";
        }
        var uid = UserData.instance.UserId.ToString();
        // The name is URL-escaped because it goes into the form body as free text.
        var xm = Uri.EscapeDataString(input_name.text);
        var xb = gender.ToString();
        // The birth date, calendar flag and birthplace are the ones last picked on the form.
        HttpHelper.instance.RequestPost(NetMessage.AddCeShiDuiXiang, String.Format("UID={0}&XM={1}&XB={2}&CSRQ={3}&SFNL={4}&CSDD1BM={5}&CSDD2BM={6}&CSDD3BM={7}&CSDD1MC={8}&CSDD2MC={9}&CSDD3MC={10}", uid, xm, xb, csrq, sfnl, place.chooseProvinceBm, place.chooseCityBm, place.chooseCountiesBm, place.chooseProvince, place.chooseCity, place.chooseCounties), null);
    }

    /// <summary>
    /// On success the add form is hidden, the step label changes to ask for a choice, and the list
    /// is reloaded to show the new person.
    /// </summary>
    public void HandleAddCeShiDuiXiang(ApiResult data)
    {
        int code = data.ReturnCode;
        switch (code)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                text_person.text = "2.请选择信息";
                image_PersonInfo.gameObject.SetActive(false);

                GetCeShiDuiXiangList();
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// ID is the row name set in HandleCeShiDuiXiangList. On success the delete handler reloads the
    /// list.
    /// </summary>
    private void DeleteCeShiDuiXiang(string ID)
    {
        HttpHelper.instance.RequestPost(NetMessage.DeleteCeShiDuiXiang, String.Format("UID={0}&ID={1}", UserData.instance.UserId, ID), null);
    }

    public void HandleDeleteCeShiDuiXiang(ApiResult data)
    {
        int code = data.ReturnCode;
        switch (code)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                GetCeShiDuiXiangList();
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    private void GetZiXunLeiBieList()
    {
        // Category list request, sent with an empty body.
        HttpHelper.instance.RequestPost("xs/GetZiXunLeiBieList", String.Empty, null);
    }

    public void HandleZiXunLeiBieList(ApiResult data)
    {
        int code = data.ReturnCode;
        switch (code)
        {
            case 0:
                var list = LitJson.JsonMapper.ToObject<List<TieZiLeiXing>>(data.ReturnData);
                // Every child of Content is a clone, because the template lives outside Content.
                for (int i = 0; i < AskTypeDialog_Content.transform.childCount; i++)
                {
                    GameObject.Destroy(AskTypeDialog_Content.transform.GetChild(i).gameObject);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    Transform item = GameObject.Instantiate(AskTypeDialog_item).transform;
                    item.gameObject.SetActive(true);
                    item.SetParent(AskTypeDialog_Content.transform, false);
                    var iteminfo = item.Find("Text").GetComponent<Text>();
                    iteminfo.text = list[i].MC;


                    // Each icon loads asynchronously by the TB value, and the callback writes it
                    // into the clone it captured, even if the reply arrives later.
                    HttpHelper.instance.GetPIC(list[i].TB, (texture) =>
                     {
                         var icon = item.Find("icon").GetComponent<RawImage>();
                         icon.texture = texture;
                     });
                    // The index is passed as the click argument, because a lambda capturing i
                    // would see the shared loop variable's final value, list.Count.
                    item.GetComponent<UIMessageButton>().AddClickEvent((obj) =>
                    {
                        int index = (int)obj;
                        ziXunTypeId = list[index].ID;
                        var btn_AskTypeinfo = btn_AskType.transform.Find("Text").GetComponent<Text>();
                        // Shows the chosen category name in black using Unity rich-text colour
                        // tags.
                        btn_AskTypeinfo.text = "1.已选择：<color=black>" + list[index].MC + "</color>";
                        Debug.LogError("咨询类型id  " + list[index].ID);
                        AskTypeDialog.gameObject.SetActive(false);
                    }, i);
                }
                // The dialog is shown only after the rebuild succeeds. A failed reply leaves it
                // closed.
                AskTypeDialog.gameObject.SetActive(true);
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    private void GetJinBiJiBieList()
    {
        HttpHelper.instance.RequestPost("xs/GetJinBiJiBieList", String.Empty, null);
    }

    public void HandleJinBiJiBieList(ApiResult data)
    {
        int code = data.ReturnCode;
        switch (code)
        {
            case 0:
                var list = LitJson.JsonMapper.ToObject<List<JinBiJiBie>>(data.ReturnData);

                // Starts at 1 so the template, child 0 of SetMoney_Center, survives the rebuild.
                for (int i = 1; i < SetMoney_Center.transform.childCount; i++)
                {
                    GameObject.Destroy(SetMoney_Center.transform.GetChild(i).gameObject);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    Transform item = GameObject.Instantiate(SetMoney_item).transform;
                    item.gameObject.SetActive(true);
                    item.SetParent(SetMoney_Center.transform, false);
                    var itemNum = item.Find("num").GetComponent<Text>();
                    // The coin count becomes the amount label, for example JBS 50 shows "50元".
                    itemNum.text = list[i].JBS + "元";
                    var itemDesc = item.Find("desc").GetComponent<Text>();
                    itemDesc.text = list[i].SHM;

                    // LB 0 turns on the "putong" marker and any other value turns on "guibin".
                    // SFYS 1 also shows the "yinsi" marker.
                    if (list[i].LB == 0)
                    {
                        item.Find("putong").gameObject.SetActive(true);
                    }
                    else
                    {
                        item.Find("guibin").gameObject.SetActive(true);
                    }
                    if (list[i].SFYS == 1)
                    {
                        item.Find("yinsi").gameObject.SetActive(true);
                    }
                    item.GetComponent<UIMessageButton>().AddClickEvent((obj) =>
                    {
                        int index = (int)obj;
                        priceId = list[index].ID;
                        var btn_SetMoneyinfo = btn_SetMoney.transform.Find("Text").GetComponent<Text>();
                        btn_SetMoneyinfo.text = "3.悬赏  " + list[index].JBS + "元";
                        // Mirrors the chosen level's markers onto the reward button. One marker is
                        // turned on and the other off, so switching levels leaves no stale marker.
                        if (list[index].LB == 0)
                        {
                            btn_SetMoney.transform.Find("putong").gameObject.SetActive(true);
                            btn_SetMoney.transform.Find("guibin").gameObject.SetActive(false);
                        }
                        else
                        {
                            btn_SetMoney.transform.Find("putong").gameObject.SetActive(false);
                            btn_SetMoney.transform.Find("guibin").gameObject.SetActive(true);
                        }
                        // Choosing a level sets isZhiChiYinSi. A level that does not allow privacy
                        // also clears isYinSi and the toggle.
                        if (list[index].SFYS == 1)
                        {
                            btn_SetMoney.transform.Find("yinsi").gameObject.SetActive(true);
                            isZhiChiYinSi = 1;
                        }
                        else
                        {
                            btn_SetMoney.transform.Find("yinsi").gameObject.SetActive(false);
                            isYinSi = 0;
                            SetPrivacy.isOn = false;
                            isZhiChiYinSi = 0;
                        }
                        SetMoneyDialog.gameObject.SetActive(false);

                    }, i);
                }
                SetMoneyDialog.gameObject.SetActive(true);

                // Old close handlers are removed first, so repeated openings do not stack
                // duplicate handlers.
                SetMoney_Close.RemoveClickEvents();
                SetMoney_Close.AddClickEvent(() =>
                {
                    SetMoneyDialog.gameObject.SetActive(false);
                });

                // Forces the layout to recalculate now so the new rows are sized before the dialog
                // is drawn.
                LayoutRebuilder.ForceRebuildLayoutImmediate((SetMoney_Center.GetComponent<RectTransform>()));
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    private void GetAddTieZiWenTi()
    {
        var uid = UserData.instance.UserId;
        var csdxid = ceshiPeopleId;
        var zxlb = ziXunTypeId;
        // Only the free-text content is escaped. The other values are integers, and TP is always
        // sent empty.
        var nr = Uri.EscapeDataString(input_AskInfo.text);
        var tp = String.Empty;
        var sfys = isYinSi;
        var jblbid = priceId;
        // Equipment is 1 on Android and 2 on every other platform.
        var eq = Application.platform == RuntimePlatform.Android ? 1 : 2;
        HttpHelper.instance.RequestPost("xs/AddTieZiWenTi", String.Format("UId={0}&CSDXID={1}&ZXLB={2}&NR={3}&TP={4}&SFYS={5}&JBLBID={6}&Equipment={7}", uid, csdxid, zxlb, nr, tp, sfys, jblbid, eq), null);
    }

    /// <summary>
    /// Success does nothing further here. Only a failure code shows the server's message.
    /// </summary>
    public void HandleAddTieZiWenTi(ApiResult data)
    {
        int code = data.ReturnCode;
        switch (code)
        {
            case 0:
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








/// <summary>
/// Entry in the saved-people list, filled by LitJson from the reply. Its property names are the
/// JSON keys.
/// </summary>
public class CeShiDuiXiang
{
    /// <summary>
    /// 主键
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 用户ID
    /// </summary>
    public int UID { get; set; }
    /// <summary>
    /// 姓名
    /// </summary>
    public string XM { get; set; }
    /// <summary>
    /// 性别（1为男，0为女）
    /// </summary>
    public int XB { get; set; }
    /// <summary>
    /// 出生日期（格式2020-8-8 20:08）
    /// </summary>
    public string CSRQ { get; set; }
    /// <summary>
    /// 是否农历（1为农历，0为阳历）
    /// </summary>
    public int SFNL { get; set; }
    /// <summary>
    /// 出生地省市区id
    /// </summary>
    public string CSDD1BM { get; set; }
    /// <summary>
    /// 出生地市id
    /// </summary>
    public string CSDD2BM { get; set; }
    /// <summary>
    /// 出生地区id
    /// </summary>
    public string CSDD3BM { get; set; }
    /// <summary>
    /// 省市区
    /// </summary>
    public string CSDD1MC { get; set; }
    /// <summary>
    /// 市
    /// </summary>
    public string CSDD2MC { get; set; }
    /// <summary>
    /// 区
    /// </summary>
    public string CSDD3MC { get; set; }
    /// <summary>
    /// 状态（1为删除，0为正常）
    /// </summary>
    public object ZT { get; set; }
}

/// <summary>
/// Category entry in the category list. TB is passed to GetPIC for the icon, MC is the label, and
/// ID becomes ziXunTypeId.
/// </summary>
public class TieZiLeiXing
{
    /// <summary>
    /// 主键
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 图片
    /// </summary>
    public string TB { get; set; }
    /// <summary>
    /// 名称
    /// </summary>
    public string MC { get; set; }
}

/// <summary>
/// Reward level entry in the reward list. ID becomes priceId, JBS is the amount label, LB selects
/// the marker, and SFYS decides whether privacy is allowed.
/// </summary>
public class JinBiJiBie
{
    /// <summary>
    /// 主键
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 金币数
    /// </summary>
    public int JBS { get; set; }
    /// <summary>
    /// 类别（0普通，1归宾）
    /// </summary>
    public int LB { get; set; }
    /// <summary>
    /// 是否允许隐私（0为不允许，1為允許）
    /// </summary>
    public int SFYS { get; set; }
    /// <summary>
    /// 说明
    /// </summary>
    public string SHM { get; set; }
    /// <summary>
    /// 置顶天数
    /// </summary>
    public int ZDTS { get; set; }
    /// <summary>
    /// 状态（1为启用）
    /// </summary>
    public int ZT { get; set; }
}
