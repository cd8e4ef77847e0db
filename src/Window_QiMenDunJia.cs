/*
 * Entry window for the QiMenDunJia chart. The start button writes the chart inputs into
 * properties, then navigates to QiMenDunJiaPaiPang through BeginNavToLoadApi, passing a request
 * action and a result callback. The callback copies those same properties onto the decoded
 * QMDJWebResult and stores it under the qg/GetQiMenDunJiaData key. The request parameters and the
 * stored model therefore come from one set of values.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using LitJson;
using System.Linq;
using BDFramework;
using BDFramework.UI;
using BDFramework.ScreenView;

[UnityEngine.Scripting.Preserve]
[UI((int)WinEnum.QiMenDunJia, "Windows/QiMenDunJia")]
public class Window_QiMenDunJia : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("Info/cesuan")]
    public UIMessageButton btn_KaiShiCeShi;

    public string ZHAN_BU_SHI_XIANG { get; set; }

    public string XING_MING { get; set; }
    public int XING_BIE { get; set; }
    public DateTimeEntity PAI_PAN_RI_QI { get; set; }
    public int QI_MEN_LEI_XING { get; set; }
    public int SHI_JIA_QI_JU { get; set; }
    public int SHI_JIA_PAI_PAN { get; set; }
    public Window_QiMenDunJia(string path) : base(path) { }



    public override void Init()
    {
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(delegate
        {
            CommonUtil.BackPage();
        });
        btn_KaiShiCeShi.AddClickEvent(KaiShiCeSuanClick);
    }

    /// <summary>
    /// Sets every input to fixed values. The two lambdas below read the properties when they run
    /// rather than capturing copies.
    /// </summary>
    public void KaiShiCeSuanClick(object _Message)
    {
        ZHAN_BU_SHI_XIANG = "气运";
        XING_MING = "奇门遁甲测试";
        XING_BIE = 1;
        PAI_PAN_RI_QI = new DateTimeEntity()
        {
            Year = 2021,
            Month = 1,
            Day = 21,
            Hour = 10,
            Minute = 10,
            Second = 0,
        };
        QI_MEN_LEI_XING = 1;
        SHI_JIA_QI_JU = 1;
        SHI_JIA_PAI_PAN = 2;

        ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("QiMenDunJiaPaiPang", () =>
        {

            // Builds a form body, e.g.
            // Uid=0&year=2021&month=1&day=21&hour=10&minute=10&second=0&DJLX=1 for UserId 0. The
            // second is always sent as 0, and SHI_JIA_QI_JU is the only chart option sent.
            List<string> args = new List<string>()
                    {
                        $"Uid={UserData.instance.UserId}",
                        $"year={PAI_PAN_RI_QI.Year}",
                        $"month={PAI_PAN_RI_QI.Month}",
                        $"day={PAI_PAN_RI_QI.Day}",
                        $"hour={PAI_PAN_RI_QI.Hour}",
                        $"minute={PAI_PAN_RI_QI.Minute}",
                        $"second=0",
                        $"DJLX={SHI_JIA_QI_JU}",
                    };
            HttpHelper.instance.RequestPost("qg/GetQiMenDunJiaData", string.Join("&", args));
        }, delegate (object result)
        {
            var model = (ApiResult)result;
            // ReturnCode 0 is the success path: ReturnData is parsed from JSON and the input
            // properties are copied onto the result.
            if (model.ReturnCode == 0)
            {
                var modelResult = JsonMapper.ToObject<QMDJWebResult>(model.ReturnData);
                modelResult.ZBSX = ZHAN_BU_SHI_XIANG;
                modelResult.XingMing = XING_MING;
                modelResult.XingBie = XING_BIE;
                modelResult.RiQi = PAI_PAN_RI_QI;
                modelResult.LeiXing = QI_MEN_LEI_XING;
                modelResult.QiJu = SHI_JIA_QI_JU;
                modelResult.PaiPan = SHI_JIA_PAI_PAN;

                // The model is stored under the same key string that ScreenView_QiMenDunJiaPaiPang
                // binds, and the callback returns 0. Any other code shows ReturnMessage as a toast
                // and returns 1.
                NetMessage.AddDataManager("qg/GetQiMenDunJiaData", modelResult);
                return 0;
            }
            CommonUtil.Toast(model.ReturnMessage);
            return 1;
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
