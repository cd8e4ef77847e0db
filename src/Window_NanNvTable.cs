/*
 * Window for the Windows/NanNvTable prefab, UI id 41. On Init it tints the status and title bars
 * with the saved SkinColor preference, which defaults to "e81123". It also makes the back button
 * return to the previous page and activates one of two images chosen from UserData.NanNvFlag.
 */
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

[UI(41, "Windows/NanNvTable")]
public class Window_NanNvTable : AWindow
{

    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("ScrollView/Viewport/Content/ShengNan")]
    public RawImage ShengNan;

    [TransformPath("ScrollView/Viewport/Content/ShengNv")]
    public RawImage ShengNv;

    public Window_NanNvTable(string path) : base(path)
    {
    }

    public override void Init()
    {
        base.Init();
        //入口
        #region   << 00 >>
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        // Only the exact string "男" activates ShengNan. Any other value, including null or empty,
        // activates ShengNv. Neither image is hidden here.
        if (UserData.instance.NanNvFlag == "男")
        {
            ShengNan.gameObject.SetActive(true);
        }
        else
        {
            ShengNv.gameObject.SetActive(true);
        }

        #endregion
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
