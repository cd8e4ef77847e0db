/// <summary>
/// Solar-term day detail; JGTS counts the days since the current term began.
/// </summary>
public class JieQiLiDayInfoModel
{
    public JieQiLiDayInfoModel()
    { }

    /// <summary>
    /// 节气历时间
    /// </summary>
    public JieQiDateModel JQLSJ { get; set; }

    /// <summary>
    /// 生肖
    /// </summary>
    public string SX { get; set; }

    /// <summary>
    /// 节气寄托名称
    /// </summary>
    public string YJ { get; set; }

    /// <summary>
    /// 节气八字数据
    /// </summary>
    public GanZhiShuJuModel GZJN { get; set; }

    /// <summary>
    /// 上个节气岁数
    /// </summary>
    public string SGZS { get; set; }

    /// <summary>
    /// 交过天数
    /// </summary>
    public int JGTS { get; set; }

    /// <summary>
    /// 是否是正日
    /// </summary>
    public bool SFZR { get; set; }

    /// <summary>
    /// 次上节气
    /// </summary>
    public string CSJQ { get; set; }

    /// <summary>
    /// 下个节气岁数
    /// </summary>
    public string XGZS { get; set; }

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
}

/// <summary>
/// One solar term with its exact time, a date, and two day counts.
/// </summary>
public class JieQiShuJuModel
{
    public JieQiShuJuModel()
    { }

    /// <summary>
    /// 节气名称
    /// </summary>
    public string JQMC { get; set; }

    /// <summary>
    /// 节气时间
    /// </summary>
    public DateTimeEntity JJSJ { get; set; }

    /// <summary>
    /// 岁历节气
    /// </summary>
    public DateEntity SLJJ { get; set; }

    /// <summary>
    /// 节距天数
    /// </summary>
    public int JJTS { get; set; }

    /// <summary>
    /// 岁历天数
    /// </summary>
    public int SLTS { get; set; }
}
