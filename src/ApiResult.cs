/// <summary>
/// Web API 回包：ReturnCode 0 成功；分页接口的 ReturnCode 为总页数
/// </summary>
public class ApiResult
{
    public ApiResult()
    {
    }
    public int ReturnCode { get; set; }
    /// <summary>
    /// 数据（JSON 文本、数字或普通字符串）
    /// </summary>
    public string ReturnData { get; set; }
    public string ReturnMessage { get; set; }
}
