/*
 * Registers the "MainPage" screen view and routes network responses to the windows that handle
 * them. BeginInit loads the MainPage window every time, and shows it on the bottom UI layer only
 * when asked to. ScreenViewCodeBinding maps each request name to a callback that casts the untyped
 * payload and forwards it. Most callbacks go through the static Window_MainPage._thisPage, so that
 * instance must be set before a response arrives. The rest go to static methods on
 * Window_BaZiPaiPan.
 */
using System.Collections.Generic;
using BDFramework.ScreenView;
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace EvtaNorSDK{
	[ScreenView("MainPage", true)]
	public class ScreenView_MainPage : IScreenView
    {
		 
		 
		/// <summary>
		/// 界面名字
		/// </summary>
		public string Name
        {
			get;
			private set;
		}

		/// <summary>
		/// 是否加载完成
		/// </summary>
		public bool IsLoad
		{
			get;
			private set;
		}

        /// <summary>
        /// 进入界面
        /// </summary>
        /// <param name="IsLoadPage">是否加载资源执行加载流程，如果不执行才执行动画流程</param>
        public void BeginInit( bool IsLoadPage = true)
        {
            // The flag is stored even when false, so IsLoad reports whether the load-and-show path
            // ran, not whether the window exists.
            IsLoad = IsLoadPage;

            // The window is loaded in both branches; only showing it depends on IsLoadPage.
            UIManager.instance.LoadWindows((int)WinEnum.MainPage, true);

            if (IsLoadPage)
            {
                UIManager.instance.ShowWindow((int)WinEnum.MainPage, true, UILayer.Bottom);
            }
            Debug.Log("进入  MainPage");
        }


        /// <summary>
        /// 退出界面
        /// </summary>
        public void BeginExit()
        {
            
        }

        /// <summary>
        /// 协议绑定
        /// </summary>
        public void ScreenViewCodeBinding()
        {
            // Each cast must match the object the sender passes for that request name, or the
            // callback throws InvalidCastException when the response arrives.
            NetMessage.BlindCode("GetUserInfo", _code => Window_MainPage._thisPage.HandleUserInfo((ApiResult)_code));
            NetMessage.BlindCode("UserSign", _code => Window_MainPage._thisPage.HandleUserSign((ApiResult)_code));
            NetMessage.BlindCode("CheckVersion", _code => Window_MainPage._thisPage.HandleCheckVersion((ApiResult)_code));
            NetMessage.BlindCode("jc/GetShiErXingZuoData", _code => Window_MainPage._thisPage.HandleShiErXingZuoData((ApiResult)_code));
            // The three calendar requests deliver a Transform paired with the result instead of a
            // bare ApiResult.
            NetMessage.BlindCode("rl/GetGongRiLiData", _code => Window_MainPage._thisPage.HandleGongLi((KeyValuePair<Transform,ApiResult>)_code));
            NetMessage.BlindCode("rl/GetNongRiLiData", _code => Window_MainPage._thisPage.HandleNongLi((KeyValuePair<Transform, ApiResult>)_code));
            NetMessage.BlindCode("rl/GetJieQiLiData", _code => Window_MainPage._thisPage.HandleJieQiLi((KeyValuePair<Transform, ApiResult>)_code));
            NetMessage.BlindCode("rl/GetRiLiInfoByRiQi", _code => Window_MainPage._thisPage.HandleMeiRiInfoData((ApiResult)_code));
            NetMessage.BlindCode("rl/UserGouMaiRiLi", _code => Window_MainPage._thisPage.HandleUserGouMaiRiLi((ApiResult)_code));
            NetMessage.BlindCode("ds/GetQuestionTypes", _code => {
                var data = (ApiResult)_code;
                // The parsed list is stored in MasterHelper before the window is notified, so the
                // window can read it.
                MasterHelper.Master_HotQuestionType = JsonMapper.ToObject<List<LC_T_Master_QuestionType>>(data.ReturnData);
                Window_MainPage._thisPage.DsGetQuestionTypes();
            });
            NetMessage.BlindCode("jc/GetAllChaoDai", _code => Window_BaZiPaiPan.HandleGetAllChaoDai((ApiResult)_code));
            NetMessage.BlindCode("jc/GetNianHaoByChaoDai", _code => Window_BaZiPaiPan.HandleNianHaoByChaoDai((ApiResult)_code));
            NetMessage.BlindCode("jc/GouMaiChaNianHao", _code => Window_BaZiPaiPan.HandleGouMaiChaNianHao((ApiResult)_code));
        }
	} 
}
