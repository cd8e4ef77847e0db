using System;
using System.Collections.Generic;

/// <summary>
/// Solar-term calendar month; Data includes padding days with SFBY set to false.
/// </summary>
public class JieQiLiShuJuBean
{
    public JieQiLiShuJuBean()
    { }

    /// <summary>
    /// 当前年
    /// </summary>
    public int ThisY { get; set; }

    /// <summary>
    /// 当前月
    /// </summary>
    public int ThisM { get; set; }

    /// <summary>
    /// 数据
    /// </summary>
    public List<JieQiLiData> Data { get; set; }
}

public class JieQiLiData
{
    public JieQiLiData()
    { }

    /// <summary>
    /// 是否属于本月
    /// </summary>
    public bool SFBY { get; set; }

    /// <summary>
    /// 公历日期
    /// </summary>
    public DateEntity GLRQ { get; set; }

    /// <summary>
    /// 节气历时间
    /// </summary>
    public JieQiDateModel JQLSJ { get; set; }

    /// <summary>
    /// 干支纪年
    /// </summary>
    public GanZhiShuJuModel GZJN { get; set; }

    /// <summary>
    /// 公历星期
    /// </summary>
    public int XQ { get; set; }

    /// <summary>
    /// 节气名称
    /// </summary>
    public string JQMC { get; set; }
}

/// <summary>
/// Term-calendar date parts are strings.
/// </summary>
public class JieQiDateModel
{
    public JieQiDateModel()
    { }

    /// <summary>
    /// 节气年
    /// </summary>
    public string JQN { get; set; }

    /// <summary>
    /// 节气月
    /// </summary>
    public string JQY { get; set; }

    /// <summary>
    /// 节气日
    /// </summary>
    public string JQR { get; set; }
}

/// <summary>
/// Year, month and day pillars only, with no hour pillar.
/// </summary>
public class GanZhiShuJuModel
{
    public GanZhiShuJuModel()
    { }

    /// <summary>
    /// 年柱
    /// </summary>
    public string NGZ { get; set; }

    /// <summary>
    /// 月柱
    /// </summary>
    public string YGZ { get; set; }

    /// <summary>
    /// 日柱
    /// </summary>
    public string RGZ { get; set; }
}

/// <summary>
/// Range holding the days of the current term-calendar month.
/// </summary>
public class JieQiLiInitData
{
    public JieQiLiInitData()
    { }

    /// <summary>
    /// 开始时间
    /// </summary>
    public DateTime KSSJ { get; set; }

    /// <summary>
    /// 结束时间
    /// </summary>
    public DateTime JSSJ { get; set; }

    /// <summary>
    /// 本月日历数据
    /// </summary>
    public List<JieQiLiData> BYRLSJ { get; set; }
}
