/// <summary>
/// Filled from the server's user JSON, so each property name has to stay the same as its key.
/// </summary>
public class UserInfoBean
{
    public int UserId { get; set; }
    public string NickName { get; set; }
    public string Telephone { get; set; }
    public string HeadIcon { get; set; }
    public int Gender { get; set; }
    public int Yuanbao { get; set; }
    /// <summary>
    /// Kept as decimal, unlike Yuanbao, so fractional commission amounts are not rounded.
    /// </summary>
    public decimal Commission { get; set; }
    /// <summary>
    /// 团队人数1
    /// </summary>
    public int MemberNumber1 { get; set; }
    /// <summary>
    /// 团队人数2
    /// </summary>
    public int MemberNumber2 { get; set; }
    /// <summary>
    /// 是否会员
    /// </summary>
    public bool IsVip { get; set; }
    /// <summary>
    /// 是否已经签到
    /// </summary>
    public bool IsSign { get; set; }
    /// <summary>
    /// 级别 0普通 1初级 2中级 3高级 4至尊
    /// </summary>
    public int Grade { get; set; }
    /// <summary>
    /// 师傅ID
    /// </summary>
    public int MasterId { get; set; }
    /// <summary>
    /// 是否是师傅
    /// </summary>
    public int IsMaster { get; set; }
    public bool IsBindQQ { get; set; }
    public bool IsBindWx { get; set; }
    /// <summary>
    /// 是否接受皇帝场悬赏令
    /// </summary>
    public bool IsOrderTakingHd { get; set; }
    /// <summary>
    /// 是否接受极速场悬赏令
    /// </summary>
    public bool IsOrderTakingJs { get; set; }
}
