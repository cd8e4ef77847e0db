/*
 * Screen view for the XianTianMingPan window: it loads the window, shows it only when IsLoadPage
 * is true, and unloads it on exit. Its code binding routes the "bz/GetBaZiPaiPan" and
 * "bz/GetLiuNianDaYun" replies to two handlers on the window's static _thisPage instance, each
 * receiving the raw ApiResult.
 */
using UnityEngine;
using BDFramework.ScreenView;
using BDFramework.Mgr;
using BDFramework.UI;

namespace BDFramework.ScreenView
{
    [ScreenView("XianTianMingPan")]
    public class ScreenView_XianTianMingPan : IScreenView
    {
        public string Name { get; private set; }

        public bool IsLoad { get; private set; }

        public void BeginExit()
        {

            this.IsLoad = false;
            UIManager.instance.UnLoadWindows((int)WinEnum.XianTianMingPan);
        }

        public void BeginInit(bool IsLoadPage = true)
        {
            this.IsLoad = IsLoadPage;

            //--加载ui
            UIManager.instance.LoadWindows((int)WinEnum.XianTianMingPan);

            if (IsLoadPage)
            {
                UIManager.instance.ShowWindow((int)WinEnum.XianTianMingPan);
            }

            Debug.Log("进入  XianTianMingPan");
        }

        /// <summary>
        /// Both handlers dereference Window_XianTianMingPan._thisPage when a reply arrives, so it
        /// must be non-null before either request returns.
        /// </summary>
        public void ScreenViewCodeBinding()
        {
            //--绑定点击事件或者其他控制代码

            //获取八字排盘
            NetMessage.BlindCode("bz/GetBaZiPaiPan", obj => Window_XianTianMingPan._thisPage.HandleBaZiPaiPan((ApiResult)obj));

            //获取流年数据
            NetMessage.BlindCode("bz/GetLiuNianDaYun", obj => Window_XianTianMingPan._thisPage.HandleLiuNianShuJu((ApiResult)obj));
        }
    }
}
