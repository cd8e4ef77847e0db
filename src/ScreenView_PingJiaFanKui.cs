/*
 * Loads, shows and unloads the rating-feedback window like the other screen views. It also binds
 * the reply to the ds/MasterComment request that Window_PingJiaFanKui posts when the user commits
 * a rating.
 */
using BDFramework.ScreenView;
using UnityEngine;
using BDFramework.UI;


[ScreenView("PingJiaFanKui", false)]
public class ScreenView_PingJiaFanKui : IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.PingJiaFanKui);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.PingJiaFanKui, true);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.PingJiaFanKui, true, UILayer.Bottom);
        }
    }

    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("ds/MasterComment", (api) =>
        {
            var data = (ApiResult)api;//临时缓存

            CommonUtil.Toast(data.ReturnMessage);
            // Every reply's message is toasted. Only ReturnCode 0 marks the current chat room as
            // commented and goes back a page, so after a failure the user stays on the form.
            if (data.ReturnCode == 0)
            {
                MasterHelper.NowChatRoom.IsComment = true;
                CommonUtil.BackPage();
            }
        });
    }

}
