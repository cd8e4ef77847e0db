using System;
/// <summary>
/// 购灯记录
/// </summary>
public class BlessTowerLampBuyRecord
{
    /// <summary>
    /// 点灯价格记录表中的code
    /// </summary>
    public int LampCode { set; get; }
    /// <summary>
    /// 到期时间
    /// </summary>
    public DateTime ExpireTime { set; get; }
    /// <summary>
    /// 点的灯对应的请神id
    /// </summary>
    public int PleaseGodId { set; get; }
    /// <summary>
    /// 点的灯是左灯还是右灯
    /// </summary>
    public int LampLeftOrRight { set; get; }
}
