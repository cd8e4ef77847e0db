/// <summary>
/// 省市区信息
/// </summary>
public class AddressInfoBean
{
    public AddressInfoBean()
    {
    }

    /// <summary>
    /// jd and wd are strings, unlike the double JD and WD on the input models, so callers must
    /// parse them before any numeric use.
    /// </summary>
    public string bm { get; set; }
    public string mc { get; set; }
    public string jd { get; set; }
    public string wd { get; set; }
}
