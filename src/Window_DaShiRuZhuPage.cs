/*
 * Two page windows registered through the UI attribute by WinEnum value and prefab path, and both
 * go back through CommonUtil.BackPage. The apply page posts the user id to ds/MasterApply without
 * a callback. Its reply therefore arrives as a NetData event, unless ApiMsgCallBack was set
 * beforehand.
 */
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大师入驻：提交申请（ds/MasterApply，回包由 ScreenView_DaShiRuZhuPage 处理）
/// </summary>
[UI((int)WinEnum.DaShiRuZhuPage, "Windows/DaShiRuZhuPage")]
public class Window_DaShiRuZhuPage : AWindow
{
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("Apply")]
    public UIMessageButton btn_Apply;

    public Window_DaShiRuZhuPage(string path) : base(path)
    {
    }

    public override void Init()
    {
        base.Init();
        btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });
        btn_Apply.AddClickEvent(() =>
        {
            // The body is form-encoded, for example UId=1001.
            HttpHelper.instance.RequestPost("ds/MasterApply", string.Format("UId={0}", UserData.instance.UserId));
        });
    }
}

/// <summary>
/// 大师入驻审核中
/// </summary>
[UI((int)WinEnum.DaShiShenHePage, "Windows/DaShiShenHePage")]
public class Window_DaShiShenHePage : AWindow
{
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    public Window_DaShiShenHePage(string path) : base(path)
    {
    }

    public override void Init()
    {
        base.Init();
        btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });
    }
}
