/// <summary>
/// 刘伯温万年历数据
/// </summary>
public class LiuYaoBean
{
    public LiuYaoBean()
    { }

    /// <summary>
    /// SSJQ and XGJQ are separate classes with the same five members as JieQiShuJuModel. A value of
    /// one cannot be assigned to another without copying each field.
    /// </summary>
    public SSJQ SSJQ { get; set; }

    public XGJQ XGJQ { get; set; }

    public DateTimeEntity QGGL { get; set; }

    public QGNL QGNL { get; set; }

    public DateTimeEntity ZTYS { get; set; }

    public MLBZ MLBZ { get; set; }
}

public class SSJQ
{
    public SSJQ()
    { }

    public DateTimeEntity JJSJ { get; set; }
    public int JJTS { get; set; }
    public string JQMC { get; set; }
    public DateEntity SLJJ { get; set; }
    public int SLTS { get; set; }
}

public class XGJQ
{
    public XGJQ()
    { }

    public DateTimeEntity JJSJ { get; set; }
    public int JJTS { get; set; }
    public string JQMC { get; set; }
    public DateEntity SLJJ { get; set; }
    public int SLTS { get; set; }
}

public class QGNL
{
    public QGNL()
    { }

    public string NLN { get; set; }
    public string NLY { get; set; }
    public string NLR { get; set; }
    /// <summary>
    /// QGNL differs from NongLiDateEntity only by this extra NLS string.
    /// </summary>
    public string NLS { get; set; }
    public bool RYZT { get; set; }
}

public class MLBZ
{
    public MLBZ()
    { }

    /// <summary>
    /// MLBZ mirrors BaZiShuJuModel's four pillar strings but is a distinct type, so values need
    /// field-by-field copying.
    /// </summary>
    public string NGZ { get; set; }
    public string YGZ { get; set; }
    public string RGZ { get; set; }
    public string SGZ { get; set; }
}
