/// <summary>
/// 八字排盘用户输入数据
/// </summary>
public class BZPPUserInputData
{
    public BZPPUserInputData()
    { }

    /// <summary>
    /// 姓名
    /// </summary>
    public string XM { get; set; }

    /// <summary>
    /// 性别（1：男  其他值：女）
    /// </summary>
    public int XB { get; set; }

    /// <summary>
    /// 出生日期
    /// </summary>
    public DateTimeEntity CSRQ { get; set; }

    /// <summary>
    /// 历法类型（1：公历  其它值：农历）
    /// </summary>
    public int SRLX { get; set; }

    /// <summary>
    /// 是否闰月
    /// </summary>
    public bool IsRun { get; set; }

    /// <summary>
    /// 经度
    /// </summary>
    public double JD { get; set; }

    /// <summary>
    /// 纬度
    /// </summary>
    public double WD { get; set; }

    /// <summary>
    /// 是否子时换日
    /// </summary>
    public bool IsXBZ { get; set; }
}
