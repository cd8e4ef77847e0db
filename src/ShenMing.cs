/// <summary>
/// Plain data for one deity entry; the constructor fills all five public fields and takes IsDao as
/// its second argument.
/// </summary>
public class ShenMing
{
    public string icon;
    public string name;
    public string type;
    public string desc;
    public bool IsDao;
    public ShenMing(string icon, bool IsDao, string name, string type, string desc)
    {
        this.icon = icon;
        this.name = name;
        this.type = type;
        this.desc = desc;
        this.IsDao = IsDao;
    }
}
