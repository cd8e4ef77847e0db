/*
 * Builds a question picker for a divination screen. Four method toggles set UserData.WsqgType, a
 * list of 24 topics sets UserData.ZhanBuType, and a Custom button swaps the topic description for
 * a free-text field. Tapping the spinning disc checks the free text when it is shown, then opens
 * the page for the chosen method. Only one topic row is highlighted at a time, tracked by
 * position. The settings dialog links to the record, tips, study and feedback pages.
 */
using BDFramework.ResourceMgr;
using BDFramework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Window_ qiu shi wen gua.
/// </summary>
[UI(51, "Windows/QiuShiWenGua")]
public class Window_QiuShiWenGua: AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("TitleBar/setting")]
    public UIMessageButton btn_setting;

    [TransformPath("Type")]
    public Transform type;

    [TransformPath("TagIcon")]
    public Image img_TagIcon;
    
    [TransformPath("ScrollView/Viewport/Content")]
    public Transform content;
    
    [TransformPath("ScrollView/Viewport/item")]
    public Transform item;

    [TransformPath("Explan")]
    public Text text_Explan;

    [TransformPath("InputField")]
    public InputField inputField;

    [TransformPath("Custom")]
    public UIMessageButton Custom;
    
    [TransformPath("BaGuaPan/pan1")]
    public Transform img_pan1;

    [TransformPath("BaGuaPan/pan2")]
    public Transform img_pan2;
    
    [TransformPath("BaGuaPan")]
    public UIMessageButton btn_pan;

    [TransformPath("SettingDialog")]
    public UIMessageButton SettingDialog;

    [TransformPath("SettingDialog/function")]
    public RawImage set_function;

    [TransformPath("SettingDialog/function/jilu")]
    public UIMessageButton set_jilu;
    
    [TransformPath("SettingDialog/function/yaodian")]
    public UIMessageButton set_yaodian;
    
    [TransformPath("SettingDialog/function/xuetang")]
    public UIMessageButton set_xuetang;
    
    [TransformPath("SettingDialog/function/fankui")]
    public UIMessageButton set_fankui;

    [TransformPath("YaoDianDialog")]
    public Transform YaoDianDialog;
    
    /// <summary>
    /// Icon names indexed by WsqgType, so that value must stay between 0 and 3.
    /// </summary>
    public string[] typeIcon =
    {
        "qswg_ly","qswg_mhys","qswg_dlr","qswg_qmdj"
    };
    
    /// <summary>
    /// Topic titles, one list row each. tvsr holds the matching description at the same index, and
    /// both arrays have 24 entries.
    /// </summary>
    public string[] titleTv =
    {
        "决策","事业","合作","气运","求财","婚姻","经商","恋爱","开业","资金","考学","求职","官名","交易","家宅","置业","子女","胎孕","健康","拜访","出行","官司","失物","寻人"
    };
    
    public string[] tvsr =
    {
        "人生，事业上的选择与决策","事业工作的发展状况","商业合作的状态",
        "最近一段时间的运气","求财途径，盈利，财运状况","婚姻感情状态及相处",
        "商业状况","桃花运，以及男女恋爱","开业","事业生意融资周转","考试，升学",
        "求职","谋取官位，名利声望","买卖和交易","家运与家宅","购房购车产业投资",
        "子女状况","胎孕状况","健康状况与疾病","拜访","旅游游玩出现安全","官司诉讼",
        "寻找失去的东西","寻人"
    };

    /// <summary>
    /// Index of the row last passed to isClickedItem or unClickedItem. The click handlers use it to
    /// find the row to unhighlight.
    /// </summary>
    public int position;

    public Window_QiuShiWenGua(string path) : base(path)
    { 
        
        
    }
    
    
    public override void Init()
    {
        base.Init();
        // The skin colour comes from the saved hex string, with a default when none is stored. It
        // tints the status bar, title bar and settings panel.
        var skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor","e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        set_function.color = skinColor;
        
        btn_back.AddClickEvent(()=>{ CommonUtil.BackPage();});
        btn_setting.AddClickEvent(ClickSetting, null);
        btn_pan.AddClickEvent(ClickBaGuaPan, null);
        // Restores the saved method by switching on the toggle at that child index and loading its
        // icon. This needs at least WsqgType+1 toggles.
        type.GetChild(UserData.instance.WsqgType).GetComponent<Toggle>().isOn = true;
        img_TagIcon.sprite = BResources.LoadSprite("PicQswg", typeIcon[UserData.instance.WsqgType]);
        
        for (int i = 0; i < type.childCount; i++)
        {
            // Every toggle shares this listener, which fires on both on and off changes. It scans
            // all toggles and stores the index of one that is on; if several are on, the last one
            // wins.
            type.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
            {
                for (int j = 0; j < type.childCount; j++)
                {
                    if (type.GetChild(j).GetComponent<Toggle>().isOn)
                    {
                        UserData.instance.WsqgType = j;
                        img_TagIcon.sprite = BResources.LoadSprite("PicQswg", typeIcon[UserData.instance.WsqgType]);
                    }
                }
            });
        }

        for (int i = 0; i < titleTv.Length; i++)
        {
            var theItem = Object.Instantiate(item).transform;
            theItem.gameObject.SetActive(true);
            theItem.transform.SetParent(content,false);
            theItem.GetChild(1).GetComponent<Text>().text = titleTv[i];

            // Row 4 starts highlighted, which sets position to 4 and ZhanBuType to its title
            // before any tap.
            if (i == 4)
            {
                isClickedItem(theItem, i);
            }
            
            theItem.GetComponent<UIMessageButton>().AddClickEvent((obj) =>
            {
                // Order matters: unClickedItem also writes position and the description, so the
                // tapped row must be highlighted after it. Rows are found by child index, so
                // content must hold only these rows, in creation order.
                unClickedItem(content.GetChild(position), position);
                var index = (int) obj;
                isClickedItem(theItem, index);
                unClickedCustom();
            }, i);
        }



        // Both discs spin forever at a constant speed in opposite directions: pan1 takes 6 seconds
        // per turn and pan2 takes 12.
        img_pan1.DOLocalRotate(new Vector3(0, 0, -360),6, RotateMode.FastBeyond360).SetLoops(-1,LoopType.Restart).SetEase(Ease.Linear);
        img_pan2.DOLocalRotate(new Vector3(0, 0, 360), 12, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);

        // Choosing Custom leaves position unchanged and only removes the row highlight. ZhanBuType
        // keeps the last topic until the disc reads the typed text.
        Custom.AddClickEvent(() =>
        {
            isClickedCustom();
            unClickedItem(content.GetChild(position), position);
        });
    }
    
    private void ClickSetting(object _Message)
    {
        SettingDialog.gameObject.SetActive(true);
        // Each opening clears and re-adds the handlers on the dialog and its four buttons, so they
        // never fire twice.
        SettingDialog.RemoveClickEvents();
        SettingDialog.AddClickEvent(()=>
        {
            SettingDialog.gameObject.SetActive(false);
        });

        //占卜记录
        set_jilu.RemoveClickEvents();
        set_jilu.AddClickEvent(()=>
        {
            CommonUtil.NextPage("ZhanBuJiLu");
        });
        
        //摇签要点
        set_yaodian.RemoveClickEvents();
        set_yaodian.AddClickEvent(()=>
        {
            // The tips dialog closes through its bg child, and the settings dialog is hidden
            // behind it.
            YaoDianDialog.gameObject.SetActive(true);
            var mask = YaoDianDialog.Find("bg").GetComponent<UIMessageButton>();
            mask.RemoveClickEvents();
            mask.AddClickEvent(() =>
            {
                YaoDianDialog.gameObject.SetActive(false);
            });
            SettingDialog.gameObject.SetActive(false);
        });
        
        //找学堂
        set_xuetang.RemoveClickEvents();
        set_xuetang.AddClickEvent(()=>
        { 
            // The web page reads its title and address from UserData, so both are set before
            // navigating.
            UserData.instance.WebViewTitle = "周易知识";
            UserData.instance.WebViewUrl = "https://files.solreto.example/Template/AppWeb/Help/xuetang_liuyao/liuyao.html";
            CommonUtil.NextPage("WebviewPage");
        });
        
        //问题反馈
        set_fankui.RemoveClickEvents();
        set_fankui.AddClickEvent(()=>
        {
            CommonUtil.NextPage("FeedBackPage");
        });
    }

    private void ClickBaGuaPan(object _Message)
    {
        // The input field is active only in custom mode. Empty text stops the draw with a toast,
        // and any other text replaces ZhanBuType.
        if (inputField.IsActive())
        {
            if (string.IsNullOrEmpty(inputField.text))
            {
                CommonUtil.Toast("测算内容不能为空");
                return;
            }
            UserData.instance.ZhanBuType = inputField.text;
        }

        // Methods 0 and 1 open their pages, 2 and 3 only show a toast, and any other value does
        // nothing.
        switch (UserData.instance.WsqgType)
        {
            case 0:   
                CommonUtil.NextPage("LiuYaoPage");
                break;
            case 1:   
                CommonUtil.NextPage("MeiHuaYiShu");
                break;
            case 2:   
                CommonUtil.Toast("近期开放");
                break;
            case 3:   
                CommonUtil.Toast("近期开放");
                break;
        }
    }


    /// <summary>
    /// Marks a row as selected: highlight sprite, child 0 shown and child 1 recoloured. It also
    /// shows the description for the index, sets ZhanBuType to that topic and moves position to it.
    /// </summary>
    public void isClickedItem(Transform theItem, int index)
    {
        theItem.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "wg_pz");
        theItem.GetChild(0).gameObject.SetActive(true);
        theItem.GetChild(1).GetComponent<Text>().color = CommonUtil.HexToColor("FFFFFF");
        text_Explan.text = tvsr[index];
        UserData.instance.ZhanBuType = titleTv[index];
        position = index;
    }
    /// <summary>
    /// Reverses the row styling but still sets the description and position to the given index,
    /// which is why callers highlight another row afterwards.
    /// </summary>
    public void unClickedItem(Transform theItem, int index)
    {
        theItem.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "wg_pz2");
        theItem.GetChild(0).gameObject.SetActive(false);
        theItem.GetChild(1).GetComponent<Text>().color = CommonUtil.HexToColor("323232");
        text_Explan.text = tvsr[index];
        position = index;
    }
    
    /// <summary>
    /// Styles Custom as selected and shows the input field in place of the description.
    /// </summary>
    public void isClickedCustom()
    {
        Custom.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "wg_pz");
        Custom.transform.GetChild(0).gameObject.SetActive(true);
        Custom.transform.GetChild(1).GetComponent<Text>().color = CommonUtil.HexToColor("FFFFFF");
        text_Explan.gameObject.SetActive(false);
        inputField.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Restores Custom and shows the description again. Hiding the input field also turns off the
    /// disc's text check.
    /// </summary>
    public void unClickedCustom()
    {
        Custom.GetComponent<Image>().sprite = BResources.LoadSprite("PicQswg", "wg_pz2");
        Custom.transform.GetChild(0).gameObject.SetActive(false);
        Custom.transform.GetChild(1).GetComponent<Text>().color = CommonUtil.HexToColor("323232");
        text_Explan.gameObject.SetActive(true);
        inputField.gameObject.SetActive(false);
    }

    /// <summary>
    /// These overrides only call AWindow.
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
