/*
 * Screen view that loads the WoDeYongHu window on init, shows it only when IsLoadPage is true, and
 * unloads it on exit. Its code binding forwards every "GetMyMambers" reply to the window's
 * LoadData through the static Window_WoDeYongHu._thisPage, which that window's Init sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BDFramework.ScreenView;
using BDFramework.Mgr;
using BDFramework.UI;
using LitJson;

namespace BDFramework.ScreenView
{
    [ScreenView("WoDeYongHu")]
    public class ScreenView_WoDeYongHu : IScreenView
    {
        public string Name { get; private set; }

        public bool IsLoad { get; private set; }

        public void BeginExit()
        {

            this.IsLoad = false;
            UIManager.instance.UnLoadWindows((int)WinEnum.WoDeYongHu);
        }

        public void BeginInit(bool IsLoadPage = true)
        {
            this.IsLoad = IsLoadPage;

            //--加载ui
            UIManager.instance.LoadWindows((int)WinEnum.WoDeYongHu);

            if (IsLoadPage)
            {
                UIManager.instance.ShowWindow((int)WinEnum.WoDeYongHu);
            }

            Debug.Log("进入  AboutUs");
        }

        public void ScreenViewCodeBinding()
        {
            //--绑定点击事件或者其他控制代码
            NetMessage.BlindCode("GetMyMambers", (obj) =>
            {
                ApiResult _ApiResult = ((ApiResult)obj);
                // ReturnCode is passed as the total page count, and ReturnData is parsed as a JSON
                // array of member rows.
                Window_WoDeYongHu._thisPage.LoadData(_ApiResult.ReturnCode, JsonMapper.ToObject<List<LC_V_UserMambers>>(_ApiResult.ReturnData));
            });
        }
    }
}
