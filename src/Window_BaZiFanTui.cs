/*
 * Lists the birth times whose four pillars match those in UserData.instance.BaZiFanTuiData and
 * lets the user open a chart for one. Init styles the bars and posts the pillars; HandleFanTuiList
 * parses the reply and BaZiFanTuiXuanRan builds one clickable row per result. A row click copies
 * that time into UserData.instance.BaZiPaiPanData and posts a purchase check, whose handler
 * navigates on or opens a dialog that can buy through GouMaiPuTongPan. Requests are posted with no
 * callback; the Handle methods take the ApiResult replies.
 */
using System;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using LitJson;

[UI((int) WinEnum.BaZiFanTui, "Windows/BaZiFanTui")]
public class Window_BaZiFanTui : AWindow
{
    [TransformPath("StatusBar")] public RawImage StatusBar;

    [TransformPath("TitleBar")] public RawImage TitleBar;

    [TransformPath("TitleBar/back")] public UIMessageButton btn_back;

    [TransformPath("ScrollView/Viewport")] public Image FanTuiList;

    [TransformPath("ScrollView/Viewport/item")]
    public UIMessageButton btn_FanTuiItemData;

    /// <summary>
    /// Static handle to the most recently initialized window, so code without an instance can call
    /// its Handle methods.
    /// </summary>
    public static Window_BaZiFanTui _thisPage;

    public Window_BaZiFanTui(string path) : base(path)
    {
    }

    public override void Init()
    {
        _thisPage = this;
        base.Init();
        // The skin color comes from the SkinColor preference, falling back to e81123 when none is
        // saved.
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });
        BaZiFanTuiListData(null);
    }

    void BaZiFanTuiXuanRan(BaZiFanTuiShuJu bzftSJ)
    {
        for (int i = 0; i < bzftSJ.SJLB.Count; i++)
        {
            // heDuiItemData is declared inside the loop body, so each click lambda captures its
            // own row rather than the last one.
            var heDuiItemData = bzftSJ.SJLB[i];
            // Each row is a clone of the item template, activated and parented under the
            // viewport's Content child with worldPositionStays false so it takes its local layout
            // there.
            var heHun = UnityEngine.Object.Instantiate(btn_FanTuiItemData).transform;
            heHun.gameObject.SetActive(true);
            heHun.SetParent(FanTuiList.transform.Find("Content").transform, false);
            // The four pillar cells read bzftSJ.MLBZ, so they are the same on every row; only the
            // time and chaodai text differ per row.
            heHun.Find("ngz/Text").GetComponent<Text>().text =
                CommonUtil.BaZiYanSeSheZhiStr(bzftSJ.MLBZ.NGZ);
            heHun.Find("ygz/Text").GetComponent<Text>().text =
                CommonUtil.BaZiYanSeSheZhiStr(bzftSJ.MLBZ.YGZ);
            heHun.Find("rgz/Text").GetComponent<Text>().text =
                CommonUtil.BaZiYanSeSheZhiStr(bzftSJ.MLBZ.RGZ);
            heHun.Find("sgz/Text").GetComponent<Text>().text =
                CommonUtil.BaZiYanSeSheZhiStr(bzftSJ.MLBZ.SGZ);
            // Month, day, hour and minute are zero-padded, so 1990-3-5 7:09 renders as
            // 1990年03月05日07点09分.
            heHun.Find("time").GetComponent<Text>().text =
                $"{heDuiItemData.CSRQ.Year}年{heDuiItemData.CSRQ.Month:00}月{heDuiItemData.CSRQ.Day:00}日{heDuiItemData.CSRQ.Hour:00}点{heDuiItemData.CSRQ.Minute:00}分";
            // CDXX entries are joined with CRLF so each one shows on its own line.
            heHun.Find("chaodai").GetComponent<Text>().text =
                string.Join("\r\n", heDuiItemData.CDXX);
            heHun.GetComponent<UIMessageButton>().AddClickEvent(o =>
            {
                UserData.instance.BaZiPaiPanData.XM = UserData.instance.BaZiFanTuiData.XM;
                UserData.instance.BaZiPaiPanData.XB = UserData.instance.BaZiFanTuiData.XB;
                // The chart input keeps name and sex from BaZiFanTuiData but takes the time from
                // the clicked row, with SRLX 1 and IsRun false.
                UserData.instance.BaZiPaiPanData.SRLX = 1;
                UserData.instance.BaZiPaiPanData.IsRun = false;

                UserData.instance.BaZiPaiPanData.CSRQ = new DateTimeEntity()
                {
                    Year = heDuiItemData.CSRQ.Year,
                        Month = heDuiItemData.CSRQ.Month,
                        Day = heDuiItemData.CSRQ.Day,
                        Hour = heDuiItemData.CSRQ.Hour,
                        Minute = heDuiItemData.CSRQ.Minute,
                        Second = heDuiItemData.CSRQ.Second
                };

                // Longitude and latitude are fixed, not chosen; the longitude is stored negated,
                // as the place pickers in Window_BaZiHeHun store 120 as -120.
                UserData.instance.BaZiPaiPanData.JD = (double) -120;
                UserData.instance.BaZiPaiPanData.WD = (double) 40;
                UserData.instance.BaZiPaiPanData.IsXBZ = true;
                // The purchase check reads CSRQ.Year, so the date must be assigned before this
                // call.
                GetIsBuyPuTongPan();
            }, null);
        }
    }

    public static void BaZiFanTuiListData(object _Message)
    {
        // Sends the four pillars as the form fields NGZ, YGZ, RGZ and SGZ.
        MonoSingleton<HttpHelper>.instance.RequestPost("bz/GetShengRiByBaZi",
            string.Format("NGZ={0}&YGZ={1}&RGZ={2}&SGZ={3}",
                UserData.instance.BaZiFanTuiData.MLBZ.NGZ, UserData.instance.BaZiFanTuiData.MLBZ.YGZ,
                UserData.instance.BaZiFanTuiData.MLBZ.RGZ, UserData.instance.BaZiFanTuiData.MLBZ.SGZ), null);
    }

    public void HandleFanTuiList(ApiResult data)
    {
        // Code 0 carries the result list as JSON in ReturnData; any other code only shows
        // ReturnMessage.
        switch (data.ReturnCode)
        {
            case 0:
                BaZiFanTuiShuJu bzftSj = JsonMapper.ToObject<BaZiFanTuiShuJu>(data.ReturnData);
                BaZiFanTuiXuanRan(bzftSj);
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    public void GetIsBuyPuTongPan()
    {
        MonoSingleton<HttpHelper>.instance.RequestPost("bz/GetIsBuyPuTongPan",
            string.Format("Uid={0}&year={1}", UserData.instance.UserId,
                UserData.instance.BaZiPaiPanData.CSRQ.Year), null);
    }

    public void HandleGetIsBuyPuTongPan(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                // 0 means the chart is available, so navigation goes straight to XianTianMingPan.
                CommonUtil.NextPage("XianTianMingPan");
                break;
            case 1:
                // 1 opens a VipDialog under this window showing ReturnMessage: YuanBao buys and
                // closes it, HuiYuan opens HuiYuanOrder and leaves it open, and a click on the
                // dialog root closes it.
                GameObject vipDialog =
                    UnityEngine.Object.Instantiate(
                        BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
                vipDialog.transform.SetParent(this.Transform, false);
                vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = data.ReturnMessage;
                vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>()
                    .AddClickEvent(() =>
                    {
                        GouMaiPuTongPan();
                        UnityEngine.Object.Destroy(vipDialog);
                    });
                vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>()
                    .AddClickEvent(() => { CommonUtil.NextPage("HuiYuanOrder"); });
                vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() => { UnityEngine.Object.Destroy(vipDialog); });
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    public void GouMaiPuTongPan()
    {
        // sbType is 1 on Android and 2 on any other platform; zfType is always sent as 0.
        int platformType = Application.platform == RuntimePlatform.Android ? 1 : 2;
        MonoSingleton<HttpHelper>.instance.RequestPost("bz/UserGouMaiPuTongPan",
            string.Format("Uid={0}&zfType={1}&sbType={2}", UserData.instance.UserId, 0, platformType), null);
    }

    public void HandleGouMaiPuTongPan(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast($"{data.ReturnMessage}");
                // On success ReturnData holds the new Yuanbao balance; int.Parse throws if it is
                // not an integer.
                UserData.instance.Yuanbao = int.Parse(data.ReturnData);
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// Destroy, Close and Update only call the base implementation.
    /// </summary>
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
