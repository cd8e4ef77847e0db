/*
 * Holds compile-time constants: full URLs for three server environments and three endpoints,
 * followed by string keys whose values equal their own names.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each endpoint is a complete literal rather than being built from YuMing or XianShang, so moving
/// the host means editing every URL; YuMing and XianShang hold the same value.
/// </summary>
public class Const
{
    // // --------外网域名-------  
     public const string YuMing = "http://pay.gamehost.example/";
    // --------外网ip-------
     public const string XianShang = "http://pay.gamehost.example/";

    // -------内网ip---------  
     public const string CeShi = "http://192.168.1.62:5915/";

    //生成APK
    public const string CreateAPK = "http://pay.gamehost.example/tuiguang/CreateAPK";
    //计算服务端通用 专属推广链接
    public const string CreateAPKLink = "http://pay.gamehost.example/tuiguang/CreateAPKLink";
    //获取不同玩家下的专属推广链接
    public const string GetZhuanShuLianJie = "http://pay.gamehost.example/tuiguang/GetZhuanShuLianJie";




    /// <summary>
    /// Like the USER_SAVE keys below, each of these holds its own identifier as its value, so
    /// renaming the identifier does not change the key text.
    /// </summary>
    public const string UID = "UID";

    public const string VersionCode = "VersionCode";

    public const string IsCreate = "IsCreate";

    /// <summary>
    /// 用户设置城市代码
    /// </summary>
    public const string USER_SAVE_PROVINCESID = "USER_SAVE_PROVINCESID";
    /// <summary>
    /// 用户设置城市二级代码
    /// </summary>
    public const string USER_SAVE_COUNTIESID = "USER_SAVE_COUNTIESID";

    /// <summary>
    /// 用户设置城市名
    /// </summary>
    public const string USER_SAVE_PROVINCENAME = "USER_SAVE_PROVINCENAME";
    /// <summary>
    /// 用户设置城市2级名
    /// </summary>
    public const string USER_SAVE_COUNTIESNAME = "USER_SAVE_COUNTIESNAME";


    /// <summary>
    /// 游戏列表ID
    /// </summary>
    public const string USER_SAVE_GAMELISTING = "USER_SAVE_GAMELISTING";

}
