/*
 * Shows the record for the current PleaseGodId. Init tints both bars with the saved skin color and
 * wires the back button. FirstLoadData fills the summary texts and adds one row per tribute record
 * before calling the base loader. All data is read from lists on BlessTowerHelper, which must be
 * filled before this page loads.
 */
using BDFramework;
using BDFramework.UI;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.QiFuLiChengPage, "Windows/QiFuLiChengPage")]
public class Window_QiFuLiChengPage : AWindow
{
    #region 变量
    #region UI组件
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("Info/chengxin/Text")]
    public Text txt_chengxin;
    [TransformPath("Info/leiji/Text")]
    public Text txt_leiji;
    [TransformPath("Info/lianxu/Text")]
    public Text txt_lianxu;
    [TransformPath("Info/time/Text")]
    public Text txt_time;
    [TransformPath("ScrollView/Viewport/Item")]
    public Transform transform_item;
    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;

    #endregion
    #endregion

    #region 构造函数

    public Window_QiFuLiChengPage(string path) : base(path)
    {
    }

    #endregion 构造函数

    #region 方法

    public override void Init()
    {
        base.Init();
        //更换颜色
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
    }

    public override void FirstLoadData()
    {
        // A record whose Id equals PleaseGodId must exist, because List.Find returns null
        // otherwise and the next line would throw.
        PleaseGodsRecord please = BlessTowerHelper.pleaseGodsRecords.Find(n => n.Id == BlessTowerHelper.PleaseGodId);
        txt_chengxin.text = please.Sincerity.ToString();
        txt_leiji.text = please.AllDay.ToString();
        txt_lianxu.text = please.SustainDay.ToString();
        txt_time.text = please.PleaseGodTime.ToString();
        foreach (var item in BlessTowerHelper.TributeRecords)
        {
            // The template row is cloned for each record, and the clone is activated and attached
            // under Content with its local layout kept.
            Transform tran_item = GameObject.Instantiate(transform_item);
            tran_item.GetChild(1).GetComponent<Text>().text = item.BlessTowerData;
            // Joins each entry's Value.Value with a full-width comma after the prefix; for
            // example, two entries A and B give A，B.
            tran_item.GetChild(2).GetComponent<Text>().text = string.Format("恭请了：{0}", string.Join("，", item.TributeList.Select(n => n.Value.Value).ToList()));
            tran_item.gameObject.SetActive(true);
            tran_item.SetParent(transform_Content, false);
        }
        base.FirstLoadData();
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Update()
    {
        base.Update();
    }

    #endregion
}
