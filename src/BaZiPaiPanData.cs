using System.Collections.Generic;

/// <summary>
/// 八字排盘返回数据
/// </summary>
public class BaZiPaiPanData
{
    public BaZiPaiPanData()
    { }

    /// <summary>
    /// 姓名
    /// </summary>
    public string XM { get; set; }

    /// <summary>
    /// 性别
    /// </summary>
    public string XB { get; set; }

    /// <summary>
    /// 星座
    /// </summary>
    public string XZ { get; set; }

    /// <summary>
    /// 生肖
    /// </summary>
    public string SX { get; set; }

    /// <summary>
    /// 格里高利时间
    /// </summary>
    public DateTimeEntity GLSJ { get; set; }

    /// <summary>
    /// 农历时间
    /// </summary>
    public NongLiDateEntity NLSJ { get; set; }

    /// <summary>
    /// 真太阳时
    /// </summary>
    public DateTimeEntity ZTYS { get; set; }

    /// <summary>
    /// 上首节气数据
    /// </summary>
    public JieQiShuJuModel SSJQ { get; set; }

    /// <summary>
    /// 下一个节气数据
    /// </summary>
    public JieQiShuJuModel XGJQ { get; set; }

    /// <summary>
    /// 岁数数据
    /// </summary>
    public BaZiTongYongShuJuStr SSSJ { get; set; }

    /// <summary>
    /// 命理八字
    /// </summary>
    public BaZiShuJuModel MLBZ { get; set; }

    /// <summary>
    /// 长生数据
    /// </summary>
    public BaZiTongYongShuJuArr CGSJ { get; set; }

    /// <summary>
    /// 真神数据
    /// </summary>
    public BaZiTongYongShuJuArr ZSSJ { get; set; }

    /// <summary>
    /// 纳音数据
    /// </summary>
    public BaZiTongYongShuJuStr NYSJ { get; set; }

    /// <summary>
    /// 大神数据
    /// </summary>
    public BaZiTongYongShuJuStr DSSJ { get; set; }

    /// <summary>
    /// 空亡数据
    /// </summary>
    public BaZiTongYongShuJuStr KWSJ { get; set; }

    /// <summary>
    /// 胎元数据
    /// </summary>
    public TaiYuanShuJu TYSJ { get; set; }

    /// <summary>
    /// 命宫数据
    /// </summary>
    public MingGongShuJu MGSJ { get; set; }

    /// <summary>
    /// 起运数据
    /// </summary>
    public QiYunShuJu SNDY { get; set; }

    /// <summary>
    /// 流年大运数据
    /// </summary>
    public List<LiuNianDaYunShuJu> LNDY { get; set; }
}

/// <summary>
/// Per-pillar string arrays for the year, month, day and hour pillars; array length is not fixed
/// here.
/// </summary>
public class BaZiTongYongShuJuArr
{
    public BaZiTongYongShuJuArr()
    {

    }

    public string[] N { get; set; }

    public string[] Y { get; set; }

    public string[] R { get; set; }

    public string[] S { get; set; }
}

public class TaiYuanShuJu
{
    public TaiYuanShuJu()
    {

    }

    public string TYGZ { get; set; }

    public string TYNY { get; set; }
}

public class MingGongShuJu
{
    public MingGongShuJu()
    {

    }

    public string MGGZ { get; set; }

    public string MGNY { get; set; }
}

/// <summary>
/// Luck-start data: start moment, a start description, a second date, and the ten-year period list.
/// </summary>
public class QiYunShuJu
{
    public QiYunShuJu()
    {

    }
    public int DYSN { get; set; }
    public DateTimeEntity QYSC { get; set; }
    public string QYSJ { get; set; }
    public DateTimeEntity JYSJ { get; set; }
    public List<ShiNianDaYunShuJu> SNDY { get; set; }
}

/// <summary>
/// One ten-year luck period with its pillar, start date, end date and two descriptive strings.
/// </summary>
public class ShiNianDaYunShuJu
{
    public ShiNianDaYunShuJu()
    {

    }

    public string SNGZ { get; set; }
    public DateTimeEntity KSQY { get; set; }
    public string SNSS { get; set; }
    public string SNDS { get; set; }
    public DateTimeEntity JSQY { get; set; }
}

/// <summary>
/// Groups yearly entries between a start year and an end year; nothing enforces that the start
/// comes before the end.
/// </summary>
public class LiuNianShuJu
{
    public LiuNianShuJu()
    {

    }

    /// <summary>
    /// 开始流年
    /// </summary>
    public int KSLN { get; set; }

    /// <summary>
    /// 结束流年
    /// </summary>
    public int JSLN { get; set; }

    public List<LiuNianDaYunShuJu> SNDY { get; set; }
}

/// <summary>
/// One yearly entry: date, pillar, an int value and two descriptive strings.
/// </summary>
public class LiuNianDaYunShuJu
{
    public LiuNianDaYunShuJu()
    {

    }

    public DateTimeEntity LNSJ { get; set; }
    public string LNGZ { get; set; }
    public int LNNL { get; set; }
    public string LNSS { get; set; }
    public string LNDS { get; set; }
}
