/*
 * Renders a marriage-match result. FirstLoadData reads the ApiResult stored under
 * "bz/GetBaZiHeHun". On ReturnCode 0 it deserializes ReturnData into a BaZiHeHunResult and fills
 * texts under the scroll content by relative path: the NanFang rows come from N-prefixed fields,
 * the NvFang rows from V-prefixed ones, and the Detail rows from the scores. Any other code only
 * shows the server message. Init applies the theme colour and back navigation.
 */
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ScreenView;
using LitJson;

[UI((int)WinEnum.HeHunResult, "Windows/HeHunResult")]
/// <summary>
/// 八字合婚结果
/// </summary>
public class Window_HeHunResult : AWindow
{
    #region UGUI属性声明
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    /// <summary>
    /// All result texts are found under this node by path, so the paths in FirstLoadData must match
    /// the prefab hierarchy or Find returns null.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content")]
    public RectTransform Recr_BaZiHeHunResult;

    [TransformPath("ScrollView/Viewport/Content/Detail/ToFenXi")]
    public UIMessageButton btn_ToFenXi;
    #endregion UGUI属性声明
    
    // 当前界面类
    public static Window_HeHunResult _thisPage;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="path">AB包路径</param>
    public Window_HeHunResult(string path) : base(path)
    {
    }

    public override void Init()
    {
        // This is set before base.Init so the static reference is available as soon as the window
        // exists.
        _thisPage = this;
        //执行基类window里面的init（）
        base.Init();
        var SkinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = SkinColor;
        TitleBar.color = SkinColor;
        // The analysis button needs a RoundedRawImage component to take the theme tint.
        btn_ToFenXi.GetComponent<RoundedRawImage>().color = SkinColor;

        btn_back.AddClickEvent(() =>
        {
            //返回上一个界面
            CommonUtil.BackPage();
        });
    }

    public override void FirstLoadData()
    {
        // This reads a reply kept in NetMessage's data store rather than waiting for a live
        // message, so it must already be stored when the window first loads.
        var handMsg = NetMessage.GetDataManager<ApiResult>("bz/GetBaZiHeHun");
        switch (handMsg.ReturnCode) {
            case 0:
                // The detail rows are filled only on the success code.
                var baZiHeHun = JsonMapper.ToObject<BaZiHeHunResult>(handMsg.ReturnData);

                // The four pillar values are joined with single spaces in the order NGZ, YGZ, RGZ,
                // SGZ.
                Recr_BaZiHeHunResult.Find("NanFang/bz/bazi").GetComponent<Text>().text = string.Format("{0} {1} {2} {3}",
                    baZiHeHun.NBZ.NGZ, baZiHeHun.NBZ.YGZ, baZiHeHun.NBZ.RGZ, baZiHeHun.NBZ.SGZ);

                Recr_BaZiHeHunResult.Find("NanFang/sx/shengxiao").GetComponent<Text>().text = baZiHeHun.NSX;

                Recr_BaZiHeHunResult.Find("NanFang/mg/minggong").GetComponent<Text>().text = baZiHeHun.NMG;

                Recr_BaZiHeHunResult.Find("NanFang/tt/toutai").GetComponent<Text>().text = baZiHeHun.NTT;

                // VBZ uses the same field names as NBZ and fills the same row layout on the NvFang
                // side.
                Recr_BaZiHeHunResult.Find("NvFang/bz/bazi").GetComponent<Text>().text = string.Format("{0} {1} {2} {3}",
                    baZiHeHun.VBZ.NGZ, baZiHeHun.VBZ.YGZ, baZiHeHun.VBZ.RGZ, baZiHeHun.VBZ.SGZ);

                Recr_BaZiHeHunResult.Find("NvFang/sx/shengxiao").GetComponent<Text>().text = baZiHeHun.VSX;

                Recr_BaZiHeHunResult.Find("NvFang/mg/minggong").GetComponent<Text>().text = baZiHeHun.VMG;

                Recr_BaZiHeHunResult.Find("NvFang/tt/toutai").GetComponent<Text>().text = baZiHeHun.VTT;

                // Only the numeric score FS is shown here. The explanation below is built from
                // MGZZ.
                Recr_BaZiHeHunResult.Find("Detail/MingGong").GetComponent<Text>().text = baZiHeHun.MGSJ.FS.ToString();

                // The fixed lead sentence is followed by one sentence per side. Each side's
                // boolean picks between the two life-group labels, and its value is inserted as
                // the best facing.
                Recr_BaZiHeHunResult.Find("Detail/detail1").GetComponent<Text>().text = "此项为30分说明：东四命与西四命之说来合，如果相合，那么在购房时，应买与自己命宫相合的房子。" +
                    string.Format("男方命宫为{0}宫属于{1}，最佳坐向为坐{2}。", baZiHeHun.MGSJ.MGZZ.NMG, baZiHeHun.MGSJ.MGZZ.NDXSM ? "东四命" : "西四命", baZiHeHun.MGSJ.MGZZ.NGWCZ) +
                    string.Format("女方命宫为{0}宫属于{1}，最佳坐向为坐{2}。", baZiHeHun.MGSJ.MGZZ.VMG, baZiHeHun.MGSJ.MGZZ.VDXSM ? "东四命" : "西四命", baZiHeHun.MGSJ.MGZZ.VGWCZ);

                // Each score row shows its number through ToString with no extra formatting.
                Recr_BaZiHeHunResult.Find("Detail/NianZhiTongQi").GetComponent<Text>().text = baZiHeHun.NZTQFS.ToString();

                Recr_BaZiHeHunResult.Find("Detail/YueLingTai").GetComponent<Text>().text = baZiHeHun.YLHFS.ToString();

                Recr_BaZiHeHunResult.Find("Detail/RiGanXiangHe").GetComponent<Text>().text = baZiHeHun.RGXHFS.ToString();

                Recr_BaZiHeHunResult.Find("Detail/TianGanWuHe").GetComponent<Text>().text = baZiHeHun.TGWHFS.ToString();

                Recr_BaZiHeHunResult.Find("Detail/ZiNvTongBu").GetComponent<Text>().text = baZiHeHun.ZNTBFS.ToString();

                // The total score is written last, after all the sub-scores.
                Recr_BaZiHeHunResult.Find("Detail/ZongHeDeFen").GetComponent<Text>().text = baZiHeHun.ZFS.ToString();
                break;

            // On failure the rows keep their prefab text and only the server message is toasted.
            default:
                CommonUtil.Toast(handMsg.ReturnMessage);
                break;
        }

        // The base call runs on both success and failure paths.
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
