using System;
using System.Collections.Generic;

/// <summary>
/// Solar-month grid; Data also includes padding days from the neighbouring months.
/// </summary>
public class GlData
{
    public GlData()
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
    public List<GongNongLiShuJuBean> Data { get; set; }
}

/// <summary>
/// Lunar-month grid; IsRun marks the leap form of the month ThisM.
/// </summary>
public class NlData
{
    public NlData()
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
    /// 是否是闰月
    /// </summary>
    public bool IsRun { get; set; }

    /// <summary>
    /// 数据
    /// </summary>
    public List<GongNongLiShuJuBean> Data { get; set; }
}

public class GongNongLiShuJuBean
{
    public GongNongLiShuJuBean()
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
    /// 农历日期
    /// </summary>
    public NongLiDateEntity NLRQ { get; set; }

    /// <summary>
    /// 公历星期
    /// </summary>
    public int XQ { get; set; }

    /// <summary>
    /// 节日
    /// </summary>
    public string JR { get; set; }
}

/// <summary>
/// Plain year, month and day values with no range validation.
/// </summary>
public class DateEntity
{
    public DateEntity()
    { }

    public int Year { get; set; }
    public int Month { get; set; }
    public int Day { get; set; }

    /// <summary>
    /// Pads month and day to two digits, e.g. 2020,3,5 gives "2020-03-05"; the year is not padded.
    /// </summary>
    public string DTSTR_EN
    {
        get
        {
            return string.Format("{0}-{1:00}-{2:00}", Year, Month, Day);
        }
    }

    /// <summary>
    /// Same padding as above, e.g. 2020年03月05日.
    /// </summary>
    public string DTSTR_CN
    {
        get
        {
            return string.Format("{0}年{1:00}月{2:00}日", Year, Month, Day);
        }
    }
}

/// <summary>
/// Lunar date parts are display strings, not numbers.
/// </summary>
public class NongLiDateEntity
{
    public NongLiDateEntity()
    { }

    /// <summary>
    /// 农历年
    /// </summary>
    public string NLN { get; set; }

    /// <summary>
    /// 农历月
    /// </summary>
    public string NLY { get; set; }

    /// <summary>
    /// 农历日
    /// </summary>
    public string NLR { get; set; }

    /// <summary>
    /// 是否闰月
    /// </summary>
    public bool RYZT { get; set; }
}

public class NongLiInitData
{
    public NongLiInitData()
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
    public List<GongNongLiShuJuBean> BYRLSJ { get; set; }
}
