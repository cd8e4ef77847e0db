/*
 * Shows a table of ErShiSiJieQiBiaoResult entries for one year. FirstLoadData deserializes stored
 * JSON and renders it. Tapping the title opens a year prompt that posts a new request, and
 * HandleErShiSiJieQiList re-renders on return code 0 or opens a purchase dialog on code 1.
 * Rendering clears the content, then clones the rect_ErShiSiJieQiGe block, one rect_JieQiItem row
 * per entry and a closing rect_JieQiJieShao block, in that order. The static _thisPage, set in
 * Init, lets outside code reach the current instance, and skinColor tints the bars and the year
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BDFramework.UI;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using LitJson;
using Object = System.Object;
using BDFramework.ResourceMgr;

/// <summary>
/// 二十四节气界面
/// </summary>
public partial class Window_ErSiJieQi : AWindow
{
    /// <summary>
    /// Holds the most recently initialised window, since each Init overwrites it, so outside code
    /// can call the public Handle methods without a reference.
    /// </summary>
    public static Window_ErSiJieQi _thisPage;

    /// <summary>
    /// Holds seven labels, indexed 0–6 by item.XQ in XuanRanJieQiList. An XQ outside that range
    /// throws IndexOutOfRangeException.
    /// </summary>
    private string[] XING_QI_SHU_JU = new string[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };

    /// <summary>
    /// Read once per instance when the field initialiser runs. An unset "SkinColor" preference
    /// falls back to "e81123", and later preference changes do not reach an existing window.
    /// </summary>
    Color skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
    public Window_ErSiJieQi(string path) : base(path)
    {
    }

    public override void Init()
    {
        // Assigned before anything else so _thisPage already points at this instance while the
        // rest of Init runs.
        _thisPage = this;
        base.Init();
        //设置皮肤
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;

        // Back and title taps are wired once per Init. Calling Init again on the same instance
        // would add the handlers again.
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        text_title.GetComponent<UIMessageButton>().AddClickEvent(ClickTitle, null);
    }

    public override void FirstLoadData()
    {
        // Takes the stored string for the same route that GetErShiSiJieQiList posts to, so the
        // first render and later refreshes share one JSON shape.
        string DataStr = NetMessage.GetDataManager<string>("jc/GetErShiSiJieQi", false);
        List<ErShiSiJieQiBiaoResult> resultList = JsonMapper.ToObject<List<ErShiSiJieQiBiaoResult>>(DataStr);
        // XuanRanJieQiList reads resultList[0], so the stored data must hold at least one entry. A
        // null or empty list throws here.
        XuanRanJieQiList(resultList);
        base.FirstLoadData();
    }

    private void ClickTitle(Object _Message)
    {
        // The year prompt is parented to this window with worldPositionStays false, so it takes
        // the window's layout rather than its prefab position.
        GameObject obj0 = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "InputYear"));
        obj0.transform.SetParent(Transform, false);
        //设置皮肤
        obj0.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        InputField input = obj0.transform.Find("Type/input").GetComponent<InputField>();

        obj0.transform.Find("Operation/Cencle").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            UnityEngine.Object.Destroy(obj0);
        });

        obj0.transform.Find("Operation/Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            int year;
            // Accepts only whole numbers from 1 to 9999 inclusive. "2024" sends a request and
            // closes the prompt. "0", "10000" or "abc" show a toast and leave the prompt open for
            // another try.
            if (int.TryParse(input.text, out year) && 1 <= year && year <= 9999)
            {
                // The request is sent before the prompt is destroyed. The table itself changes
                // only when the reply is handled.
                GetErShiSiJieQiList(year);
                UnityEngine.Object.Destroy(obj0);
            }
            else
            {
                CommonUtil.Toast("请输入1-9999年");
            }
        });
    }

    void XuanRanJieQiList(List<ErShiSiJieQiBiaoResult> resultList)
    {
        // Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
        // during this loop and a forward index reaches every old child.
        for (int i = 0; i < rect_JieQiContent.childCount; i++)
        {
            GameObject.Destroy(rect_JieQiContent.GetChild(i).gameObject);
        }
        // The year shown comes from the first entry only. Entries from another year would still be
        // listed under that title.
        text_title.text = string.Format("二十四节气 {0}年", resultList[0].SSN);
        //二十四节气表内容
        Transform gezi = UnityEngine.Object.Instantiate(rect_ErShiSiJieQiGe.transform);
        // Each clone is activated explicitly, so it shows whatever the template's own active state
        // is.
        gezi.gameObject.SetActive(true);
        gezi.SetParent(rect_JieQiContent, false);
        foreach (var item in resultList)
        {
            Transform Item = UnityEngine.Object.Instantiate(rect_JieQiItem.transform);
            Item.gameObject.SetActive(true);
            Item.SetParent(rect_JieQiContent, false);
            Item.Find("nian").GetComponent<Text>().text = item.SSN + "年";
            Item.Find("jieqi").GetComponent<Text>().text = ErShiSiJieQiYanSeArr(item);
            Item.Find("jieqili").GetComponent<Text>().text =
                $"{CommonUtil.BaZiYanSeSheZhiStr(item.BZSJ.NGZ)}年{CommonUtil.BaZiYanSeSheZhiStr(item.BZSJ.YGZ)}月{CommonUtil.BaZiYanSeSheZhiStr(item.BZSJ.RGZ)}日{CommonUtil.BaZiYanSeSheZhiStr(item.BZSJ.SGZ[1].ToString())}时";
            Item.Find("nongli/Text").GetComponent<Text>().text =
                $"{(item.NLSJ.RYZT ? "闰" : string.Empty)}{item.NLSJ.NLY}月{item.NLSJ.NLR}日{item.JQSJ.Hour}时";
            Item.Find("gongli/Text").GetComponent<Text>().text =
                $"{item.JQSJ.Year}年{item.JQSJ.Month:00}月{item.JQSJ.Day:00}日{item.JQSJ.Hour:00}时{item.JQSJ.Minute:00}分{item.JQSJ.Second:00}秒";
            Item.Find("xingqi").GetComponent<Text>().text = XING_QI_SHU_JU[item.XQ];
            // Since C# 5 the foreach variable is fresh on every iteration, so each row's handler
            // keeps its own item and not the last one.
            Item.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                string url = string.Empty;
                // Maps each of the 24 JQMC values to its own page. A name that matches no case
                // leaves url empty, and navigation still happens.
                switch (item.JQMC)
                {
                    case "立春":
                        url = "http://files.example/files/Unity/AppWeb/lichun.html";
                        break;
                    case "雨水":
                        url = "http://files.example/files/Unity/AppWeb/yushui.html";
                        break;
                    case "惊蛰":
                        url = "http://files.example/files/Unity/AppWeb/jingzhe.html";
                        break;
                    case "春分":
                        url = "http://files.example/files/Unity/AppWeb/chunfen.html";
                        break;
                    case "清明":
                        url = "http://files.example/files/Unity/AppWeb/qingming.html";
                        break;
                    case "谷雨":
                        url = "http://files.example/files/Unity/AppWeb/guyu.html";
                        break;
                    case "立夏":
                        url = "http://files.example/files/Unity/AppWeb/lixia.html";
                        break;
                    case "小满":
                        url = "http://files.example/files/Unity/AppWeb/xiaoman.html";
                        break;
                    case "芒种":
                        url = "http://files.example/files/Unity/AppWeb/mangzhong.html";
                        break;
                    case "夏至":
                        url = "http://files.example/files/Unity/AppWeb/xiazhi.html";
                        break;
                    case "小暑":
                        url = "http://files.example/files/Unity/AppWeb/xiaoshu.html";
                        break;
                    case "大暑":
                        url = "http://files.example/files/Unity/AppWeb/dashu.html";
                        break;
                    case "立秋":
                        url = "http://files.example/files/Unity/AppWeb/liqiu.html";
                        break;
                    case "处暑":
                        url = "http://files.example/files/Unity/AppWeb/chushu.html";
                        break;
                    case "白露":
                        url = "http://files.example/files/Unity/AppWeb/bailu.html";
                        break;
                    case "秋分":
                        url = "http://files.example/files/Unity/AppWeb/qiufen.html";
                        break;
                    case "寒露":
                        url = "http://files.example/files/Unity/AppWeb/hanlu.html";
                        break;
                    case "霜降":
                        url = "http://files.example/files/Unity/AppWeb/shuangjiang.html";
                        break;
                    case "立冬":
                        url = "http://files.example/files/Unity/AppWeb/lidong.html";
                        break;
                    case "小雪":
                        url = "http://files.example/files/Unity/AppWeb/xiaoxue.html";
                        break;
                    case "大雪":
                        url = "http://files.example/files/Unity/AppWeb/daxue.html";
                        break;
                    case "冬至":
                        url = "http://files.example/files/Unity/AppWeb/dongzhi.html";
                        break;
                    case "小寒":
                        url = "http://files.example/files/Unity/AppWeb/xiaohan.html";
                        break;
                    case "大寒":
                        url = "http://files.example/files/Unity/AppWeb/dahan.html";
                        break;
                }
                // Logs the tapped name at error level on every tap.
                UnityEngine.Debug.LogError("节气 " + item.JQMC);
                // The title and url are stored on the shared UserData.instance before NextPage
                // runs, so they are already set when "WebviewPage" opens.
                UserData.instance.WebViewTitle = "二十四节气";
                UserData.instance.WebViewUrl = url;
                CommonUtil.NextPage("WebviewPage");
            });
        }
        // Cloned after the loop so this block always ends up last among the content's children.
        Transform jieshao = UnityEngine.Object.Instantiate(rect_JieQiJieShao.transform);
        jieshao.gameObject.SetActive(true);
        jieshao.SetParent(rect_JieQiContent, false);
    }

    /// <summary>
    /// Wraps JQMC in a rich-text color tag picked by name. For example "清明" gives
    /// "&lt;color=#c58b54&gt;清明&lt;/color&gt;" and "立冬" gives
    /// "&lt;color=#40bbc9&gt;立冬&lt;/color&gt;". Any unmatched name returns an empty string, so that
    /// row's jieqi text ends up blank. It is static and public, so it needs no window instance.
    /// </summary>
    public static string ErShiSiJieQiYanSeArr(ErShiSiJieQiBiaoResult item)
    {
        string YanSeJieQi = string.Empty;
        switch (item.JQMC)
        {
            case "立春":
                YanSeJieQi = string.Format("<color=#2cbf0e>{0}</color>", item.JQMC);
                break;
            case "雨水":
                YanSeJieQi = string.Format("<color=#2cbf0e>{0}</color>", item.JQMC);
                break;
            //绿色
            case "惊蛰":
                YanSeJieQi = string.Format("<color=#2cbf0e>{0}</color>", item.JQMC);
                break;
            case "春分":
                YanSeJieQi = string.Format("<color=#2cbf0e>{0}</color>", item.JQMC);
                break;
            //棕色
            case "清明":
                YanSeJieQi = string.Format("<color=#c58b54>{0}</color>", item.JQMC);
                break;
            case "谷雨":
                YanSeJieQi = string.Format("<color=#c58b54>{0}</color>", item.JQMC);
                break;
            //红色
            case "立夏":
                YanSeJieQi = string.Format("<color=#ef0808>{0}</color>", item.JQMC);
                break;
            case "小满":
                YanSeJieQi = string.Format("<color=#ef0808>{0}</color>", item.JQMC);
                break;
            case "芒种":
                YanSeJieQi = string.Format("<color=#ef0808>{0}</color>", item.JQMC);
                break;
            case "夏至":
                YanSeJieQi = string.Format("<color=#ef0808>{0}</color>", item.JQMC);
                break;
            //棕色
            case "小暑":
                YanSeJieQi = string.Format("<color=#c58b54>{0}</color>", item.JQMC);
                break;
            case "大暑":
                YanSeJieQi = string.Format("<color=#c58b54>{0}</color>", item.JQMC);
                break;
            //黄色
            case "立秋":
                YanSeJieQi = string.Format("<color=#f5c234>{0}</color>", item.JQMC);
                break;
            case "处暑":
                YanSeJieQi = string.Format("<color=#f5c234>{0}</color>", item.JQMC);
                break;
            case "白露":
                YanSeJieQi = string.Format("<color=#f5c234>{0}</color>", item.JQMC);
                break;
            case "秋分":
                YanSeJieQi = string.Format("<color=#f5c234>{0}</color>", item.JQMC);
                break;
            //棕色
            case "寒露":
                YanSeJieQi = string.Format("<color=#c58b54>{0}</color>", item.JQMC);
                break;
            case "霜降":
                YanSeJieQi = string.Format("<color=#c58b54>{0}</color>", item.JQMC);
                break;
            //灰绿色
            case "立冬":
                YanSeJieQi = string.Format("<color=#40bbc9>{0}</color>", item.JQMC);
                break;
            case "小雪":
                YanSeJieQi = string.Format("<color=#40bbc9>{0}</color>", item.JQMC);
                break;
            case "大雪":
                YanSeJieQi = string.Format("<color=#40bbc9>{0}</color>", item.JQMC);
                break;
            case "冬至":
                YanSeJieQi = string.Format("<color=#40bbc9>{0}</color>", item.JQMC);
                break;
            //棕色
            case "小寒":
                YanSeJieQi = string.Format("<color=#c58b54>{0}</color>", item.JQMC);
                break;
            case "大寒":
                YanSeJieQi = string.Format("<color=#c58b54>{0}</color>", item.JQMC);
                break;

        }
        return YanSeJieQi;
    }

    void GetErShiSiJieQiList(int Year)
    {
        // Posts form-encoded Uid and Year. Nothing is returned here, and the reply is not read in
        // this method.
        HttpHelper.instance.RequestPost("jc/GetErShiSiJieQi", string.Format("Uid={0}&Year={1}", UserData.instance.UserId, Year));
    }

    public void HandleErShiSiJieQiList(ApiResult data)
    {
        GameObject obj0;
        switch (data.ReturnCode)
        {
            // Code 0 re-renders with the returned list. That clears the current rows, so the same
            // non-empty precondition as the first load applies.
            case 0:
                XuanRanJieQiList(JsonMapper.ToObject<List<ErShiSiJieQiBiaoResult>>(data.ReturnData));
                break;
            case 1:
                // Code 1 opens a dialog showing ReturnMessage. YuanBao starts a purchase and
                // closes the dialog. HuiYuan navigates but leaves the dialog in place. Tapping the
                // dialog root closes it.
                obj0 = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
                obj0.transform.SetParent(Transform, false);
                obj0.transform.Find("BG/Content").GetComponent<Text>().text = data.ReturnMessage;
                obj0.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    BuyErShiSiJieQiBiao();
                    UnityEngine.Object.Destroy(obj0);
                });
                obj0.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    CommonUtil.NextPage("HuiYuanOrder");
                });

                obj0.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    UnityEngine.Object.Destroy(obj0);
                });
                break;
            default:
                // Any other code only shows ReturnMessage and leaves the table unchanged.
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    void BuyErShiSiJieQiBiao()
    {
        int sbType;
        // sbType is 1 on Android and 2 on every other platform, editor included. zfType is always
        // sent as 0.
        if (Application.platform == RuntimePlatform.Android)
        {
            sbType = 1;
        }
        else
        {
            sbType = 2;
        }
        HttpHelper.instance.RequestPost("jc/UserBuyErShiSiJieQiBiao", string.Format("uid={0}&zfType={1}&sbType={2}", UserData.instance.UserId, 0, sbType));
    }

    public void HandleBuyErShiSiJieQiBiao(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                CommonUtil.Toast(data.ReturnMessage);
                // ReturnData must be a plain integer string. int.Parse throws on anything else,
                // after the toast has already been shown.
                UserData.instance.Yuanbao = int.Parse(data.ReturnData);
                break;
            default:
                // Failure shows only the message and leaves Yuanbao unchanged.
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// Destroy, Close and Update only forward to AWindow and mark where this window's own teardown
    /// or per-frame logic would go.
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
