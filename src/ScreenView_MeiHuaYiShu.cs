/*
 * Registers the MeiHuaYiShu screen with the screen-view framework, without caching, and ties its
 * window to the screen's life cycle. BeginInit always loads the window and shows it on the bottom
 * layer only for a page load. BeginExit clears IsLoad and unloads the window.
 * ScreenViewCodeBinding maps four API routes to handlers that cast the response to ApiResult and
 * pass it to the window.
 */
using BDFramework.ScreenView;
using BDFramework.UI;

/// <summary>
/// 梅花易数ScreenView 
/// </summary>
[ScreenView("MeiHuaYiShu", isCache: false)]
public class ScreenView_MeiHuaYiShu:IScreenView
{
    #region 属性接口
    /// <summary>
    /// 界面名字
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// 是否加载中
    /// </summary>
    public bool IsLoad { get; private set; }
    /// <summary>
    /// 退出缓存
    /// </summary>
    public void BeginExit()
    {
        IsLoad = false;
        //卸载窗口
        UIManager.instance.UnLoadWindows((int)WinEnum.MeiHuaYiShu);
    }

    /// <summary>
    /// 初始化ScreenView
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        //注册事件
        UIManager.instance.LoadWindows((int)WinEnum.MeiHuaYiShu, true);
        // Calling BeginInit(false) loads the window and leaves it hidden, with IsLoad false.
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.MeiHuaYiShu, true, UILayer.Bottom);
        }
    }
    #endregion


    #region 绑定事件
    /// <summary>
    /// 绑定代码
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        //八字反推生日
        NetMessage.BlindCode("bz/GetShengRiByBaZi", obj =>
        {
            // The lambda reads the static _thisPage when a response arrives, not when it is bound,
            // so it reaches whichever window instance is set at that moment.
            Window_MeiHuaYiShu._thisPage.HandleFanTuiList((ApiResult) obj);
        }, false);
        //是否已购买宝卷
        NetMessage.BlindCode("qg/GetIsBuyDivination", obj =>
        {
            Window_MeiHuaYiShu._thisPage.HandleIsBuyDivination((ApiResult) obj);
        }, false);
        //购买宝卷
        NetMessage.BlindCode("qg/UserGouMaiDivination", obj =>
        {
            Window_MeiHuaYiShu._thisPage.HandleUserGouMaiDivination((ApiResult) obj);
        }, false);
        //加载梅花易数排卜数据
        NetMessage.BlindCode("qg/GetMeiHuaYiShuData", obj =>
        {
            Window_MeiHuaYiShu._thisPage.HandleMeiHuaYiShuData((ApiResult) obj);
        }, false);
    }
    #endregion
}
