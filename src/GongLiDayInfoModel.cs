/// <summary>
/// Solar-day detail, including the previous, current and next solar terms.
/// </summary>
public class GongLiDayInfoModel
{
    public GongLiDayInfoModel()
    { }

    /// <summary>
    /// 公历日期
    /// </summary>
    public DateEntity GLRQ { get; set; }

    /// <summary>
    /// 宜定年
    /// </summary>
    public string QSEWH { get; set; }

    /// <summary>
    /// 星座
    /// </summary>
    public string XZ { get; set; }

    /// <summary>
    /// 行政区划信息
    /// </summary>
    public string ZS { get; set; }

    /// <summary>
    /// 上个节气
    /// </summary>
    public JieQiShuJuModel SGJQ { get; set; }

    /// <summary>
    /// 当前节气
    /// </summary>
    public JieQiShuJuModel DQJQ { get; set; }

    /// <summary>
    /// 下个节气
    /// </summary>
    public JieQiShuJuModel XGJQ { get; set; }
}
