/*
 * Shows one feng shui position for the saved category and lets the user pick a room. The screen
 * class loads and shows the window. Init colours the bars from the saved skin and resolves
 * UserData.FengShuiType through FangWeiDuiYing into a '#'-separated record, and InitInfo fills the
 * labels from its five fields. Tapping the title opens a dialog of eight categories, and each one
 * re-resolves the record and redraws the panel. Tapping a room stores its name in
 * UserData.BuJuType and moves to the BuJuDetail page.
 */
using BDFramework.UI;
using
UnityEngine;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using UnityEngine.UI;
using DG.Tweening;
using System;

[ScreenView("FengShuiBuJu", false)]
public class ScreenView_FengShuiBuJu : IScreenView
{
	public string Name { get; private set; }
	public bool IsLoad { get; private set; }

	public void BeginExit()
	{
		IsLoad = false;
		UIManager.instance.UnLoadWindows((int)WinEnum.FengShuiBuJu);
	}

	/// <summary>
	/// The window is loaded even when IsLoadPage is false, but it is shown on the bottom layer only
	/// when IsLoadPage is true.
	/// </summary>
	public void BeginInit(bool IsLoadPage = true)
	{
		IsLoad = IsLoadPage;
		UIManager.instance.LoadWindows((int)WinEnum.FengShuiBuJu, true);
		if (IsLoadPage)
		{
			UIManager.instance.ShowWindow((int)WinEnum.FengShuiBuJu, true, UILayer.Bottom);
		}
	}

	public void ScreenViewCodeBinding()
	{
	}
}

                [UI((int)WinEnum.FengShuiBuJu, "Windows/FengShuiBuJu")]
public class Window_FengShuiBuJu : AWindow
{
	#region 自动生成不允许修改

	                [TransformPath("StatusBar")]
	public RawImage StatusBar;
	                [TransformPath("TitleBar")]
	public RawImage TitleBar;
	                [TransformPath("TitleBar/back")]
	public UIMessageButton btn_back;
	                [TransformPath("TitleBar/title")]
	public Text text_title;
	                [TransformPath("Info/icon")]
	public RawImage img_icon;
	                [TransformPath("Info/fangwei")]
	public Text text_fangwei;
	                [TransformPath("Info/detail")]
	public Text text_detail;
	                [TransformPath("Info/picJ")]
	public RawImage img_j;
	                [TransformPath("Info/picX")]
	public RawImage img_x;
	                [TransformPath("Info/jixiong")]
	public Text text_jixiong;
	                [TransformPath("BuJu")]
	public Transform BuJu;
	                [TransformPath("SettingDialog")]
	public UIMessageButton SettingDialog;
	                [TransformPath("SettingDialog/function")]
	public RawImage Set_function;
	                [TransformPath("SettingDialog/function/taohua")]
	public UIMessageButton Set_taohua;
	                [TransformPath("SettingDialog/function/huohai")]
	public UIMessageButton Set_huohai;
	                [TransformPath("SettingDialog/function/wenchang")]
	public UIMessageButton Set_wenchang;
	                [TransformPath("SettingDialog/function/jiankang")]
	public UIMessageButton Set_jiankang;
	                [TransformPath("SettingDialog/function/caiwei")]
	public UIMessageButton Set_caiwei;
	                [TransformPath("SettingDialog/function/hunbian")]
	public UIMessageButton Set_hunbian;
	                [TransformPath("SettingDialog/function/xiaoren")]
	public UIMessageButton Set_xiaoren;
	                [TransformPath("SettingDialog/function/pocai")]
	public UIMessageButton Set_pocai;
	#endregion

	/// <summary>
	/// Room names are indexed by the position of each child under BuJu, so the child order in the
	/// prefab must match this order: child 0 is 大门 and child 7 is 卧室.
	/// </summary>
	string[] BuJuArray = new string[] { "大门", "阳台", "书房", "客厅", "厨房", "餐厅", "卫生间", "卧室" };
	/// <summary>
	/// Holds the current record split on '#' into name, meaning, 吉 or 凶, score text and icon key;
	/// every category change reassigns it before InitInfo reads it.
	/// </summary>
	string[] info;
	public Window_FengShuiBuJu(string path) : base(path)
	{
	}

	public override void Init()
	{
		base.Init();
		#region 代码绑定

		// The skin colour comes from the SkinColor preference and falls back to e81123 when that
		// preference is unset.
		Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		StatusBar.color = color;
		TitleBar.color = color;
		Set_function.color = color;

		btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });
		#endregion
		// FangWeiDuiYing also writes its argument back to UserData.FengShuiType, so this call
		// re-stores the saved type before the fields are drawn.
		info =FangWeiDuiYing(UserData.instance.FengShuiType).Split('#');
		InitInfo();
		text_title.GetComponent<UIMessageButton>().AddClickEvent(ClickTitle);
		for (int i = 0; i < BuJu.childCount; i++)
		{
			// The index is passed as the click argument rather than captured, so each button gets
			// its own i back as obj and looks up its own room name.
			BuJu.GetChild(i).GetComponent<UIMessageButton>().AddClickEvent((obj) =>
			{
				UserData.instance.BuJuType = BuJuArray[(int)obj];
				CommonUtil.NextPage("BuJuDetail");
			}, i);
		}
	}
	void InitInfo()
	{
		// The title drops the last character of the name, so 生气位 becomes 生气; 伏位 is the one
		// exception and is shown whole.
		text_title.text = info[0] == "伏位" ? info[0] : info[0].Substring(0, info[0].Length - 1);
		text_fangwei.text = info[0];
		text_detail.text = info[1];
		// Exactly one of the two marks is visible: the 吉 picture when the third field is 吉, and
		// the 凶 picture for anything else.
		if (info[2] == "吉")
		{
			img_j.gameObject.SetActive(true);
			img_x.gameObject.SetActive(false);
		}
		else
		{
			img_x.gameObject.SetActive(true);
			img_j.gameObject.SetActive(false);
		}
		text_jixiong.text = info[3]+"（大门）";
        // The fifth field, such as sq, names the icon texture that is loaded from PicFengShui.
        img_icon.texture = BResources.Load<Texture2D>("PicFengShui", info[4]);
	}

	void ClickTitle(System.Object _Message = null)
	{
		SettingDialog.gameObject.SetActive(true);
		// Earlier handlers are removed before new ones are added, so opening the dialog repeatedly
		// leaves one handler per button instead of stacking them. Tapping the dialog background
		// hides it.
		SettingDialog.RemoveClickEvents();
		SettingDialog.AddClickEvent(() => { SettingDialog.gameObject.SetActive(false); });
		Set_taohua.RemoveClickEvents();
		Set_huohai.RemoveClickEvents();
		Set_wenchang.RemoveClickEvents();
		Set_jiankang.RemoveClickEvents();
		Set_caiwei.RemoveClickEvents();
		Set_hunbian.RemoveClickEvents();
		Set_xiaoren.RemoveClickEvents();
		Set_pocai.RemoveClickEvents();
		// Each option resolves its category, redraws the info panel and closes the dialog; the
		// chosen category also becomes the stored FengShuiType.
		Set_taohua.AddClickEvent(() =>
		{
			info = FangWeiDuiYing("桃花").Split('#');
			InitInfo();
			SettingDialog.gameObject.SetActive(false);
		});
        Set_huohai.AddClickEvent(() =>
        {
            info = FangWeiDuiYing("祸害").Split('#');
            InitInfo();
            SettingDialog.gameObject.SetActive(false);
        });
        Set_wenchang.AddClickEvent(() =>
        {
            info = FangWeiDuiYing("文昌").Split('#');
            InitInfo();
            SettingDialog.gameObject.SetActive(false);
        });
        Set_jiankang.AddClickEvent(() =>
        {
            info = FangWeiDuiYing("健康").Split('#');
            InitInfo();
            SettingDialog.gameObject.SetActive(false);
        });
        Set_caiwei.AddClickEvent(() =>
        {
            info = FangWeiDuiYing("财位").Split('#');
            InitInfo();
            SettingDialog.gameObject.SetActive(false);
        });
        Set_hunbian.AddClickEvent(() =>
        {
            info = FangWeiDuiYing("婚变").Split('#');
            InitInfo();
            SettingDialog.gameObject.SetActive(false);
        });
        Set_xiaoren.AddClickEvent(() =>
        {
            info = FangWeiDuiYing("小人").Split('#');
            InitInfo();
            SettingDialog.gameObject.SetActive(false);
        });
        Set_pocai.AddClickEvent(() =>
        {
            info = FangWeiDuiYing("破财").Split('#');
            InitInfo();
            SettingDialog.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Maps a category to "name#meaning#吉/凶#score#icon"; any other input returns an empty string. The category becomes the type the room buttons show.
    /// </summary>
    public string FangWeiDuiYing(string str)
    {
        UserData.instance.FengShuiType = str;
        string result = string.Empty;
        // For example, 健康 yields 天医位#体健、贵人、稳财#吉# : 50%#ty, so the title reads 天医, the 吉 mark is
        // shown and the icon is ty.
        switch (str)
        {
            case "文昌":
                result = "生气位#事业、学业、财运#吉# : 100%#sq";
                break;
            case "破财":
                result = "绝命位#灭寿、损丁、破财#凶# : -100%#jm";
                break;
            case "桃花":
                result = "延年位#旺财、姻缘、长寿#吉# : 75%#yn";
                break;
            case "财位":
                result = "伏位#体命财位#吉# : 25%#fw";
                break;
            case "健康":
                result = "天医位#体健、贵人、稳财#吉# : 50%#ty";
                break;
            case "小人":
                result = "五鬼位#小人、破财#凶# : -75%#wg";
                break;
            case "婚变":
                result = "六煞位#吵架、婚姻问题#凶# : -50%#ls";
                break;
            case "祸害":
                result = "祸害位#情绪恶化、财运难安#凶# : -25%#hh";
                break;
        }
        return result;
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
