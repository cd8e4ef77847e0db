/*
 * Holds the app's server endpoint paths and fixed web page links, plus a small static layer that
 * sends requests and keeps their replies. Endpoint strings are passed as UrlName to ExpectedLoad.
 * ExpectedLoad does not post at once: it stores a deferred action in MsgCallBack, which other code
 * must invoke. When that action runs, it installs a reply handler on NetMessageProcessing.instance
 * and then posts through HttpHelper. The reply goes either to the caller's callback or into the
 * DataManager dictionary under the endpoint name, where GetDataManager reads it and
 * ClearDataManager drops it. MsgCallBack2 then receives a completion flag, and BlindCode
 * separately subscribes handlers on a shared DataListenerService.
 */
using System.Collections.Generic;
using UnityEngine;
using BDFramework.Mgr;
using BDFramework.Net;

/// <summary>
/// Every member is static, so all callers share one set of pending callbacks, one stored-reply
/// dictionary and one listener service; instances carry no state of their own.
/// </summary>
public class NetMessage
{
    /// <summary>
    /// This has no initializer, so it stays null until something assigns it; the list below starts
    /// empty rather than null, so callers can add to it without a null check.
    /// </summary>
    public static ChatRoomMessageKey chatRoomMessageKey;
    public static List<ChatRoomMessageKey> chatRoomMessageKeys = new List<ChatRoomMessageKey>();

    #region 成员变量定义
    /// <summary>
    /// 正式地址
    /// </summary>
    public const string ZhengShi = "http://unity.app.example/";
    /// <summary>
    /// 线上地址
    /// </summary>
    public const string XianShang = "http://unity.app.example/";
    /// <summary>
    /// 测试地址
    /// </summary>
    public const string CeShi = "http://192.168.1.145:57499/";

    /// <summary>
    /// These sit beside the other host base addresses; the endpoint constants further down hold
    /// only relative paths with no host part.
    /// </summary>
    public const string CeShi2 = "http://192.168.1.3:57499/";

    /// <summary>
    /// A third alternate host base address; like the others it is a const, so its value is baked
    /// into any code that reads it when that code compiles.
    /// </summary>
    public const string CeShi3 = "http://192.168.1.234:8096/";

    /// <summary>
    /// This and the next two are plain static fields, not const or readonly, so code anywhere can
    /// reassign them at runtime; they also can't be used where C# needs a compile-time constant,
    /// such as a switch case label.
    /// </summary>
    public static string CeShiDuiXiangList = "xs/GetCeShiDuiXiangList";

    /// <summary>
    /// Mutable like its neighbours; a reassignment here changes the path for every later reader,
    /// since there is one shared copy.
    /// </summary>
    public static string AddCeShiDuiXiang = "xs/AddCeShiDuiXiang";

    /// <summary>
    /// Same xs/ prefix as the 相术 group below, but declared as a mutable static rather than a const.
    /// </summary>
    public static string DeleteCeShiDuiXiang = "xs/DeleteCeShiDuiXiang";
    #region 通讯方法名称
    /// <summary>
    /// 登录
    /// </summary>
    public const string Login = "Login";
    /// <summary>
    /// 获取验证码
    /// </summary>
    public const string GetVerifyCode = "GetVerifyCode";
    /// <summary>
    /// 获取注册短信验证码
    /// </summary>
    public const string GetSmsCode = "GetSmsCode";
    /// <summary>
    /// 检查版本
    /// </summary>
    public const string CheckVersion = "CheckVersion";
    /// <summary>
    /// 获取会员签到
    /// </summary>
    public const string UserSign = "UserSign";
    /// <summary>
    /// 获取我的人数
    /// </summary>
    public const string GetMyMambers = "GetMyMambers";
    /// <summary>
    /// 获取用户信息
    /// </summary>
    public const string GetUserInfo = "GetUserInfo";
    /// <summary>
    /// 获取用户元宝明细
    /// </summary>
    public const string GetIntegralDetailed = "GetIntegralDetailed";
    /// <summary>
    /// 更改绑定手机号
    /// </summary>
    public const string ChangeTelePhone = "ChangeTelePhone";
    /// <summary>
    /// 解除绑定的QQ或微信账号
    /// </summary>
    public const string RelieveBindQQWx = "RelieveBindQQWx";
    /// <summary>
    /// 修改昵称
    /// </summary>
    public const string ReviseNickname = "ReviseNickname";
    /// <summary>
    /// 用户反馈记录列表
    /// </summary>
    public const string UserFanKuiList = "GetUserFanKuiList";
    /// <summary>
    /// 添加用户反馈
    /// </summary>
    public const string AddUserFanKui = "AddUserFanKui";
    /// <summary>
    /// 用户余额
    /// </summary>
    public const string GetMyMoney = "GetMyMoney";
    /// <summary>
    /// 用户余额信息
    /// </summary>
    public const string GetMyBalanceInfo = "GetMyBalanceInfo";
    /// <summary>
    /// 获取用户提现记录
    /// </summary>
    public const string GetMyNoBalanceInfo = "GetMyNoBalanceInfo";
    /// <summary>
    /// 充值余额
    /// </summary>
    public const string RechargeMoney = "RechargeMoney";
    /// <summary>
    /// 用户修改头像
    /// </summary>
    public const string ReviseHeadIcon = "ReviseHeadIcon";
    #region 金册
    /// <summary>
    /// 获取十二星座数据
    /// </summary>
    public const string JcGetShiErXingZuoData = "jc/GetShiErXingZuoData";
    /// <summary>
    /// 获取所有朝代
    /// </summary>
    public const string JcGetAllChaoDai = "jc/GetAllChaoDai";
    /// <summary>
    /// 获取已购解梦的所有朝代年号
    /// </summary>
    public const string JcGetNianHaoByChaoDai = "jc/GetNianHaoByChaoDai";
    /// <summary>
    /// 购买金册年号
    /// </summary>
    public const string JcGouMaiChaNianHao = "jc/GouMaiChaNianHao";
    /// <summary>
    /// 根据类型ID获取子类型列表
    /// </summary>
    public const string JcGetSonClassify = "jc/GetSonClassify";
    /// <summary>
    /// 获取热门解梦列表
    /// </summary>
    public const string JcGetHotJieMeng = "jc/GetHotJieMeng";
    /// <summary>
    /// 搜索解梦
    /// </summary>
    public const string JcSearchJieMeng = "jc/SearchJieMeng";
    /// <summary>
    /// 添加浏览记录
    /// </summary>
    public const string JcBrowse = "jc/Browse";
    /// <summary>
    /// 获取号码测算搜索页数据
    /// </summary>
    public const string JcGetHaoMaCeSuanData = "jc/GetHaoMaCeSuanData";
    /// <summary>
    /// 用户购买号码测算
    /// </summary>
    public const string JcUserBuyHaoMaCeSuan = "jc/UserBuyHaoMaCeSuan";
    /// <summary>
    /// 获取是否已经购买 择日查询
    /// </summary>
    public const string GetIsBuyZeRiChaXun = "jc/GetIsBuyZeRiChaXun";
    /// <summary>
    /// 用户购买择日查询
    /// </summary>
    public const string UserBuyZeRiChaXun = "jc/UserBuyZeRiChaXun";
    /// <summary>
    /// 获取二十四节气
    /// </summary>
    public const string JcGetErShiSiJieQi = "jc/GetErShiSiJieQi";
    #region 八字追问
    /// <summary>
    /// 用户购买二十四节气表
    /// </summary>
    public const string JcUserBuyErShiSiJieQiBiao = "jc/UserBuyErShiSiJieQiBiao";
    #endregion
    /// <summary>
    /// 获取查姑详情页面（是否已经购买信息）
    /// </summary>
    public const string GetGetIsBuyChengGu = "jc/GetIsBuyChengGu";
    /// <summary>
    /// 用户购买查姑
    /// </summary>
    public const string UserBuyChengGu = "jc/UserBuyChengGu";
    #endregion

    #region 推广佣金
    /// <summary>
    /// 获取推广数据
    /// </summary>
    public const string TgGetSpreadInfo = "tg/GetSpreadInfo";
    /// <summary>
    /// 获取佣金提取记录
    /// </summary>
    public const string TgGetCommissionTakeRecord = "tg/GetCommissionTakeRecord";
    /// <summary>
    /// 佣金提取
    /// </summary>
    public const string TgCommissionTake = "tg/CommissionTake";
    /// <summary>
    /// 佣金兑换元宝
    /// </summary>
    public const string TgExchangeYuanBao = "tg/ExchangeYuanBao";
    /// <summary>
    /// 获取推广等级信息
    /// </summary>
    public const string TgGetSpreadGrade = "tg/GetSpreadGrade";
    /// <summary>
    /// 推广等级更新
    /// </summary>
    public const string TgSpreadGradeRenew = "tg/SpreadGradeRenew";
    #endregion

    #region 元宝购买
    /// <summary>
    /// 获取元宝购买首页数据
    /// </summary>
    public const string GetYuanBaoList = "GetYuanBaoList";
    /// <summary>
    /// 购买元宝
    /// </summary>
    public const string BuyYuanBao = "BuyYuanBao";
    #endregion

    #region VIP购买
    /// <summary>
    /// 获取购买vip首页数据
    /// </summary>
    public const string GetVipList = "GetVipList";
    /// <summary>
    /// 购买vip
    /// </summary>
    public const string BuyVip = "BuyVip";
    #endregion

    #region 祈福堂
    /// <summary>
    /// Each of these qft/ paths also becomes the DataManager key when ExpectedLoad is called
    /// without a callback. A reply to qft/GetLamps, for example, is stored under "qft/GetLamps" and
    /// read back with GetDataManager&lt;ApiResult&gt;(NetMessage.qftGetLamps).
    /// </summary>
    public const string qftGetLamps = "qft/GetLamps";
    public const string qftPleaseGod = "qft/PleaseGod";
    public const string qftGetPleaseGods = "qft/GetPleaseGods";
    public const string qftUpTribute = "qft/UpTribute";
    public const string qftTributeLamp = "qft/TributeLamp";
    public const string qftKowtow = "qft/Kowtow";
    public const string qftGetTributeRecord = "qft/GetTributeRecord";
    public const string qftPray = "qft/Pray";
    public const string qftGetShoppingMall = "qft/GetShoppingMall";
    public const string qftGetLampPrice = "qft/GetLampPrice";
    public const string qftGetPrayRecords = "qft/GetPrayRecords";
    public const string qftDeletePrayRecords = "qft/DeletePrayRecords";
    public const string qftVotive = "qft/Votive";
    public const string qftFarewellGod = "qft/FarewellGod";
    public const string qftBuyLamp = "qft/BuyLamp";
    public const string qftExchangeShop = "qft/ExchangeShop";
    #endregion

    #region 相术
    /// <summary>
    /// 相术
    /// </summary>
    public const string GetTieZiList = "xs/GetTieZiList";
    /// <summary>
    /// Because the endpoint string doubles as the stored-reply key, two constants with the same
    /// value would share one DataManager slot; each value in this xs/ group is distinct.
    /// </summary>
    public const string GetZiXunLeiBieList = "xs/GetZiXunLeiBieList";
    public const string GetJinBiJiBieList = "xs/GetJinBiJiBieList";
    public const string AddTieZiWenTi = "xs/AddTieZiWenTi";
    public const string ZhiFuYeMian = "xs/ZhiFuYeMian";
    public const string XJTieZiZhiFu = "xs/XJTieZiZhiFu";
    public const string JiFeiTieZiZhiFu = "xs/JiFeiTieZiZhiFu";
    public const string GetTieZiByID = "xs/GetTieZiByID";
    public const string AddPingLun = "xs/AddPingLun";
    public const string GetPingLunList = "xs/GetPingLunList";
    public const string GetHuiTieByID = "xs/GetHuiTieByID";
    public const string GetLouPingLunList = "xs/GetLouPingLunList";
    public const string AddDianZan = "xs/AddDianZan";
    public const string AddCaiNa = "xs/AddCaiNa";
    public const string DaShang = "xs/DaShang";
    public const string GetWoDeHuiFuList = "xs/GetWoDeHuiFuList";
    public const string GetWoDeTiWen = "xs/GetWoDeTiWen";
    #endregion

    #region 大师中心

    /// <summary>
    /// The ds/ paths carry no doc comments; their purpose can be seen only from the name and from
    /// whichever caller passes them to ExpectedLoad.
    /// </summary>
    public const string DsInteractIndex = "ds/InteractIndex";
    public const string DsGetHotQuestions = "ds/GetHotQuestions";
    public const string DsGetQuestions = "ds/GetQuestions";
    public const string DsSelectMaster = "ds/SelectMaster";
    public const string DsBuyInteract = "ds/BuyInteract";
    public const string DsGetOrders = "ds/GetOrders";
    public const string DsPayOrders = "ds/PayOrders";
    public const string DsGetQuestionTypes = "ds/GetQuestionTypes";
    public const string DsGetMasters = "ds/GetMasters";
    public const string DsGetMasterDetail = "ds/GetMasterDetail";
    public const string DsFollowMaster = "ds/FollowMaster";
    public const string DsReward = "ds/Reward";
    public const string DsBuyImmediate = "ds/BuyImmediate";
    public const string DsBuyImmediatePay = "ds/BuyImmediatePay";
    public const string DsImmediateWrite = "ds/ImmediateWrite";
    public const string DsMasterApply = "ds/MasterApply";
    #region 大师大厅

    /// <summary>
    /// 获取关注大师列表
    /// </summary>
    public const string DsGetMasterFollow = "ds/GetMasterFollow";
    /// <summary>
    /// 获取大师评价记录
    /// </summary>
    public const string DsGetMasterComment = "ds/GetMasterComment";
    /// <summary>
    /// 大师评价链接
    /// </summary>
    public const string DsMasterComment = "ds/MasterComment";
    /// <summary>
    /// 大师面板声明
    /// </summary>
    public const string DsMasterStatement = "ds/MasterStatement";
    /// <summary>
    /// 获取大师订单
    /// </summary>
    public const string DsGetMasterOrders = "ds/GetMasterOrders";

    #endregion
    #region 大师价格设置


    /// <summary>
    /// 设置价格列表
    /// </summary>
    public const string DsMasterSetPriceList = "ds/MasterSetPriceList";
    /// <summary>
    /// 添加设置价格
    /// </summary>
    public const string DsMasterAddPrice = "ds/MasterAddPrice";
    /// <summary>
    /// 编辑价格列表
    /// </summary>
    public const string DsMasterEditPrice = "ds/MasterEditPrice";
    /// <summary>
    /// 删除价格
    /// </summary>
    public const string DsMasterDeletePrice = "ds/MasterDeletePrice";
    /// <summary>
    /// 大师编辑订单-接单状态
    /// </summary>
    public const string DsMasterEditOrderTaking = "ds/MasterEditOrderTaking";


    #endregion

    #endregion

    #region 日历
    /// <summary>
    /// 获取公历
    /// </summary>
    public const string rlGetGongLi = "rl/GetGongRiLiData";
    /// <summary>
    /// 获取农历
    /// </summary>
    public const string rlGetNongLi = "rl/GetNongRiLiData";
    /// <summary>
    /// 获取节气
    /// </summary>
    public const string rlGetJieQiLi = "rl/GetJieQiLiData";
    /// <summary>
    /// 获取每日详情
    /// </summary>
    public const string rlGetMeiRiInfo = "rl/GetRiLiInfoByRiQi";
    /// <summary>
    /// 老黄历接口
    /// </summary>
    public const string rlLaoHuangLiInfo = "rl/GetHuangLiInfo";
    /// <summary>
    /// 购买日历用户记录
    /// </summary>
    public const string UserGouMaiRiLi = "rl/UserGouMaiRiLi";
    /// <summary>
    /// 获取三礼胡祝
    /// </summary>
    public const string GetSanLiHuZhuan = "rl/GetSanLiHuZhuan";
    #endregion

    #region 起名
    /// <summary>
    /// 获取起名页面数据
    /// </summary>
    public const string QmGetQiMing = "qm/GetQiMing";
    /// <summary>
    /// 购买起名
    /// </summary>
    public const string QmBuyQiMing = "qm/BuyQiMing";
    #endregion

    #region 八字

    #region 八字排盘
    /// <summary>
    /// 排盘数据
    /// </summary>
    public const string BzPaiPanData = "bz/GetBaZiPaiPan";
    /// <summary>
    /// 流年大运
    /// </summary>
    public const string BzLiuNianDaYun = "bz/GetLiuNianDaYun";
    /// <summary>
    /// 八字相关信息
    /// </summary>
    public const string BzFanTuiData = "bz/GetShengRiByBaZi";
    /// <summary>
    /// 用户新增操作记录
    /// </summary>
    public const string BzUserAddBaZiJiLu = "bz/GetUserAddBaZi";
    /// <summary>
    /// 操作记录置顶
    /// </summary>
    public const string BzZhiDingBaZiJiLu = "bz/StickieUserAddBaZi";
    /// <summary>
    /// 取消置顶操作记录
    /// </summary>
    public const string BzQuXiaoZhiDingBaZiJiLu = "bz/CancelStickieUserAddBaZi";
    /// <summary>
    /// 删除操作记录
    /// </summary>
    public const string BzShanChuBaZiJiLu = "bz/DeleteUserAddBaZi";

    #endregion

    #region 八字普通盘
    /// <summary>
    /// 查询是否已购买八字普通盘
    /// </summary>
    public const string GetIsBuyPuTongPan = "bz/GetIsBuyPuTongPan";
    /// <summary>
    /// 购买普通盘
    /// </summary>
    public const string UserGouMaiPuTongPan = "bz/UserGouMaiPuTongPan";
    #endregion


    #region 八字合婚
    /// <summary>
    /// 获取八字合婚是否已经购买
    /// </summary>
    public const string GetIsBuyBaZiHeHun = "bz/GetIsBuyBaZiHeHun";
    /// <summary>
    /// 获取订单信息
    /// </summary>
    public const string GetBaZiHeHun = "bz/GetBaZiHeHun";
    /// <summary>
    /// 购买八字合剂
    /// </summary>
    public const string UserBuyBaZiHeHun = "bz/UserBuyBaZiHeHun";
    #endregion
    #endregion

    #region 奇谷

    /// <summary>
    /// 奇谷查询是否购买成功
    /// </summary>
    public const string GetIsBuyDivination = "qg/GetIsBuyDivination";

    /// <summary>
    /// 奇谷购买
    /// </summary>
    public const string UserGouMaiDivination = "qg/UserGouMaiDivination";

    /// <summary>
    /// 获取六爻占卜项目
    /// </summary>
    public const string GetLiuYaoZhanBuData = "qg/GetLiuYaoZhanBuData";

    /// <summary>
    /// 六爻占卜保存
    /// </summary>
    public const string SaveLiuYaoZhanBuData = "qg/SaveLiuYaoZhanBuData";

    /// <summary>
    /// 梅花易数
    /// </summary>
    public const string GetMeiHuaYiShuData = "qg/GetMeiHuaYiShuData";


    /// <summary>
    ///梅花易数保存
    /// </summary>
    public const string SaveMeiHuaYiShuData = "qg/SaveMeiHuaYiShuData";

    /// <summary>
    /// 奇门遁甲数据
    /// </summary>
    public const string QgGetQiMenDunJiaData = "qg/GetQiMenDunJiaData";

    #endregion

    #endregion

    #region 网页链接
    /// <summary>
    /// The constants from here down are complete absolute URLs, not relative endpoint paths, so
    /// they must not be passed as UrlName to ExpectedLoad, which expects a path.
    /// </summary>
    public const string ReDianTouTiao = "https://www.myzaker.com";
    public const string BaiDuXinWen = "https://wap.baidu.com";
    public const string LiShiJinTian = "http://files.app.example/files/StaticFiles/Lssdjt/";
    public const string YuanBaoShuoMing = "https://files.app.example/Template/AppWeb/Help/jifen_shuoming/jifenInfo.html";
    public const string ZhouYiZhiShi = "https://files.app.example/Template/AppWeb/Help/xuetang_liuyao/liuyao.html";
    /// <summary>
    /// The twelve ShengXiao pages below differ only in the final file name and follow the order
    /// they are declared in; a caller that indexes by position has to keep that order.
    /// </summary>
    public const string ShengXiaoShu = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Rat.html";
    public const string ShengXiaoNiu = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Ox.html";
    public const string ShengXiaoHu = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Tiger.html";
    public const string ShengXiaoTu = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Rabbit.html";
    public const string ShengXiaoLong = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Dragon.html";
    public const string ShengXiaoShe = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Snake.html";
    public const string ShengXiaoMa = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Horse.html";
    public const string ShengXiaoYang = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Goat.html";
    public const string ShengXiaoHou = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Monkey.html";
    public const string ShengXiaoJi = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Rooster.html";
    public const string ShengXiaoGou = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Dog.html";
    public const string ShengXiaoZhu = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Pig.html";
    /// <summary>
    /// The XingZuo links are numbered 1 to 12 in the name, so callers can build or pick the field
    /// by index; the number is part of the identifier, not of the URL.
    /// </summary>
    public const string XingZuo1 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Aries.html";
    public const string XingZuo2 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Taurus.html";
    public const string XingZuo3 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Gemini.html";
    public const string XingZuo4 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Cancer.html";
    public const string XingZuo5 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Leo.html";
    public const string XingZuo6 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Virgo.html";
    public const string XingZuo7 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Libra.html";
    public const string XingZuo8 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Scorpio.html";
    public const string XingZuo9 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Sagittarius.html";
    public const string XingZuo10 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Capricorn.html";
    public const string XingZuo11 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Aquarius.html";
    public const string XingZuo12 = "http://files.app.example/files/BaiBaoXiang/ShengXiaoXingZuo/Pisces.html";
    public const string BaiSuiTu = "http://files.app.example/files/BaiBaoXiang/app_60jiazi/baisuitu.html";
    public const string XiangShuFenXi = "http://files.app.example/Template/AppWeb/xiangshu/xiangshu.html";
    public const string LiuShiJiaZi = "http://files.app.example/files/BaiBaoXiang/app_60jiazi/mulu.html";
    public const string ErBaXingXiu = "http://files.app.example/files/BaiBaoXiang/app_28xiu/index.html";
    /// <summary>
    /// The pages from here through ZhongYuan share one folder and differ only in the lower-case
    /// page name at the end.
    /// </summary>
    public const string BaiLu = "http://files.app.example/files/Unity/AppWeb/bailu.html";
    public const string ChongYang = "http://files.app.example/files/Unity/AppWeb/chongyang.html";
    public const string ChunFen = "http://files.app.example/files/Unity/AppWeb/chunfen.html";
    public const string ChunJie = "http://files.app.example/files/Unity/AppWeb/chunjie.html";
    public const string ChuShu = "http://files.app.example/files/Unity/AppWeb/chushu.html";
    public const string ChuXi = "http://files.app.example/files/Unity/AppWeb/chuxi.html";
    public const string DaHan = "http://files.app.example/files/Unity/AppWeb/dahan.html";
    public const string DaShu = "http://files.app.example/files/Unity/AppWeb/dashu.html";
    public const string DaXue = "http://files.app.example/files/Unity/AppWeb/daxue.html";
    public const string DongZhi = "http://files.app.example/files/Unity/AppWeb/dongzhi.html";
    public const string DuanWu = "http://files.app.example/files/Unity/AppWeb/duanwu.html";
    public const string ErYueEr = "http://files.app.example/files/Unity/AppWeb/eryueer.html";
    public const string GuoQing = "http://files.app.example/files/Unity/AppWeb/guoqing.html";
    public const string GuYu = "http://files.app.example/files/Unity/AppWeb/guyu.html";
    public const string HanLu = "http://files.app.example/files/Unity/AppWeb/hanlu.html";
    public const string JingZhe = "http://files.app.example/files/Unity/AppWeb/jingzhe.html";
    public const string LaBa = "http://files.app.example/files/Unity/AppWeb/laba.html";
    public const string LaoDong51 = "http://files.app.example/files/Unity/AppWeb/laodongJie.html";
    public const string LiChun = "http://files.app.example/files/Unity/AppWeb/lichun.html";
    public const string LiDong = "http://files.app.example/files/Unity/AppWeb/lidong.html";
    public const string LiQiu = "http://files.app.example/files/Unity/AppWeb/liqiu.html";
    public const string LiXia = "http://files.app.example/files/Unity/AppWeb/lixia.html";
    public const string MangZhong = "http://files.app.example/files/Unity/AppWeb/mangzhong.html";
    public const string QingMing = "http://files.app.example/files/Unity/AppWeb/qingming.html";
    public const string QiuFen = "http://files.app.example/files/Unity/AppWeb/qiufen.html";
    public const string QiXi = "http://files.app.example/files/Unity/AppWeb/qixi.html";
    public const string ShuangJiang = "http://files.app.example/files/Unity/AppWeb/shuangjiang.html";
    public const string XiaoHan = "http://files.app.example/files/Unity/AppWeb/xiaohan.html";
    public const string XiaoMan = "http://files.app.example/files/Unity/AppWeb/xiaoman.html";
    public const string XiaoNian = "http://files.app.example/files/Unity/AppWeb/xiaonian.html";
    public const string XiaoShu = "http://files.app.example/files/Unity/AppWeb/xiaoshu.html";
    public const string XiaoXue = "http://files.app.example/files/Unity/AppWeb/xiaoxue.html";
    public const string XiaZhi = "http://files.app.example/files/Unity/AppWeb/xiazhi.html";
    public const string YuanXiao = "http://files.app.example/files/Unity/AppWeb/yuanxiao.html";
    public const string YuShui = "http://files.app.example/files/Unity/AppWeb/yushui.html";
    public const string ZhongQiu = "http://files.app.example/files/Unity/AppWeb/zhongqiu.html";
    public const string ZhongYuan = "http://files.app.example/files/Unity/AppWeb/zhongyuan.html";
    /// <summary>
    /// This run of pages lives under a different template folder from the festival pages above, so
    /// the path prefixes are not interchangeable.
    /// </summary>
    public const string HongShaRi = "http://files.app.example/Template/AppWeb/hongsha.html";
    public const string JueYanHuoRi = "http://files.app.example/Template/AppWeb/jueyan.html";
    public const string ShangShuoRi = "http://files.app.example/Template/AppWeb/shangshuo.html";
    public const string DaBaiRi = "http://files.app.example/Template/AppWeb/dabai.html";
    public const string SiFeiRi = "http://files.app.example/Template/AppWeb/sifei.html";
    public const string YangGong = "http://files.app.example/Template/AppWeb/yanggong.html";
    public const string SuiPo = "http://files.app.example/Template/AppWeb/suipo.html";
    public const string YuePo = "http://files.app.example/Template/AppWeb/yuepo.html";
    public const string FenXiangGuiZe = "https://files.app.example/files/Unity/fenxiangke/fenxiang2.html";
    public const string FenXiangXueTang = "https://files.app.example/files/Unity/fenxiangke/fenxiang1.html";
    public const string YongHuXieYi = "https://files.app.example/wnlshuoming/yonghu.html";
    public const string YinSiZhengCe = "https://files.app.example/wnlshuoming/yinshi.html";
    public const string DaoJiaLiYi = "https://files.app.example/files/BaiBaoXiang/app_28xiu/daojia.html";
    public const string FoJiaLiYi = "https://files.app.example/files/BaiBaoXiang/app_28xiu/fojia.html";
    /// <summary>
    /// The value ends with an open id query parameter, so callers must append the id by
    /// concatenation: ShareUrl + 42 produces the same URL ending in "?id=42".
    /// </summary>
    public const string ShareUrl = "https://files.app.example/files/Unity/AppWeb/share1.html?id=";
    public const string ShareIcon = "https://hot.app.example/logo/about_logo.png";
    public const string RiGui1 = "https://files.app.example/files/BaiBaoXiang/app_28xiu/rigui01.html";
    public const string RiGui2 = "https://files.app.example/files/BaiBaoXiang/app_28xiu/rigui02.html";
    public const string RiGui3 = "https://files.app.example/files/BaiBaoXiang/app_28xiu/rigui03.html";
    public const string RiGui4 = "https://files.app.example/files/BaiBaoXiang/app_28xiu/rigui04.html";
    public const string RiGui5 = "https://files.app.example/files/BaiBaoXiang/app_28xiu/rigui05.html";
    public const string RiGui6 = "https://files.app.example/files/BaiBaoXiang/app_28xiu/rigui06.html";
    public const string RiGui7 = "https://files.app.example/files/BaiBaoXiang/app_28xiu/rigui07.html";
    #endregion



    #region 连接token
    /// <summary>
    /// Built once, when the class's static fields initialize, and reused by every BlindCode call;
    /// it is protected, so only NetMessage and its subclasses reach it directly.
    /// </summary>
    protected static DataListenerService listener = DataListenerServer.Create("NetData");
    /// <summary>
    /// 保存检测更新后回调函数
    /// </summary>
    public static System.Action MsgCallBack = null;
    /// <summary>
    /// 检测更新后回调函数
    /// </summary>
    public static System.Action<bool> MsgCallBack2 = null;
    /// <summary>
    /// 保存数据
    /// </summary>
    static Dictionary<string, object> DataManager = new Dictionary<string, object>();
    #endregion
    #endregion



    #region 通讯监听器
    /// <summary>
    /// 全局数据还回
    /// </summary>
    public static void BlindCode(string optname, System.Action<object> action, bool IsMany = false)
    {
        // The name is registered on the listener first, and only then is the action attached to
        // it; keeping this order means the listener already knows the name when the handler is
        // added.
        listener.AddData(optname);

        // IsMany is passed through unchanged, and the listener decides what it means; BlindCode
        // does not interpret it.
        listener.AddListenerMany(optname, action, IsMany);
    }
    #endregion
    #region webapi参数操作

    /// <summary>
    /// 添加参数
    /// </summary>
    /// <param name="Key"></param>
    /// <param name="Value"></param>
    public static void AddDataManager(string Key, object Value)
    {
        // This is an insert-or-overwrite: a second call with the same key replaces the earlier
        // value rather than throwing, as Dictionary.Add alone would. A null Key throws
        // ArgumentNullException from the dictionary.
        if (DataManager.ContainsKey(Key))
        {
            DataManager[Key] = Value;
        }
        else
        {
            DataManager.Add(Key, Value);
        }
    }
    /// <summary>
    /// 获取参数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="Key">关键字</param>
    /// <param name="IsClear">true移除数据</param>
    /// <returns></returns>
    public static T GetDataManager<T>(string Key, bool IsClear = false)
    {
        // The value is read and optionally removed in one lookup, so reading with IsClear true
        // consumes the entry; a second read of the same key then gets default(T).
        object value = null;
        if (DataManager.TryGetValue(Key, out value))
        {
            // Removal happens only when the key was found; IsClear on a missing key changes
            // nothing.
            if (IsClear)
            {
                DataManager.Remove(Key);
            }
            // This is a plain cast, so it throws InvalidCastException if the stored object is not
            // a T. For a value type T, unboxing needs the exact boxed type, and a stored null
            // throws NullReferenceException.
            return (T)value;
        }
        else
        {
            // A missing key is not an error: it yields null for reference types and zero or false
            // for value types, so callers can't tell a missing entry from a stored default.
            return default(T);
        }
    }

    /// <summary>
    /// 通讯api事件
    /// </summary>
    /// <param name="UrlName">接口方法名称</param>
    /// <param name="UrlCode">请求json格式</param>
    /// <param name="action">回调返回非必填，如果添加回调，请直接使用返回值，否则收到返回值格式转化：ApiResult result = (ApiResult)d ， 值取 result.Value</param>
    public static void ExpectedLoad(string UrlName, string UrlCode, System.Func<object, bool> action = null)
    {
        // Only one request can wait at a time. A second ExpectedLoad before MsgCallBack runs
        // overwrites the first, and that first request is never sent. Nothing is posted until
        // MsgCallBack is invoked.
        MsgCallBack = () =>
        {
            ConnecteManager.ShowNotice("正在发送请求");
            // The reply handler is installed before RequestPost is called, so it is in place
            // however soon the reply is delivered. NetMessageProcessing holds a single handler, so
            // it serves one outstanding request.
            NetMessageProcessing.instance.ApiMsgCallBack = (object d) =>
            {
                // Clearing the pending action as soon as a reply arrives keeps a later invoke of
                // MsgCallBack from sending the same request again.
                NetMessage.MsgCallBack = null;//撤销保存事件
                // With no callback, the reply must be an ApiResult, or the cast below throws. It
                // is stored under UrlName: ExpectedLoad(NetMessage.Login, json) followed by
                // GetDataManager<ApiResult>(NetMessage.Login, true) returns that reply once and
                // then removes it.
                if (action == null)
                {
                    AddDataManager(UrlName, (ApiResult)d);
                    // MsgCallBack2 is called without a null check in both branches, so it must be
                    // assigned before any reply arrives.
                    MsgCallBack2(true);
                }
                else
                {
                    // The callback's bool result is passed straight to MsgCallBack2, so the
                    // callback decides the completion flag; the no-callback branch always reports
                    // true.
                    bool IsToDelete = action(d);
                    MsgCallBack2(IsToDelete);
                }
                // Resetting the handler after use means a stray later reply finds no handler left
                // from this request.
                NetMessageProcessing.instance.ApiMsgCallBack = null;
                // The offline notice object is optional; it is hidden only when one is set, and a
                // request that never gets a reply leaves it as it was.
                if (ConnecteManager.OffLineNotice != null)
                {
                    ConnecteManager.OffLineNotice.SetActive(false);
                };
            };
            // The endpoint path and the JSON body go to the HTTP helper; the third argument is
            // null here, and replies come back through the ApiMsgCallBack set above.
            HttpHelper.instance.RequestPost(UrlName, UrlCode, null);
        };
    }
    /// <summary>
    /// 移除全部数据/指定数据
    /// </summary>
    /// <param name="Key">符合条件的数据键，若为空移除全部数据</param>
    public static void ClearDataManager(string Key = null)
    {
        // Both null and "" mean clear everything, so an empty key can never be used to remove a
        // single entry.
        if (string.IsNullOrEmpty(Key))
        {
            DataManager.Clear();
        }
        else
        {
            // Removing a key that is not present is a no-op in Dictionary, so clearing an
            // already-read entry is harmless.
            DataManager.Remove(Key);
        }
    }


    #endregion

}
