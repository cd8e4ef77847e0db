/*
 * Drives the QiFuTaiMainPage window: BeginInit loads it and shows it on the bottom layer when
 * IsLoadPage is true, and BeginExit unloads it. ScreenViewCodeBinding routes the qft network
 * replies to their handlers.
 */
using BDFramework;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

	[ScreenView("QiFuTaiMainPage", false)]
	public class ScreenView_QiFuTaiMainPage : IScreenView
	{
		public ScreenView_QiFuTaiMainPage()
		{
		}

		public string Name { get; private set; }
		public bool IsLoad { get; private set; }
		public void BeginExit()
		{
            IsLoad = false;
            UIManager.instance.UnLoadWindows((int)WinEnum.QiFuTaiMainPage);
        }


		public void BeginInit(bool IsLoadPage = true)
		{
            IsLoad = IsLoadPage;
            UIManager.instance.LoadWindows((int)WinEnum.QiFuTaiMainPage, true);
            if (IsLoad)
            {
                UIManager.instance.ShowWindow((int)WinEnum.QiFuTaiMainPage,true, UILayer.Bottom);
            }
            Debug.Log("进入  QiFuTaiMainPage");
        }
		public void ScreenViewCodeBinding()
		{
            // Each reply code is bound to a BlessTowerHelper handler, and all six bindings pass
            // the same trailing false.
            NetMessage.BlindCode("qft/PleaseGod", BlessTowerHelper.ReceivePleaseGod, false);
            NetMessage.BlindCode("qft/GetShoppingMall", BlessTowerHelper.ReceiveGetShoppingMall, false);
            NetMessage.BlindCode("qft/UpTribute", BlessTowerHelper.ReceiveUpTribute, false);
            NetMessage.BlindCode("qft/ExchangeShop", BlessTowerHelper.ReceiveExchangeShop, false);
            NetMessage.BlindCode("qft/Kowtow", BlessTowerHelper.KowtowRecord, false);
            // The lambda reads Window_QiFuTaiMainPage._thisPage when the reply arrives, not when
            // it is bound, so that window must have set the field by then.
            NetMessage.BlindCode("qft/FarewellGod", (obj) =>
            {
                Window_QiFuTaiMainPage._thisPage.QftFarewellGod(obj);
            }, false);
        }
	}
