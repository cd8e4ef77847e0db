/*
 * Builds a settings panel from a prefab and attaches it under the scene object named Center. The
 * constructor loads the panel, finds its buttons and chooses from i which rows to show.
 * ButtonClick then adds a caller's action plus a self-destroy to one of those buttons, so it must
 * run after the constructor. The MoBan button destroys the panel by itself.
 */
using UnityEngine;

public class Public_Setting
{
    Transform Setting;
    readonly Transform SettingParent;

    UIMessageButton WanFa;
    UIMessageButton SheZhi;
    UIMessageButton TuiChu;

    UIMessageButton TuoGuan;
    UIMessageButton JieShan;

    UIMessageButton MoBan;
    public Public_Setting(int i,int GameID)
    {
      
        if (Setting==null)
        {
            // The prefab is loaded under the main resource path, then the path is set to the one
            // for GameID so later loads by the game resolve there.
            BDFramework.ResourceMgr.BResources.SetResLoderPath("main");
            Setting = GameObject.Instantiate(BDFramework.ResourceMgr.BResources.Load<GameObject>("PublicSetting", "SettingDetail")).transform;
            BDFramework.ResourceMgr.BResources.SetResLoderPath(DownLoadDll.ToPath(GameID));
        }
        else
        {
            Setting.gameObject.SetActive(true);
        }


        SettingParent = GameObject.Find("Center").transform;

        // Buttons are found by position: child 1 holds the five rows in the order WanFa, SheZhi,
        // TuiChu, TuoGuan, JieShan, and child 0 holds MoBan, so reordering the prefab breaks these
        // lookups.
        WanFa = Setting.GetChild(1).GetChild(0).GetComponentInChildren<UIMessageButton>();
        SheZhi = Setting.GetChild(1).GetChild(1).GetComponentInChildren<UIMessageButton>();
        TuiChu = Setting.GetChild(1).GetChild(2).GetComponentInChildren<UIMessageButton>();

        TuoGuan = Setting.GetChild(1).GetChild(3).GetComponentInChildren<UIMessageButton>();
        JieShan = Setting.GetChild(1).GetChild(4).GetComponentInChildren<UIMessageButton>();

        MoBan = Setting.GetChild(0).GetComponentInChildren<UIMessageButton>();
        
        MoBan.AddClickEvent(ClickMoBan, 0);

        // The button's parent row is toggled, so i == 1 shows only TuiChu and any other value
        // shows TuoGuan and JieShan instead.
        if (i == 1)
        {
            TuiChu.transform.parent.gameObject.SetActive(true);
            TuoGuan.transform.parent.gameObject.SetActive(false);
            JieShan.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            TuiChu.transform.parent.gameObject.SetActive(false);
            TuoGuan.transform.parent.gameObject.SetActive(true);
            JieShan.transform.parent.gameObject.SetActive(true);
        }
        if (SettingParent != null)
        {
            Setting.SetParent(SettingParent, false);
        }
        else
        {
            Debug.Log("无法找到对应的父节点");
        }
              
    }
    /// <summary>
    /// Names are matched exactly; an unknown name adds nothing, and calling twice for one name adds
    /// the listeners twice.
    /// </summary>
    public void ButtonClick(string ButtonName,System.Action action)
    {
        
        switch (ButtonName)
        {
            case "WanFa":
                WanFa.AddClickEvent(action);
                WanFa.onClick.AddListener(DestroySetting) ; 
                break;
            case "SheZhi":
                SheZhi.AddClickEvent(action);
                SheZhi.onClick.AddListener(DestroySetting);
                break;
            case "TuiChu":
                TuiChu.AddClickEvent(action);
                TuiChu.onClick.AddListener(DestroySetting);
                break;
            case "TuoGuan":
                TuoGuan.AddClickEvent(action);
                TuoGuan.onClick.AddListener(DestroySetting);
                break;
            case "JieShan":
                JieShan.AddClickEvent(action);
                JieShan.onClick.AddListener(DestroySetting);
                break;
            default:
                break;
        }
    }
    void ClickMoBan(object msg)
    {
        DestroySetting();
    }
    public void DestroySetting()
    {
        GameObject.Destroy(Setting.gameObject);
    }
}

public class SheZhiParent
{

}
public class JieShanParent
{

}
public class TuoGuanParent
{

}
public class ZhuangtaiParent
{

}
