/// <summary>
/// 老皇历 - 十二建神 - 黄黑道
/// </summary>
public class HuangHeiDao
{
    /// <summary>
    /// As with each type here, the empty constructor leaves every string null and every int 0 until
    /// assigned.
    /// </summary>
    public HuangHeiDao()
    { }

    public string xs { get; set; }
    public string js { get; set; }
}

/// <summary>
/// 老皇历 - 神煞拾遗 - 宜忌内容
/// </summary>
public class YiJiContent
{
    public YiJiContent()
    { }

    public string ys { get; set; }
    public string js { get; set; }
}

/// <summary>
/// 老皇历 - 神煞拾遗
/// </summary>
public class YiJiAllData
{
    public YiJiAllData()
    { }

    /// <summary>
    /// YDZ and RGZ are kept as given, and nothing here checks them or links them to the arrays
    /// below.
    /// </summary>
    public string YDZ { get; set; }
    public string RGZ { get; set; }
    /// <summary>
    /// YS and JS stay null until assigned, so callers must set them before indexing or looping over
    /// them.
    /// </summary>
    public string[] YS { get; set; }
    public string[] JS { get; set; }
}

public class RiChong
{
    public RiChong()
    { }

    /// <summary>
    /// Three independent strings, none derived from another, so each must be filled separately.
    /// </summary>
    public string rc { get; set; }
    public string cx { get; set; }
    public string js { get; set; }
}

public class TaiShen
{
    public TaiShen()
    { }

    public string ts { get; set; }
    public string js { get; set; }
}

public class ErBaXiu
{
    public ErBaXiu()
    { }

    public string xx { get; set; }
    public string js { get; set; }
}

public class PengZuBaiJi
{
    public PengZuBaiJi()
    { }

    public string bj { get; set; }
    public string js { get; set; }
}

public class ShiErShen
{
    public ShiErShen()
    { }

    public string zw { get; set; }
    public string nr { get; set; }
    public string js { get; set; }
    public string xq { get; set; }
}

public class JiShenFangWei
{
    public JiShenFangWei()
    { }

    /// <summary>
    /// Five string-and-int pairs that share a prefix (xs, cs, gs, gs with suffix 2, fs); an unset
    /// int reads as 0, so a 0 cannot tell a missing value from a real one.
    /// </summary>
    public string xsfw { get; set; }
    public int xsjd { get; set; }
    public string csfw { get; set; }
    public int csjd { get; set; }
    public string gsfw { get; set; }
    public int gsjd { get; set; }
    public string gsfw2 { get; set; }
    public int gsjd2 { get; set; }
    public string fsfw { get; set; }
    public int fsjd { get; set; }
}

public class ShiChenJiXiong
{
    public ShiChenJiXiong()
    { }

    public string xs { get; set; }
    public string jx { get; set; }
}

public class ShiChenNeiRong
{
    public ShiChenNeiRong()
    { }

    /// <summary>
    /// All eighteen fields are independent strings that start null, so consumers must check each
    /// one on its own.
    /// </summary>
    public string sj { get; set; }
    public string sx { get; set; }
    public string jx { get; set; }
    public string qg { get; set; }
    public string ys { get; set; }
    public string js { get; set; }
    public string yt { get; set; }
    public string em { get; set; }
    public string er { get; set; }
    public string mr { get; set; }
    public string rc { get; set; }
    public string xj { get; set; }
    public string pt { get; set; }
    public string yl { get; set; }
    public string fm { get; set; }
    public string hy { get; set; }
    public string qf { get; set; }
    public string qz { get; set; }
}
