/*
 * Runs a popup picker where the user chooses a date and time on scrolling wheels, in either the
 * "节气历" set or the "农历" set, and then hands the result to the caller through GainDataAction. Init
 * instantiates the prefab, wires its buttons and SuperScrollView wheels, and registers one handler
 * for "rl/GetSanLiHuZhuan". The tab buttons and the confirm button only post to that route; the
 * handler then performs the switch or the finish, steered by interType. Each wheel's snap callback
 * copies its label into the j* or n* selection fields and highlights the snapped row. Wheels whose
 * length depends on earlier choices are rebuilt from prefab templates in a chain: 农历 year snap,
 * then SetMonthList, then month snap, then a new day wheel; for 节气历, a month snap leads to a new
 * day wheel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BDFramework.ResourceMgr;
using LitJson;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance owns one popup at a time. Calling Init again destroys the previous popup held in
/// nongJieQiLi before building a new one. The selection fields keep their old values until the
/// wheels snap again.
/// </summary>
public class ChooseNongLiJieQiLi
{
    #region 节气历
    /// <summary>
    /// The 节气历 wheels. jLoopListViewDay gets a new clone each time the month wheel finishes
    /// snapping, so a reference to it holds only until the next month change.
    /// </summary>
    public LoopListView2 jLoopListViewYear;
    public LoopListView2 jLoopListViewMonth;
    public LoopListView2 jLoopListViewDay;
    public LoopListView2 jLoopListViewHour;
    public LoopListView2 jLoopListViewMinute;

    /// <summary>
    /// Text of the snapped 节气历 rows. Year, day and minute are kept as shown and hour as 0 to 23.
    /// Month is cut to its number by dropping the trailing YUE_NAME character, so "3辰" becomes "3".
    /// A zhtype 5 request sends these values.
    /// </summary>
    public string jSelectedYear;
    public string jSelectedMonth;
    public string jSelectedDay;
    public string jSelectedHour;
    public string jSelectedMinute;
    #endregion
    #region 农历
    /// <summary>
    /// The 农历 wheels. nLoopListViewMonth and nLoopListViewDay stay null until SetMonthList and
    /// nOnMonthSnapItemFinished build them from templates.
    /// </summary>
    public LoopListView2 nLoopListViewYear;
    public LoopListView2 nLoopListViewMonth;
    public LoopListView2 nLoopListViewDay;
    public LoopListView2 nLoopListViewHour;
    public LoopListView2 nLoopListViewMinute;

    /// <summary>
    /// Label and number of the same year: "二零二四" is stored alongside 2024. SetMonthList and the
    /// zhtype 6 request read the number, which the year snap callback derives from the label.
    /// </summary>
    public string nSelectedYear;
    public int nSelectedYear2;
    /// <summary>
    /// The label may carry 闰. The number runs 1 to 12 with 腊 as 12, and whether the month is the
    /// leap one is kept in isRunYue instead.
    /// </summary>
    public string nSelectedMonth;
    public int nSelectedMonth2;
    /// <summary>
    /// The day number is the label's last position in RI_NAME_ARRAY, so "初五" gives 5 and "三十" gives
    /// 30, even though index 0 repeats the month's final day.
    /// </summary>
    public string nSelectedDay;
    public int nSelectedDay2;
    /// <summary>
    /// Kept with its SHI_JIAN_SHI_CHEN suffix, as in "13未". Converting back to 节气历 drops the last
    /// character to get "13".
    /// </summary>
    public string nSelectedHour;
    public string nSelectedMinute;
    #endregion

    /// <summary>
    /// Only the value "节气历" is tested. Any other value, the empty default included, makes the
    /// confirm button deliver the date in 农历 form.
    /// </summary>
    public string BiaoZhunType = string.Empty;//标准日历类型--用于点击确定按钮时做处理
    /// <summary>
    /// Names the wheel set that is showing. Tab clicks leave it alone; only a reply with ReturnCode
    /// 0 and interType false flips it.
    /// </summary>
    public string SelectedRiLi = "节气历";

    public GameObject nongJieQiLi;
    private RawImage jieqili;
    private RawImage nongli;
    /// <summary>
    /// Built in Init from DateTime.Now. The 农历 branch of the ReturnData button reads today's lunar
    /// year, month, day and leap flag from it.
    /// </summary>
    private GongNongLiZhuanHuan glzh;//今日阳历(公历)--->转换成农历(节气历)
    private GongNongLiZhuanHuan nlzh;//今日阳历(公历)--->转换成农历(节气历)
    /// <summary>
    /// Leap month number of nSelectedYear2 as DbData.GetIsRunYue reports it, with 0 meaning none. A
    /// positive value makes the 农历 month wheel 13 rows long instead of 12.
    /// </summary>
    private int runYue = 0;
    /// <summary>
    /// True when the snapped 农历 month is the leap one. It is sent as isrun in zhtype 6 requests and
    /// makes nOnMonthSnapItemFinished take the month length from GetRunYueDays.
    /// </summary>
    public bool isRunYue = false;
    /// <summary>
    /// Invoked directly right after the popup is destroyed on confirm, so it must be assigned
    /// before the user can press GainData.
    /// </summary>
    public System.Action GainDataAction;
    /// <summary>
    /// Passed by value to AddClickEvent inside Init, so it must be assigned before Init runs; a
    /// later assignment does not change what the button calls.
    /// </summary>
    public System.Action GetChaoDaiAction;//加载时代按钮
    
    /// <summary>
    /// Holds the last date the server returned, or the seed set in Init and by ReturnData. The
    /// rebuilt 农历 month wheel and both rebuilt day wheels snap to its Month and Day.
    /// </summary>
    private DateBean dateBean;//转换后的对象 年月日信息
    /// <summary>
    /// Parsed on each Init from the "SkinColor" preference. It tints the title, the active tab and
    /// the buttons, and it is the highlight colour of every snapped row.
    /// </summary>
    private Color skinColor;

    /// <summary>
    /// Set just before each post and read by the reply handler when the answer arrives, so it
    /// decides how that reply is used.
    /// </summary>
    private bool interType;//等于true 直接跳转界面 等于false 不跳转 只作切换身份 
    
    /// <summary>
    /// Builds the popup under transform and leaves it showing 节气历. Those wheels start on the stored
    /// date in theYear, theMonth and theDay, plus the current hour and minute. The 农历 year, hour
    /// and minute wheels start on today.
    /// </summary>
    public void Init(Transform transform)
    {
        // This single handler receives every conversion reply. On ReturnCode 0 the parsed date
        // either finishes the popup (interType true) or moves it to the other wheel set (interType
        // false).
        NetMessage.BlindCode("rl/GetSanLiHuZhuan", (obj) =>
        {
            // The offline notice, if one exists, is hidden for every reply code.
            if (ConnecteManager.OffLineNotice != null)
            {
                ConnecteManager.OffLineNotice.SetActive(false);
            }
            ApiResult apiResult = obj as ApiResult;
            switch (apiResult.ReturnCode)
            {
                case 0:
                    // dateBean is replaced by each successful reply, so later rebuilds of the
                    // month and day wheels snap to the converted date.
                    dateBean = JsonMapper.ToObject<DateBean>(apiResult.ReturnData);
                    if (interType)//点击确定按钮
                    {
                        // Still being in 节气历 mode here means the request was zhtype 5. The reply
                        // is therefore a 农历 date, and only the n* fields are filled before
                        // finishing.
                        if (SelectedRiLi == "节气历")
                        {
                            string year = dateBean.Year;
                            string chineseYear = string.Empty;
                            // Writes the year digit by digit from NIAN_NAME and turns a minus sign
                            // into 前. For example, "-221" becomes "前二二一" and "2024" becomes
                            // "二零二四".
                            for (int i = 0; i < year.Length; i++)
                            {
                                if (year[i].ToString() == "-")
                                {
                                    chineseYear += "前";
                                }
                                else
                                {
                                    chineseYear += NIAN_NAME[int.Parse(year[i].ToString())].ToString();
                                }

                            }
                            nSelectedYear = chineseYear;
                            nSelectedYear2 = int.Parse(dateBean.Year);
                            // The label gets a 闰 prefix on a leap month. The number comes from
                            // YUE_NAME_INIT.LastIndexOf, which picks 12 for 腊 rather than the
                            // duplicate at index 0.
                            nSelectedMonth = dateBean.RYZT ? "闰" + dateBean.Month : dateBean.Month;
                            nSelectedMonth2 = YUE_NAME_INIT.LastIndexOf(dateBean.Month);
                            nSelectedDay = dateBean.Day;
                            // Rebuilds the 农历 hour label from the 节气历 hour, so "13" plus 未 gives
                            // "13未", matching the labels of the 农历 hour wheel.
                            nSelectedHour = jSelectedHour + SHI_JIAN_SHI_CHEN[int.Parse(jSelectedHour)];
                            nSelectedMinute = jSelectedMinute;
                            nSelectedDay2 = RI_NAME_ARRAY.ToList().LastIndexOf(nSelectedDay);
                            isRunYue = dateBean.RYZT;
                        }
                        else
                        {
                            // Being in 农历 mode here means the request was zhtype 6, so the reply
                            // is a 节气历 date. The hour label loses its one-character suffix.
                            jSelectedYear = dateBean.Year;
                            jSelectedMonth = dateBean.Month;
                            jSelectedDay = dateBean.Day;
                            jSelectedHour = nSelectedHour.Substring(0, nSelectedHour.Length - 1);
                            jSelectedMinute = nSelectedMinute;
                        }

                        // The popup is destroyed before GainDataAction runs, so the caller reads
                        // the selection fields after the popup is gone.
                        GameObject.Destroy(nongJieQiLi);
                        GainDataAction();
                    }
                    else//点击切换身份按钮
                    {
                        // Tab switch: the mode flips only now, after the server has converted the
                        // shown date, and the tab colours and visible panel follow.
                        if (SelectedRiLi == "节气历")
                        {

                            SelectedRiLi = "农历";
                            jieqili.color = CommonUtil.HexToColor("e6e6e6");
                            jieqili.transform.Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("333333");
                            nongli.color = skinColor;
                            nongli.transform.Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
                            nongJieQiLi.transform.Find("JieQiLiData").gameObject.SetActive(false);
                            nongJieQiLi.transform.Find("NongLiData").gameObject.SetActive(true);

                            string year = dateBean.Year;
                            string chineseYear = string.Empty;
                            for (int i = 0; i < year.Length; i++)
                            {
                                if (year[i].ToString() == "-")
                                {
                                    chineseYear += "前";
                                }
                                else
                                {
                                    chineseYear += NIAN_NAME[int.Parse(year[i].ToString())].ToString();
                                }
                            }
                            nSelectedYear = chineseYear;
                            nSelectedYear2 = int.Parse(dateBean.Year);
                            nSelectedMonth = dateBean.RYZT ? "闰" + dateBean.Month : dateBean.Month;
                            nSelectedMonth2 = YUE_NAME_INIT.LastIndexOf(dateBean.Month);
                            nSelectedDay = dateBean.Day;
                            nSelectedDay2 = RI_NAME_ARRAY.ToList().LastIndexOf(nSelectedDay);
                            nSelectedHour = jSelectedHour + SHI_JIAN_SHI_CHEN[int.Parse(jSelectedHour)];
                            nSelectedMinute = jSelectedMinute;
                            isRunYue = dateBean.RYZT;

                            // Year and time wheels are moved directly. The month wheel is rebuilt
                            // by SetMonthList, which needs the nSelectedYear2 set above to find
                            // the leap month. Its month snap then rebuilds the day wheel on
                            // dateBean.Day.
                            nLoopListViewYear.MovePanelToItemIndex(int.Parse(dateBean.Year) - 2, 0, 9999);
                            nLoopListViewYear.MovePanelToItemIndex(int.Parse(dateBean.Year) - 2, 0, 9999);
                            nLoopListViewHour.MovePanelToItemIndex(int.Parse(jSelectedHour) - 1, 0, 9999);
                            nLoopListViewHour.MovePanelToItemIndex(int.Parse(jSelectedHour) - 1, 0, 9999);
                            nLoopListViewMinute.MovePanelToItemIndex(int.Parse(nSelectedMinute) - 1, 0, 9999);
                            nLoopListViewMinute.MovePanelToItemIndex(int.Parse(nSelectedMinute) - 1, 0, 9999);

                            SetMonthList();
                        }
                        else
                        {
                            // Switching to 节气历: the reply's Month and Day are plain numbers here
                            // and are parsed for the wheel positions.
                            SelectedRiLi = "节气历";
                            jieqili.color = skinColor;
                            jieqili.transform.Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
                            nongli.color = CommonUtil.HexToColor("e6e6e6");
                            nongli.transform.Find("Text").GetComponent<Text>().color = CommonUtil.HexToColor("333333");
                           
                            nongJieQiLi.transform.Find("JieQiLiData").gameObject.SetActive(true);
                            nongJieQiLi.transform.Find("NongLiData").gameObject.SetActive(false);

                            jSelectedYear = dateBean.Year;
                            jSelectedMonth = dateBean.Month;
                            jSelectedDay = dateBean.Day;
                            jSelectedHour = nSelectedHour.Substring(0, nSelectedHour.Length - 1);
                            jSelectedMinute = nSelectedMinute;

                            // Each move puts the row before the target at the panel edge, so the
                            // target sits in the next row. For year 2024 the move goes to item
                            // 2022, which shows 2023, with 2024 below it.
                            jLoopListViewYear.MovePanelToItemIndex(int.Parse(dateBean.Year) - 2, 0, 9999);
                            jLoopListViewYear.MovePanelToItemIndex(int.Parse(dateBean.Year) - 2, 0, 9999);
                            // After the day move, the day wheel is rebuilt anyway once the month
                            // finishes snapping, and the new wheel is positioned on dateBean.Day.
                            jLoopListViewMonth.MovePanelToItemIndex(int.Parse(dateBean.Month) - 2, 0, 9999);
                            jLoopListViewMonth.MovePanelToItemIndex(int.Parse(dateBean.Month) - 2, 0, 9999);
                            jLoopListViewDay.MovePanelToItemIndex(int.Parse(dateBean.Day) - 2, 0, 9999);
                            jLoopListViewDay.MovePanelToItemIndex(int.Parse(dateBean.Day) - 2, 0, 9999);
                            jLoopListViewHour.MovePanelToItemIndex(int.Parse(jSelectedHour) - 1, 0, 9999);
                            jLoopListViewHour.MovePanelToItemIndex(int.Parse(jSelectedHour) - 1, 0, 9999);
                            jLoopListViewMinute.MovePanelToItemIndex(int.Parse(jSelectedMinute) - 1, 0, 9999);
                            jLoopListViewMinute.MovePanelToItemIndex(int.Parse(jSelectedMinute) - 1, 0, 9999);
                        }
                    }
                    break;
                
                // Code 3 opens the main page's VIP dialog with the server message. Every other
                // nonzero code is only shown as a toast.
                case 3:
                    Window_MainPage._thisPage.ShowVipDialog(transform, apiResult.ReturnMessage, 4);
                    break;
                default:
                    CommonUtil.Toast(apiResult.ReturnMessage);
                    break;
            }
        }, false);
        // On re-entry, the previous popup is destroyed before a new one is created.
        if (nongJieQiLi != null)
            GameObject.Destroy(nongJieQiLi);
      
        // The stored 节气历 date. ShowToday moves the year and month wheels to it, not to
        // DateTime.Now.
        theYear = int.Parse(UserData.instance.JieQiLiData.JQLSJ.JQN);
        theMonth = int.Parse(UserData.instance.JieQiLiData.JQLSJ.JQY);
        theDay = int.Parse(UserData.instance.JieQiLiData.JQLSJ.JQR);
        // A fresh DateBean carrying only Day, so the first 节气历 day wheel, built after the month
        // snap, lands on theDay.
        dateBean = new DateBean() { Day = theDay.ToString() };
        nongJieQiLi = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseNongLiJieQiLi"));
        nongJieQiLi.transform.SetParent(transform, false);
        // Hex string from PlayerPrefs, with "e81123" used when the preference is unset.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        nongJieQiLi.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        nongJieQiLi.transform.Find("Type/input/Sure").GetComponent<RawImage>().color = skinColor;
        nongJieQiLi.transform.Find("Type/jieqili").GetComponent<RawImage>().color = skinColor;
        nongJieQiLi.transform.Find("Type/find").GetComponent<RawImage>().color = skinColor;
        nongJieQiLi.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;
        // The two tab images. Their colours, skinColor against e6e6e6, mark which set is active.
        jieqili = nongJieQiLi.transform.Find("Type/jieqili").GetComponent<RawImage>();
        nongli = nongJieQiLi.transform.Find("Type/nongli").GetComponent<RawImage>();

        // Clicking the background closes the popup without calling GainDataAction.
        nongJieQiLi.transform.Find("BG").GetComponent < UIMessageButton>().AddClickEvent(() => {
            GameObject.Destroy(nongJieQiLi);
        });

        #region 输入年份直接跳转
        // Jumps the active year wheel to a typed year. Empty input gives a toast and no move.
        nongJieQiLi.transform.Find("Type/input/Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            var year = nongJieQiLi.transform.Find("Type/input").GetComponent<InputField>().text;
            if (string.IsNullOrEmpty(year))
            {
                CommonUtil.Toast("请输入年份");
                return;
            }
            if (SelectedRiLi == "节气历")
            {
                jSelectedYear = year;
                // Item year-2 at the edge leaves the typed year in the next row.
                jLoopListViewYear.MovePanelToItemIndex(int.Parse(year) - 2, 0, 9999);
                jLoopListViewYear.MovePanelToItemIndex(int.Parse(year) - 2, 0, 9999);
            }
            else
            {
                // In 农历 mode the number is stored before SetMonthList, which looks up the leap
                // month for that year and rebuilds the month wheel.
                nSelectedYear2 =   int.Parse(year);
                nLoopListViewYear.MovePanelToItemIndex(int.Parse(year) - 2, 0, 9999);
                nLoopListViewYear.MovePanelToItemIndex(int.Parse(year) - 2, 0, 9999);
                SetMonthList();
            }         
        } );  
        #endregion

        #region 切换时代

        nongJieQiLi.transform.Find("Type/find").GetComponent<UIMessageButton>().AddClickEvent(GetChaoDaiAction);
        #endregion
        #region 节气历
        // Clicking the tab that is already active does nothing. Otherwise the shown 农历 choice is
        // posted as zhtype 6 with interType false, with isRunYue written as True or False. The
        // handler in Init performs the switch when the reply returns 0.
        jieqili.GetComponent<UIMessageButton>().AddClickEvent(() =>
         {
             if (SelectedRiLi != "节气历")
             {
                 interType = false;

                 ConnecteManager.ShowNotice(string.Empty);
                 HttpHelper.instance.RequestPost("rl/GetSanLiHuZhuan",
                  string.Format($"Uid={UserData.instance.UserId}&year={nSelectedYear2}&month={nSelectedMonth2}&day={nSelectedDay2}&zhtype={6}&isrun={isRunYue}"));
             }
         });
        // The reverse direction: the 节气历 choice is posted as zhtype 5, with isrun always False.
        nongli.GetComponent<UIMessageButton>().AddClickEvent(() =>
           {
               if (SelectedRiLi != "农历")
               {
                   interType = false;

                   ConnecteManager.ShowNotice(string.Empty);
                   HttpHelper.instance.RequestPost("rl/GetSanLiHuZhuan",
                      string.Format($"Uid={UserData.instance.UserId}&year={jSelectedYear}&month={jSelectedMonth}&day={jSelectedDay}&zhtype={5}&isrun={false}"));
               }
           });
        // Returns the active wheel set to today. In 节气历 mode that means theYear and theMonth plus
        // the current time, with dateBean.Day reset so the rebuilt day wheel goes back to theDay.
        nongJieQiLi.transform.Find("Operation/ReturnData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            if (SelectedRiLi == "节气历")
            {
                dateBean.Day = theDay.ToString();
                ShowToday(DateTime.Now);
                ShowToday(DateTime.Now);
            }
            else
            {
                // dateBean takes today's lunar date from glzh, so the month wheel rebuilt by
                // SetMonthList and the day wheel after it land on today. YUE_NAME_INIT and
                // RI_NAME_ARRAY turn month 5 into "五" and day 5 into "初五".
                dateBean.Year = glzh.ChineseYear.ToString();
                dateBean.Month = YUE_NAME_INIT[glzh.ChineseMonth];
                dateBean.Day = RI_NAME_ARRAY[glzh.ChineseDay];
                dateBean.RYZT = glzh.IsChineseLeapMonth;

                nLoopListViewYear.MovePanelToItemIndex(glzh.ChineseYear - 2, 0, 9999);
                nLoopListViewYear.MovePanelToItemIndex(glzh.ChineseYear - 2, 0, 9999);
                nLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0, 9999);
                nLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0, 9999);
                nLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0, 9999);
                nLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0, 9999);
                SetMonthList();
            }
        });
        // Confirm: if the active set already matches BiaoZhunType, the popup closes at once.
        // Otherwise the shown date is posted with interType true and the handler closes it after
        // converting. For example, BiaoZhunType "节气历" with 农历 showing posts zhtype 6, while an
        // empty BiaoZhunType with 节气历 showing posts zhtype 5.
        nongJieQiLi.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            if (BiaoZhunType == "节气历")
            {
                if (SelectedRiLi == "农历")
                {
                    interType = true;
                    ConnecteManager.ShowNotice(string.Empty);
                    HttpHelper.instance.RequestPost("rl/GetSanLiHuZhuan",
                     string.Format($"Uid={UserData.instance.UserId}&year={nSelectedYear2}&month={nSelectedMonth2}&day={nSelectedDay2}&zhtype={6}&isrun={isRunYue}"));
                }
                else
                {
                    GameObject.Destroy(nongJieQiLi);
                    GainDataAction();
                }
            }
            else
            {
                if (SelectedRiLi == "节气历")
                {
                    interType = true;
                    ConnecteManager.ShowNotice(string.Empty);
                    HttpHelper.instance.RequestPost("rl/GetSanLiHuZhuan",
                     string.Format($"Uid={UserData.instance.UserId}&year={jSelectedYear}&month={jSelectedMonth}&day={jSelectedDay}&zhtype={5}&isrun={false}"));
                }
                else
                {
                    GameObject.Destroy(nongJieQiLi);
                    GainDataAction();
                }
            }
        });

        #region 节气历
        //今日
        jLoopListViewYear = nongJieQiLi.transform.Find("JieQiLiData/ScrollViewYear").GetComponent<LoopListView2>();
        // Each wheel is initialised with count -1. Its item handler wraps any index, negative ones
        // included, into the wheel's range, so the rows repeat as the wheel scrolls.
        jLoopListViewYear.InitListView(-1, OnGetItemByIndexForYear);
        jLoopListViewYear.mOnSnapNearestChanged = OnYearSnapTargetChanged;
        jLoopListViewMonth = nongJieQiLi.transform.Find("JieQiLiData/ScrollViewMonth").GetComponent<LoopListView2>();
        jLoopListViewMonth.InitListView(-1, OnGetItemByIndexForMonth);
        jLoopListViewMonth.mOnSnapNearestChanged = OnMonthSnapTargetChanged;
        // Only the month wheel has a finish callback, which rebuilds the day wheel for the snapped
        // month's length.
        jLoopListViewMonth.mOnSnapItemFinished = OnMonthSnapItemFinished;
        jLoopListViewHour = nongJieQiLi.transform.Find("JieQiLiData/ScrollViewHour").GetComponent<LoopListView2>();
        jLoopListViewHour.InitListView(-1, OnGetItemByIndexForHour);
        jLoopListViewHour.mOnSnapNearestChanged = OnHourSnapTargetChanged;
        jLoopListViewMinute = nongJieQiLi.transform.Find("JieQiLiData/ScrollViewMinute").GetComponent<LoopListView2>();
        jLoopListViewMinute.InitListView(-1, OnGetItemByIndexForMinute);
        jLoopListViewMinute.mOnSnapNearestChanged = OnMinuteSnapTargetChanged;
        #endregion
        #region 农历
        //今日
        nLoopListViewYear = nongJieQiLi.transform.Find("NongLiData/ScrollViewYear").GetComponent<LoopListView2>();
        nLoopListViewYear.InitListView(-1, nOnGetItemByIndexForYear);
        nLoopListViewYear.mOnSnapNearestChanged = nOnYearSnapTargetChanged;
        // For 农历, the year wheel's finish callback rebuilds the month list, because the leap month
        // depends on the year. The month wheel itself is created only in SetMonthList.
        nLoopListViewYear.mOnSnapItemFinished = nOnYearSnapItemFinished;
        nLoopListViewHour = nongJieQiLi.transform.Find("NongLiData/ScrollViewHour").GetComponent<LoopListView2>();
        nLoopListViewHour.InitListView(-1, nOnGetItemByIndexForHour);
        nLoopListViewHour.mOnSnapNearestChanged = nOnHourSnapTargetChanged;
        nLoopListViewMinute = nongJieQiLi.transform.Find("NongLiData/ScrollViewMinute").GetComponent<LoopListView2>();
        nLoopListViewMinute.InitListView(-1, nOnGetItemByIndexForMinute);
        nLoopListViewMinute.mOnSnapNearestChanged = nOnMinuteSnapTargetChanged;
        #endregion
        #endregion
        #region 直接设置当前日期
        // Positions the 节气历 wheels. Their day wheel appears once the month wheel finishes
        // snapping.
        ShowToday(DateTime.Now);
        
       

        //农历默认
        glzh = new GongNongLiZhuanHuan(DateTime.Now);
        // The 农历 year, hour and minute wheels start on today. The 农历 month and day wheels appear
        // only after the year snaps and SetMonthList runs.
        nLoopListViewYear.MovePanelToItemIndex(glzh.ChineseYear - 2, 0, 9999);
        nLoopListViewYear.MovePanelToItemIndex(glzh.ChineseYear - 2, 0, 9999);
        nLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0, 9999);
        nLoopListViewHour.MovePanelToItemIndex(DateTime.Now.Hour - 1, 0, 9999);
        nLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0, 9999);
        nLoopListViewMinute.MovePanelToItemIndex(DateTime.Now.Minute - 1, 0, 9999);
        #endregion
    }

    /// <summary>
    /// Moves the 节气历 year and month wheels to theYear and theMonth, and the hour and minute wheels
    /// to dataTime. The day wheel is not moved here; it is rebuilt on dateBean.Day after the month
    /// snap. Hour 0 gives index -1, which the wrapping handler shows as 23, leaving 0 in the next
    /// row.
    /// </summary>
    public void ShowToday(DateTime dataTime)
    {
        jLoopListViewYear.MovePanelToItemIndex(theYear - 2, 0, 9999);
        jLoopListViewMonth.MovePanelToItemIndex(theMonth - 2, 0, 9999);
        jLoopListViewHour.MovePanelToItemIndex(dataTime.Hour - 1, 0, 9999);
        jLoopListViewMinute.MovePanelToItemIndex(dataTime.Minute - 1, 0, 9999);
    }
    /// <summary>
    /// Year rows run from 1 to 9999: item index i shows i % 9999 + 1, so item 2022 shows 2023.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndexForYear(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int start = 1;
        int end = 9999;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            // Negative indexes count back from the end. With end 9999, index -1 gives 9999 + 0 - 1
            // = 9998, which plus start 1 shows 9999, and index -9999 shows 1.
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;
        item.transform.Find("TextName").GetComponent<Text>().text = indexx.ToString();
        return item;
    }

    LoopListViewItem2 OnGetItemByIndexForMonth(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int start = 1;
        int end = 12;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;
        // Each row shows the month number followed by the YUE_NAME character at number - 1, so
        // item 0 shows "1寅" and item 11 shows "12丑".
        item.transform.Find("TextName").GetComponent<Text>().text = indexx + YUE_NAME[indexx - 1].ToString();
        return item;
    }

    /// <summary>
    /// Row count of the 节气历 day wheel, set from DbData.GetJieQiLiYueDays just before each day wheel
    /// is created.
    /// </summary>
    public int days;

    LoopListViewItem2 OnGetItemByIndexForDay(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int start = 1;
        // days is the modulus and is read on every item request, so it must already be positive
        // when InitListView runs.
        int end = days;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;
        item.transform.Find("TextName").GetComponent<Text>().text = indexx.ToString();
        return item;
    }

    /// <summary>
    /// Hour rows run from 0 to 23 because start is 0, so item h shows h. The minute wheel below
    /// works the same way over 0 to 59.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndexForHour(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }


        int start = 0;
        int end = 24;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;
        item.transform.Find("TextName").GetComponent<Text>().text = indexx.ToString();
        return item;
    }

    LoopListViewItem2 OnGetItemByIndexForMinute(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int start = 0;
        int end = 60;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;
        item.transform.Find("TextName").GetComponent<Text>().text = indexx.ToString();
        return item;
    }

    #region 节气历
    /// <summary>
    /// Every snap callback has the same shape: it ignores an item that is no longer in the shown
    /// list, stores the item's label, then recolours the rows.
    /// </summary>
    void OnYearSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();

        //Select The Target Item  
        jSelectedYear = status.text;
        OnListViewSnapTargetChanged(listView, index);
    }

    private void OnMonthSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();

        //Select The Target Item  
        string m = status.text;
        // Drops the one YUE_NAME character, turning "12丑" into "12", which OnMonthSnapItemFinished
        // then parses.
        jSelectedMonth = m.Substring(0, m.Length - 1);
        OnListViewSnapTargetChanged(listView, index);
    }

    void OnDaySnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();

        //Select The Target Item  
        jSelectedDay = status.text;
        OnListViewSnapTargetChanged(listView, index);
    }

    void OnHourSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();

        //Select The Target Item  
        jSelectedHour = status.text;
        OnListViewSnapTargetChanged(listView, index);
    }

    void OnMinuteSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();

        //Select The Target Item  
        jSelectedMinute = status.text;
        OnListViewSnapTargetChanged(listView, index);
    }

    /// <summary>
    /// Runs after the month wheel settles. The new day count needs jSelectedYear and jSelectedMonth
    /// to parse as numbers, so the year wheel must already have snapped at least once.
    /// </summary>
    void OnMonthSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        days = DbData.GetJieQiLiYueDays(int.Parse(jSelectedYear), int.Parse(jSelectedMonth));

        if (jLoopListViewDay != null)
            GameObject.Destroy(jLoopListViewDay.gameObject);

        // A fresh clone of the template is initialised with the new count. The previous clone is
        // destroyed first, and the template itself is left untouched.
        jLoopListViewDay = GameObject.Instantiate(nongJieQiLi.transform.Find("JieQiLiData/ScrollViewDay").GetComponent<LoopListView2>());
        jLoopListViewDay.gameObject.SetActive(true);
        jLoopListViewDay.transform.SetParent(nongJieQiLi.transform.Find("JieQiLiData"), false);

        jLoopListViewDay.InitListView(-1, OnGetItemByIndexForDay);
        jLoopListViewDay.mOnSnapNearestChanged = OnDaySnapTargetChanged;

        // For day 15 the move goes to item 13, which shows 14, leaving 15 in the next row.
        jLoopListViewDay.MovePanelToItemIndex(int.Parse(dateBean.Day) - 2, 0, 9999);
        jLoopListViewDay.MovePanelToItemIndex(int.Parse(dateBean.Day) - 2, 0, 9999);
    }
    #endregion
    #region 农历
    LoopListViewItem2 nOnGetItemByIndexForYear(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int start = 1;
        int end = 9999;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;

        // Converts the number digit by digit with NIAN_NAME, so item 2023 shows 2024 as "二零二四".
        // The 前 branch cannot fire here, since indexx is at least 1.
        string year = indexx.ToString();
        string chineseYear = string.Empty;
        for (int i = 0; i < year.Length; i++)
        {
            if (year[i].ToString() == "-")
            {
                chineseYear += "前";
            }
            else
            {
                chineseYear += NIAN_NAME[int.Parse(year[i].ToString())].ToString();
            }
        }
        item.transform.Find("TextName").GetComponent<Text>().text = chineseYear;
        return item;
    }

    LoopListViewItem2 nOnGetItemByIndexForMonth(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int start = 1;
        // The wheel has 13 rows when the year has a leap month, matching the extra 闰 entry that
        // SetMonthList inserts. Each label is the YUE_NAME_LIST entry at the item's wrapped
        // position, so item 0 shows 腊, and because the wheel wraps, 腊 follows 冬.
        int end = runYue > 0 ? 13 : 12;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;
        bool isRun = runYue > 0 && runYue == indexx;
        string result = isRun ? YUE_NAME_LIST[indexx - 1] : YUE_NAME_LIST[indexx == 0 ? indexx : indexx - 1];
        item.transform.Find("TextName").GetComponent<Text>().text = result;
        return item;
    }

    LoopListViewItem2 nOnGetItemByIndexForDay(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        // Rows are RI_NAME_ARRAY[0] through RI_NAME_ARRAY[YUE_DA_XIAO-1]. In a 30-day month item 0
        // is "三十" and items 1 to 29 are 初一 to 廿九, so the last day sits at index 0 and comes after
        // 廿九 when the wheel wraps.
        int end = YUE_DA_XIAO;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        item.transform.Find("TextName").GetComponent<Text>().text = RI_NAME_ARRAY[indexx];
        return item;
    }

    LoopListViewItem2 nOnGetItemByIndexForHour(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }


        int start = 0;
        int end = 24;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;
        // Labels join the hour and its SHI_JIAN_SHI_CHEN entry, so 0 gives "0子" and 13 gives
        // "13未".
        item.transform.Find("TextName").GetComponent<Text>().text = indexx + SHI_JIAN_SHI_CHEN[indexx];
        return item;
    }

    LoopListViewItem2 nOnGetItemByIndexForMinute(LoopListView2 listView, int index)
    {
        LoopListViewItem2 item = listView.NewListViewItem("Item");
        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }

        int start = 0;
        int end = 60;
        int indexx = 0;
        if (index >= 0)
        {
            indexx = index % end;
        }
        else
        {
            indexx = end + ((index + 1) % end) - 1;
        }
        indexx += start;
        item.transform.Find("TextName").GetComponent<Text>().text = indexx.ToString();
        return item;
    }

    void nOnYearSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();

        // Reverses the label encoding: 前 becomes a minus sign and every other character becomes
        // its NIAN_NAME index, so "二零二四" parses to 2024.
        string year = status.text;
        string inYear = string.Empty;
        for (int i = 0; i < year.Length; i++)
        {
            if (year[i].ToString() == "前")
            {
                inYear += "-";
            }
            else
            {
                inYear += NIAN_NAME.IndexOf(year[i]).ToString();
            }

        }

        //Select The Target Item  

        nSelectedYear = status.text;
        nSelectedYear2 = int.Parse(inYear);
        OnListViewSnapTargetChanged(listView, index);
    }

    private void nOnMonthSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();

        //Select The Target Item  
        string m = status.text;
        // Maps each label to a month number and a leap flag: "闰四" gives 4 with isRunYue true, and
        // "四" gives 4 with it false. A label that is not listed leaves both unchanged.
        switch (m)
        {
            case "闰正":
                isRunYue = true;
                nSelectedMonth2 = 1;
                break;
            case "正":
                isRunYue = false;
                nSelectedMonth2 = 1;
                break;
            case "闰二":
                isRunYue = true;
                nSelectedMonth2 = 2;
                break;
            case "二":
                isRunYue = false;
                nSelectedMonth2 = 2;
                break;
            case "闰三":
                isRunYue = true;
                nSelectedMonth2 = 3;
                break;
            case "三":
                isRunYue = false;
                nSelectedMonth2 = 3;
                break;
            case "闰四":
                isRunYue = true;
                nSelectedMonth2 = 4;
                break;
            case "四":
                isRunYue = false;
                nSelectedMonth2 = 4;
                break;
            case "闰五":
                isRunYue = true;
                nSelectedMonth2 = 5;
                break;
            case "五":
                isRunYue = false;
                nSelectedMonth2 = 5;
                break;
            case "闰六":
                isRunYue = true;
                nSelectedMonth2 = 6;
                break;
            case "六":
                isRunYue = false;
                nSelectedMonth2 = 6;
                break;
            case "闰七":
                isRunYue = true;
                nSelectedMonth2 = 7;
                break;
            case "七":
                isRunYue = false;
                nSelectedMonth2 = 7;
                break;
            case "闰八":
                isRunYue = true;
                nSelectedMonth2 = 8;
                break;
            case "八":
                isRunYue = false;
                nSelectedMonth2 = 8;
                break;
            case "闰九":
                isRunYue = true;
                nSelectedMonth2 = 9;
                break;
            case "九":
                isRunYue = false;
                nSelectedMonth2 = 9;
                break;
            case "闰十":
                isRunYue = true;
                nSelectedMonth2 = 10;
                break;
            case "十":
                isRunYue = false;
                nSelectedMonth2 = 10;
                break;
            case "闰冬":
                isRunYue = true;
                nSelectedMonth2 = 11;
                break;
            case "冬":
                isRunYue = false;
                nSelectedMonth2 = 11;
                break;
            case "闰腊":
                isRunYue = true;
                nSelectedMonth2 = 12;
                break;
            case "腊":
                isRunYue = false;
                nSelectedMonth2 = 12;
                break;
        }
        nSelectedMonth = status.text;
        OnListViewSnapTargetChanged(listView, index);
    }

    void nOnDaySnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();


        //Select The Target Item  
        nSelectedDay = status.text;
        // LastIndexOf skips index 0, whose entry repeats a later one, so the stored number is the
        // real day.
        nSelectedDay2 = RI_NAME_ARRAY.ToList().LastIndexOf(nSelectedDay);
        OnListViewSnapTargetChanged(listView, index);
    }

    void nOnHourSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();


        //Select The Target Item  
        nSelectedHour = status.text;
        OnListViewSnapTargetChanged(listView, index);
    }

    void nOnMinuteSnapTargetChanged(LoopListView2 listView, LoopListViewItem2 item)
    {
        int index = listView.GetIndexInShownItemList(item);
        if (index < 0) //missing target  
        {
            return;
        }
        Text status = item.transform.Find("TextName").GetComponent<Text>();


        //Select The Target Item  
        nSelectedMinute = status.text;
        OnListViewSnapTargetChanged(listView, index);
    }

    /// <summary>
    /// Rebuilds the month wheel each time the 农历 year wheel settles, because the leap month and the
    /// row count depend on the year.
    /// </summary>
    void nOnYearSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        SetMonthList();
    }

    void nOnMonthSnapItemFinished(LoopListView2 listView, LoopListViewItem2 item)
    {
        // Month number and leap flag as the month wheel's label gave them (not the label's place in
        // YUE_NAME_LIST, which the leap entry shifts).
        var mIndex = nSelectedMonth2;
        // A leap month takes its length from GetRunYueDays for the year; any other month uses
        // GetYueDays for the year and month. A length of 29 selects RI_NAME_29, whose index 0 is
        // 廿九; anything else selects RI_NAME_30.
        if (isRunYue)//闰月大小月
        {
            YUE_DA_XIAO = DbData.GetRunYueDays(nSelectedYear2);
            RI_NAME_ARRAY = YUE_DA_XIAO == 29 ? RI_NAME_29 : RI_NAME_30;
        }
        else
        {
            YUE_DA_XIAO = DbData.GetYueDays(nSelectedYear2, mIndex);
            RI_NAME_ARRAY = YUE_DA_XIAO == 29 ? RI_NAME_29 : RI_NAME_30;
        }


        if (nLoopListViewDay != null)
            GameObject.Destroy(nLoopListViewDay.gameObject);

        nLoopListViewDay = GameObject.Instantiate(nongJieQiLi.transform.Find("NongLiData/ScrollViewDay").GetComponent<LoopListView2>());
        nLoopListViewDay.gameObject.SetActive(true);
        nLoopListViewDay.transform.SetParent(nongJieQiLi.transform.Find("NongLiData"), false);

        nLoopListViewDay.InitListView(-1, nOnGetItemByIndexForDay);
        nLoopListViewDay.mOnSnapNearestChanged = nOnDaySnapTargetChanged;
        // The day is found by its last position, so 廿九 in a 29-day month is 29. Moving to item 28
        // (廿八) puts item 29, which wraps to index 0 and shows 廿九, in the next row.
        int mDayIndex = RI_NAME_ARRAY.ToList().LastIndexOf(dateBean.Day);
        nLoopListViewDay.MovePanelToItemIndex(mDayIndex - 1, 0, 9999);
        nLoopListViewDay.MovePanelToItemIndex(mDayIndex - 1, 0, 9999);
    }

    /// <summary>
    /// Rebuilds the 农历 month wheel for nSelectedYear2 and moves it to dateBean.Month, so callers
    /// must set nSelectedYear2 first. The list keeps at most one 闰 entry, removed and reinserted on
    /// each call.
    /// </summary>
    public void SetMonthList()
    {
        runYue = DbData.GetIsRunYue(nSelectedYear2);
        if (runYue > 0)//该年有闰月
        {
            for (int i = 0; i < YUE_NAME_LIST.Count; i++)
            {
                if (YUE_NAME_LIST[i].Contains("闰"))
                {
                    YUE_NAME_LIST.RemoveAt(i);
                }
            }
            // The leap entry goes right after its regular month. For example, runYue 4 inserts
            // "闰四" at index 5, after 四 at index 4, shifting 五 through 腊 up by one.
            YUE_NAME_LIST.Insert(runYue + 1, "闰" + YUE_NAME_INIT[runYue]);
        }
        else
        {
            for (int i = 0; i < YUE_NAME_LIST.Count; i++)
            {
                if (YUE_NAME_LIST[i].Contains("闰"))
                {
                    YUE_NAME_LIST.RemoveAt(i);
                }
            }
        }
        Debug.Log(nSelectedYear2 + " 闰月为  " + runYue);

        if (nLoopListViewMonth != null)
            GameObject.Destroy(nLoopListViewMonth.gameObject);

        nLoopListViewMonth = GameObject.Instantiate(nongJieQiLi.transform.Find("NongLiData/ScrollViewMonth").GetComponent<LoopListView2>());
        nLoopListViewMonth.gameObject.SetActive(true);
        nLoopListViewMonth.transform.SetParent(nongJieQiLi.transform.Find("NongLiData"), false);

        nLoopListViewMonth.InitListView(-1, nOnGetItemByIndexForMonth);
        nLoopListViewMonth.mOnSnapNearestChanged = nOnMonthSnapTargetChanged;
        nLoopListViewMonth.mOnSnapItemFinished = nOnMonthSnapItemFinished;

        // LastIndexOf finds 腊 at the end of the list rather than at index 0, so it maps to the
        // wrapped row after 冬.
        int mIndex = YUE_NAME_LIST.LastIndexOf(dateBean.Month);

        // Worked cases with runYue 4: "五" is at 6, and the move to 5 (闰四) leaves 五 next. A leap
        // "四" is at 4, and the move to 4 leaves 闰四 next. A plain "四" moves to 3. With no leap
        // month, 腊 at 12 moves to 11 (冬), and row 12 wraps to 腊.
        if (runYue > 0 && runYue < mIndex)
        {
            nLoopListViewMonth.MovePanelToItemIndex(mIndex - 1, 0, 9999);
            nLoopListViewMonth.MovePanelToItemIndex(mIndex - 1, 0, 9999);
        }
        else if (runYue == mIndex && dateBean.RYZT)
        {
            nLoopListViewMonth.MovePanelToItemIndex(mIndex, 0, 9999);
            nLoopListViewMonth.MovePanelToItemIndex(mIndex, 0, 9999);
        }
        else
        {
            nLoopListViewMonth.MovePanelToItemIndex(mIndex - 1, 0, 9999);
            nLoopListViewMonth.MovePanelToItemIndex(mIndex - 1, 0, 9999);
        }
    }
    #endregion
    #region 
    /// <summary>
    /// Colours the target shown row with skinColor and every other shown row black. targetIndex is
    /// a position in the shown list, not an item index.
    /// </summary>
    void OnListViewSnapTargetChanged(LoopListView2 listView, int targetIndex)
    {
        //set all item's color to normal color, set the target item's color to highlighted color  
        int showItemCount = listView.ShownItemCount;
        for (int i = 0; i < showItemCount; ++i)
        {
            Text status = listView.GetShownItemByIndex(i).transform.Find("TextName").GetComponent<Text>();
            if (i == targetIndex)
            {
                status.color = skinColor;
            }
            else
            {
                status.color = Color.black;
            }
        }
    }
    #endregion
    /// <summary>
    /// Day labels that the 农历 day wheel shows and that turn labels back into day numbers.
    /// nOnMonthSnapItemFinished replaces this array with RI_NAME_29 or RI_NAME_30; its starting
    /// contents equal RI_NAME_30.
    /// </summary>
    private string[] RI_NAME_ARRAY = { "三十",  "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十",
            "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十",
            "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十", "卅一"};


    /// <summary>
    /// For 29-day months, index 0 holds 廿九 so that the wrapped row before 初一 is the month's last
    /// day. Indexes 1 to 31 match RI_NAME_30.
    /// </summary>
    string[] RI_NAME_29 = { 
        "廿九" ,"初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十",
            "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十",
            "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十", "卅一"};

    string[] RI_NAME_30 = { 
        "三十",    "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十",
            "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十",
            "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十", "卅一"};

    /// <summary>
    /// One character per 节气历 month, indexed by month number minus one, appended to the month
    /// wheel's labels.
    /// </summary>
    private string YUE_NAME = "寅卯辰巳午未申酉戌亥子丑";

    /// <summary>
    /// Row count of the 农历 day wheel as set from DbData. It starts at 30 before any month has
    /// snapped.
    /// </summary>
    private int YUE_DA_XIAO = 30;
    /// <summary>
    /// Digit names indexed 0..9, used to write year labels.
    /// </summary>
    private string NIAN_NAME = "零一二三四五六七八九";
    /// <summary>
    /// Index 0 repeats 腊 so that month m sits at index m; it also names the inserted leap month.
    /// </summary>
    private List<string> YUE_NAME_INIT = new List<string>() { "腊", "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };
    /// <summary>
    /// Working copy of YUE_NAME_INIT that SetMonthList edits. Indexes 0 and 12 both hold 腊, and
    /// with no leap month the wheel shows only entries 0 to 11.
    /// </summary>
    List<string> YUE_NAME_LIST = new List<string>() { "腊", "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };

    /// <summary>
    /// Suffix for each hour from 0 to 23. Hours 0 and 23 are 子, and each following pair of hours
    /// shares a name, from 1 and 2 as 丑 up to 21 and 22 as 亥.
    /// </summary>
    private string[] SHI_JIAN_SHI_CHEN = { "子", "丑", "丑", "寅", "寅", "卯", "卯", "辰", "辰", "巳", "巳", "午", "午", "未", "未", "申", "申", "酉", "酉", "戌", "戌", "亥", "亥", "子" };

    /// <summary>
    /// The stored 节气历 year, month and day, parsed in Init. Init's starting position and the
    /// ReturnData button treat them as today.
    /// </summary>
    private int theYear;
    private int theMonth;
    private int theDay;

    /// <summary>
    /// Reply payload parsed by LitJson's JsonMapper from ReturnData. All parts are strings, and
    /// Month is a name such as "五" in 农历 replies but a number in 节气历 replies.
    /// </summary>
    public class DateBean//网络数据适用类
    {
        /// <summary>
        /// May start with a minus sign, which the 农历 year labels write as 前.
        /// </summary>
        public string Year { get; set; }

        public string Month { get; set; }

        public string Day { get; set; }

        // 后台是否闰月
        public bool RYZT { get; set; }
    }

    private static Dictionary<string, int> uk;
}
