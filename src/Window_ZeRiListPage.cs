/*
 * Builds the ZeRi result list from data already held in UserData. Init tints the bars with the
 * saved skin colour, optionally adds one or two birth-info cards, then adds one date card per
 * entry in ZeRiDateList. Every card is a clone of a template (PersionInfo or DateInfo) that is
 * activated and appended to Content. Person cards are appended before any date card, so they come
 * first among Content's children. The per-date labels come from DbData lookups and NativeData
 * helpers.
 */
using BDFramework.UI;
using BDFramework.ScreenView;
using UnityEngine.UI;
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// 由UI工具自动生成, 请勿手动修改         
/// </summary>
[UI((int)WinEnum.ZeRiListPage, "Windows/ZeRiListPage")]
public class Window_ZeRiListPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("TitleBar/title")]
    public Text text_title;

    [TransformPath("ScrollView/Viewport/Content")]
    public Transform Content;

    /// <summary>
    /// Template for a birth-info card. It is cloned and never filled itself, and its clones need
    /// children named icon, sx, mg and bz.
    /// </summary>
    [TransformPath("ScrollView/Viewport/PersionInfo")]
    public RawImage PersionInfo;

    /// <summary>
    /// Template for a date card. Its clones need children named NianYue, Ri, YiJi, NianYueRi,
    /// XingQi, GanZhi, XingShen, ShiErShen, ErBaXiu and FanYiJi. Find returns null for a missing
    /// name, and the GetComponent call that follows would then throw.
    /// </summary>
    [TransformPath("ScrollView/Viewport/DateInfo")]
    public RawImage DateInfo;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="path"></param>
    public Window_ZeRiListPage(string path) : base(path)
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Hides the shared offline notice. The null check skips this when no notice object is set.
        if (ConnecteManager.OffLineNotice != null)
        {
            ConnecteManager.OffLineNotice.SetActive(false);
        }

        // Both bars read the SkinColor preference and fall back to the default hex string when
        // none has been saved. This keeps them in step with the other pages that use the same key.
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() => {
          CommonUtil.BackPage();
        });

        // The title also serves as the activity text printed on every date card's YiJi line below.
        text_title.text = UserData.instance.ZeRiTypeContent;

        // Birth cards appear only when IsUseBaZi is set. ZeRiTypeFlag 0 gives two cards:
        // ZeRiManDate with 男, then ZeRiWomanDate with 女. Any other value gives one card from
        // ZeRiBirth, passed to ChaXunMingGong with 男.
        if (UserData.instance.IsUseBaZi)
        {
            if (UserData.instance.ZeRiTypeFlag == 0)
            {
                // SetParent with worldPositionStays false keeps the template's local layout values
                // under Content instead of preserving its world position.
                Transform persioninfo1 = UnityEngine.Object.Instantiate(PersionInfo).transform;
                persioninfo1.gameObject.SetActive(true);
                persioninfo1.SetParent(Content, false);
                var ManDate = UserData.instance.ZeRiManDate;
                Debug.LogError("****  " + ManDate.Date.Year + "-" + ManDate.Date.Month + "-" + ManDate.Date.Day + "-" + ManDate.Date.Hour);
                persioninfo1.Find("icon").GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicHead", ManDate.Animal.ToString());
                persioninfo1.Find("sx").GetComponent<Text>().text = "<color=#AE7D34>生肖：</color> " + ManDate.AnimalString;
                persioninfo1.Find("mg").GetComponent<Text>().text = "<color=#AE7D34>命宫：</color> " + NativeData.ChaXunMingGong(ManDate.Date.Year, ManDate.Date.Month, ManDate.Date.Day, "男");
                // The bz line joins the first two characters of the year, month and day GanZhi
                // strings. It then adds the hour part that NativeData.GanZhiDayString derives from
                // the day stem (first character) and the birth hour. Each string needs at least
                // two characters or the indexing throws.
                persioninfo1.Find("bz").GetComponent<Text>().text = "<color=#AE7D34>八字：</color> " + ManDate.GanZhiYearString[0].ToString() + ManDate.GanZhiYearString[1].ToString() + "  " + ManDate.GanZhiMonthString[0].ToString() + ManDate.GanZhiMonthString[1].ToString() + "  " + ManDate.GanZhiDayString[0].ToString() + ManDate.GanZhiDayString[1].ToString() + "  " + NativeData.GanZhiDayString(ManDate.GanZhiDayString[0].ToString(), ManDate.Date.Hour);

                Transform persioninfo2 = UnityEngine.Object.Instantiate(PersionInfo).transform;
                persioninfo2.gameObject.SetActive(true);
                persioninfo2.SetParent(Content, false);
                var WomanDate = UserData.instance.ZeRiWomanDate;
                persioninfo2.Find("icon").GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicHead", WomanDate.Animal.ToString());
                persioninfo2.Find("sx").GetComponent<Text>().text = "<color=#AE7D34>生肖：</color> " + WomanDate.AnimalString;
                persioninfo2.Find("mg").GetComponent<Text>().text = "<color=#AE7D34>命宫：</color> " + NativeData.ChaXunMingGong(WomanDate.Date.Year, WomanDate.Date.Month, WomanDate.Date.Day, "女");
                persioninfo2.Find("bz").GetComponent<Text>().text = "<color=#AE7D34>八字：</color> " + WomanDate.GanZhiYearString[0].ToString() + WomanDate.GanZhiYearString[1].ToString() + "  " + WomanDate.GanZhiMonthString[0].ToString() + WomanDate.GanZhiMonthString[1].ToString() + "  " + WomanDate.GanZhiDayString[0].ToString() + WomanDate.GanZhiDayString[1].ToString() + "  " + NativeData.GanZhiDayString(WomanDate.GanZhiDayString[0].ToString(), WomanDate.Date.Hour);
            }
            else
            {
                Transform persioninfo = UnityEngine.Object.Instantiate(PersionInfo).transform;
                persioninfo.gameObject.SetActive(true);
                persioninfo.SetParent(Content, false);
                var ZeRiBirth = UserData.instance.ZeRiBirth;
                persioninfo.Find("icon").GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicHead", ZeRiBirth.Animal.ToString());
                persioninfo.Find("sx").GetComponent<Text>().text = "<color=#AE7D34>生肖：</color> " + ZeRiBirth.AnimalString;
                persioninfo.Find("mg").GetComponent<Text>().text = "<color=#AE7D34>命宫：</color> " + NativeData.ChaXunMingGong(ZeRiBirth.Date.Year, ZeRiBirth.Date.Month, ZeRiBirth.Date.Day, "男");
                persioninfo.Find("bz").GetComponent<Text>().text = "<color=#AE7D34>八字：</color> " + ZeRiBirth.GanZhiYearString[0].ToString() + ZeRiBirth.GanZhiYearString[1].ToString() + "  " + ZeRiBirth.GanZhiMonthString[0].ToString() + ZeRiBirth.GanZhiMonthString[1].ToString() + "  " + ZeRiBirth.GanZhiDayString[0].ToString() + ZeRiBirth.GanZhiDayString[1].ToString() + "  " + NativeData.GanZhiDayString(ZeRiBirth.GanZhiDayString[0].ToString(), ZeRiBirth.Date.Hour);
            }
        }
        // One date card is added per entry, so an empty list leaves only the birth cards, if any.
        // FanYiJi is overwritten on each pass, not accumulated.
        var ZeRiList = UserData.instance.ZeRiDateList;
        string FanYiJi = string.Empty;
        for (int i = 0; i < ZeRiList.Count; i++)
        {
            Transform transform = UnityEngine.Object.Instantiate(DateInfo).transform;
            transform.gameObject.SetActive(true);
            transform.SetParent(Content, false);
            // The HuangHeiDao and ShiErShen lookups are keyed by the month branch (second
            // character of YGZ) and the day branch (second character of RGZ).
            HuangHeiDao huangHei = DbData.GetHuangHeiDao(ZeRiList[i].BZSJ.YGZ[1].ToString(), ZeRiList[i].BZSJ.RGZ[1].ToString());
            ShiErShen shiEr = DbData.GetShiErShen(ZeRiList[i].BZSJ.YGZ[1].ToString(), ZeRiList[i].BZSJ.RGZ[1].ToString());
            // The ErBaXiu lookup uses the day branch plus DayOfWeek as a number, where Sunday is
            // 0. A Wednesday date passes "3".
            ErBaXiu erBai = DbData.GetErBaXiu(ZeRiList[i].BZSJ.RGZ[1].ToString(), ((int)ZeRiList[i].ZRSJ.GetDateTime().DayOfWeek).ToString());
            transform.Find("NianYue").GetComponent<Text>().text = ZeRiList[i].ZRSJ.GetDateTime().Year + "年" + ZeRiList[i].ZRSJ.GetDateTime().Month + "月";
            transform.Find("Ri").GetComponent<Text>().text = ZeRiList[i].ZRSJ.GetDateTime().Day.ToString();
            // ZeRiYiJiFlag 1 labels the card 宜 followed by the title; any other value labels it 忌.
            transform.Find("YiJi").GetComponent<Text>().text = UserData.instance.ZeRiYiJiFlag == 1 ? "宜：" + text_title.text : "忌：" + text_title.text;
            transform.Find("NianYueRi").GetComponent<Text>().text = ZeRiList[i].BZSJ.NGZ + "年" + ZeRiList[i].ZRSJ.ToChineseString("Md");
            transform.Find("XingQi").GetComponent<Text>().text = ZeRiList[i].ZRSJ.ChineseWeek;
            transform.Find("GanZhi").GetComponent<Text>().text = string.Format("{0}年{1}月{2}日", CommonUtil.BaZiYanSeSheZhiStr(ZeRiList[i].BZSJ.NGZ), CommonUtil.BaZiYanSeSheZhiStr(ZeRiList[i].BZSJ.YGZ), CommonUtil.BaZiYanSeSheZhiStr(ZeRiList[i].BZSJ.RGZ));


            transform.Find("XingShen").GetComponent<Text>().text = "<color=#AE7D34>星神：</color> " + huangHei.xs;
            transform.Find("ShiErShen").GetComponent<Text>().text = "<color=#AE7D34>十二神：</color> " + shiEr.zw;
            transform.Find("ErBaXiu").GetComponent<Text>().text = "<color=#AE7D34>廿八宿：</color> " + erBai.xx;
            // The checks run in a fixed order, and the first one that matches names the day. A
            // date that is both 红沙日 and 日值月破 shows only 红沙日, and if none match the result is
            // empty. 日值岁破 and 日值月破 share GetSuiPoYuePo, fed the year branch and the month branch
            // respectively.
            FanYiJi = DbData.GetHongShaRi(ZeRiList[i].BZSJ.YGZ[1].ToString(), ZeRiList[i].BZSJ.RGZ[1].ToString()) ? "红沙日" : DbData.GetJueYanHuoRi(ZeRiList[i].BZSJ.YGZ[1].ToString(), ZeRiList[i].BZSJ.RGZ) ? "绝烟火日" : DbData.GetShangShuoRi(ZeRiList[i].BZSJ.NGZ[0].ToString(), ZeRiList[i].BZSJ.RGZ) ? "上朔日" : DbData.GetShiEDaBaiRi(ZeRiList[i].BZSJ.NGZ, ZeRiList[i].BZSJ.RGZ) ? "十恶大败日" : DbData.GetSiFeiRi(ZeRiList[i].BZSJ.YGZ[1].ToString(), ZeRiList[i].BZSJ.RGZ) ? "四废日" : DbData.GetYangGongShiSanJi(ZeRiList[i].BZSJ.YGZ[1].ToString(), ZeRiList[i].ZRSJ.ToChineseString("d")) ? "杨公十三忌" : DbData.GetSuiPoYuePo(ZeRiList[i].BZSJ.NGZ[1].ToString(), ZeRiList[i].BZSJ.RGZ[1].ToString()) ? "日值岁破" : DbData.GetSuiPoYuePo(ZeRiList[i].BZSJ.YGZ[1].ToString(), ZeRiList[i].BZSJ.RGZ[1].ToString()) ? "日值月破" : string.Empty;
            // With an empty FanYiJi the text is only an empty colour tag plus a space, so the row
            // shows nothing visible.
            transform.Find("FanYiJi").GetComponent<Text>().text = string.Format("<color=#E20C0C>{0}</color> ", FanYiJi);
        }

    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void Close()
    {
      base.Close();
    }

    /// <summary>
    /// Update
    /// </summary>
    public override void Update()
    {
      base.Update();
    }

  }
