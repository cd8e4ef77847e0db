/// <summary>
/// 智慧择日查询数据
/// </summary>
public class ZeRiChaXunData
{
    public ZeRiChaXunData()
    { }

    /// <summary>
    /// 真太阳时间
    /// </summary>
    public ChineseDateTime ZRSJ { get; set; }

    /// <summary>
    /// 八字数据
    /// </summary>
    public BaZiShuJuModel BZSJ { get; set; }
}

/// <summary>
/// Bone-weight input echo: sex, birth time, pillars and lunar date.
/// </summary>
public class ChengGuWebResult
{
    public ChengGuWebResult()
    { }

    /// <summary>
    /// 性别
    /// </summary>
    public int XB { get; set; }

    /// <summary>
    /// 出生日期
    /// </summary>
    public DateTimeEntity GLSJ { get; set; }

    /// <summary>
    /// 八字数据
    /// </summary>
    public BaZiShuJuModel BZSJ { get; set; }

    /// <summary>
    /// 农历数据
    /// </summary>
    public NongLiDateEntity NLSJ { get; set; }
}

/// <summary>
/// Bone-weight reading text.
/// </summary>
public class ChengGuJiSuanReslut
{
    public ChengGuJiSuanReslut()
    { }

    /// <summary>
    /// 坐立计算
    /// </summary>
    public string ZLJS { get; set; }

    /// <summary>
    /// 称骨歌位
    /// </summary>
    public string CGGW { get; set; }

    /// <summary>
    /// 称骨歌计算
    /// </summary>
    public string CGGJS { get; set; }

    /// <summary>
    /// 命运解说
    /// </summary>
    public string MYJS { get; set; }
}
