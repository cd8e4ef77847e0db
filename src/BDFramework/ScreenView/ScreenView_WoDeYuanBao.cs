/*
 * Screen view for the WoDeYuanBao window: BeginInit loads it and shows it only when IsLoadPage is
 * true, BeginExit clears IsLoad and unloads it, and no network handlers are bound.
 */
using UnityEngine;
using BDFramework.ScreenView;
using BDFramework.Mgr;
using BDFramework.UI;

namespace BDFramework.ScreenView
{
    [ScreenView("WoDeYuanBao")]
    public class ScreenView_WoDeYuanBao : IScreenView
    {
        protected DataListenerService listener = DataListenerServer.Create("NetData");

        public string Name { get; private set; }

        public bool IsLoad { get; private set; }

        public void BeginExit()
        {

            this.IsLoad = false;
            UIManager.instance.UnLoadWindows((int)WinEnum.WoDeYuanBao);
        }

        /// <summary>
        /// With IsLoadPage false the window is loaded but left hidden, and IsLoad records that it
        /// was not shown.
        /// </summary>
        public void BeginInit(bool IsLoadPage = true)
        {
            this.IsLoad = IsLoadPage;

            //--加载ui
            UIManager.instance.LoadWindows((int)WinEnum.WoDeYuanBao);

            if (IsLoadPage)
            {
                UIManager.instance.ShowWindow((int)WinEnum.WoDeYuanBao);
            }

            Debug.Log("进入  WoDeYuanBao");
        }

        public void ScreenViewCodeBinding()
        {
        }
    }
}
