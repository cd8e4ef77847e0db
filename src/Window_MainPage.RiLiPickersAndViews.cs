/*
 * Drives the main page's perpetual-calendar header and its pickers for the Gregorian, lunar and
 * solar-term views, and builds the lunar and solar-term scrolling views. The title text
 * (WanNianLi_Title) records which view is showing, and every branch in DataChooseClick tests it to
 * pick a page formula. Each picker is a prefab created under the window's Transform. The user's
 * choice is held in variables captured by the button lambdas, and confirming destroys the prefab,
 * rewrites the year and month texts and scrolls mScrollViewRiLi to one page per month. The init
 * methods set the title, year, month and nlliPage that the pickers later read.
 */
using BDFramework.ResourceMgr;
using BDFramework.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.Mgr;
using BDFramework;
using LitJson;
using DG.Tweening;
using UnityEngine.Networking;
using SuperScrollView;

public partial class Window_MainPage : AWindow
{
    #region 事件

    /// <summary>
    /// Handles the header buttons, keyed by the message string each button sends. Each case reads
    /// the current title so the Gregorian, lunar and solar-term views each get their own page
    /// formula.
    /// </summary>
    void DataChooseClick(object _Message)
    {
        switch (_Message.ToString())
        {
            case "btn_ChooseYear":
                // Choosing a year needs a login: an IsLogin value of 0, or no value at all, opens
                // the login page and shows no picker.
                if (PlayerPrefs.GetInt("IsLogin", 0) == 0)
                {
                    CommonUtil.NextPage("LoginRegisterPage");
                }
                else
                {
                    if (WanNianLi_Title.text == "公历日历")
                    {
                        // The Gregorian and lunar branches build the same ChooseGongNongLi with
                        // the same year ranges and titles. Only BiaoZhunType and the two callbacks
                        // differ.
                        ChooseGongNongLi gongLi = new ChooseGongNongLi();
                        gongLi.gStartYear = -4712;
                        gongLi.gYearCount = 14712;
                        gongLi.nStartYear = -104;
                        gongLi.nYearCount = 10103;

                        gongLi.gTitle = "公元前4712年—公元9999年";
                        gongLi.nTitle = "公元前104年—公元9999年";
                        gongLi.BiaoZhunType = "公历";
                        gongLi.GainDataAction = () =>
                        {//获取数据
                            text_ChooseYear.text = gongLi.gSelectedYear;
                            text_ChooseMonth.text = gongLi.gSelectedMonth;

                            toItemType = false;

                            // Page index is (4712 + year) * 12 + month - 1, so -4712 January is
                            // page 0. For example, year 2024 month 3 gives (4712 + 2024) * 12 + 2
                            // = 80834. The selected year and month are int.Parse'd, so they must
                            // be plain Arabic digits.
                            mScrollViewRiLi.MovePanelToItemIndex((4712 + int.Parse(gongLi.gSelectedYear)) * 12 + int.Parse(gongLi.gSelectedMonth) - 1, 0);
                        };
                        gongLi.GetChaoDaiAction = () =>
                        {//获取朝代
                            // Passes this picker, its data and the window's skin and Transform to
                            // the dynasty list through static fields, with RiLiType 1 for
                            // Gregorian, before GetAllChaoDai runs.
                            Window_BaZiPaiPan.chooseRiLi = gongLi.gongNongLi;
                            Window_BaZiPaiPan.ThisTransform = Transform;
                            Window_BaZiPaiPan.skinColor = skinColor;
                            Window_BaZiPaiPan.RiLiType = 1;
                            Window_BaZiPaiPan.chooseType = gongLi;
                            Window_BaZiPaiPan.GetAllChaoDai();
                        };
                        gongLi.Init(Transform);     
                    }
                    if (WanNianLi_Title.text == "农历日历")
                    {
                        ChooseGongNongLi nongLi = new ChooseGongNongLi();
                        nongLi.gStartYear = -4712;
                        nongLi.gYearCount = 14712;
                        nongLi.nStartYear = -104;
                        nongLi.nYearCount = 10103;

                        nongLi.gTitle = "公元前4712年—公元9999年";
                        nongLi.nTitle = "公元前104年—公元9999年";
                        nongLi.BiaoZhunType = "农历"; 
                        nongLi.GainDataAction = () =>
                        {//获取数据
                            // year, month and IsRun are kept on the window so that later
                            // navigation starts from the chosen lunar month, leap flag included.
                            int nian = nongLi.nSelectedYear2;
                            year = nian;//获取年
                            month = nongLi.nSelectedMonth2;//获取月
                            IsRun = nongLi.isRunYue;//获取是否闰月
                            // The lunar page here is mPageCount / 12 plus the leap-month count
                            // from DbData, then month - 1 is added. This is the same formula the
                            // lunar month picker's confirm button uses.
                            int runNianMonthCount = mPageCount / 12 + DbData.GetRunNianCount(nian);
                            nlliPage = runNianMonthCount + month - 1;
                            string nianStr = nian.ToString();
                            string nianStr2 = string.Empty;
                            // Writes the year in NIAN_NAME characters one digit at a time, with a
                            // leading "-" becoming 前. For example, -104 becomes 前 followed by the
                            // NIAN_NAME entries at 1, 0 and 4.
                            for (int i = 0; i < nianStr.Length; i++)
                            {
                                if (nianStr[i].ToString() == "-")
                                {
                                    nianStr2 += "前";
                                }
                                else
                                {
                                    nianStr2 += NIAN_NAME[int.Parse(nianStr[i].ToString())].ToString();
                                }
                            }
                            text_ChooseYear.text = nianStr2;
                            text_ChooseMonth.text = nongLi.nSelectedMonth;

                            toItemType = false;

                            mScrollViewRiLi.MovePanelToItemIndex(nlliPage, 0);
                        };
                        nongLi.GetChaoDaiAction = () =>
                        {//获取朝代
                            Window_BaZiPaiPan.chooseRiLi = nongLi.gongNongLi;
                            Window_BaZiPaiPan.ThisTransform = Transform;
                            Window_BaZiPaiPan.skinColor = skinColor;
                            // RiLiType 2 marks the lunar picker for the dynasty list.
                            Window_BaZiPaiPan.RiLiType = 2;
                            Window_BaZiPaiPan.chooseType = nongLi;
                            Window_BaZiPaiPan.GetAllChaoDai();

                        };
                        nongLi.Init(Transform);
                    }
                    if (WanNianLi_Title.text == "节气日历")
                    {
                        ChooseNongLiJieQiLi jieQi = new ChooseNongLiJieQiLi();
                        jieQi.BiaoZhunType = "节气历";
                        jieQi.GainDataAction = () =>
                        {//获取数据

                            text_ChooseYear.text = jieQi.jSelectedYear;
                            // jSelectedMonth is 1-based and diZhiList is 0-based, so month 1 shows
                            // diZhiList[0].
                            text_ChooseMonth.text = diZhiList[int.Parse(jieQi.jSelectedMonth) - 1];

                            toItemType = false;

                            // Solar-term pages have no year offset: the index is year * 12 + month
                            // - 1. For example, year 2024 month 3 gives 24290.
                            mScrollViewRiLi.MovePanelToItemIndex(int.Parse(jieQi.jSelectedYear) * 12 + int.Parse(jieQi.jSelectedMonth) - 1, 0);
                        };
                        jieQi.GetChaoDaiAction = () =>
                        {//获取朝代
                            Window_BaZiPaiPan.chooseRiLi = jieQi.nongJieQiLi;
                            Window_BaZiPaiPan.ThisTransform = Transform;
                            Window_BaZiPaiPan.skinColor = skinColor;
                            // RiLiType 3 marks the solar-term picker, and it passes the picker's
                            // nongJieQiLi data instead of gongNongLi.
                            Window_BaZiPaiPan.RiLiType = 3;
                            Window_BaZiPaiPan.chooseType = jieQi;
                            Window_BaZiPaiPan.GetAllChaoDai();

                        };
                        jieQi.Init(Transform);
                    }
                }

                break;
            case "btn_ChooseMonth":
                if (WanNianLi_Title.text == "公历日历")
                {
                    // choose holds the 1-based month that confirming will apply. It starts at the
                    // month currently shown, or stays 0 if no child matches.
                    int choose = 0;
                    var chooseMonth = Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseMonth"));
                    chooseMonth.transform.SetParent(Transform, false);
                    chooseMonth.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;

                    RawImage title = chooseMonth.transform.Find("Title").GetComponent<RawImage>();
                    title.color = skinColor;

                    title.transform.Find("NianFen").GetComponent<Text>().text = "公历" + text_ChooseYear.text + "年";

                    // Rebuilds the layout right away so the new title text is measured before the
                    // month grid shows.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(chooseMonth.GetComponent<RectTransform>());

                    Transform monthTF = chooseMonth.transform.Find("Month");
                    for (int i = 0; i < monthTF.childCount; i++)
                    {
                        // Highlights the child whose 1-based position equals the month text, which
                        // must parse as an integer here.
                        if (i + 1 == int.Parse(text_ChooseMonth.text))
                        {
                            choose = int.Parse(text_ChooseMonth.text);
                            monthTF.GetChild(i).GetComponent<Image>().sprite = BResources.Load<Sprite>("PicCommon", "bgyuefen");
                        }
                        // The child index i is passed as the click message, so the handler gets it
                        // back as o. It sets choose to o + 1 and leaves only that child
                        // highlighted.
                        monthTF.GetChild(i).GetComponent<UIMessageButton>().AddClickEvent(new OnMessageClick((object o) =>
                         {
                             int n = (int)o;
                             choose = n + 1;
                             for (int m = 0; m < monthTF.childCount; m++)
                             {
                                 if (m == n)
                                 {
                                     monthTF.GetChild(m).GetComponent<Image>().sprite = BResources.Load<Sprite>("PicCommon", "bgyuefen");
                                 }
                                 else
                                 {
                                     monthTF.GetChild(m).GetComponent<Image>().sprite = null;
                                 }
                             }
                         }), i);
                    }

                    chooseMonth.transform.Find("Operation/Cancel").GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        Destroy(chooseMonth);
                    });

                    chooseMonth.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        Destroy(chooseMonth);

                        text_ChooseMonth.text = choose.ToString();

                        toItemType = false;
                        // Confirming uses the same Gregorian page formula as the year picker, with
                        // the year still read from the header text.
                        mScrollViewRiLi.MovePanelToItemIndex((4712 + int.Parse(text_ChooseYear.text)) * 12 + choose - 1, 0);


                    });



                }
                if (WanNianLi_Title.text == "农历日历")
                {
                    // The lunar month picker rebuilds its month grid each time it opens, because a
                    // year with a leap month needs 13 entries.
                    int choose = 0;
                    var chooseMonth = Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseMonth"));
                    chooseMonth.transform.SetParent(Transform, false);
                    chooseMonth.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;

                    RawImage title = chooseMonth.transform.Find("Title").GetComponent<RawImage>();
                    title.color = skinColor;

                    title.transform.Find("NianFen").GetComponent<Text>().text = "农历" + text_ChooseYear.text + "年";

                    Transform monthTF = chooseMonth.transform.Find("Month");

                    // Copies the first prefab child as a template before the original children are
                    // destroyed. The copy has no parent until its clones are placed.
                    var one = Instantiate(monthTF.GetChild(0));

                    int itemCount = monthTF.childCount;

                    // Destroy is deferred to the end of the frame, so the old children are still
                    // counted by childCount during this frame.
                    for (int i = 0; i < itemCount; i++)
                    {
                        Destroy(monthTF.GetChild(i).gameObject);
                    }
                    

                    string nian = text_ChooseYear.text;
                    string chooseNian=string.Empty;
     
                    // Turns the NIAN_NAME year text back into digits by taking each character's
                    // position in NIAN_NAME. int.Parse then reads the result.
                    for (int i = 0; i < nian.Length; i++)
                    {
                        chooseNian += NIAN_NAME.IndexOf(nian[i]).ToString();
                    }
                    // k is the leap month of that year, and a value above 0 means the year has
                    // one. It also sets how many entries are built.
                    int k = DbData.GetIsRunYue(int.Parse(chooseNian));

                    // Index 0 is a placeholder, so yueList[1] to yueList[12] line up with month
                    // numbers 1 to 12.
                    List<string> yueList = new List<string> { "#", "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };
                    int count = 0;
                    if (k > 0)
                    {
                        count = 13;
                    }
                    else
                    {
                        count = 12;
                    }
                    for (int i = 1; i <= count; i++)
                    {
                        var item = Instantiate(one);
                        item.transform.SetParent(monthTF, false);

                        Text yuename = item.transform.Find("Text").GetComponent<Text>();
                        // With a leap month, entries after the leap entry shift back by one. For
                        // example, if k = 4, entries i = 1 to 4 are 正月 to 四月 named 1 to 4, i = 5
                        // is 闰四月 named 4, and i = 6 to 13 are 五月 to 腊月 named 5 to 12. A leap entry
                        // shares its name with the regular month, and IsRun tells the two apart.
                        if (k > 0 && k == i - 1)
                        {
                            yuename.text = "闰" + yueList[k] + "月";
                            item.name = (i - 1).ToString();
                        }
                        else if (k > 0 && k < i - 1)
                        {
                            yuename.text = yueList[i - 1] + "月";
                            item.name = (i - 1).ToString();
                        }
                        else
                        {
                            yuename.text = yueList[i] + "月";
                            item.name = i.ToString();
                        }

                        // Preselects the entry whose label matches the shown month, 闰 included,
                        // and sets IsRun from that label.
                        if (yuename.text == text_ChooseMonth.text + "月")
                        {
                            if (yuename.text.Contains("闰"))
                            {
                                IsRun = true;
                            }
                            else
                            {
                                IsRun = false;
                            }
                            choose = int.Parse(item.name);
                            item.GetComponent<Image>().sprite = BResources.Load<Sprite>("PicCommon", "bgyuefen");
                        }

                        // Each lambda captures its own item and yuename, so a click applies that
                        // entry's month number and leap flag. It then clears every highlight and
                        // sets this one.
                        item.GetComponent<UIMessageButton>().AddClickEvent(() =>
                        {
                            if (yuename.text.Contains("闰"))
                            {
                                IsRun = true;
                            }
                            else
                            {
                                IsRun = false;
                            }
                            choose = int.Parse(item.name);

                            for (int j = 0; j < monthTF.childCount; j++)
                            {
                                monthTF.GetChild(j).GetComponent<Image>().sprite = null;
                            }
                            item.GetComponent<Image>().sprite = BResources.Load<Sprite>("PicCommon", "bgyuefen");

                        });
                    }

                    // The template copy is not needed once all entries are cloned from it.
                    Destroy(one.gameObject);



                    chooseMonth.transform.Find("Operation/Cancel").GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        Destroy(chooseMonth);
                    });

                    chooseMonth.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        // Confirming parses the header year again in case it changed while the
                        // picker was open. It then stores year and month and computes the lunar
                        // page with the same formula as the year picker.
                        Destroy(chooseMonth);

                        nian = text_ChooseYear.text;
                        chooseNian = string.Empty;

                        for (int i = 0; i < nian.Length; i++)
                        {
                            chooseNian += NIAN_NAME.IndexOf(nian[i]).ToString();
                        }

                        int nianShu = int.Parse(chooseNian);

                        year = nianShu;
                        month = choose;

                        int runNianMonthCount = mPageCount / 12 + DbData.GetRunNianCount(nianShu);
                        nlliPage = runNianMonthCount + month - 1;

                        // The header shows the month name without 月, with 闰 in front when the
                        // chosen entry was the leap month.
                        if (IsRun)
                        {
                            text_ChooseMonth.text = "闰" + yueList[choose];
                        }
                        else
                        {
                            text_ChooseMonth.text = yueList[choose];
                        }

                        toItemType = false;

                        mScrollViewRiLi.MovePanelToItemIndex(nlliPage, 0);


                    });

                    // A zero rotation over 0.05 s only delays the layout rebuild until after the
                    // deferred destruction of the old children, so the grid is laid out with just
                    // the new entries.
                    Transform.DORotate(new Vector3(0, 0, 0), 0.05f).OnComplete(() =>
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(chooseMonth.GetComponent<RectTransform>());
                    });


                }
                
                if (WanNianLi_Title.text == "节气日历")
                {
                    // The solar-term month picker relabels the fixed prefab children with
                    // diZhiList names.
                    int choose = 0;
                    var chooseMonth = Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseMonth"));
                    chooseMonth.transform.SetParent(Transform, false);
                    chooseMonth.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;

                    RawImage title = chooseMonth.transform.Find("Title").GetComponent<RawImage>();
                    title.color = skinColor;

                    title.transform.Find("NianFen").GetComponent<Text>().text = "节气历" + text_ChooseYear.text + "年";

                    LayoutRebuilder.ForceRebuildLayoutImmediate(chooseMonth.GetComponent<RectTransform>());

                    Transform monthTF = chooseMonth.transform.Find("Month");
                    for (int i = 0; i < monthTF.childCount; i++)
                    {
                        monthTF.GetChild(i).Find("Text").GetComponent<Text>().text = diZhiList[i] + "月";
                        // Preselects the child whose position in diZhiList matches the shown month
                        // text. If nothing matches, choose stays 0 until a child is clicked.
                        if (i == diZhiList.ToList().IndexOf(text_ChooseMonth.text))
                        {
                            choose = i + 1;
                            monthTF.GetChild(i).GetComponent<Image>().sprite = BResources.Load<Sprite>("PicCommon", "bgyuefen");
                        }
                        monthTF.GetChild(i).GetComponent<UIMessageButton>().AddClickEvent(new OnMessageClick((object o) =>
                        {
                            int n = (int)o;
                            choose = n + 1;
                            for (int m = 0; m < monthTF.childCount; m++)
                            {
                                if (m == n)
                                {
                                    monthTF.GetChild(m).GetComponent<Image>().sprite = BResources.Load<Sprite>("PicCommon", "bgyuefen");
                                }
                                else
                                {
                                    monthTF.GetChild(m).GetComponent<Image>().sprite = null;
                                }
                            }
                        }), i);
                    }

                    chooseMonth.transform.Find("Operation/Cancel").GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        Destroy(chooseMonth);
                    });

                    chooseMonth.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
                    {
                        Destroy(chooseMonth);

                        // choose is 1-based here as well, so diZhiList[choose - 1] is the name
                        // shown.
                        text_ChooseMonth.text = diZhiList[choose - 1];

                        toItemType = false;
                        // Uses the solar-term page formula year * 12 + month - 1, with no year
                        // offset.
                        mScrollViewRiLi.MovePanelToItemIndex(int.Parse(text_ChooseYear.text) * 12 + choose - 1, 0);


                    });
                }
                break;
            case "btn_ChooseHoliday":
                // Holiday dates come from DbData for the header year. The year text must parse as
                // an integer, and the holiday button is hidden in the lunar and solar-term views,
                // whose year text is in NIAN_NAME characters.
                var jiaJiaRi = DbData.GetJieJiaRiRiQi(int.Parse(text_ChooseYear.text));
                // time keeps its default value (year 1, January) until a holiday is clicked.
                // Confirming without a click gives page (4712 + 1) * 12 + 0 = 56556.
                DateTime time = new DateTime();
                var chooseHoliday = Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChooseHoliday"));
                chooseHoliday.transform.SetParent(Transform, false);
                chooseHoliday.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
                chooseHoliday.transform.Find("Operation/GainData").GetComponent<Text>().color = skinColor;

                Transform jiejiari = chooseHoliday.transform.Find("Month");
                for (int i = 0; i < jiejiari.childCount; i++)
                {
                    jiejiari.GetChild(i).GetComponent<UIMessageButton>().AddClickEvent(new OnMessageClick((object o) =>
                    {
                        int n = (int)o;
                        // Child n reads the entry keyed n + 1 from the holiday result.
                        time = jiaJiaRi[n + 1];
                        for (int m = 0; m < jiejiari.childCount; m++)
                        {
                            if (m == n)
                            {
                                jiejiari.GetChild(m).GetComponent<Image>().sprite = BResources.Load<Sprite>("PicCommon", "bgyuefen");
                            }
                            else
                            {
                                jiejiari.GetChild(m).GetComponent<Image>().sprite = null;
                            }
                        }
                    }), i);
                }

                chooseHoliday.transform.Find("Operation/Cancel").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    Destroy(chooseHoliday);
                });

                chooseHoliday.transform.Find("Operation/GainData").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    Destroy(chooseHoliday);

                    // Only the month text is updated. The page index uses the holiday's own year,
                    // so the view can move to a year the header does not show.
                    text_ChooseMonth.text = time.Month.ToString();

                    toItemType = false;
                    mScrollViewRiLi.MovePanelToItemIndex((4712 + time.Year) * 12 + time.Month - 1, 0);
                });


                break;
            case "btn_ChooseToday":
                // Each view has its own today handler, chosen by the title.
                if (WanNianLi_Title.text == "公历日历")
                {
                    GongLiToToday();
                }
                if (WanNianLi_Title.text == "农历日历")
                {
                    NongLiToToday();
                }
                if (WanNianLi_Title.text == "节气日历")
                {
                    JieQiLiToToday();
                }
                break;

        }

    }

    #region ScrollView1

    /// <summary>
    /// 农历日历
    /// </summary>
    void InitNongLiScrollView(string riliStr)
    {
        // Replaces the calendar view with the lunar one. The previous view must be the first child
        // of ScrollViewContent, and the new one takes that slot.
        nlInitList = JsonMapper.ToObject<List<NongLiInitData>>(riliStr);

        Destroy(ScrollViewContent.transform.GetChild(0).gameObject);
        // The holiday picker is hidden because it works only with Gregorian years.
        btn_ChooseHoliday.gameObject.SetActive(false);
        // The title set here is what DataChooseClick tests to choose the lunar branches.
        WanNianLi_Title.text = "农历日历";
     
        mScrollViewRiLi = Instantiate(ScrollViewRiLi);
        mScrollViewRiLi.gameObject.SetActive(true);
        mScrollViewRiLi.transform.SetParent(ScrollViewContent.transform, false);
        mScrollViewRiLi.transform.SetSiblingIndex(0);


        LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
        // A very large snap speed threshold lets snapping start whatever the drag speed.
        initParam.mSnapVecThreshold = 99999;

        mScrollViewRiLi.mOnSnapNearestChanged = OnSnapTargetNongLiChanged;
        mScrollViewRiLi.mOnEndDragAction = OnEndDrag;

        mPageCount = 124956;
        // IsInit stays true only while InitListView runs, so the item callback can tell the first
        // fill from later scrolling.
        IsInit = true;
        mScrollViewRiLi.InitListView(mPageCount,OnNongLiGetItemByIndex,initParam);
        toItemType = false;
        IsInit = false;


        DateTime newDT = DateTime.Now;
        // Finds today's entry in the parsed data: the range whose start and end cover today, then
        // today's day in that range. Both must exist, or the lines after them fail.
        var InitData = nlInitList.MyWhere(W => W.KSSJ.Date <= newDT.Date && W.JSSJ >= newDT.Date).FirstOrDefault();
        var gn = InitData.BYRLSJ.Find(F => F.GLRQ.Year == newDT.Year && F.GLRQ.Month == newDT.Month && F.GLRQ.Day == newDT.Day);
        year = int.Parse(gn.NLRQ.NLN);
        // The lunar month number is the month name's position in YUE_NAME plus one.
        month = YUE_NAME.IndexOf(gn.NLRQ.NLY) + 1;

        string nianStr = year.ToString();
        string nianStr2 = string.Empty;
        // Same digit-by-digit NIAN_NAME conversion as the lunar year picker, with 前 for a minus
        // sign.
        for (int i = 0; i < nianStr.Length; i++)
        {
            if (nianStr[i].ToString() == "-")
            {
                nianStr2 += "前";
            }
            else
            {
                nianStr2 += NIAN_NAME[int.Parse(nianStr[i].ToString())].ToString();
            }
        }
        text_ChooseYear.text = nianStr2;
        if (gn.NLRQ.RYZT)
        {
            text_ChooseMonth.text = "闰" + gn.NLRQ.NLY;
        }
        else
        {
            text_ChooseMonth.text = gn.NLRQ.NLY;
        }

        // Stores today's lunar record on UserData so other pages can read it.
        UserData.instance.NongLiData = gn;

        Debug.LogError("当前农历年******" + year + "******当前农历月" + month + "******汉字月 ******" + gn.NLRQ.NLY);

        // At startup the page is year * 12 plus the leap-month count from DbData for today's
        // Gregorian year, plus month - 1. The picker callbacks compute the page differently.
        int runNianMonthCount = year * 12 + DbData.GetRunNianCount(DateTime.Now.Year);
        nlliPage = runNianMonthCount + month - 1;
        mScrollViewRiLi.MovePanelToItemIndex(nlliPage, 0);

        // Reorders the detail panels so the lunar one sits at sibling index 2, just below the
        // dynasty panel.
        Wnl_ChaoDai.transform.SetSiblingIndex(1);
        GongLiDetail.transform.SetSiblingIndex(3);
        NongLiDetail.transform.SetSiblingIndex(2);
        JieQiLiDetail.transform.SetSiblingIndex(4);

    }

    /// <summary>
    /// 节气历
    /// </summary>
    void InitJieQiLiScrollView(string riliStr)
    {
        // Solar-term counterpart of InitNongLiScrollView. It sets today's year and month before
        // InitListView, whereas the lunar version sets them after.
        jqlInitList = JsonMapper.ToObject<List<JieQiLiInitData>>(riliStr);

        Destroy(ScrollViewContent.transform.GetChild(0).gameObject);
        btn_ChooseHoliday.gameObject.SetActive(false);
        WanNianLi_Title.text = "节气日历";

        mScrollViewRiLi = Instantiate(ScrollViewRiLi);
        mScrollViewRiLi.gameObject.SetActive(true);
        mScrollViewRiLi.transform.SetParent(ScrollViewContent.transform, false);
        mScrollViewRiLi.transform.SetSiblingIndex(0);


        LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
        initParam.mSnapVecThreshold = 99999;

        mScrollViewRiLi.mOnSnapNearestChanged = OnSnapTargetJieQiLiChanged;
        mScrollViewRiLi.mOnEndDragAction = OnEndDrag;

        DateTime newDT = DateTime.Now;
        var InitData = jqlInitList.MyWhere(W => W.KSSJ.Date <= newDT.Date && W.JSSJ >= newDT.Date).FirstOrDefault();
        var gn = InitData.BYRLSJ.Find(F => F.GLRQ.Year == newDT.Year && F.GLRQ.Month == newDT.Month && F.GLRQ.Day == newDT.Day);
        year = int.Parse(gn.JQLSJ.JQN);
        // JQN and JQY are stored as numeric strings and parsed directly. The month is 1-based and
        // indexes diZhiList after subtracting one.
        month = int.Parse(gn.JQLSJ.JQY);

        text_ChooseYear.text = year.ToString();
        text_ChooseMonth.text = diZhiList[month - 1];

        UserData.instance.JieQiLiData = gn;
        Debug.LogError("当前节气年******" + year + "******当前节气月" + month + "******当前节气日" + int.Parse(gn.JQLSJ.JQR));

        IsInit = true;
        mPageCount = 119988;

        mScrollViewRiLi.InitListView(mPageCount, OnJieQiLiGetItemByIndex,initParam);
        toItemType = false;
        IsInit = false;

        // Uses the same year * 12 + month - 1 page formula as the solar-term pickers.
        nlliPage = year * 12 + month - 1;
        mScrollViewRiLi.MovePanelToItemIndex(nlliPage, 0);

        Wnl_ChaoDai.transform.SetSiblingIndex(1);
        GongLiDetail.transform.SetSiblingIndex(3);
        // Puts the solar-term detail panel at index 2 and moves the lunar one to 4.
        NongLiDetail.transform.SetSiblingIndex(4);
        JieQiLiDetail.transform.SetSiblingIndex(2);
    }
    
    /// <summary>
    /// Maps the message number 1 to 3 to a title and URL stored on UserData, then opens the web
    /// view page. Any other number opens it with whatever values UserData already holds.
    /// </summary>
    private void QiTaClick(object _Message)
    {
        switch ((int)_Message)
        {
            case 1:
                UserData.instance.WebViewTitle = "热点头条";
                UserData.instance.WebViewUrl = "https://www.myzaker.com";
                break;
            case 2:
                UserData.instance.WebViewTitle = "百度新闻";
                UserData.instance.WebViewUrl = "https://wap.baidu.com";
                break;
            case 3:
                UserData.instance.WebViewTitle = "历史的今天";
                // The page name is today's month and day written as four digits.
                UserData.instance.WebViewUrl = "http://files.calendar-site.example/files/StaticFiles/Lssdjt/" + DateTime.Today.ToString("MMdd") + ".html";
                Debug.LogError("Url ---  "+UserData.instance.WebViewUrl);
                break;
        }


        CommonUtil.NextPage("WebviewPage");
    }


    /// <summary>
    /// Posts the user id from PlayerPrefs with year and month to the Gregorian month-data endpoint.
    /// It passes the list item's transform along with the request, which links the reply to that
    /// item.
    /// </summary>
    void GetGongLi(int year, int month, int day, LoopListViewItem2 item)
    {

        var httpHelper = MonoSingleton<HttpHelper>.instance;
        httpHelper.RequestPost("rl/GetGongRiLiData",
            string.Format("uid={0}&year={1}&month={2}", PlayerPrefs.GetInt("UserId"), year, month), item.transform);

    }

    #endregion

    #endregion

}
