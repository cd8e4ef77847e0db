/// <summary>
/// 大师订单列表的筛选状态（只在客户端比较）
/// </summary>
public enum MasterOrderStatus
{
    All = 0,
    /// <summary>
    /// 待支付
    /// </summary>
    WaitPay = 1,
    /// <summary>
    /// 进行中
    /// </summary>
    InPay = 2,
    /// <summary>
    /// 已完成
    /// </summary>
    End = 3
}

/// <summary>
/// 大师订单类型，即 OTypeId / OrderType：1 互动问答，2 即时咨询
/// </summary>
public enum MasterOrderTypeEnum
{
    Interact = 1,
    Immediate = 2
}

/// <summary>
/// 支付渠道，作 DeviceType 发给服务器：1 安卓现金，2 苹果现金，3 佣金
/// </summary>
public enum PayManufacturerEnum
{
    AndroidPay = 1,
    IOSPay = 2,
    YongJin = 3
}

/// <summary>
/// 接口返回码
/// </summary>
public enum ApiCode
{
    SUCCESS = 0
}

/// <summary>
/// 当前窗口的单项请求码（NetMessageProcessing.totalGamePage.WinCode）
/// </summary>
public enum SingleReturnCode
{
    /// <summary>
    /// 聊天室查询（聊天页翻页取记录）
    /// </summary>
    QueryChatMessage = 1
}
