using System.Collections.Generic;

/// <summary>
/// 八字记录模型
/// </summary>
public class UserAddBaZiJiLu
{
    public UserAddBaZiJiLu()
    { }

    /// <summary>
    /// 八字数据集
    /// </summary>
    public List<BaZiJiLuShuJu> BZSJ { get; set; }

    /// <summary>
    /// 消费所需元宝
    /// </summary>
    public int ZYS { get; set; }
}

/// <summary>
/// One saved chart; JLID identifies the record on the server side.
/// </summary>
public class BaZiJiLuShuJu
{
    public BaZiJiLuShuJu()
    { }

    /// <summary>
    /// 记录id
    /// </summary>
    public int JLID { get; set; }

    /// <summary>
    /// 姓名
    /// </summary>
    public string XM { get; set; }

    /// <summary>
    /// 出生日期
    /// </summary>
    public DateTimeEntity CSRQ { get; set; }

    /// <summary>
    /// 性别
    /// </summary>
    public int XB { get; set; }

    /// <summary>
    /// 年柱
    /// </summary>
    public string NGZ { get; set; }

    /// <summary>
    /// 月柱
    /// </summary>
    public string YGZ { get; set; }

    /// <summary>
    /// 日柱
    /// </summary>
    public string RGZ { get; set; }

    /// <summary>
    /// 时柱
    /// </summary>
    public string SGZ { get; set; }

    /// <summary>
    /// 经度
    /// </summary>
    public double JD { get; set; }

    /// <summary>
    /// 纬度
    /// </summary>
    public double WD { get; set; }

    /// <summary>
    /// 是否子时换日
    /// </summary>
    public bool SFZD { get; set; }
}
