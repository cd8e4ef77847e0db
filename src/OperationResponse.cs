/// <summary>
/// 聊天服务回包（一行一个 JSON）
/// </summary>
public class OperationResponse
{
    public OperationResponse()
    {
    }
    public int OpCode { get; set; }
    /// <summary>
    /// ChatRoomEnum 的值
    /// </summary>
    public int SubCode { get; set; }
    public int ReturnCode { get; set; }
    public string ReturnData { get; set; }
    public string ReturnMessage { get; set; }
    /// <summary>
    /// 板块名（PlateEnumCode 的名字）
    /// </summary>
    public string Plate { get; set; }
    /// <summary>
    /// 聊天室编号
    /// </summary>
    public string MessageKey { get; set; }
}
