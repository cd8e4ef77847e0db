/*
 * Shows a birth chart for the birth data held in UserData.instance.BaZiPaiPanData. Init binds the
 * buttons and posts the chart request; HandleBaZiPaiPan parses a successful reply and
 * XuanRanBaZiPaiPan fills the info block, the Nian/Yue/Ri/Shi columns, the major-period row and
 * the yearly row. The four time buttons shift the stored birth time by a day or by two hours and
 * post the chart request again, turning a lunar date into a solar one first. Clicking a
 * major-period cell highlights it, scrolls the page and requests that period's yearly list, which
 * HandleLiuNianShuJu then draws. Two year fields remember the range on screen, and three flags
 * track which collapsible sections are open.
 */
using BDFramework.UI;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;
using System;
using DG.Tweening;


[UI(36, "Windows/XianTianMingPan")]
public class Window_XianTianMingPan : AWindow
{
    [TransformPath("StatusBar")] public RawImage StatusBar;
    [TransformPath("TitleBar")] public RawImage TitleBar;
    [TransformPath("TitleBar/back")] public UIMessageButton btn_back;

    /// <summary>
    /// Layout root of the scroll view. ClickZheDie rebuilds it after a section's Bottom is shown or
    /// hidden, so the sections below move at once.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content")]
    public VerticalLayoutGroup Content;

    [TransformPath("ScrollView/Viewport/Content/PersonInfo")]
    public RawImage JiChuShuJuBanKuai;

    /// <summary>
    /// Collapsible section: its Top part is always filled, and ClickZheDie toggles only its Bottom
    /// child.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/PaiBaZi")]
    public RawImage PiBaZiBanKuai;

    /// <summary>
    /// Holds the four buttons RiJia, RiJian, ShiJia and ShiJian, which Init looks up by these exact
    /// child names.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/ChangeTime")]
    public RectTransform ShiJianAnNiuBanKuai;

    /// <summary>
    /// Holds the Top/Info and Bottom/Info rows of major periods and the Top/item and Bottom/item
    /// templates that are cloned once per period.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/PaiDaYun")]
    public RawImage PaiDaYunBanKuai;

    /// <summary>
    /// Its Top/Viewport/Content and Bottom/Viewport/Content rows are rebuilt twice: from LNDY when
    /// the chart renders, and again from each successful yearly reply.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/PaiLiuNian")]
    public RawImage PaiLiuNianBanKuai;
    /// <summary>
    /// Init overwrites this each time, so it always points at the most recently initialised window.
    /// </summary>
    public static Window_XianTianMingPan _thisPage;
    /// <summary>
    /// Start and end year of the yearly-cycle set now on screen. They are written after a
    /// successful reply in HandleLiuNianShuJu and reset to 0 whenever the chart is rendered. Both
    /// start at 0, so the first period click always
    /// sends a request.
    /// </summary>
    int DANG_QIAN_KAI_SHI_NIAN;
    int DANG_QIAN_JIE_SHU_NIAN;

    /// <summary>
    /// Each flag records whether ClickZheDie last opened that section. All three start false, so
    /// the first click on a title shows its Bottom.
    /// </summary>
    bool PaiBaZiFlag;
    bool PaiDaYunFlag;
    bool PaiLiuNianFlag;

    public Window_XianTianMingPan(string path) : base(path)
    {

    }

    public override void Init()
    {
        // Set before base.Init and before the request at the end of Init, so the static field
        // already points at this window while they run.
        _thisPage = this;
        base.Init();
        #region 绑定
        {
            // The saved hex skin colour tints both bars. The default hex is used when no
            // "SkinColor" key has been stored.
            StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            btn_back.AddClickEvent(() =>
            {
                CommonUtil.BackPage();
            });

            // Each time button changes the stored birth time and then posts the chart request
            // again through BaZiCeSuanShuJu.
            ShiJianAnNiuBanKuai.Find("RiJia").GetComponent<UIMessageButton>().AddClickEvent(RiJiaButtonClike, "btn_BaZiRiJia");
            ShiJianAnNiuBanKuai.Find("RiJian").GetComponent<UIMessageButton>().AddClickEvent(RiJianButtonClike, "btn_BaZiRiJian");
            ShiJianAnNiuBanKuai.Find("ShiJia").GetComponent<UIMessageButton>().AddClickEvent(ShiJiaButtonClike, "btn_BaZiShiJia");
            ShiJianAnNiuBanKuai.Find("ShiJian").GetComponent<UIMessageButton>().AddClickEvent(ShiJianButtonClike, "btn_BaZiShiJian");
            // Each title passes its section name as the click message. The string must match a
            // case label in ClickZheDie exactly, or the click toggles nothing.
            PiBaZiBanKuai.transform.Find("Title").GetComponent<UIMessageButton>().AddClickEvent(ClickZheDie, "PiBaZiBanKuai");
            PaiDaYunBanKuai.transform.Find("Title").GetComponent<UIMessageButton>().AddClickEvent(ClickZheDie, "PaiDaYunBanKuai");
            PaiLiuNianBanKuai.transform.Find("Title").GetComponent<UIMessageButton>().AddClickEvent(ClickZheDie, "PaiLiuNianBanKuai");
        }


        // Only posts the request. Nothing is drawn until HandleBaZiPaiPan receives a reply with
        // ReturnCode 0.
        BaZiCeSuanShuJu(null);


        #endregion
    }
    /// <summary>
    /// Toggles one collapsible section chosen by the message string. The flag, the Bottom child's
    /// visibility and the arrow sprite are kept in step. A string that matches no case changes
    /// nothing, but the layout is still rebuilt.
    /// </summary>
    void ClickZheDie(object _Message)
    {
        switch (_Message.ToString())
        {
            case "PiBaZiBanKuai":
                // Trace: with PaiBaZiFlag false, a click sets it true, activates Bottom and loads
                // "zhedie_up". The next click sets it false, hides Bottom and loads "zhedie_down".
                if (PaiBaZiFlag)
                {
                    PaiBaZiFlag = false;
                    PiBaZiBanKuai.transform.Find("Bottom").gameObject.SetActive(false);
                    PiBaZiBanKuai.transform.Find("Title/ZheDie").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "zhedie_down");
                }
                else
                {
                    PaiBaZiFlag = true;
                    PiBaZiBanKuai.transform.Find("Bottom").gameObject.SetActive(true);
                    PiBaZiBanKuai.transform.Find("Title/ZheDie").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "zhedie_up");
                }
                break;
            case "PaiDaYunBanKuai":
                if (PaiDaYunFlag)
                {
                    PaiDaYunFlag = false;
                    PaiDaYunBanKuai.transform.Find("Bottom").gameObject.SetActive(false);
                    PaiDaYunBanKuai.transform.Find("Title/ZheDie").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "zhedie_down");
                }
                else
                {
                    PaiDaYunFlag = true;
                    PaiDaYunBanKuai.transform.Find("Bottom").gameObject.SetActive(true);
                    PaiDaYunBanKuai.transform.Find("Title/ZheDie").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "zhedie_up");
                }
                break;
            case "PaiLiuNianBanKuai":
                if (PaiLiuNianFlag)
                {
                    PaiLiuNianFlag = false;
                    PaiLiuNianBanKuai.transform.Find("Bottom").gameObject.SetActive(false);
                    PaiLiuNianBanKuai.transform.Find("Title/ZheDie").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "zhedie_down");
                }
                else
                {
                    PaiLiuNianFlag = true;
                    PaiLiuNianBanKuai.transform.Find("Bottom").gameObject.SetActive(true);
                    PaiLiuNianBanKuai.transform.Find("Title/ZheDie").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "zhedie_up");
                }
                break;
        }
        // Forced immediately, because the height of a shown or hidden Bottom would otherwise only
        // reach the vertical layout on a later layout pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(Content.GetComponent<RectTransform>());
    }
    #region 先天排盘方法

    /// <summary>
    /// Writes every field of a parsed chart into the UI. It clears and rebuilds the major-period
    /// and yearly rows, and it wires the click handlers that send yearly requests through
    /// HuoQuLiuNianShuJu.
    /// </summary>
    void XuanRanBaZiPaiPan(BaZiPaiPanData bzPaiPan)
    {
        JiChuShuJuBanKuai.transform.Find("name/Text").GetComponent<Text>().text = bzPaiPan.XM;
        JiChuShuJuBanKuai.transform.Find("gender/Text").GetComponent<Text>().text = bzPaiPan.XB;
        JiChuShuJuBanKuai.transform.Find("xingzuo/Text").GetComponent<Text>().text = bzPaiPan.XZ;
        JiChuShuJuBanKuai.transform.Find("shengxiao/Text").GetComponent<Text>().text = bzPaiPan.SX;
        // The year is printed as is and the other parts are padded to two digits. For 2000-3-5
        // 8:07:06 this gives 2000年03月05日 08时07分06秒, with each number in a red color tag.
        JiChuShuJuBanKuai.transform.Find("gongli/Text").GetComponent<Text>().text = string.Format("<color=red>{0}</color>年<color=red>{1:00}</color>月<color=red>{2:00}</color>日 <color=red>{3:00}</color>时<color=red>{4:00}</color>分<color=red>{5:00}</color>秒", bzPaiPan.GLSJ.Year, bzPaiPan.GLSJ.Month, bzPaiPan.GLSJ.Day, bzPaiPan.GLSJ.Hour, bzPaiPan.GLSJ.Minute, bzPaiPan.GLSJ.Second);
        JiChuShuJuBanKuai.transform.Find("taiyangshi/Text").GetComponent<Text>().text = string.Format("<color=red>{0}</color>年<color=red>{1:00}</color>月<color=red>{2:00}</color>日 <color=red>{3:00}</color>时<color=red>{4:00}</color>分<color=red>{5:00}</color>秒", bzPaiPan.ZTYS.Year, bzPaiPan.ZTYS.Month, bzPaiPan.ZTYS.Day, bzPaiPan.ZTYS.Hour, bzPaiPan.ZTYS.Minute, bzPaiPan.ZTYS.Second);
        // "闰" is put before the month only when RYZT is true. The hour part is the second element
        // of MLBZ.SGZ.
        JiChuShuJuBanKuai.transform.Find("nongli/Text").GetComponent<Text>().text = string.Format("<color=red>{0}</color>年<color=red>{1}{2}</color>月<color=red>{3}</color>日<color=red>{4}</color>时", bzPaiPan.NLSJ.NLN, bzPaiPan.NLSJ.RYZT ? "闰" : string.Empty, bzPaiPan.NLSJ.NLY, bzPaiPan.NLSJ.NLR, bzPaiPan.MLBZ.SGZ[1]);
        JiChuShuJuBanKuai.transform.Find("jieqi1").GetComponent<Text>().text = string.Format("公历{0}：", bzPaiPan.SSJQ.JQMC);
        JiChuShuJuBanKuai.transform.Find("jieqi1/Text").GetComponent<Text>().text = bzPaiPan.SSJQ.JJSJ.DTSTR_CN;
        JiChuShuJuBanKuai.transform.Find("jieqi2").GetComponent<Text>().text = string.Format("公历{0}：", bzPaiPan.XGJQ.JQMC);
        JiChuShuJuBanKuai.transform.Find("jieqi2/Text").GetComponent<Text>().text = bzPaiPan.XGJQ.JJSJ.DTSTR_CN;
        // A DYSN of 1 shows "顺排"; any other value shows "逆排".
        JiChuShuJuBanKuai.transform.Find("nipai").GetComponent<Text>().text = string.Format("大运{0}：", bzPaiPan.SNDY.DYSN == 1 ? "顺排" : "逆排");
        // The QYSC parts are printed without padding. For example, 3, 4, 5 and 6 give 3天4小时5分钟6秒.
        JiChuShuJuBanKuai.transform.Find("nipai/Text").GetComponent<Text>().text = string.Format("{0}天{1}小时{2}分钟{3}秒", bzPaiPan.SNDY.QYSC.Day, bzPaiPan.SNDY.QYSC.Hour, bzPaiPan.SNDY.QYSC.Minute, bzPaiPan.SNDY.QYSC.Second);
        JiChuShuJuBanKuai.transform.Find("qiyun/Text").GetComponent<Text>().text = bzPaiPan.SNDY.QYSJ;
        JiChuShuJuBanKuai.transform.Find("jiaoyun/Text").GetComponent<Text>().text = bzPaiPan.SNDY.JYSJ.DTSTR_CN;

        PiBaZiBanKuai.transform.Find("Top/ShiShen/Nian").GetComponent<Text>().text = bzPaiPan.SSSJ.N;
        PiBaZiBanKuai.transform.Find("Top/ShiShen/Yue").GetComponent<Text>().text = bzPaiPan.SSSJ.Y;
        PiBaZiBanKuai.transform.Find("Top/ShiShen/Ri").GetComponent<Text>().text = bzPaiPan.SSSJ.R;
        PiBaZiBanKuai.transform.Find("Top/ShiShen/Shi").GetComponent<Text>().text = bzPaiPan.SSSJ.S;
        // The label comes from the stored request data's XB, not from the reply. Only 1 gives
        // "乾造"; every other value gives "坤造".
        if (UserData.instance.BaZiPaiPanData.XB == 1)
        {
            PiBaZiBanKuai.transform.Find("Top/QianKun").GetComponent<Text>().text = "乾造";
        }
        else
        {
            PiBaZiBanKuai.transform.Find("Top/QianKun").GetComponent<Text>().text = "坤造";
        }

        // The Str helper takes each column's MLBZ value. The CangGan row below uses the Arr helper
        // on CGSJ's per-column values.
        PiBaZiBanKuai.transform.Find("Top/QianKun/Nian").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(bzPaiPan.MLBZ.NGZ);
        PiBaZiBanKuai.transform.Find("Top/QianKun/Yue").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(bzPaiPan.MLBZ.YGZ);
        PiBaZiBanKuai.transform.Find("Top/QianKun/Ri").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(bzPaiPan.MLBZ.RGZ);
        PiBaZiBanKuai.transform.Find("Top/QianKun/Shi").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(bzPaiPan.MLBZ.SGZ);

        PiBaZiBanKuai.transform.Find("Top/CangGan/Nian").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiArr(bzPaiPan.CGSJ.N);
        PiBaZiBanKuai.transform.Find("Top/CangGan/Yue").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiArr(bzPaiPan.CGSJ.Y);
        PiBaZiBanKuai.transform.Find("Top/CangGan/Ri").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiArr(bzPaiPan.CGSJ.R);
        PiBaZiBanKuai.transform.Find("Top/CangGan/Shi").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiArr(bzPaiPan.CGSJ.S);

        // All children are hidden first, and then only those named "1".."N" are shown for the N
        // entries. With 2 entries, "1" and "2" show and the rest stay hidden. Children with these
        // names must exist for every entry.
        Transform TextNian = PiBaZiBanKuai.transform.Find("Bottom/ZhiShen/Nian");
        for (int i = 0; i < TextNian.childCount; i++)
        {
            TextNian.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < bzPaiPan.ZSSJ.N.Length; i++)
        {
            TextNian.Find((i + 1).ToString()).gameObject.SetActive(true);
            TextNian.Find((i + 1).ToString()).GetComponent<Text>().text = bzPaiPan.ZSSJ.N[i];
        }

        Transform TextYue = PiBaZiBanKuai.transform.Find("Bottom/ZhiShen/Yue");
        for (int i = 0; i < TextYue.childCount; i++)
        {
            TextYue.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < bzPaiPan.ZSSJ.Y.Length; i++)
        {
            TextYue.Find((i + 1).ToString()).gameObject.SetActive(true);
            TextYue.Find((i + 1).ToString()).GetComponent<Text>().text = bzPaiPan.ZSSJ.Y[i];
        }

        Transform TextRi = PiBaZiBanKuai.transform.Find("Bottom/ZhiShen/Ri");
        for (int i = 0; i < TextRi.childCount; i++)
        {
            TextRi.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < bzPaiPan.ZSSJ.R.Length; i++)
        {
            TextRi.Find((i + 1).ToString()).gameObject.SetActive(true);
            TextRi.Find((i + 1).ToString()).GetComponent<Text>().text = bzPaiPan.ZSSJ.R[i];
        }

        Transform TextShi = PiBaZiBanKuai.transform.Find("Bottom/ZhiShen/Shi");
        for (int i = 0; i < TextShi.childCount; i++)
        {
            TextShi.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < bzPaiPan.ZSSJ.S.Length; i++)
        {
            TextShi.Find((i + 1).ToString()).gameObject.SetActive(true);
            TextShi.Find((i + 1).ToString()).GetComponent<Text>().text = bzPaiPan.ZSSJ.S[i];

        }

        PiBaZiBanKuai.transform.Find("Bottom/ShiShen/Nian").GetComponent<Text>().text = bzPaiPan.NYSJ.N;
        PiBaZiBanKuai.transform.Find("Bottom/ShiShen/Yue").GetComponent<Text>().text = bzPaiPan.NYSJ.Y;
        PiBaZiBanKuai.transform.Find("Bottom/ShiShen/Ri").GetComponent<Text>().text = bzPaiPan.NYSJ.R;
        PiBaZiBanKuai.transform.Find("Bottom/ShiShen/Shi").GetComponent<Text>().text = bzPaiPan.NYSJ.S;

        PiBaZiBanKuai.transform.Find("Bottom/DiShi/Nian").GetComponent<Text>().text = bzPaiPan.DSSJ.N;
        PiBaZiBanKuai.transform.Find("Bottom/DiShi/Yue").GetComponent<Text>().text = bzPaiPan.DSSJ.Y;
        PiBaZiBanKuai.transform.Find("Bottom/DiShi/Ri").GetComponent<Text>().text = bzPaiPan.DSSJ.R;
        PiBaZiBanKuai.transform.Find("Bottom/DiShi/Shi").GetComponent<Text>().text = bzPaiPan.DSSJ.S;

        PiBaZiBanKuai.transform.Find("Bottom/KongWang/Nian").GetComponent<Text>().text = bzPaiPan.KWSJ.N;
        PiBaZiBanKuai.transform.Find("Bottom/KongWang/Yue").GetComponent<Text>().text = bzPaiPan.KWSJ.Y;
        PiBaZiBanKuai.transform.Find("Bottom/KongWang/Ri").GetComponent<Text>().text = bzPaiPan.KWSJ.R;
        PiBaZiBanKuai.transform.Find("Bottom/KongWang/Shi").GetComponent<Text>().text = bzPaiPan.KWSJ.S;

        // Formats as value[value]. For example, TYGZ "A" and TYNY "B" give "A[B]".
        PiBaZiBanKuai.transform.Find("Bottom/TaiYuan/Text").GetComponent<Text>().text = string.Format("{0}[{1}]", bzPaiPan.TYSJ.TYGZ, bzPaiPan.TYSJ.TYNY);
        PiBaZiBanKuai.transform.Find("Bottom/MingGong/Text").GetComponent<Text>().text = string.Format("{0}[{1}]", bzPaiPan.MGSJ.MGGZ, bzPaiPan.MGSJ.MGNY);



        // Object.Destroy runs at the end of the frame, so childCount and GetChild(i) do not shift
        // while this loop runs. The new clones are added after the old cells and become indices
        // 0..N-1 once those are gone.
        for (int i = 0; i < PaiDaYunBanKuai.transform.Find("Top/Info").childCount; i++)
        {
            UnityEngine.Object.Destroy(PaiDaYunBanKuai.transform.Find("Top/Info").GetChild(i).gameObject);
        }
        for (int i = 0; i < PaiDaYunBanKuai.transform.Find("Bottom/Info").childCount; i++)
        {
            UnityEngine.Object.Destroy(PaiDaYunBanKuai.transform.Find("Bottom/Info").GetChild(i).gameObject);
        }
        // Each period adds one Top cell and one Bottom cell at the same sibling index i. The click
        // handlers rely on this pairing to highlight both rows together.
        for (int i = 0; i < bzPaiPan.SNDY.SNDY.Count; i++)
        {
            var item = bzPaiPan.SNDY.SNDY[i];
            // Instantiate leaves the template in place. SetActive(true) makes the clone visible
            // whatever state the template is in.
            var TopItemTram = UnityEngine.Object.Instantiate(PaiDaYunBanKuai.transform.Find("Top/item"));
            TopItemTram.gameObject.SetActive(true);
            // worldPositionStays is false, so the clone keeps its local layout values under the
            // row instead of its world position.
            TopItemTram.SetParent(PaiDaYunBanKuai.transform.Find("Top/Info").transform, false);
            TopItemTram.Find("nian1").GetComponent<Text>().text = item.KSQY.Year.ToString();
            // Month and day are each padded to two digits. Month 3 and day 5 show as "0305".
            TopItemTram.Find("yueri1").GetComponent<Text>().text = string.Format("{0:00}{1:00}", item.KSQY.Month, item.KSQY.Day);
            TopItemTram.Find("ganzhi").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(item.SNGZ);
            TopItemTram.Find("nian2").GetComponent<Text>().text = item.JSQY.Year.ToString();
            TopItemTram.Find("yueri2").GetComponent<Text>().text = string.Format("{0:00}{1:00}", item.JSQY.Month, item.JSQY.Day);

            var BottomItemTram = UnityEngine.Object.Instantiate(PaiDaYunBanKuai.transform.Find("Bottom/item"));
            BottomItemTram.gameObject.SetActive(true);
            BottomItemTram.SetParent(PaiDaYunBanKuai.transform.Find("Bottom/Info").transform, false);
            BottomItemTram.Find("zhishen").GetComponent<Text>().text = item.SNSS;
            BottomItemTram.Find("dishi").GetComponent<Text>().text = item.SNDS;

            // Highlighted when start year <= current year < end year. With KSQY 2018 and JSQY 2028
            // in 2024, the cell is tinted; in 2028 it is not.
            if (item.KSQY.Year <= DateTime.Now.Year)
            {
                if (item.JSQY.Year > DateTime.Now.Year)
                {
                    TopItemTram.GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                    BottomItemTram.GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                }
            }

            // Looked up once for each period and shared by both click handlers of that period.
            var ScrollbarTram = Transform.Find("ScrollView/Viewport/Scrollbar").GetComponent<Scrollbar>();
            // The loop index i is passed as the click message and cast back to an int. Every child
            // at that position in both rows is tinted, and all others are reset to white.
            TopItemTram.GetComponent<UIMessageButton>().AddClickEvent((result) =>
            {
                var index = (int)result;
                for (int j = 0; j < PaiDaYunBanKuai.transform.Find("Top/Info").childCount; j++)
                {
                    if (j == index)
                    {
                        PaiDaYunBanKuai.transform.Find("Top/Info").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                        PaiDaYunBanKuai.transform.Find("Bottom/Info").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                    }
                    else
                    {
                        PaiDaYunBanKuai.transform.Find("Top/Info").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                        PaiDaYunBanKuai.transform.Find("Bottom/Info").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                    }
                }

                // The getter sets the scrollbar to 1 and returns it, so every tween starts from 1.
                // It then animates to 0 over 0.5 seconds with an InElastic ease.
                DOTween.To(() =>
                {
                    return ScrollbarTram.value = 1;
                }, _var =>
                {
                    ScrollbarTram.value = _var;
                }, 0f, 0.5f).SetEase(Ease.InElastic);

                // Sends the period's start date, its end year, the first element of the day
                // column's MLBZ value and the solar birth year. The captured item belongs to this
                // loop pass, so each cell asks for its own period.
                HuoQuLiuNianShuJu(item.KSQY.Year, item.KSQY.Month, item.KSQY.Day, item.KSQY.Hour, item.KSQY.Minute, item.KSQY.Second, item.JSQY.Year, bzPaiPan.MLBZ.RGZ[0].ToString(), bzPaiPan.GLSJ.Year);
            }, i);
            // Same as the Top handler, except that the loop bound is taken from the Bottom row's
            // child count.
            BottomItemTram.GetComponent<UIMessageButton>().AddClickEvent((result) =>
            {
                var index = (int)result;

                for (int j = 0; j < PaiDaYunBanKuai.transform.Find("Bottom/Info").childCount; j++)
                {
                    if (j == index)
                    {
                        PaiDaYunBanKuai.transform.Find("Top/Info").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                        PaiDaYunBanKuai.transform.Find("Bottom/Info").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                    }
                    else
                    {
                        PaiDaYunBanKuai.transform.Find("Top/Info").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                        PaiDaYunBanKuai.transform.Find("Bottom/Info").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                    }
                }

                DOTween.To(() =>
                {
                    return ScrollbarTram.value = 1;
                }, _var =>
                {
                    ScrollbarTram.value = _var;
                }, 0f, 0.5f).SetEase(Ease.InElastic);

                HuoQuLiuNianShuJu(item.KSQY.Year, item.KSQY.Month, item.KSQY.Day, item.KSQY.Hour, item.KSQY.Minute, item.KSQY.Second, item.JSQY.Year, bzPaiPan.MLBZ.RGZ[0].ToString(), bzPaiPan.GLSJ.Year);
            }, i);
        }

        DANG_QIAN_KAI_SHI_NIAN = 0;
        DANG_QIAN_JIE_SHU_NIAN = 0;
        // Old yearly cells are cleared the same deferred way before the chart's own LNDY list is
        // drawn.
        for (int i = 0; i < PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").childCount; i++)
        {
            UnityEngine.Object.Destroy(PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(i).gameObject);
        }
        for (int i = 0; i < PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").childCount; i++)
        {
            UnityEngine.Object.Destroy(PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(i).gameObject);
        }
        // Uses the yearly list that comes with the chart reply. Later period clicks replace it
        // through HandleLiuNianShuJu.
        for (int i = 0; i < bzPaiPan.LNDY.Count; i++)
        {
            var item = bzPaiPan.LNDY[i];
            var TopItemTram = UnityEngine.Object.Instantiate(PaiLiuNianBanKuai.transform.Find("Top/Viewport/item"));
            TopItemTram.gameObject.SetActive(true);
            TopItemTram.SetParent(PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").transform, false);
            TopItemTram.Find("nian").GetComponent<Text>().text = item.LNSJ.Year.ToString();
            TopItemTram.Find("ganzhi").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(item.LNGZ);
            // The age field is sized by digit count. Age 25 ("25") gets width 40, and age 100
            // ("100") gets width 50.
            if (item.LNNL.ToString().Length < 3)
            {
                TopItemTram.Find("nianling").GetComponent<RectTransform>().sizeDelta = new Vector2(40, 70);
            }
            else
            {
                TopItemTram.Find("nianling").GetComponent<RectTransform>().sizeDelta = new Vector2(50, 70);
            }
            TopItemTram.Find("nianling").GetComponent<Text>().text = item.LNNL.ToString() + "岁";


            var BottomItemTram = UnityEngine.Object.Instantiate(PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/item"));
            BottomItemTram.gameObject.SetActive(true);
            BottomItemTram.SetParent(PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").transform, false);
            BottomItemTram.Find("zhishen").GetComponent<Text>().text = item.LNSS;
            BottomItemTram.Find("dishi").GetComponent<Text>().text = item.LNDS;

            // Only the cell whose LNSJ year equals the current year is tinted on first draw.
            if (item.LNSJ.Year == DateTime.Now.Year)
            {
                TopItemTram.GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                BottomItemTram.GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
            }

            // Yearly cells only move the highlight. Unlike major-period cells, they send no
            // request.
            TopItemTram.GetComponent<UIMessageButton>().AddClickEvent((result) =>
            {
                var index = (int)result;
                for (int j = 0; j < PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").childCount; j++)
                {
                    if (j == index)
                    {
                        PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                        PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                    }
                    else
                    {
                        PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                        PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                    }
                }
            }, i);
            BottomItemTram.GetComponent<UIMessageButton>().AddClickEvent((result) =>
            {
                var index = (int)result;

                for (int j = 0; j < PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").childCount; j++)
                {
                    if (j == index)
                    {
                        PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                        PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                    }
                    else
                    {
                        PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                        PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                    }
                }
            }, i);
        }



    }

    /// <summary>
    /// A lunar birth time (SRLX 2) is turned into its solar date before it is shifted, and the
    /// shifted time is sent as solar (SRLX 1, no leap month).
    /// </summary>
    void NongLiZhuanGongLi()
    {
        var pp = UserData.instance.BaZiPaiPanData;
        if (pp.SRLX != 2)
        {
            return;
        }
        // Only Year, Month and Day are replaced with the solar date. Hour, Minute and Second stay
        // as they were.
        DateTime gl = GongNongLiZhuanHuan.LunarToSolar(pp.CSRQ.Year, pp.CSRQ.Month, pp.CSRQ.Day, pp.IsRun);
        pp.CSRQ.Year = gl.Year;
        pp.CSRQ.Month = gl.Month;
        pp.CSRQ.Day = gl.Day;
        pp.SRLX = 1;
        pp.IsRun = false;
    }
    /// <summary>
    /// Moves the stored birth time forward one day and posts the chart again. The lunar-to-solar
    /// step runs first, so the date arithmetic below always works on a solar date.
    /// </summary>
    void RiJiaButtonClike(object _Message)
    {
        NongLiZhuanGongLi();
        // Builds a "Y-M-D H:m:s" text from the stored parts and parses it, so DateTime handles any
        // carry across month and year ends.
        DateTime dt = Convert.ToDateTime($"{UserData.instance.BaZiPaiPanData.CSRQ.Year}-{UserData.instance.BaZiPaiPanData.CSRQ.Month}-{UserData.instance.BaZiPaiPanData.CSRQ.Day} {UserData.instance.BaZiPaiPanData.CSRQ.Hour}:{UserData.instance.BaZiPaiPanData.CSRQ.Minute}:{UserData.instance.BaZiPaiPanData.CSRQ.Second}");
        // Example: 2000-2-28 23:00:00 becomes 2000-2-29 23:00:00, and 2001-12-31 becomes 2002-1-1.
        dt = dt.AddDays(1);
        // Replaces the whole CSRQ entity with the shifted parts, so no field keeps its old value.
        UserData.instance.BaZiPaiPanData.CSRQ = new DateTimeEntity()
        {
            Year = dt.Year,
            Month = dt.Month,
            Day = dt.Day,
            Hour = dt.Hour,
            Minute = dt.Minute,
            Second = dt.Second,
        };
        // Cleared before the request, so the next chart is sent with isxbz=False.
        UserData.instance.BaZiPaiPanData.IsXBZ = false;
        BaZiCeSuanShuJu(null);
    }
    /// <summary>
    /// Mirror of RiJiaButtonClike that moves the time back one day. For example, 2000-3-1 becomes
    /// 2000-2-29.
    /// </summary>
    void RiJianButtonClike(object _Message)
    {
        NongLiZhuanGongLi();
        DateTime dt = Convert.ToDateTime($"{UserData.instance.BaZiPaiPanData.CSRQ.Year}-{UserData.instance.BaZiPaiPanData.CSRQ.Month}-{UserData.instance.BaZiPaiPanData.CSRQ.Day} {UserData.instance.BaZiPaiPanData.CSRQ.Hour}:{UserData.instance.BaZiPaiPanData.CSRQ.Minute}:{UserData.instance.BaZiPaiPanData.CSRQ.Second}");
        dt = dt.AddDays(-1);
        UserData.instance.BaZiPaiPanData.CSRQ = new DateTimeEntity()
        {
            Year = dt.Year,
            Month = dt.Month,
            Day = dt.Day,
            Hour = dt.Hour,
            Minute = dt.Minute,
            Second = dt.Second,
        };
        UserData.instance.BaZiPaiPanData.IsXBZ = false;
        BaZiCeSuanShuJu(null);
    }
    /// <summary>
    /// Moves the stored birth time forward two hours in the same way as the day buttons.
    /// </summary>
    void ShiJiaButtonClike(object _Message)
    {
        NongLiZhuanGongLi();
        DateTime dt = Convert.ToDateTime($"{UserData.instance.BaZiPaiPanData.CSRQ.Year}-{UserData.instance.BaZiPaiPanData.CSRQ.Month}-{UserData.instance.BaZiPaiPanData.CSRQ.Day} {UserData.instance.BaZiPaiPanData.CSRQ.Hour}:{UserData.instance.BaZiPaiPanData.CSRQ.Minute}:{UserData.instance.BaZiPaiPanData.CSRQ.Second}");
        // Example: 2000-12-31 23:30:00 plus two hours gives 2001-1-1 01:30:00, so the date parts
        // change too.
        dt = dt.AddHours(2);
        UserData.instance.BaZiPaiPanData.CSRQ = new DateTimeEntity()
        {
            Year = dt.Year,
            Month = dt.Month,
            Day = dt.Day,
            Hour = dt.Hour,
            Minute = dt.Minute,
            Second = dt.Second,
        };
        UserData.instance.BaZiPaiPanData.IsXBZ = false;
        BaZiCeSuanShuJu(null);
    }
    /// <summary>
    /// Moves the time back two hours. For example, 2000-1-1 01:00 becomes 1999-12-31 23:00.
    /// </summary>
    void ShiJianButtonClike(object _Message)
    {
        NongLiZhuanGongLi();
        DateTime dt = Convert.ToDateTime($"{UserData.instance.BaZiPaiPanData.CSRQ.Year}-{UserData.instance.BaZiPaiPanData.CSRQ.Month}-{UserData.instance.BaZiPaiPanData.CSRQ.Day} {UserData.instance.BaZiPaiPanData.CSRQ.Hour}:{UserData.instance.BaZiPaiPanData.CSRQ.Minute}:{UserData.instance.BaZiPaiPanData.CSRQ.Second}");
        dt = dt.AddHours(-2);
        UserData.instance.BaZiPaiPanData.CSRQ = new DateTimeEntity()
        {
            Year = dt.Year,
            Month = dt.Month,
            Day = dt.Day,
            Hour = dt.Hour,
            Minute = dt.Minute,
            Second = dt.Second,
        };
        UserData.instance.BaZiPaiPanData.IsXBZ = false;
        BaZiCeSuanShuJu(null);
    }


    /// <summary>
    /// 八字排盘
    /// </summary>
    public static void BaZiCeSuanShuJu(object _Message)
    {
        // Posts a form string built from the stored birth data. Only the name is URL-escaped. The
        // bool fields IsRun and IsXBZ are written through bool.ToString as "True" or "False".
        HttpHelper.instance.RequestPost("bz/GetBaZiPaiPan",
                                           $"uid={UserData.instance.UserId}&" +
                                           $"year={UserData.instance.BaZiPaiPanData.CSRQ.Year}&" +
                                           $"month={UserData.instance.BaZiPaiPanData.CSRQ.Month}&" +
                                           $"day={UserData.instance.BaZiPaiPanData.CSRQ.Day}&" +
                                           $"hour={UserData.instance.BaZiPaiPanData.CSRQ.Hour}&" +
                                           $"minute={UserData.instance.BaZiPaiPanData.CSRQ.Minute}&" +
                                           $"second={UserData.instance.BaZiPaiPanData.CSRQ.Second}&" +
                                           $"srlx={UserData.instance.BaZiPaiPanData.SRLX}&" +
                                           $"isrun={UserData.instance.BaZiPaiPanData.IsRun}&" +
                                           $"jd={UserData.instance.BaZiPaiPanData.JD}&" +
                                           $"wd={UserData.instance.BaZiPaiPanData.WD}&" +
                                           $"xb={UserData.instance.BaZiPaiPanData.XB}&" +
                                           $"xm={Uri.EscapeDataString(UserData.instance.BaZiPaiPanData.XM)}&" +
                                           $"isxbz={UserData.instance.BaZiPaiPanData.IsXBZ}");
    }
    /// <summary>
    /// On ReturnCode 0, the reply's ReturnData is parsed as BaZiPaiPanData and drawn. Any other
    /// code only shows the server message in a toast and leaves the screen as it was.
    /// </summary>
    public void HandleBaZiPaiPan(ApiResult data)
    {
        if (data.ReturnCode == 0)
        {
            BaZiPaiPanData bzpp = JsonMapper.ToObject<BaZiPaiPanData>(data.ReturnData);
            XuanRanBaZiPaiPan(bzpp);

        }
        else
        {
            CommonUtil.Toast(data.ReturnMessage);
        }
    }

    /// <summary>
    /// Requests the yearly list for one major period, unless that range is already on screen. The
    /// reply is drawn by HandleLiuNianShuJu.
    /// </summary>
    void HuoQuLiuNianShuJu(int Y, int M, int D, int H, int m, int s, int jsn, string rg, int srn)
    {
        // Compares against the values saved from the last successful reply. If they hold 2018 and
        // 2028, a click with Y 2018 and jsn 2028 sends nothing. After a chart render both are 0,
        // so the request is always sent.
        if (DANG_QIAN_KAI_SHI_NIAN == Y && DANG_QIAN_JIE_SHU_NIAN == jsn)
        {
            return;
        }
        // Unlike the chart request, no value here is escaped; the rg text is sent exactly as
        // given.
        HttpHelper.instance.RequestPost("bz/GetLiuNianDaYun",
                                           $"year={Y}&" +
                                           $"month={M}&" +
                                           $"day={D}&" +
                                           $"hour={H}&" +
                                           $"minute={m}&" +
                                           $"second={s}&" +
                                           $"jsn={jsn}&" +
                                           $"rg={rg}&" +
                                           $"srn={srn}");
    }

    /// <summary>
    /// Draws the yearly list from a successful reply and remembers its range for the check in
    /// HuoQuLiuNianShuJu.
    /// </summary>
    public void HandleLiuNianShuJu(ApiResult data)
    {
        if (data.ReturnCode == 0)
        {
            LiuNianShuJu lns = JsonMapper.ToObject<LiuNianShuJu>(data.ReturnData);
            // Stored before the rows are rebuilt, so a repeated click on the same period is
            // skipped from now on.
            DANG_QIAN_KAI_SHI_NIAN = lns.KSLN;
            DANG_QIAN_JIE_SHU_NIAN = lns.JSLN;

            // Clears both yearly rows with deferred Destroy, exactly as XuanRanBaZiPaiPan does,
            // before the new cells are added.
            for (int i = 0; i < PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").childCount; i++)
            {
                UnityEngine.Object.Destroy(PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(i).gameObject);
            }
            for (int i = 0; i < PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").childCount; i++)
            {
                UnityEngine.Object.Destroy(PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(i).gameObject);
            }
            // Builds cells exactly as the chart render does: matching Top/Bottom indices, the age
            // width rule and the current-year tint.
            for (int i = 0; i < lns.SNDY.Count; i++)
            {
                var item = lns.SNDY[i];
                var TopItemTram = UnityEngine.Object.Instantiate(PaiLiuNianBanKuai.transform.Find("Top/Viewport/item"));
                TopItemTram.gameObject.SetActive(true);
                TopItemTram.SetParent(PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").transform, false);
                TopItemTram.Find("nian").GetComponent<Text>().text = item.LNSJ.Year.ToString();
                TopItemTram.Find("ganzhi").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(item.LNGZ);
                if (item.LNNL.ToString().Length < 3)
                {
                    TopItemTram.Find("nianling").GetComponent<RectTransform>().sizeDelta = new Vector2(40, 70);
                }
                else
                {
                    TopItemTram.Find("nianling").GetComponent<RectTransform>().sizeDelta = new Vector2(50, 70);
                }
                TopItemTram.Find("nianling").GetComponent<Text>().text = item.LNNL.ToString() + "岁";


                var BottomItemTram = UnityEngine.Object.Instantiate(PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/item"));
                BottomItemTram.gameObject.SetActive(true);
                BottomItemTram.SetParent(PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").transform, false);
                BottomItemTram.Find("zhishen").GetComponent<Text>().text = item.LNSS;
                BottomItemTram.Find("dishi").GetComponent<Text>().text = item.LNDS;

                if (item.LNSJ.Year == DateTime.Now.Year)
                {
                    TopItemTram.GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                    BottomItemTram.GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                }

                TopItemTram.GetComponent<UIMessageButton>().AddClickEvent((result) =>
                {
                    var index = (int)result;
                    for (int j = 0; j < PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").childCount; j++)
                    {
                        if (j == index)
                        {
                            PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                            PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                        }
                        else
                        {
                            PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                            PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                        }
                    }
                }, i);
                BottomItemTram.GetComponent<UIMessageButton>().AddClickEvent((result) =>
                {
                    var index = (int)result;

                    for (int j = 0; j < PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").childCount; j++)
                    {
                        if (j == index)
                        {
                            PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                            PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(231, 184, 47, 46);
                        }
                        else
                        {
                            PaiLiuNianBanKuai.transform.Find("Top/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                            PaiLiuNianBanKuai.transform.Find("Bottom/Viewport/Content").GetChild(j).GetComponent<RawImage>().color = new Color32(255, 255, 255, 255);
                        }
                    }
                }, i);
            }
        }
        else
        {
            // On failure, the saved range and the current yearly rows are kept, and only a toast
            // is shown.
            CommonUtil.Toast(data.ReturnMessage);
        }
    }
    #endregion
    public override void Destroy()
    {
        // Adds nothing to the base teardown. The static _thisPage still refers to this window
        // afterwards.
        base.Destroy();
    }


    /// <summary>
    /// 关闭时的处理
    /// </summary>
    public override void Close()
    {
        // Leaves the collapse flags and the year range as they are, so they keep their values if
        // the same instance is used again.
        base.Close();
    }

    public override void Update()
    {
        // Only defers to the base class. This window does no work of its own each frame.
        base.Update();

    }
}
