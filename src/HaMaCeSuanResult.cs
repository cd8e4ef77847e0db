/// <summary>
/// 号码测算结果
/// </summary>
public class HaMaCeSuanResult
{
    public HaMaCeSuanResult()
    { }

    /// <summary>
    /// 获得测算号码
    /// </summary>
    public string CSHM { get; set; }

    /// <summary>
    /// 根据不同需求的测算结果
    /// </summary>
    public int CSJG { get; set; }
}
