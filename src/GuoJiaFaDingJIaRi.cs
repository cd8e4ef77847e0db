/// <summary>
/// 国家法定佳日
/// </summary>
public class GuoJiaFaDingJIaRi
{
    public GuoJiaFaDingJIaRi()
    { }

    /// <summary>
    /// 公历年
    /// </summary>
    public int JRN { get; set; }

    /// <summary>
    /// 公历月
    /// </summary>
    public int JRY { get; set; }

    /// <summary>
    /// 公历日
    /// </summary>
    public int JRR { get; set; }

    /// <summary>
    /// 佳日名称
    /// </summary>
    public string JRMC { get; set; }

    /// <summary>
    /// 佳日状态
    /// </summary>
    public int JRZT { get; set; }
}
