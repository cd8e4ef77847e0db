/// <summary>
/// Groups input and lookup records: QMUserInputData combines a NamingXingShiBean, an int sex code,
/// a date-time, an int ZS and a NamingNameBean in DZ. The other types are flat rows with no logic.
/// Nothing links them beyond these property types, and no constructor fills anything, so every
/// reference member starts null.
/// </summary>
public class QMUserInputData
{
    public QMUserInputData()
    { }

    /// <summary>
    /// 姓氏
    /// </summary>
    public NamingXingShiBean XS { get; set; }

    /// <summary>
    /// 性别（1：男  其他值：女）
    /// </summary>
    public int XB { get; set; }

    /// <summary>
    /// 出生日期
    /// </summary>
    public DateTimeEntity CSRQ { get; set; }

    /// <summary>
    /// 招式
    /// </summary>
    public int ZS { get; set; }

    /// <summary>
    /// 职业
    /// </summary>
    public NamingNameBean DZ { get; set; }
}

public class NamingNameBean
{
    public NamingNameBean()
    { }

    public string HZ { get; set; }
    public int BH { get; set; }
    public string WX { get; set; }
    public int SD { get; set; }
    /// <summary>
    /// This XB is an int on the row itself, separate from the XB on QMUserInputData, and nothing
    /// keeps the two in step.
    /// </summary>
    public int XB { get; set; }
    public string PYDYD { get; set; }
    public string PYBDYD { get; set; }
    public string SM { get; set; }
    public string YM { get; set; }
    public string JS { get; set; }
    public string JD { get; set; }
    public string MR { get; set; }
    public int WZ { get; set; }
    public int ZY { get; set; }
    public string BZH { get; set; }
    public string BZHQ { get; set; }
    public string BZHH { get; set; }
    public string FG { get; set; }
    public string QW { get; set; }
    public string WEN { get; set; }
}

public class NamingXingShiBean
{
    public NamingXingShiBean()
    { }

    /// <summary>
    /// BH also appears on NamingNameBean and NamingBeiXuanDanBean, but no code here relates those
    /// values to each other.
    /// </summary>
    public int ID { get; set; }
    public int BH { get; set; }
    public string XS { get; set; }
    public string WX { get; set; }
    public int YD { get; set; }
    public string PYDYD { get; set; }
    public string PYBDYD { get; set; }
    public string SM { get; set; }
    public string YM { get; set; }
    public string JS { get; set; }
}

public class NamingYouDiaoXieYinBean
{
    public NamingYouDiaoXieYinBean()
    { }

    public string HZ { get; set; }
    public string PY { get; set; }
}

/// <summary>
/// Same HZ and PY members as NamingYouDiaoXieYinBean, yet a distinct type, so one cannot stand in
/// for the other.
/// </summary>
public class NamingWuDiaoXieYinBean
{
    public NamingWuDiaoXieYinBean()
    { }

    public string HZ { get; set; }
    public string PY { get; set; }
}

public class NamingShengMuBean
{
    public NamingShengMuBean()
    { }

    public string SM { get; set; }
}

public class NamingYunMuBean
{
    public NamingYunMuBean()
    { }

    public string YM { get; set; }
}

public class NamingShengDiaoBean
{
    public NamingShengDiaoBean()
    { }

    /// <summary>
    /// Four int fields that default to 0 when unset, so a zero cannot be told apart from a missing
    /// value.
    /// </summary>
    public int DSZ { get; set; }
    public int XSSD { get; set; }
    public int MSD1 { get; set; }
    public int MSD2 { get; set; }
}

public class NamingBeiXuanDanBean
{
    public NamingBeiXuanDanBean()
    { }

    public int ID { get; set; }
    public string XS { get; set; }
    public string MZ { get; set; }
    public string SR { get; set; }
    public int BH { get; set; }
    public int XB { get; set; }
    public string PY { get; set; }
    public string YYJS { get; set; }
    public string BHJS { get; set; }
    public string JS { get; set; }
    public string JD { get; set; }
    public string MR { get; set; }
}
