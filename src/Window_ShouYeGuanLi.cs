/*
 * Builds a settings page of three collapsible sections of on/off switches, with 23 switches in
 * all. Each switch is stored as a PlayerPrefs integer. Init colours the bars from the saved skin
 * colour, loads the two switch textures guan and kai, and paints every kaiguan image from its
 * saved preference. It then routes every section header and switch button to ClickListener with a
 * string tag. ClickListener flips the matching preference and image, or hides or shows a section
 * and rebuilds the scroll content layout. The collapse state lives only in three bool fields,
 * while switch state lives in PlayerPrefs and survives a new instance.
 */
using BDFramework.UI;
using BDFramework.ResourceMgr;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The class derives from AWindow and is constructed with a path, which it forwards unchanged to
/// the base constructor; the attribute arguments are used as they stand.
/// </summary>
[UI(5, "Windows/ShouYeGuanLi")]
public class Window_ShouYeGuanLi : AWindow
{
	/// <summary>
	/// Each TransformPath names the child object that supplies the field, so renaming or moving an
	/// object in the hierarchy means updating the matching string here.
	/// </summary>
	[TransformPath("StatusBar")]
	public RawImage StatusBar;
	[TransformPath("TitleBar")]
	public RawImage TitleBar;
	[TransformPath("TitleBar/back")]
	public UIMessageButton btn_back;
	/// <summary>
	/// This layout group is the parent of all three sections; ClickListener forces it to rebuild
	/// after a section is hidden or shown, so its height follows the visible children.
	/// </summary>
	[TransformPath("ScrollView/Viewport/Content")]
	public VerticalLayoutGroup content;
	/// <summary>
	/// Each section has one header button under group/zhedie and one container under type; the
	/// header hides or shows the container.
	/// </summary>
	[TransformPath("ScrollView/Viewport/Content/changyong/group/zhedie")]
	public UIMessageButton changyong_zhedie;
	/// <summary>
	/// Deactivating this container is what collapses the changyong section; its children are the
	/// five switch buttons below.
	/// </summary>
	[TransformPath("ScrollView/Viewport/Content/changyong/type")]
	public VerticalLayoutGroup changyong_type;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/xingzuo")]
	public UIMessageButton xingzuo;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/shengxiao")]
	public UIMessageButton shengxiao;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/qifutai")]
	public UIMessageButton qifutai;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/lingqian")]
	public UIMessageButton lingqian;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/huangli")]
	public UIMessageButton huangli;
	[TransformPath("ScrollView/Viewport/Content/paipan/group/zhedie")]
	public UIMessageButton paipan_zhedie;
	[TransformPath("ScrollView/Viewport/Content/paipan/type")]
	public VerticalLayoutGroup paipan_type;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/bazipaipan")]
	public UIMessageButton bazipaipan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/liuyaopaipan")]
	public UIMessageButton liuyaopaipan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/meihuayishu")]
	public UIMessageButton meihuayishu;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/liurenpaipan")]
	public UIMessageButton liurenpaipan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/qimendunjia")]
	public UIMessageButton qimendunjia;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/ziweidoushu")]
	public UIMessageButton ziweidoushu;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/bazizuhe")]
	public UIMessageButton bazizuhe;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/yipanduopai")]
	public UIMessageButton yipanduopai;
	[TransformPath("ScrollView/Viewport/Content/minsu/group/zhedie")]
	public UIMessageButton minsu_zhedie;
	[TransformPath("ScrollView/Viewport/Content/minsu/type")]
	public VerticalLayoutGroup minsu_type;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/caixiluopan")]
	public UIMessageButton caixiluopan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/chenggucesuan")]
	public UIMessageButton chenggucesuan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/shengnannv")]
	public UIMessageButton shengnannv;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/bazihehun")]
	public UIMessageButton bazihehun;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/haomacesuan")]
	public UIMessageButton haomacesuan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/xiangshufenxi")]
	public UIMessageButton xiangshufenxi;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/rigui")]
	public UIMessageButton rigui;
	/// <summary>
	/// The child object is named 28xingxiu, but a C# identifier cannot start with a digit, so the
	/// field is xingxiu; the preference key is XingXiu and the click tag is xingxiu.
	/// </summary>
	[TransformPath("ScrollView/Viewport/Content/minsu/type/28xingxiu")]
	public UIMessageButton xingxiu;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/bazhaifengshui")]
	public UIMessageButton bazhaifengshui;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/xuankongfengshui")]
	public UIMessageButton xuankongfengshui;


	/// <summary>
	/// Each switch button has a kaiguan child image that shows guan when its preference is 0 and
	/// kai otherwise.
	/// </summary>
	[TransformPath("ScrollView/Viewport/Content/changyong/type/xingzuo/kaiguan")]
	public RawImage xingzuo_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/shengxiao/kaiguan")]
	public RawImage shengxiao_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/qifutai/kaiguan")]
	public RawImage qifutai_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/lingqian/kaiguan")]
	public RawImage lingqian_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/changyong/type/huangli/kaiguan")]
	public RawImage huangli_kaiguan;

	[TransformPath("ScrollView/Viewport/Content/paipan/type/bazipaipan/kaiguan")]
	public RawImage bazipaipan_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/liuyaopaipan/kaiguan")]
	public RawImage liuyaopaipan_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/meihuayishu/kaiguan")]
	public RawImage meihuayishu_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/liurenpaipan/kaiguan")]
	public RawImage liurenpaipan_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/qimendunjia/kaiguan")]
	public RawImage qimendunjia_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/ziweidoushu/kaiguan")]
	public RawImage ziweidoushu_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/bazizuhe/kaiguan")]
	public RawImage bazizuhe_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/paipan/type/yipanduopai/kaiguan")]
	public RawImage yipanduopai_kaiguan;

	[TransformPath("ScrollView/Viewport/Content/minsu/type/caixiluopan/kaiguan")]
	public RawImage caixiluopan_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/chenggucesuan/kaiguan")]
	public RawImage chenggucesuan_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/shengnannv/kaiguan")]
	public RawImage shengnannv_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/bazihehun/kaiguan")]
	public RawImage bazihehun_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/haomacesuan/kaiguan")]
	public RawImage haomacesuan_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/xiangshufenxi/kaiguan")]
	public RawImage xiangshufenxi_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/rigui/kaiguan")]
	public RawImage rigui_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/28xingxiu/kaiguan")]
	public RawImage xingxiu_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/bazhaifengshui/kaiguan")]
	public RawImage bazhaifengshui_kaiguan;
	[TransformPath("ScrollView/Viewport/Content/minsu/type/xuankongfengshui/kaiguan")]
	public RawImage xuankongfengshui_kaiguan;	
	[TransformPath("ScrollView/Viewport/Content/banquan/Text")]
	public Text txt_banquan;


	/// <summary>
	/// Loaded once in Init and reused by every switch in the off state, that is, when its
	/// preference reads 0.
	/// </summary>
	private Texture guan;
	/// <summary>
	/// Loaded once in Init and reused by every switch whose preference is anything other than 0,
	/// including an unset key.
	/// </summary>
	private Texture kai;

	/// <summary>
	/// True means the section's type container is active; every new window instance starts with all
	/// three sections marked as expanded, because these flags are never saved.
	/// </summary>
	private bool changyong_flag = true;
    private bool paipan_flag = true;
    private bool minsu_flag = true;

	public Window_ShouYeGuanLi(String path):base(path){}

	public override void Init()
	{
		// The base Init runs first so the window is set up before the code below reads any of the
		// bound fields.
		base.Init ();

		// An unset SkinColor preference falls back to the literal default string, and both bars
		// get the same colour from the same key.
		StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

		// The back button takes no tag and calls CommonUtil.BackPage directly instead of going
		// through ClickListener.
		btn_back.AddClickEvent (() =>
		{
			CommonUtil.BackPage();
		});

		// DateTime.Now.Year is read each time Init runs, so the text shows the year of the device
		// clock at that moment.
		txt_banquan.text = DateTime.Now.Year + " 版权所有 八字万年历";

		// Both textures must be loaded before the preference checks below and before any click,
		// since every branch that paints a switch assigns one of these fields.
		guan = BResources.Load<Texture2D>("PicCommon", "zhedie_guan");
		kai = BResources.Load<Texture2D>("PicCommon", "zhedie_kai");

		// The rule for every switch is 0 means guan and any other value means kai, with 1 as the
		// default; a fresh install has no keys, so all 23 switches start as kai. The key strings
		// here must match the ones ClickListener writes, letter for letter.
		if (PlayerPrefs.GetInt("XingZuo", 1) == 0)
		{
			xingzuo_kaiguan.texture = guan;
		}
		else
		{
			xingzuo_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("ShengXiao", 1) == 0)
		{
			shengxiao_kaiguan.texture = guan;
		}
		else
		{
			shengxiao_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("QiFuTai", 1) == 0)
		{
			qifutai_kaiguan.texture = guan;
		}
		else
		{
			qifutai_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("LingQian", 1) == 0)
		{
			lingqian_kaiguan.texture = guan;
		}
		else
		{
			lingqian_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("HuangLi", 1) == 0)
		{
			huangli_kaiguan.texture = guan;
		}
		else
		{
			huangli_kaiguan.texture = kai;
		}
		// The paipan section's eight switches follow the same 0-or-not rule, each with its own
		// preference key.
		if (PlayerPrefs.GetInt("BaZiPaiPan", 1) == 0)
		{
			bazipaipan_kaiguan.texture = guan;
		}
		else
		{
			bazipaipan_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("LiuYaoPaiPan", 1) == 0)
		{
			liuyaopaipan_kaiguan.texture = guan;
		}
		else
		{
			liuyaopaipan_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("MeiHuaYiShu", 1) == 0)
		{
			meihuayishu_kaiguan.texture = guan;
		}
		else
		{
			meihuayishu_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("LiuRenPaiPan", 1) == 0)
		{
			liurenpaipan_kaiguan.texture = guan;
		}
		else
		{
			liurenpaipan_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("QiMenDunJia", 1) == 0)
		{
			qimendunjia_kaiguan.texture = guan;
		}
		else
		{
			qimendunjia_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("ZiWeiDouShu", 1) == 0)
		{
			ziweidoushu_kaiguan.texture = guan;
		}
		else
		{
			ziweidoushu_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("BaZiZuHe", 1) == 0)
		{
			bazizuhe_kaiguan.texture = guan;
		}
		else
		{
			bazizuhe_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("YiPanDuoPai", 1) == 0)
		{
			yipanduopai_kaiguan.texture = guan;
		}
		else
		{
			yipanduopai_kaiguan.texture = kai;
		}	
		// The minsu section's ten switches follow the same rule; they end with XingXiu, which
		// belongs to the 28xingxiu object.
		if (PlayerPrefs.GetInt("CaiXiLuoPan", 1) == 0)
		{
			caixiluopan_kaiguan.texture = guan;
		}
		else
		{
			caixiluopan_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("ChengGuCeSuan", 1) == 0)
		{
			chenggucesuan_kaiguan.texture = guan;
		}
		else
		{
			chenggucesuan_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("ShengNanNv", 1) == 0)
		{
			shengnannv_kaiguan.texture = guan;
		}
		else
		{
			shengnannv_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("BaZiHeHun", 1) == 0)
		{
			bazihehun_kaiguan.texture = guan;
		}
		else
		{
			bazihehun_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("HaoMaCeSuan", 1) == 0)
		{
			haomacesuan_kaiguan.texture = guan;
		}
		else
		{
			haomacesuan_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("XiangShuFenXi", 1) == 0)
		{
			xiangshufenxi_kaiguan.texture = guan;
		}
		else
		{
			xiangshufenxi_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("RiGui", 1) == 0)
		{
			rigui_kaiguan.texture = guan;
		}
		else
		{
			rigui_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("XingXiu", 1) == 0)
		{
			xingxiu_kaiguan.texture = guan;
		}
		else
		{
			xingxiu_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("BaZhaiFengShui", 1) == 0)
		{
			bazhaifengshui_kaiguan.texture = guan;
		}
		else
		{
			bazhaifengshui_kaiguan.texture = kai;
		}
		if (PlayerPrefs.GetInt("XuanKongFengShui", 1) == 0)
		{
			xuankongfengshui_kaiguan.texture = guan;
		}
		else
		{
			xuankongfengshui_kaiguan.texture = kai;
		}

		// The second argument is the message ClickListener switches on; it must equal one of its
		// case labels exactly, or the click matches no case and does nothing.
		changyong_zhedie.AddClickEvent (ClickListener, "changyong_zhedie");
		xingzuo.AddClickEvent (ClickListener, "xingzuo");
		shengxiao.AddClickEvent (ClickListener, "shengxiao");
		qifutai.AddClickEvent (ClickListener, "qifutai");
		lingqian.AddClickEvent (ClickListener, "lingqian");
		huangli.AddClickEvent (ClickListener, "huangli");




		// The paipan header and its eight switches are registered the same way, each with its own
		// tag.
		paipan_zhedie.AddClickEvent (ClickListener, "paipan_zhedie");
		bazipaipan.AddClickEvent (ClickListener, "bazipaipan");
		liuyaopaipan.AddClickEvent (ClickListener, "liuyaopaipan");
		meihuayishu.AddClickEvent (ClickListener, "meihuayishu");
		liurenpaipan.AddClickEvent (ClickListener, "liurenpaipan");
		qimendunjia.AddClickEvent (ClickListener, "qimendunjia");
		ziweidoushu.AddClickEvent (ClickListener, "ziweidoushu");
		bazizuhe.AddClickEvent (ClickListener, "bazizuhe");
		yipanduopai.AddClickEvent (ClickListener, "yipanduopai");

		// The minsu header and its ten switches complete the 26 registrations: three headers and
		// 23 switches.
		minsu_zhedie.AddClickEvent (ClickListener, "minsu_zhedie");
		caixiluopan.AddClickEvent (ClickListener, "caixiluopan");
		chenggucesuan.AddClickEvent (ClickListener, "chenggucesuan");
		shengnannv.AddClickEvent (ClickListener, "shengnannv");
		bazihehun.AddClickEvent (ClickListener, "bazihehun");
		haomacesuan.AddClickEvent (ClickListener, "haomacesuan");
		xiangshufenxi.AddClickEvent (ClickListener, "xiangshufenxi");
		rigui.AddClickEvent (ClickListener, "rigui");
		xingxiu.AddClickEvent (ClickListener, "xingxiu");
		bazhaifengshui.AddClickEvent (ClickListener, "bazhaifengshui");
		xuankongfengshui.AddClickEvent (ClickListener, "xuankongfengshui");
	}

	/// <summary>
	/// 按钮监听事件
	/// </summary>
	/// <param name="_Message">Message.</param>
	private void ClickListener(object _Message)
	{
		// Dispatches on the tag's text. Header tags toggle a section; all other tags toggle one
		// stored preference and its image. No case handles an unknown tag.
		switch (_Message.ToString())
		{
			case "changyong_zhedie":
				// The header button must have a direct child named RawImage; if Find returns null,
				// GetComponent throws and the section does not toggle.
				RawImage changyong_kaiguan = changyong_zhedie.transform.Find("RawImage").GetComponent<RawImage>();

				// Collapsing hides the container and shows zhedie_up, while expanding shows
				// zhedie_down; these textures are loaded again through BResources on every click
				// rather than cached like guan and kai.
				if (changyong_flag)
				{
					changyong_type.gameObject.SetActive(false);
					changyong_kaiguan.texture = BResources.Load<Texture2D>("PicCommon", "zhedie_up");
					changyong_flag = false;
				}
				else
				{
					changyong_type.gameObject.SetActive(true);
					changyong_kaiguan.texture = BResources.Load<Texture2D>("PicCommon", "zhedie_down");
					changyong_flag = true;
				}
				// The rebuild runs right away, so the content's size reflects the newly hidden or
				// shown container in the same frame, rather than waiting for the layout system's
				// next pass.
				LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
			break;
			case "xingzuo":
				// A read of 0 becomes 1 and kai; any other value, including an unset key read as
				// 1, becomes 0 and guan. For example, the first click on a fresh install writes
				// XingZuo as 0 and shows guan, and a second click writes 1 and shows kai.
				if (PlayerPrefs.GetInt("XingZuo", 1) == 0)
				{
					PlayerPrefs.SetInt("XingZuo", 1);
					xingzuo_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("XingZuo", 0);
					xingzuo_kaiguan.texture = guan;
				}
			break;
			case "shengxiao":
				if (PlayerPrefs.GetInt("ShengXiao", 1) == 0)
				{
					PlayerPrefs.SetInt("ShengXiao", 1);
					shengxiao_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("ShengXiao", 0);
					shengxiao_kaiguan.texture = guan;
				}
			break;
			case "qifutai":
				if (PlayerPrefs.GetInt("QiFuTai", 1) == 0)
				{
					PlayerPrefs.SetInt("QiFuTai", 1);
					qifutai_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("QiFuTai", 0);
					qifutai_kaiguan.texture = guan;
				}
			break;
			case "lingqian":
				if (PlayerPrefs.GetInt("LingQian", 1) == 0)
				{
					PlayerPrefs.SetInt("LingQian", 1);
					lingqian_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("LingQian", 0);
					lingqian_kaiguan.texture = guan;
				}
			break;
			case "huangli":
				if (PlayerPrefs.GetInt("HuangLi", 1) == 0)
				{
					PlayerPrefs.SetInt("HuangLi", 1);
					huangli_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("HuangLi", 0);
					huangli_kaiguan.texture = guan;
				}
			break;

			// Works the same way as the changyong header, but uses paipan_flag and paipan_type, so
			// each section collapses on its own.
			case "paipan_zhedie":
				RawImage paipan_kaiguan = paipan_zhedie.transform.Find("RawImage").GetComponent<RawImage>();

				if (paipan_flag)
				{
					paipan_type.gameObject.SetActive(false);
					paipan_kaiguan.texture = BResources.Load<Texture2D>("PicCommon", "zhedie_up");
					paipan_flag = false;
				}
				else
				{
					paipan_type.gameObject.SetActive(true);
					paipan_kaiguan.texture = BResources.Load<Texture2D>("PicCommon", "zhedie_down");
					paipan_flag = true;
				}
				LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
			break;
			// Every switch case from here on repeats the read, flip, write and repaint steps with
			// its own key and image; a new switch needs matching entries in Init, the
			// registrations and here.
			case "bazipaipan":
				if (PlayerPrefs.GetInt("BaZiPaiPan", 1) == 0)
				{
					PlayerPrefs.SetInt("BaZiPaiPan", 1);
					bazipaipan_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("BaZiPaiPan", 0);
					bazipaipan_kaiguan.texture = guan;
				}
			break;
			case "liuyaopaipan":
				if (PlayerPrefs.GetInt("LiuYaoPaiPan", 1) == 0)
				{
					PlayerPrefs.SetInt("LiuYaoPaiPan", 1);
					liuyaopaipan_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("LiuYaoPaiPan", 0);
					liuyaopaipan_kaiguan.texture = guan;
				}
			break;
			case "meihuayishu":
				if (PlayerPrefs.GetInt("MeiHuaYiShu", 1) == 0)
				{
					PlayerPrefs.SetInt("MeiHuaYiShu", 1);
					meihuayishu_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("MeiHuaYiShu", 0);
					meihuayishu_kaiguan.texture = guan;
				}
			break;
			case "liurenpaipan":
				if (PlayerPrefs.GetInt("LiuRenPaiPan", 1) == 0)
				{
					PlayerPrefs.SetInt("LiuRenPaiPan", 1);
					liurenpaipan_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("LiuRenPaiPan", 0);
					liurenpaipan_kaiguan.texture = guan;
				}
			break;
			case "qimendunjia":
				if (PlayerPrefs.GetInt("QiMenDunJia", 1) == 0)
				{
					PlayerPrefs.SetInt("QiMenDunJia", 1);
					qimendunjia_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("QiMenDunJia", 0);
					qimendunjia_kaiguan.texture = guan;
				}
			break;
			case "ziweidoushu":
				if (PlayerPrefs.GetInt("ZiWeiDouShu", 1) == 0)
				{
					PlayerPrefs.SetInt("ZiWeiDouShu", 1);
					ziweidoushu_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("ZiWeiDouShu", 0);
					ziweidoushu_kaiguan.texture = guan;
				}
			break;
			case "bazizuhe":
				if (PlayerPrefs.GetInt("BaZiZuHe", 1) == 0)
				{
					PlayerPrefs.SetInt("BaZiZuHe", 1);
					bazizuhe_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("BaZiZuHe", 0);
					bazizuhe_kaiguan.texture = guan;
				}
			break;
			case "yipanduopai":
				if (PlayerPrefs.GetInt("YiPanDuoPai", 1) == 0)
				{
					PlayerPrefs.SetInt("YiPanDuoPai", 1);
					yipanduopai_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("YiPanDuoPai", 0);
					yipanduopai_kaiguan.texture = guan;
				}
			break;

			// The minsu header uses its own flag and container in the same way as the other two
			// headers.
			case "minsu_zhedie":
				RawImage minsu_kaiguan = minsu_zhedie.transform.Find("RawImage").GetComponent<RawImage>();

				if (minsu_flag)
				{
					minsu_type.gameObject.SetActive(false);
					minsu_kaiguan.texture = BResources.Load<Texture2D>("PicCommon", "zhedie_up");
					minsu_flag = false;
				}
				else
				{
					minsu_type.gameObject.SetActive(true);
					minsu_kaiguan.texture = BResources.Load<Texture2D>("PicCommon", "zhedie_down");
					minsu_flag = true;
				}
				LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
			break;
			// The minsu switches use the same flip as above, so a stored value other than 0 or 1
			// is treated as on and then written as 0.
			case "caixiluopan":
				if (PlayerPrefs.GetInt("CaiXiLuoPan", 1) == 0)
				{
					PlayerPrefs.SetInt("CaiXiLuoPan", 1);
					caixiluopan_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("CaiXiLuoPan", 0);
					caixiluopan_kaiguan.texture = guan;
				}
			break;
			case "chenggucesuan":
				if (PlayerPrefs.GetInt("ChengGuCeSuan", 1) == 0)
				{
					PlayerPrefs.SetInt("ChengGuCeSuan", 1);
					chenggucesuan_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("ChengGuCeSuan", 0);
					chenggucesuan_kaiguan.texture = guan;
				}
			break;
			case "shengnannv":
				if (PlayerPrefs.GetInt("ShengNanNv", 1) == 0)
				{
					PlayerPrefs.SetInt("ShengNanNv", 1);
					shengnannv_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("ShengNanNv", 0);
					shengnannv_kaiguan.texture = guan;
				}
			break;
			case "bazihehun":
				if (PlayerPrefs.GetInt("BaZiHeHun", 1) == 0)
				{
					PlayerPrefs.SetInt("BaZiHeHun", 1);
					bazihehun_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("BaZiHeHun", 0);
					bazihehun_kaiguan.texture = guan;
				}
			break;
			case "haomacesuan":
				if (PlayerPrefs.GetInt("HaoMaCeSuan", 1) == 0)
				{
					PlayerPrefs.SetInt("HaoMaCeSuan", 1);
					haomacesuan_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("HaoMaCeSuan", 0);
					haomacesuan_kaiguan.texture = guan;
				}
			break;
			case "xiangshufenxi":
				if (PlayerPrefs.GetInt("XiangShuFenXi", 1) == 0)
				{
					PlayerPrefs.SetInt("XiangShuFenXi", 1);
					xiangshufenxi_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("XiangShuFenXi", 0);
					xiangshufenxi_kaiguan.texture = guan;
				}
			break;
			case "rigui":
				if (PlayerPrefs.GetInt("RiGui", 1) == 0)
				{
					PlayerPrefs.SetInt("RiGui", 1);
					rigui_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("RiGui", 0);
					rigui_kaiguan.texture = guan;
				}
			break;
			case "xingxiu":
				if (PlayerPrefs.GetInt("XingXiu", 1) == 0)
				{
					PlayerPrefs.SetInt("XingXiu", 1);
					xingxiu_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("XingXiu", 0);
					xingxiu_kaiguan.texture = guan;
				}
			break;
			case "bazhaifengshui":
				if (PlayerPrefs.GetInt("BaZhaiFengShui", 1) == 0)
				{
					PlayerPrefs.SetInt("BaZhaiFengShui", 1);
					bazhaifengshui_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("BaZhaiFengShui", 0);
					bazhaifengshui_kaiguan.texture = guan;
				}
			break;
			case "xuankongfengshui":
				if (PlayerPrefs.GetInt("XuanKongFengShui", 1) == 0)
				{
					PlayerPrefs.SetInt("XuanKongFengShui", 1);
					xuankongfengshui_kaiguan.texture = kai;
				}
				else
				{
					PlayerPrefs.SetInt("XuanKongFengShui", 0);
					xuankongfengshui_kaiguan.texture = guan;
				}
			break;
		}
	}
	
	/// <summary>
	/// Only forwards to the base; guan and kai are not released here.
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
	}

	/// <summary>
	/// Only forwards to the base; no preference is written here, because each switch click already
	/// stored its value.
	/// </summary>
	public override void Close()
	{
		//界面关闭时调用

		base.Close();
	}

	/// <summary>
	/// Runs whatever the base does each update and adds nothing, since all state changes here come
	/// from click events.
	/// </summary>
	public override void Update()
	{
		//Update调用
		base.Update();
	}


	
}
