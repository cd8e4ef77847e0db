/// <summary>
/// 微信支付参数（网页传来的 JSON）
/// </summary>
public class PayInfo_wx
{
    /// <summary>
    /// All six values are held as strings, the timestamp among them.
    /// </summary>
    public string appid { get; set; }
    public string partnerid { get; set; }
    public string prepayid { get; set; }
    public string noncestr { get; set; }
    public string timeStamp { get; set; }
    public string sign { get; set; }
}
