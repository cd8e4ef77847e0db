using System.Collections.Generic;

/// <summary>
/// 老皇历日历
/// </summary>
public class LaoHuangLiCalendar
{
    public LaoHuangLiCalendar()
    { }

    /// <summary>
    /// 十二生肖以立春为界
    /// </summary>
    public string SXN { get; set; }

    /// <summary>
    /// 星期
    /// </summary>
    public int XQ { get; set; }

    /// <summary>
    /// 时间真干支
    /// </summary>
    public string SJSF { get; set; }

    /// <summary>
    /// 八字数据
    /// </summary>
    public BaZiShuJuModel BZSJ { get; set; }

    /// <summary>
    /// 公历时间
    /// </summary>
    public DateEntity GLSJ { get; set; }

    /// <summary>
    /// 农历时间
    /// </summary>
    public NongLiDateEntity NLSJ { get; set; }

    /// <summary>
    /// 其它节气
    /// </summary>
    public Dictionary<string, string> QTJS { get; set; }

    /// <summary>
    /// 节气寄托
    /// </summary>
    public string JQJR { get; set; }

    /// <summary>
    /// 值人神
    /// </summary>
    public string ZRF { get; set; }

    /// <summary>
    /// 彭祖百忌宜忌
    /// </summary>
    public string CBF { get; set; }

    /// <summary>
    /// 值神名神
    /// </summary>
    public string MSF { get; set; }

    /// <summary>
    /// 宜定岁结果
    /// </summary>
    public string QSEWH { get; set; }

    /// <summary>
    /// 宜定岁推算
    /// </summary>
    public string JQTS { get; set; }
}
