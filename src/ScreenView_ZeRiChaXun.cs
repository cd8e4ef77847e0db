/*
 * Ties the ZeRiChaXun screen to its window. BeginInit loads the window and shows it only when
 * IsLoadPage is true, and BeginExit unloads it. ScreenViewCodeBinding routes the two jc/ network
 * replies, cast to ApiResult, into the window instance held in Window_ZeRiChaXun._thisPage.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using DG.Tweening;
using UnityEngine;


[ScreenView("ZeRiChaXun", false)]
public class ScreenView_ZeRiChaXun : BDFramework.ScreenView.IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.ZeRiChaXun);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.ZeRiChaXun);
        if (IsLoadPage)
            UIManager.instance.ShowWindow((int)WinEnum.ZeRiChaXun);
    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("jc/GetIsBuyZeRiChaXun", (obj) =>
        {
            Window_ZeRiChaXun._thisPage.HandleGetIsBuyZeRuChaXun((ApiResult)obj);

        }, false);

        NetMessage.BlindCode("jc/UserBuyZeRiChaXun", (obj) =>
        {
            Window_ZeRiChaXun._thisPage.HandleBuyZeRiChaXun((ApiResult)obj);

        }, false);
    }

}
