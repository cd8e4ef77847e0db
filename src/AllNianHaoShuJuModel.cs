using System.Collections.Generic;

/// <summary>
/// 全部年号数据
/// </summary>
public class AllNianHaoShuJuModel
{
    public AllNianHaoShuJuModel()
    { }

    /// <summary>
    /// 公历起始年
    /// </summary>
    public int GLQSN { get; set; }

    /// <summary>
    /// 朝代
    /// </summary>
    public string CD { get; set; }

    /// <summary>
    /// 朝号
    /// </summary>
    public string CH { get; set; }

    /// <summary>
    /// 皇帝
    /// </summary>
    public string HD { get; set; }

    /// <summary>
    /// 年号
    /// </summary>
    public string NH { get; set; }

    /// <summary>
    /// 年次
    /// </summary>
    public List<AllNianHaoGongLiList> NC { get; set; }
}

/// <summary>
/// Pairs a Gregorian year with its reign-year label, for mapping years in either direction.
/// </summary>
public class AllNianHaoGongLiList
{
    public AllNianHaoGongLiList()
    { }

    /// <summary>
    /// 公历年
    /// </summary>
    public int GLN { get; set; }

    /// <summary>
    /// 年次
    /// </summary>
    public string NC { get; set; }
}
