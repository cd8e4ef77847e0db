/// <summary>
/// Chater 成员
/// </summary>
public class ChatRoomMamber
{

    /// <summary>
    /// Empty constructor kept for JSON mapping.
    /// </summary>
    public ChatRoomMamber()
    {
    }
    /// <summary>
    /// 用户id
    /// </summary>
    public int UserId { get; set; }
	/// <summary>
	/// 头像
	/// </summary>
	public string HeadIcon { get; set; }

	/// <summary>
	/// 昵称
	/// </summary>
	public string UserName { get; set; }
    
}
