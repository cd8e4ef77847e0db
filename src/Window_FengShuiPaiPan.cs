/*
 * Fills the PaiPan container with nine cloned cells for the house facing held in
 * UserData.instance. When DingXiangType is 1, GetBaZhaiInFo turns the facing into a caption and
 * nine labels, and a click on a labelled cell stores that label in FengShuiType and opens
 * FengShuiBuJu. When it is 2, ShowXuanKong combines four inputs: a period table from DaYunDatas, a
 * year table chosen by getln_start, and two star sequences that getYang or getYin build from the
 * directions in getZF and the cells in getZx. The ChangeInfo picker can rerun ShowXuanKong with
 * another period, facing and year, and the old cells are cleared first.
 */
using BDFramework.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[UI(48, "Windows/FengShuiPaiPan")]
public class Window_FengShuiPaiPan : AWindow
{
    [TransformPath("StatusBar")] public RawImage StatusBar;
    [TransformPath("TitleBar")] public RawImage TitleBar;
    [TransformPath("TitleBar/back")] public UIMessageButton btn_back;
    [TransformPath("Info/zuoxiang")] public Text zuoxiang;
    [TransformPath("Info/shuoming")] public Text shuoming;
    [TransformPath("Info/liunian")] public Text liunian;
    [TransformPath("Info/dayun")] public Text dayun;
    [TransformPath("PaiPan")] public Transform PaiPan;
    /// <summary>
    /// bazhaipan, xuankongpan and morenpan are templates. Each use clones one with Instantiate,
    /// activates the clone and parents it under PaiPan without keeping world position, so the
    /// templates stay untouched.
    /// </summary>
    [TransformPath("bazhaipan")] public Transform bazhaipan;
    [TransformPath("xuankongpan")] public Transform xuankongpan;
    [TransformPath("morenpan")] public Transform morenpan;

    [TransformPath("ChangeInfo")] public UIMessageButton ChangeInfo;

    /// <summary>
    /// Every Nums here equals getYang of the period's number, so Nums[4] is the period itself; for
    /// example 坎一运 is getYang(1) = {9,5,7,8,1,3,4,6,2}. Index is the period number minus one and
    /// picks the entry in getZF's result. ShowXuanKong also picks a year table by its position in
    /// this dictionary, so the entry order matters.
    /// </summary>
    private Dictionary<string, DaYunData> DaYunDatas = new Dictionary<string, DaYunData> {
        { "坎一运", new DaYunData("（1864-1883年）", 0, new int[] { 9, 5, 7, 8, 1, 3, 4, 6, 2 }) },
        { "坤二运", new DaYunData("（1884-1903年）", 1, new int[] { 1, 6, 8, 9, 2, 4, 5, 7, 3 }) },
        { "震三运", new DaYunData("（1904-1923年）", 2, new int[] { 2, 7, 9, 1, 3, 5, 6, 8, 4 }) },
        { "巽四运", new DaYunData("（1924-1943年）", 3, new int[] { 3, 8, 1, 2, 4, 6, 7, 9, 5 }) },
        { "中五运", new DaYunData("（1944-1963年）", 4, new int[] { 4, 9, 2, 3, 5, 7, 8, 1, 6 }) },
        { "乾六运", new DaYunData("（1964-1983年）", 5, new int[] { 5, 1, 3, 4, 6, 8, 9, 2, 7 }) },
        { "兑七运", new DaYunData("（1984-2003年）", 6, new int[] { 6, 2, 4, 5, 7, 9, 1, 3, 8 }) },
        { "艮八运", new DaYunData("（2004-2023年）", 7, new int[] { 7, 3, 5, 6, 8, 1, 2, 4, 9 }) },
        { "离九运", new DaYunData("（2024-2043年）", 8, new int[] { 8, 4, 6, 7, 9, 2, 3, 5, 1 }) }
    };

    // UpNum: "零"~"九",数字(0..9)到中文数量名的查表
    private string UpNum = "零一二三四五六七八九";

    /// <summary>
    /// Two-character label for each cell 0..8, split into dayun1 and dayun2. Its numbers read
    /// 4,9,2,3,5,7,8,1,6, which is the 中五运 table, getYang(5).
    /// </summary>
    private string[] YunArray = new string[] { "巽四", "离九", "坤二", "震三", "中五", "兑七", "艮八", "坎一", "乾六" };

    /// <summary>
    /// Order in which getYang and getYin fill the cells: centre cell 4 first, then 8, 5, 6, 1, 7,
    /// 2, 3, 0. It is a permutation of 0..8, so every cell is written exactly once.
    /// </summary>
    private int[] index = new int[] { 4, 8, 5, 6, 1, 7, 2, 3, 0 };

    public Window_FengShuiPaiPan(string path) : base(path) {
    }
    public override void Init() {
        base.Init();
        // The skin colour is the SkinColor preference read as hex, defaulting to e81123; it also
        // tints the ChangeInfo button in mode 2.
        Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = color;
    TitleBar.color = color;
        btn_back.AddClickEvent(() => CommonUtil.BackPage());
        zuoxiang.text = UserData.instance.FengShuiZuoXiang;

        // Type 1 builds the labelled chart and type 2 the star chart; any other value shows only
        // the facing text.
        if (UserData.instance.DingXiangType == 1) {
            shuoming.gameObject.SetActive(true);
            // GetBaZhaiInFo returns null for a facing outside its 24 cases, and reading Keys from
            // null then throws, so the facing must be one of them.
            var baZhaiPanNeedInfo = GetBaZhaiInFo(UserData.instance.FengShuiZuoXiang);
            shuoming.text = baZhaiPanNeedInfo.Keys.First();

            // The result has one entry: the key is the caption and the value holds nine labels,
            // one per cell, in the order the cells are added to PaiPan.
            for (int i = 0; i < baZhaiPanNeedInfo.Values.First().Length; i++) {
                // Cell 4 gets a morenpan clone with no text and no click handler, so the digit at
                // index 4 of the labels is never shown.
                if (i == 4) {
                    Transform transform = UnityEngine.Object.Instantiate(morenpan);
                    transform.gameObject.SetActive(true);
                    transform.SetParent(PaiPan, false);
                    continue;
                }
                Transform child;
                child = UnityEngine.Object.Instantiate(bazhaipan);
                child.Find("Text").GetComponent<Text>().text = baZhaiPanNeedInfo.Values.First()[i];
                // The labels 财位, 健康, 文昌 and 桃花 show picJ; the other four show picX.
                if (baZhaiPanNeedInfo.Values.First()[i] == "财位" || baZhaiPanNeedInfo.Values.First()[i] == "健康" || baZhaiPanNeedInfo.Values.First()[i] == "文昌" || baZhaiPanNeedInfo.Values.First()[i] == "桃花") {
                    child.Find("picJ").gameObject.SetActive(true);
                }
                else {
                    child.Find("picX").gameObject.SetActive(true);
                }
                // The index travels as the click argument and is cast back from object. A for-loop
                // variable captured directly would be shared by every handler and would read 9
                // once the loop ends.
                child.GetComponent<UIMessageButton>().AddClickEvent((obj) => {
                    int num = (int)obj;
                    UserData.instance.FengShuiType = baZhaiPanNeedInfo.Values.First()[num];
                    CommonUtil.NextPage("FengShuiBuJu");
                }, i);

                child.gameObject.SetActive(true);
                child.SetParent(PaiPan, false);
            }
        }
        if (UserData.instance.DingXiangType == 2) {
            liunian.gameObject.SetActive(true);
            dayun.gameObject.SetActive(true);
            ChangeInfo.gameObject.SetActive(true);
            ChangeInfo.GetComponent<RoundedRawImage>().color = color;
            // The first view uses the current year and the period whose twenty years hold it
            // (1864 starts 坎一运, the nine repeat every 180 years), e.g. 2026 is in 离九运.
            ShowXuanKong(DaYunDatas.Keys.ToList()[(DateTime.Now.Year - 1864) / 20 % 9], DateTime.Now.Year);
            // Each click creates a new picker under this window's Transform, and its
            // GainDataAction receives the chosen period, facing and year as strings.
            ChangeInfo.AddClickEvent(() => {
                ChooseYunXiangNian chooseYunXiangNian = new ChooseYunXiangNian();
                chooseYunXiangNian.GainDataAction = () => {
                    Debug.LogError(chooseYunXiangNian.selectedYun + "  " + chooseYunXiangNian.selectedXiang + "  " + chooseYunXiangNian.selectedNain);
                    // The facing text has to change before ShowXuanKong runs, because ShowXuanKong
                    // reads the facing back from zuoxiang.text. int.Parse throws if the chosen
                    // year is not a whole number.
                    zuoxiang.text = chooseYunXiangNian.selectedXiang;
                    ShowXuanKong(chooseYunXiangNian.selectedYun, int.Parse(chooseYunXiangNian.selectedNain));
                };
                chooseYunXiangNian.Init(this.Transform);
            });
        }
    }

    /// <summary>
    /// YunName must be a DaYunDatas key, and zuoxiang.text must hold at least four characters.
    /// Example with 离九运, 坐子向午 and 2026: getZx gives cells 7 and 1, whose period stars are 5 and 4.
    /// getZF(...)[8] is 逆#顺, so the mountain stars are getYin(5) and the facing stars getYang(4).
    /// getln_start(2026) is 1, so num3 shows the 坎一运 table.
    /// </summary>
    private void ShowXuanKong(string YunName, int Year) {
        liunian.text  = "流年：" + Year;
        dayun.text    = "大运：" + YunName + DaYunDatas[YunName].Years;
        // The year table is the entry at position getln_start(Year) − 1, which is the table whose
        // centre star is the year's number.
        int[] nums    = DaYunDatas.ToList()[getln_start(Year) - 1].Value.Nums;
        string[] zfs  = getZF(this.zuoxiang.text);
        // dirs[0] steers the mountain stars and dirs[1] the facing stars. 顺 counts up with
        // getYang; any other text counts down with getYin.
        string[] dirs = zfs[DaYunDatas[YunName].Index].Split('#');

        // Each sequence starts from the period star in the sitting cell getZx(...)[0] or in the
        // facing cell [1], so shanXing[4] and xiangXing[4] are those two stars.
        int[] shanXing = (dirs[0] == "顺")
            ? getYang(DaYunDatas[YunName].Nums[getZx(this.zuoxiang.text)[0]])
                : getYin(DaYunDatas[YunName].Nums[getZx(this.zuoxiang.text)[0]]);
        int[] xiangXing = (dirs[1] == "顺")
            ? getYang(DaYunDatas[YunName].Nums[getZx(this.zuoxiang.text)[1]])
                : getYin(DaYunDatas[YunName].Nums[getZx(this.zuoxiang.text)[1]]);

        // 清掉旧格
        for (int i = 0; i < this.PaiPan.childCount; i++)
            UnityEngine.Object.Destroy(this.PaiPan.GetChild(i).gameObject);

        // Object.Destroy takes effect only after the current frame's update. The removal loop
        // therefore walks childCount with no shifting indices, and the nine new cells sit beside
        // the old ones until then.
        for (int i = 0; i < this.YunArray.Length; i++) {
            Transform child = UnityEngine.Object.Instantiate(this.xuankongpan);
            child.Find("num1").GetComponent<Text>().text  = shanXing[i].ToString();
            child.Find("num2").GetComponent<Text>().text  = xiangXing[i].ToString();
            child.Find("num3").GetComponent<Text>().text  = nums[i].ToString();
            // UpNum is indexed by the period star to give its Chinese numeral; num3 is the year
            // star, and num1 and num2 are the mountain and facing stars.
            child.Find("num4").GetComponent<Text>().text  = this.UpNum[DaYunDatas[YunName].Nums[i]].ToString();
            child.Find("dayun1").GetComponent<Text>().text = this.YunArray[i][0].ToString();
            child.Find("dayun2").GetComponent<Text>().text = this.YunArray[i][1].ToString();

            // The cell whose period star equals the centre of shanXing gets the first two characters
            // of the facing, and the cell that equals the centre of xiangXing gets the last two.
            if (shanXing[4] == DaYunDatas[YunName].Nums[i])
                child.Find("zuoxiang").GetComponent<Text>().text = this.zuoxiang.text[0] + "" + this.zuoxiang.text[1];
            else if (xiangXing[4] == DaYunDatas[YunName].Nums[i])
                child.Find("zuoxiang").GetComponent<Text>().text = this.zuoxiang.text[2] + "" + this.zuoxiang.text[3];
            else
                child.Find("zuoxiang").GetComponent<Text>().text = string.Empty;

            child.gameObject.SetActive(true);
            child.SetParent(PaiPan, false);
        }
    }

    /// <summary>
    /// Maps each facing to a caption and nine cell labels. The 24 cases come in groups of three
    /// that share one result, and any other facing, including null, returns null.
    /// </summary>
    public Dictionary<string, string[]> GetBaZhaiInFo(string zuoxiang) {
        Dictionary<string, string[]> result = null;
        switch (zuoxiang) {
            case "坐子向午": case "坐癸向丁": case "坐壬向丙":
                result = new Dictionary<string, string[]> { { "房屋的坐向是:坐正北朝正南,以下是此坐向的具体排盘", new string[] { "婚变", "财位", "小人", "祸害", "1", "健康", "破财", "桃花", "文昌" } } };
                break;
            case "坐午向子": case "坐丁向癸": case "坐丙向壬":
                result = new Dictionary<string, string[]> { { "房屋的坐向是:坐正南朝正北,以下是此坐向的具体排盘", new string[] { "破财", "桃花", "祸害", "小人", "2", "文昌", "婚变", "财位", "健康" } } };
                break;
            case "坐坤向艮": case "坐申向寅": case "坐未向丑":
                result = new Dictionary<string, string[]> { { "房屋的坐向是:坐西南朝东北,以下是此坐向的具体排盘", new string[] { "桃花", "破财", "文昌", "健康", "3", "祸害", "财位", "婚变", "小人" } } };
                break;
            case "坐艮向坤": case "坐寅向申": case "坐丑向未":
                result = new Dictionary<string, string[]> { { "房屋的坐向是:坐东北朝西南,以下是此坐向的具体排盘", new string[] { "健康", "小人", "财位", "桃花", "4", "婚变", "文昌", "祸害", "破财" } } };
                break;
            case "坐卯向酉": case "坐甲向庚": case "坐乙向辛":
                result = new Dictionary<string, string[]> { { "房屋的坐向是:坐正东朝正西,以下是此坐向的具体排盘", new string[] { "小人", "健康", "婚变", "破财", "5", "财位", "祸害", "文昌", "桃花" } } };
                break;
            case "坐酉向卯": case "坐庚向甲": case "坐辛向乙":
                result = new Dictionary<string, string[]> { { "房屋的坐向是:坐正西朝正东,以下是此坐向的具体排盘", new string[] { "文昌", "祸害", "桃花", "财位", "6", "破财", "健康", "小人", "婚变" } } };
                break;
            case "坐巽向乾": case "坐巳向亥": case "坐辰向戌":
                result = new Dictionary<string, string[]> { { "房屋的坐向是:坐东南朝西北,以下是此坐向的具体排盘", new string[] { "祸害", "文昌", "破财", "婚变", "7", "桃花", "小人", "健康", "财位" } } };
                break;
            case "坐亥向巳": case "坐乾向巽": case "坐戌向辰":
                result = new Dictionary<string, string[]> { { "房屋的坐向是:坐西北朝东南,以下是此坐向的具体排盘", new string[] { "财位", "婚变", "健康", "文昌", "8", "小人", "桃花", "破财", "祸害" } } };
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns nine mountain#facing pairs of 顺 or 逆, indexed by a period's Index. An unmatched
    /// facing gets the final array, and a null facing throws at the first Equals call.
    /// </summary>
    public string[] getZF(string degree) {
        string[] result = new string[] { };
        if ("坐午向子" == degree || degree.Equals("坐午向子")) {
            result = new string[] { "逆#顺", "顺#逆", "逆#顺", "顺#逆", "逆#逆", "逆#顺", "顺#逆", "逆#顺", "顺#逆" };
        } else if ("坐丁向癸" == degree || degree.Equals("坐丁向癸")) {
            result = new string[] { "逆#顺", "顺#逆", "逆#顺", "顺#逆", "逆#逆", "逆#顺", "顺#逆", "逆#顺", "顺#逆" };
        } else if ("坐未向丑" == degree || degree.Equals("坐未向丑")) {
            result = new string[] { "顺#逆", "逆#逆", "顺#逆", "顺#顺", "逆#逆", "顺#顺", "逆#顺", "逆#逆", "逆#顺" };
        } else if ("坐坤向艮" == degree || degree.Equals("坐坤向艮")) {
            result = new string[] { "逆#顺", "顺#顺", "逆#顺", "逆#逆", "顺#顺", "逆#逆", "顺#逆", "顺#顺", "顺#逆" };
        } else if ("坐申向寅" == degree || degree.Equals("坐申向寅")) {
            result = new string[] { "逆#顺", "顺#顺", "逆#顺", "逆#逆", "顺#顺", "逆#逆", "顺#逆", "顺#顺", "顺#逆" };
        } else if ("坐庚向甲" == degree || degree.Equals("坐庚向甲")) {
            result = new string[] { "顺#逆", "逆#顺", "顺#顺", "逆#逆", "顺#顺", "逆#逆", "顺#顺", "顺#逆", "逆#顺" };
        } else if ("坐酉向卯" == degree || degree.Equals("坐酉向卯")) {
            result = new string[] { "逆#顺", "顺#逆", "逆#逆", "顺#顺", "逆#逆", "顺#顺", "逆#逆", "逆#顺", "顺#逆" };
        } else if ("坐辛向乙" == degree || degree.Equals("坐辛向乙")) {
            result = new string[] { "逆#顺", "顺#逆", "逆#逆", "顺#顺", "逆#逆", "顺#顺", "逆#逆", "逆#顺", "顺#逆" };
        } else if ("坐戌向辰" == degree || degree.Equals("坐戌向辰")) {
            result = new string[] { "逆#顺", "顺#顺", "逆#逆", "逆#顺", "逆#逆", "顺#逆", "逆#逆", "顺#顺", "顺#逆" };
        } else if ("坐乾向巽" == degree || degree.Equals("坐乾向巽")) {
            result = new string[] { "顺#逆", "逆#逆", "顺#顺", "顺#逆", "顺#顺", "逆#顺", "顺#顺", "逆#逆", "逆#顺" };
        } else if ("坐亥向巳" == degree || degree.Equals("坐亥向巳")) {
            result = new string[] { "顺#逆", "逆#逆", "顺#顺", "顺#逆", "顺#顺", "逆#顺", "顺#顺", "逆#逆", "逆#顺" };
        } else if ("坐壬向丙" == degree || degree.Equals("坐壬向丙")) {
            result = new string[] { "逆#顺", "顺#逆", "逆#顺", "顺#逆", "顺#顺", "逆#顺", "顺#逆", "逆#顺", "顺#逆" };
        } else if ("坐子向午" == degree || degree.Equals("坐子向午")) {
            result = new string[] { "顺#逆", "逆#顺", "顺#逆", "逆#顺", "逆#逆", "顺#逆", "逆#顺", "顺#逆", "逆#顺" };
        } else if ("坐癸向丁" == degree || degree.Equals("坐癸向丁")) {
            result = new string[] { "顺#逆", "逆#顺", "顺#逆", "逆#顺", "逆#逆", "顺#逆", "逆#顺", "顺#逆", "逆#顺" };
        } else if ("坐丑向未" == degree || degree.Equals("坐丑向未")) {
            result = new string[] { "逆#顺", "逆#逆", "逆#顺", "顺#顺", "逆#逆", "顺#顺", "顺#逆", "逆#逆", "顺#逆" };
        } else if ("坐艮向坤" == degree || degree.Equals("坐艮向坤")) {
            result = new string[] { "顺#逆", "顺#顺", "顺#逆", "逆#逆", "顺#顺", "逆#逆", "逆#顺", "顺#顺", "逆#顺" };
        } else if ("坐寅向申" == degree || degree.Equals("坐寅向申")) {
            result = new string[] { "顺#逆", "顺#顺", "顺#逆", "逆#逆", "顺#顺", "逆#逆", "逆#顺", "顺#顺", "逆#顺" };
        } else if ("坐甲向庚" == degree || degree.Equals("坐甲向庚")) {
            result = new string[] { "逆#顺", "顺#逆", "顺#顺", "逆#逆", "顺#顺", "逆#逆", "顺#顺", "逆#顺", "顺#逆" };
        } else if ("坐卯向酉" == degree || degree.Equals("坐卯向酉")) {
            result = new string[] { "顺#逆", "逆#顺", "逆#逆", "顺#顺", "逆#逆", "顺#顺", "逆#逆", "顺#逆", "逆#顺" };
        } else if ("坐乙向辛" == degree || degree.Equals("坐乙向辛")) {
            result = new string[] { "顺#逆", "逆#顺", "逆#逆", "顺#顺", "逆#逆", "顺#顺", "逆#逆", "顺#逆", "逆#顺" };
        } else if ("坐辰向戌" == degree || degree.Equals("坐辰向戌")) {
            result = new string[] { "顺#逆", "顺#顺", "逆#逆", "顺#逆", "逆#逆", "逆#顺", "逆#逆", "顺#顺", "逆#顺" };
        } else if ("坐巽向乾" == degree || degree.Equals("坐巽向乾")) {
            result = new string[] { "逆#顺", "逆#逆", "顺#顺", "逆#顺", "顺#顺", "顺#逆", "顺#顺", "逆#逆", "顺#逆" };
        } else if ("坐巳向亥" == degree || degree.Equals("坐巳向亥")) {
            result = new string[] { "逆#顺", "逆#逆", "顺#顺", "逆#顺", "顺#顺", "顺#逆", "顺#顺", "逆#逆", "顺#逆" };
        } else {
            result = new string[] { "顺#逆", "逆#顺", "顺#逆", "逆#顺", "顺#顺", "顺#逆", "逆#顺", "顺#逆", "逆#顺" };
        }
        return result;
    }

    /// <summary>
    /// Gives the sitting cell [0] and the facing cell [1] whose period stars seed the two
    /// sequences. Every pair sums to 8, so the two cells mirror each other across the centre.
    /// Unmatched facings get {1, 7}.
    /// </summary>
    public int[] getZx(string degree) {
        int[] result = new int[] { };
        if ("坐午向子" == degree || degree.Equals("坐午向子")) {
            result = new int[] { 1, 7 };
        } else if ("坐丁向癸" == degree || degree.Equals("坐丁向癸")) {
            result = new int[] { 1, 7 };
        } else if ("坐未向丑" == degree || degree.Equals("坐未向丑")) {
            result = new int[] { 2, 6 };
        } else if ("坐坤向艮" == degree || degree.Equals("坐坤向艮")) {
            result = new int[] { 2, 6 };
        } else if ("坐申向寅" == degree || degree.Equals("坐申向寅")) {
            result = new int[] { 2, 6 };
        } else if ("坐庚向甲" == degree || degree.Equals("坐庚向甲")) {
            result = new int[] { 5, 3 };
        } else if ("坐酉向卯" == degree || degree.Equals("坐酉向卯")) {
            result = new int[] { 5, 3 };
        } else if ("坐辛向乙" == degree || degree.Equals("坐辛向乙")) {
            result = new int[] { 5, 3 };
        } else if ("坐戌向辰" == degree || degree.Equals("坐戌向辰")) {
            result = new int[] { 8, 0 };
        } else if ("坐乾向巽" == degree || degree.Equals("坐乾向巽")) {
            result = new int[] { 8, 0 };
        } else if ("坐亥向巳" == degree || degree.Equals("坐亥向巳")) {
            result = new int[] { 8, 0 };
        } else if ("坐壬向丙" == degree || degree.Equals("坐壬向丙")) {
            result = new int[] { 7, 1 };
        } else if ("坐子向午" == degree || degree.Equals("坐子向午")) {
            result = new int[] { 7, 1 };
        } else if ("坐癸向丁" == degree || degree.Equals("坐癸向丁")) {
            result = new int[] { 7, 1 };
        } else if ("坐丑向未" == degree || degree.Equals("坐丑向未")) {
            result = new int[] { 6, 2 };
        } else if ("坐艮向坤" == degree || degree.Equals("坐艮向坤")) {
            result = new int[] { 6, 2 };
        } else if ("坐寅向申" == degree || degree.Equals("坐寅向申")) {
            result = new int[] { 6, 2 };
        } else if ("坐甲向庚" == degree || degree.Equals("坐甲向庚")) {
            result = new int[] { 3, 5 };
        } else if ("坐卯向酉" == degree || degree.Equals("坐卯向酉")) {
            result = new int[] { 3, 5 };
        } else if ("坐乙向辛" == degree || degree.Equals("坐乙向辛")) {
            result = new int[] { 3, 5 };
        } else if ("坐辰向戌" == degree || degree.Equals("坐辰向戌")) {
            result = new int[] { 0, 8 };
        } else if ("坐巽向乾" == degree || degree.Equals("坐巽向乾")) {
            result = new int[] { 0, 8 };
        } else if ("坐巳向亥" == degree || degree.Equals("坐巳向亥")) {
            result = new int[] { 0, 8 };
        } else {
            result = new int[] { 1, 7 };
        }
        return result;
    }

    /// <summary>
    /// Writes shang into the cells in index order, counting down and wrapping from 1 to 9. For
    /// example, getYin(5) puts 5 in the centre and then 4, 3, 2, 1, 9, 8, 7, 6 into cells 8, 5, 6,
    /// 1, 7, 2, 3, 0. shang should be 1..9; other starting values place numbers outside that range.
    /// </summary>
    public int[] getYin(int shang) {
        int[] result = new int[9];
        for (int i = 0; i < index.Length; i++) {
            result[index[i]] = shang;
            shang--;
            if (shang < 1) {
                shang = 9;
            }
        }
        return result;
    }

    /// <summary>
    /// The ascending twin of getYin, wrapping from 9 to 1. getYang(n) reproduces the DaYunDatas
    /// table of period n; for example, getYang(5) is {4,9,2,3,5,7,8,1,6}.
    /// </summary>
    public int[] getYang(int shang) {
        int[] result = new int[9];
        for (int i = 0; i < index.Length; i++) {
            result[index[i]] = shang;
            shang++;
            if (shang > 9) {
                shang = 1;
            }
        }
        return result;
    }

    /// <summary>
    /// Gives the year's centre star, counting down by one each year. The remainder 1 returns 1, 0
    /// returns 2, and 2..8 become 11 − r, which is 9..3. Traced: 2024 → 161 % 9 = 8 → 3; 2025 → 0 →
    /// 2; 2026 → 1 → 1; 2027 → 2 → 9. Before 1863 the C# remainder goes negative and the result
    /// leaves 1..9.
    /// </summary>
    private int getln_start(int year) {
        int ln_num = 1;
        ln_num = (year - 1864 + 1) % 9;
        if (ln_num == 0) {
            ln_num = 2;
            return ln_num;
        } else if (ln_num == 1) {
            return ln_num;
        } else {
            ln_num = 11 - ln_num;
            return ln_num;
        }
    }
    public override void Destroy() {
        base.Destroy();
    }

    public override void Close() {
        base.Close();
    }

    public override void Update() {
        base.Update();
    }

    /// <summary>
    /// Data for one period: Years is only displayed, appended to the period name in dayun, while
    /// Index and Nums drive the chart.
    /// </summary>
    private class DaYunData {
        public string Years;
        public int Index;
        public int[] Nums;
        public DaYunData(string Years, int Index, int[] Nums) {
            this.Years = Years;
            this.Index = Index;
            this.Nums = Nums;
        }
    }
}
