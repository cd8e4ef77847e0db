/*
 * Window for the Windows/PaiHangBang prefab, UI id 84. On Init it tints the status and title bars
 * with the SkinColor preference, which defaults to "e81123", and makes the back button return to
 * the previous page. Its Destroy, Close and Update overrides only call the base.
 */
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

[UI(84, "Windows/PaiHangBang")]
public class Window_PaiHangBang : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    public Window_PaiHangBang(string path) : base(path)
    {
    }

    public override void Init()
    {
        base.Init();
        //入口
        #region   << 00 >>
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        // The preference is read twice; both reads use the same key and default, so both bars get
        // one colour.
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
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
