/// <summary>
/// 八字反推用户输入数据
/// </summary>
public class BZFTUserInputData
{
    public BZFTUserInputData()
    { }

    /// <summary>
    /// 姓名
    /// </summary>
    public string XM { get; set; }

    /// <summary>
    /// 性别（1：男  其他值：女）
    /// </summary>
    public int XB { get; set; }

    /// <summary>
    /// 出生日期
    /// </summary>
    public DateTimeEntity CSRQ { get; set; }

    /// <summary>
    /// 命理八字
    /// </summary>
    public BaZiShuJuModel MLBZ { get; set; }
}
