/// <summary>
/// 年号数据模型
/// </summary>
public class NianHaoShuJuModel
{
    public NianHaoShuJuModel()
    { }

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
    /// 年次
    /// </summary>
    public string NC { get; set; }

    /// <summary>
    /// 年号
    /// </summary>
    public string NH { get; set; }
}
