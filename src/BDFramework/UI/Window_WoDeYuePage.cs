/*
 * Balance menu window that applies the saved skin color and wires its buttons. Three buttons
 * navigate with CommonUtil.NextPage. The detail and non-withdrawable buttons go through
 * MainLayer.BeginNavToLoadApi, which takes a request action and a reply handler; the handler
 * stores the reply with NetMessage.AddDataManager under the API name. The withdrawable and
 * non-withdrawable buttons each have a no-op handler registered before their real one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using BDFramework.ScreenView;
using BDFramework.Mgr;
namespace BDFramework.UI
{
    [UI((int)WinEnum.WoDeYuePage, @"Windows/WoDeYuePage")]
    public class Window_WoDeYuePage : AWindow
    {
        [TransformPath(@"StatusBar")]
        public RawImage StatusBar;

        [TransformPath(@"TitleBar")]
        public RawImage TitleBar;

        [TransformPath(@"TitleBar/back")]
        public UIMessageButton btn_back;

        [TransformPath(@"FunctionCentent/TiXianJiLu")]
        public UIMessageButton btn_TiXianJiLu;

        [TransformPath(@"FunctionCentent/KeTiXian")]
        public UIMessageButton btn_KeTiXian;

        [TransformPath(@"FunctionCentent/BuKeTiMingXi")]
        public UIMessageButton btn_BuKeTiXIan;

        [TransformPath(@"FunctionCentent/MingXi")]
        public UIMessageButton btn_MingXi;

        [TransformPath(@"FunctionCentent/YueChongZhi")]
        public UIMessageButton btn_YueChongZhi;

        public Window_WoDeYuePage(string path) : base(path) { }

        public override void Init()
        {
            base.Init();

            //皮肤颜色获取
            Color ThisSkin = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            StatusBar.color = ThisSkin;
            TitleBar.color = ThisSkin;
            // Only the recharge button's Image takes the skin color.
            btn_YueChongZhi.transform.Find("Image").GetComponent<RoundedRawImage>().color = ThisSkin;


            btn_back.AddClickEvent(() =>
            {
                CommonUtil.BackPage();
            });

            btn_KeTiXian.AddClickEvent(() => { return; });

            btn_BuKeTiXIan.AddClickEvent(() => { return; });

            btn_TiXianJiLu.AddClickEvent(() =>
            {
                CommonUtil.NextPage("TiXianCalendar");
            });

            btn_MingXi.AddClickEvent(() =>
            {
                ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("YueMingXiPage",() =>
                {
                    // Requests page 1 only; the reply handler below stores the whole ApiResult
                    // under "GetMyBalanceInfo".
                    HttpHelper.instance.RequestPost("GetMyBalanceInfo", $"UId={UserData.instance.UserId}&Page=1");
                },(obj)=> 
                {
                    NetMessage.AddDataManager("GetMyBalanceInfo", (ApiResult)obj);
                    return 0;
                });
            });

            btn_BuKeTiXIan.AddClickEvent(() =>
            {
                ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("YueBuKeTiMingXi", () =>
                {
                    // No page parameter is sent, so this request carries only the user id.
                    HttpHelper.instance.RequestPost("GetMyNoBalanceInfo", $"UId={UserData.instance.UserId}");
                }, (obj) =>
                {
                    // Unlike the detail button, this stores the parsed List<LC_T_Money> rather
                    // than the ApiResult, so whatever reads "GetMyNoBalanceInfo" must ask for that
                    // list type.
                    NetMessage.AddDataManager("GetMyNoBalanceInfo", JsonMapper.ToObject<List<LC_T_Money>>(((ApiResult)obj).ReturnData));
                    return 0;
                });
            });

            btn_KeTiXian.AddClickEvent(() =>
            {
                CommonUtil.NextPage("YongJinTixian");
            });

            btn_YueChongZhi.AddClickEvent(() =>
            {
                CommonUtil.NextPage("YuErChongZhi");
            });
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
