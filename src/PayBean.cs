/// <summary>
/// Payment response data; the lamp purchase handler reads its url to open a web view.
/// </summary>
public class PayBean
{
    public string paytype { get; set; }
    public string url { get; set; }
    public object paymsg { get; set; }
}
