/// <summary>
/// 八字数据模型
/// </summary>
public class BaZiShuJuModel
{
    public BaZiShuJuModel()
    { }

    /// <summary>
    /// 年柱
    /// </summary>
    public string NGZ { get; set; }

    /// <summary>
    /// 月柱
    /// </summary>
    public string YGZ { get; set; }

    /// <summary>
    /// 日柱
    /// </summary>
    public string RGZ { get; set; }

    /// <summary>
    /// 时柱
    /// </summary>
    public string SGZ { get; set; }
}
