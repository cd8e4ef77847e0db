/// <summary>
/// 注册登录返回
/// </summary>
public class LoginRegistBean
{
    public LoginRegistBean()
    { }

    /// <summary>
    /// 用户Id
    /// </summary>
    public int UserId { get; set; }

    /// <summary>
    /// 性别
    /// </summary>
    public int Gender { get; set; }

    /// <summary>
    /// 昵称
    /// </summary>
    public string NickName { get; set; }

    /// <summary>
    /// 手机号
    /// </summary>
    public string Telephone { get; set; }

    /// <summary>
    /// 元宝数量
    /// </summary>
    public int Yuanbao { get; set; }

    /// <summary>
    /// 是否是Vip
    /// </summary>
    public bool IsVip { get; set; }

    /// <summary>
    /// 师傅Id
    /// </summary>
    public int MasterId { get; set; }

    /// <summary>
    /// 是否是师傅
    /// </summary>
    public int IsMaster { get; set; }

    /// <summary>
    /// 头像
    /// </summary>
    public string HeadIcon { get; set; }

    /// <summary>
    /// 是否签到
    /// </summary>
    public bool IsSign { get; set; }

    /// <summary>
    /// 当前余额佣金
    /// </summary>
    public double Commission { get; set; }

    /// <summary>
    /// 一级会员数量
    /// </summary>
    public int MemberNumber1 { get; set; }

    /// <summary>
    /// 二级会员数量
    /// </summary>
    public int MemberNumber2 { get; set; }
}
