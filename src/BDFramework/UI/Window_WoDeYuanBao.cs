/*
 * Menu window that tints the bars and the recharge icon with the saved skin color and wires four
 * buttons: back to the previous page, two that open named pages, and one that opens a web view
 * page.
 */
using UnityEngine;
using UnityEngine.UI;
using BDFramework.Mgr;
using BDFramework.UI;
using BDFramework.ScreenView;

namespace BDFramework.UI
{
    [UI((int)WinEnum.WoDeYuanBao, @"Windows/WoDeYuanBao")]
    public class Window_WoDeYuanBao : AWindow
    {
        [TransformPath(@"StatusBar")]
        public RawImage StatusBar;

        [TransformPath(@"TitleBar")]
        public RawImage TitleBar;

        [TransformPath(@"TitleBar/back")]
        public UIMessageButton btn_back;

        [TransformPath(@"FunctionCentent/ChongZhi")]
        public UIMessageButton btn_ChongZhi;

        [TransformPath(@"FunctionCentent/MingXi")]
        public UIMessageButton btn_MingXi;

        [TransformPath(@"FunctionCentent/ShuoMing")]
        public UIMessageButton btn_ShuoMing;

        public Window_WoDeYuanBao(string path) : base(path) { }

        public override void Init()
        {
            base.Init();

            //皮肤颜色获取
            Color ThisSkin = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            StatusBar.color = ThisSkin;
            TitleBar.color = ThisSkin;
            // Only the recharge button's child Image is tinted; the other buttons keep their
            // prefab colors.
            btn_ChongZhi.transform.Find("Image").GetComponent<RoundedRawImage>().color = ThisSkin;

            btn_back.AddClickEvent(() =>
            {
                CommonUtil.BackPage();
            });

            btn_ChongZhi.AddClickEvent(() =>
            {
                CommonUtil.NextPage("YuanBaoChongZhi");
            });

            btn_MingXi.AddClickEvent(() =>
            {
                CommonUtil.NextPage("YuanBaoMingXi");
            });

            btn_ShuoMing.AddClickEvent(() =>
            {
                // NextPage receives only the page name, so the title and URL are placed on
                // UserData first for the WebviewPage to read.
                UserData.instance.WebViewTitle = "元宝说明";
                UserData.instance.WebViewUrl = "https://files.example/Template/AppWeb/Help/jifen_shuoming/jifenInfo.html";
                CommonUtil.NextPage("WebviewPage");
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
