/*
 * Builds the pages of a scrolling calendar and a detail panel from server responses, and moves the
 * pager back to the current date. HandleJieQiLi takes a page transform and its ApiResult, replaces
 * the page's day cells with clones of a "day" template, marks holidays from DbData, highlights the
 * device's current date, and wires click handlers that request one day's details through
 * GetMeiRiInfoData. HandleMeiRiInfoData writes those details into the Wnl_* panels and stores
 * GongLiYear, GongLiMonth and GongLiDay. The item callbacks turn a page index into a year and
 * month, either directly or by stepping the shared year, month, IsRun and nlliPage fields from the
 * last loaded page, so they depend on that state being current. The *ToToday methods reset that
 * state and scroll to today's page, and ShowVipDialog with UserGouMaiRiLi handle the purchase path
 * taken when the server returns code 3.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using BDFramework;
using BDFramework.UI;
using BDFramework.ResourceMgr;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using SuperScrollView;

	public partial class Window_MainPage : AWindow
	{
        /// <summary>
        /// Fills one page from a server reply. Code 0 renders the page, 1 opens the login page, 3
        /// scrolls back to today's page and shows the purchase dialog with type 2, and any other
        /// code toasts the server's message.
        /// </summary>
        public void HandleJieQiLi(KeyValuePair<Transform, ApiResult> keyValuePair)
        {
            Transform transform = keyValuePair.Key;
            ApiResult data = keyValuePair.Value;
            switch (data.ReturnCode)
            {
                case 0:
                    JieQiLiShuJuBean jieQiLiShuJuData = JsonMapper.ToObject<JieQiLiShuJuBean>(data.ReturnData);
                    // Keeps only whole weeks: 45 entries become 45 - 45 % 7 = 42, which is six
                    // rows of seven. The first and last entries are indexed below, so the list
                    // must still hold at least one full week after this.
                    List<JieQiLiData> JieQiLiData = jieQiLiShuJuData.Data.Take(jieQiLiShuJuData.Data.Count - jieQiLiShuJuData.Data.Count % 7).ToList();
                    transform.Find("year").GetComponent<Text>().text = jieQiLiShuJuData.ThisY.ToString();
                    transform.Find("month").GetComponent<Text>().text = jieQiLiShuJuData.ThisM.ToString();
                    // Week columns 0 and 6 take the skin color, the same color given below to day
                    // cells whose XQ is 0 or 6.
                    transform.Find("Week/0").GetComponent<Text>().color = this.skinColor;
                    transform.Find("Week/6").GetComponent<Text>().color = this.skinColor;
                    Transform days = transform.Find("Days");

                    // Sets the template's font sizes before any cloning, so every clone starts at
                    // 40 and 30.
                    transform.Find("day/zhu").GetComponent<Text>().fontSize = 40;
                    transform.Find("day/ci").GetComponent<Text>().fontSize = 30;
                    // Unity's Destroy runs at the end of the frame, so the children stay indexable
                    // during this loop. The old cells are gone by the time the click handlers and
                    // the tween callback read days.childCount.
                    for (int i = 0; i < days.childCount; i++)
                    {
                        GameObject.Destroy(days.GetChild(i).gameObject);
                    }

                    // Holds the first cell's year, the page's own year and the last cell's year,
                    // for example "Y-1,Y,Y" for a page that starts in the previous year. Together
                    // with the matching month list, this covers every date the page can show.
                    string years = string.Join(",", new int[] {
                            JieQiLiData[0].GLRQ.Year,
                            jieQiLiShuJuData.ThisY,
                            JieQiLiData[JieQiLiData.Count - 1].GLRQ.Year
                        });
                    string months = string.Join(",", new int[] {
                            JieQiLiData[0].GLRQ.Month,
                            jieQiLiShuJuData.ThisM,
                            JieQiLiData[JieQiLiData.Count - 1].GLRQ.Month,
                        });
                    // Fetches the holiday rows once per page. Each cell then searches this list
                    // for an exact year, month and day match.
                    List<GuoJiaFaDingJIaRi> dingJIaRis = DbData.GetGuoJiaFaDingJIaRi(years, months);
                    for (int i = 0; i < JieQiLiData.Count; i++)
                    {
                        // Each clone is activated explicitly, whatever the template's state.
                        // SetParent with false keeps the clone's local layout values.
                        var dayCell = GameObject.Instantiate(transform.Find("day"));
                        dayCell.gameObject.SetActive(true);
                        dayCell.SetParent(days, false);


                        Text zhu = dayCell.Find("zhu").GetComponent<Text>();
                        Text ci = dayCell.Find("ci").GetComponent<Text>();
                        // Find returns the first matching row, or null when the date has no
                        // holiday entry, in which case "xiu" stays as the template left it.
                        GuoJiaFaDingJIaRi sample = dingJIaRis.Find((GuoJiaFaDingJIaRi F) => F.JRN == JieQiLiData[i].GLRQ.Year && F.JRY == JieQiLiData[i].GLRQ.Month && F.JRR == JieQiLiData[i].GLRQ.Day);
                        if (sample != null)
                        {
                            dayCell.Find("xiu").gameObject.SetActive(true);
                            // JRZT equal to 1 picks the "ban" sprites and any other value picks
                            // the "xiu" sprites. SFBY then chooses the "_this" or "_no" variant.
                            if (sample.JRZT == 1)
                            {
                                if (JieQiLiData[i].SFBY)
                                {
                                    dayCell.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_ban_this");
                                }
                                else
                                {
                                    dayCell.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_ban_no");
                                }
                            }
                            else
                            {
                                if (JieQiLiData[i].SFBY)
                                {
                                    dayCell.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_xiu_this");
                                }
                                else
                                {
                                    dayCell.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_xiu_no");
                                }
                            }
                        }
                        // zhu always shows RGZ. ci shows JQMC when it is non-empty and the day
                        // number otherwise, in both branches below.
                        zhu.text = JieQiLiData[i].GZJN.RGZ;
                        // Cells with SFBY keep their colors, except that weekend columns and JQMC
                        // names take the skin color. All other cells are greyed.
                        if (JieQiLiData[i].SFBY)
                        {
                            if (JieQiLiData[i].XQ == 0 || JieQiLiData[i].XQ == 6)
                            {
                                zhu.color = skinColor;
                            }
                            if (JieQiLiData[i].JQMC == null || JieQiLiData[i].JQMC.Length == 0)
                            {
                                ci.text = JieQiLiData[i].GLRQ.Day.ToString();
                            }
                            else
                            {
                                ci.text = JieQiLiData[i].JQMC;
                                ci.color = skinColor;
                            }
                        }
                        else
                        {
                            zhu.color = CommonUtil.HexToColor("bcbcbc");
                            ci.color = CommonUtil.HexToColor("bcbcbc");
                            if (JieQiLiData[i].JQMC == null || JieQiLiData[i].JQMC.Length == 0)
                            {
                                ci.text = JieQiLiData[i].GLRQ.Day.ToString();
                            }
                            else
                            {
                                ci.text = JieQiLiData[i].JQMC;
                            }
                        }

                        // Compares against the device clock. The match gets an "ffbc00" background
                        // and white text, which overrides the colors set above, and it requests
                        // that day's details. Because GetMeiRiInfoData skips repeats, redrawing
                        // today's page does not send a second request.
                        if (JieQiLiData[i].GLRQ.Year == DateTime.Now.Year)
                        {
                            if (JieQiLiData[i].GLRQ.Month == DateTime.Now.Month)
                            {
                                if (JieQiLiData[i].GLRQ.Day == DateTime.Now.Day)
                                {
                                    dayCell.GetComponent<Image>().color = CommonUtil.HexToColor("ffbc00");
                                    zhu.color = CommonUtil.HexToColor("ffffff");
                                    ci.color = CommonUtil.HexToColor("ffffff");
                                    GetMeiRiInfoData(JieQiLiData[i].GLRQ.Year, JieQiLiData[i].GLRQ.Month, JieQiLiData[i].GLRQ.Day);
                                }
                            }
                        }

                        // The cell index is passed as the event argument and read back as j. A
                        // lambda that used i directly would share one loop variable and see its
                        // final value. JieQiLiData and days are captured per call, so each page's
                        // handlers stay bound to their own page.
                        dayCell.GetComponent<UIMessageButton>().AddClickEvent((object o) =>
                        {
                            int j = (int)o;
                            this.GetMeiRiInfoData(JieQiLiData[j].GLRQ.Year, JieQiLiData[j].GLRQ.Month, JieQiLiData[j].GLRQ.Day);
                            // Finds this page among the shown pages. On this page, the clicked
                            // cell gets the "biankuang" border unless it is today, which keeps its
                            // highlight color without a border, and every other cell loses its
                            // sprite. On every other shown page, all cells are cleared, so at most
                            // one border is visible.
                            int itemIndex = mScrollViewRiLi.GetIndexInShownItemList(transform.GetComponent<LoopListViewItem2>());
                            for (int l = 0; l < mScrollViewRiLi.ShownItemCount; l++)
                            {
                                LoopListViewItem2 listItemUI = mScrollViewRiLi.GetShownItemByIndex(l);
                                if (l == itemIndex)
                                {
                                    //此处处理当前点击项
                                    for (int k = 0; k < days.childCount; k++)
                                    {
                                        // k indexes both JieQiLiData and the children of days,
                                        // which relies on the cells having been added in list
                                        // order.
                                        if (j == k)
                                        {
                                            if (JieQiLiData[k].GLRQ.Year != DateTime.Now.Year || JieQiLiData[k].GLRQ.Month != DateTime.Now.Month || JieQiLiData[k].GLRQ.Day != DateTime.Now.Day)
                                            {
                                                days.GetChild(k).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                                            }
                                        }
                                        else
                                        {
                                            days.GetChild(k).GetComponent<Image>().sprite = null;
                                        }

                                    }
                                }
                                else
                                {
                                    Transform rowDays = listItemUI.transform.Find("Days");
                                    for (int k = 0; k < rowDays.childCount; k++)
                                    {
                                        rowDays.GetChild(k).GetComponent<Image>().sprite = null;
                                    }
                                }
                            }
                        }, i);

                        // Only the first row is checked. A cell whose ci text is in jieqiList
                        // stores its date in the page's glyear, glmonth and glday texts, which the
                        // tween callback below parses. If several cells match, the last one wins.
                        // If none match, the fields keep their earlier text.
                        if (i < 7 && jieqiList.Contains(ci.text))
                        {
                            transform.Find("glyear").GetComponent<Text>().text = JieQiLiData[i].GLRQ.Year.ToString();
                            transform.Find("glmonth").GetComponent<Text>().text = JieQiLiData[i].GLRQ.Month.ToString();
                            transform.Find("glday").GetComponent<Text>().text = JieQiLiData[i].GLRQ.Day.ToString();
                        }
                    }
                    // Runs only for the currently chosen page, where ThisY equals the year text
                    // and ThisM equals the 1-based position of the month text in diZhiList (the
                    // first name gives 1).
                    if (jieQiLiShuJuData.ThisY == int.Parse(text_ChooseYear.text) && jieQiLiShuJuData.ThisM == diZhiList.ToList().IndexOf(text_ChooseMonth.text) + 1)
                    {
                        // A zero rotation lasting 0.1 s serves only as a delay. Its OnComplete
                        // runs after the destroyed cells have left days, so childCount counts only
                        // the new cells.
                        this.Transform.DORotate(new Vector3(0f, 0f, 0f), 0.1f, RotateMode.Fast).OnComplete(() =>
                        {
                            // Height is 100 per week row plus 60. For 42 cells this gives 42 / 7 *
                            // 100 + 60 = 660.
                            mScrollViewRiLi.GetComponent<RectTransform>().sizeDelta = new Vector2(720, days.childCount / 7 * 100 + 60);
                            int JieQiYear = int.Parse(transform.transform.Find("glyear").GetComponent<Text>().text);
                            int JieQiMonth = int.Parse(transform.transform.Find("glmonth").GetComponent<Text>().text);
                            int JieQiDay = int.Parse(transform.transform.Find("glday").GetComponent<Text>().text);
                            GetMeiRiInfoData(JieQiYear, JieQiMonth, JieQiDay);
                            // Puts the border on the first-row cell or cells matched above and
                            // clears every other cell. GetChild(1) reads the cell's second child,
                            // so this relies on the template's child order matching the "ci" text.
                            for (int i = 0; i < days.childCount; i++)
                            {
                                if (i < 7 && jieqiList.Contains(days.GetChild(i).GetChild(1).GetComponent<Text>().text))
                                {
                                    days.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                                }
                                else
                                {
                                    days.GetChild(i).GetComponent<Image>().sprite = null;
                                }
                            }
                        });
                    }
                    break;
                case 1:
                    CommonUtil.NextPage("LoginRegisterPage");
                    break;
                case 3:
                    this.JieQiLiToToday();
                    ShowVipDialog(Transform, data.ReturnMessage, 2);
                    break;
                default:
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
            }
        }

        /// <summary>
        /// Sends the POST only when the date differs from the one last requested. The key is stored
        /// even when it is unchanged.
        /// </summary>
        private void GetMeiRiInfoData(int year, int month, int day)
        {
            // The parts are joined with separators, so 2027-1-21 and 2027-12-1 stay apart.
            string request = year + "-" + month + "-" + day;
            if (SHANG_CI_QING_QIU != request)
            {
                HttpHelper.instance.RequestPost("rl/GetRiLiInfoByRiQi", string.Format("year={0}&month={1}&day={2}", year, month, day));
            }
            SHANG_CI_QING_QIU = request;
        }

        /// <summary>
        /// On code 0, parses the day's details and fills the panels. On any other code, toasts the
        /// message.
        /// </summary>
        public void HandleMeiRiInfoData(ApiResult data)
        {
            switch (data.ReturnCode)
            {
                case 0:
                    MeiRiInfoModel riInfo = JsonMapper.ToObject<MeiRiInfoModel>(data.ReturnData);
                    // CDXX entries are shown one per line. The layout is rebuilt at once so that
                    // the content size reflects the new text in this frame.
                    Wnl_ChaoDai.transform.Find("Text").GetComponent<Text>().text = string.Join("\r\n", riInfo.CDXX);

                    LayoutRebuilder.ForceRebuildLayoutImmediate(ScrollViewContent.GetComponent<RectTransform>());

                    Wnl_GongLi_Info.transform.Find("date").GetComponent<Text>().text = string.Format("公历{0}月{1}日", riInfo.GLSJ.GLRQ.Month, riInfo.GLSJ.GLRQ.Day);
                    Wnl_GongLi_Info.transform.Find("year").GetComponent<Text>().text = string.Format("{0}年", riInfo.GLSJ.GLRQ.Year);
                    // When DQJQ.SLTS is 0 or less, both the name and the day count come from SGJQ;
                    // otherwise both come from DQJQ.
                    Wnl_GongLi_Info.transform.Find("xiangxi").GetComponent<Text>().text = string.Format("{0}第{1}天     {2}", riInfo.GLSJ.DQJQ.SLTS <= 0 ? riInfo.GLSJ.SGJQ.JQMC : riInfo.GLSJ.DQJQ.JQMC, riInfo.GLSJ.DQJQ.SLTS <= 0 ? riInfo.GLSJ.SGJQ.SLTS : riInfo.GLSJ.DQJQ.SLTS, riInfo.GLSJ.QSEWH);
                    Wnl_GongLi_Info.transform.Find("xingzuo").GetComponent<Text>().text = riInfo.GLSJ.XZ;
                    Wnl_GongLi_Info.transform.Find("jieqi1").GetComponent<Text>().text = string.Format("实历{0}", riInfo.GLSJ.DQJQ.JQMC);
                    // {1:00} pads to two digits, so a month of 3 prints as "03".
                    Wnl_GongLi_Info.transform.Find("jieqi1/Text").GetComponent<Text>().text = string.Format("{0}年{1:00}月{2:00}日", riInfo.GLSJ.DQJQ.SLJJ.Year, riInfo.GLSJ.DQJQ.SLJJ.Month, riInfo.GLSJ.DQJQ.SLJJ.Day);
                    Wnl_GongLi_Info.transform.Find("jieqi2").GetComponent<Text>().text = string.Format("实历{0}", riInfo.GLSJ.XGJQ.JQMC);
                    Wnl_GongLi_Info.transform.Find("jieqi2/Text").GetComponent<Text>().text = string.Format("{0}年{1:00}月{2:00}日", riInfo.GLSJ.XGJQ.SLJJ.Year, riInfo.GLSJ.XGJQ.SLJJ.Month, riInfo.GLSJ.XGJQ.SLJJ.Day);
                    Wnl_GongLi_Info.transform.Find("jieqi3").GetComponent<Text>().text = string.Format("公历{0}", riInfo.GLSJ.DQJQ.JQMC);
                    Wnl_GongLi_Info.transform.Find("jieqi3/Text").GetComponent<Text>().text = string.Format("{0}年{1:00}月{2:00}日 {3:00}时{4:00}分{5:00}秒", riInfo.GLSJ.DQJQ.JJSJ.Year, riInfo.GLSJ.DQJQ.JJSJ.Month, riInfo.GLSJ.DQJQ.JJSJ.Day, riInfo.GLSJ.DQJQ.JJSJ.Hour, riInfo.GLSJ.DQJQ.JJSJ.Minute, riInfo.GLSJ.DQJQ.JJSJ.Second);
                    Wnl_GongLi_Info.transform.Find("jieqi4").GetComponent<Text>().text = string.Format("公历{0}", riInfo.GLSJ.XGJQ.JQMC);
                    Wnl_GongLi_Info.transform.Find("jieqi4/Text").GetComponent<Text>().text = string.Format("{0}年{1:00}月{2:00}日 {3:00}时{4:00}分{5:00}秒", riInfo.GLSJ.XGJQ.JJSJ.Year, riInfo.GLSJ.XGJQ.JJSJ.Month, riInfo.GLSJ.XGJQ.JJSJ.Day, riInfo.GLSJ.XGJQ.JJSJ.Hour, riInfo.GLSJ.XGJQ.JJSJ.Minute, riInfo.GLSJ.XGJQ.JJSJ.Second);


                    // Keeps the shown date in fields so that other members can read it.
                    this.GongLiYear = riInfo.GLSJ.GLRQ.Year;
                    this.GongLiMonth = riInfo.GLSJ.GLRQ.Month;
                    this.GongLiDay = riInfo.GLSJ.GLRQ.Day;
                    // The panel is hidden when NLSJ is null. Otherwise every field is refilled,
                    // and RYZT adds the "闰" prefix to the month.
                    if (riInfo.NLSJ != null)
                    {
                        Wnl_NongLi_Info.gameObject.SetActive(true);
                        Wnl_NongLi_Info.transform.Find("date").GetComponent<Text>().text = string.Format("农历{0}{1}月{2}", riInfo.NLSJ.NLRQ.RYZT ? "闰" : string.Empty, riInfo.NLSJ.NLRQ.NLY, riInfo.NLSJ.NLRQ.NLR);
                        Wnl_NongLi_Info.transform.Find("year").GetComponent<Text>().text = string.Format("{0}年", riInfo.NLSJ.NLRQ.NLN);
                        Wnl_NongLi_Info.transform.Find("xiangxi").GetComponent<Text>().text = string.Format("{0}     {1}天", riInfo.NLSJ.DXY, riInfo.NLSJ.YTS);
                        Wnl_NongLi_Info.transform.Find("bazi").GetComponent<Text>().text = string.Format("{0}年 {1}月  {2}日", riInfo.NLSJ.GZJN.NGZ, riInfo.NLSJ.GZJN.YGZ, riInfo.NLSJ.GZJN.RGZ);
                        // Cuts text longer than 25 characters to 25 and appends "...". A
                        // 30-character string shows its first 25 characters, and one of 25 or
                        // fewer is shown unchanged.
                        Wnl_NongLi_Info.transform.Find("yi").GetComponent<Text>().text = riInfo.NLSJ.JRY.Length > 25 ? riInfo.NLSJ.JRY.Substring(0, 25) + "..." : riInfo.NLSJ.JRY;
                        Wnl_NongLi_Info.transform.Find("ji").GetComponent<Text>().text = riInfo.NLSJ.JRJ.Length > 25 ? riInfo.NLSJ.JRJ.Substring(0, 25) + "..." : riInfo.NLSJ.JRJ;
                        Wnl_NongLi_Info.transform.Find("sanjiusanfu").GetComponent<Text>().text = riInfo.NLSJ.SJSF;
                    }
                    else
                    {
                        Wnl_NongLi_Info.gameObject.SetActive(false);
                    }

                    // Like the panel above, this one is hidden when JQLSJ is null and refilled in
                    // full otherwise.
                    if (riInfo.JQLSJ != null)
                    {
                        Wnl_JieQiLi_Info.gameObject.SetActive(true);
                        Wnl_JieQiLi_Info.transform.Find("date").GetComponent<Text>().text = string.Format("节气历{0}月{1}日", riInfo.JQLSJ.JQLSJ.JQY, riInfo.JQLSJ.JQLSJ.JQR);
                        Wnl_JieQiLi_Info.transform.Find("year").GetComponent<Text>().text = string.Format("{0}年", riInfo.JQLSJ.JQLSJ.JQN);
                        Wnl_JieQiLi_Info.transform.Find("xiangxi").GetComponent<Text>().text = string.Format("{0}     {1}", riInfo.JQLSJ.SX, riInfo.JQLSJ.YJ);
                        Wnl_JieQiLi_Info.transform.Find("bazi").GetComponent<Text>().text = string.Format("{0}年  {1}月  {2}日", riInfo.JQLSJ.GZJN.NGZ, riInfo.JQLSJ.GZJN.YGZ, riInfo.JQLSJ.GZJN.RGZ);
                        Wnl_JieQiLi_Info.transform.Find("zhengshouS/Text").GetComponent<Text>().text = riInfo.JQLSJ.SGZS;
                        // SFZR picks one of two fixed labels, followed by the JGTS day count in
                        // parentheses.
                        Wnl_JieQiLi_Info.transform.Find("shifouzhirun/Text").GetComponent<Text>().text = (riInfo.JQLSJ.SFZR ? "有置闰" : "无置闰") + string.Format("（上下正授间隔{0}天）", riInfo.JQLSJ.JGTS);
                        Wnl_JieQiLi_Info.transform.Find("zhengshouX/Text").GetComponent<Text>().text = riInfo.JQLSJ.XGZS;
                        Wnl_JieQiLi_Info.transform.Find("zhirenfa").GetComponent<Text>().text = "置闰法：" + riInfo.JQLSJ.ZRF + string.Format("（{0}）", riInfo.JQLSJ.CSJQ);
                        Wnl_JieQiLi_Info.transform.Find("chaibufa").GetComponent<Text>().text = "拆补法：" + riInfo.JQLSJ.CBF;
                        Wnl_JieQiLi_Info.transform.Find("maoshanfa").GetComponent<Text>().text = "茅山法：" + riInfo.JQLSJ.MSF;
                    }
                    else
                    {
                        Wnl_JieQiLi_Info.gameObject.SetActive(false);
                    }
                    break;
                default:
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
            }
        }

        /// <summary>
        /// Builds the dialog only when vipDialog is null, so message and type are bound only at
        /// creation. Unity's overloaded == treats a destroyed object as null, so after either
        /// closing path destroys the dialog, the next call builds a fresh one. The HuiYuan button
        /// opens a page without closing the dialog.
        /// </summary>
        public void ShowVipDialog(Transform transform, string message, int type)
        {
            if (vipDialog == null)
            {
                vipDialog = GameObject.Instantiate(BResources.Load<GameObject>($"PrefabCommon", "VipDialog"));
                vipDialog.transform.SetParent(transform, false);
                vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = message;
                vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    // Sends the purchase request with the captured type, then closes the dialog.
                    this.UserGouMaiRiLi(type);
                    UnityEngine.Object.Destroy(vipDialog);
                });
                vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    CommonUtil.NextPage("HuiYuanOrder");
                });
                vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    UnityEngine.Object.Destroy(vipDialog);
                });
            }
        }

        public void UserGouMaiRiLi(int type)
        {
            // sbType is 1 on Android and 2 on any other platform. zfType is always sent as 0.
            int sbtype = Application.platform == RuntimePlatform.Android ? 1 : 2;
            HttpHelper.instance.RequestPost("rl/UserGouMaiRiLi", string.Format("uid={0}&rlType={1}&zfType={2}&sbType={3}", UserData.instance.UserId, type, 0, sbtype));
        }

        public void HandleUserGouMaiRiLi(ApiResult data)
        {
            switch (data.ReturnCode)
            {
                case 0:
                    CommonUtil.Toast(data.ReturnMessage);
                    // On success, ReturnData is read as the new Yuanbao balance.
                    UserData.instance.Yuanbao = int.Parse(data.ReturnData);
                    break;
                default:
                    CommonUtil.Toast(data.ReturnMessage);
                    break;
            }
        }

        /// <summary>
        /// The page index is (4712 + year) * 12 + month - 1, the inverse of OnGongLiGetItemByIndex.
        /// For year Y and month 3, this gives (4712 + Y) * 12 + 2. Dividing by 12 and subtracting
        /// 4712 gives back Y, and 2 % 12 + 1 gives back 3.
        /// </summary>
        private void GongLiToToday()
        {
            text_ChooseYear.text = DateTime.Now.Year.ToString();
            text_ChooseMonth.text = DateTime.Now.Month.ToString();
            toItemType = false;
            mScrollViewRiLi.MovePanelToItemIndex((4712 + DateTime.Now.Year) * 12 + DateTime.Now.Month - 1, 0, 1);
        }

        /// <summary>
        /// Picks the first init record whose KSSJ to JSSJ range contains today, then that record's
        /// BYRLSJ entry for today's date, and reads NLN and NLY from it.
        /// </summary>
        private void NongLiToToday()
        {
            DateTime newDT = DateTime.Now;
            var find = nlInitList.MyWhere((NongLiInitData W) => W.KSSJ.Date <= newDT.Date && W.JSSJ >= newDT.Date);
            var initData = find.FirstOrDefault();
            var sample = initData.BYRLSJ.Find((GongNongLiShuJuBean F) => F.GLRQ.Year == newDT.Year && F.GLRQ.Month == newDT.Month && F.GLRQ.Day == newDT.Day);
            this.year = int.Parse(sample.NLRQ.NLN);
            // The month is the 1-based position of NLY in YUE_NAME.
            this.month = YUE_NAME.IndexOf(sample.NLRQ.NLY) + 1;
            string yearStr = year.ToString();
            string setYear = string.Empty;
            // Maps each digit of the year through NIAN_NAME and each '-' to "前". For example, -12
            // becomes "前" followed by NIAN_NAME[1] and NIAN_NAME[2].
            for (int i = 0; i < yearStr.Length; i++)
            {
                if (yearStr[i].ToString() == "-")
                {
                    setYear += "前";
                }
                else
                {
                    setYear += NIAN_NAME[int.Parse(yearStr[i].ToString())];
                }
            }
            text_ChooseYear.text = setYear;
            text_ChooseMonth.text = sample.NLRQ.NLY;
            // nlliPage, year and month together form the reference point from which
            // OnNongLiGetItemByIndex steps, so they are set before the scroll that triggers it.
            this.nlliPage = year * 12 + DbData.GetRunNianCount(DateTime.Now.Year) + month - 1;
            toItemType = false;
            mScrollViewRiLi.MovePanelToItemIndex(this.nlliPage, 0, 1);
        }

        /// <summary>
        /// Finds today's entry the same way as NongLiToToday, but reads the year and month from JQN
        /// and JQY.
        /// </summary>
        private void JieQiLiToToday()
        {
            DateTime newDT = DateTime.Now;
            var find = jqlInitList.MyWhere((JieQiLiInitData W) => W.KSSJ.Date <= newDT.Date && W.JSSJ >= newDT.Date);
            var initData = find.FirstOrDefault();
            var sample = initData.BYRLSJ.Find((JieQiLiData F) => F.GLRQ.Year == newDT.Year && F.GLRQ.Month == newDT.Month && F.GLRQ.Day == newDT.Day);
            this.year = int.Parse(sample.JQLSJ.JQN);
            this.month = int.Parse(sample.JQLSJ.JQY);

            // The page index is year * 12 + month - 1. The month text is diZhiList[month - 1],
            // which the check in HandleJieQiLi maps back with IndexOf + 1.
            this.nlliPage = year * 12 + month - 1;
            text_ChooseYear.text = year.ToString();
            // The same diZhiList lookup lets HandleJieQiLi recognise this page as the chosen one.
            text_ChooseMonth.text = diZhiList[month - 1];
            Debug.LogError("当前节气年******" + year + "******当前节气月" + month);
            toItemType = false;
            mScrollViewRiLi.MovePanelToItemIndex(this.nlliPage, 0, 1);
        }

        /// <summary>
        /// Returns no item while IsInit is set or when the index is outside 0 to mPageCount - 1.
        /// Otherwise it decodes the index into the shared year and month fields and loads day 1 of
        /// that month into a new item.
        /// </summary>
        LoopListViewItem2 OnGongLiGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            if (IsInit)
            {
                return null;
            }
            if (pageIndex < 0 || pageIndex >= mPageCount)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            // For example, pageIndex = (4712 + Y) * 12 + 2 gives year Y and month 3.
            this.year = pageIndex / 12 - 4712;
            this.month = pageIndex % 12 + 1;
            GetGongLi(year, month, 1, item);
            Debug.LogError("准备加载" + year + " --- " + month + " --- " + pageIndex);
            return item;
        }

        /// <summary>
        /// Unlike the direct mapping above, this callback reaches the requested page by stepping
        /// from nlliPage with the shared year, month and IsRun fields. A wrong nlliPage therefore
        /// yields a wrong month.
        /// </summary>
        LoopListViewItem2 OnNongLiGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            if (IsInit)
            {
                return null;
            }
            if (pageIndex < 0 || pageIndex >= mPageCount)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("Item");
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            // Asking for the same page again reloads it from the current state without stepping.
            if (this.nlliPage == pageIndex)
            {
                this.nlliPage = pageIndex;
                GetNongLi(year, month, 1, IsRun, item);
                Debug.LogError("←---------等--------不动准备加载" + year + " --- " + month + " --- " + this.IsRun + " --- " + pageIndex);
                return item;
            }
            // The code treats a yue of 0 as a year with no month to repeat; any other value is the
            // month that gets an IsRun page after it.
            int yue = DbData.GetIsRunYue(year);
            // Moves forward one page per step. If IsRun is clear and month equals yue, the next
            // page is the IsRun version of the same month. Otherwise the month advances, rolling
            // 12 to 1 and loading the next year's yue. From an IsRun page, the month advances and
            // IsRun clears. With yue = 4, starting at month 4 with IsRun clear, two steps reach 4
            // with IsRun set, then 5 with IsRun clear.
            if (this.nlliPage < pageIndex)
            {
                for (int i = 0; i < pageIndex - this.nlliPage; i++)
                {
                    if (IsRun == false)
                    {
                        if (yue != 0 && yue == month)
                        {
                            IsRun = true;
                        }
                        else
                        {
                            if (month + 1 > 12)
                            {
                                year++;
                                yue = DbData.GetIsRunYue(year);
                            }
                            month = month + 1 > 12 ? 1 : month + 1;
                        }
                    }
                    else
                    {
                        if (month + 1 > 12)
                        {
                            year++;
                            yue = DbData.GetIsRunYue(year);
                        }
                        month = month + 1 > 12 ? 1 : month + 1;
                        IsRun = false;
                    }
                }
                Debug.LogError("---------加--------向左←-------" + year + "--------" + month + "--------" + this.IsRun);
            }
            else
            {
                // Moves back one page per step. From an IsRun page, only IsRun clears and the
                // month stays. Otherwise the month decreases, and IsRun is set when the new month
                // equals yue. With yue = 4, starting at month 5, one step gives 4 with IsRun set
                // and the next gives 4 with IsRun clear. isBig stays true after the first wrap
                // from 1 to 12 in a call, and that branch decreases the month before checking it
                // against the new year's yue.
                bool isBig = false;
                for (int i = 0; i < this.nlliPage - pageIndex; i++)
                {
                    if (IsRun == false)
                    {
                        if (month - 1 < 1)
                        {
                            year--;
                            yue = DbData.GetIsRunYue(year);
                            isBig = true;
                        }
                        if (isBig)
                        {
                            month = month - 1 < 1 ? 12 : month - 1;
                            if (yue != 0 && yue == month)
                            {
                                IsRun = true;
                            }
                        }
                        else
                        {
                            if (yue != 0 && yue == month - 1)
                            {
                                IsRun = true;
                            }
                            month = month - 1 < 1 ? 12 : month - 1;
                        }
                    }
                    else
                    {
                        IsRun = false;
                    }
                }
                Debug.LogError("---------减--------向右→-------" + year + "--------" + month + "--------" + this.IsRun);
            }
            // Records the page just reached, so the next call steps from here.
            this.nlliPage = pageIndex;
            GetNongLi(year, month, 1, IsRun, item);
            Debug.LogError("准备加载" + year + " --- " + month + " --- " + pageIndex);
            return item;
        }
    }
