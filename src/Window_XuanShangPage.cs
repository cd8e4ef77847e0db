/*
 * Shows the XuanShangPage list window. Init stores this instance in the static _thisPage, colours
 * the bars, wires the back and FaTieTiWen navigation, and posts xs/GetTieZiList straight away. The
 * screen view binding routes the reply to HandleTieZiList.
 */
using BDFramework.Mgr;
using BDFramework.UI;
using LitJson;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.XuanShangPage, "Windows/XuanShangPage")]
public class Window_XuanShangPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("FaTieTiWen")]
    public UIMessageButton btn_FaTieTiWen;

    /// <summary>
    /// Neither value is changed in this class, so each request from Init asks for page 0, with
    /// pageCount sent as the Key field and Type fixed at 0.
    /// </summary>
    int pageIndex = 0;
    int pageCount = 10;

    public static Window_XuanShangPage _thisPage;

    public Window_XuanShangPage(string path)
        : base(path)
    {

    }
    public override void Init()
    {
        // The most recently initialised window replaces any earlier one as the target for replies.
        _thisPage = this;
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        btn_FaTieTiWen.AddClickEvent(()=> {
            CommonUtil.NextPage("FaTieTiWen");
        });
        GetTieZiList();
    }
    private void GetTieZiList()
    {

        MonoSingleton<HttpHelper>.instance.RequestPost("xs/GetTieZiList", string.Format("UId={0}&Type={1}&Page={2}&Key={3}",
            UserData.instance.UserId, 0, pageIndex, pageCount), null);
    }
    public void HandleTieZiList(ApiResult data)
    {
        // A non-zero code shows the server's ReturnMessage as a toast.
        if (data.ReturnCode != 0)
        {
            CommonUtil.Toast(data.ReturnMessage);
            return;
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
