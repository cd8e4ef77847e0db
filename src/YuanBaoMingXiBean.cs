/// <summary>
/// One detail entry with a remark, a text creation time, an integer Integral and an IsAdd flag.
/// </summary>
public class YuanBaoMingXiBean
{
    public string Remarks { get; set; }
    public string CreateTime { get; set; }
    public int Integral { get; set; }
    public bool IsAdd { get; set; }
}
