/*
 * Converts between the Gregorian and Chinese lunisolar calendars through .NET's
 * ChineseLunisolarCalendar and computes the four ganzhi pillars. The DateTime constructor turns
 * the calendar's month position into a month number plus a leap flag. FillGanZhi then takes the
 * year and month pillars from the sun's apparent longitude at that moment, and the day and hour
 * pillars from a day count. The astronomy part converts Beijing time to Julian days in dynamical
 * time and sums a truncated series for solar longitude, and JieQiTime inverts that series by
 * iteration.
 */
using System;
using System.Globalization;

/// <summary>
/// 公历农历转换：公历与农历互转（含闰月，1901-2100，依 ChineseLunisolarCalendar），
/// 以及年月日时四柱干支（年柱以立春换年，月柱以节换月，时间按北京时间计）和生肖。
/// </summary>
public class GongNongLiZhuanHuan
{
    public const string TianGan = "甲乙丙丁戊己庚辛壬癸";
    public const string DiZhi = "子丑寅卯辰巳午未申酉戌亥";
    public const string ShengXiao = "鼠牛虎兔龙蛇马羊猴鸡狗猪";
    /// <summary>农历月名（不带“月”字），下标 0 为正月</summary>
    public const string YueMing = "正二三四五六七八九十冬腊";
    public static readonly string[] RiMing = { "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十", "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十", "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十" };

    /// <summary>
    /// One shared instance. Dates outside its supported range make the calendar calls below throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static readonly ChineseLunisolarCalendar Calendar = new ChineseLunisolarCalendar();

    /// <summary>公历日期（含时间）</summary>
    public DateTime Date { get; private set; }
    /// <summary>农历年（按春节换年）</summary>
    public int ChineseYear { get; private set; }
    /// <summary>农历月 1-12（闰月取其所闰之月）</summary>
    public int ChineseMonth { get; private set; }
    public int ChineseDay { get; private set; }
    public bool IsChineseLeapMonth { get; private set; }
    /// <summary>生肖序号 1=鼠 … 12=猪（按农历年）</summary>
    public int Animal { get { return Mod(ChineseYear - 4, 12) + 1; } }
    /// <summary>
    /// ChineseYear 2020 gives Animal Mod(2016, 12) + 1 = 1, which is index 0 of ShengXiao.
    /// </summary>
    public string AnimalString { get { return ShengXiao[Animal - 1].ToString(); } }
    public string GanZhiYearString { get; private set; }
    public string GanZhiMonthString { get; private set; }
    public string GanZhiDayString { get; private set; }
    public string GanZhiHourString { get; private set; }

    public GongNongLiZhuanHuan(DateTime dt)
    {
        Date = dt;
        // GetMonth counts a leap month as its own slot in the year, and GetLeapMonth returns that
        // slot, or 0 when the year has no leap month.
        int y = Calendar.GetYear(dt), pos = Calendar.GetMonth(dt), leap = Calendar.GetLeapMonth(y);
        ChineseYear = y;
        ChineseDay = Calendar.GetDayOfMonth(dt);
        IsChineseLeapMonth = leap > 0 && pos == leap;
        // With leap 5, slot 5 is leap month 4, slot 6 becomes month 5, and slot 4 stays month 4
        // and is not leap.
        ChineseMonth = (leap > 0 && pos >= leap) ? pos - 1 : pos;
        FillGanZhi();
    }

    /// <summary>农历转公历；isLeapMonth 只在该年闰的正是 m 月时生效，日超出本月天数时取月末</summary>
    public GongNongLiZhuanHuan(int y, int m, int d, bool isLeapMonth)
        : this(LunarToSolar(y, m, d, isLeapMonth))
    {
    }

    public static DateTime LunarToSolar(int y, int m, int d, bool isLeapMonth)
    {
        int leap = Calendar.GetLeapMonth(y);
        int pos = m;
        // With leap 5: m 4 gives slot 4, m 4 with isLeapMonth gives slot 5, and m 5 gives slot 6.
        // isLeapMonth on m 3 is ignored.
        if (leap > 0 && (m > leap - 1 || (isLeapMonth && m == leap - 1)))
            pos = m + 1;
        // Out-of-range days are clamped: day 30 in a 29-day month becomes 29, and day 0 becomes 1.
        // The result is midnight of that day.
        d = Math.Max(1, Math.Min(d, Calendar.GetDaysInMonth(y, pos)));
        return Calendar.ToDateTime(y, pos, d, 0, 0, 0, 0);
    }

    void FillGanZhi()
    {
        double lon = SunLongitude(JulianDayTT(Date));
        // 立春（315°）前的一、二月仍属上一干支年
        int sy = Date.Year;
        // Between the winter solstice (270°) and the start of spring (315°), January and February
        // dates count toward the previous year; a date in early February at about 312° uses year -
        // 1.
        if (Date.Month <= 2 && lon >= 270 && lon < 315) sy--;
        int ys = Mod(sy - 4, 10);
        // For sy 2024, GanZhi(2020) gives stem 0 and branch 4, which is 甲辰. ys is the same stem
        // index, 0.
        GanZhiYearString = GanZhi(sy - 4);
        // 月序 0=寅月（立春起），每 30° 一节
        int mi = (int)Math.Floor(Mod(lon - 315, 360) / 30);
        // In a year with stem 0, month index 0 gets stem (0 + 2 + 0) % 10 = 2, giving 丙寅.
        GanZhiMonthString = TianGan[(ys % 5 * 2 + 2 + mi) % 10].ToString() + DiZhi[(mi + 2) % 12];
        // The day pillar changes at civil midnight, but an hour of 23 already uses the next day's
        // stem for the hour pillar.
        int di = DayIndex(Date);
        GanZhiDayString = GanZhi(di);
        GanZhiHourString = HourGanZhi(di, Date.Hour);
    }

    /// <summary>
    /// Keeps results in 0..n-1 for negative input: Mod(-1, 12) is 11, while -1 % 12 is -1.
    /// </summary>
    public static int Mod(int a, int n) { return ((a % n) + n) % n; }
    static double Mod(double a, double n) { return ((a % n) + n) % n; }

    /// <summary>六十甲子第 i 个（0=甲子）</summary>
    public static string GanZhi(int i)
    {
        return TianGan[Mod(i, 10)].ToString() + DiZhi[Mod(i, 12)];
    }

    /// <summary>日柱在六十甲子中的序号：2000-01-01 为戊午（54）</summary>
    public static int DayIndex(DateTime dt)
    {
        // Counts whole days from 2000-01-01. That day gives 54, which is 戊午, and 1999-12-31 gives
        // 53, which is 丁巳.
        return Mod((int)(dt.Date - new DateTime(2000, 1, 1)).TotalDays + 54, 60);
    }

    /// <summary>时柱（NativeData.GanZhiDayString：日干起时）；23 点后的子时用次日日干</summary>
    public static string HourGanZhi(int dayIndex, int hour)
    {
        // dayIndex + 1 reaches at most 60, so % 10 stays within the stems.
        return NativeData.GanZhiDayString(TianGan[(hour >= 23 ? dayIndex + 1 : dayIndex) % 10].ToString(), hour);
    }

    #region 天文：太阳视黄经与节气（VSOP87 截断项，Meeus《天文算法》）

    /// <summary>北京时间转力学时儒略日</summary>
    public static double JulianDayTT(DateTime beijing)
    {
        // ToOADate counts days from 1899-12-30 midnight, and adding 2415018.5 makes it a Julian
        // day. Subtracting 8/24 moves it from Beijing time to UT.
        double jdUT = beijing.ToOADate() + 2415018.5 - 8.0 / 24;
        // ΔT is evaluated at the middle of the month as a decimal year, for example March 2024
        // gives about 2024.21. It is converted from seconds to days.
        return jdUT + DeltaT(beijing.Year + (beijing.Month - 0.5) / 12) / 86400;
    }

    /// <summary>力学时儒略日转北京时间</summary>
    public static DateTime FromJulianDayTT(double jde)
    {
        // The rough date skips the eight-hour offset and ΔT. It is used only to choose the year
        // and month for ΔT.
        DateTime approx = DateTime.FromOADate(jde - 2415018.5);
        double jdUT = jde - DeltaT(approx.Year + (approx.Month - 0.5) / 12) / 86400;
        return DateTime.FromOADate(jdUT - 2415018.5 + 8.0 / 24);
    }

    /// <summary>ΔT（秒），Espenak-Meeus 多项式</summary>
    public static double DeltaT(double y)
    {
        // Years before 1900 or from 2150 on fall through to the last formula. Years 2050 to 2149
        // add a linear term on top of it.
        double t;
        if (y >= 1900 && y < 1920) { t = y - 1900; return -2.79 + 1.494119 * t - 0.0598939 * t * t + 0.0061966 * t * t * t - 0.000197 * t * t * t * t; }
        if (y >= 1920 && y < 1941) { t = y - 1920; return 21.20 + 0.84493 * t - 0.076100 * t * t + 0.0020936 * t * t * t; }
        if (y >= 1941 && y < 1961) { t = y - 1950; return 29.07 + 0.407 * t - t * t / 233 + t * t * t / 2547; }
        if (y >= 1961 && y < 1986) { t = y - 1975; return 45.45 + 1.067 * t - t * t / 260 - t * t * t / 718; }
        if (y >= 1986 && y < 2005) { t = y - 2000; return 63.86 + 0.3345 * t - 0.060374 * t * t + 0.0017275 * t * t * t + 0.000651814 * t * t * t * t + 0.00002373599 * t * t * t * t * t; }
        if (y >= 2005 && y < 2050) { t = y - 2000; return 62.92 + 0.32217 * t + 0.005589 * t * t; }
        double u = (y - 1820) / 100;
        if (y >= 2050 && y < 2150) return -20 + 32 * u * u - 0.5628 * (2150 - y);
        return -20 + 32 * u * u;
    }

    // 地球日心黄经 L0..L5 项：振幅(1e-8 rad)、相位、频率
    static readonly double[][] VsopL =
    {
        new double[] { 175347046,0,0, 3341656,4.6692568,6283.07585, 34894,4.6261,12566.1517, 3497,2.7441,5753.3849, 3418,2.8289,3.5231, 3136,3.6277,77713.7715, 2676,4.4181,7860.4194, 2343,6.1352,3930.2097, 1324,0.7425,11506.7698, 1273,2.0371,529.691, 1199,1.1096,1577.3435, 990,5.233,5884.927, 902,2.045,26.298, 857,3.508,398.149, 780,1.179,5223.694, 753,2.533,5507.553, 505,4.583,18849.228, 492,4.205,775.523, 357,2.92,0.067, 317,5.849,11790.629, 284,1.899,796.298, 271,0.315,10977.079, 243,0.345,5486.778, 206,4.806,2544.314, 205,1.869,5573.143, 202,2.458,6069.777, 156,0.833,213.299, 132,3.411,2942.463, 126,1.083,20.775, 115,0.645,0.98, 103,0.636,4694.003, 102,0.976,15720.839, 102,4.267,7.114, 99,6.21,2146.17, 98,0.68,155.42, 86,5.98,161000.69, 85,1.3,6275.96, 85,3.67,71430.7, 80,1.81,17260.15, 79,3.04,12036.46, 75,1.76,5088.63, 74,3.5,3154.69, 74,4.68,801.82, 70,0.83,9437.76, 62,3.98,8827.39, 61,1.82,7084.9, 57,2.78,6286.6, 56,4.39,14143.5, 56,3.47,6279.55, 52,0.19,12139.55, 52,1.33,1748.02, 51,0.28,5856.48, 49,0.49,1194.45, 41,5.37,8429.24, 41,2.4,19651.05, 39,6.17,10447.39, 37,6.04,10213.29, 37,2.57,1059.38, 36,1.71,2352.87, 36,1.78,6812.77, 33,0.59,17789.85, 30,0.44,83996.85, 30,2.74,1349.87, 25,3.16,4690.48 },
        new double[] { 628331966747,0,0, 206059,2.678235,6283.07585, 4303,2.6351,12566.1517, 425,1.59,3.523, 119,5.796,26.298, 109,2.966,1577.344, 93,2.59,18849.23, 72,1.14,529.69, 68,1.87,398.15, 67,4.41,5507.55, 59,2.89,5223.69, 56,2.17,155.42, 45,0.4,796.3, 36,0.47,775.52, 29,2.65,7.11, 21,5.34,0.98, 19,1.85,5486.78, 19,4.97,213.3, 17,2.99,6275.96, 16,0.03,2544.31, 16,1.43,2146.17, 15,1.21,10977.08, 12,2.83,1748.02, 12,3.26,5088.63, 12,5.27,1194.45, 12,2.08,4694, 11,0.77,553.57, 10,1.3,6286.6, 10,4.24,1349.87, 9,2.7,242.73, 9,5.64,951.72, 8,5.3,2352.87, 6,2.65,9437.76, 6,4.67,4690.48 },
        new double[] { 52919,0,0, 8720,1.0721,6283.0758, 309,0.867,12566.152, 27,0.05,3.52, 16,5.19,26.3, 16,3.68,155.42, 10,0.76,18849.23, 9,2.06,77713.77, 7,0.83,775.52, 5,4.66,1577.34, 4,1.03,7.11, 4,3.44,5573.14, 3,5.14,796.3, 3,6.05,5507.55, 3,1.19,242.73, 3,6.12,529.69, 3,0.31,398.15, 3,2.28,553.57, 2,4.38,5223.69, 2,3.75,0.98 },
        new double[] { 289,5.844,6283.076, 35,0,0, 17,5.49,12566.15, 3,5.2,155.42, 1,4.72,3.52, 1,5.3,18849.23, 1,5.97,242.73 },
        new double[] { 114,3.142,0, 8,4.13,6283.08, 1,3.84,12566.15 },
        new double[] { 1,3.14,0 },
    };

    /// <summary>太阳地心视黄经（度），jde 为力学时儒略日</summary>
    public static double SunLongitude(double jde)
    {
        // tau is Julian millennia from JD 2451545.0. The longitude is the sum of each row's cosine
        // series, with row i multiplied by tau to the power i.
        double tau = (jde - 2451545.0) / 365250.0, L = 0, p = 1;
        foreach (double[] s in VsopL)
        {
            double sum = 0;
            for (int i = 0; i < s.Length; i += 3) sum += s[i] * Math.Cos(s[i + 1] + s[i + 2] * tau);
            L += sum * p;
            p *= tau;
        }
        double T = tau * 10, d2r = Math.PI / 180;
        // Dividing by 1e8 gives radians, which are converted to degrees. Adding 180 turns the
        // Earth's heliocentric longitude into the Sun's geocentric longitude.
        double lon = L / 1e8 / d2r + 180 - 0.09033 / 3600;
        double M = (357.52911 + 35999.05029 * T) * d2r;
        double R = 1.000140 - 0.016708 * Math.Cos(M) - 0.000139 * Math.Cos(2 * M);
        double om = (125.04452 - 1934.136261 * T) * d2r, ls = (280.4665 + 36000.7698 * T) * d2r, lm = (218.3165 + 481267.8813 * T) * d2r;
        double dpsi = -17.20 * Math.Sin(om) - 1.32 * Math.Sin(2 * ls) - 0.23 * Math.Sin(2 * lm) + 0.21 * Math.Sin(2 * om);
        // dpsi and the term divided by R are in arcseconds and are converted to degrees here. R
        // comes from the anomaly M above.
        lon += (dpsi - 20.4898 / R) / 3600;
        // Normalised into [0, 360).
        return Mod(lon, 360.0);
    }

    /// <summary>某年太阳视黄经到达 angle 度的北京时间（0=春分，15=清明，315=立春……）；285°（小寒）至 345° 取该年年初那一次</summary>
    public static DateTime JieQiTime(int year, double angle)
    {
        // 初值：春分约在 3 月 20 日，每度约 1.0146 天
        double days = Mod(angle, 360.0) * 365.2422 / 360;
        // Angles from 285° on are searched before the spring equinox. For 315°, days = 319.2 -
        // 365.2 ≈ -46, which is early February.
        if (Mod(angle, 360.0) >= 285) days -= 365.2422;
        // The search starts from March 20 of the given year at midnight Beijing time.
        double jde = JulianDayTT(new DateTime(year, 3, 20)) + days;
        for (int i = 0; i < 8; i++)
        {
            // The difference is wrapped into [-180, 180), so crossing 0° works: a target of 0°
            // against 359.9° gives +0.1.
            double diff = Mod(angle - SunLongitude(jde) + 180, 360.0) - 180;
            // Each step moves by the remaining degrees times days per degree. It stops when the
            // error drops below 1e-7° or after eight steps.
            jde += diff * 365.2422 / 360;
            if (Math.Abs(diff) < 1e-7) break;
        }
        // The result is converted back to Beijing time.
        return FromJulianDayTT(jde);
    }

    #endregion
}
