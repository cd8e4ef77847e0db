/// <summary>
/// 年月日加时分秒
/// </summary>
public class DateTimeEntity : DateEntity
{
    public DateTimeEntity()
    { }

    /// <summary>
    /// No range checks: every value is stored as given, for example Hour 25.
    /// </summary>
    public int Hour { get; set; }
    public int Minute { get; set; }
    public int Second { get; set; }
}

/// <summary>
/// 年、月、日、时四柱各一个字符串（BaZiTongYongShuJuArr 的字符串形式）
/// </summary>
public class BaZiTongYongShuJuStr
{
    public BaZiTongYongShuJuStr()
    {

    }

    public string N { get; set; }

    public string Y { get; set; }

    public string R { get; set; }

    public string S { get; set; }
}
