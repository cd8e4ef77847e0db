/*
 * Window with seven question buttons and an animated dial. Init colours the status and title bars
 * from the saved SkinColor preference, wires the back button and the seven buttons, and rotates
 * ZhiZhen to an angle set by the time of day. Each button sends its own number to
 * ClickRiGuiQuestion, which picks the matching page address, sets the web view title and opens the
 * web view page.
 */
using BDFramework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[UI(63, "Windows/RiGuiPage")]
public class Window_RiGuiPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("ScrollView/Viewport/Content/ZhiZhen")]
    public Transform ZhiZhen;
    [TransformPath("ScrollView/Viewport/Content/rigui1")]
    public UIMessageButton rigui1;
    [TransformPath("ScrollView/Viewport/Content/rigui2")]
    public UIMessageButton rigui2;
    [TransformPath("ScrollView/Viewport/Content/rigui3")]
    public UIMessageButton rigui3;
    [TransformPath("ScrollView/Viewport/Content/rigui4")]
    public UIMessageButton rigui4;
    [TransformPath("ScrollView/Viewport/Content/rigui5")]
    public UIMessageButton rigui5;
    [TransformPath("ScrollView/Viewport/Content/rigui6")]
    public UIMessageButton rigui6;
    [TransformPath("ScrollView/Viewport/Content/rigui7")]
    public UIMessageButton rigui7;

    public Window_RiGuiPage(string path) : base(path)
    {

    }

    public override void Init()
    {
        base.Init();
        //设定颜色
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        // The number given with each button arrives boxed as the click message and is unboxed with
        // an int cast in ClickRiGuiQuestion, so it must stay an int.
        rigui1.AddClickEvent(ClickRiGuiQuestion, 1);
        rigui2.AddClickEvent(ClickRiGuiQuestion, 2);
        rigui3.AddClickEvent(ClickRiGuiQuestion, 3);
        rigui4.AddClickEvent(ClickRiGuiQuestion, 4);
        rigui5.AddClickEvent(ClickRiGuiQuestion, 5);
        rigui6.AddClickEvent(ClickRiGuiQuestion, 6);
        rigui7.AddClickEvent(ClickRiGuiQuestion, 7);
        // Minutes since midnight, from 0 up to 1439.
        int time = System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute;
        // Truncated to whole degrees and negated so the pointer turns clockwise; for 15:30, time
        // is 930 and angle is -232.
        int angle = (int)(time * 0.25) * -1;
        // Duration grows with the hour: at 15:00 the turn takes 3 seconds, and just after midnight
        // it is 0, so the dial jumps straight to its angle. FastBeyond360 keeps the turn on its
        // clockwise path instead of the shortest way, which matters for angles past -180 such as
        // -232.
        float t = 0.2f * System.DateTime.Now.Hour;
        ZhiZhen.transform.DOLocalRotate(new Vector3(0, 0, angle), t, RotateMode.FastBeyond360);
    }

    void ClickRiGuiQuestion(object _Message)
    {
        // A value outside 1 to 7 matches no case, so the web view opens with whatever URL was set
        // last.
        switch ((int)_Message)
        {
            case 1:
                UserData.instance.WebViewUrl = "https://files.appserver.example/files/pages/rigui01.html";
                break;
            case 2:
                UserData.instance.WebViewUrl = "https://files.appserver.example/files/pages/rigui02.html";
                break;
            case 3:
                UserData.instance.WebViewUrl = "https://files.appserver.example/files/pages/rigui03.html";
                break;
            case 4:
                UserData.instance.WebViewUrl = "https://files.appserver.example/files/pages/rigui04.html";
                break;
            case 5:
                UserData.instance.WebViewUrl = "https://files.appserver.example/files/pages/rigui05.html";
                break;
            case 6:
                UserData.instance.WebViewUrl = "https://files.appserver.example/files/pages/rigui06.html";
                break;
            case 7:
                UserData.instance.WebViewUrl = "https://files.appserver.example/files/pages/rigui07.html";
                break;
        }
        // The title and navigation run for every button after the switch.
        UserData.instance.WebViewTitle = "日晷";
        CommonUtil.NextPage("WebviewPage");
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
