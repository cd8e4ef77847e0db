/// <summary>
/// 24节气表获取结果
/// </summary>
public class ErShiSiJieQiBiaoResult
{
    public ErShiSiJieQiBiaoResult()
    { }

    /// <summary>
    /// 十六岁生年
    /// </summary>
    public int SSN { get; set; }

    /// <summary>
    /// 节气名称
    /// </summary>
    public string JQMC { get; set; }

    /// <summary>
    /// 八字数据
    /// </summary>
    public BaZiShuJuModel BZSJ { get; set; }

    /// <summary>
    /// 农历数据
    /// </summary>
    public NongLiDateEntity NLSJ { get; set; }

    /// <summary>
    /// 节气时间
    /// </summary>
    public DateTimeEntity JQSJ { get; set; }

    /// <summary>
    /// 星期
    /// </summary>
    public int XQ { get; set; }
}
