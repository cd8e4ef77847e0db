/*
 * Registers a screen view that loads the prayer-record window and shows it on request, and binds a
 * network reply for the current god's prayer records. A successful reply is parsed with LitJson
 * into a QFTPrayRecord and put at the front of BlessTowerHelper.qFTPrayRecords, which the window's
 * FirstLoadData then searches by PleaseGodId.
 */
using BDFramework.Mgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;
using BDFramework.Net;
using BDFramework.ResourceMgr;
using LitJson;

[ScreenView("XuYuanChaKanPage")]
public class ScreenView_XuYuanChaKanPage : BDFramework.ScreenView.IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    public void BeginExit()
    {
        this.IsLoad = false;

        ManagerBase<UIManager, UIAttribute>.instance.UnLoadWindows((int)WinEnum.XuYuanChaKanPage);
    }

    /// <summary>
    /// With IsLoadPage false the window is loaded but not shown, and IsLoad stays false to match.
    /// </summary>
    public void BeginInit(bool IsLoadPage = true) { 

        this.IsLoad = IsLoadPage;
        ManagerBase<UIManager, UIAttribute>.instance.LoadWindows((int)WinEnum.XuYuanChaKanPage);
        if (IsLoadPage)
        {
            ManagerBase<UIManager, UIAttribute>.instance.ShowWindow((int)WinEnum.XuYuanChaKanPage);
        }

        Debug.Log("进入  XuYuanChaKanPage");
    }
    public void ScreenViewCodeBinding() {

        // PleaseGodId is formatted into the query when the binding is made, not when a reply
        // arrives.
        NetMessage.ExpectedLoad("qft/GetPrayRecords", string.Format("PleaseGodId={0}",BlessTowerHelper.PleaseGodId), (api) =>
        {
            var data = (ApiResult)api;
            if (data.ReturnCode == 0)
            {
                QFTPrayRecord record = JsonMapper.ToObject<QFTPrayRecord>(data.ReturnData);
                // Records are inserted at the front and never replaced, so repeat loads for the same god add
                // duplicates. The window's Find then takes the first match, which is the newest.
                BlessTowerHelper.qFTPrayRecords.Insert(0, record);
                return true;
            }
            return false;
        });
    }
}
