using System.Collections.Generic;

/// <summary>
/// ZYS is held apart from the FKSJ list, and FKSJ holds only the entries that were sent.
/// </summary>
public class UserFanKuiListResult
{
    /// <summary>
    /// Must be an integer in the JSON, since LitJson maps it to an int.
    /// </summary>
    public int ZYS { set; get; }

    public List<UserFanKuiBean> FKSJ { set; get; }
}

public class UserFanKuiBean
{
    /// <summary>
    /// 概述
    /// </summary>
    public string GSD { get; set; }
    /// <summary>
    /// 反馈内容
    /// </summary>
    public string FKNR { get; set; }
    /// <summary>
    /// 反馈时间
    /// </summary>
    public string FKSJ { get; set; }
    /// <summary>
    /// 回复内容
    /// </summary>
    public string HFNR { get; set; }
    /// <summary>
    /// 回复时间
    /// </summary>
    public string HFSJ { get; set; }
}
