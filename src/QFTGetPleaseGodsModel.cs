using System.Collections.Generic;
/// <summary>
/// The server response that brings the invited gods and the lamp purchases together.
/// </summary>
public class QFTGetPleaseGodsModel
{
    /// <summary>
    /// 用户请神寺实体返回
    /// </summary>
    public List<PleaseGodsRecord> BlessTower_Pleases { get; set; }
    /// <summary>
    /// 购买实体
    /// </summary>
    public List<BlessTowerLampBuyRecord> blessTowerLampBuys { get; set; }
}
