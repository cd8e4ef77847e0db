/*
 * Static helpers that map short Chinese-character keys to labels through hard-coded switch tables.
 * GetJxwx maps sixty two-character keys, taken in consecutive pairs, onto thirty three-character
 * labels. ShengNanShengNv reads a table of twenty-eight age strings by twelve single characters
 * and gives "男" or "女". SDZSwitch groups the hours 0 to 23 into twelve characters. ChaXunMingGong
 * reduces a year and a sex string to an index modulo 9, hands it to mingGongJieGuo for a
 * one-character label, and then sorts that label into one of two group strings. The methods keep
 * no state between calls and never touch the three static fields, so they can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class NativeData
{
    /// <summary>
    /// Shared by every caller through the class itself. It has no initializer, so it reads null
    /// until some code assigns it, and none of the methods here read or write it.
    /// </summary>
    public static string[] QuHaoCountry;
    /// <summary>
    /// Also static with no initializer, so it starts as null. Nothing here keeps its length or
    /// order in step with QuHaoCountry.
    /// </summary>
    public static string[] QuHaoCode;
    /// <summary>
    /// Static list with no initializer, so it is null rather than empty until assigned. Callers
    /// must check for null before they iterate it or add to it.
    /// </summary>
    public static List<QiuQian> QiuQianList;

    /// <summary>
    /// Looks up the key with a single string switch. The sixty keys fall in consecutive pairs, and
    /// both keys of a pair share one label, so thirty labels cover the table; for example "丙寅" and
    /// "丁卯" both return "炉中火". The last character of every label is one of 金, 火, 木, 土 or 水, and
    /// each of those five ends exactly six labels.
    /// </summary>
    public static string GetJxwx(string SGZ)
    {
        string result = string.Empty;
        // Matching is exact and ordinal with no trimming, so a key with a surrounding space or any
        // other character does not match. A null key matches no case and falls to default instead
        // of throwing.
        switch (SGZ)
        {
            case "甲子":
            case "乙丑":
                result = "海中金";
                break;
            case "丙寅":
            case "丁卯":
                result = "炉中火";
                break;
            case "戊辰":
            case "己巳":
                result = "大林木";
                break;
            case "庚午":
            case "辛未":
                result = "路旁土";
                break;
            case "壬申":
            case "癸酉":
                result = "剑锋金";
                break;
            case "甲戌":
            case "乙亥":
                result = "山头火";
                break;
            case "丙子":
            case "丁丑":
                result = "涧下水";
                break;
            case "戊寅":
            case "己卯":
                result = "城墙土";
                break;
            case "庚辰":
            case "辛巳":
                result = "白腊金";
                break;
            case "壬午":
            case "癸未":
                result = "杨柳木";
                break;
            case "甲申":
            case "乙酉":
                result = "泉中水";
                break;
            case "丙戌":
            case "丁亥":
                result = "屋上土";
                break;
            case "戊子":
            case "己丑":
                result = "霹雷火";
                break;
            case "庚寅":
            case "辛卯":
                result = "松柏木";
                break;
            case "壬辰":
            case "癸巳":
                result = "常流水";
                break;
            case "甲午":
            case "乙未":
                result = "沙中金";
                break;
            case "丙申":
            case "丁酉":
                result = "山下火";
                break;
            case "戊戌":
            case "己亥":
                result = "平地木";
                break;
            case "庚子":
            case "辛丑":
                result = "壁上土";
                break;
            case "壬寅":
            case "癸卯":
                result = "金箔金";
                break;
            case "甲辰":
            case "乙巳":
                result = "佛灯火";
                break;
            case "丙午":
            case "丁未":
                result = "天河水";
                break;
            case "戊申":
            case "己酉":
                result = "大驿土";
                break;
            case "庚戌":
            case "辛亥":
                result = "钗钏金";
                break;
            case "壬子":
            case "癸丑":
                result = "桑松木";
                break;
            case "甲寅":
            case "乙卯":
                result = "大溪水";
                break;
            case "丙辰":
            case "丁巳":
                result = "沙中土";
                break;
            case "戊午":
            case "己未":
                result = "天上火";
                break;
            case "庚申":
            case "辛酉":
                result = "石榴木";
                break;
            case "壬戌":
            case "癸亥":
                result = "大海水";
                break;
            // Unknown keys leave result as string.Empty. Callers get an empty string rather than
            // an exception and must test for it.
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Two-level table lookup. The outer switch picks a row by the age string "18" through "45",
    /// and the inner switch picks a column by one of twelve characters to give "男" or "女". Every
    /// row is written out in full with no arithmetic linking rows, so changing a result means
    /// editing that one cell. For example, ("25", "寅") gives "女" and ("25", "卯") gives "男".
    /// </summary>
    public static string ShengNanShengNv(string nianling, string yuefen)
    {
        string result = string.Empty;
        // Both arguments are trimmed, so " 25 " matches "25", but "025" or any non-digit form does
        // not. A null nianling throws here. yuefen is trimmed only inside a matched row, so a null
        // yuefen throws only when the age is one of the twenty-eight rows.
        switch (nianling.Trim())
        {
            // Row "18": only 寅 and 辰 give "女", and the other ten characters give "男". That is the
            // most "男" results of any row.
            case "18":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    // A second argument outside the twelve listed characters matches no column, so
                    // result stays empty even though the age row matched. Every row ends with this
                    // same default.
                    default:
                        break;
                }
                break;
            // Row "19": 卯, 巳, 午, 子 and 丑 give "女", and the remaining seven characters give "男".
            case "19":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "20": 寅, 辰 and 亥 give "女", and the other nine give "男". It matches row "18"
            // except at 亥.
            case "20":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "21": only 寅 gives "男", and all eleven other characters give "女". That is the
            // most "女" results of any row.
            case "21":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "22": 卯, 辰, 午 and 酉 give "男", and the other eight give "女".
            case "22":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "23": 辰, 未, 酉 and 丑 give "女", and the other eight give "男".
            case "23":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "24": 寅, 辰, 巳, 未 and 申 give "男", and the other seven give "女".
            case "24":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "25": 寅, 巳, 午 and 申 give "女", and the other eight give "男".
            case "25":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "26": 寅, 辰, 未 and 酉 give "男", and the other eight give "女".
            case "26":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "27": 寅, 辰, 午, 未 and 子 give "女", and the other seven give "男".
            case "27":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "28": 寅, 辰, 申, 酉, 戌 and 亥 give "男", and the other six give "女".
            case "28":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "29": 卯, 午, 未, 申, 酉 and 戌 give "男", and the other six give "女".
            case "29":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "30": 寅, 子 and 丑 give "男", and the other nine give "女".
            case "30":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "31": 寅, 辰 and 丑 give "男", and the other nine give "女".
            case "31":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "32": 寅, 辰 and 丑 give "男" and the other nine give "女", so it returns the same
            // result as row "31" for every character.
            case "32":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "33": 卯, 巳, 酉 and 丑 give "男", and the other eight give "女".
            case "33":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "34": 寅, 辰, 子 and 丑 give "男", and the other eight give "女".
            case "34":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "35": 寅, 卯, 巳, 酉, 子 and 丑 give "男", and the other six give "女".
            case "35":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "36": 寅, 巳, 未, 申 and 酉 give "女", and the other seven give "男".
            case "36":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "37": 卯, 午, 申, 戌 and 子 give "女", and the other seven give "男".
            case "37":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "38": 卯, 巳, 午, 申, 戌 and 子 give "男", and the other six give "女".
            case "38":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "39": 卯, 未, 申, 戌, 子 and 丑 give "女", and the other six give "男".
            case "39":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "40": 卯, 巳, 未, 申, 戌 and 子 give "男", and the other six give "女".
            case "40":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "41": 卯, 巳, 未, 戌 and 子 give "女", and the other seven give "男".
            case "41":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "42": 卯, 巳, 未, 酉, 戌 and 子 give "男", and the other six give "女".
            case "42":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "43": 卯, 巳, 未 and 酉 give "女", and the other eight give "男".
            case "43":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "女";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Row "44": 辰, 申, 戌, 子 and 丑 give "女", and the other seven give "男".
            case "44":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "男";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "女";
                        break;
                    case "巳":
                        result = "男";
                        break;
                    case "午":
                        result = "男";
                        break;
                    case "未":
                        result = "男";
                        break;
                    case "申":
                        result = "女";
                        break;
                    case "酉":
                        result = "男";
                        break;
                    case "戌":
                        result = "女";
                        break;
                    case "亥":
                        result = "男";
                        break;
                    case "子":
                        result = "女";
                        break;
                    case "丑":
                        result = "女";
                        break;
                    default:
                        break;
                }
                break;
            // Row "45": 卯, 辰, 申, 戌, 子 and 丑 give "男", and the other six give "女".
            case "45":
                switch (yuefen.Trim())
                {
                    case "寅":
                        result = "女";
                        break;
                    case "卯":
                        result = "男";
                        break;
                    case "辰":
                        result = "男";
                        break;
                    case "巳":
                        result = "女";
                        break;
                    case "午":
                        result = "女";
                        break;
                    case "未":
                        result = "女";
                        break;
                    case "申":
                        result = "男";
                        break;
                    case "酉":
                        result = "女";
                        break;
                    case "戌":
                        result = "男";
                        break;
                    case "亥":
                        result = "女";
                        break;
                    case "子":
                        result = "男";
                        break;
                    case "丑":
                        result = "男";
                        break;
                    default:
                        break;
                }
                break;
            // Ages outside "18" to "45" skip the inner lookup entirely, so result stays
            // string.Empty and yuefen is never looked at.
            default:
                break;
        }
        // Non-empty only when both lookups matched, and then it is exactly "男" or "女". An empty
        // result can therefore be read as "no table entry".
        return result;
    }

    /// <summary>
    /// Builds an index from the year and the sex string, turns it into a one-character label
    /// through mingGongJieGuo, and returns one of two group strings. The year formula switches at
    /// 2000. Men and women step in opposite directions, so each later year moves the male index
    /// down by one and the female index up by one, modulo 9.
    /// </summary>
    public static string ChaXunMingGong(int year, int month, int day, string xingBie)
    {
        string mingGongStr, item;
        int index;
        // Years before 2000 count from 1900, and later years count from 2000. The constants keep
        // the step unbroken across the switch: the male index is (100 - 99) % 9 = 1 for 1999 and
        // 99 % 9 = 0 for 2000, and the female index is 95 % 9 = 5 for 1999 and 6 % 9 = 6 for 2000.
        if (year < 2000)
        {
            // Only the exact string "男" selects the male formula. "女", an empty string or any
            // other text takes the female formula, and a null xingBie throws on this call.
            if (xingBie.Equals("男"))
            {
                // Example: 1985 gives (100 - 85) % 9 = 15 % 9 = 6, which mingGongJieGuo maps to
                // "乾", so the result is "西四命". From 1900 to 1999 the dividend runs from 100 down
                // to 1, so the index stays within 0 to 8.
                index = (100 - (year - 1900)) % 9;
                item = mingGongJieGuo(index, xingBie);
            }
            else
            {
                // Example: 1985 gives (85 - 4) % 9 = 81 % 9 = 0, which maps to "离" and so "东四命".
                // For 1900 to 1903 the dividend is negative, and C# % keeps the sign, so 1901
                // gives -3, which reaches the mingGongJieGuo default and yields "艮".
                index = (year - 1900 - 4) % 9;
                item = mingGongJieGuo(index, xingBie);
            }
        }
        else
        {
            if (xingBie.Equals("男"))
            {
                // Example: 2010 gives (99 - 10) % 9 = 89 % 9 = 8, which has no case of its own and
                // falls to the default "艮", giving "西四命". From 2100 on the dividend turns
                // negative, and a negative remainder also lands on that default.
                index = (99 - (year - 2000)) % 9;
                item = mingGongJieGuo(index, xingBie);
            }
            else
            {
                // Example: 2010 gives (10 + 6) % 9 = 16 % 9 = 7, which maps to "兑" and so "西四命".
                index = (year - 2000 + 6) % 9;
                item = mingGongJieGuo(index, xingBie);
            }
        }
        // These four labels form the "西四命" group. Every other label mingGongJieGuo can return
        // ("离", "坎", "震" and "巽") goes to "东四命". Because the test compares whole strings, any
        // label added to mingGongJieGuo also needs its group decided here, or it silently falls
        // into "东四命".
        if (item.Equals("坤") || item.Equals("兑") || item.Equals("乾") || item.Equals("艮"))
        {
            mingGongStr = "西四命";
        }
        else
        {
            mingGongStr = "东四命";
        }
        // The default in mingGongJieGuo means item is never empty, so this method returns one of
        // its two group strings unless xingBie is null.
        return mingGongStr;
    }

    /// <summary>
    /// Maps an index to one of eight one-character labels. Indexes 0 to 7 have explicit cases,
    /// while 8, any negative value and anything larger share the default. The sex string matters
    /// only for index 5. ChaXunMingGong passes remainders of % 9, which can range from -8 to 8.
    /// </summary>
    public static string mingGongJieGuo(int jieGuo, string xingBie)
    {
        string result;
        switch (jieGuo)
        {
            case 0:
                result = "离";
                break;
            case 1:
                result = "坎";
                break;
            case 2:
                result = "坤";
                break;
            case 3:
                result = "震";
                break;
            case 4:
                result = "巽";
                break;
            // Index 5 depends on sex: "男" gives "坤", and any other string gives "艮". Both labels
            // are in the "西四命" group in ChaXunMingGong, so this split changes the label but never
            // the group that method returns.
            case 5:
                if (xingBie.Equals("男"))
                {
                    result = "坤";
                }
                else
                {
                    result = "艮";
                }
                break;
            case 6:
                result = "乾";
                break;
            case 7:
                result = "兑";
                break;
            // Reached by index 8 from the formulas and by negative remainders. "艮" is therefore
            // the fallback label, and this method never returns an empty string.
            default:
                result = "艮";
                break;
        }
        return result;
    }

    /// <summary>
    /// Groups the hours of a day into twelve two-hour blocks, each named by one character, with
    /// each block starting on an odd hour. For example, hour 14 falls in the 13-14 block and gives
    /// "未". The twelve characters returned are the same set ShengNanShengNv accepts as its second
    /// argument.
    /// </summary>
    private static string SDZSwitch(int Hour)
    {
        string sZ = string.Empty;
        switch (Hour)
        {
            case 1:
            case 2:
                sZ = "丑";
                break;
            case 3:
            case 4:
                sZ = "寅";
                break;
            case 5:
            case 6:
                sZ = "卯";
                break;
            case 7:
            case 8:
                sZ = "辰";
                break;
            case 9:
            case 10:
                sZ = "巳";
                break;
            case 11:
            case 12:
                sZ = "午";
                break;
            case 13:
            case 14:
                sZ = "未";
                break;
            case 15:
            case 16:
                sZ = "申";
                break;
            case 17:
            case 18:
                sZ = "酉";
                break;
            case 19:
            case 20:
                sZ = "戌";
                break;
            case 21:
            case 22:
                sZ = "亥";
                break;
            // The block that crosses midnight takes both 23 and 0, so it is the only block whose
            // two hours are not adjacent integers in this switch.
            case 0:
            case 23:
                sZ = "子";
                break;
            // Any value outside 0 to 23, including 24 or a negative hour, leaves sZ empty. Callers
            // must pass an hour already reduced to a single day.
            default:
                break;
        }
        return sZ;
    }
}
