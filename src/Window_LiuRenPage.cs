/*
 * Window for the LiuRen page, bound to the "Windows/LiuRenPage" path. Init tints the status and
 * title bars from the saved SkinColor, wires the back button and puts the current ZhanBuType in
 * the title. The three option buttons slide the Line marker and the Founction panel in opposite
 * directions over 0.3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using BDFramework.UI;
using DG.Tweening;

[UI((int)WinEnum.LiuRenPage,"Windows/LiuRenPage")]
public class Window_LiuRenPage : AWindow
{

    //--------------------------------- 绑定变量命名规则  类型简写+绑定名称-------------------------
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/title")]
    public Text text_title;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("ShiJianQiKe")]
    public UIMessageButton ShiJianQiKe;
    [TransformPath("GanZhiQiKe")]
    public UIMessageButton GanZhiQiKe;
    [TransformPath("LiuRen720")]
    public UIMessageButton LiuRen720;

    [TransformPath("Line")]
    public Transform Line;
    [TransformPath("Founction")]
    public Transform Founction;

    public Window_LiuRenPage(string path) : base(path)
    {

    }

    public override void Init()
    {
        base.Init();

        // The saved hex string is read on each Init, so a changed skin takes effect the next time
        // the window initialises; with no saved value the default hex is used.
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(()=> {
            CommonUtil.BackPage();
        });
        
        this.text_title.text = "您现在占卜的是：" + UserData.instance.ZhanBuType;

        // Each button pairs one Line x with one Founction x: (-220, 720), (0, 0) and (220, -720).
        // The tweens start from wherever the previous click left both transforms.
        ShiJianQiKe.AddClickEvent(()=> {
            Line.DOLocalMoveX(-220, .3f);
            Founction.DOLocalMoveX(720, .3f);
        });
        GanZhiQiKe.AddClickEvent(() => {
            Line.DOLocalMoveX(0, .3f);
            Founction.DOLocalMoveX(0, .3f);
        });
        LiuRen720.AddClickEvent(() => {
            Line.DOLocalMoveX(220, .3f);
            Founction.DOLocalMoveX(-720, .3f);
        });
    }

    //--------------------------------- 销毁代码-------------------------

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }

    //--------------------------------- 业务逻辑代码-------------------------

    public override void Update()
    {
        base.Update();
    }
}
