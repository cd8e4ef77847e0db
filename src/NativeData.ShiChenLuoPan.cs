/*
 * Looks up a stem-branch pair from a day stem and an hour branch, and turns an integer compass
 * degree into two kinds of direction label. GanZhiDayString is the public entry for the first: it
 * hands the day stem, and the branch that SDZSwitch produces for the hour, to RiShangQiShi, which
 * answers from a fixed table. getJsWz and getJsFw each read only their degree argument and return
 * a Chinese label from hard-coded ranges. No state is shared, so the methods can be called in any
 * order.
 */
using System;
using UnityEngine;

public partial class NativeData
{
    #region 日上起时逆推算

    /// <summary>
    /// 日上起时逆推算
    /// </summary>
    static string RiShangQiShi(string RTG, string SDZ)
    {
        // Stays empty when the stem or the branch matches no case, so callers get an empty string
        // rather than an exception for unknown text.
        string GanZhiDay = string.Empty;
        // Both inputs are trimmed before matching, so surrounding whitespace is ignored, but a
        // null argument throws when Trim is called. Stems are handled in pairs, and each pair
        // shares one row of twelve results.
        switch (RTG.Trim())
        {
            // Within each stem pair, the 子 entry fixes a starting stem and every later branch
            // advances the stem by one, wrapping after 癸. The five pairs start at 甲, 丙, 戊, 庚 and 壬
            // in turn.
            case "甲":
            case "己":
                switch (SDZ.Trim())
                {
                    case "子":
                        GanZhiDay = "甲子"; break;
                    case "丑":
                        GanZhiDay = "乙丑"; break;
                    case "寅":
                        GanZhiDay = "丙寅"; break;
                    case "卯":
                        GanZhiDay = "丁卯"; break;
                    case "辰":
                        GanZhiDay = "戊辰"; break;
                    case "巳":
                        GanZhiDay = "己巳"; break;
                    case "午":
                        GanZhiDay = "庚午"; break;
                    case "未":
                        GanZhiDay = "辛未"; break;
                    case "申":
                        GanZhiDay = "壬申"; break;
                    case "酉":
                        GanZhiDay = "癸酉"; break;
                    // The stem sequence wraps here: 癸酉 is followed by 甲戌, so 戌 and 亥 take the
                    // first stems again.
                    case "戌":
                        GanZhiDay = "甲戌"; break;
                    case "亥":
                        GanZhiDay = "乙亥"; break;
                    default: break;
                }
                break;
            // Example: stem 乙 with branch 午 starts from 丙子. 午 is six branches after 子, so the stem
            // moves six places from 丙 to 壬, giving 壬午.
            case "乙":
            case "庚":
                switch (SDZ.Trim())
                {
                    case "子":
                        GanZhiDay = "丙子"; break;
                    case "丑":
                        GanZhiDay = "丁丑"; break;
                    case "寅":
                        GanZhiDay = "戊寅"; break;
                    case "卯":
                        GanZhiDay = "己卯"; break;
                    case "辰":
                        GanZhiDay = "庚辰"; break;
                    case "巳":
                        GanZhiDay = "辛巳"; break;
                    case "午":
                        GanZhiDay = "壬午"; break;
                    case "未":
                        GanZhiDay = "癸未"; break;
                    case "申":
                        GanZhiDay = "甲申"; break;
                    case "酉":
                        GanZhiDay = "乙酉"; break;
                    case "戌":
                        GanZhiDay = "丙戌"; break;
                    case "亥":
                        GanZhiDay = "丁亥"; break;
                    default: break;
                }
                break;
            case "丙":
            case "辛":
                switch (SDZ.Trim())
                {
                    case "子":
                        GanZhiDay = "戊子"; break;
                    case "丑":
                        GanZhiDay = "己丑"; break;
                    case "寅":
                        GanZhiDay = "庚寅"; break;
                    case "卯":
                        GanZhiDay = "辛卯"; break;
                    case "辰":
                        GanZhiDay = "壬辰"; break;
                    case "巳":
                        GanZhiDay = "癸巳"; break;
                    case "午":
                        GanZhiDay = "甲午"; break;
                    case "未":
                        GanZhiDay = "乙未"; break;
                    case "申":
                        GanZhiDay = "丙申"; break;
                    case "酉":
                        GanZhiDay = "丁酉"; break;
                    case "戌":
                        GanZhiDay = "戊戌"; break;
                    case "亥":
                        GanZhiDay = "己亥"; break;
                    default: break;
                }
                break;
            case "丁":
            case "壬":
                switch (SDZ.Trim())
                {
                    case "子":
                        GanZhiDay = "庚子"; break;
                    case "丑":
                        GanZhiDay = "辛丑"; break;
                    case "寅":
                        GanZhiDay = "壬寅"; break;
                    case "卯":
                        GanZhiDay = "癸卯"; break;
                    case "辰":
                        GanZhiDay = "甲辰"; break;
                    case "巳":
                        GanZhiDay = "乙巳"; break;
                    case "午":
                        GanZhiDay = "丙午"; break;
                    case "未":
                        GanZhiDay = "丁未"; break;
                    case "申":
                        GanZhiDay = "戊申"; break;
                    case "酉":
                        GanZhiDay = "己酉"; break;
                    case "戌":
                        GanZhiDay = "庚戌"; break;
                    case "亥":
                        GanZhiDay = "辛亥"; break;
                    default: break;
                }
                break;
            case "戊":
            case "癸":
                switch (SDZ.Trim())
                {
                    case "子":
                        GanZhiDay = "壬子"; break;
                    case "丑":
                        GanZhiDay = "癸丑"; break;
                    case "寅":
                        GanZhiDay = "甲寅"; break;
                    case "卯":
                        GanZhiDay = "乙卯"; break;
                    case "辰":
                        GanZhiDay = "丙辰"; break;
                    case "巳":
                        GanZhiDay = "丁巳"; break;
                    case "午":
                        GanZhiDay = "戊午"; break;
                    case "未":
                        GanZhiDay = "己未"; break;
                    case "申":
                        GanZhiDay = "庚申"; break;
                    case "酉":
                        GanZhiDay = "辛酉"; break;
                    case "戌":
                        GanZhiDay = "壬戌"; break;
                    case "亥":
                        GanZhiDay = "癸亥"; break;
                    default: break;
                }
                break;
            // An unrecognised stem skips the inner switch entirely and leaves the empty result.
            default: break;
        }
        return GanZhiDay;
    }

    #endregion

    #region Functions


    /// <summary>
    /// 逆推日干支
    /// </summary>
    /// <param name="RTG">日干</param>
    /// <param name="Hour">小时</param>
    /// <returns></returns>
    public static string GanZhiDayString(string RTG, int Hour)
    {
        // The hour is first turned into a branch by SDZSwitch, and that branch picks the column of
        // the table. If it matches none of the twelve branch cases, the result is empty.
        return RiShangQiShi(RTG, SDZSwitch(Hour));
    }

    #endregion


    #region 罗盘指南地盘功能函数



    /// <summary>
    /// 罗盘指南地盘功能，返回指针方位，如坐南向北，静态数据
    /// </summary>
    public static string getJsWz(int degree)
    {
        // Exact north is tested before the broader north range, which would otherwise take 0 and
        // 360 as well.
        if (degree == 0 || degree == 360)
        {
            //当前方位
            return "正北";
        }

        // This range wraps past zero. Degrees 338 to 359, values above 360 and any negative degree
        // all land here, so out-of-range input still gets a label.
        if (degree >= 338 || degree < 22)
        {
            return "北";
        }
        if ((degree >= 22 && (degree < 68)))
        {
            return "东北";
        }
        // East is split around 90: both 68 to 89 and 91 to 112 give 东, while exactly 90 gets 正东
        // below. South is split the same way around 180, and west around 270.
        if (degree >= 68 && degree < 90)
        {
            return "东";
        }
        if (degree == 90)
        {
            return "正东";
        }
        if ((degree >= 91 && degree < 113))
        {
            return "东";
        }
        if ((degree >= 113 && degree < 158))
        {
            return "东南";
        }
        if ((degree >= 158 && degree < 180))
        {
            return "南";
        }
        if ((degree == 180))
        {
            return "正南";
        }
        if ((degree >= 181 && degree < 203))
        {
            return "南";
        }
        if ((degree >= 203 && degree < 247))
        {
            // 西南 spans 203 to 246, so 246 returns 西南 and 247 returns 西.
            return "西南";
        }
        if ((degree >= 247 && degree < 270))
        {
            return "西";
        }
        if ((degree == 270))
        {
            return "正西";
        }
        if ((degree >= 271 && degree < 292))
        {
            return "西";
        }
        if ((degree >= 292 && degree < 338))
        {
            // 西北 covers 292 to 337. From 338 up, the north test above has already answered.
            return "西北";
        }

        return string.Empty;
    }

    /// <summary>
    /// 座向静态数据
    /// </summary>
    public static string getJsFw(int degree)
    {
        // Divides the circle into twenty-four 15-degree sectors, each naming a sitting and a
        // facing. The label 180 degrees away swaps the two, for example 坐丁向癸 for 7 to 21 and 坐癸向丁
        // for 187 to 201.
        string ResultValue = string.Empty;

        // The first sector wraps zero and covers 352 to 359 and 0 to 6. Because the comparisons
        // are open-ended, values of 360 or more and all negatives also fall here.
        if (352 <= degree || degree < 7)
        {
            ResultValue = "坐午向子";
        }
        else if (7 <= degree && degree < 22)
        {
            ResultValue = "坐丁向癸";
        }
        else if (22 <= degree && degree < 37)
        {
            ResultValue = "坐未向丑";
        }
        else if (37 <= degree && degree < 52)
        {
            ResultValue = "坐坤向艮";
        }
        else if (52 <= degree && degree < 67)
        {
            ResultValue = "坐申向寅";
        }
        else if (67 <= degree && degree < 82)
        {
            ResultValue = "坐庚向甲";
        }
        else if (82 <= degree && degree < 97)
        {
            // Example: a degree of 90 fails every earlier test and satisfies 82 ≤ 90 < 97, giving
            // 坐酉向卯.
            ResultValue = "坐酉向卯";
        }
        else if (97 <= degree && degree < 112)
        {
            ResultValue = "坐辛向乙";
        }
        else if (112 <= degree && degree < 127)
        {
            ResultValue = "坐戌向辰";
        }
        else if (127 <= degree && degree < 142)
        {
            ResultValue = "坐乾向巽";
        }
        else if (142 <= degree && degree < 157)
        {
            ResultValue = "坐亥向巳";
        }
        else if (157 <= degree && degree < 172)
        {
            ResultValue = "坐壬向丙";
        }
        else if (172 <= degree && degree < 187)
        {
            ResultValue = "坐子向午";
        }
        else if (187 <= degree && degree < 202)
        {
            ResultValue = "坐癸向丁";
        }
        else if (202 <= degree && degree < 217)
        {
            ResultValue = "坐丑向未";
        }
        else if (217 <= degree && degree < 232)
        {
            ResultValue = "坐艮向坤";
        }
        else if (232 <= degree && degree < 247)
        {
            ResultValue = "坐寅向申";
        }
        else if (247 <= degree && degree < 262)
        {
            ResultValue = "坐甲向庚";
        }
        else if (262 <= degree && degree < 277)
        {
            ResultValue = "坐卯向酉";
        }
        else if (277 <= degree && degree < 292)
        {
            ResultValue = "坐乙向辛";
        }
        else if (292 <= degree && degree < 307)
        {
            ResultValue = "坐辰向戌";
        }
        else if (307 <= degree && degree < 322)
        {
            ResultValue = "坐巽向乾";
        }
        else if (322 <= degree && degree < 337)
        {
            ResultValue = "坐巳向亥";
        }
        else
        {
            // Reached only for 337 to 351, the values that none of the tests above take.
            ResultValue = "坐丙向壬";
        }

        // Every integer reaches exactly one branch, so the result is never empty.
        return ResultValue;
    }




    #endregion


}
