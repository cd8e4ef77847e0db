/// <summary>
/// Plain data holder for a player's identity, profile, currency and online state; the two-argument
/// constructor sets only uid and name and leaves everything else at its default.
/// </summary>
public class BasicAvatar
{
    public BasicAvatar(int _uid, string _name)
    {
        uid = _uid;
        name = _name;
    }

    /// <summary>
    /// Leaves every member at its default value, so uid is 0 and name is null.
    /// </summary>
    public BasicAvatar()
    {
    }

    public int uid { get; set; }
    public string name { get; set; }
    public string authenticationCode { get; set; }
    public string Sex { get; set; }
    public int PersonalRoomCardCount { get; set; }



    /// <summary>
    /// 头像链接
    /// </summary>
	public string IconLink { set; get; }
    /// <summary>
    /// 玩家是否离线
    /// </summary>
    public bool IsOffLine { get; set; }
    /// <summary>
    /// 金币
    /// </summary>
    public int Gold;
    /// <summary>
    /// 坐标
    /// </summary>
    public string Coordinate { set; get; }
}
