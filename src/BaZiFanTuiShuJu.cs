/*
 * Carries a reverse lookup result: pillars in MLBZ and, in SJLB, entries that each pair a
 * date-time CSRQ with a string list CDXX.
 */
using System.Collections.Generic;

/// <summary>
/// 八字反推返回数据
/// </summary>
public class BaZiFanTuiShuJu
{
    public BaZiFanTuiShuJu()
    { }

    /// <summary>
    /// 命理八字
    /// </summary>
    public BaZiShuJuModel MLBZ { get; set; }

    /// <summary>
    /// 时间类表
    /// </summary>
    public List<BaZiFanTuiList> SJLB { get; set; }
}

public class BaZiFanTuiList
{
    public BaZiFanTuiList()
    { }

    public DateTimeEntity CSRQ { get; set; }
    public List<string> CDXX { get; set; }
}
