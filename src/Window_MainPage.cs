/*
 * Declares the main window of a BDFramework UI, registered through the UI attribute under
 * Windows/MainPage, with a bottom navigation bar and five panels. Almost every public field
 * carries a TransformPath naming a child path from the window root, grouped by the panel that path
 * starts with, and the field's type states which component is expected at that spot. The private
 * fields hold state such as skin colour, calendar page counters, year and month, init flags and
 * seed lists, and the code here leaves them at their default values. The tail holds fixed lookup
 * data read by index: a JSON list of twelve zodiac signs, and character tables for digits, months,
 * weekdays, earthly branches and solar terms. The constructor passes the path to AWindow, and
 * FirstLoadData only defers to the base.
 */
using System.Collections.Generic;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Net.Sockets;
using DG.Tweening;
using SuperScrollView;

//主页面
[UI(1, "Windows/MainPage")]
public partial class Window_MainPage : AWindow
{
    /// <summary>
    /// Static, so this is one slot shared by the whole class rather than one per window; nothing
    /// here sets it, so it reads null until some code stores a page in it.
    /// </summary>
    public static Window_MainPage _thisPage;
    /// <summary>
    /// A Color struct, so before any skin is applied it holds the default transparent black with
    /// every channel at 0, never null.
    /// </summary>
    private Color skinColor;//皮肤颜色,当切换皮肤的时候会切换颜色
    #region 底部导航栏
    //navigation bar 导航栏
    [TransformPath("NavigationBar/shouye")]
    public UIMessageButton btn_shouye;//首页
    /// <summary>
    /// Each navigation button has a Color child bound as a RawImage. All five button and icon pairs
    /// follow the pattern NavigationBar/&lt;name&gt; and NavigationBar/&lt;name&gt;/Color, so a new
    /// tab needs both entries with matching names.
    /// </summary>
    [TransformPath("NavigationBar/shouye/Color")]
    public RawImage icon_shouye_color;
    [TransformPath("NavigationBar/wannianli")]
    public UIMessageButton btn_wannianli;//万年历
    [TransformPath("NavigationBar/wannianli/Color")]
    public RawImage icon_wannianli_color;
    [TransformPath("NavigationBar/zixun")]
    public UIMessageButton btn_zixun;//资讯
    [TransformPath("NavigationBar/zixun/Color")]
    public RawImage icon_zixun_color;
    [TransformPath("NavigationBar/qiming")]
    public UIMessageButton btn_qiming;//起名
    [TransformPath("NavigationBar/qiming/Color")]
    public RawImage icon_qiming_color;
    [TransformPath("NavigationBar/wode")]
    public UIMessageButton btn_wode;//我的
    [TransformPath("NavigationBar/wode/Color")]
    public RawImage icon_wode_color;

    #endregion

    #region 页面对象
    /// <summary>
    /// The five panel roots, one per navigation button, are bound as RawImage. Every later path in
    /// a region starts with one of these roots, so renaming a panel in the prefab means updating
    /// every path under it.
    /// </summary>
    [TransformPath("ShouYeMianBan")]
    public RawImage ShouYeMianBan;//首页面板
    [TransformPath("WanNianLiBan")]
    public RawImage WanNianLiBan;//万年历面板
    [TransformPath("ZiXunMianBan")]
    public RawImage ZiXunMianBan;//资讯面板
    [TransformPath("QiMingBan")]
    public RawImage QiMingBan;//起名面板
    [TransformPath("WoDeMianBan")]
    public RawImage WoDeMianBan;//我的面板
    #endregion

    //当前检查更新站点标记
    private int checkVersionFlag;

    #region 首页对象
    //StatusBar
    [TransformPath("ShouYeMianBan/StatusBar")]
    public RawImage ShouYe_StatusBar;
    //TitleBar
    [TransformPath("ShouYeMianBan/TitleBar")]
    public RawImage ShouYe_TitleBar;
    /// <summary>
    /// The path runs through TitleBar, so this button sits inside the ShouYe_TitleBar image bound
    /// just above it.
    /// </summary>
    [TransformPath("ShouYeMianBan/TitleBar/GuanLi")]
    public UIMessageButton ShouYe_GuanLi;

    //Content
    //Content-功能---测算
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/Function/CeSuan/24Jieqi")]
    public UIMessageButton ShouYe_24Jieqi;
    /// <summary>
    /// Together with ShouYe_24Jieqi, five buttons share the parent Function/CeSuan. Each path is
    /// the full chain from the window root, not relative to the field before it.
    /// </summary>
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/Function/CeSuan/60jiazi")]
    public UIMessageButton ShouYe_60jiazi;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/Function/CeSuan/baisuitu")]
    public UIMessageButton ShouYe_baisuitu;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/Function/CeSuan/jiemeng")]
    public UIMessageButton ShouYe_jiemeng;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/Function/CeSuan/jirichaxun")]
    public UIMessageButton ShouYe_jirichaxun;
    //Content-皇历
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/HuangLi")]
    public UIMessageButton ShouYe_HuangLi;
    //Content-启富台
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/QiFuTai")]
    public RawImage ShouYe_QiFuTai;
    //Content-灵签
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/LingQian")]
    public RawImage ShouYe_LingQian;
    //Content-星座运势
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/XingZuoYunShi")]
    public RawImage ShouYe_XingZuo;
    //Content-命宿测算
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan")]
    public RawImage ShouYe_MinSuCeSuan;
    /// <summary>
    /// These eleven buttons all sit under MinSuCeSuan/Content, the child container of the
    /// ShouYe_MinSuCeSuan card, so they move or hide along with that card.
    /// </summary>
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/caixiluopan")]
    public UIMessageButton ShouYe_caixiluopan;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/chenggucesuan")]
    public UIMessageButton ShouYe_chenggucesuan;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/shengnannv")]
    public UIMessageButton ShouYe_shengnannv;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/bazihehun")]
    public UIMessageButton ShouYe_bazihehun;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/haomacesuan")]
    public UIMessageButton ShouYe_haomacesuan;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/xiangshufenxi")]
    public UIMessageButton ShouYe_xiangshufenxi;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/28xingxiu")]
    public UIMessageButton ShouYe_28xingxiu;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/rigui")]
    public UIMessageButton ShouYe_rigui;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/bazhaifengshui")]
    public UIMessageButton ShouYe_bazhaifengshui;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/xuankongfengshui")]
    public UIMessageButton ShouYe_xuankongfengshui;
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MinSuCeSuan/Content/shengxiao")]
    public UIMessageButton ShouYe_shengxiao;
    //Content-排盘预测
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/BaZiPaiPan")]
    public RawImage ShouYe_BaZiPaiPan;//八字排盘
    /// <summary>
    /// The six prediction entries, from BaZiPaiPan to ZiWeiDouShu, are bound as RawImage rather
    /// than UIMessageButton, so the objects at those paths are expected to carry an image
    /// component.
    /// </summary>
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/LiuYaoPaiPan")]
    public RawImage ShouYe_LiuYaoPaiPan;//六爻排盘
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/MeiHuaYiShu")]
    public RawImage ShouYe_MeiHuaYiShu;//梅花易数
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/LiuRenPaiPan")]
    public RawImage ShouYe_LiuRenPaiPan;//六壬排盘
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/QiMenDunJia")]
    public RawImage ShouYe_QiMenDunJia;//奇门遁甲
    [TransformPath("ShouYeMianBan/ScrollView/Viewport/Content/ZiWeiDouShu")]
    public RawImage ShouYe_ZiWeiDouShu;//紫薇斗数
    #endregion
    //星座数据bean
    private XingZuoBean xingZuoBean;

    #region 万年历对象
    //StatusBar
    [TransformPath("WanNianLiBan/StatusBar")]
    public RawImage WanNianLi_StatusBar;
    //TitleBar
    [TransformPath("WanNianLiBan/TitleBar")]
    public RawImage WanNianLi_TitleBar;
    /// <summary>
    /// The calendar panel's TitleBar holds a Text title and two buttons, HeadIcon and Setting.
    /// </summary>
    [TransformPath("WanNianLiBan/TitleBar/Title")]
    public Text WanNianLi_Title;
    [TransformPath("WanNianLiBan/TitleBar/HeadIcon")]
    public UIMessageButton WanNianLi_HeadIcon;
    [TransformPath("WanNianLiBan/TitleBar/Setting")]
    public UIMessageButton WanNianLi_Setting;
    /// <summary>
    /// The dialog root is typed UIMessageButton, while its function child is a RawImage that holds
    /// the four option buttons gongli, nongli, jieqili and fankui.
    /// </summary>
    [TransformPath("WanNianLiBan/SettingDialog")]
    public UIMessageButton WanNianLi_SetDialog;
    [TransformPath("WanNianLiBan/SettingDialog/function")]
    public RawImage Wnl_Set_function;
    [TransformPath("WanNianLiBan/SettingDialog/function/gongli")]
    public UIMessageButton Wnl_Set_gongli;
    [TransformPath("WanNianLiBan/SettingDialog/function/nongli")]
    public UIMessageButton Wnl_Set_nongli;
    [TransformPath("WanNianLiBan/SettingDialog/function/jieqili")]
    public UIMessageButton Wnl_Set_jieqili;
    [TransformPath("WanNianLiBan/SettingDialog/function/fankui")]
    public UIMessageButton Wnl_Set_fankui; 
    //Content
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/ChaoDaiInfo")]
    public RawImage Wnl_ChaoDai;
    /// <summary>
    /// GongLiDetail, NongLiDetail and JieQiLiDetail are each bound twice: here as UIMessageButton,
    /// and again further down as Image at identical paths. Both fields therefore point at
    /// components on the same objects, and a change to one path must be mirrored in the other.
    /// </summary>
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/GongLiDetail")]
    public UIMessageButton Wnl_GongLi_Info;
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/NongLiDetail")]
    public UIMessageButton Wnl_NongLi_Info;
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/JieQiLiDetail")]
    public UIMessageButton Wnl_JieQiLi_Info; 
    //DataChoose
    [TransformPath("WanNianLiBan/DataChoose/ChooseYear")]
    public UIMessageButton btn_ChooseYear;
    [TransformPath("WanNianLiBan/DataChoose/ChooseMonth")]
    public UIMessageButton btn_ChooseMonth;
    [TransformPath("WanNianLiBan/DataChoose/ChooseHoliday")]
    public UIMessageButton btn_ChooseHoliday;
    [TransformPath("WanNianLiBan/DataChoose/ChooseToday")]
    public UIMessageButton btn_ChooseToday;
    /// <summary>
    /// The num children of the year and month choosers are Text labels.
    /// </summary>
    [TransformPath("WanNianLiBan/DataChoose/ChooseYear/num")]
    public Text text_ChooseYear;
    [TransformPath("WanNianLiBan/DataChoose/ChooseMonth/num")]
    public Text text_ChooseMonth;

    //ConteScrollViewntView
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content")]
    public VerticalLayoutGroup ScrollViewContent;
    /// <summary>
    /// The calendar list is a SuperScrollView LoopListView2 placed inside the panel's
    /// vertical-layout Content, so the list is nested in an outer scroll view.
    /// </summary>
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/ScrollViewRiLi")]
    public LoopListView2 ScrollViewRiLi;
    /// <summary>
    /// Same type as ScrollViewRiLi but with no TransformPath, so no path ties it to the hierarchy;
    /// it stays null until code assigns it.
    /// </summary>
    private LoopListView2 mScrollViewRiLi;//Datepicker 日历的视图
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/GongLiDetail")]
    public Image GongLiDetail;
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/NongLiDetail")]
    public Image NongLiDetail;
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/JieQiLiDetail")]
    public Image JieQiLiDetail;
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/QiTaDatail/rediantoutiao")]
    public UIMessageButton rediantoutiao;
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/QiTaDatail/baiduxinwen")]
    public UIMessageButton baiduxinwen;
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/QiTaDatail/lishijintian")]
    public UIMessageButton lishijintian;

    /// <summary>
    /// Unlike its three siblings under QiTaDatail, banquan is a plain Text rather than a button.
    /// </summary>
    [TransformPath("WanNianLiBan/ScrollView/Viewport/Content/QiTaDatail/banquan")]
    public Text banquan;

    /// <summary>
    /// Public and starts false; unlike the other flags in this region, it can be read and set from
    /// outside the class.
    /// </summary>
    public bool IsRun = false;
    /// <summary>
    /// Starts at 0, as does nlliPage further down, so both page counters begin at the first page.
    /// </summary>
    private int mPageCount;//日历page计数

    private bool toItemType = false;//日历跳转位置开关

    /// <summary>
    /// year and month start at 0, which is not a valid month number, so both need real values
    /// before they are used as a date.
    /// </summary>
    private int year;//年
    private int month;//月

    /// <summary>
    /// Starts false, and nothing here sets it, so it stays false until some code marks
    /// initialisation done.
    /// </summary>
    private bool IsInit = false;// 是否初始化完成

    //农历参数
    private int nlliPage = 0;//农历page计数
    //初始数据
    private List<NongLiInitData> nlInitList;

    //节气历参数
    private List<JieQiLiInitData> jqlInitList;//工厂数据

    /// <summary>
    /// Held as a GameObject with no TransformPath, so it is not tied to a path and is null until
    /// assigned.
    /// </summary>
    private GameObject vipDialog;//万年历设置-用户设置
    //通过扣除多少天获取的年份
    private int GongLiYear;
    //通过扣除多少天获取的月份
    private int GongLiMonth;
    //通过扣除多少天获取的日期
    private int GongLiDay;
    #endregion
    #region 资讯对象
    //ScrollView
    //资讯-TitleBar
    [TransformPath("ZiXunMianBan/TitleBar/kefu")]
    public UIMessageButton btn_KeFu;
    [TransformPath("ZiXunMianBan/StatusBar")]
    public RawImage ZiXun_StatusBar;
    [TransformPath("ZiXunMianBan/TitleBar")]
    public RawImage ZiXun_TitleBar;
    //Content
    [TransformPath("ZiXunMianBan/ScrollView/Viewport/Content/JiShiZiXun")]
    public UIMessageButton ZiXun_JiShiZiXun;
    [TransformPath("ZiXunMianBan/ScrollView/Viewport/Content/HuDongWenDa")]
    public UIMessageButton ZiXun_HuDongWenDa;
    [TransformPath("ZiXunMianBan/ScrollView/Viewport/Content/XuanShang")]
    public UIMessageButton ZiXun_XuanShang;
    /// <summary>
    /// The Order group holds two buttons, ZiXun and WenDa, in the same content list as the three
    /// entries above it.
    /// </summary>
    [TransformPath("ZiXunMianBan/ScrollView/Viewport/Content/Order/ZiXun")]
    public UIMessageButton btn_OrderZiXun;
    [TransformPath("ZiXunMianBan/ScrollView/Viewport/Content/Order/WenDa")]
    public UIMessageButton btn_OrderWenDa;
    [TransformPath("ZiXunMianBan/ScrollView/Viewport/Content/DaShiZhaoMu/BG")]
    public UIMessageButton btn_DaShiZhaoMu;
    #endregion
    #region 起名对象
    //scrollview
    //起名-StatusBar
    [TransformPath("QiMingBan/StatusBar")]
    public RawImage QiMing_StatusBar;
    /// <summary>
    /// The QiMing panel follows the same StatusBar and TitleBar layout as the other panels, with
    /// the beixuan button inside its TitleBar.
    /// </summary>
    [TransformPath("QiMingBan/TitleBar")]
    public RawImage QiMing_TitleBar;
    [TransformPath("QiMingBan/TitleBar/beixuan")]
    public UIMessageButton QiMing_beixuan;
    //content
    [TransformPath("QiMingBan/ScrollView/Viewport/Content/toqiming")]
    public UIMessageButton btn_QM_KaiShiQiMing;
    [TransformPath("QiMingBan/ScrollView/Viewport/Content/man")]
    public UIMessageButton btn_QM_XingBieNan;
    [TransformPath("QiMingBan/ScrollView/Viewport/Content/woman")]
    public UIMessageButton btn_QM_XingBieNv;
    /// <summary>
    /// Despite the btn_ prefix this field is an InputField. The two zishu fields below are Toggles
    /// and dingzi is a Text, so the prefix does not give the component type.
    /// </summary>
    [TransformPath("QiMingBan/ScrollView/Viewport/Content/xingshi")]
    public InputField btn_QM_XingShi;
    [TransformPath("QiMingBan/ScrollView/Viewport/Content/shengri")]
    public UIMessageButton btn_QM_ChuShengRiQi;
    [TransformPath("QiMingBan/ScrollView/Viewport/Content/zishu/dan")]
    public Toggle btn_QM_QiMingDanZi;
    [TransformPath("QiMingBan/ScrollView/Viewport/Content/zishu/shuang")]
    public Toggle btn_QM_QiMingShuangZi;
    [TransformPath("QiMingBan/ScrollView/Viewport/Content/dingzi/Text")]
    public Text btn_QM_QiMingDingZi;
    #endregion
    #region 我的对象
    //我的-status bar
    [TransformPath("WoDeMianBan/StatusBar")]
    public RawImage WoDe_StatusBar;
    [TransformPath("WoDeMianBan/TitleBar")]
    public RawImage WoDe_TitleBar;
    [TransformPath("WoDeMianBan/TitleBar/sign")]
    public UIMessageButton btn_sign;
    //我的-Scroll View
    //我的--Content
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/LoginRegist/head")]
    public UIMessageButton WoDe_head;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/LoginRegist/name")]
    public Text WoDe_name;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/LoginRegist/yuanbao")]
    public UIMessageButton btn_yuanbao;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/LoginRegist/yongjin")]
    public UIMessageButton btn_yongjin;
    /// <summary>
    /// vip and rank are Image components that sit in LoginRegist next to the name Text and the
    /// yuanbao and yongjin buttons.
    /// </summary>
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/LoginRegist/vip")]
    public Image img_vip;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/LoginRegist/rank")]
    public Image img_rank;

    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/ShouCang")]
    public UIMessageButton btn_ShouCang;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/TuiGuang")]
    public UIMessageButton btn_TuiGuang;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/DaShiRuZhu")]
    public UIMessageButton btn_DaShiRuZhu;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/FanKui")]
    public UIMessageButton btn_FanKui;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/GengXin")]
    public UIMessageButton btn_GengXin;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/Skin")]
    public UIMessageButton btn_Skin;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/Promise1")]
    public UIMessageButton btn_Promise1;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/Promise2")]
    public UIMessageButton btn_Promise2;
    [TransformPath("WoDeMianBan/ScrollView/Viewport/Content/AboutUs")]
    public UIMessageButton btn_AboutUs;
    #endregion

    /// <summary>
    /// JSON with one result array of twelve objects. astroid runs from 1 to 12, so an entry's array
    /// index is astroid minus 1; for example, astroid 3 is at index 2. Each date is
    /// month-day~month-day, and astroid 10 spans the year end (12-22~1-19), so a range check on a
    /// date cannot assume the start comes before the end.
    /// </summary>
    string data = "{\"result\":[" +
        "{\"astroid\":1,\"astroname\":\"白羊座\",\"date\":\"3-21~4-19\"}," +
        "{\"astroid\":2,\"astroname\":\"金牛座\",\"date\":\"4-20~5-20\"}," +
        "{\"astroid\":3,\"astroname\":\"双子座\",\"date\":\"5-21~6-21\"}," +
        "{\"astroid\":4,\"astroname\":\"巨蟹座\",\"date\":\"6-22~7-22\"}," +
        "{\"astroid\":5,\"astroname\":\"狮子座\",\"date\":\"7-23~8-22\"}," +
        "{\"astroid\":6,\"astroname\":\"处女座\",\"date\":\"8-23~9-22\"}," +
        "{\"astroid\":7,\"astroname\":\"天秤座\",\"date\":\"9-23~10-23\"}," +
        "{\"astroid\":8,\"astroname\":\"天蝎座\",\"date\":\"10-24~11-22\"}," +
        "{\"astroid\":9,\"astroname\":\"射手座\",\"date\":\"11-23~12-21\"}," +
        "{\"astroid\":10,\"astroname\":\"摩羯座\",\"date\":\"12-22~1-19\"}," +
        "{\"astroid\":11,\"astroname\":\"水瓶座\",\"date\":\"1-20~2-18\"}," +
        "{\"astroid\":12,\"astroname\":\"双鱼座\",\"date\":\"2-19~3-20\"}" +
        "]}";

    /*数字表示数据*/
	string NIAN_NAME = "零一二三四五六七八九"; 
	/// <summary>
	/// Twelve characters, one per lunar month, read by index from 0: index 0 is 正 for the first
	/// month, index 10 is 冬 and index 11 is 腊. The digit table above works the same way with ten
	/// characters, so digit 2 maps to 二.
	/// </summary>
	string YUE_NAME = "正二三四五六七八九十冬腊";
    /// <summary>
    /// Seven entries beginning with 日, in the same order as System.DayOfWeek, where Sunday is 0;
    /// for example, (int)DayOfWeek.Wednesday is 3, which gives 三.
    /// </summary>
    string[] XingQi = { "日", "一", "二", "三", "四", "五", "六" };
    /*地支*/	
    string[] diZhiList = { "寅", "卯", "辰", "巳", "午", "未", "申", "酉", "戌", "亥", "子", "丑" };
    /// <summary>
    /// Twenty-four solar terms, from 立春 at index 0 through 大寒 at index 23. The branch list above
    /// likewise starts at 寅 rather than 子, so 子 is at index 10 and 丑 at index 11.
    /// </summary>
    string[] jieqiList = { "立春", "雨水", "惊蛰", "春分", "清明", "谷雨", "立夏", "小满", "芒种", "夏至", "小暑", "大暑","立秋","处暑","白露","秋分", "寒露","霜降","立冬", "小雪", "大雪", "冬至", "小寒", "大寒" };
    /// <summary>
    /// Starts as string.Empty rather than null, so calling string members on it before any
    /// assignment does not throw.
    /// </summary>
    string SHANG_CI_QING_QIU = string.Empty;


    //构造函数
    public Window_MainPage(string path) : base(path)
    {

    }

    //-----------------------
    /// <summary>
    /// 第一次加载UI时调用
    /// </summary>
    public override void FirstLoadData()
    {
        // FirstLoadData adds nothing of its own; it only runs AWindow's first-load logic.
        base.FirstLoadData();
    }



}
