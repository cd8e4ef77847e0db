using System.Collections.Generic;

/// <summary>
/// 每日信息返回结果
/// </summary>
public class MeiRiInfoModel
{
    public MeiRiInfoModel()
    { }

    /// <summary>
    /// 彭氏六十甲子配戴信息
    /// </summary>
    public List<string> CDXX { get; set; }

    /// <summary>
    /// 格里高利时间
    /// </summary>
    public GongLiDayInfoModel GLSJ { get; set; }

    /// <summary>
    /// 农历时间
    /// </summary>
    public NongLiDayInfoModel NLSJ { get; set; }

    /// <summary>
    /// 节气历时间
    /// </summary>
    public JieQiLiDayInfoModel JQLSJ { get; set; }
}
