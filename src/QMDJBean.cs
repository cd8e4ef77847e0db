/// <summary>
/// Four string properties with no logic of their own.
/// </summary>
public class QMDJKongWangShuJu{
    public string N { set; get; }
    public string Y { set; get; }
    public string R { set; get; }
    public string S { set; get; }
}
    
/// <summary>
/// The JS count here is an integer, while QMDJLiuJiaInfoShuJu below keeps its JS as a string.
/// </summary>
public class QMDJQiJuShuJu {
    public string YYLX { set; get; }
    public int JS { set; get; }
}

public class QMDJLiuJiaInfoShuJu {
    public string JS { set; get; }
    public string JSCG { set; get; }
    /// <summary>
    /// Holds several strings per entry, unlike the single-string fields around it.
    /// </summary>
    public string[] SGGZ { set; get; }
}
/// <summary>
/// Takecommissionrecord
/// </summary>
public class Takecommissionrecord
{
    public int Id { set; get; }  
    /// <summary>
    /// Money is an int, so amounts in this record are whole numbers, unlike the decimal Commission
    /// in CommissionDetailed.
    /// </summary>
    public int Money { set; get; }  
    public int Status { set; get; }  
    /// <summary>
    /// Kept as a string, so no date parsing happens in this class.
    /// </summary>
    public string HandleTime { set; get; }  
    public int UserId { set; get; }  
}
