/// <summary>
/// 号码测算结果
/// </summary>
public class HaoMaCeSuanEntity
{
    public HaoMaCeSuanEntity()
    { }

    /// <summary>
    /// 81 数吉数凶
    /// </summary>
    public string SJ { get; set; }

    /// <summary>
    /// 81 数解释
    /// </summary>
    public string JX { get; set; }

    /// <summary>
    /// 吉凶等级
    /// </summary>
    public string XG { get; set; }

    /// <summary>
    /// 解释
    /// </summary>
    public string JS { get; set; }
}
