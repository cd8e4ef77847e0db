/*
 * Collects unrelated static helpers: phone number checks, Base64 and file conversions, hex colors,
 * page navigation, a toast, and Android calls through Java helper classes for clipboard, a cached
 * MAC value and sharing. It also covers screen height scaling, avatar caching, rich-text coloring
 * of characters, date differences and screenshots. The file helpers open a FileStream directly and
 * let IO exceptions reach the caller; only ImgToBase64 catches them. The Android calls run only on
 * Android; other platforms do nothing or return a default.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using BDFramework;
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用工具类
/// </summary>
public class CommonUtil
{
    /// <summary>
    /// 计算日期字符串所需返回格式枚举
    /// </summary>
    public enum diffResultFormat
    {
        /// <summary>
        /// Default format, returning both the year and the month difference.
        /// </summary>
        yymm,//默认
        yy,
        mm,
        dd
    }

    /// <summary>  

    /// 检查手机号码是否合法  
    /// </summary>  
    /// <param name="phoneNum">手机号</param>  

    /// <returns></returns>  

    public static bool IsTelephone(string phoneNum)//Verify the validity of the mobile phone number format  

    {
        // Matches exactly 11 digits, where the first is 1 and the second is 3 to 9; a country
        // prefix, spaces or a second digit of 1 or 2 fail the match, and a null argument throws.
        return Regex.IsMatch(phoneNum, @"^1[3456789]\d{9}$");//true or false  
    }

    public static string ImgToBase64(string path)
    {
        // Any error, such as a missing file, is logged and produces an empty string, so callers
        // must treat "" as failure.
        string imagebase64str = string.Empty;
        try
        {
            FileStream filestream = new FileStream(path, FileMode.Open, FileAccess.Read);//创建流(图片的路径)
            byte[] arr = new byte[filestream.Length];//创建一个和文件流一样大小的字节数组
            filestream.Read(arr, 0, (int)filestream.Length);//读取文件并保存在字节数组
            filestream.Close();
            string base64Str = System.Convert.ToBase64String(arr);//把字节数组装换成base64String
            Debug.Log("获取当前图片base64为---" + base64Str);
            imagebase64str = base64Str;
        }
        catch (System.Exception ex)
        {
            Debug.Log("ImgToBase64String 转换失败:" + ex.Message);
        }

        return imagebase64str;
    }

    /// <summary>
    /// 将Base64格式的字符串转换为Texture2D
    /// </summary>
    /// <param name="base64">Base64字符串</param>
    public static Texture2D Base64ToImg(string base64)
    {
        Debug.Log(base64);
        // Surrounding double quotes are trimmed, so a value still wrapped in quotes decodes;
        // invalid Base64 throws a FormatException that is not caught. LoadImage replaces the
        // initial 100 by 100 size with the image's own size.
        byte[] arr = System.Convert.FromBase64String(base64.Trim('"'));
        Debug.Log(arr.Length);
        Texture2D tex = new Texture2D(100, 100);
        tex.LoadImage(arr); //加载图片二进制数据，自动调整大小
        Resources.UnloadUnusedAssets();
        return tex;
    }

    /// <summary>
    /// Hex转颜色
    /// </summary>
    /// <param name="hex"></param>
    /// <returns></returns>
    public static Color HexToColor(string hex)
    {
        // Reads the first six characters as red, green and blue pairs with alpha fixed at 255, so
        // "ff8000" gives 255, 128, 0. A leading '#' or fewer than six characters throws.
        byte br = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte bg = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte bb = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        return new Color32(br, bg, bb, 255);
    }

    public static void NextPage(string pageName)
    {
        // Records the page name at the front of ProjectSetting's PageList before navigation
        // starts.
        MonoSingleton<ProjectSetting>.instance.PageList.Insert(0, pageName);
        ScreenViewManager.instance.MainLayer.BeginNavTo(pageName);
    }

    public static bool BackPage()
    {
        // Steps back one page and returns what BeginToBack reports; PageList is left unchanged
        // here.
        return ScreenViewManager.instance.MainLayer.BeginToBack(1);
    }

    /// <summary>
    /// 提示
    /// </summary>
    public static void Toast(string content)
    {
        // Requires an object at UIRoot/Top/toast with a Text child. It is shown, faded twice at
        // one second each and then hidden. The layout is rebuilt for the text first and the
        // background second, so the background fits the new content.
        Image toast = GameObject.Find("UIRoot/Top/toast").GetComponent<Image>();

        Text text = toast.transform.Find("Text").GetComponent<Text>();
        
        toast.gameObject.SetActive(true);
        text.text = content;
        toast.DOFade(1.5f, 1).OnComplete(() =>
        {
            toast.DOFade(0.5f, 1).OnComplete(() => { toast.gameObject.SetActive(false); });
        });
        LayoutRebuilder.ForceRebuildLayoutImmediate(text.GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(toast.GetComponent<RectTransform>());
    }
    
    public static void Clipboard(string content)
    {
        // Only Android copies, through a static Java helper that takes the current activity, and
        // then confirms with a toast; other platforms do nothing and show no toast.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject clipboard = new AndroidJavaObject("com.example.licai.ClipboardTools");
            AndroidJavaObject currentActivity =new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            clipboard.CallStatic("copyTextToClipboard",currentActivity,content); 
            Toast("复制成功");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }
    
    public static string GetTextFromClipboard()
    {
        string clipboardStr = string.Empty;
        // Android reads through an instance of the Java helper; every other platform returns an
        // empty string.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject clipboard = new AndroidJavaObject("com.example.licai.ClipboardTools");
            AndroidJavaObject currentActivity =new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            clipboardStr= clipboard.Call<string>("getTextFromClipboard",currentActivity); 
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        return clipboardStr;
    }

    public static string GetMacValue()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The first Android call fetches the value from the Java helper and stores it in
            // PlayerPrefs under "MAC"; later calls return the stored value without calling Java.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("MAC",string.Empty)))
            {
                AndroidJavaObject clipboard = new AndroidJavaObject("com.example.licai.GetMacValue");
                AndroidJavaObject currentActivity =new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                var mac= clipboard.CallStatic<string>("getMAC"); 
                PlayerPrefs.SetString("MAC",mac);
            }

            return PlayerPrefs.GetString("MAC");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }

        // Non-Android platforms always return this fixed string.
        return "abcdefghijklmnopqrstuvwxyz";
    }
    
    /// <summary>
    /// 计算出屏幕实际高度 适配
    /// </summary>
    /// <returns></returns>
    public static float ScreenHeight()
    {
        // Scales the height to a reference width of 720: a 1080 by 2340 screen gives a ratio of
        // 1.5 and returns 1560.
        var visBili = Screen.width / 720f;
        var targetHeight = Screen.height / visBili;
        Debug.Log(string.Format("屏幕：宽-->{0} 高-->{1} 比值-->{2} 比值高-->{3}", Screen.width, Screen.height, visBili, targetHeight));
        return targetHeight;
    }
    

    /// <summary>
    /// 展示头像
    /// </summary>
    /// <param name="url"></param>
    /// <param name="flag_name"></param>
    /// <param name="image_head"></param>
    public static void ShowHead(string url, string flag_name, RoundedRawImage image_head)
    {
        // A url containing "http" is downloaded and cached; anything else is loaded as a resource
        // of that name from the PicHead bundle.
        if (!string.IsNullOrEmpty(url) && url.Contains("http"))
        {
            // The cache folder is named after the last character of flag_name, so "user42" is
            // stored at persistentDataPath/2/user42.png; an empty flag_name throws.
            var fileName = flag_name.Substring(flag_name.Length - 1, 1);
            if (!Directory.Exists(Application.persistentDataPath + "/" +fileName))
            {
                Directory.CreateDirectory(Application.persistentDataPath + "/" +fileName);
            }

            var fliepath = Application.persistentDataPath +"/"+ fileName +"/" + flag_name + ".png";
            if (File.Exists(fliepath))
            {
                // A cached file is shown at once and still refreshed from the network, and the
                // cache is overwritten when the download arrives.
                image_head.texture = LoadTexture(fliepath);
                //本地已经有了 赋值头像
                MonoSingleton<HttpHelper>.instance.GetPIC(url, (Texture2D Texture2D) =>
                {
                    image_head.texture = Texture2D;
                    var bytes = Texture2D.EncodeToJPG();
                    SaveTexture(bytes, fliepath);
                });
            }
            else
            {
                //获取到资源就缓存起来
                MonoSingleton<HttpHelper>.instance.GetPIC(url, (Texture2D Texture2D) =>
                {
                    image_head.texture = Texture2D;
                    var bytes = Texture2D.EncodeToJPG();
                    SaveTexture(bytes, fliepath);
                });
            }
        }
        else
        {
            image_head.texture = BResources.Load<Texture2D>("PicHead", url); 
        }
    }

    /// <summary>
    /// 保存信息
    /// </summary>
    /// <param name="bytes">字节数组</param>
    /// <param name="savePath">path表</param>
    public static void SaveTexture(byte[] bytes, string savePath)
    {
        // FileMode.Create replaces any existing file at savePath.
        FileStream fs = new FileStream(savePath, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
    }

    /// <summary>
    /// 保存头像数据并返回base64字符串
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="savePath"></param>
    /// <returns></returns>
    public static string SaveTexture2(byte[] bytes, string savePath)
    {
        // Writes the bytes, then reads the same file back through ImgToBase64, so a failed read
        // returns an empty string while a failed write throws.
        FileStream fs = new FileStream(savePath, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
        return CommonUtil.ImgToBase64(savePath);
    }

    /// <summary>
    /// 载入本地Texture2D
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Texture2D LoadTexture(string path)
    {
        string localPath = path;

        Debug.LogError("本地路径 =  " + localPath);
        FileStream fs = new FileStream(localPath, FileMode.Open);
        byte[] bt = new byte[fs.Length];
        fs.Read(bt, 0, bt.Length);
        fs.Close();
        Debug.LogError("文件流 =  " + bt.Length);
        // Starts as a 1 by 1 ARGB4444 texture without mipmaps; LoadImage resizes it to the image
        // in the file, and Apply uploads the result.
        Texture2D originalTexture = new Texture2D(1, 1, TextureFormat.ARGB4444, false);
        bool isLoadImg = originalTexture.LoadImage(bt);
        originalTexture.Apply();

        return originalTexture;
    }

    /// <summary>
    /// 保存文件
    /// </summary>
    /// <param name="content"></param>
    /// <param name="savePath"></param>
    public static void SaveFiles(string content, string savePath)
    {
        // Overwrites any existing file; closing the writer also closes the underlying FileStream.
        FileStream fs = new FileStream(savePath, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        //开始写入
        sw.Write(content);
        //清空缓冲区
        sw.Close();
        //关闭流
        sw.Dispose();
    }

    /// <summary>
    /// 读取文件
    /// </summary>
    /// <param name="path"></param>
    public static string ReadFiles(string path)
    {
        // Reads the whole file as UTF-8 text through FileInfo.OpenText; a missing file throws.
        FileInfo fi = new FileInfo(path);
        StreamReader sr = fi.OpenText();
        string s = sr.ReadToEnd();
        sr.Close();
        sr.Dispose();
        return s;
    }

    /// <summary>
    /// 八字，根据颜色设置 string
    /// </summary>
    /// <param name="BZ"></param>
    /// <returns></returns>
    public static string BaZiYanSeSheZhiStr(string BZ)
    {
        // Splits the string into single characters and hands them to BaZiYanSeSheZhiArr.
        List<string> tmp = new List<string>();
        foreach (char zi in BZ.ToCharArray())
        {
            tmp.Add(zi.ToString());
        }
        return BaZiYanSeSheZhiArr(tmp.ToArray());
    }

    /// <summary>
    /// 八字，根据颜色设置 arr
    /// </summary>
    /// <param name="BZ"></param>
    /// <returns></returns>
    public static string BaZiYanSeSheZhiArr(string[] BZ)
    {
        // Wraps each recognised character in a Unity rich-text color tag, with several characters
        // sharing one color. Characters not in the table are dropped, so an input made only of
        // unknown characters returns an empty string.
        List<string> tmp = new List<string>();
        foreach (string zi in BZ)
        {
            switch (zi.ToString())
            {
                case "甲": tmp.Add("<color=#2cbf0e>甲</color>"); break;
                case "乙": tmp.Add("<color=#2cbf0e>乙</color>"); break;
                case "丙": tmp.Add("<color=#ef0808>丙</color>"); break;
                case "丁": tmp.Add("<color=#ef0808>丁</color>"); break;
                case "戊": tmp.Add("<color=#c58b54>戊</color>"); break;
                case "己": tmp.Add("<color=#c58b54>己</color>"); break;
                case "庚": tmp.Add("<color=#f5c234>庚</color>"); break;
                case "辛": tmp.Add("<color=#f5c234>辛</color>"); break;
                case "壬": tmp.Add("<color=#40bbc9>壬</color>"); break;
                case "癸": tmp.Add("<color=#40bbc9>癸</color>"); break;

                case "子": tmp.Add("<color=#40bbc9>子</color>"); break;
                case "丑": tmp.Add("<color=#c58b54>丑</color>"); break;
                case "寅": tmp.Add("<color=#2cbf0e>寅</color>"); break;
                case "卯": tmp.Add("<color=#2cbf0e>卯</color>"); break;
                case "辰": tmp.Add("<color=#c58b54>辰</color>"); break;
                case "巳": tmp.Add("<color=#ef0808>巳</color>"); break;
                case "午": tmp.Add("<color=#ef0808>午</color>"); break;
                case "未": tmp.Add("<color=#c58b54>未</color>"); break;
                case "申": tmp.Add("<color=#f5c234>申</color>"); break;
                case "酉": tmp.Add("<color=#f5c234>酉</color>"); break;
                case "戌": tmp.Add("<color=#c58b54>戌</color>"); break;
                case "亥": tmp.Add("<color=#40bbc9>亥</color>"); break;
            }
        }
        return string.Join("", tmp);
    }

    /// <summary>
    ///  计算日期， 计算结果年月格式返回int[] {y,m} 天格式返回int[]{d}  月格式返回int[]{m} 年格式返回int[]{y}       
    /// </summary>
    /// <param name="d1">大日期</param>
    /// <param name="d2">小日期</param>
    public static int[] CalculationDate(System.DateTime d1, System.DateTime d2, diffResultFormat drf)
    {
        // Whichever date is later becomes bigday, regardless of argument order.
        System.DateTime bigday = new System.DateTime(), smallday = new System.DateTime();
        if (d1 > d2)
        {
            bigday = d1;
            smallday = d2;
        }
        else
        {
            bigday = d2;
            smallday = d1;
        }
        int year_diff, month_diff;
        int year1 = bigday.Year;
        int month1 = bigday.Month;
        // When bigday's month is earlier than smallday's, a year is borrowed as 12 months. For
        // months 3 and 11 in years two apart, this gives year_diff 1 and month_diff 4, and mm
        // returns 16. The day of the month only affects the dd result, which uses the whole days
        // of the TimeSpan.
        if (bigday.Month < smallday.Month)
        {
            year1--;
            month1 += 12;
        }
        year_diff = year1 - smallday.Year;
        month_diff = month1 - smallday.Month;
        if (drf == diffResultFormat.dd)
        {
            return new int[] { (bigday - smallday).Days };
        }
        else if (drf == diffResultFormat.mm)
        {
            return new int[] { (month_diff + year_diff * 12) };
        }
        else if (drf == diffResultFormat.yy)
        {
            return new int[] { year_diff };
        }
        else
        {
            return new int[] { year_diff, month_diff };
        }
    }

    /// <summary>
    /// 截屏：存成 path 目录下的 name.png，path 相对 persistentDataPath
    /// </summary>
    public static void Screenshot(string name, string path)
    {
        // Leading and trailing slashes are trimmed so that Path.Combine does not treat path as
        // rooted, turning "/shots/" into "shots". The folder is created under persistentDataPath,
        // while CaptureScreenshot receives only the relative file name.
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, path.Trim('/')));
        string file = Path.Combine(path.Trim('/'), name + ".png");
        ScreenCapture.CaptureScreenshot(file);
        Debug.Log("截屏: " + file);
    }

    /// <summary>
    /// 分享图片文件
    /// </summary>
    public static void Share(string path)
    {
        // On Android, the path and the current activity are passed to a static Java helper; other
        // platforms do nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject share = new AndroidJavaObject("com.example.licai.ShareTools");
            AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            share.CallStatic("shareImage", currentActivity, path);
        }
    }
}
