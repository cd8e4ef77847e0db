using System.Collections.Generic;

/// <summary>
/// 许愿记录
/// </summary>
public class QFTPrayRecord
{
    /// <summary>
    /// 对应的请神Id
    /// </summary>
    public int PleaseGodId { set; get; }
    /// <summary>
    /// 当前许愿表
    /// </summary>
    public List<BlessTower_PrayRecord> NowPray { set; get; }
    /// <summary>
    /// 已实现许愿表
    /// </summary>
    public List<BlessTower_PrayRecord> AchievePray { set; get; }
}
