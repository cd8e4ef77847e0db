using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用户数据
/// </summary>
public class UserData
{
    private static UserData i;
    /// <summary>
    /// Created on first read and then reused, so every screen sees the same profile and the same
    /// saved tool inputs.
    /// </summary>
    public static UserData instance
    {
        get
        {
            if (i == null)
            {
                i = new UserData();
            }
            return i;
        }
    }
    /// <summary>
    /// 用户唯一标识
    /// </summary>
    public int UserId { get; set; }
    /// <summary>
    /// 是否是第一次进入黄历管理
    /// </summary>
    public bool IsFirstMainPage = true;

    //标签标识符
    public string NavigationFlag = "btn_wannianli";

    /// <summary>
    /// 用户昵称
    /// </summary>
    public string NickName { get; set; }
    /// <summary>
    /// 用户手机号
    /// </summary>
    public string Telephone { get; set; }
    /// <summary>
    /// 头像
    /// </summary>
    public string HeadIcon { get; set; }
    /// <summary>
    /// 性别
    /// </summary>
    public int Gender { get; set; }

    /// <summary>
    /// 元宝数量
    /// </summary>
    public int Yuanbao { get; set; }

    /// <summary>
    /// 佣金数量
    /// </summary>
    public decimal Commission { get; set; }


    /// <summary>
    /// 第一级成员数量
    /// </summary>
    public int MemberNumber1 { get; set; }
    /// <summary>
    /// 第二级成员数量
    /// </summary>
    public int MemberNumber2 { get; set; }

    /// <summary>
    /// 是否是VIP
    /// </summary>
    public bool IsVip { get; set; }

    /// <summary>
    /// 签到标志
    /// </summary>
    public bool IsSign { get; set; }

    /// <summary>
    /// 大师ID
    /// </summary>
    public int MasterId { get; set; }

    /// <summary>
    /// 是否是大师
    /// </summary>
    public int IsMaster { get; set; }

    /// <summary>
    /// 大师等级
    /// </summary>
    public int Grade { get; set; }

    /// <summary>
    /// 是否绑定QQ
    /// </summary>
    public bool IsBindQQ { get; set; }
    /// <summary>
    /// 是否绑定微信
    /// </summary>
    public bool IsBindWx { get; set; }

    /// <summary>
    /// 绑定手机标示 1登录注册绑定手机 2请大师绑定手机 3 修改密码绑定手机
    /// </summary>
    public int BindPhoneType = 1;


    /// <summary>
    /// 是否在线接单的回馈
    /// </summary>
    public bool IsOrderTakingHd { get; set; }
    /// <summary>
    /// 是否在线接单的顾客
    /// </summary>
    public bool IsOrderTakingJs { get; set; }

    //webtitle;
    public string WebViewTitle { get; set; }
    //webUrl;
    public string WebViewUrl { get; set; }

    /// <summary>
    /// 登录类型
    /// </summary>
    public string LoginType { get; set; }
    /// <summary>
    /// 第三方登录讯飞OpenId
    /// </summary>
    public string OpenId { get; set; }
    /// <summary>
    /// 第三方登录讯飞昵称
    /// </summary>
    public string ThirdName { get; set; }
    /// <summary>
    /// 第三方登录讯飞性别 返回值 1：男。 2：女 
    /// </summary>
    public string ThirdGender { get; set; }
    /// <summary>
    /// 第三方登录讯飞头像
    /// </summary>
    public string ThirdHeadUrl { get; set; }

    #region 风水布局

    //风水布局坐向
    public string FengShuiZuoXiang { get; set; }
    //风水布局类型
    public string FengShuiType { get; set; }
    public string BuJuType { get; set; }
    /// <summary>
    /// A plain field, not a property, that starts at 1 for each new instance.
    /// </summary>
    public int DingXiangType = 1;

    #endregion

    #region Upgrade

    /// <summary>
    /// Each constant in this region has its own name as its value, except Uid, whose value is
    /// "UserId".
    /// </summary>
    public const string ISAgreeService = "ISAgreeService";
    /// <summary>
    /// 是否登录
    /// </summary>
    public const string IsLogin = "IsLogin";
    /// <summary>
    /// 用户Id
    /// </summary>
    public const string Uid = "UserId";
    //皮肤颜色
    public const string SkinColor = "SkinColor";
    //Mac地址
    public const string MAC = "MAC";
    public const string XingZuoChoose = "XingZuoChoose";

    //首界面命理展示
    public const string XingZuo = "XingZuo";
    public const string ShengXiao = "ShengXiao";
    public const string QiFuTai = "QiFuTai";
    public const string LingQian = "LingQian";
    public const string HuangLi = "HuangLi";
    public const string BaZiPaiPan = "BaZiPaiPan";
    public const string LiuYaoPaiPan = "LiuYaoPaiPan";
    public const string MeiHuaYiShu = "MeiHuaYiShu";
    public const string LiuRenPaiPan = "LiuRenPaiPan";
    public const string QiMenDunJia = "QiMenDunJia";
    public const string ZiWeiDouShu = "ZiWeiDouShu";
    public const string BaZiZuHe = "BaZiZuHe";
    public const string YiPanDuoPai = "YiPanDuoPai";
    public const string CaiXiLuoPan = "CaiXiLuoPan";
    public const string ChengGuCeSuan = "ChengGuCeSuan";
    public const string ShengNanNv = "ShengNanNv";
    public const string BaZiHeHun = "BaZiHeHun";
    public const string HaoMaCeSuan = "HaoMaCeSuan";
    public const string XiangShuFenXi = "XiangShuFenXi";
    public const string RiGui = "RiGui";

    //星宿能量
    public const string XingXiu = "XingXiu";

    public const string BaZhaiFengShui = "BaZhaiFengShui";
    public const string XuanKongFengShui = "XuanKongFengShui";

    #endregion


    /// <summary>
    /// These two inputs start non-null. Other saved inputs such as ZeRiBirth, LiuGuaList and
    /// QiMingData stay null until assigned.
    /// </summary>
    public BZPPUserInputData BaZiPaiPanData { get; set; } = new BZPPUserInputData();

    public BZFTUserInputData BaZiFanTuiData { get; set; } = new BZFTUserInputData();




    /// <summary>
    /// 0表示通过生日时辰查询日柜 1表示通过性别生日查询合婚日柜
    /// </summary>
    public int WsqgType { get; set; }

    /// <summary>
    /// 占卜类型   小猫卜是0
    /// </summary>
    public string ZhanBuType { get; set; }

    //六爻卜卦数据
    public List<int> LiuGuaList { get; set; }

    /// <summary>
    /// 六爻请神赠言
    /// </summary>
    public string LiuYaoBeanString { get; set; }

    /// <summary>
    /// 状态参数
    /// </summary>
    public string ShareFlag { get; set; }

    /// <summary>
    /// 分享截图所在的相对路径（接在 sharePath 后面）
    /// </summary>
    public string Url { get; set; }

    /// <summary>
    /// 生男生女标识
    /// </summary>
    public string NanNvFlag { get; set; }



    //择日请用辨别状态： 0表示择财、出行等通用 1表示结婚  2标识动土破土开工等   3标识开业
    public int ZeRiYiJiFlag { get; set; }


    /// <summary>
    /// 择日生辰日期数据
    /// </summary>
    public GongNongLiZhuanHuan ZeRiBirth { get; set; }

    /// <summary>
    /// 适婚择日男方的生辰八字数据
    /// </summary>
    public GongNongLiZhuanHuan ZeRiManDate { get; set; }
    /// <summary>
    /// 适婚择日女方的生辰八字数据
    /// </summary>
    public GongNongLiZhuanHuan ZeRiWomanDate { get; set; }
    /// <summary>
    /// 判断是否使用八字！
    /// </summary>
    public bool IsUseBaZi { get; set; }


    /// <summary>
    /// 0代表起基础皇历吉日列表 1代表开业吉日列表
    /// 2代表出行吉日列表
    /// 3代表安葬吉日列表
    /// 4代表祈福吉日列表
    /// 5代表结婚吉日列表
    /// 6求职吉日列表
    /// 7找工作吉日列表
    /// 8出货吉日列表
    /// 9理财投资吉日列表
    /// 10合作生意吉日列表
    /// 11理财吉日列表
    /// 12投标吉日列表
    /// 13库房开仓吉日列表
    /// 14下单吉日列表
    /// 15动土破土吉日列表
    /// 16修造架设吉日列表
    /// 17装修吉日列表
    /// 18搬家入宅吉日列表
    /// 19订婚吉日列表
    /// 20求子吉日列表
    /// 21开市
    /// 22订婚
    /// </summary>
    public int ZeRiTypeFlag { get; set; }

    /// <summary>
    /// 具体择日的类型内容
    /// </summary>
    public string ZeRiTypeContent { get; set; }

    /// <summary>
    /// Null until assigned, so check it before enumerating.
    /// </summary>
    public List<ZeRiChaXunData> ZeRiDateList { get; set; }





    /// <summary>
    /// 存储我的钱包的数据
    /// </summary>
    public UserMyMoney userMyMoney { get; set; }

    #region 黄历日期数据
    /// <summary>
    /// Holds DateTime.MinValue until set.
    /// </summary>
    public DateTime HuangLiDataTime { get; set; }

    #endregion

    /// <summary>
    /// 获取农历数据
    /// </summary>
    public GongNongLiShuJuBean NongLiData { get; set; }


    /// <summary>
    /// 24节气数据表
    /// </summary>
    public JieQiLiData JieQiLiData { get; set; }

    /// <summary>
    /// 起名数据
    /// </summary>
    public QMUserInputData QiMingData { get; set; }


}
