/*
 * Shows a plain page whose behaviour all sits in Init. The status and title bars take the saved
 * SkinColor preference, or the default hex string when none is stored. The back button returns to
 * the previous page through CommonUtil.BackPage.
 */
using BDFramework.UI;
using BDFramework.ScreenView;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 由UI工具自动生成, 请勿手动修改         
/// </summary>
[UI((int)WinEnum.ZhanBuJiLu, "Windows/ZhanBuJiLu")]
public class Window_ZhanBuJiLu : AWindow
{
  [TransformPath("StatusBar")]
  public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;


    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="path"></param>
    public Window_ZhanBuJiLu(string path) : base(path)
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() => {
            CommonUtil.BackPage();
        });
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Destroy()
  {
    base.Destroy();
  }

  /// <summary>
  /// 关闭窗口
  /// </summary>
  public override void Close()
  {
    base.Close();
  }

  /// <summary>
  /// Update
  /// </summary>
  public override void Update()
  {
    base.Update();
  }
}
