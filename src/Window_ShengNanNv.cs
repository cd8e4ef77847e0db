/*
 * Collects a birth date and a last-period date through a calendar picker and converts both to
 * lunar dates. From them it works out an age and the branch of the last period's month, then looks
 * up a predicted result. Init wires everything: each date button opens a new ChooseGongNongLi
 * whose GainDataAction writes the lunar date into a local string shared by the closures and
 * updates the button's label. The CeSuan button checks that both labels have left their
 * placeholder and computes the age. For ages 18 to 45 it stores the lookup result in UserData and
 * opens the NanNvTable page.
 */
using System;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using UnityEngine.UI;
using UnityEngine;

[UI((int) WinEnum.ShengNanNv, "Windows/ShengNanNv")]
public class Window_ShengNanNv : AWindow
{
    [TransformPath("StatusBar")] public RawImage StatusBar;
    [TransformPath("TitleBar")] public RawImage TitleBar;
    [TransformPath("TitleBar/back")] public UIMessageButton btn_back;
    [TransformPath("Info/birthday")] public UIMessageButton birthday;
    [TransformPath("Info/mociyuejing")] public UIMessageButton mociyuejing;
    [TransformPath("CeSuan")]
    public UIMessageButton CeSuan;



    public Window_ShengNanNv(string path) : base(path)
    {
    }

    //当窗体首次被打开的时候会被调用一次，以后窗体打开，则不会调用
    public override void Init()
    {
        base.Init();
        // The skin colour is read from a saved hex string, with a default used when none is
        // stored.
        Color skinColor =
            CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        CeSuan.GetComponent<RoundedRawImage>().color = skinColor;
        btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });

        //生辰
        string gongli="";
        //月经
        string nongli="";
        // These locals are captured by the click closures. gongli holds the birth date and nongli
        // the last-period date, both as lunar year-month-day strings, and yueGZ holds the ganzhi
        // string of the last period's month. All three stay empty until a pick is made.
        string yueGZ = "";
        birthday.AddClickEvent(() =>
        {
            // A new picker is made on each click. Init(Transform) hands it the window's Transform,
            // and GainDataAction is the callback it uses for the selection.
            ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();

            //生辰
            chooseGongNongLi.GainDataAction = () =>
            {
                if (chooseGongNongLi.SelectedRiLi == "农历")
                {
                    // A lunar pick is used as it is, taking the numeric month and day fields.
                    gongli = chooseGongNongLi.nSelectedYear + "-" + chooseGongNongLi.nSelectedMonth2 + "-" +
                             chooseGongNongLi.nSelectedDay2;
                    birthday.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
                    birthday.GetComponent<Text>().text =
                        $"{chooseGongNongLi.nSelectedYear}年{chooseGongNongLi.nSelectedMonth}月{chooseGongNongLi.nSelectedDay}{chooseGongNongLi.nSelectedHour}时{chooseGongNongLi.nSelectedMinute}分";
                }
                else
                {
                    string newdate = chooseGongNongLi.gSelectedYear + "-" + chooseGongNongLi.gSelectedMonth + "-" +
                              chooseGongNongLi.gSelectedDay;
                    // A solar pick is turned into a DateTime and converted, so gongli holds a
                    // lunar date in both branches.
                    DateTime newDateTime = Convert.ToDateTime(newdate);
                    GongNongLiZhuanHuan chineseCalendarobj = new GongNongLiZhuanHuan(newDateTime);
                    gongli= chineseCalendarobj.ChineseYear+"-"+chineseCalendarobj.ChineseMonth+"-"+chineseCalendarobj.ChineseDay;
                    birthday.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
                    birthday.GetComponent<Text>().text =
                        $"{chooseGongNongLi.gSelectedYear}年{chooseGongNongLi.gSelectedMonth}月{chooseGongNongLi.gSelectedDay}日{chooseGongNongLi.gSelectedHour}时{chooseGongNongLi.gSelectedMinute}分";
                }
            };
            chooseGongNongLi.Init(Transform);
        });
        //月经
        mociyuejing.AddClickEvent(() =>
        {
            ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();

            chooseGongNongLi.GainDataAction = () =>
            {
                if (chooseGongNongLi.SelectedRiLi == "农历")
                {
                    // The object is built from the lunar year, month, day and leap-month flag, so
                    // the month's ganzhi can be read from it.
                    GongNongLiZhuanHuan chineseCalendarobj = new GongNongLiZhuanHuan(
                        int.Parse(chooseGongNongLi.nSelectedYear), chooseGongNongLi.nSelectedMonth2,
                        chooseGongNongLi.nSelectedDay2, chooseGongNongLi.isRunYue);
                    yueGZ = chineseCalendarobj.GanZhiMonthString;
                    nongli = chineseCalendarobj.ChineseYear + "-" + chineseCalendarobj.ChineseMonth + "-" +
                             chineseCalendarobj.ChineseDay;
                    mociyuejing.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
                    mociyuejing.GetComponent<Text>().text =
                        $"{chooseGongNongLi.nSelectedYear}年{chooseGongNongLi.nSelectedMonth}月{chooseGongNongLi.nSelectedDay}{chooseGongNongLi.nSelectedHour}时{chooseGongNongLi.nSelectedMinute}分";
                }
                else
                {
                    string newdate = chooseGongNongLi.gSelectedYear + "-" + chooseGongNongLi.gSelectedMonth + "-" +
                              chooseGongNongLi.gSelectedDay;
                    DateTime newDateTime = Convert.ToDateTime(newdate);
                    GongNongLiZhuanHuan chineseCalendarobj = new GongNongLiZhuanHuan(newDateTime);
                    // The solar path also converts, so yueGZ and nongli are filled the same way
                    // whichever calendar was picked.
                    yueGZ = chineseCalendarobj.GanZhiMonthString;
                    nongli = chineseCalendarobj.ChineseYear + "-" + chineseCalendarobj.ChineseMonth + "-" +
                             chineseCalendarobj.ChineseDay;
                    mociyuejing.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
                    mociyuejing.GetComponent<Text>().text =
                        $"{chooseGongNongLi.gSelectedYear}年{chooseGongNongLi.gSelectedMonth}月{chooseGongNongLi.gSelectedDay}日{chooseGongNongLi.gSelectedHour}时{chooseGongNongLi.gSelectedMinute}分";
                }
            };
            chooseGongNongLi.Init(Transform);
        });
       CeSuan.AddClickEvent(() =>
       {
           // A label still showing the placeholder means no pick was made. A pick sets the label
           // and the date string together, so passing both checks means both strings are filled.
           if (birthday.GetComponent<Text>().text == "请选择日期")
           {
               CommonUtil.Toast("请选择出生日期");
               return;
           }

           if (mociyuejing.GetComponent<Text>().text == "请选择日期")
           {
               CommonUtil.Toast("请选择末次经期");
               return;
           }
           // The lunar y-m-d strings are read as yyyymmdd numbers, which compare in date order and
           // whose difference divided by 10000 is the count of full years.
           string[] b = gongli.Split('-'), m = nongli.Split('-');
           int birthdayDate = int.Parse(b[0]) * 10000 + int.Parse(b[1]) * 100 + int.Parse(b[2]);
           int mojingqi = int.Parse(m[0]) * 10000 + int.Parse(m[1]) * 100 + int.Parse(m[2]);
           // The age counts the current year. Birth 19900515 and last period 20200301 differ by
           // 299786, which gives 29 full years and an age of 30.
           int age = (mojingqi - birthdayDate) / 10000 + 1; //年龄
           // The last period must come after birth, and the age must be within 18 to 45 inclusive.
           if (birthdayDate < mojingqi && age>=18&& age<=45)
           {
               // The second character of the month's ganzhi string is passed along with the age.
               // The log labels it as the branch.
               string result = NativeData.ShengNanShengNv(age.ToString(), yueGZ[1].ToString());
               // The result is kept in UserData before switching to the NanNvTable page.
               UserData.instance.NanNvFlag = result;
               Debug.LogError("年龄  " + age);
               Debug.LogError("地支  " + yueGZ[1].ToString());
               Debug.LogError("结果  " + result);
               CommonUtil.NextPage("NanNvTable");
           }
           else
           {
               CommonUtil.Toast("年龄不在18-45范围内");
           }
       });
    }

    //Window关闭时
    public override void Destroy()
    {
        base.Destroy();
    }

    //界面关闭时被时调用 等同于 SetActive(false); 
    public override void Close()
    {
        base.Close();
    }

    public override void Update()
    {
        base.Update();
    }
}
