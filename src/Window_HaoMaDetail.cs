/*
 * Shows the outcome of a number calculation. FirstLoadData takes the HaMaCeSuanResult that
 * Window_HaoMaCeSuan stored under "jc/GetHaoMaCeSuanData", looks up its CSJG value with
 * DbData.GetHaoMaResult, and fills the number, verdict, character and explanation texts. A missing
 * lookup result produces a toast instead.
 */
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ScreenView;
using BDFramework.Mgr;
using LitJson;
using BDFramework.ResourceMgr;

[UI((int)WinEnum.HaoMaDetail, "Windows/HaoMaDetail")]
/// <summary>
/// 号码测算详情
/// </summary>
public class Window_HaoMaDetail : AWindow
{
    #region UGUI属性声明
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("FindNum/Text")]
    public Text text_CeSuanHaoMa;

    [TransformPath("ScrollView/Viewport/Content/GuZhong")]
    public Text text_JiXiongNeiRong;

    [TransformPath("ScrollView/Viewport/Content/XingGe")]
    public Text text_XingGeNeiRong;

    [TransformPath("ScrollView/Viewport/Content/JieShi")]
    public Text text_JieShiNeiRong;
    #endregion UGUI属性声明
    
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="path">AB包路径</param>
    public Window_HaoMaDetail(string path) : base(path)
    {
    }

    public override void Init()
    {
        //执行基类window里面的init（）
        base.Init();
        // Both bars use the "SkinColor" preference with the same fallback as the other windows.
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() =>
        {
            //返回上一个界面
            CommonUtil.BackPage();
        });
    }

    public override void FirstLoadData()
    {
        // This expects the calculation window to have stored its result before navigating here.
        // The key must match the one used there.
        var handMsg = NetMessage.GetDataManager<HaMaCeSuanResult>("jc/GetHaoMaCeSuanData");
        // CSJG is the integer the server returned, and it selects the local record.
        var haoMaResult = DbData.GetHaoMaResult(handMsg.CSJG);

        // If no record is found, the texts are left at their prefab content.
        if (haoMaResult != null)
        {
            text_CeSuanHaoMa.GetComponent<Text>().text = handMsg.CSHM;
            // The verdict JX is appended in red brackets after the SJ text using rich-text colour
            // markup.
            text_JiXiongNeiRong.GetComponent<Text>().text = haoMaResult.SJ + string.Format("<color=red>【{0}】</color>", haoMaResult.JX);
            text_XingGeNeiRong.GetComponent<Text>().text = haoMaResult.XG;
            text_JieShiNeiRong.GetComponent<Text>().text = haoMaResult.JS;            }
        else
        {
            // This is shown when the stored result has no matching local record.
            CommonUtil.Toast("测算失败，请联系客服。");
        }

        // The base call runs on both paths, after the texts are filled.
        base.FirstLoadData();
    }
    /// <summary>
    /// 销毁释放
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
    }

    /// <summary>
    /// 关闭销毁
    /// </summary>
    public override void Close()
    {
        base.Close();
    }

    public override void Update()
    {
        base.Update();
    }
}
