/// <summary>
/// 公共服务操作码
/// </summary>
public enum PublicProjectEnum
{
    /// <summary>
    /// 公共服务上线
    /// </summary>
    PublicPorjectOnLine,

    /// <summary>
    /// 公共服务错误
    /// </summary>
    PublicPorjectError,
    /// <summary>
    /// 与大师的订单
    /// </summary>
    PublicPorjectMasterOrder

}
