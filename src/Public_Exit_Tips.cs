/*
 * Plain data holders: a QiuQian carries icon, title, description and a list of JieQian, and each
 * JieQian holds five strings; the constructors only assign their arguments to public fields.
 */
using UnityEngine;

public class QiuQian
{
    public string icon;
    public string title;
    public string desc;

    public System.Collections.Generic.List<JieQian> JieQianList;

    public QiuQian(string icon, string title, string desc, System.Collections.Generic.List<JieQian> JieQianList)
    {
        this.icon = icon;
        this.title = title;
        this.desc = desc;
        // Stores the caller's list reference, so later changes to that list show through here.
        this.JieQianList = JieQianList;
    }
}
public class JieQian
{
    public string name;
    public string qianxu;
    public string jixiang;
    public string qianshi;
    public string jieqian;

    public JieQian(string name, string qianxu, string jixiang, string qianshi, string jieqian)
    {
        this.name = name;
        this.qianxu = qianxu;
        this.jixiang = jixiang;
        this.qianshi = qianshi;
        this.jieqian = jieqian;
    }

}
