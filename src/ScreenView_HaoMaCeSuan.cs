/*
 * Wraps the number-calculation window as a navigable screen. BeginInit always loads the window but
 * shows it on the bottom layer only when IsLoadPage is true. BeginExit unloads it. The code
 * binding forwards purchase replies to whichever window instance registered itself in _thisPage.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// The name here is the screen name that navigation targets, as in CommonUtil.NextPage or
/// BeginNavToLoadApi.
/// </summary>
[ScreenView("HaoMaCeSuan", isMainLayer: false)]
public class ScreenView_HaoMaCeSuan : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.HaoMaCeSuan);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.HaoMaCeSuan, IsBlock: true);

        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.HaoMaCeSuan, IsBlock: true, UILayer.Bottom);
        }
    }

    public void ScreenViewCodeBinding()
    {
        // The reply to the request sent by Window_HaoMaCeSuan.BuyHaoMaCeSuan lands here, so that
        // window's Init must already have set _thisPage.
        NetMessage.BlindCode("jc/UserBuyHaoMaCeSuan", (obj) =>
        {
            Window_HaoMaCeSuan._thisPage.HandleBuyHaoMaCeSuan((ApiResult)obj);
        });
    }
}
