/// <summary>
/// 我的神
/// </summary>
public class BlessTowerMyGods
{
    /// <summary>
    /// 物品Code
    /// </summary>
    public int Code { set; get; }
    /// <summary>
    /// 物品价格
    /// </summary>
    public int Price { set; get; }
    /// <summary>
    /// 物品类型 0消耗品 1耐久品
    /// </summary>
    public int GoodType { set; get; }
    /// <summary>
    /// 数量
    /// </summary>
    public int Number { set; get; }
    /// <summary>
    /// 库存
    /// </summary>
    public int Stock { set; get; }
    /// <summary>
    /// 物品名称
    /// </summary>
    public string Name { set; get; }
    /// <summary>
    /// 标签
    /// </summary>
    public int Label { set; get; }
}
