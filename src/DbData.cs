/*
 * Reads and writes a local SQLite database through SQLiteHelper. It covers calendar year rows
 * whose shuju text is decoded as hexadecimal bit fields or base-36 digits, holiday and coordinate
 * rows, character and surname records, a stored list capped at 30 chosen names, and many almanac
 * tables keyed by short text codes. Every method is static, opens its own SQLiteHelper in a using
 * block, runs its query, and maps rows into a bean, list, dictionary, number or flag, so calls
 * share no state and need no order. The calendar readers stop at the first row, while most
 * single-object lookups keep the last row read and return null when none match. Single string keys
 * are escaped with EscapeSql and quoted inside the SQL text; list parameters are spliced in as
 * given and must already be valid SQL list text.
 */
using System.Collections.Generic;
using System.Data;
using System;
using Microsoft.Data.Sqlite;
public class DbData
{ 
    /// <summary>
    /// Has no effect: every member is static, so an instance carries nothing.
    /// </summary>
    public DbData()
	{
	}

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string EscapeSql(string value)
    {
        // Doubling each quote lets the value sit inside a '...' SQL literal, e.g. it's becomes
        // it''s; null passes through as null, which string.Format then writes as an empty string.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// 获取截至农历指定年的闰年数量
    /// </summary>
    /// <param name="Y">农历年份</param>
    /// <returns>查询到的闰年数量</returns>
    public static int GetRunNianCount(int Y)
    {
        using (SQLiteHelper mSQLiteHelper = new SQLiteHelper())
        {
            // Counts rows whose nian is at most Y; the column, operator and value arrays line up
            // by index, and the year goes in as bare digits.
            SqliteDataReader mReader = mSQLiteHelper.ReadTable("LC_T_RL_RunNian", new string[] { "COUNT(*) AS nCount" }, new string[] { "nian" }, new string[] { "<=" }, new string[] { Y.ToString() });
            while (mReader.Read())
            {
                // A COUNT(*) query returns one row, so this return runs on the first Read; the 0
                // below is reached only when the reader yields no row at all.
                return mReader.GetInt32(mReader.GetOrdinal("nCount"));
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取农历指定年闰月数据
    /// </summary>
    /// <param name="Y">农历年份</param>
    /// <returns>查询指定农历年的数据</returns>
    public static int GetIsRunYue(int Y)
    {
        using (SQLiteHelper mSQLiteHelper = new SQLiteHelper())
        {
            // Reads the year's shuju text, which is parsed as hexadecimal; GetRunYueDays and
            // GetYueDays read other bits of the same value.
            SqliteDataReader mReader = mSQLiteHelper.ReadTable("LC_T_RL_NongLi", new string[] { "shuju" }, new string[] { "nian" }, new string[] { "=" }, new string[] { Y.ToString() });
            while (mReader.Read())
            {
                // Keeps only the low four bits, a value from 0 to 15; e.g. text "1a7" is 0x1A7 =
                // 423 and 423 & 15 = 7. Convert throws FormatException if the text holds a non-hex
                // character.
                return (Convert.ToInt32(mReader.GetString(mReader.GetOrdinal("shuju")), 16) & 15);
            }
        }
        // A year with no row gives 0.
        return 0;
    }
    /// <summary>
    /// 获取农历指定年闰月天数
    /// </summary>
    /// <param name="Y">农历年份</param>
    /// <returns>查询指定农历年的数据</returns>
    public static int GetRunYueDays(int Y)
    {
        using (SQLiteHelper mSQLiteHelper = new SQLiteHelper())
        {
            SqliteDataReader mReader = mSQLiteHelper.ReadTable("LC_T_RL_NongLi", new string[] { "shuju" }, new string[] { "nian" }, new string[] { "=" }, new string[] { Y.ToString() });
            while (mReader.Read())
            {
                // Tests bit 4 (value 16); e.g. 0x1A7 = 423 = 256 + 128 + 32 + 4 + 2 + 1 has that
                // bit clear, so the answer is 29.
                if ((Convert.ToInt32(mReader.GetString(mReader.GetOrdinal("shuju")), 16) & 16) != 0)
                    return 30;
                return 29;
            }
        }
        // Without a row the default is 30, not 29, unlike the 0 default of GetIsRunYue.
        return 30;
    }
    /// <summary>
    /// 获取农历指定年指定月份的天数
    /// </summary>
    /// <param name="Y">农历年份</param>
    /// <param name="M">农历月份</param>
    /// <returns>查询指定农历年指定月份的天数</returns>
    public static int GetYueDays(int Y, int M)
    {
        using (SQLiteHelper mSQLiteHelper = new SQLiteHelper())
        {
            SqliteDataReader mReader = mSQLiteHelper.ReadTable("LC_T_RL_NongLi", new string[] { "shuju" }, new string[] { "nian" }, new string[] { "=" }, new string[] { Y.ToString() });
            while (mReader.Read())
            {
                // Masking with 131071 (0x1FFFF) keeps bits 0 to 16 and drops everything above.
                int nTemp = Convert.ToInt32(mReader.GetString(mReader.GetOrdinal("shuju")), 16) & 131071;  //按月份算 最大一年为13个月
                // Subtraction binds tighter than the shift, so this is 1 << (17 - M): M = 1
                // selects bit 16, M = 12 bit 5 and M = 13 bit 4, the same bit GetRunYueDays tests.
                // There is no range check; M = 0 selects bit 17, which the mask has cleared, so it
                // always yields 29.
                int nMask = 1 << 17 - M;
                // A clear bit means 29 days and a set bit 30; e.g. with 0x1A7 and M = 9 the mask
                // is 1 << 8 = 256, which is set in 423, so 30.
                if ((nTemp & nMask) == 0)
                    return 29;
                return 30;
            }
        }
        // A year with no row falls back to 30.
        return 30;
    }
    /// <summary>
    /// Returns the base-36 digit stored for month M in the year's shuju text. The character at
    /// index M - 1 is looked up in the digit string below, so '9' gives 9, 'a' gives 10 and 'u'
    /// gives 30.
    /// </summary>
    public static int GetJieQiLiYueDays(int Y, int M)
    {
        string alphabet = "0123456789abcdefghijklmnopqrstuvwxyz";
        using (SQLiteHelper mSQLiteHelper = new SQLiteHelper())
        {
            SqliteDataReader mReader = mSQLiteHelper.ReadTable("LC_T_RL_JieQiLi", new string[] { "shuju" }, new string[] { "nian" }, new string[] { "=" }, new string[] { Y.ToString() });
            while (mReader.Read())
            {
                string str = mReader.GetString(mReader.GetOrdinal("shuju"));
                // IndexOf is case-sensitive, so any character not in the digit string, such as an
                // uppercase letter, gives -1. An M below 1 or past the text's length throws
                // IndexOutOfRangeException.
                return alphabet.IndexOf(str[M - 1]);
            }
        }
        // A year with no row gives 30.
        return 30;
    }
    /// <summary>
    /// 获取农历法定节假日日期
    /// </summary>
    /// <param name="Y">年份</param>
    /// <returns>返回查询到的法定节假日数据</returns>
    public static Dictionary<int, DateTime> GetJieJiaRiRiQi(int Y)
    {
        Dictionary<int, DateTime> returnDic = new Dictionary<int, DateTime>();
        using (SQLiteHelper mSQLiteHelper = new SQLiteHelper())
        {
            // Reads every lx and sj pair stored for year Y.
            SqliteDataReader mReader = mSQLiteHelper.ReadTable("LC_T_RL_JieJiaRi", new string[] { "lx","sj" }, new string[] { "nian" }, new string[] { "=" }, new string[] { Y.ToString() });
            while (mReader.Read())
            {
                int nLX = mReader.GetInt32(mReader.GetOrdinal("lx"));
                string str = mReader.GetString(mReader.GetOrdinal("sj"));
                // lx becomes the key, so two rows with the same lx in one year make Add throw
                // ArgumentException. sj is parsed with the current culture's date rules and throws
                // FormatException if it does not parse.
                returnDic.Add(nLX,Convert.ToDateTime(str));
            }
        }
        // Empty when the year has no rows.
        return returnDic;
    }
    /// <summary>
    /// 国家法定假日
    /// </summary>
    public static List<GuoJiaFaDingJIaRi> GetGuoJiaFaDingJIaRi(string JRN, string JRY)
    {
        List<GuoJiaFaDingJIaRi> returnList = new List<GuoJiaFaDingJIaRi>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // JRN and JRY are placed unchanged inside IN lists, so each must already be SQL list
            // text such as 1,2; a row is kept when both its JRN and its JRY appear in their lists.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_GuoJiaFaDingJiaRi WHERE JRN IN({0}) AND JRY IN ({1})", JRN,JRY));
            while (reader.Read())
            {
                // The JRZT field is filled from the BXZT column. Every column read here must be
                // non-null, because the typed getters throw on NULL.
                returnList.Add(new GuoJiaFaDingJIaRi { JRN = reader.GetInt32(reader.GetOrdinal("JRN")), JRY = reader.GetInt32(reader.GetOrdinal("JRY")), JRR = reader.GetInt32(reader.GetOrdinal("JRR")), JRMC = reader.GetString(reader.GetOrdinal("JRMC")), JRZT = reader.GetInt32(reader.GetOrdinal("BXZT")) });
            }
        }
            // Rows come in the order SQLite returns them; the query has no ORDER BY.
            return returnList;
    }
    /// <summary>
    /// 获取省市区地方坐标
    /// </summary>
    public static List<AddressInfoBean> GetPlace(string fbm)
    {
        List<AddressInfoBean> returnList = new List<AddressInfoBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Keeps the rows whose fbm column equals the argument; fbm is handed to ReadTable as
            // is, without the quoting that GetXingShiInfoByXing adds to its own value.
            SqliteDataReader reader = dbHelper.ReadTable("LC_T_DiQuZuoBiao", new string[] { "bm", "mc", "jd", "wd" }, new string[] { "fbm" }, new string[] { "=" }, new string[] { fbm });
            while (reader.Read())
            {
                // jd and wd stay strings, and nothing here parses them as numbers.
                returnList.Add(new AddressInfoBean() { bm = reader.GetString(reader.GetOrdinal("bm")), mc = reader.GetString(reader.GetOrdinal("mc")), jd = reader.GetString(reader.GetOrdinal("jd")), wd = reader.GetString(reader.GetOrdinal("wd")) });
            }
        }
        return returnList;
    }
    /// <summary>
    /// 获姓氏信息
    /// </summary>
    public static NamingXingShiBean GetXingShiInfoByXing(string xingshi)
    {
       NamingXingShiBean returnBean=null;
       using (SQLiteHelper dbHelper = new SQLiteHelper())
       {
           // The surname is escaped and wrapped in quotes before it enters the value array,
           // whereas the calendar methods pass bare year digits.
           SqliteDataReader reader = dbHelper.ReadTable("LC_T_QM_XingShi", new string[] { "ID", "BH", "XS", "WX", "YD", "PYDYD", "PYBDYD", "SM", "YM","JS"},
                                                       new string[] { "XS" }, new string[] { "=" }, new string[] { string.Format("'{0}'",EscapeSql(xingshi)) });
            while (reader.Read())
            {
                // Each row overwrites returnBean, so with several matches the last one read is
                // returned; with none the result stays null.
                returnBean = new NamingXingShiBean
                {
                    ID = reader.GetInt32(reader.GetOrdinal("ID")),
                    BH = reader.GetInt32(reader.GetOrdinal("BH")),
                    XS = reader.GetString(reader.GetOrdinal("XS")),
                    WX = reader.GetString(reader.GetOrdinal("WX")),
                    YD = reader.GetInt32(reader.GetOrdinal("YD")),
                    PYDYD = reader.GetString(reader.GetOrdinal("PYDYD")),
                    PYBDYD = reader.GetString(reader.GetOrdinal("PYBDYD")),
                    SM = reader.GetString(reader.GetOrdinal("SM")),
                    YM = reader.GetString(reader.GetOrdinal("YM")),
                    JS = reader.GetString(reader.GetOrdinal("JS")),
                };
            }
        }
        return returnBean;
    }
    /// <summary>
    /// 获取名字信息（根据用户取的名字匹配名字的五行、声道、笔画、拼音等数据信息）
    /// </summary>
    public static NamingNameBean GetNameInfoByUserInput(string DZ)
    {
        NamingNameBean returnBean = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Matches HZ exactly. The last matching row wins, and null means no row matched.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_QM_ZiDian WHERE HZ = '{0}'", EscapeSql(DZ)));
            while (reader.Read())
            {
                // All twenty columns must hold values, because a typed getter throws on NULL and
                // one empty cell fails the whole lookup.
                returnBean = new NamingNameBean { 
                    HZ = reader.GetString(reader.GetOrdinal("HZ")),
                    BH = reader.GetInt32(reader.GetOrdinal("BH")),
                    WX = reader.GetString(reader.GetOrdinal("WX")),
                    SD = reader.GetInt32(reader.GetOrdinal("SD")),
                    XB = reader.GetInt32(reader.GetOrdinal("XB")),
                    PYDYD = reader.GetString(reader.GetOrdinal("PYDYD")),
                    PYBDYD = reader.GetString(reader.GetOrdinal("PYBDYD")),
                    SM = reader.GetString(reader.GetOrdinal("SM")),
                    YM = reader.GetString(reader.GetOrdinal("YM")),
                    JS = reader.GetString(reader.GetOrdinal("JS")),
                    JD = reader.GetString(reader.GetOrdinal("JD")),
                    MR = reader.GetString(reader.GetOrdinal("MR")),
                    WZ = reader.GetInt32(reader.GetOrdinal("WZ")),
                    ZY = reader.GetInt32(reader.GetOrdinal("ZY")),
                    BZH = reader.GetString(reader.GetOrdinal("BZH")),
                    BZHQ = reader.GetString(reader.GetOrdinal("BZHQ")),
                    BZHH = reader.GetString(reader.GetOrdinal("BZHH")),
                    FG = reader.GetString(reader.GetOrdinal("FG")),
                    QW = reader.GetString(reader.GetOrdinal("QW")),
                    WEN = reader.GetString(reader.GetOrdinal("WEN")),
                };
            }
        }
        return returnBean;
    }
    /// <summary>
    /// Returns each SM value of the whole table, in the order SQLite yields the rows, duplicates
    /// included.
    /// </summary>
    public static List<NamingShengMuBean> GetShengMuData()
    {
        List<NamingShengMuBean> returnBean = new List<NamingShengMuBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ReadFullTable("LC_T_QM_ShengMu");
            while (reader.Read())
            {
                returnBean.Add(new NamingShengMuBean {
                    SM =reader.GetString(reader.GetOrdinal("SM")) 
                });
            }
        }
        return returnBean;
    }
    /// <summary>
    /// Follows the same pattern as GetShengMuData for the YM column of its own table.
    /// </summary>
    public static List<NamingYunMuBean> GetYunMuData()
    {
        List<NamingYunMuBean> returnBean = new List<NamingYunMuBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ReadFullTable("LC_T_QM_YunMu");
            while (reader.Read())
            {
                returnBean.Add(new NamingYunMuBean { YM =reader.GetString(reader.GetOrdinal("YM")) });
            }
        }
        return returnBean;
    }
    /// <summary>
    /// 获取名字表汉字信息
    /// </summary>
    /// <param name="bzhSM">备选汉字声母</param>
    /// <param name="bzhYM">备选汉字韵母</param>
    /// <param name="XB">性别</param>
    /// <param name="ZY">字义</param>
    public static List<NamingNameBean> GetMingZiList(string bzhSM,string bzhYM,int XB,int ZY)
    {
        List<NamingNameBean> returnBean = new List<NamingNameBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // bzhSM and bzhYM are spliced in as raw IN-list text with quoted items. XB and ZY also
            // accept rows that hold 0; e.g. XB = 1 and ZY = 2 keep rows with XB in {0, 1} and ZY
            // in {0, 2} whose SM and YM appear in neither list.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_QM_ZiDian WHERE SM NOT IN ({0}) AND YM NOT IN ({1})  AND (XB = {2} OR XB = 0) AND (ZY = {3} OR ZY = 0)",bzhSM,bzhYM,XB,ZY));
            while (reader.Read())
            {
                // This row mapping is identical to the ones in GetNameInfoByUserInput and
                // GetQianHouBiZuHeInfo, so a column change must be made in all three.
                returnBean.Add(new NamingNameBean
                {
                    HZ = reader.GetString(reader.GetOrdinal("HZ")),
                    BH = reader.GetInt32(reader.GetOrdinal("BH")),
                    WX = reader.GetString(reader.GetOrdinal("WX")),
                    SD = reader.GetInt32(reader.GetOrdinal("SD")),
                    XB = reader.GetInt32(reader.GetOrdinal("XB")),
                    PYDYD = reader.GetString(reader.GetOrdinal("PYDYD")),
                    PYBDYD = reader.GetString(reader.GetOrdinal("PYBDYD")),
                    SM = reader.GetString(reader.GetOrdinal("SM")),
                    YM = reader.GetString(reader.GetOrdinal("YM")),
                    JS = reader.GetString(reader.GetOrdinal("JS")),
                    JD = reader.GetString(reader.GetOrdinal("JD")),
                    MR = reader.GetString(reader.GetOrdinal("MR")),
                    WZ = reader.GetInt32(reader.GetOrdinal("WZ")),
                    ZY = reader.GetInt32(reader.GetOrdinal("ZY")),
                    BZH = reader.GetString(reader.GetOrdinal("BZH")),
                    BZHQ = reader.GetString(reader.GetOrdinal("BZHQ")),
                    BZHH = reader.GetString(reader.GetOrdinal("BZHH")),
                    FG = reader.GetString(reader.GetOrdinal("FG")),
                    QW = reader.GetString(reader.GetOrdinal("QW")),
                    WEN = reader.GetString(reader.GetOrdinal("WEN")),
                });
            }
        }
        return returnBean;
    }
    /// <summary>
    /// Fetches every dictionary row whose HZ is in BZHHZ, which must be ready SQL list text with
    /// each item quoted, e.g. 'x','y'. Items with no row are simply absent from the result, and the
    /// order is not tied to the order of BZHHZ.
    /// </summary>
    public static List<NamingNameBean> GetQianHouBiZuHeInfo(string BZHHZ)
    {
        List<NamingNameBean> returnBean = new List<NamingNameBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_QM_ZiDian WHERE HZ IN({0})",BZHHZ));
            while (reader.Read())
            {
                returnBean.Add(new NamingNameBean
                {
                    HZ = reader.GetString(reader.GetOrdinal("HZ")),
                    BH = reader.GetInt32(reader.GetOrdinal("BH")),
                    WX = reader.GetString(reader.GetOrdinal("WX")),
                    SD = reader.GetInt32(reader.GetOrdinal("SD")),
                    XB = reader.GetInt32(reader.GetOrdinal("XB")),
                    PYDYD = reader.GetString(reader.GetOrdinal("PYDYD")),
                    PYBDYD = reader.GetString(reader.GetOrdinal("PYBDYD")),
                    SM = reader.GetString(reader.GetOrdinal("SM")),
                    YM = reader.GetString(reader.GetOrdinal("YM")),
                    JS = reader.GetString(reader.GetOrdinal("JS")),
                    JD = reader.GetString(reader.GetOrdinal("JD")),
                    MR = reader.GetString(reader.GetOrdinal("MR")),
                    WZ = reader.GetInt32(reader.GetOrdinal("WZ")),
                    ZY = reader.GetInt32(reader.GetOrdinal("ZY")),
                    BZH = reader.GetString(reader.GetOrdinal("BZH")),
                    BZHQ = reader.GetString(reader.GetOrdinal("BZHQ")),
                    BZHH = reader.GetString(reader.GetOrdinal("BZHH")),
                    FG = reader.GetString(reader.GetOrdinal("FG")),
                    QW = reader.GetString(reader.GetOrdinal("QW")),
                    WEN = reader.GetString(reader.GetOrdinal("WEN")),
                });
            }
        }
        return returnBean;
    }
    public static List<NamingShengDiaoBean> GetShengDiaoData()
    {
        List<NamingShengDiaoBean> returnBean = new List<NamingShengDiaoBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Reads the four integer columns of every row with no filtering; a NULL in any of them
            // makes GetInt32 throw.
            SqliteDataReader reader = dbHelper.ReadFullTable("LC_T_QM_ShengDiao");
            while (reader.Read())
            {
                returnBean.Add(new NamingShengDiaoBean {
                    DSZ = reader.GetInt32(reader.GetOrdinal("DSZ")),
                    XSSD = reader.GetInt32(reader.GetOrdinal("XSSD")),
                    MSD1 = reader.GetInt32(reader.GetOrdinal("MSD1")),
                    MSD2 = reader.GetInt32(reader.GetOrdinal("MSD2"))
                });
            }
        }
        return returnBean;
    }
    /// <summary>
    /// Returns every HZ and PY pair of its table, in the order SQLite yields them.
    /// </summary>
    public static List<NamingYouDiaoXieYinBean> GetYouDiaoXieYinData()
    {
        List<NamingYouDiaoXieYinBean> returnBean = new List<NamingYouDiaoXieYinBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ReadFullTable("LC_T_QM_YouDiaoXieYin");
            while (reader.Read())
            {
                returnBean.Add(new NamingYouDiaoXieYinBean
                {
                    HZ= reader.GetString(reader.GetOrdinal("HZ")),
                    PY= reader.GetString(reader.GetOrdinal("PY"))
                });
            }
        }
        return returnBean;
    }
    /// <summary>
    /// Mirrors GetYouDiaoXieYinData against a different table; the two results have the same shape.
    /// </summary>
    public static List<NamingWuDiaoXieYinBean> GetWuDiaoXIeYinData()
    {
        List<NamingWuDiaoXieYinBean> returnBean = new List<NamingWuDiaoXieYinBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ReadFullTable("LC_T_QM_WuDiaoXieYin");
            while (reader.Read())
            {
                returnBean.Add(new NamingWuDiaoXieYinBean
                {
                    HZ = reader.GetString(reader.GetOrdinal("HZ")),
                    PY = reader.GetString(reader.GetOrdinal("PY"))
                });
            }
        }
        return returnBean;
    }


    /// <summary>
    /// Adds one entry to a table capped at 30 rows and reports the outcome as a code. It returns 3
    /// when the table is full, 2 when the same XS and HZ pair is already stored, 1 when the insert
    /// changed a row, and 0 when it changed none.
    /// </summary>
    public static int AddBeiXuanDan(string XS,string MZ,string SR,int BH,int XB,string PY,string YYJS,string BHJS,string JS,string JD,string MR)
    {
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery("SELECT COUNT(*) AS NUM FROM LC_T_QM_BeiXuanDan");
            while(reader.Read())
            {
                // The cap is checked first, so a full table returns 3 even for a pair that is
                // already stored; with exactly 30 rows the call ends here.
                if(reader.GetInt32(reader.GetOrdinal("NUM")) >= 30)
                    return 3;
            }
            bool isExsed = false;
            // Duplicates are judged on surname plus name only; the other arguments do not count.
            SqliteDataReader reader2 = dbHelper.ExecuteQuery(string.Format("SELECT COUNT(*) AS NUM FROM LC_T_QM_BeiXuanDan WHERE XS = '{0}' AND HZ = '{1}'",EscapeSql(XS),EscapeSql(MZ)));
            while (reader2.Read())
            {
                if (reader2.GetInt32(reader2.GetOrdinal("NUM")) > 0)
                    isExsed = true;
                else
                    isExsed = false;
            }
            if(!isExsed)
            {
                // Values go in by position with no column names: NULL first, then the eleven
                // arguments, twelve in all, matching the twelve columns GetBeiXuanDanList reads.
                // MZ is read back from HZ and PY from PYDYD. Strings are escaped and quoted, while
                // BH and XB are written as bare numbers.
                SqliteDataReader reader1 = dbHelper.InsertValues("LC_T_QM_BeiXuanDan",new string[] { "NULL", string.Format("'{0}'", EscapeSql(XS)), string.Format("'{0}'", EscapeSql(MZ))
                                                                , string.Format("'{0}'",EscapeSql(SR)), BH.ToString(), XB.ToString(), string.Format("'{0}'", EscapeSql(PY)), string.Format("'{0}'",EscapeSql(YYJS)), 
                                                                string.Format("'{0}'",EscapeSql(BHJS)), string.Format("'{0}'",EscapeSql(JS)), string.Format("'{0}'",EscapeSql(JD)), string.Format("'{0}'",EscapeSql(MR))});
                // RecordsAffected counts the rows the insert changed, so any positive count maps
                // to 1.
                return (reader1.RecordsAffected>0) == true ? 1 : 0;
            }
            else
            {
                // The pair already exists, and nothing is written.
                return 2;
            }
        }
    }
    /// <summary>
    /// Returns every stored entry. MZ is filled from the HZ column and PY from PYDYD, the columns
    /// that AddBeiXuanDan's positional values land in.
    /// </summary>
    public static List<NamingBeiXuanDanBean> GetBeiXuanDanList()
    {
        List<NamingBeiXuanDanBean> returnBean = new List<NamingBeiXuanDanBean>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ReadFullTable("LC_T_QM_BeiXuanDan");
            while (reader.Read())
            {
                returnBean.Add(new NamingBeiXuanDanBean 
                { 
                    ID= reader.GetInt32(reader.GetOrdinal("ID")),
                    XS = reader.GetString(reader.GetOrdinal("XS")),
                    MZ = reader.GetString(reader.GetOrdinal("HZ")),
                    SR = reader.GetString(reader.GetOrdinal("SR")),
                    BH = reader.GetInt32(reader.GetOrdinal("BH")),
                    XB = reader.GetInt32(reader.GetOrdinal("XB")),
                    PY = reader.GetString(reader.GetOrdinal("PYDYD")),
                    YYJS = reader.GetString(reader.GetOrdinal("YYJS")),
                    BHJS = reader.GetString(reader.GetOrdinal("BHJS")),
                    JS = reader.GetString(reader.GetOrdinal("JS")),
                    JD = reader.GetString(reader.GetOrdinal("JD")),
                    MR = reader.GetString(reader.GetOrdinal("MR"))
                });
            }
        }
        return returnBean;
    }

    public static bool DeleteBeiXuanDanList(int ID)
    {
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // The DELETE runs through ExecuteQuery, and only RecordsAffected is used from the
            // reader.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("DELETE FROM LC_T_QM_BeiXuanDan WHERE ID = {0}",ID));
            // False when no row has that ID, so deleting the same ID twice gives true and then
            // false.
            return (reader.RecordsAffected>0);
        }
    }
    /// <summary>
    /// 黄黑道判断
    /// </summary>
    public static HuangHeiDao GetHuangHeiDao(string YDZ, string RDZ)
    {
        HuangHeiDao huangheidao = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Looks up the row for the YDZ and RDZ pair. The last matching row wins, and null
            // means no match.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_HuangHeiDao WHERE YDZ = '{0}' AND RDZ = '{1}'", EscapeSql(YDZ), EscapeSql(RDZ)));
            while (reader.Read())
            {
                huangheidao = new HuangHeiDao() { xs = reader.GetString(reader.GetOrdinal("XS")), js = reader.GetString(reader.GetOrdinal("JS")) };
            }
        }
        return huangheidao;
    }
    /// <summary>
    /// 二十八星宿
    /// </summary>
    public static ErBaXiu GetErBaXiu(string RDZ,string XQ)
    {
        ErBaXiu erbaXiu = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_ErBaXingXiu WHERE RDZ = '{0}' AND XQ = '{1}'", EscapeSql(RDZ), EscapeSql(XQ)));
            while (reader.Read())
            {
                // Only the XX and JS columns are kept; any other columns of the row are ignored.
                erbaXiu = new ErBaXiu() { xx = reader.GetString(reader.GetOrdinal("XX")), js = reader.GetString(reader.GetOrdinal("JS")) };
            }
        }
        return erbaXiu;
    }
    /// <summary>
    /// 宜忌列表
    /// </summary>
    public static YiJiContent GetDayYiJi(string YDZ,string RGZ)
    {
        YiJiContent yiji = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // YS and JS come back as single strings here, whereas GetAllYiJi splits the same
            // columns at commas.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_RL_YiJiNeiRong WHERE YDZ = '{0}' AND RGZ = '{1}'", EscapeSql(YDZ), EscapeSql(RGZ)));
            while (reader.Read())
            {
                yiji = new YiJiContent() { ys = reader.GetString(reader.GetOrdinal("YS")), js = reader.GetString(reader.GetOrdinal("JS")) };
            }
        }
        return yiji;
    }
    public static List<YiJiAllData> GetAllYiJi()
    {
        List<YiJiAllData> retLst = new List<YiJiAllData>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Loads the whole table in one query with no filter.
            SqliteDataReader reader = dbHelper.ExecuteQuery("SELECT * FROM LC_T_RL_YiJiNeiRong");
            while (reader.Read())
            {   
               // Split with RemoveEmptyEntries drops empty pieces, so "a,,b," yields two items and
               // an empty cell yields an empty array; spaces around items are kept.
               retLst.Add(new YiJiAllData() { YDZ = reader.GetString(reader.GetOrdinal("YDZ")), RGZ = reader.GetString(reader.GetOrdinal("RGZ")), YS = reader.GetString(reader.GetOrdinal("YS")).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), JS = reader.GetString(reader.GetOrdinal("JS")).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) });
            }
        }
        return retLst;
    }
    public static Dictionary<string,string> GetYiJiJieShi(string yjType)
    {
        Dictionary<string, string> retLst = new Dictionary<string, string>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // yjType is raw IN-list text whose items must already be quoted SQL strings; items
            // with no row are simply missing from the result.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_RL_YiJiJieShi WHERE YJ IN ({0})", yjType));
            while (reader.Read())
            {
                // YJ is the key, so a YJ value that appears twice in the result makes Add throw
                // ArgumentException.
                retLst.Add(reader.GetString(reader.GetOrdinal("YJ")),reader.GetString(reader.GetOrdinal("JS")));
            }
        }
        return retLst;
    }
    /// <summary>
    /// 日冲
    /// </summary>
    public static RiChong GetRiChong(string RDZ)
    {
        RiChong rc = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_RiChong WHERE RDZ = '{0}'", EscapeSql(RDZ)));
            while (reader.Read())
            {
                // Fills three strings from the RC, CX and JS columns; the result is null if RDZ
                // has no row.
                rc = new RiChong() { rc = reader.GetString(reader.GetOrdinal("RC")), cx = reader.GetString(reader.GetOrdinal("CX")), js = reader.GetString(reader.GetOrdinal("JS")) };
            }
        }
        return rc;
    }
    /// <summary>
    /// 胎神
    /// </summary>
    public static TaiShen GetTaiShen(string RGZ)
    {
        TaiShen rc = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_TaiShen WHERE RGZ = '{0}'", EscapeSql(RGZ)));
            while (reader.Read())
            {
                // Keeps TS and JS from the last row matching RGZ, or null.
                rc = new TaiShen() { ts = reader.GetString(reader.GetOrdinal("TS")), js = reader.GetString(reader.GetOrdinal("JS")) };
            }
        }
        return rc;
    }
    /// <summary>
    /// 彭祖百忌
    /// </summary>
    public static PengZuBaiJi GetPengZuBaiJi(string RGZ)
    {
        PengZuBaiJi rc = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_PengZuBaiJi WHERE RGZ = '{0}'", EscapeSql(RGZ)));
            while (reader.Read())
            {
                // Keeps BJ and JS from the last row matching RGZ, or null.
                rc = new PengZuBaiJi() { bj = reader.GetString(reader.GetOrdinal("BJ")), js = reader.GetString(reader.GetOrdinal("JS")) };
            }
        }
        return rc;
    }
    /// <summary>
    /// 十二神
    /// </summary>
    public static ShiErShen GetShiErShen(string YDZ,string RDZ)
    {
        ShiErShen se = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_ShiErShen WHERE YDZ = '{0}' AND RDZ = '{1}'", EscapeSql(YDZ), EscapeSql(RDZ)));
            while (reader.Read())
            {
                // Four string columns fill the result, and XQ is read as text; the last matching
                // row wins.
                se = new ShiErShen() { zw = reader.GetString(reader.GetOrdinal("ZW")), nr = reader.GetString(reader.GetOrdinal("NR")), js = reader.GetString(reader.GetOrdinal("JS")), xq = reader.GetString(reader.GetOrdinal("XQ")) };
            }
        }
        return se;
    }
    /// <summary>
    /// 吉神方位
    /// </summary>
    public static JiShenFangWei GetJiShenFangWei(string RTG)
    {
        JiShenFangWei se = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_JiShenFangWei WHERE RTG = '{0}'", EscapeSql(RTG)));
            while (reader.Read())
            {
                // Five direction strings, each paired with an integer column; all ten must be
                // non-null or a getter throws.
                se = new JiShenFangWei() {
                    xsfw = reader.GetString(reader.GetOrdinal("XSFW")),
                    xsjd = reader.GetInt32(reader.GetOrdinal("XSJD")),
                    csfw = reader.GetString(reader.GetOrdinal("CSFW")),
                    csjd = reader.GetInt32(reader.GetOrdinal("CSJD")),
                    gsfw = reader.GetString(reader.GetOrdinal("GSFW")),
                    gsjd = reader.GetInt32(reader.GetOrdinal("GSJD")),
                    gsfw2 = reader.GetString(reader.GetOrdinal("GSFW2")),
                    gsjd2 = reader.GetInt32(reader.GetOrdinal("GSJD2")),
                    fsfw = reader.GetString(reader.GetOrdinal("FSFW")),
                    fsjd = reader.GetInt32(reader.GetOrdinal("FSJD"))
                };
            }
        }
        return se;
    }
    /// <summary>
    /// 时辰吉凶
    /// </summary>
    public static ShiChenJiXiong GetShiChenJiXiong(string RGZ,string SDZ)
    {
        ShiChenJiXiong sr = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Keyed on the RGZ and SDZ pair; the result is null when the pair has no row.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_ShiChenJiXiong  WHERE RGZ = '{0}' AND SDZ = '{1}'", EscapeSql(RGZ), EscapeSql(SDZ)));
            while (reader.Read())
            {
                sr = new ShiChenJiXiong() { xs = reader.GetString(reader.GetOrdinal("XS")), jx = reader.GetString(reader.GetOrdinal("JX")) };
            }
        }
        return sr;
    }
    /// <summary>
    /// 时辰内容
    /// </summary>
    public static ShiChenNeiRong GetShiChenNeiRong(string SDZ)
    {
        ShiChenNeiRong sr = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_HL_ShiChenNeiRong  WHERE SDZ = '{0}'", EscapeSql(SDZ)));
            while (reader.Read())
            {
                // Eighteen string columns fill the result; the last row matching SDZ wins.
                sr = new ShiChenNeiRong() { 
                    sj = reader.GetString(reader.GetOrdinal("SJ")), 
                    sx = reader.GetString(reader.GetOrdinal("SX")),
                    jx = reader.GetString(reader.GetOrdinal("JX")),
                    qg = reader.GetString(reader.GetOrdinal("QG")),
                    ys = reader.GetString(reader.GetOrdinal("YS")),
                    js = reader.GetString(reader.GetOrdinal("JS")),
                    yt = reader.GetString(reader.GetOrdinal("YT")),
                    em = reader.GetString(reader.GetOrdinal("EM")),
                    er = reader.GetString(reader.GetOrdinal("ER")),
                    mr = reader.GetString(reader.GetOrdinal("MR")),
                    rc = reader.GetString(reader.GetOrdinal("RC")),
                    xj = reader.GetString(reader.GetOrdinal("XJ")),
                    pt = reader.GetString(reader.GetOrdinal("PT")),
                    yl = reader.GetString(reader.GetOrdinal("YL")),
                    fm = reader.GetString(reader.GetOrdinal("FM")),
                    hy = reader.GetString(reader.GetOrdinal("HY")),
                    qf = reader.GetString(reader.GetOrdinal("QF")),
                    qz = reader.GetString(reader.GetOrdinal("QZ"))
                };
            }
        }
        return sr;
    }
    /// <summary>
    /// 红沙日
    /// </summary>
    public static bool GetHongShaRi(string YDZ,string RDZ)
    {
        int c = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // YDZ is matched against the YZ column and RDZ against RZ; only the count is read.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT COUNT(*) AS SL FROM LC_T_HL_HongShaRi  WHERE YZ = '{0}' AND RZ = '{1}'", EscapeSql(YDZ),EscapeSql(RDZ)));
            while (reader.Read())
            {
                c = reader.GetInt32(reader.GetOrdinal("SL"));
            }
        }
        // True when at least one row matches, so duplicate rows change nothing.
        return (c > 0);
    }
    /// <summary>
    /// 绝炎火日
    /// </summary>
    public static bool GetJueYanHuoRi(string YDZ, string RGZ)
    {
        int c = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // YDZ is compared with the YZ column and RGZ with RGZ; any positive count gives true.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT COUNT(*) AS SL FROM LC_T_HL_JueYanHuoRi  WHERE YZ = '{0}' AND RGZ = '{1}'", EscapeSql(YDZ), EscapeSql(RGZ)));
            while (reader.Read())
            {
                c = reader.GetInt32(reader.GetOrdinal("SL"));
            }
        }
        return (c > 0);
    }
    /// <summary>
    /// 上朔日
    /// </summary>
    public static bool GetShangShuoRi(string NTG, string RGZ)
    {
        int c = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // NTG is compared with the NG column and RGZ with RGZ.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT COUNT(*) AS SL FROM LC_T_HL_ShangShuoRi  WHERE NG = '{0}' AND RGZ = '{1}'", EscapeSql(NTG), EscapeSql(RGZ)));
            while (reader.Read())
            {
                c = reader.GetInt32(reader.GetOrdinal("SL"));
            }
        }
        return (c > 0);
    }
    /// <summary>
    /// 十恶大败日
    /// </summary>
    public static bool GetShiEDaBaiRi(string NGZ, string RGZ)
    {
        int c = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Both keys are matched by exact text, so the stem-branch strings must be spelled as
            // stored.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT COUNT(*) AS SL FROM LC_T_HL_ShiEDaBaiRi  WHERE NGZ = '{0}' AND RGZ = '{1}'", EscapeSql(NGZ), EscapeSql(RGZ)));
            while (reader.Read())
            {
                c = reader.GetInt32(reader.GetOrdinal("SL"));
            }
        }
        return (c > 0);
    }
    /// <summary>
    /// 四废日
    /// </summary>
    public static bool GetSiFeiRi(string YDZ, string RGZ)
    {
        int c = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // YDZ is compared with the YZ column, the same column name the other month-keyed
            // checks use.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT COUNT(*) AS SL FROM LC_T_HL_SiFeiRi  WHERE YZ = '{0}' AND RGZ = '{1}'", EscapeSql(YDZ), EscapeSql(RGZ)));
            while (reader.Read())
            {
                c = reader.GetInt32(reader.GetOrdinal("SL"));
            }
        }
        return (c > 0);
    }
    /// <summary>
    /// 阳公十三大忌
    /// </summary>
    public static bool GetYangGongShiSanJi(string YDZ, string NLR)
    {
        int c = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // NLR is quoted into the query as text, so a day value must be passed as the string
            // the table stores.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT COUNT(*) AS SL FROM LC_T_HL_YangGongShiSanJi  WHERE YZ = '{0}' AND NLR = '{1}'", EscapeSql(YDZ), EscapeSql(NLR)));
            while (reader.Read())
            {
                c = reader.GetInt32(reader.GetOrdinal("SL"));
            }
        }
        return (c > 0);
    }
    /// <summary>
    /// 岁破月破
    /// </summary>
    public static bool GetSuiPoYuePo(string DZ, string RDZ)
    {
        int c = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // DZ is matched against the DZ column and RDZ against RZ, so one table answers for
            // whatever branch the caller passes as DZ.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT COUNT(*) AS SL FROM LC_T_HL_SuiPoYuePo  WHERE DZ = '{0}' AND RZ = '{1}'", EscapeSql(DZ), EscapeSql(RDZ)));
            while (reader.Read())
            {
                c = reader.GetInt32(reader.GetOrdinal("SL"));
            }
        }
        return (c > 0);
    }
    /// <summary>
    /// 计算天文历数据库中的 天干计算信息（获取天干信息）
    /// </summary>
    public static List<string> Get_JSXS_TianGan(string NTG, string DZ)
    {
        List<string> returnList = new List<string>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Returns every matching JSXS value, so a pair can yield several strings or none.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT JSXS FROM LC_T_BZ_JSXS_TianGan  WHERE NTG = '{0}' AND DZ = '{1}'", EscapeSql(NTG),EscapeSql(DZ)));
            while (reader.Read())
            {
                returnList.Add(reader.GetString(reader.GetOrdinal("JSXS")));
            }
        }
        return returnList;
    }
    /// <summary>
    /// 计算天文历数据库中的 地支计算信息（获取地支信息）
    /// </summary>
    public static List<string> Get_JSXS_DiZhi(string NDZ, string DZ)
    {
        List<string> returnList = new List<string>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // Same shape as Get_JSXS_TianGan, with NDZ in place of NTG.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT JSXS FROM LC_T_BZ_JSXS_DiZhi  WHERE NDZ = '{0}' AND DZ = '{1}'", EscapeSql(NDZ), EscapeSql(DZ)));
            while (reader.Read())
            {
                returnList.Add(reader.GetString(reader.GetOrdinal("JSXS")));
            }
        }
        return returnList;
    }

    /// <summary>
    /// 计算天文历数据库中的 地支计算信息（获取日柱信息）
    /// </summary>
    public static List<string> Get_JSXS_RiZhu(string RTG, string RDZ)
    {
        List<string> returnList = new List<string>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // RTG is compared with the NDZ column and RDZ with DZ, the same column names the DiZhi
            // table uses.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT JSXS FROM LC_T_BZ_JSXS_RiZhu  WHERE NDZ = '{0}' AND DZ = '{1}'", EscapeSql(RTG), EscapeSql(RDZ)));
            while (reader.Read())
            {
                returnList.Add(reader.GetString(reader.GetOrdinal("JSXS")));
            }
        }
        return returnList;
    }
    /// <summary>
    /// 计算天文历数据库中的 地支计算信息（获取月柱信息）
    /// </summary>
    public static List<string> Get_JSXS_YueZhu(string YDZ, string YGZ)
    {
        List<string> returnList = new List<string>();
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // YDZ is compared with the NDZ column and YGZ with DZ.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT JSXS FROM LC_T_BZ_JSXS_YueZhu  WHERE NDZ = '{0}' AND DZ = '{1}'", EscapeSql(YDZ), EscapeSql(YGZ)));
            while (reader.Read())
            {
                returnList.Add(reader.GetString(reader.GetOrdinal("JSXS")));
            }
        }
        return returnList;
    }
    /// <summary>
    /// 数字吉凶意义
    /// </summary>
    /// <param name="ShuZhi">需要查询的数字</param>
    /// <returns>返回一个HaoMaCeSuanEntity实体</returns>
    public static HaoMaCeSuanEntity GetHaoMaResult(int ShuZhi)
    {
        HaoMaCeSuanEntity returnBean = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // ShuZhi is an int, so it is written into the SQL as a bare number. The last matching
            // row wins, and null means no row.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_JC_BaShiYiShuLi  WHERE SZ = {0}", ShuZhi));
            while (reader.Read())
            {
                returnBean = new HaoMaCeSuanEntity
                {
                    SJ = reader.GetString(reader.GetOrdinal("SJ")),
                    JX = reader.GetString(reader.GetOrdinal("JX")),
                    XG = reader.GetString(reader.GetOrdinal("XG")),
                    JS = reader.GetString(reader.GetOrdinal("JS"))
                };
            }
        }
        return returnBean;
    }
    /// <summary>
    /// 获取称骨表中的重量信息
    /// </summary>
    public static double GetChengGuNian(string NGZ)
    {
        // Starts at 0, so a key with no row reports a weight of 0.
        double zhongLiang = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT ZL FROM LC_T_JC_ChengGuNian  WHERE NGZ = '{0}'", EscapeSql(NGZ)));
            while (reader.Read())
            {
                // ZL is read as a double; the last matching row sets the result.
                zhongLiang = reader.GetDouble(reader.GetOrdinal("ZL"));
            }
        }
        return zhongLiang;
    }
    /// <summary>
    /// 获取称骨表中的重量信息
    /// </summary>
    public static double GetChengGuYue(string YDZ)
    {
        double zhongLiang = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // YDZ is matched against the YZ column; a missing key yields 0.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT ZL FROM LC_T_JC_ChengGuYue  WHERE YZ = '{0}'", EscapeSql(YDZ)));
            while (reader.Read())
            {
                zhongLiang = reader.GetDouble(reader.GetOrdinal("ZL"));
            }
        }
        return zhongLiang;
    }
    /// <summary>
    /// 获取称骨表中的重量信息
    /// </summary>
    public static double GetChengGuRi(string NLR)
    {
        double zhongLiang = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // NLR is matched as quoted text; a missing key yields 0.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT ZL FROM LC_T_JC_ChengGuRi  WHERE NLR = '{0}'", EscapeSql(NLR)));
            while (reader.Read())
            {
                zhongLiang = reader.GetDouble(reader.GetOrdinal("ZL"));
            }
        }
        return zhongLiang;
    }
    /// <summary>
    /// 获取称骨表中的重量信息
    /// </summary>
    public static double GetChengGuShi(string SDZ)
    {
        double zhongLiang = 0;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // SDZ is matched against the SZ column; a missing key yields 0.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT ZL FROM LC_T_JC_ChengGuShi  WHERE SZ = '{0}'", EscapeSql(SDZ)));
            while (reader.Read())
            {
                zhongLiang = reader.GetDouble(reader.GetOrdinal("ZL"));
            }
        }
        return zhongLiang;
    }
    /// <summary>
    /// 获取称骨区间查询信息
    /// </summary>
    /// <param name="ZL">重量</param>
    /// <param name="XB">性别</param>
    /// <returns>返回一个ChengGuJiSuanReslut实体</returns>
    public static ChengGuJiSuanReslut GetChengGuDuanYu(double ZL, int XB)
    {
        // For example, a ZL of 4.0000000000000009 is rounded to 4 and written as 4, so
        // floating-point noise from adding weights does not spoil the equality test.
        ChengGuJiSuanReslut returnBean = null;
        using (SQLiteHelper dbHelper = new SQLiteHelper())
        {
            // ZL is a sum of one-decimal weights: it is rounded to one decimal and written with the
            // invariant culture, so it matches the stored value and a decimal comma cannot break the SQL.
            SqliteDataReader reader = dbHelper.ExecuteQuery(string.Format("SELECT * FROM LC_T_JC_ChengGuDuanYu  WHERE XB = {0} AND ZL = {1}", XB, Math.Round(ZL, 1).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            while (reader.Read())
            {
                // GetValue(...).ToString() turns any stored type into text, and a NULL cell
                // becomes an empty string instead of throwing as GetString would.
                returnBean = new ChengGuJiSuanReslut
                {
                    ZLJS = reader.GetValue(reader.GetOrdinal("ZLJS")).ToString(),
                    CGGW = reader.GetValue(reader.GetOrdinal("CGGW")).ToString(),
                    CGGJS = reader.GetValue(reader.GetOrdinal("CGGJS")).ToString(),
                    MYJS = reader.GetValue(reader.GetOrdinal("MYJS")).ToString()
                };
            }
        }
        // Null when no row has this XB and the rounded ZL.
        return returnBean;
    }

}
