/// <summary>
/// Lunar-day detail; YTS is the number of days in the lunar month.
/// </summary>
public class NongLiDayInfoModel
{
    public NongLiDayInfoModel()
    { }

    /// <summary>
    /// 农历日期
    /// </summary>
    public NongLiDateEntity NLRQ { get; set; }

    /// <summary>
    /// 动物衣
    /// </summary>
    public string DXY { get; set; }

    /// <summary>
    /// 月天数
    /// </summary>
    public int YTS { get; set; }

    /// <summary>
    /// 干支纪年
    /// </summary>
    public GanZhiShuJuModel GZJN { get; set; }

    /// <summary>
    /// 建日月
    /// </summary>
    public string JRY { get; set; }

    /// <summary>
    /// 建日建
    /// </summary>
    public string JRJ { get; set; }

    /// <summary>
    /// 时间晨午昏夜
    /// </summary>
    public string SJSF { get; set; }
}
