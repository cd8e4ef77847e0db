/*
 * Wraps the Q&A window as a screen and decodes its hot-question replies. Each "ds/GetHotQuestions"
 * reply updates MasterHelper's page count and passes the deserialized list to the window's live
 * instance to rebuild its rows.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

[ScreenView("HuDongWenDa", isMainLayer: false)]
public class ScreenView_HuDongWenDa : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.HuDongWenDa);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.HuDongWenDa, IsBlock: true);

        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.HuDongWenDa, IsBlock: true, UILayer.Bottom);
        }
        Debug.Log("进入  HuDongWenDa");
    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("ds/GetHotQuestions", (obj) =>
        {
            // 页码
            var apiResult = (ApiResult)obj;
            // ReturnCode is reused as the total page count. Window_HuDongWenDa's change button
            // wraps its page number back to 1 against this value.
            MasterHelper.AllPage = apiResult.ReturnCode;

            // ReturnData must be a JSON array of LC_T_Master_Question. The window replaces its
            // current rows with these.
            Window_HuDongWenDa._thisPage.DsGetQuestions(
                JsonMapper.ToObject<List<LC_T_Master_Question>>(apiResult.ReturnData)
                );
        });
    }
}
