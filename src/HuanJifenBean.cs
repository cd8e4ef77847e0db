/// <summary>
/// 兑换积分返回数据
/// </summary>
public class HuanJifenBean
{
    public HuanJifenBean()
    { }

    /// <summary>
    /// 元宝账户余额
    /// </summary>
    public int YHZYE { get; set; }

    /// <summary>
    /// 用户积分
    /// </summary>
    public double YHJF { get; set; }
}
