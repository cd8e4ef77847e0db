/*
 * Builds the month grids of a calendar scroll list from server replies, in a Gregorian-led layout
 * (HandleGongLi) and a lunar-led layout (HandleNongLi), and posts the requests for lunar and JieQi
 * month data. Each handler takes a Transform paired with an ApiResult, reads the JSON payload with
 * LitJson, trims the day list to whole weeks, and rebuilds that item's Days children from its
 * hidden "day" template. Days that match rows from DbData.GetGuoJiaFaDingJIaRi get a marker.
 * Clicking a cell loads that date through GetMeiRiInfoData and moves the "biankuang" frame to it,
 * clearing frames in every other shown item of mScrollViewRiLi. When the filled month is the one
 * chosen in text_ChooseYear and text_ChooseMonth, a 0.1 second DOTween runs first, then the list
 * is resized and a default day is loaded and framed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using SuperScrollView;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Date Choose 页面
/// </summary>
public partial class Window_MainPage : AWindow
{
    /// <summary>
    /// 处理公历接口返回
    /// </summary>
    /// <param name="keyValuePair"></param>
    public void HandleGongLi(KeyValuePair<Transform, ApiResult> keyValuePair)
    {
        // The key is the list item whose "year", "month", "Week", "Days" and "day" children are
        // filled; the value holds the return code, message and JSON payload.
        var transform = keyValuePair.Key;
        var apiResult = keyValuePair.Value;

        // Code 0 fills the grid, 1 opens the login page, 3 resets to today and shows the VIP
        // dialog, and any other code shows the message as a toast.
        switch (apiResult.ReturnCode)
        {
            case 0:
                // JsonMapper.ToObject maps the ReturnData JSON onto GlData, whose Data list holds
                // one GongNongLiShuJuBean per grid cell.
                var glData = JsonMapper.ToObject<GlData>(apiResult.ReturnData);

                // Keeps only whole rows of seven: 44 entries become 44 - 44 % 7 = 42, six full
                // weeks. Fewer than seven entries leave the list empty.
                List<GongNongLiShuJuBean> glshuJuBeans = glData.Data.Take(glData.Data.Count - glData.Data.Count % 7).ToList();

                transform.Find("year").GetComponent<Text>().text = glData.ThisY.ToString();
                transform.Find("month").GetComponent<Text>().text = glData.ThisM.ToString();
                // The header labels named 0 and 6 get the skin color, matching the XQ values 0 and
                // 6 that color day numbers below.
                transform.Find("Week/0").GetComponent<Text>().color = skinColor;
                transform.Find("Week/6").GetComponent<Text>().color = skinColor;
                Transform days = transform.Find("Days");
                // Destroy only takes effect later in the frame, so the children keep their indices
                // during this loop and indexing by i reaches every old cell.
                for (int i = 0; i < days.childCount; i++)
                {
                    UnityEngine.Object.Destroy(days.GetChild(i).gameObject);
                }
                // Joins the years of the first cell, the shown month and the last cell, e.g. a
                // grid from 2023-12-31 to 2024-02-10 for January 2024 gives "2023,2024,2024" and
                // months "12,1,2".
                string strNian = string.Join(",", new int[] { glshuJuBeans[0].GLRQ.Year, glData.ThisY, glshuJuBeans[glshuJuBeans.Count - 1].GLRQ.Year });
                string strYue = string.Join(",", new int[] { glshuJuBeans[0].GLRQ.Month, glData.ThisM, glshuJuBeans[glshuJuBeans.Count - 1].GLRQ.Month });

                // The returned rows are matched per cell below on JRN, JRY and JRR against the
                // cell's Gregorian date.
                List<GuoJiaFaDingJIaRi> guoJiaFaDingJIaRis = DbData.GetGuoJiaFaDingJIaRi(strNian, strYue);

                for (int i = 0; i < glshuJuBeans.Count; i++)
                {
                    // Each cell is a clone of the inactive "day" template, activated and placed
                    // under Days.
                    Transform dayItem = GameObject.Instantiate(transform.Find("day"));
                    dayItem.gameObject.SetActive(true);
                    // Passing false keeps the clone's local layout values instead of preserving
                    // its world position.
                    dayItem.SetParent(days, false);
                    // In this layout "zhu" shows the Gregorian day number and "ci" shows the lunar
                    // day or the JR text.
                    Text glrq = dayItem.Find("zhu").GetComponent<Text>();
                    Text nlrq = dayItem.Find("ci").GetComponent<Text>();

                    // List.Find returns the first matching row, or null when the date has no
                    // entry, in which case "xiu" is left as the template has it.
                    GuoJiaFaDingJIaRi guoJiaFaDingJIaRi = guoJiaFaDingJIaRis.Find(F => F.JRN == glshuJuBeans[i].GLRQ.Year && F.JRY == glshuJuBeans[i].GLRQ.Month && F.JRR == glshuJuBeans[i].GLRQ.Day);
                    if (guoJiaFaDingJIaRi != null)
                    {
                        dayItem.Find("xiu").gameObject.SetActive(true);
                        // JRZT 1 picks a "ban" sprite and any other value a "xiu" sprite; SFBY
                        // then picks the "_this" or "_no" variant.
                        if (guoJiaFaDingJIaRi.JRZT == 1)
                        {
                            if (glshuJuBeans[i].SFBY)
                            {
                                dayItem.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_ban_this");
                            }
                            else
                            {
                                dayItem.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_ban_no");
                            }
                        }
                        else
                        {
                            if (glshuJuBeans[i].SFBY)
                            {
                                dayItem.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_xiu_this");
                            }
                            else
                            {
                                dayItem.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_xiu_no");
                            }
                        }
                    }

                    glrq.text = glshuJuBeans[i].GLRQ.Day.ToString();
                    // Cells with SFBY true keep normal colors; others are greyed with bcbcbc, text
                    // and secondary line alike.
                    if (glshuJuBeans[i].SFBY)
                    {
                        if (glshuJuBeans[i].XQ == 0 || glshuJuBeans[i].XQ == 6)
                        {
                            glrq.color = skinColor;
                        }
                        // A non-empty JR replaces the lunar day text and is drawn in the skin
                        // color; null and empty JR both fall back to NLRQ.NLR.
                        if (glshuJuBeans[i].JR == null || glshuJuBeans[i].JR.Length == 0)
                        {
                            nlrq.text = glshuJuBeans[i].NLRQ.NLR;
                        }
                        else
                        {
                            nlrq.text = glshuJuBeans[i].JR;
                            nlrq.color = skinColor;
                        }
                    }
                    else
                    {
                        // The grey branch sets the same secondary text as above but never applies
                        // the skin color, even on weekends.
                        glrq.color = CommonUtil.HexToColor("bcbcbc");
                        nlrq.color = CommonUtil.HexToColor("bcbcbc");
                        if (glshuJuBeans[i].JR == null || glshuJuBeans[i].JR.Length == 0)
                        {
                            nlrq.text = glshuJuBeans[i].NLRQ.NLR;
                        }
                        else
                        {
                            nlrq.text = glshuJuBeans[i].JR;
                        }
                    }

                    // Only the cell equal to today's date gets the ffbc00 background and white
                    // text, overriding the colors set above, and its detail is requested while the
                    // grid is built.
                    if (glshuJuBeans[i].GLRQ.Year == DateTime.Now.Year)
                    {
                        if (glshuJuBeans[i].GLRQ.Month == DateTime.Now.Month)
                        {
                            if (glshuJuBeans[i].GLRQ.Day == DateTime.Now.Day)
                            {
                                dayItem.GetComponent<Image>().color = CommonUtil.HexToColor("ffbc00");
                                glrq.color = CommonUtil.HexToColor("ffffff");
                                nlrq.color = CommonUtil.HexToColor("ffffff");
                                GetMeiRiInfoData(glshuJuBeans[i].GLRQ.Year, glshuJuBeans[i].GLRQ.Month, glshuJuBeans[i].GLRQ.Day);
                            }
                        }
                    }
                    // The loop index goes in as the event argument and comes back as o, so each
                    // handler knows its own cell; capturing i directly would give every handler
                    // the value i ends with.
                    dayItem.GetComponent<UIMessageButton>().AddClickEvent((o) =>
                     {
                         int index = (int)o;
                         GetMeiRiInfoData(glshuJuBeans[index].GLRQ.Year, glshuJuBeans[index].GLRQ.Month, glshuJuBeans[index].GLRQ.Day);
                         // Position of this grid's list item among the items the loop list
                         // currently shows, used to tell it apart from the others.
                         int idx = mScrollViewRiLi.GetIndexInShownItemList(transform.GetComponent<LoopListViewItem2>());
                         for (int k = 0; k < mScrollViewRiLi.ShownItemCount; k++)
                         {
                             LoopListViewItem2 listItem = mScrollViewRiLi.GetShownItemByIndex(k);
                             // In this grid only the clicked cell can carry the frame; every other
                             // cell's sprite is cleared.
                             if (k == idx)
                             {
                                 for (int j = 0; j < days.childCount; j++)
                                 {
                                     if (index == j)
                                     {
                                         // Today's cell is left without a frame, since it is
                                         // already marked by its yellow background.
                                         if (glshuJuBeans[j].GLRQ.Year != DateTime.Now.Year || glshuJuBeans[j].GLRQ.Month != DateTime.Now.Month || glshuJuBeans[j].GLRQ.Day != DateTime.Now.Day)
                                         {
                                             days.transform.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                                         }
                                     }
                                     else
                                     {
                                         days.transform.GetChild(j).GetComponent<Image>().sprite = null;
                                     }

                                 }
                             }
                             else
                             {
                                 // Cells in every other shown month item lose their frame, so only
                                 // one frame stays visible across the list.
                                 Transform daysItem = listItem.transform.Find("Days");
                                 for (int j = 0; j < daysItem.childCount; j++)
                                 {
                                     daysItem.transform.GetChild(j).GetComponent<Image>().sprite = null;
                                 }
                             }
                         }
                     }, i);
                }
                // The chosen year and month are read back from their texts with int.Parse, so both
                // must hold plain digits here.
                if (glData.ThisY == int.Parse(text_ChooseYear.text) && glData.ThisM == int.Parse(text_ChooseMonth.text))
                {
                    // The layout work runs in OnComplete, after this 0.1 second rotation of the
                    // window to zero ends; by then the deferred Destroy calls have taken effect,
                    // so days.childCount counts only the new cells.
                    this.Transform.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
                    {
                        // Height is 100 per row plus 60, e.g. 42 cells give 42 / 7 * 100 + 60 =
                        // 660 at a fixed width of 720.
                        mScrollViewRiLi.GetComponent<RectTransform>().sizeDelta = new Vector2(720, days.childCount / 7 * 100 + 60);
                        // When the chosen month is the current one, today's detail is loaded and
                        // no frame is set, as today already has its highlight.
                        if (int.Parse(text_ChooseYear.text) == DateTime.Now.Year)
                        {
                            if (int.Parse(text_ChooseMonth.text) == DateTime.Now.Month)
                            {
                                GetMeiRiInfoData(int.Parse(text_ChooseYear.text), int.Parse(text_ChooseMonth.text), DateTime.Now.Day);
                            }
                            else
                            {
                                // For another month of this year, day 1 is loaded and the cell
                                // holding "1" in the first row is framed.
                                GetMeiRiInfoData(int.Parse(text_ChooseYear.text), int.Parse(text_ChooseMonth.text), 1);
                                for (int i = 0; i < days.childCount; i++)
                                {
                                    // Only the first seven cells are checked, since a later "1"
                                    // belongs to the following month; e.g. a grid ending with 1 to
                                    // 10 of the next month holds that "1" in the last row.
                                    if (i < 7 && days.GetChild(i).GetChild(0).GetComponent<Text>().text.Equals("1"))
                                    {
                                        days.transform.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                                    }
                                    else
                                    {
                                        days.transform.GetChild(i).GetComponent<Image>().sprite = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any other year takes the same path as a non-current month: load day
                            // 1 and frame its first-row cell.
                            GetMeiRiInfoData(int.Parse(text_ChooseYear.text), int.Parse(text_ChooseMonth.text), 1);
                            for (int i = 0; i < days.childCount; i++)
                            {
                                if (i < 7 && days.GetChild(i).GetChild(0).GetComponent<Text>().text.Equals("1"))
                                {
                                    days.transform.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                                }
                                else
                                {
                                    days.transform.GetChild(i).GetComponent<Image>().sprite = null;
                                }
                            }
                        }
                    });

                }

                break;
            // Code 1 sends the user to the login page without touching the grid.
            case 1:
                //登陆
                CommonUtil.NextPage("LoginRegisterPage");
                break;
            // Code 3 resets the Gregorian view to today before showing the VIP dialog with mode 0.
            case 3:
                this.GongLiToToday();
                ShowVipDialog(this.Transform, apiResult.ReturnMessage, 0);
                break;
            // Any other code only shows the server message.
            default:
                CommonUtil.Toast(apiResult.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// 获取农历日历
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    private void GetNongLi(int year, int month, int day, bool IsRun,LoopListViewItem2 item)
    {
        // Form-encoded body; PlayerPrefs.GetInt returns 0 when no UserId is stored, and IsRun is
        // written by interpolation as "True" or "False".
        string param = $"uid={PlayerPrefs.GetInt("UserId")}&year={year}&month={month}&IsRun={IsRun}";
        // The list item's transform is handed to RequestPost together with the endpoint and the
        // body.
        HttpHelper.instance.RequestPost("rl/GetNongRiLiData", param, item.transform);
    }

    /// <summary>
    /// 处理农历的结果
    /// </summary>
    /// <param name="keyValuePair"></param>
    public void HandleNongLi(KeyValuePair<Transform, ApiResult> keyValuePair)
    {
        // Same key and value roles as in HandleGongLi, with the lunar payload in ReturnData.
        var transform = keyValuePair.Key;
        var apiResult = keyValuePair.Value;

        switch (apiResult.ReturnCode)
        {
            case 0:
                var nlData = JsonMapper.ToObject<NlData>(apiResult.ReturnData);

                // Trimmed to whole weeks exactly as in the Gregorian handler, e.g. 37 entries
                // become 35.
                List<GongNongLiShuJuBean> nlshuJuBeans = nlData.Data.Take(nlData.Data.Count - nlData.Data.Count % 7).ToList();

                transform.Find("year").GetComponent<Text>().text = nlData.ThisY.ToString();
                transform.Find("month").GetComponent<Text>().text = nlData.ThisM.ToString();
                // The leap flag is stored as text, "True" or "False", on the "isrun" child.
                transform.Find("isrun").GetComponent<Text>().text = nlData.IsRun.ToString();
                transform.Find("Week/0").GetComponent<Text>().color = skinColor;
                transform.Find("Week/6").GetComponent<Text>().color = skinColor;
                Transform days = transform.Find("Days");
                // As in the Gregorian handler, the deferred Destroy leaves indices stable while
                // the old cells are removed.
                for (int i = 0; i < days.childCount; i++)
                {
                    UnityEngine.Object.Destroy(days.GetChild(i).gameObject);
                }

                // The holiday lookup still uses Gregorian years and months of the first cell, the
                // ThisY and ThisM values, and the last cell.
                string strNian = string.Join(",", new int[] { nlshuJuBeans[0].GLRQ.Year, nlData.ThisY, nlshuJuBeans[nlshuJuBeans.Count - 1].GLRQ.Year });
                string strYue = string.Join(",", new int[] { nlshuJuBeans[0].GLRQ.Month, nlData.ThisM, nlshuJuBeans[nlshuJuBeans.Count - 1].GLRQ.Month });

                List<GuoJiaFaDingJIaRi> guoJiaFaDingJIaRis = DbData.GetGuoJiaFaDingJIaRi(strNian, strYue);

                for (int i = 0; i < nlshuJuBeans.Count; i++)
                {
                    Transform dayItem = GameObject.Instantiate(transform.Find("day"));
                    dayItem.gameObject.SetActive(true);
                    dayItem.SetParent(days, false);
                    // Roles are swapped from the Gregorian layout: "zhu" shows the lunar day and
                    // "ci" the Gregorian day or JR text.
                    Text nlrq = dayItem.Find("zhu").GetComponent<Text>();
                    Text glrq = dayItem.Find("ci").GetComponent<Text>();

                    GuoJiaFaDingJIaRi guoJiaFaDingJIaRi = guoJiaFaDingJIaRis.Find(F => F.JRN == nlshuJuBeans[i].GLRQ.Year && F.JRY == nlshuJuBeans[i].GLRQ.Month && F.JRR == nlshuJuBeans[i].GLRQ.Day);
                    if (guoJiaFaDingJIaRi != null)
                    {
                        dayItem.Find("xiu").gameObject.SetActive(true);
                        if (guoJiaFaDingJIaRi.JRZT == 1)
                        {
                            if (nlshuJuBeans[i].SFBY)
                            {
                                dayItem.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_ban_this");
                            }
                            else
                            {
                                dayItem.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_ban_no");
                            }
                        }
                        else
                        {
                            if (nlshuJuBeans[i].SFBY)
                            {
                                dayItem.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_xiu_this");
                            }
                            else
                            {
                                dayItem.Find("xiu").GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "wnl_xiu_no");
                            }
                        }
                    }

                    // The font sizes are set on every cell, which makes the lunar text the larger
                    // one regardless of the template's sizes.
                    nlrq.fontSize = 40;
                    glrq.fontSize = 30;
                    // The lunar day text is always shown; weekend coloring and greying below only
                    // change its color.
                    nlrq.text = nlshuJuBeans[i].NLRQ.NLR;
                    if (nlshuJuBeans[i].SFBY)
                    {
                        if (nlshuJuBeans[i].XQ == 0 || nlshuJuBeans[i].XQ == 6)
                        {
                            nlrq.color = skinColor;
                        }
                        // A non-empty JR replaces the Gregorian day number on the secondary line
                        // and is drawn in the skin color.
                        if (nlshuJuBeans[i].JR == null || nlshuJuBeans[i].JR.Length == 0)
                        {
                            glrq.text = nlshuJuBeans[i].GLRQ.Day.ToString();
                        }
                        else
                        {
                            glrq.text = nlshuJuBeans[i].JR;
                            glrq.color = skinColor;
                        }
                    }
                    else
                    {
                        nlrq.color = CommonUtil.HexToColor("bcbcbc");
                        glrq.color = CommonUtil.HexToColor("bcbcbc");
                        if (nlshuJuBeans[i].JR == null || nlshuJuBeans[i].JR.Length == 0)
                        {
                            glrq.text = nlshuJuBeans[i].GLRQ.Day.ToString();
                        }
                        else
                        {
                            glrq.text = nlshuJuBeans[i].JR;
                        }
                    }

                    // The today check compares the Gregorian date, so the highlighted cell and its
                    // detail request match the Gregorian layout.
                    if (nlshuJuBeans[i].GLRQ.Year == DateTime.Now.Year)
                    {
                        if (nlshuJuBeans[i].GLRQ.Month == DateTime.Now.Month)
                        {
                            if (nlshuJuBeans[i].GLRQ.Day == DateTime.Now.Day)
                            {
                                dayItem.GetComponent<Image>().color = CommonUtil.HexToColor("ffbc00");
                                glrq.color = CommonUtil.HexToColor("ffffff");
                                nlrq.color = CommonUtil.HexToColor("ffffff");
                                GetMeiRiInfoData(nlshuJuBeans[i].GLRQ.Year, nlshuJuBeans[i].GLRQ.Month, nlshuJuBeans[i].GLRQ.Day);
                            }
                        }
                    }
                    // Click handling matches HandleGongLi: load the clicked date, frame it unless
                    // it is today, and clear frames in all other shown items.
                    dayItem.GetComponent<UIMessageButton>().AddClickEvent((o) =>
                     {
                         int index = (int)o;
                         GetMeiRiInfoData(nlshuJuBeans[index].GLRQ.Year, nlshuJuBeans[index].GLRQ.Month, nlshuJuBeans[index].GLRQ.Day);
                         int idx = mScrollViewRiLi.GetIndexInShownItemList(transform.GetComponent<LoopListViewItem2>());
                         for (int k = 0; k < mScrollViewRiLi.ShownItemCount; k++)
                         {
                             LoopListViewItem2 listItem = mScrollViewRiLi.GetShownItemByIndex(k);
                             if (k == idx)
                             {
                                 for (int j = 0; j < days.childCount; j++)
                                 {
                                     if (index == j)
                                     {
                                         if (nlshuJuBeans[j].GLRQ.Year != DateTime.Now.Year || nlshuJuBeans[j].GLRQ.Month != DateTime.Now.Month || nlshuJuBeans[j].GLRQ.Day != DateTime.Now.Day)
                                         {
                                             days.transform.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                                         }
                                     }
                                     else
                                     {
                                         days.transform.GetChild(j).GetComponent<Image>().sprite = null;
                                     }

                                 }
                             }
                             else
                             {
                                 Transform daysItem = listItem.transform.Find("Days");
                                 for (int j = 0; j < daysItem.childCount; j++)
                                 {
                                     daysItem.transform.GetChild(j).GetComponent<Image>().sprite = null;
                                 }
                             }
                         }
                     }, i);

                    // The first-row cell whose lunar text is "初一" has its Gregorian date written
                    // into glyear, glmonth and glday, which the completion callback reads back.
                    if (i < 7 && nlrq.text.Equals("初一"))
                    {
                        transform.Find("glyear").GetComponent<Text>().text = nlshuJuBeans[i].GLRQ.Year.ToString();
                        transform.Find("glmonth").GetComponent<Text>().text = nlshuJuBeans[i].GLRQ.Month.ToString();
                        transform.Find("glday").GetComponent<Text>().text = nlshuJuBeans[i].GLRQ.Day.ToString();
                    }
                }

                // The chosen year text is turned into digits: each character is replaced by its
                // index in NIAN_NAME, and the indices are concatenated, e.g. indices 2, 0, 2, 4
                // give "2024".
                string y = text_ChooseYear.text;
                string year = string.Empty;

                for (int i = 0; i < y.Length; i++)
                {
                    year += NIAN_NAME.IndexOf(y[i]);
                }


                // The chosen month text, without its 闰, maps to its index in YUE_NAME plus 1; its 闰 to the leap flag.
                if (nlData.ThisY == int.Parse(year) && nlData.ThisM == YUE_NAME.IndexOf(text_ChooseMonth.text.TrimStart('闰')) + 1 && nlData.IsRun == text_ChooseMonth.text.StartsWith("闰"))
                {
                    // After the same 0.1 second tween, the list is resized and the first lunar day
                    // of the month, not today, is loaded and framed.
                    this.Transform.DORotate(new Vector3(0, 0, 0), .1f).OnComplete(() =>
                    {
                        mScrollViewRiLi.GetComponent<RectTransform>().sizeDelta = new Vector2(720, days.childCount / 7 * 100 + 60);
                        // Reads back the Gregorian date stored for the "初一" cell; int.Parse needs
                        // those texts to hold digits.
                        int nyear = int.Parse(transform.Find("glyear").GetComponent<Text>().text);
                        int nmonth = int.Parse(transform.Find("glmonth").GetComponent<Text>().text);
                        int nday = int.Parse(transform.Find("glday").GetComponent<Text>().text);
                        GetMeiRiInfoData(nyear, nmonth, nday);
                        for (int i = 0; i < days.childCount; i++)
                        {
                            // Only the first row is checked, so a "初一" of the following lunar
                            // month in a later row is never framed.
                            if (i < 7 && days.GetChild(i).GetChild(0).GetComponent<Text>().text.Equals("初一"))
                            {
                                days.transform.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "biankuang");
                            }
                            else
                            {
                                days.transform.GetChild(i).GetComponent<Image>().sprite = null;
                            }
                        }
                    });
                }
                break;
            case 1:
                //登陆
                CommonUtil.NextPage("LoginRegisterPage");
                break;
            // Code 3 resets the lunar view to today before showing the VIP dialog with mode 1.
            case 3:
                this.NongLiToToday();
                ShowVipDialog(this.Transform, apiResult.ReturnMessage, 1);
                break;
            default:
                CommonUtil.Toast(apiResult.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// 获取节气里
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>

    private void GetJieQiLi(int year, int month, int day, LoopListViewItem2 item)
    {
        // Same body as GetNongLi without the leap flag, posted to the JieQi endpoint with the
        // item's transform.
        string param = $"uid={PlayerPrefs.GetInt("UserId")}&year={year}&month={month}";
        HttpHelper.instance.RequestPost("rl/GetJieQiLiData", param, item.transform);
    }
}
