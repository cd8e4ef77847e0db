/*
 * Lets the user cast a Meihua hexagram in one of four ways, each on its own panel: by a picked
 * time, by a primary and changed hexagram, by six hand-picked lines, or by upper and lower
 * trigrams plus a moving line. Each panel's Sure handler checks its inputs for placeholder text
 * and builds six line codes (0 or 1 for a still line, 2 or 3 for a moving one). The first mode
 * instead computes its codes later, from the server reply. The handler then sets typeFlag and
 * starts a purchase check. HandleIsBuyDivination either continues to GetMeiHuaYiShuData or offers
 * a paid unlock. HandleMeiHuaYiShuData stores the chosen list and the raw reply in UserData and
 * moves on to the interpretation page. The Handle methods each take an ApiResult; none of the
 * request methods here reads a reply itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BDFramework;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Window for Meihua casting; the fields below are bound to child objects through their
/// TransformPath paths.
/// </summary>
[BDFramework.UI.UI(54,"Windows/MeiHuaYiShu")]
public class Window_MeiHuaYiShu : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/title")]
    public Text text_title;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    
    /// <summary>
    /// The four input panels, one per casting mode; each has its own qiguatime text and Sure
    /// button.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/1")]
    public Transform item1;
    [TransformPath("ScrollView/Viewport/Content/2")]
    public Transform item2;
    [TransformPath("ScrollView/Viewport/Content/3")]
    public Transform item3;
    [TransformPath("ScrollView/Viewport/Content/4")]
    public Transform item4;
    
    /// <summary>
    /// Overlay shared by all six line fields of the third panel; ShowChooseLiuYao rebinds its
    /// buttons to whichever field opened it.
    /// </summary>
    [TransformPath("ChooseLiuYao")]
    public Transform ChooseLiuYao;
    [TransformPath("ChooseLiuYao/BG")]
    public UIMessageButton LiuYao_bg;
    [TransformPath("ChooseLiuYao/Title/Text")]
    public Text LiuYao_title;
    [TransformPath("ChooseLiuYao/Yao/laoyin")]
    public UIMessageButton LiuYao_laoyin;
    [TransformPath("ChooseLiuYao/Yao/laoyang")]
    public UIMessageButton LiuYao_laoyang;
    [TransformPath("ChooseLiuYao/Yao/shaoyin")]
    public UIMessageButton LiuYao_shaoyin;
    [TransformPath("ChooseLiuYao/Yao/shaoyang")]
    public UIMessageButton LiuYao_shaoyang;
    
    /// <summary>
    /// Overlay for picking the moving line in the fourth panel; the position of each child under
    /// DongYao_dy, plus one, becomes the shown number.
    /// </summary>
    [TransformPath("ChooseDongYao")]
    public Transform ChooseDongYao;
    [TransformPath("ChooseDongYao/BG")]
    public UIMessageButton DongYao_bg;
    [TransformPath("ChooseDongYao/DongYao")]
    public Transform DongYao_dy;

    /// <summary>
    /// Which panel's Sure was pressed last. GetMeiHuaYiShuData reads it to pick a ChooseTime, and
    /// HandleMeiHuaYiShuData reads it again when the reply arrives to pick the line list.
    /// </summary>
    private int typeFlag = 1; // 1, 2, 3, 4

    /// <summary>
    /// Trigram labels indexed 1 to 8; the "#" at index 0 keeps the lookups 1-based, so a computed
    /// trigram number can index this array directly.
    /// </summary>
    private string[] GUA_NAME = {
        "#", "乾1", "兑2", "离3", "震4", "巽5", "坎6", "艮7", "坤8"
    };
    
    /// <summary>
    /// Heavenly stems with a "#" filler, so IndexOf gives 甲 = 1 through 癸 = 10.
    /// </summary>
    private string[] tianganList = {
        "#", "甲", "乙", "丙", "丁", "戊", "己", "庚", "辛", "壬", "癸"
    };
    
    /// <summary>
    /// Earthly branches with a "#" filler, so IndexOf gives 子 = 1 through 亥 = 12; used for the year
    /// branch, the hour and shichenshu.
    /// </summary>
    private string[] dizhiList = {
        "#", "子", "丑", "寅", "卯", "辰", "巳", "午", "未", "申", "酉", "戌", "亥"
    };
    
    /// <summary>
    /// Lunar month names matched against the server's month string; the "#" filler makes the first
    /// month 1 and the last 12.
    /// </summary>
    private string[] yuefenList = {
        "#", "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊"
    }; //从正月开始，输入值为上面数组的创角标
    
    /// <summary>
    /// Lunar day names matched against the server's day string; 初一 maps to 1 and 三十 to 30.
    /// </summary>
    private string[] riqiList = {
        "#", "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十", "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十", "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十"
    }; //输入值为上面数组的创角标
    
    /// <summary>
    /// Dialog listing the dates found from four pillars; it is created in HandleFanTuiList and
    /// destroyed when it is closed or a row is picked.
    /// </summary>
    private GameObject fanTuiDialog;
    private UIMessageButton fantui_bg;
    /// <summary>
    /// Time field of the second panel, kept as a field because a row picked in the dialog writes
    /// into it.
    /// </summary>
    private Text qiguatime2;

    /// <summary>
    /// 1-based branch number of the hour picked on the fourth panel; it is set only by the type 4
    /// picker callback and used in the 区时辰 moving-line sum.
    /// </summary>
    private int shichenshu = 0; // 区时辰数
    
    /// <summary>
    /// Moment picked for each panel, set together with that panel's time text; seconds are not
    /// kept.
    /// </summary>
    private ChooseTime chooseTime1;
    private ChooseTime chooseTime2;
    private ChooseTime chooseTime3;
    private ChooseTime chooseTime4;
    
    private Color skinColor;

    /// <summary>
    /// Line codes for each panel, six entries per list: 0 or 1 for a still line, 2 or 3 for a
    /// moving one.
    /// </summary>
    private List<int> guaList1 = new List<int>();
    private List<int> guaList2 = new List<int>();
    private List<int> guaList3 = new List<int>();
    private List<int> guaList4 = new List<int>();
        
    public Window_MeiHuaYiShu(string path) : base(path)
    {}
    
    public static Window_MeiHuaYiShu _thisPage;
    /// <summary>
    /// Stores this instance in the static _thisPage before base.Init, applies the saved skin colour
    /// (default e81123) to both bars, and wires all four panels.
    /// </summary>
    public override void Init()
    {
        _thisPage = this;
        base.Init();
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        text_title.text = "您现在占卜的是：" + UserData.instance.ZhanBuType;
        
        initFirstKind();
        initSecondKind();
        initThirdKind();
        initFourthKind();
    }

    /// <summary>
    /// Time-based mode. Sure only checks that a time was picked; the trigrams are computed after
    /// the server reply in HandleMeiHuaYiShuData.
    /// </summary>
    private void initFirstKind()
    {
        Text qiguatime = item1.Find("qiguatime").GetComponent<Text>();
        qiguatime.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseTimeDate(1, qiguatime);
        });
        
        item1.Find("Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // The placeholder text stays until the picker callback replaces it, and that callback
            // also sets chooseTime1, so passing this check means chooseTime1 is set.
            if (qiguatime.text=="请输入起卦时间")
            {
                CommonUtil.Toast("请完善信息");
                return;
            }
            typeFlag = 1;
            GetIsBuyDivination();
        });
    }
    
    /// <summary>
    /// Primary/changed-hexagram mode. The time comes either from the picker or, in the 四柱 branch,
    /// from a date chosen in the pillar-search dialog.
    /// </summary>
    private void initSecondKind()
    {
        Text zhugua = item2.Find("xuangua/zhugua").GetComponent<Text>();
        Text biangua = item2.Find("xuangua/biangua").GetComponent<Text>();
        item2.Find("xuangua").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ChooseGuaMing chooseGuaMing = new ChooseGuaMing();
            // Fills both labels from one ChooseGuaMing pick and sets the filled-in text colour.
            chooseGuaMing.GainDataAction = () =>
            {
                zhugua.color = CommonUtil.HexToColor("323232");
                zhugua.text = chooseGuaMing.selectedZhu;
                
                biangua.color = CommonUtil.HexToColor("323232");
                biangua.text = chooseGuaMing.selectedBian;
            };
            chooseGuaMing.Init(Transform,"卦名");
        });
        
        Toggle anShijian = item2.Find("type/shijian").GetComponent<Toggle>();
        Toggle anSiZhu = item2.Find("type/sizhu").GetComponent<Toggle>();
        qiguatime2 = item2.Find("qiguatime").GetComponent<Text>();
        qiguatime2.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // Both toggles are checked independently, so with both on, both the picker and the
            // pillar chooser open.
            if (anShijian.isOn)
            {
                ShowChooseTimeDate(2, qiguatime2);
            }
            if (anSiZhu.isOn)
            {
                ChooseGanZhi chooseGanZhi = new ChooseGanZhi();
                chooseGanZhi.Init(Transform);
                // Saves the four picked pillars into the shared UserData and asks the server for
                // matching dates; the reply fills the list in HandleFanTuiList.
                chooseGanZhi.GainDataAction = () =>
                {
                    UserData.instance.BaZiFanTuiData.MLBZ = new BaZiShuJuModel()
                    {
                        NGZ = chooseGanZhi.selectedYear,
                        YGZ = chooseGanZhi.selectedMonth,
                        RGZ = chooseGanZhi.selectedDay,
                        SGZ = chooseGanZhi.selectedHour,
                    };
                    BaZiFanTuiListData();
                };
            }
        });

        item2.Find("Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            if (zhugua.text == "请输入" || biangua.text == "请输入" || qiguatime2.text == "请输入起卦时间")
            {
                CommonUtil.Toast("请完善信息");
                return;
            }

            // Converts both hexagram names to their codes; the loop reads six characters, so each
            // code needs at least six.
            string zhu_bagua_bianma = NativeData.guamingbianma(zhugua.text);
            string bian_bagua_bianma = NativeData.guamingbianma(biangua.text);
            
            guaList2 = new List<int>();
            // Compares position by position. A matching digit is kept as a still line. Where the
            // two differ, the primary's 0 becomes 2 and its 1 becomes 3, marking a moving line.
            // Example: "010111" against "011111" gives 0,1,2,1,1,1.
            for (int i = 0; i < 6; i++)
            {
                if (zhu_bagua_bianma[i].ToString() == bian_bagua_bianma[i].ToString())
                {
                    guaList2.Add(int.Parse(zhu_bagua_bianma[i].ToString()));
                }
                else
                {
                    if (zhu_bagua_bianma[i].ToString() == "0")
                    {
                        guaList2.Add(2);
                    }
                    if (zhu_bagua_bianma[i].ToString() == "1")
                    {
                        guaList2.Add(3);
                    }
                }
            }
            typeFlag = 2;
            GetIsBuyDivination();
        });
    }
    
    /// <summary>
    /// Manual six-line mode; each line field opens the shared ChooseLiuYao overlay with its own
    /// title.
    /// </summary>
    private void initThirdKind()
    {
        Text yao1 = item3.Find("yao1").GetComponent<Text>();
        Text yao2 = item3.Find("yao2").GetComponent<Text>();
        Text yao3 = item3.Find("yao3").GetComponent<Text>();
        Text yao4 = item3.Find("yao4").GetComponent<Text>();
        Text yao5 = item3.Find("yao5").GetComponent<Text>();
        Text yao6 = item3.Find("yao6").GetComponent<Text>();

        yao1.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseLiuYao("手工指定初爻", yao1);
        });
        yao2.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseLiuYao("手工指定二爻", yao2);
        });
        yao3.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseLiuYao("手工指定三爻", yao3);
        });
        yao4.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseLiuYao("手工指定四爻", yao4);
        });
        yao5.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseLiuYao("手工指定五爻", yao5);
        });
        yao6.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseLiuYao("手工指定上爻", yao6);
        });
        
        Text qiguatime = item3.Find("qiguatime").GetComponent<Text>();
        qiguatime.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseTimeDate(3, qiguatime);
        });

        item3.Find("Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            // Every line must have been given one of the four labels, so the IndexOf calls below
            // always find a match.
            if (yao1.text == "请输入" || yao2.text == "请输入" || yao3.text == "请输入" || yao4.text == "请输入" || yao5.text == "请输入" || yao6.text == "请输入" || qiguatime.text == "请输入起卦时间")
            {
                CommonUtil.Toast("请完善信息");
                return;
            }

            // The position in this array is the line code: 少阴 = 0 and 少阳 = 1 (still), 老阴 = 2 and
            // 老阳 = 3 (moving). These are the same codes the other modes produce.
            string[] seckillStatus = {"少阴", "少阳", "老阴", "老阳"};
            guaList3 = new List<int>();
            guaList3.Add(seckillStatus.ToList().IndexOf(yao1.text));
            guaList3.Add(seckillStatus.ToList().IndexOf(yao2.text));
            guaList3.Add(seckillStatus.ToList().IndexOf(yao3.text));
            guaList3.Add(seckillStatus.ToList().IndexOf(yao4.text));
            guaList3.Add(seckillStatus.ToList().IndexOf(yao5.text));
            guaList3.Add(seckillStatus.ToList().IndexOf(yao6.text));
            typeFlag = 3;
            GetIsBuyDivination();
        });
    }
    
    /// <summary>
    /// Trigram-number mode: upper and lower trigrams, plus a moving line taken either from the hour
    /// sum or from a custom number.
    /// </summary>
    private void initFourthKind()
    {
        Text shanggua = item4.Find("guashu/shanggua").GetComponent<Text>();
        Text xiagua = item4.Find("guashu/xiagua").GetComponent<Text>();
        item4.Find("guashu").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ChooseGuaMing chooseGuaMing = new ChooseGuaMing();
            chooseGuaMing.GainDataAction = () =>
            {
                shanggua.color = CommonUtil.HexToColor("323232");
                shanggua.text = chooseGuaMing.selectedZhu;
                
                xiagua.color = CommonUtil.HexToColor("323232");
                xiagua.text = chooseGuaMing.selectedBian;
            };
            chooseGuaMing.Init(Transform,"上下卦");
        });

        // Each time the overlay opens, each child's old handlers are removed before a new one is
        // bound with its index i. The handler shows i + 1, so the first child gives "1".
        item4.Find("type/num").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ChooseDongYao.gameObject.SetActive(true);
            DongYao_bg.AddClickEvent(() =>
            {
                ChooseDongYao.gameObject.SetActive(false);
            });
            for (int i = 0; i < DongYao_dy.childCount; i++)
            {
                DongYao_dy.GetChild(i).GetComponent<UIMessageButton>().RemoveClickEvents();
                DongYao_dy.GetChild(i).GetComponent<UIMessageButton>().AddClickEvent((obj) =>
                {
                    int num = (int)obj;
                    item4.Find("type/num").GetComponent<Text>().text = (num + 1).ToString();
                    
                    
                    ChooseDongYao.gameObject.SetActive(false);
                }, i);
            }
        });
        
        Text qiguatime = item4.Find("qiguatime").GetComponent<Text>();
        qiguatime.GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            ShowChooseTimeDate(4, qiguatime);
        });

        item4.Find("Sure").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            if (shanggua.text == "请输入" || xiagua.text == "请输入" || qiguatime.text == "请输入起卦时间")
            {
                CommonUtil.Toast("请完善信息");
                return;
            }

            string shangguabianma = NativeData.shangxiaguabianma(shanggua.text);
            string xiaguabianma = NativeData.shangxiaguabianma(xiagua.text);
            // The lower trigram's code comes first, so positions 0 to 2 belong to the lower
            // trigram and 3 to 5 to the upper.
            string fullgua = xiaguabianma + shangguabianma;
            
            int i = 0;
            // 区时辰
            if (item4.Find("type/shichen").GetComponent<Toggle>().isOn)
            {
                // Takes the character at index 1 of each trigram label as its number, adds the
                // hour's branch number, and reduces mod 6. Example: lower "坎6", upper "离3",
                // shichenshu 7 gives 16 % 6 = 4.
                i = (int.Parse(xiagua.text[1].ToString()) + int.Parse(shanggua.text[1].ToString()) + shichenshu) % 6;
            }
            // 自定义
            if (item4.Find("type/zidingyi").GetComponent<Toggle>().isOn)
            {
                // Custom mode uses the number shown in type/num, which the overlay sets as 1 or
                // more.
                i = int.Parse(item4.Find("type/num").GetComponent<Text>().text);
            }
            // Turns the 1-based line number into a 0-based index, with 0 standing for the sixth
            // line: 4 becomes 3, and 0 becomes 5. If neither toggle is on, i stays 0 and the sixth
            // line moves.
            i = i == 0 ? 5 : i - 1;
            // 替换为动爻
            guaList4 = new List<int>();
            // Copies the six digits and marks only position i as moving: its 0 becomes 2, its 1
            // becomes 3.
            for (int j = 0; j < fullgua.Length; j++)
            {
                if (j == i)
                {
                    if (fullgua[j].ToString() == "0")
                    {
                        guaList4.Add(2);
                    }
                    if (fullgua[j].ToString() == "1")
                    {
                        guaList4.Add(3);
                    }
                }
                else
                {
                    guaList4.Add(int.Parse(fullgua[j].ToString()));
                }
            }
            typeFlag = 4;
            GetIsBuyDivination();
        });
    }

    /// <summary>
    /// Opens the line overlay for one field. Every button's old handlers are removed first, so a
    /// pick writes only into theText and then hides the overlay.
    /// </summary>
    private void ShowChooseLiuYao(string title, Text theText)
    {
        ChooseLiuYao.gameObject.SetActive(true);
        LiuYao_title.text = title;
        LiuYao_bg.RemoveClickEvents();
        LiuYao_bg.AddClickEvent(() =>
        {
            ChooseLiuYao.gameObject.SetActive(false);
        });
        
        LiuYao_laoyin.RemoveClickEvents();
        LiuYao_laoyin.AddClickEvent(() =>
        {
            theText.color = CommonUtil.HexToColor("323232");
            theText.text = "老阴";
            ChooseLiuYao.gameObject.SetActive(false);
        });
        LiuYao_laoyang.RemoveClickEvents();
        LiuYao_laoyang.AddClickEvent(() =>
        {
            theText.color = CommonUtil.HexToColor("323232");
            theText.text = "老阳";
            ChooseLiuYao.gameObject.SetActive(false);
        });
        LiuYao_shaoyin.RemoveClickEvents();
        LiuYao_shaoyin.AddClickEvent(() =>
        {
            theText.color = CommonUtil.HexToColor("323232");
            theText.text = "少阴";
            ChooseLiuYao.gameObject.SetActive(false);
        });
        LiuYao_shaoyang.RemoveClickEvents();
        LiuYao_shaoyang.AddClickEvent(() =>
        {
            theText.color = CommonUtil.HexToColor("323232");
            theText.text = "少阳";
            ChooseLiuYao.gameObject.SetActive(false);
        });
    }
    
    /// <summary>
    /// 展示选择起卦时间的弹窗
    /// </summary>
    /// <param name="type"></param>
    private void ShowChooseTimeDate(int type, Text qiguatime)
    {
        ChooseGongNongLi chooseGongLiNongLi = new ChooseGongNongLi();
        chooseGongLiNongLi.gStartYear = 1;
        chooseGongLiNongLi.gYearCount = 9999 ;
        chooseGongLiNongLi.nStartYear = 1;
        chooseGongLiNongLi.nYearCount = 9999;
        chooseGongLiNongLi.gTitle= "公元1年—公元9999年";
        chooseGongLiNongLi.nTitle = "公元1年—公元9999年";
        chooseGongLiNongLi.BiaoZhunType = "公历";
        chooseGongLiNongLi.GainDataAction = () =>
        {
            if (chooseGongLiNongLi.SelectedRiLi == "公历")
            {
                qiguatime.text = chooseGongLiNongLi.gSelectedData;
            }
            else
            {
                qiguatime.text = chooseGongLiNongLi.nSelectedData;
            }
            qiguatime.color = CommonUtil.HexToColor("323232");
            
            // type selects which panel's ChooseTime to overwrite; values outside 1 to 4 only
            // update the text.
            if (type == 1)
            {
                chooseTime1 = new ChooseTime(int.Parse(chooseGongLiNongLi.gSelectedYear), int.Parse(chooseGongLiNongLi.gSelectedMonth),int.Parse(chooseGongLiNongLi.gSelectedDay), int.Parse(chooseGongLiNongLi.gSelectedHour), int.Parse(chooseGongLiNongLi.gSelectedMinute));
            }
            if (type == 2)
            {
                chooseTime2 = new ChooseTime(int.Parse(chooseGongLiNongLi.gSelectedYear), int.Parse(chooseGongLiNongLi.gSelectedMonth),int.Parse(chooseGongLiNongLi.gSelectedDay), int.Parse(chooseGongLiNongLi.gSelectedHour), int.Parse(chooseGongLiNongLi.gSelectedMinute));
            }
            if (type == 3)
            {
                chooseTime3 = new ChooseTime(int.Parse(chooseGongLiNongLi.gSelectedYear), int.Parse(chooseGongLiNongLi.gSelectedMonth),int.Parse(chooseGongLiNongLi.gSelectedDay), int.Parse(chooseGongLiNongLi.gSelectedHour), int.Parse(chooseGongLiNongLi.gSelectedMinute));
            }
            if (type == 4)
            {
                chooseTime4 = new ChooseTime(int.Parse(chooseGongLiNongLi.gSelectedYear), int.Parse(chooseGongLiNongLi.gSelectedMonth),int.Parse(chooseGongLiNongLi.gSelectedDay), int.Parse(chooseGongLiNongLi.gSelectedHour), int.Parse(chooseGongLiNongLi.gSelectedMinute));
                
                // Maps the picked hour through the picker's SHI_JIAN_SHI_CHEN table to a branch
                // name, then stores that name's 1-based position in dizhiList for the fourth
                // panel's moving-line sum.
                string shiChen = chooseGongLiNongLi.SHI_JIAN_SHI_CHEN[int.Parse(chooseGongLiNongLi.gSelectedHour)];
                shichenshu = dizhiList.ToList().IndexOf(shiChen);
            }
        };
        // Hands the picker, this window's transform and the skin colour to Window_BaZiPaiPan's
        // static fields before calling GetAllChaoDai, which reads them from there.
        chooseGongLiNongLi.GetChaoDaiAction = () =>
        {
            Window_BaZiPaiPan.chooseRiLi = chooseGongLiNongLi.gongNongLi;
            Window_BaZiPaiPan.ThisTransform = Transform;
            Window_BaZiPaiPan.skinColor = skinColor;
            Window_BaZiPaiPan.RiLiType = 1;
            Window_BaZiPaiPan.chooseType = chooseGongLiNongLi;
            Window_BaZiPaiPan.GetAllChaoDai();
        };
        chooseGongLiNongLi.Init(Transform);
    }

    /// <summary>
    /// Posts the four pillars saved by the 四柱 chooser as form fields; the matching dates come back
    /// through HandleFanTuiList.
    /// </summary>
    public void BaZiFanTuiListData()
    {
        string TheString = String.Format("NGZ={0}&YGZ={1}&RGZ={2}&SGZ={3}", UserData.instance.BaZiFanTuiData.MLBZ.NGZ,
            UserData.instance.BaZiFanTuiData.MLBZ.YGZ, UserData.instance.BaZiFanTuiData.MLBZ.RGZ,
            UserData.instance.BaZiFanTuiData.MLBZ.SGZ);
        MonoSingleton<HttpHelper>.instance.RequestPost("bz/GetShengRiByBaZi", TheString);
    }

    /// <summary>
    /// On success, slides in a dialog with one cloned row per date returned, then parses SJLB. On
    /// any other code it only shows the server message.
    /// </summary>
    public void HandleFanTuiList(ApiResult data)
    {
        var code = data.ReturnCode;
        switch (code)
        {
            case (int)ApiCode.SUCCESS:
                fanTuiDialog = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "BaZiFanTuiDialog"));
                fanTuiDialog.transform.SetParent(Transform, false);
                // Slides the dialog to x = 0 over 0.3 s and wires its background to close it only
                // after the slide finishes. Closing slides it to x = 800 and destroys it 0.8 s
                // later, after the slide-out ends.
                fanTuiDialog.transform.DOLocalMoveX(0, 0.3f).OnComplete(() =>
                {
                    fantui_bg = fanTuiDialog.transform.Find("BG").GetComponent<UIMessageButton>();
                    fantui_bg.gameObject.SetActive(true);
                    fantui_bg.AddClickEvent(() =>
                    {
                        fantui_bg.gameObject.SetActive(false);
                        fanTuiDialog.transform.DOLocalMoveX(800, 0.3f);
                        GameObject.Destroy(fanTuiDialog, 0.8f);
                    });
                });
                
                BaZiFanTuiShuJu backBean = JsonMapper.ToObject<BaZiFanTuiShuJu>(data.ReturnData);
                
                Transform TempTransform = fanTuiDialog.transform.Find("ScrollView/Viewport/item");
                Transform Content = fanTuiDialog.transform.Find("ScrollView/Viewport/Content");
                
                for (int i = 0; i < backBean.SJLB.Count; i++)
                {
                    BaZiFanTuiList item = backBean.SJLB[i];
                    // Rows are cloned from the hidden template under Viewport and made active;
                    // every row shows the same four pillars from MLBZ.
                    Transform itemT = GameObject.Instantiate(TempTransform).transform;
                    itemT.gameObject.SetActive(true);
                    itemT.SetParent(Content, false);

                    itemT.Find("ngz/Text").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(backBean.MLBZ.NGZ);
                    itemT.Find("ygz/Text").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(backBean.MLBZ.YGZ);
                    itemT.Find("rgz/Text").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(backBean.MLBZ.RGZ);
                    itemT.Find("sgz/Text").GetComponent<Text>().text = CommonUtil.BaZiYanSeSheZhiStr(backBean.MLBZ.SGZ);

                    Text time = itemT.Find("time").GetComponent<Text>();
                    // Pads month, day, hour and minute to two digits; for example 2020, 3, 5, 8, 7
                    // becomes "2020年03月05日08点07分".
                    time.text = String.Format("{0}年{1:00}月{2:00}日{3:00}点{4:00}分", item.CSRQ.Year,
                        item.CSRQ.Month,
                        item.CSRQ.Day, item.CSRQ.Hour, item.CSRQ.Minute);
                        
                    itemT.Find("chaodai").GetComponent<Text>().text = string.Join("\r\n", item.CDXX);

                    // Picking a row fills the second panel's time, closes the dialog, and sets
                    // chooseTime2 from that row's date, which keeps the text and chooseTime2 in
                    // step.
                    itemT.GetComponent<UIMessageButton>().AddClickEvent((o) =>
                    {
                        qiguatime2.text = time.text;
                        qiguatime2.color = CommonUtil.HexToColor("323232");

                        fantui_bg.gameObject.SetActive(false);
                        fanTuiDialog.transform.DOLocalMoveX(800, 0.3f);
                        GameObject.Destroy(fanTuiDialog, 0.8f);
                            
                        chooseTime2 = new ChooseTime(item.CSRQ.Year, item.CSRQ.Month,item.CSRQ.Day, item.CSRQ.Hour, item.CSRQ.Minute);
                    });
                }
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// 购买卦金
    /// </summary>
    public void GetIsBuyDivination()
    {
        // The same check runs for all four modes; ZBLX is always 2.
        string TheString = String.Format("Uid={0}&ZBLX={1}", UserData.instance.UserId, 2);
        MonoSingleton<HttpHelper>.instance.RequestPost("qg/GetIsBuyDivination", TheString);
    }
    
    /// <summary>
    /// Code SUCCESS continues to the divination request. Code 1 shows a dialog carrying the server
    /// message. Any other code only shows a toast.
    /// </summary>
    public void HandleIsBuyDivination(ApiResult data)
    {
        var code = data.ReturnCode;
        switch (code)
        {
            case (int)ApiCode.SUCCESS:
                // 购买成功
                GetMeiHuaYiShuData();
                break;
            case 1:
                // 弹窗
                GameObject vipDialog = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "VipDialog"));
                vipDialog.transform.SetParent(Transform, false);
                vipDialog.transform.Find("BG/Content").GetComponent<Text>().text = data.ReturnMessage;
                // Paying with 元宝 sends the purchase and closes the dialog. 会员 opens the membership
                // page. Tapping the dialog root just closes it.
                vipDialog.transform.Find("BG/Function/YuanBao").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    UserGouMaiDivination();
                    GameObject.Destroy(vipDialog);
                });
                vipDialog.transform.Find("BG/Function/HuiYuan").GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    CommonUtil.NextPage("HuiYuanOrder");
                });
                vipDialog.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    GameObject.Destroy(vipDialog);
                });
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// 元宝购买起卦
    /// </summary>
    private void UserGouMaiDivination()
    {
        // Device type is 1 on Android and 2 on any other platform; the payment type is sent as 0
        // and the divination type as 2.
        int sbType = Application.platform == RuntimePlatform.Android ? 1: 2;
        int num = 2;
                
        var Uid = UserData.instance.UserId;
        
        string TheString = String.Format("Uid={0}&zfType={1}&sbType={2}&zbType={3}", Uid, 0, sbType, num);
        MonoSingleton<HttpHelper>.instance.RequestPost("qg/UserGouMaiDivination", TheString);
    }
    
    /// <summary>
    /// On success it shows the message and replaces the stored 元宝 balance with ReturnData parsed as
    /// an int. Nothing here re-requests the divination data after a purchase.
    /// </summary>
    public void HandleUserGouMaiDivination(ApiResult data)
    {
        var code = data.ReturnCode;
        switch (code)
        {
            case (int)ApiCode.SUCCESS:
                // 购买成功
                CommonUtil.Toast(data.ReturnMessage);
                UserData.instance.Yuanbao = int.Parse(data.ReturnData);
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    /// <summary>
    /// Sends the ChooseTime that belongs to typeFlag, with seconds fixed at 0. Each panel's Sure
    /// check ensures that ChooseTime was set.
    /// </summary>
    private void GetMeiHuaYiShuData()
    {
        var Uid = UserData.instance.UserId;
        // 年月日时
        if (typeFlag == 1)
        {
            string TheString = String.Format("Uid={0}&year={1}&month={2}&day={3}&hour={4}&minute={5}&second={6}", Uid, chooseTime1.year, chooseTime1.month, chooseTime1.day, chooseTime1.hour, chooseTime1.minute, 0);
            MonoSingleton<HttpHelper>.instance.RequestPost("qg/GetMeiHuaYiShuData", TheString);
        }
        if (typeFlag == 2)
        {
            string TheString = String.Format("Uid={0}&year={1}&month={2}&day={3}&hour={4}&minute={5}&second={6}", Uid, chooseTime2.year, chooseTime2.month, chooseTime2.day, chooseTime2.hour, chooseTime2.minute, 0);
            MonoSingleton<HttpHelper>.instance.RequestPost("qg/GetMeiHuaYiShuData", TheString);
        }
        if (typeFlag == 3)
        {
            string TheString = String.Format("Uid={0}&year={1}&month={2}&day={3}&hour={4}&minute={5}&second={6}", Uid, chooseTime3.year, chooseTime3.month, chooseTime3.day, chooseTime3.hour, chooseTime3.minute, 0);
            MonoSingleton<HttpHelper>.instance.RequestPost("qg/GetMeiHuaYiShuData", TheString);
        }
        if (typeFlag == 4)
        {
            string TheString = String.Format("Uid={0}&year={1}&month={2}&day={3}&hour={4}&minute={5}&second={6}", Uid, chooseTime4.year, chooseTime4.month, chooseTime4.day, chooseTime4.hour, chooseTime4.minute, 0);
            MonoSingleton<HttpHelper>.instance.RequestPost("qg/GetMeiHuaYiShuData", TheString);
        }
    }
    
    public void HandleMeiHuaYiShuData(ApiResult data)
    {
        var code = data.ReturnCode;
        switch (code)
        {
            case (int)ApiCode.SUCCESS:
                LiuYaoBean TheBean = JsonMapper.ToObject<LiuYaoBean>(data.ReturnData);

                // Time-based mode. The year number is the branch (NGZ[1]) when 年支 is on, otherwise
                // the stem (NGZ[0]), and month, day and hour come from the lunar fields. All
                // numbers are 1-based through the "#" fillers.
                if (typeFlag == 1)
                {
                    int nian; int yue; int ri; int shi;

                    if (item1.Find("ganzhi/nianzhi").GetComponent<Toggle>().isOn)
                    {
                        nian = dizhiList.ToList().IndexOf(TheBean.MLBZ.NGZ[1].ToString());
                    }
                    else
                    {
                        nian = tianganList.ToList().IndexOf(TheBean.MLBZ.NGZ[0].ToString());
                    }
                    
                    yue = yuefenList.ToList().IndexOf(TheBean.QGNL.NLY);
                    ri = riqiList.ToList().IndexOf(TheBean.QGNL.NLR);
                    shi = dizhiList.ToList().IndexOf(TheBean.QGNL.NLS);

                    // Upper = (year + month + day) mod 8 and lower = (that + hour) mod 8, with 0
                    // read as 8. Moving line = (year + month + day + hour) mod 6, turned 0-based
                    // with 0 read as index 5. Example: 3, 5, 10, 7 gives upper 2, lower 1 and
                    // index 0.
                    int shanggua = (nian + yue + ri) % 8;
                    shanggua = shanggua == 0 ? 8 : shanggua;
                    int xiagua = (nian + yue + ri + shi) % 8;
                    xiagua = xiagua == 0 ? 8 : xiagua;
                    int dongyao = (nian + yue + ri + shi) % 6;
                    dongyao = dongyao == 0 ? 5 : dongyao - 1;
                    
                    UnityEngine.Debug.LogError("年" + nian + "月" + yue + "日" + ri + "时" + shi);
                    UnityEngine.Debug.LogError("总值" + (nian + yue + ri + shi));
                    UnityEngine.Debug.LogError("求上卦" + shanggua);
                    UnityEngine.Debug.LogError("求下卦" + xiagua);
                    UnityEngine.Debug.LogError("动爻" + dongyao);
                    
                    // 获取卦的本卦值
                    string shanggua_bagua_bianma = NativeData.shangxiaguabianma(GUA_NAME[shanggua]);
                    string xiagua_bagua_bianma = NativeData.shangxiaguabianma(GUA_NAME[xiagua]);
                    // Lower trigram first, as in the fourth mode, so the moving index counts from
                    // the lower trigram.
                    string fullgua = xiagua_bagua_bianma + shanggua_bagua_bianma;
                    // 替换为动爻
                    guaList1 = new List<int>();
                    for (int i = 0; i < fullgua.Length; i++)
                    {
                        if (i == dongyao)
                        {
                            if (fullgua[i].ToString() == "0")
                            {
                                guaList1.Add(2);
                            }
                            if (fullgua[i].ToString() == "1")
                            {
                                guaList1.Add(3);
                            }
                        }
                        else
                        {
                            guaList1.Add(int.Parse(fullgua[i].ToString()));
                        }
                    }
                    
                    UserData.instance.LiuGuaList = guaList1;
                }
                
                // The lists for modes 2 to 4 were built when Sure was pressed, before the purchase
                // check; this step only hands them on.
                if (typeFlag == 2)
                {
                    UserData.instance.LiuGuaList = guaList2;
                }

                if (typeFlag == 3)
                {
                    UserData.instance.LiuGuaList = guaList3;
                }

                if (typeFlag == 4)
                {
                    UserData.instance.LiuGuaList = guaList4;
                }
                
                // The next page receives both the line codes and the raw reply JSON through
                // UserData.
                UserData.instance.LiuYaoBeanString = data.ReturnData;
                // 进入下个界面
                CommonUtil.NextPage("GuaXiangJieGua");
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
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

    /// <summary>
    /// Holds one picked moment as plain ints; seconds are not stored, so the request always sends
    /// 0.
    /// </summary>
    public class ChooseTime
    {
        public int year = 0;
        public int month = 0;
        public int day = 0;
        public int hour = 0;
        public int minute = 0;

        public ChooseTime(int year, int month, int day, int hour, int minute)
        {
            this.year = year;
            this.month = month;
            this.day = day;
            this.hour = hour;
            this.minute = minute;
        }
    }
}
