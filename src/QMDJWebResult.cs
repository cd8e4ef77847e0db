/// <summary>
/// 奇门遁甲返回结果
/// </summary>
public class QMDJWebResult
{
    public QMDJWebResult()
    { }

    /// <summary>
    /// 属相
    /// </summary>
    public string ZBSX { get; set; }

    /// <summary>
    /// 姓名
    /// </summary>
    public string XingMing { get; set; }

    /// <summary>
    /// 性别
    /// </summary>
    public int XingBie { get; set; }

    /// <summary>
    /// 日期
    /// </summary>
    public DateTimeEntity RiQi { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    public int LeiXing { get; set; }

    /// <summary>
    /// 七局
    /// </summary>
    public int QiJu { get; set; }

    /// <summary>
    /// 派盘
    /// </summary>
    public int PaiPan { get; set; }

    /// <summary>
    /// 上首节气
    /// </summary>
    public JieQiShuJuModel SSJQ { get; set; }

    /// <summary>
    /// 下个节气
    /// </summary>
    public JieQiShuJuModel XGJQ { get; set; }

    /// <summary>
    /// 起干公历
    /// </summary>
    public DateTimeEntity QGGL { get; set; }

    /// <summary>
    /// 起干农历
    /// </summary>
    public QGNL QGNL { get; set; }

    /// <summary>
    /// 真太阳时
    /// </summary>
    public DateTimeEntity ZTYS { get; set; }

    /// <summary>
    /// 命理八字
    /// </summary>
    public BaZiShuJuModel MLBZ { get; set; }

    /// <summary>
    /// 空亡数据
    /// </summary>
    public QMDJKongWangShuJu KWSJ { get; set; }

    /// <summary>
    /// 起局数据
    /// </summary>
    public QMDJQiJuShuJu QJSJ { get; set; }
}
