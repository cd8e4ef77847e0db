//十二星宿
public class XingZuoBean
{
    /// <summary>
    /// One Result entry for each item, each with an integer id, a name and a date kept as text.
    /// </summary>
    public Result[] result { set; get; }
}

public class Result
{
    public int astroid { set; get; }
    public string astroname { set; get; }
    public string date { set; get; }
}


/// <summary>
/// Five text fields, stored as received and never parsed.
/// </summary>
public class XingZuoYunShi
{
    public string CFYS { set; get; }
    public string SYYS { set; get; }    
    public string AQYS { set; get; }
    public string JKYS { set; get; }
    public string ZHYS { set; get; }
}
