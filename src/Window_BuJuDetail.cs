/*
 * Detail page for the current layout type. Init tints the bars with the skin colour and wires the
 * back button. It then fills a heading and analysis from the '*'-separated string that
 * NativeData.getBzfs_js returns for FengShuiType and BuJuType. Positioning and problem texts come
 * from the first entry of the dictionary that getBzfs_Dw_Wt returns for BuJuType.
 */
using UnityEngine;
using BDFramework.UI;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
[UI((int)WinEnum.BuJuDetail, "Windows/BuJuDetail")]
public class Window_BuJuDetail : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("ScrollView/Viewport/Content/icon1/Text1")]
    public Text Text1;
    [TransformPath("ScrollView/Viewport/Content/FenXi")]
    public Text FenXi;
    [TransformPath("ScrollView/Viewport/Content/icon2/Text2")]
    public Text Text2;
    [TransformPath("ScrollView/Viewport/Content/DingWei")]
    public Text DingWei;
    [TransformPath("ScrollView/Viewport/Content/icon3")]
    public RawImage icon3;
    [TransformPath("ScrollView/Viewport/Content/WenTi")]
    public Text WenTi;


    public Window_BuJuDetail(string path) : base(path)
    {
    }

    public override void Init()
    {
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        // The string needs at least two '*'-separated parts, or indexing dataArry[1] throws. For
        // example, "A*B" gives Text1 "A" and FenXi "B".
        var dataArry = NativeData.getBzfs_js(UserData.instance.FengShuiType, UserData.instance.BuJuType).Split('*');
        var dataDict = NativeData.getBzfs_Dw_Wt(UserData.instance.BuJuType);
        Text1.text = dataArry[0];
        FenXi.text = dataArry[1];
        Text2.text = UserData.instance.BuJuType + "风水定位";
        // Only the first entry is used, and First() throws on an empty dictionary. An empty
        // problem text hides icon3.
        DingWei.text = dataDict.Keys.First();
        WenTi.text = dataDict.Values.First();
        if (string.IsNullOrEmpty(dataDict.Values.First()))
        {
            icon3.gameObject.SetActive(false);
        }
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
}
