using System;

/// <summary>
/// 请神寺记录表
/// </summary>
public class PleaseGodsRecord
{
    public PleaseGodsRecord()
    {
        // The dictionary is created here so TributeList is never null on a new record, even when
        // the JSON gives no tribute entries.
        TributeList = new System.Collections.Generic.Dictionary<string, MyKeyValue<int, string>>();
    }
    /// <summary>
    /// 祭祀的神 签子
    /// </summary>
    public string BlessTowerData { set; get; }
    public int Id { get; set; }
    /// <summary>
    /// GodCode, AllDay and SustainDay are read from the server with no checks done here.
    /// </summary>
    public int GodCode { get; set; }
    public int AllDay { get; set; }
    public int SustainDay { get; set; }
    /// <summary>
    /// The time the god was invited.
    /// </summary>
    public DateTime PleaseGodTime { get; set; }
    public int Sincerity { get; set; }
    public int Desk { get; set; }
    public int Screen { get; set; }
    /// <summary>
    /// 用户id
    /// </summary>
    public int UserId { get; set; }
    /// <summary>
    /// 是否许愿
    /// </summary>
    public bool IsPray { set; get; }
    /// <summary>
    /// 左灯
    /// </summary>
    public int LeftLamp { get; set; }
    /// <summary>
    /// 右灯
    /// </summary>
    public int RigthLamp { get; set; }
    /// <summary>
    /// 是否磕头
    /// </summary>
    public bool IsKowtow { get; set; }

    /// <summary>
    /// 我供奉的物品(已神身上的)
    /// </summary>
    public System.Collections.Generic.Dictionary<string, MyKeyValue<int, string>> TributeList { set; get; }
}
