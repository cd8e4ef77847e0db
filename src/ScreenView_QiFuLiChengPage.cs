/*
 * Loads, shows and unloads the QiFuLiChengPage window like the other screen views.
 * ScreenViewCodeBinding requests qft/GetTributeRecord for the current user id and
 * BlessTowerHelper.PleaseGodId through NetMessage.ExpectedLoad. Both ids are read when the binding
 * runs.
 */
using System.Collections.Generic;
using BDFramework.ScreenView;
using UnityEngine;
using BDFramework.UI;
using LitJson;

[ScreenView("QiFuLiChengPage", false)]
public class ScreenView_QiFuLiChengPage : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    protected DataListenerService listener = DataListenerServer.Create("NetData");

    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.QiFuLiChengPage);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.QiFuLiChengPage, true);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.QiFuLiChengPage, true, UILayer.Bottom);
        }
        Debug.Log("进入  QiFuLiChengPage");
    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.ExpectedLoad("qft/GetTributeRecord", $"UId={UserData.instance.UserId}&PleaseGodId={BlessTowerHelper.PleaseGodId}", (objs) =>
         {
             var api = (ApiResult)objs;
             // On ReturnCode 0 the JSON in ReturnData is parsed into
             // BlessTowerHelper.TributeRecords, and true is returned. A null parse result is
             // replaced with an empty list. Any other code returns false and leaves TributeRecords
             // as it was.
             if (api.ReturnCode == 0)
             {
                 BlessTowerHelper.TributeRecords = JsonMapper.ToObject<List<PleaseGodsRecord>>(api.ReturnData) ?? new List<PleaseGodsRecord>() { };
                 return true;
             }
             return false;
         });
    }
}
