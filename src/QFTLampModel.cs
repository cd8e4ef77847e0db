/// <summary>
/// Holds a new lamp purchase together with the code and god id of the lamp it replaces.
/// </summary>
public class QFTLampModel
{
    /// <summary>
    /// 购买灯实体
    /// </summary>
    public BlessTowerLampBuyRecord LampBuyRecord { set; get; }
    /// <summary>
    /// 旧灯的CODE
    /// </summary>
    public int OldLampCode { set; get; }
    /// <summary>
    /// 旧灯对应的ID
    /// </summary>
    public int OldPleaseGodId { set; get; }
}
