/// <summary>
/// 许愿表
/// </summary>
public class BlessTower_PrayRecord
{
    /// <summary>
    /// Wish record id.
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// 许愿的信徒
    /// </summary>
    public string EdgeMaster { set; get; }
    /// <summary>
    /// 许愿的内容
    /// </summary>
    public string Desire { set; get; }
    /// <summary>
    /// 许愿发生的日期
    /// </summary>
    public string PrayDate { set; get; }
    /// <summary>
    /// 对应请神的Id
    /// </summary>
    public int PleaseGodId { set; get; }
}
