/*
 * Registers one NetMessage.BlindCode callback per API route when the screen view is created. Each
 * callback casts its payload to ApiResult and forwards it to the matching handler on the static
 * Window_FaTieTiWen._thisPage. Some routes are literal strings and others are NetMessage
 * constants.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

/// <summary>
/// ScreenView_fatietiwen
/// fatietiwen
/// </summary>
[ScreenView("FaTieTiWen", false)]
public partial class ScreenView_FaTieTiWen : IScreenView
{
    /// <summary>
	/// 创建时，绑定Api对应的回调
	/// </summary>
    public void ScreenViewCodeBinding()
    {
		// Post:资讯类别列表
		NetMessage.BlindCode("xs/GetZiXunLeiBieList", obj =>
		{
			// The handler runs on whatever instance _thisPage holds when the reply comes in, so it
			// must refer to a live window by then. A payload that is not an ApiResult makes the
			// cast throw InvalidCastException.
			Window_FaTieTiWen._thisPage.HandleZiXunLeiBieList((ApiResult)obj);
		});

		// Post:金币级别列表
		NetMessage.BlindCode("xs/GetJinBiJiBieList", obj =>
		{
			Window_FaTieTiWen._thisPage.HandleJinBiJiBieList((ApiResult)obj);
		});
		
		// Post:测试对象列表
		NetMessage.BlindCode(NetMessage.CeShiDuiXiangList, obj =>
		{
			Window_FaTieTiWen._thisPage.HandleCeShiDuiXiangList((ApiResult)obj);
		});
		
		// Post:添加测试对象
		NetMessage.BlindCode(NetMessage.AddCeShiDuiXiang, obj =>
		{
			Window_FaTieTiWen._thisPage.HandleAddCeShiDuiXiang((ApiResult)obj);
		});
		
		// Post:删除测试对象
		NetMessage.BlindCode(NetMessage.DeleteCeShiDuiXiang, obj =>
		{
			Window_FaTieTiWen._thisPage.HandleDeleteCeShiDuiXiang((ApiResult)obj);
		});
		
		// Post:添加帖子问题
		NetMessage.BlindCode("xs/AddTieZiWenTi", obj =>
		{
			Window_FaTieTiWen._thisPage.HandleAddTieZiWenTi((ApiResult)obj);
		});
    }
}
