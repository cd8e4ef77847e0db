/*
 * Screen view for the WoDeYuePage window that loads it on BeginInit, shows it only when IsLoadPage
 * is true, clears IsLoad and unloads it on BeginExit, and binds no network handlers.
 */
using UnityEngine;
using BDFramework.ScreenView;
using BDFramework.Mgr;
using BDFramework.UI;
using LitJson;

namespace BDFramework.ScreenView
{
    [ScreenView("WoDeYuePage")]
    public class ScreenView_WoDeYuePage : IScreenView
    {
        public string Name { get; private set; }

        public bool IsLoad { get; private set; }

        public void BeginExit()
        {

            this.IsLoad = false;
            UIManager.instance.UnLoadWindows((int)WinEnum.WoDeYuePage);
        }

        public void BeginInit(bool IsLoadPage = true)
        {
            // IsLoad mirrors the flag, so it stays false when the window is only preloaded.
            this.IsLoad = IsLoadPage;

            //--加载ui
            UIManager.instance.LoadWindows((int)WinEnum.WoDeYuePage);

            if (IsLoadPage)
            {
                UIManager.instance.ShowWindow((int)WinEnum.WoDeYuePage);
            }

            Debug.Log("进入  WoDeYuePage");
        }

        public void ScreenViewCodeBinding()
        {
        }
    }
}
