/// <summary>
/// 灯的定价表(购买点灯)
/// </summary>
public class BlessTowerLampPrice
{
    /// <summary>
    /// Price row id; Code links to LampCode in BlessTowerLampBuyRecord.
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// 点灯CODE
    /// </summary>
    public int Code { get; set; }
    /// <summary>
    /// 点灯持续天数
    /// </summary>
    public int Duration { get; set; }
    /// <summary>
    /// 灯当前价格(单价)
    /// </summary>
    public int Price { get; set; }
}
