/*
 * Declares the window identifiers of the UI layer as one enum, giving every member an explicit
 * integer. Blank lines and the Chinese comments split the members into groups.
 */
using UnityEngine;

namespace BDFramework.UI
{
    /// <summary>
    /// Every value from 0 to 87 is used by exactly one member, so no two members convert to the
    /// same integer. Because each value is written out, the order of declaration does not decide
    /// any number.
    /// </summary>
    public enum WinEnum
    {
        UILoadAssest = 0,
        MainPage = 1,
        LoginRegisterPage = 2,//登录注册页面
        BindingPhone = 3,
        LaoHuangLiPage = 4,
        ShouYeGuanLi = 5, //手机端主界面
        HuDongWenDa = 6,
        WenDaTiWen = 7,
        ChooseDaShi = 8,
        FindDaShi = 9,
        DaShiList = 10,
        DaShiDetail = 11,
        PingJiaFanKui = 12,
        DaShiPingLun = 13,
        DaShiJieDanPage = 14,
        FuWuDingJia = 15,
        ZiXunOrderList = 16,
        ZiXunOrderConfirm = 17,
        ZiXunTianXiePage = 18,
        ZiXunChatPage = 19,
        KeFuChatPage = 20,
        XuanShangPage = 21,
        FaTieTiWen = 22,
        QiMingList = 23,

        //祈福
        QiFuTaiMainPage = 24,
        DianDengPage = 25,
        QiFuXuYuanPage = 26,
        QiFuLiChengPage = 27,
        XuYuanTianXiePage = 28,
        XuYuanChaKanPage = 29,
        ShenMingPage = 30,
        QiFuShopPage = 31,
        GongDengPage = 32,
        QiuQianPage = 33,

        //八字排盘
        BaZiPaiPan = 34,
        BaZiFanTui = 35,
        XianTianMingPan = 36,
        BaZiListPage = 37,

        //婚姻查算
        BaZiHeHun = 38,
        HeHunResult = 39,
        ShengNanNv = 40,
        NanNvTable = 41,


        //成姑分析
        ChengGuFenXi = 42,
        ChengGuDetail = 43,

        //号码测算
        HaoMaCeSuan = 44,
        HaoMaDetail = 45,

        //风水
        CaiXiLuoPan = 46,
        FengShuiDingXiang = 47,
        FengShuiPaiPan = 48,
        FengShuiBuJu = 49,
        BuJuDetail = 50,

        //卜卦
        QiuShiWenGua = 51,
        LiuYaoPage = 52,
        GuaXiangJieGua = 53,
        MeiHuaYiShu = 54,
        QiMenDunJia = 55,
        QiMenDunJiaPaiPang = 56,
        ZhanBuJiLu = 57,
        LiuRenPage = 58,

        //择日
        ZeRiChaXun = 59,
        ZeRiListPage = 60,

        //周公解梦
        ZhouGongJieMeng = 61,
        ZhouGongList = 62,

        RiGuiPage = 63,
        ErSiJieQi = 64,

        //达人入驻
        DaShiRuZhuPage = 80,
        DaShiShenHePage = 81,

        //个人中心
        YuanBaoChongZhi = 65,
        /// <summary>
        /// Sits among the 65 to 79 run but takes 82, which fills the gap between DaShiShenHePage
        /// (81) and AboutUs (83).
        /// </summary>
        ShouCangPage = 82,
        YuErChongZhi = 66,
        PersonalSetting = 67,
        ShengJiFenXiangKe = 68,
        HuiYuanOrder = 69,
        WoDeYuePage = 70,
        WoDeYongHu = 71,
        WoDeYuanBao = 72,
        YuanBaoMingXi = 73,
        YueMingXiPage = 74,
        YueBuKeTiMingXi = 75,
        TuiGuangPage = 76,
        YongJinTixian = 77,
        TiXianCalendar = 78,
        FeedBackPage = 79,


        AboutUs = 83,
        PaiHangBang = 84,
        SharePage = 85,
        SharePicPage = 86,

        /// <summary>
        /// Last member and highest value.
        /// </summary>
        WebviewPage = 87
    }
}
