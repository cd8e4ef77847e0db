/// <summary>
/// 八字合婚结果
/// </summary>
public class BaZiHeHunResult
{
    public BaZiHeHunResult()
    { }

    /// <summary>
    /// 男八字
    /// </summary>
    public BaZiShuJuModel NBZ { get; set; }

    /// <summary>
    /// 女八字
    /// </summary>
    public BaZiShuJuModel VBZ { get; set; }

    /// <summary>
    /// 男生肖
    /// </summary>
    public string NSX { get; set; }

    /// <summary>
    /// 女生肖
    /// </summary>
    public string VSX { get; set; }

    /// <summary>
    /// 男命宫
    /// </summary>
    public string NMG { get; set; }

    /// <summary>
    /// 女命宫
    /// </summary>
    public string VMG { get; set; }

    /// <summary>
    /// 男胎元
    /// </summary>
    public string NTT { get; set; }

    /// <summary>
    /// 女胎元
    /// </summary>
    public string VTT { get; set; }

    /// <summary>
    /// 命宫数据
    /// </summary>
    public BaZiHeHunMingGong MGSJ { get; set; }

    /// <summary>
    /// 男主天乾分数
    /// </summary>
    public int NZTQFS { get; set; }

    /// <summary>
    /// 月令合分数
    /// </summary>
    public int YLHFS { get; set; }

    /// <summary>
    /// 日干相合分数
    /// </summary>
    public int RGXHFS { get; set; }

    /// <summary>
    /// 天干五合分数
    /// </summary>
    public int TGWHFS { get; set; }

    /// <summary>
    /// 纳音同宫相合分数
    /// </summary>
    public int ZNTBFS { get; set; }

    /// <summary>
    /// 总分数
    /// </summary>
    public int ZFS { get; set; }
}

/// <summary>
/// 命宫数据
/// </summary>
public class BaZiHeHunMingGong
{
    public BaZiHeHunMingGong()
    { }

    /// <summary>
    /// Life-palace score, with its annotation for both partners in MGZZ.
    /// </summary>
    public int FS { get; set; }
    public BaZiHeHunMingGongInfo MGZZ { get; set; }
}

/// <summary>
/// 命宫注释
/// </summary>
public class BaZiHeHunMingGongInfo
{
    public BaZiHeHunMingGongInfo()
    { }

    public string NMG { get; set; }
    public bool NDXSM { get; set; }
    public string NGWCZ { get; set; }

    public string VMG { get; set; }
    public bool VDXSM { get; set; }
    public string VGWCZ { get; set; }
}
