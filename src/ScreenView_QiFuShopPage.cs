/*
 * Puts the QiFuShopPage window on screen through UIManager. BeginInit loads the window and shows
 * it on the bottom layer only when IsLoadPage is true, and BeginExit clears IsLoad and unloads the
 * window.
 */
using BDFramework;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

	[ScreenView("QiFuShopPage", false)]
	public class ScreenView_QiFuShopPage : IScreenView
	{
        protected DataListenerService listener = DataListenerServer.Create("NetData");

		public ScreenView_QiFuShopPage()
		{
		}

		public string Name { get; private set; }
		public bool IsLoad { get; private set; }
		public void BeginExit()
		{
            IsLoad = false;
            UIManager.instance.UnLoadWindows((int)WinEnum.QiFuShopPage);
        }


		public void BeginInit(bool IsLoadPage = true)
		{
            // IsLoad mirrors the argument, so a load that does not show the window leaves IsLoad
            // false.
            IsLoad = IsLoadPage;
            UIManager.instance.LoadWindows((int)WinEnum.QiFuShopPage, true);
            if (IsLoadPage)
            {
                UIManager.instance.ShowWindow((int)WinEnum.QiFuShopPage,true, UILayer.Bottom);
            }
            Debug.Log("进入  QiFuShopPage");
        }
		public void ScreenViewCodeBinding()
		{
		}
	}
