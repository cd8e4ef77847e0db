/*
 * Builds and pages a list of suggested names for the surname held in UserData.instance.QiMingData,
 * and lets the user open details, keep names on a saved list and unlock further pages through a
 * paid request. KaiShiQiMingData loads candidate characters and the tone and homophone tables,
 * shuffles the candidates and starts XuanRanData. XuanRanData launches a filter coroutine under
 * the key "QiMingShaiXuanShuJu" and waits on its results. The filter coroutines fill dzsxmzList or
 * szsxmzList one candidate per frame and set shaiXuanJieShu when they finish, while JinDuInfoData
 * shows progress. QmGetQiMing raises PageIndex and redraws without filtering again, and
 * QMShaiXuanQueDingClick resets PageIndex, stops the old filter and filters again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Instance fields hold the state of one naming session: the loaded tables, the filter output, the
/// current page and the filter criteria. The coroutines read all of these while they run across
/// frames.
/// </summary>
[UI(23, "Windows/QiMingList")]
public class Window_QiMingList : AWindow
{
    [TransformPath("StatusBar")] public RawImage StatusBar; //主题状态栏
    [TransformPath("TitleBar")] public RawImage TitleBar; //主题标题栏
    [TransformPath("TitleBar/back")] public UIMessageButton btn_back; //返回
    [TransformPath("TitleBar/beixuan")] private UIMessageButton btn_BeiXuanDan; //备选单
    [TransformPath("ShaiXuanBan")] private RawImage ShaiXuanFragment; //筛选Fragment
    [TransformPath("ShaiXuanBan/Sure")] private UIMessageButton btn_ShaiXuanQueDing; //筛选确定按钮
    [TransformPath("ShaiXuanBan/CanCel")] private UIMessageButton btn_ShaiXuanQuXiao; //筛选取消按钮
    [TransformPath("ScrollView")] private ScrollRect ScrollRectQiMingList; //取名列表
    [TransformPath("ScrollView/Viewport/Content")] private VerticalLayoutGroup QiMingContentListData; //取名数据层
    [TransformPath("ScrollView/Viewport/NoData")] private RawImage NoData; //暂无数据
    [TransformPath("FuncButton/JiXuChaKan")] private UIMessageButton btn_JiXuChaKan; //继续查看
    [TransformPath("FuncButton/ShaiXuan")] private UIMessageButton btn_ShaiXuan; //筛选按钮
    /// <summary>
    /// The payment panel stays hidden until QmGetQiMing gets a ReturnCode other than 0. It is
    /// hidden again on ReturnCode 0 or by its cancel button.
    /// </summary>
    [TransformPath("Pay")] private Transform transform_pay; //支付功能
    [TransformPath("Pay/PayWay/YongJin")] private Toggle toggle_yue; //余额支付
    [TransformPath("Pay/PayWay/XianJin")] private Toggle toggle_XianJin; //现金支付
    [TransformPath("Pay/Cancel")] private UIMessageButton btn_Cancel; //取消支付
    [TransformPath("Pay/Sure")] private UIMessageButton btn_Sure; //确定支付

    /// <summary>
    /// Holds the most recently opened detail popup. Each detail click overwrites it, and the back
    /// lambdas read this field when clicked, so they destroy whichever popup it refers to at that
    /// moment.
    /// </summary>
    private GameObject qmInfo; //弹窗

    /// <summary>
    /// Read once, when the instance is built, from the saved "SkinColor" preference, with the given
    /// hex text as the fallback. A later change to the preference does not recolor this window.
    /// </summary>
    private readonly Color sskin = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

    /// <summary>
    /// Candidate characters in random order, set by KaiShiQiMingData. Every filter run takes this
    /// list as its input, so paging and filter changes reuse it without querying again.
    /// </summary>
    private List<NamingNameBean> mzLodList = new List<NamingNameBean>(); //所有名字数据
    private List<NamingShengDiaoBean> sdList = new List<NamingShengDiaoBean>(); //声调搭配不推荐
    private List<NamingYouDiaoXieYinBean> ydxyList = new List<NamingYouDiaoXieYinBean>(); //有调谐音
    private List<NamingWuDiaoXieYinBean> wdxyList = new List<NamingWuDiaoXieYinBean>(); //无调谐音
    /// <summary>
    /// One-based page number. Page n shows entries (n-1)*10+1 to n*10 of the filter output, and the
    /// wait loops in XuanRanData hold until PageIndex*10 results exist.
    /// </summary>
    private int PageIndex = 1; //筛选页面数量

    /*单字默认筛选数据层*/
    private List<NamingNameBean> dzsxmzList = new List<NamingNameBean>(); //单字默认筛选名字
    /*双字默认筛选数据层*/
    private List<NamingNameBean[]> szsxmzList = new List<NamingNameBean[]>(); //双字默认筛选名字
    /// <summary>
    /// Each filter coroutine sets this false when it starts and true only when it runs to its end,
    /// so a stopped filter leaves it false. The single-character and two-character filters share
    /// it.
    /// </summary>
    private bool shaiXuanJieShu; //筛选协程已走完

    //筛选条件区
    private int MingZiFengGe = 0; //名字风格
    /// <summary>
    /// These are the filter criteria, and 0 turns a criterion off. QMShaiXuanQueDingClick sets them
    /// from toggle names, and TiaoJianShaiXuan applies each nonzero one as a substring test.
    /// </summary>
    private int MaiHaoQiWang = 0; //脉号期望
    private int LiShiWenXian = 0; //历史文献

    /// <summary>
    /// Fixed when the instance is built: 1 on Android and 2 on any other platform. It is sent as
    /// Equipment with the purchase request.
    /// </summary>
    private int Equipment = Application.platform == RuntimePlatform.Android ? 1 : 2;
    /// <summary>
    /// The payment choice sent with the purchase; only the two payment toggles change it.
    /// </summary>
    private int zfType = 2; //支付类型 1余额:默认 2app支付

    /// <summary>
    /// Points at the most recently initialized instance, set first thing in Init, so code without a
    /// reference can reach this window.
    /// </summary>
    public static Window_QiMingList _thisPage;

    public Window_QiMingList(string path) : base(path)
    {
    }

    /// <summary>
    /// Wires the UI and then starts loading the data; base.Init runs after _thisPage is set and
    /// before any bound field is used. The filter button and filter panel start hidden, and
    /// QmGetQiMing shows the button only after a paid page succeeds.
    /// </summary>
    public override void Init()
    {
        _thisPage = this;
        base.Init();
        // Paints the bars, both action buttons and the progress fill with the skin color. The fill
        // sits under the content's "explan" child, which JinDuInfoData also reads, so that child
        // must stay under the content.
        StatusBar.color = sskin;
        TitleBar.color = sskin;
        btn_JiXuChaKan.GetComponent<RoundedRawImage>().color = sskin;
        btn_ShaiXuan.GetComponent<RoundedRawImage>().color = sskin;
        QiMingContentListData.transform.Find("explan/Slider/Fill Area/Fill").GetComponent<Image>().color = sskin;
        btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });
        btn_ShaiXuan.gameObject.SetActive(false);
        ShaiXuanFragment.gameObject.SetActive(false);
        btn_ShaiXuan.AddClickEvent(QMShaiXuanClick, "btn_ShaiXuan");
        btn_JiXuChaKan.AddClickEvent(QMJiXuChaKanClick, "btn_JiXuChaKan");
        btn_ShaiXuanQueDing.AddClickEvent(QMShaiXuanQueDingClick, "btn_ShaiXuanQueDing");
        // Opens the saved list as an overlay parented to this window's Transform.
        // QMBeiXuanDanClick takes its parent as an argument.
        btn_BeiXuanDan.AddClickEvent(() => { QMBeiXuanDanClick(null, Transform); });
        btn_ShaiXuanQuXiao.AddClickEvent(() => { ShaiXuanFragment.gameObject.SetActive(false); });
        // Each toggle writes zfType only when it is switched on. The off event of the toggle being
        // left changes nothing, so the toggle that turns on decides the value.
        toggle_yue.onValueChanged.AddListener((obj) =>
        {
            if (obj)
            {
                zfType = 1; //余额
            }
        });
        toggle_XianJin.onValueChanged.AddListener((obj) =>
        {
            if (obj)
            {
                zfType = 2; //app支付
            }
        });
        // Posts the purchase with the surname's ID, the user, the chosen zfType and the Equipment
        // value. Nothing here changes the page, which advances only in QmGetQiMing.
        btn_Sure.AddClickEvent((() =>
        {
            HttpHelper.instance.RequestPost("qm/BuyQiMing",
                $"Id={UserData.instance.QiMingData.XS.ID}&UId={UserData.instance.UserId}&zfType={zfType}&Equipment={Equipment}");
        }));
        btn_Cancel.AddClickEvent((() => { transform_pay.gameObject.SetActive(false); }));
        // Loading runs last, after every button is wired and colored, because it starts
        // XuanRanData, whose later frames write to this page.
        KaiShiQiMingData();
    }

    /// <summary>
    /// Finds the SM group and the YM group the surname belongs to and asks DbData for candidates
    /// matching both groups plus XB and ZS. It shuffles the candidates and starts the first render.
    /// It also caches the tone and homophone tables that the filter coroutines read.
    /// </summary>
    private void KaiShiQiMingData()
    {
        List<NamingShengMuBean> smList = DbData.GetShengMuData();
        List<NamingYunMuBean> ymList = DbData.GetYunMuData();
        sdList = DbData.GetShengDiaoData();
        ydxyList = DbData.GetYouDiaoXieYinData();
        wdxyList = DbData.GetWuDiaoXIeYinData();
        List<string> sms = new List<string>(); //符合查询的声母
        List<string> yms = new List<string>(); //符合查询的韵母
        string smStr = string.Empty; //需要被查询的声母
        string ymStr = string.Empty; //需要被查询的韵母
        // Each row's SM holds a comma-separated group. The first group that contains the surname's
        // SM is used and the loop stops, and if no group matches, smStr stays empty.
        foreach (var smBean in smList)
        {
            sms = smBean.SM.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            if (sms.MyWhere(C => C == UserData.instance.QiMingData.XS.SM).Count() > 0)
            {
                // Quotes each member and joins them: a group "b,p,m" becomes 'b','p','m'.
                smStr = $"'{string.Join("','", smBean.SM.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))}'";
                break;
            }
        }

        // The same lookup for YM gives ymStr in the same quoted form.
        foreach (var ymBean in ymList)
        {
            yms = ymBean.YM.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            if (yms.MyWhere(C => C == UserData.instance.QiMingData.XS.YM).Count() > 0)
            {
                ymStr = $"'{string.Join("','", ymBean.YM.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))}'";
                break;
            }
        }

        var curmzList = DbData.GetMingZiList(smStr, ymStr, UserData.instance.QiMingData.XB,
            UserData.instance.QiMingData.ZS);
        // Sorting by a fresh Guid for each element gives a random order, so each time the page
        // opens the names come in a different order.
        mzLodList = curmzList.OrderBy(O => System.Guid.NewGuid()).ToList();
        Debug.LogError("共查询出字：" + mzLodList.Count());
        // ly = 1 marks the first render, which starts a filter.
        IEnumeratorTool.StartCoroutine(XuanRanData(1));
    }

    /// <summary>
    /// Draws one page of ten filtered names. ly decides whether a filter starts: 1 (from
    /// KaiShiQiMingData) and 3 (from QMShaiXuanQueDingClick) each start one, and 2 (from
    /// QmGetQiMing) reuses the running or finished filter and only shows the next page. Rows are
    /// appended to the content, so a paid next page adds its rows below the earlier ones.
    /// </summary>
    IEnumerator XuanRanData(int ly) //双字默认
    {
        string mzStr = string.Empty; //名字
        string mzPY = string.Empty; //名字拼音
        string mzHY = string.Empty; //名字汉义
        // ZS == 2 takes the two-character path, which reads szsxmzList. Any other value takes the
        // single-character path, which reads dzsxmzList.
        if (UserData.instance.QiMingData.ZS == 2) //筛选双字的
        {
            if (ly != 2) //不是筛选过来的
            {
                // TiaoJianShaiXuan returns a new list, so mzLodList keeps its full shuffled
                // contents for later filter runs.
                List<NamingNameBean> wzsxList = TiaoJianShaiXuan(mzLodList); //输入的偏好字
                // When DZ is set, DingZiShaiXuan pairs it with each candidate; otherwise
                // ShuangZiShaiXuan pairs the candidates among themselves. Both register under the
                // same coroutine key, so the wait below and QMShaiXuanQueDingClick treat them
                // alike.
                if (UserData.instance.QiMingData.DZ != null)
                {
                    IEnumeratorTool.StartCoroutine(DingZiShaiXuan(wzsxList), "QiMingShaiXuanShuJu");
                }
                else
                {
                    IEnumeratorTool.StartCoroutine(ShuangZiShaiXuan(wzsxList), "QiMingShaiXuanShuJu");
                }
            }

            // The filter coroutine runs on while the page is drawn; this page, and a paid next one,
            // waits until the filter has filled it or has ended. A wait whose window was destroyed
            // (which stops the filter) or whose filter a newer one replaced draws nothing.
            int shaiXuanId = IEnumeratorTool.GetIenumeratorID("QiMingShaiXuanShuJu");
            while (Transform && !shaiXuanJieShu && szsxmzList.Count < PageIndex * 10) yield return null;
            if (!Transform || shaiXuanId != IEnumeratorTool.GetIenumeratorID("QiMingShaiXuanShuJu")) yield break;

            Debug.LogError("筛选后剩余：" + szsxmzList.Count());
            // Pages are 10 entries each, so PageIndex 3 skips 20 and takes entries 21 to 30.
            List<NamingNameBean[]> topQMList = szsxmzList.Skip((PageIndex - 1) * 10).Take(10).ToList();
            // An empty slice means this page lies past the end of the results. NoData shows only
            // on page 1, so a later empty page keeps the rows already drawn and only shows a
            // toast.
            if (topQMList == null || topQMList.Count <= 0)
            {
                if (PageIndex == 1)
                {
                    NoData.gameObject.SetActive(true);
                }
                else
                {
                    NoData.gameObject.SetActive(false);
                }

                CommonUtil.Toast("没有更多名字了");
                yield break;
            }

            // The page total is a ceiling division: 25 results give (25 + 9) / 10 = 3 pages.
            Transform.Find("PageCount").GetComponent<Text>().text =
                $"第{PageIndex}页/共{(szsxmzList.Count() + 10 - 1) / 10}页";
            CommonUtil.Toast($"第{PageIndex}页/共{(szsxmzList.Count() + 10 - 1) / 10}页");
            foreach (var bean in topQMList)
            {
                // Each row is a copy of the "Viewport/Item" template. The copy is activated and
                // added under the content layout, so it stacks after the rows already there.
                var mcObject = Object.Instantiate<Transform>(ScrollRectQiMingList.transform.Find("Viewport/Item"));
                mcObject.gameObject.SetActive(true);
                mcObject.SetParent(QiMingContentListData.transform, false);
                mzStr = UserData.instance.QiMingData.XS.XS + bean[0].HZ + bean[1].HZ; //名字
                // Each meaning is cut to 23 characters plus "...": a 30-character text shows its
                // first 23 characters and the ellipsis, and shorter text is kept whole. The two
                // meanings go on separate lines.
                mzHY = (bean[0].JS.Length > 23 ? bean[0].JS.Substring(0, 23) + "..." : bean[0].JS) + "\r\n" +
                       (bean[1].JS.Length > 23 ? bean[1].JS.Substring(0, 23) + "..." : bean[1].JS); //名字汉义
                mzPY =
                    $"{UserData.instance.QiMingData.XS.PYDYD} {bean[0].PYDYD} {bean[1].PYDYD}"; //名字拼音
                mcObject.transform.Find("name").GetComponent<Text>().text = mzStr + "     " + mzPY;
                mcObject.transform.Find("hanyi").GetComponent<Text>().text = mzHY;
                // The surname and both characters are passed in as click data, and the handler
                // casts them back from the object array in the same order.
                mcObject.GetComponent<UIMessageButton>().AddClickEvent((data) =>
                {
                    var d = (object[])data;
                    var xsBean = (NamingXingShiBean)d[0];
                    var yiBean = (NamingNameBean)d[1];
                    var erBean = (NamingNameBean)d[2];
                    // The detail popup is a fresh prefab instance under this window, and its own
                    // back button closes it.
                    qmInfo =
                        Object.Instantiate<GameObject>(
                            BResources.Load<GameObject>("PrefabCommon", "QiMingDetail"));
                    qmInfo.transform.SetParent(Transform, false);
                    qmInfo.transform.Find("StatusBar").GetComponent<RawImage>().color = sskin;
                    qmInfo.transform.Find("TitleBar").GetComponent<RawImage>().color = sskin;
                    qmInfo.transform.Find("TitleBar/back").GetComponent<UIMessageButton>()
                        .AddClickEvent(() => { Object.Destroy(qmInfo.gameObject); });
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/name").GetComponent<Text>().text =
                        xsBean.XS + yiBean.HZ + erBean.HZ;
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/pinyin").GetComponent<Text>().text =
                        $"{xsBean.PYDYD} {yiBean.PYDYD} {erBean.PYDYD}"; //名字拼音
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/xingshi").GetComponent<Text>().text =
                        "姓氏：" + xsBean.XS;
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/xingbie").GetComponent<Text>().text =
                        "性别：" + (UserData.instance.QiMingData.XB == 1 ? "男" : "女");
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/chusheng").GetComponent<Text>().text =
                        "生日：" + UserData.instance.QiMingData.CSRQ.DTSTR_CN;
                    // Replace wraps every occurrence of the character in rich-text color tags, so
                    // a text that contains the character twice gets both occurrences marked.
                    qmInfo.transform.Find("ScrollView/Viewport/Content/HanYi").GetComponent<Text>().text =
                        $"\"{yiBean.HZ}\"意为{yiBean.JS.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}\r\n\"{erBean.HZ}\"意为{erBean.JS.Replace(erBean.HZ, $"<color=red>{erBean.HZ}</color>")}";
                    qmInfo.transform.Find("ScrollView/Viewport/Content/YinYun").GetComponent<Text>().text =
                        $"\"<color=red>{xsBean.XS + yiBean.HZ + erBean.HZ}</color>\"读音{xsBean.PYDYD} {yiBean.PYDYD} {erBean.PYDYD}声母、韵母组合符合音韵学规则，声调错落有致，犹如音乐般的旋律，读音优美。\r\n已经为您排除大量不良谐音，但建议您再多念几遍，包括用方言，彻底排除不好的谐音、近似音。";
                    qmInfo.transform.Find("ScrollView/Viewport/Content/BiHua").GetComponent<Text>().text =
                        $"\"<color=red>{xsBean.XS + yiBean.HZ + erBean.HZ}</color>\"名字笔画数为{yiBean.BH + erBean.BH}（不含姓氏笔画数）。加上姓氏笔画数，姓名笔画总数最好不要太多，30以上笔画总数，要谨慎选择。";
                    qmInfo.transform.Find("ScrollView/Viewport/Content/JingDian").GetComponent<Text>().text =
                        $"{yiBean.JD.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}\r\n{erBean.JD.Replace(erBean.HZ, $"<color=red>{erBean.HZ}</color>")}";
                    qmInfo.transform.Find("ScrollView/Viewport/Content/MingRen").GetComponent<Text>().text =
                        $"{yiBean.MR.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}\r\n{erBean.MR.Replace(erBean.HZ, $"<color=red>{erBean.HZ}</color>")}";
                }, new object[] { UserData.instance.QiMingData.XS, bean[0], bean[1] });
                // The saved-list button stores the same texts that the detail popup shows, color
                // tags included. QMBeiXuanDanClick strips the tags for its row preview and shows
                // them as rich text in its own detail view.
                mcObject.transform.Find("beiyong").GetComponent<UIMessageButton>().AddClickEvent((data) =>
                {
                    var d = (object[])data;
                    var xsBean = (NamingXingShiBean)d[0];
                    var yiBean = (NamingNameBean)d[1];
                    var erBean = (NamingNameBean)d[2];
                    string hzStr = yiBean.HZ + erBean.HZ; //汉字
                    int bhCount = yiBean.BH + erBean.BH; //笔画数
                    string pyx = string.Format("{0} {1} {2}", xsBean.PYDYD, yiBean.PYDYD, erBean.PYDYD); //拼音
                    string yyJs = string.Format(
                        "\"<color=red>{0}</color>\"读音{1} {2} {3}声母、韵母组合符合音韵学规则，声调错落有致，犹如音乐般的旋律，读音优美。\r\n已经为您排除大量不良谐音，但建议您再多念几遍，包括用方言，彻底排除不好的谐音、近似音。",
                        xsBean.XS + yiBean.HZ + erBean.HZ, xsBean.PYDYD, yiBean.PYDYD,
                        erBean.PYDYD); //音韵解说
                    string bhJs =
                        $"\"<color=red>{xsBean.XS + yiBean.HZ + erBean.HZ}</color>\"名字笔画数为{yiBean.BH + erBean.BH}（不含姓氏笔画数）。加上姓氏笔画数，姓名笔画总数最好不要太多，30以上笔画总数，要谨慎选择。";
                    string js =
                        $"\"{yiBean.HZ}\"意为{yiBean.JS.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}\r\n\"{erBean.HZ}\"意为{erBean.JS.Replace(erBean.HZ, $"<color=red>{erBean.HZ}</color>")}";
                    string jd =
                        $"{yiBean.JD.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}\r\n{erBean.JD.Replace(erBean.HZ, $"<color=red>{erBean.HZ}</color>")}";
                    string mr =
                        $"{yiBean.MR.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}\r\n{erBean.MR.Replace(erBean.HZ, $"<color=red>{erBean.HZ}</color>")}";
                    // The code returned by AddBeiXuanDan is read below. 1 marks the button and
                    // confirms; 0 unmarks it with no message; 3 unmarks it and shows the 30-name
                    // limit message; any other value marks it and reports the name as already
                    // saved.
                    int jg = DbData.AddBeiXuanDan(xsBean.XS, hzStr, UserData.instance.QiMingData.CSRQ.DTSTR_CN, bhCount,
                        UserData.instance.QiMingData.XB, pyx, yyJs, bhJs, js, jd, mr);
                    if (jg == 1)
                    {
                        mcObject.transform.Find("beiyong").GetComponent<Image>().sprite =
                            BResources.LoadSprite("PicCommon", "qmby_true");
                        CommonUtil.Toast($"成功将\"{xsBean.XS + hzStr}\"添加到备选单中。");
                    }
                    else if (jg == 0)
                    {
                        mcObject.transform.Find("beiyong")
                            .GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qmby_false");
                    }
                    else if (jg == 3)
                    {
                        mcObject.transform.Find("beiyong")
                            .GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qmby_false");
                        CommonUtil.Toast("您最多往备选单中添加30个名字，您可以前往备选单删除一些之后继续添加。");
                    }
                    else
                    {
                        mcObject.transform.Find("beiyong").GetComponent<Image>().sprite =
                            BResources.LoadSprite("PicCommon", "qmby_true");
                        CommonUtil.Toast($"\"{xsBean.XS + hzStr}\"您已经添加过。");
                    }
                }, new object[] { UserData.instance.QiMingData.XS, bean[0], bean[1] });
            }
        }
        else //筛选单字的
        {
            // The single-character path follows the same flow as above, against dzsxmzList, and
            // has no fixed-character variant.
            if (ly != 2) //不是筛选过来的
            {
                List<NamingNameBean> wzsxList = TiaoJianShaiXuan(mzLodList); //输入的偏好字
                IEnumeratorTool.StartCoroutine(DanZiShaiXuan(wzsxList), "QiMingShaiXuanShuJu");
            }

            // As for two-character names, the page waits until the filter has filled it or has
            // ended.
            int shaiXuanId = IEnumeratorTool.GetIenumeratorID("QiMingShaiXuanShuJu");
            while (Transform && !shaiXuanJieShu && dzsxmzList.Count < PageIndex * 10) yield return null;
            if (!Transform || shaiXuanId != IEnumeratorTool.GetIenumeratorID("QiMingShaiXuanShuJu")) yield break;

            Debug.LogError("筛选后剩余：" + dzsxmzList.Count());
            // The same ten-per-page slice applies: PageIndex 2 takes results 11 to 20.
            List<NamingNameBean> topQMList = dzsxmzList.Skip((PageIndex - 1) * 10).Take(10).ToList();
            if (topQMList == null || topQMList.Count <= 0)
            {
                if (PageIndex == 1)
                {
                    NoData.gameObject.SetActive(true);
                }
                else
                {
                    NoData.gameObject.SetActive(false);
                }

                CommonUtil.Toast("没有更多名字了");
                yield break;
            }

            Transform.Find("PageCount").GetComponent<Text>().text =
                $"第{PageIndex}页/共{(dzsxmzList.Count() + 10 - 1) / 10}页";
            CommonUtil.Toast($"第{PageIndex}页/共{(dzsxmzList.Count() + 10 - 1) / 10}页");
            foreach (var bean in topQMList)
            {
                var mcObject = Object.Instantiate<Transform>(ScrollRectQiMingList.transform.Find("Viewport/Item"));
                mcObject.gameObject.SetActive(true);
                mcObject.SetParent(QiMingContentListData.transform, false);
                mzStr = UserData.instance.QiMingData.XS.XS + bean.HZ; //名字
                // There is only one meaning line, cut to 23 characters plus "..." as in the
                // two-character rows.
                mzHY = bean.JS.Length > 23 ? bean.JS.Substring(0, 23) + "..." : bean.JS; //名字汉义
                mzPY = $"{UserData.instance.QiMingData.XS.PYDYD} {bean.PYDYD}"; //名字拼音
                mcObject.transform.Find("name").GetComponent<Text>().text = mzStr + "     " + mzPY;
                mcObject.transform.Find("hanyi").GetComponent<Text>().text = mzHY;
                // The click data is the surname and the one character, and the handler casts them
                // back in that order.
                mcObject.GetComponent<UIMessageButton>().AddClickEvent((data) =>
                {
                    var d = (object[])data;
                    var xsBean = (NamingXingShiBean)d[0];
                    var yiBean = (NamingNameBean)d[1];
                    qmInfo =
                        Object.Instantiate<GameObject>(
                            BResources.Load<GameObject>("PrefabCommon", "QiMingDetail"));
                    qmInfo.transform.SetParent(Transform, false);
                    qmInfo.transform.Find("TitleBar/back").GetComponent<UIMessageButton>()
                        .AddClickEvent(() => { Object.Destroy(qmInfo.gameObject); });
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/name").GetComponent<Text>().text =
                        xsBean.XS + yiBean.HZ;
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/pinyin").GetComponent<Text>().text =
                        $"{xsBean.PYDYD} {yiBean.PYDYD}"; //名字拼音
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/xingshi").GetComponent<Text>().text =
                        "姓氏：" + xsBean.XS;
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/xingbie").GetComponent<Text>().text =
                        "性别：" + (UserData.instance.QiMingData.XB == 1 ? "男" : "女");
                    qmInfo.transform.Find("ScrollView/Viewport/Content/Info/chusheng").GetComponent<Text>().text =
                        "生日：" + UserData.instance.QiMingData.CSRQ.DTSTR_CN;
                    qmInfo.transform.Find("ScrollView/Viewport/Content/HanYi").GetComponent<Text>().text =
                        $"\"{yiBean.HZ}\"意为{yiBean.JS.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}";
                    qmInfo.transform.Find("ScrollView/Viewport/Content/YinYun").GetComponent<Text>().text =
                        $"\"<color=red>{xsBean.XS + yiBean.HZ}</color>\"读音{xsBean.PYDYD} {yiBean.PYDYD}声母、韵母组合符合音韵学规则，声调错落有致，犹如音乐般的旋律，读音优美。\r\n已经为您排除大量不良谐音，但建议您再多念几遍，包括用方言，彻底排除不好的谐音、近似音。";
                    qmInfo.transform.Find("ScrollView/Viewport/Content/BiHua").GetComponent<Text>().text =
                        $"\"<color=red>{xsBean.XS + yiBean.HZ}</color>\"名字笔画数为{yiBean.BH}（不含姓氏笔画数）。加上姓氏笔画数，姓名笔画总数最好不要太多，30以上笔画总数，要谨慎选择。";
                    qmInfo.transform.Find("ScrollView/Viewport/Content/JingDian").GetComponent<Text>().text =
                        $"{yiBean.JD.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}";
                    qmInfo.transform.Find("ScrollView/Viewport/Content/MingRen").GetComponent<Text>().text =
                        $"{yiBean.MR.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}";
                }, new object[] { UserData.instance.QiMingData.XS, bean });
                // Uses the same saved-list flow and result codes as the two-character rows; the
                // stroke count is the one character's BH alone.
                mcObject.transform.Find("beiyong").GetComponent<UIMessageButton>().AddClickEvent((data) =>
                {
                    var d = (object[])data;
                    var xsBean = (NamingXingShiBean)d[0];
                    var yiBean = (NamingNameBean)d[1];
                    int bhCount = yiBean.BH; //笔画数
                    string pyx = string.Format("{0} {1}", xsBean.PYDYD, yiBean.PYDYD); //拼音
                    string yyJs = string.Format(
                        "\"<color=red>{0}</color>\"读音{1} {2}声母、韵母组合符合音韵学规则，声调错落有致，犹如音乐般的旋律，读音优美。\r\n已经为您排除大量不良谐音，但建议您再多念几遍，包括用方言，彻底排除不好的谐音、近似音。",
                        xsBean.XS + yiBean.HZ, xsBean.PYDYD, yiBean.PYDYD); //音韵解说
                    string bhJs =
                        $"\"<color=red>{xsBean.XS + yiBean.HZ}</color>\"名字笔画数为{yiBean.BH}（不含姓氏笔画数）。加上姓氏笔画数，姓名笔画总数最好不要太多，30以上笔画总数，要谨慎选择。";
                    string js =
                        $"\"{yiBean.HZ}\"意为{yiBean.JS.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}";
                    string jd =
                        $"{yiBean.JD.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}";
                    string mr =
                        $"{yiBean.MR.Replace(yiBean.HZ, $"<color=red>{yiBean.HZ}</color>")}";
                    int jg = DbData.AddBeiXuanDan(xsBean.XS, yiBean.HZ, UserData.instance.QiMingData.CSRQ.DTSTR_CN,
                        bhCount,
                        UserData.instance.QiMingData.XB, pyx, yyJs, bhJs, js, jd, mr);
                    if (jg == 1)
                    {
                        mcObject.transform.Find("beiyong").GetComponent<Image>().sprite =
                            BResources.LoadSprite("PicCommon", "qmby_true");
                        CommonUtil.Toast($"成功将\"{xsBean.XS + yiBean.HZ}\"添加到备选单中。");
                    }
                    else if (jg == 0)
                    {
                        mcObject.transform.Find("beiyong")
                            .GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qmby_false");
                    }
                    else if (jg == 3)
                    {
                        mcObject.transform.Find("beiyong")
                            .GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "qmby_false");
                        CommonUtil.Toast("您最多往备选单中添加30个名字，您可以前往备选单删除一些之后继续添加。");
                    }
                    else
                    {
                        mcObject.transform.Find("beiyong").GetComponent<Image>().sprite =
                            BResources.LoadSprite("PicCommon", "qmby_true");
                        CommonUtil.Toast($"\"{xsBean.XS + yiBean.HZ}\"您已经添加过。");
                    }
                }, new object[] { UserData.instance.QiMingData.XS, bean });
            }
        }
    }

    /// <summary>
    /// Returns a new list of the entries of mzList that pass each active criterion. A criterion at
    /// 0 is skipped, so with all three at 0 the result is a full copy, and the input list is left
    /// unchanged.
    /// </summary>
    private List<NamingNameBean> TiaoJianShaiXuan(List<NamingNameBean> mzList)
    {
        List<NamingNameBean> tjzList = new List<NamingNameBean>();
        tjzList.AddRange(mzList);
        if (MingZiFengGe != 0)
        {
            // The match is a substring test on the number's text: with MingZiFengGe 3, an FG of
            // "2,3" is kept and an FG of "1,2" is dropped.
            tjzList = tjzList.MyWhere(W => W.FG.Contains(MingZiFengGe.ToString())); //名字风格
        }

        if (MaiHaoQiWang != 0)
        {
            tjzList = tjzList.MyWhere(W => W.QW.Contains(MaiHaoQiWang.ToString())); //脉号期望
        }

        if (LiShiWenXian != 0)
        {
            tjzList = tjzList.MyWhere(W => W.WEN.Contains(LiShiWenXian.ToString())); //历史文献
        }

        return tjzList;
    }

    /// <summary>
    /// Builds two-character pairs from wzsxList into szsxmzList and yields once per tried pair, so
    /// the work spreads over frames. A pair is rejected by the first of six checks it fails. The
    /// checks are, in order: the first character's BZH containing the second character, a listed
    /// tone pattern with the surname's YD, and then the toned and toneless homophone lists, first
    /// over the two characters and then over the surname plus both.
    /// </summary>
    IEnumerator ShuangZiShaiXuan(List<NamingNameBean> wzsxList)
    {
        // Clearing first means a render waiting for PageIndex*10 results sees only this run's
        // pairs.
        szsxmzList.Clear();
        shaiXuanJieShu = false;
        // Only DSZ == 2 rows are checked here; DanZiShaiXuan uses the DSZ == 1 rows.
        var _sdList = sdList.MyWhere(W => W.DSZ == 2); //姓氏声调不推荐
        // HZ length splits each homophone table. Length-2 rows are matched against the two
        // characters' PYDYD (or PYBDYD) joined together, and length-3 rows against the surname's
        // value followed by both characters' values.
        var _ydList1 = ydxyList.MyWhere(W => W.HZ.Length == 2).ToList(); //有调谐音
        var _ydList2 = ydxyList.MyWhere(W => W.HZ.Length == 3).ToList(); //有调谐音
        var _wdList1 = wdxyList.MyWhere(W => W.HZ.Length == 2).ToList(); //无调谐音
        var _wdList2 = wdxyList.MyWhere(W => W.HZ.Length == 3).ToList(); //无调谐音
        var _qbzhList = new List<NamingNameBean>(); //前面字别字组合
        var _hbzhList = new List<NamingNameBean>(); //后面字别字组合
        // The progress total starts as the square of the list size. It is lowered for each
        // candidate that has listed pairings, by the list size less its partner count: with 10
        // candidates and one of them having 2 front partners and 1 back partner, the total is 100
        // - (10 - 3) = 93.
        int zongCount = wzsxList.Count * wzsxList.Count; //总数长度
        int dangCount = 0; //当前长度
        // Only WZ 0 or 1 candidates take the first place in this loop; the second place, further
        // below, takes WZ 0 or 2.
        foreach (var bean in wzsxList.MyWhere(W => W.WZ == 0 || W.WZ == 1))
        {
            // A candidate with listed pairings is matched only with the characters DbData returns
            // for its BZHQ and BZHH, not with the whole list.
            if (!string.IsNullOrWhiteSpace(bean.BZHQ) || !string.IsNullOrWhiteSpace(bean.BZHH)) //有别字组合
            {
                // BZHQ entries give partners placed before the candidate, and BZHH entries give
                // partners placed after it.
                var bzhStr = bean.BZHQ.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                _qbzhList = DbData.GetQianHouBiZuHeInfo("'" + string.Join("','", bzhStr) + "'"); //得到所有别字组合
                bzhStr = bean.BZHH.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                _hbzhList = DbData.GetQianHouBiZuHeInfo("'" + string.Join("','", bzhStr) + "'"); //得到所有别字组合
                zongCount -= (wzsxList.Count -(_qbzhList.Count+_hbzhList.Count));
                if (_qbzhList != null && _qbzhList.Count > 0)
                {
                    foreach (var temp in _qbzhList)
                    {
                        // The counter rises and the frame yields before the checks, so each tried
                        // pair costs one frame whether it is kept or not. JinDuInfoData runs on
                        // every path, so the bar also moves for rejected pairs.
                        dangCount++;
                        yield return null;
                        // Here the partner comes first, so its BZH is tested against the
                        // candidate. In every branch, the first character's BZH is tested against
                        // the second character.
                        if (temp.BZH.Contains(bean.HZ))
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        // The tone rule matches the surname's YD with the SD of the first
                        // character and then the SD of the second, in that order.
                        if (_sdList.Count(C =>
                                C.XSSD == UserData.instance.QiMingData.XS.YD && C.MSD1 == temp.SD &&
                                C.MSD2 == bean.SD) >
                            0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_ydList1.Count(C => C.PY == temp.PYDYD + bean.PYDYD) > 0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_ydList2.Count(C =>
                                C.PY == UserData.instance.QiMingData.XS.PYDYD + temp.PYDYD + bean.PYDYD) > 0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_wdList1.Count(C => C.PY == temp.PYBDYD + bean.PYBDYD) > 0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_wdList2.Count(C =>
                                C.PY == UserData.instance.QiMingData.XS.PYBDYD + temp.PYBDYD + bean.PYBDYD) > 0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        // The stored order is the display order: element 0 is shown right after
                        // the surname and element 1 last.
                        szsxmzList.Add(new NamingNameBean[] { temp, bean });
                        JinDuInfoData(dangCount, zongCount);
                    }
                }
                // These partners go after the candidate, so the candidate's own BZH is tested
                // against them.
                if (_hbzhList != null && _hbzhList.Count > 0)
                {
                    foreach (var temp in _hbzhList)
                    {
                        dangCount++;
                        yield return null;
                        if (bean.BZH.Contains(temp.HZ))
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_sdList.Count(C =>
                                C.XSSD == UserData.instance.QiMingData.XS.YD && C.MSD1 == bean.SD && C.MSD2 == temp.SD) >
                            0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_ydList1.Count(C => C.PY == bean.PYDYD + temp.PYDYD) > 0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_ydList2.Count(C =>
                                C.PY == UserData.instance.QiMingData.XS.PYDYD + bean.PYDYD + temp.PYDYD) > 0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_wdList1.Count(C => C.PY == bean.PYBDYD + temp.PYBDYD) > 0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_wdList2.Count(C =>
                                C.PY == UserData.instance.QiMingData.XS.PYBDYD + bean.PYBDYD + temp.PYBDYD) > 0)
                        {
                            JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        szsxmzList.Add(new NamingNameBean[] { bean, temp });
                        JinDuInfoData(dangCount, zongCount);
                    }
                }
            }
            else //没有别字组合
            {
                // Without listed pairings, the candidate is tried in front of every WZ 0 or 2
                // entry of the same list, in the order MyOrderByDescending gives.
                foreach (var temp in wzsxList.MyWhere(W => W.WZ == 0 || W.WZ == 2).MyOrderByDescending(O => O))
                {
                    dangCount++;
                    yield return null;
                    if (bean.BZH.Contains(temp.HZ))
                    {
                        JinDuInfoData(dangCount, zongCount);
                        continue;
                    }

                    if (_sdList.Count(C =>
                            C.XSSD == UserData.instance.QiMingData.XS.YD && C.MSD1 == bean.SD && C.MSD2 == temp.SD) > 0)
                    {
                        JinDuInfoData(dangCount, zongCount);
                        continue;
                    }

                    if (_ydList1.Count(C => C.PY == bean.PYDYD + temp.PYDYD) > 0)
                    {
                        JinDuInfoData(dangCount, zongCount);
                        continue;
                    }

                    if (_ydList2.Count(C =>
                            C.PY == UserData.instance.QiMingData.XS.PYDYD + bean.PYDYD + temp.PYDYD) > 0)
                    {
                        JinDuInfoData(dangCount, zongCount);
                        continue;
                    }

                    if (_wdList1.Count(C => C.PY == bean.PYBDYD + temp.PYBDYD) > 0)
                    {
                        JinDuInfoData(dangCount, zongCount);
                        continue;
                    }

                    if (_wdList2.Count(C =>
                            C.PY == UserData.instance.QiMingData.XS.PYBDYD + bean.PYBDYD + temp.PYBDYD) > 0)
                    {
                        JinDuInfoData(dangCount, zongCount);
                        continue;
                    }

                    szsxmzList.Add(new NamingNameBean[] { bean, temp });
                    JinDuInfoData(dangCount, zongCount);
                }
            }
        }
        // Reached only when every pair has been tried. A coroutine stopped by
        // QMShaiXuanQueDingClick or Destroy never sets it.
        shaiXuanJieShu = true;
    }

    /// <summary>
    /// Filters single-character names: the surname's tone combined with the character, then
    /// two-character homophone lists matched on surname plus character, with tone and without
    /// tone.
    /// </summary>
    IEnumerator DanZiShaiXuan(List<NamingNameBean> wzsxList)
    {
        // Clears the previous output and resets the shared end flag before the first yield, so a
        // waiting render does not act on old results.
        dzsxmzList.Clear();
        shaiXuanJieShu = false;
        var _sdList = sdList.MyWhere(W => W.DSZ == 1); //姓氏声调不推荐
        // Only length-2 entries are used here, matching the concatenated pinyin of surname plus
        // the one character.
        var _ydList = ydxyList.MyWhere(W => W.HZ.Length == 2).ToList(); //有调谐音
        var _wdList = wdxyList.MyWhere(W => W.HZ.Length == 2).ToList(); //无调谐音
        // There is one step per candidate, so the progress total is simply the list size.
        int zongCount = wzsxList.Count; //总数长度
        int dangCount = 0; //当前长度
        foreach (var bean in wzsxList)
        {
            dangCount++;
            // One candidate is handled per frame. The counter rises before the yield, so a
            // rejected candidate still counts in the progress.
            yield return null;
            // The tone rule here uses only MSD1, compared against the candidate's SD.
            if (_sdList.Count(C =>
                    C.XSSD == UserData.instance.QiMingData.XS.YD && C.MSD1 == bean.SD) > 0)
            {
                JinDuInfoData(dangCount, zongCount);
                continue;
            }

            if (_ydList.Count(C =>
                    C.PY == UserData.instance.QiMingData.XS.PYDYD + bean.PYDYD) > 0)
            {
                JinDuInfoData(dangCount, zongCount);
                continue;
            }

            if (_wdList.Count(C =>
                    C.PY == UserData.instance.QiMingData.XS.PYBDYD + bean.PYBDYD) > 0)
            {
                JinDuInfoData(dangCount, zongCount);
                continue;
            }
            dzsxmzList.Add(bean);
            JinDuInfoData(dangCount, zongCount);
        }
        shaiXuanJieShu = true;
    }

     /// <summary>
     /// Pairs the user's fixed character DZ with each candidate in both orders and writes to
     /// szsxmzList, using the same six checks as ShuangZiShaiXuan. The candidate must allow the
     /// place it takes: WZ 0 or 2 to come after DZ, and WZ 0 or 1 to come before it.
     /// </summary>
     IEnumerator DingZiShaiXuan(List<NamingNameBean> wzsxList)
    {
        szsxmzList.Clear();
        shaiXuanJieShu = false;
        var _sdList = sdList.MyWhere(W => W.DSZ == 2); //姓氏声调不推荐
        var _ydList1 = ydxyList.MyWhere(W => W.HZ.Length == 2).ToList(); //有调谐音
        var _ydList2 = ydxyList.MyWhere(W => W.HZ.Length == 3).ToList(); //有调谐音
        var _wdList1 = wdxyList.MyWhere(W => W.HZ.Length == 2).ToList(); //无调谐音
        var _wdList2 = wdxyList.MyWhere(W => W.HZ.Length == 3).ToList(); //无调谐音
        // Each candidate is visited twice, once for each order, so the total is twice the list
        // size: 40 candidates give 80 steps.
        int zongCount = wzsxList.Count*2; //总数长度
        int dangCount = 0; //当前长度
        foreach (var temp in wzsxList.MyOrderByDescending(O=>O))
        {
            // continue inside this loop moves on to the other order of the same candidate, not to
            // the next candidate.
            for (int i = 0; i < 2; i++) //每个都和姓氏计算一遍
            {
                 dangCount++;
                    yield return null;
                if (i==0)//用户定的字在前
                {
                    // A candidate not allowed in the second place still uses up the step and the
                    // frame above, but the progress bar stays as it was.
                    if (temp.WZ == 0 || temp.WZ == 2)
                    {
                        // DZ comes first here, so its BZH is tested against the candidate.
                        if (UserData.instance.QiMingData.DZ.BZH.Contains(temp.HZ))
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_sdList.Count(C =>
                                C.XSSD == UserData.instance.QiMingData.XS.YD && 
                                C.MSD1 == UserData.instance.QiMingData.DZ.SD && 
                                C.MSD2 == temp.SD) >
                            0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_ydList1.Count(C => C.PY == UserData.instance.QiMingData.DZ.PYDYD + temp.PYDYD) > 0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_ydList2.Count(C =>
                                C.PY == UserData.instance.QiMingData.XS.PYDYD + UserData.instance.QiMingData.DZ.PYDYD + temp.PYDYD) > 0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_wdList1.Count(C => C.PY == UserData.instance.QiMingData.DZ.PYBDYD + temp.PYBDYD) > 0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_wdList2.Count(C =>
                                C.PY == UserData.instance.QiMingData.XS.PYBDYD + UserData.instance.QiMingData.DZ.PYBDYD + temp.PYBDYD) > 0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        // DZ is read from UserData each time, so every pair in this run holds the
                        // same DZ object.
                        szsxmzList.Add(new NamingNameBean[] {UserData.instance.QiMingData.DZ, temp});
                       JinDuInfoData(dangCount, zongCount);
                    }
                }
                else //用户定的字在后
                {
                    if (temp.WZ == 0 || temp.WZ == 1)
                    {
                        // The candidate comes first here, so its BZH is tested against DZ.
                        if (temp.BZH.Contains(UserData.instance.QiMingData.DZ.HZ))
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_sdList.Count(C =>
                                C.XSSD == UserData.instance.QiMingData.XS.YD && C.MSD1 == temp.SD &&
                                C.MSD2 == UserData.instance.QiMingData.DZ.SD) >
                            0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_ydList1.Count(C => C.PY == temp.PYDYD + UserData.instance.QiMingData.DZ.PYDYD) > 0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_ydList2.Count(C =>
                                C.PY == UserData.instance.QiMingData.XS.PYDYD + temp.PYDYD + UserData.instance.QiMingData.DZ.PYDYD) > 0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_wdList1.Count(C => C.PY == temp.PYBDYD + UserData.instance.QiMingData.DZ.PYBDYD) > 0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        if (_wdList2.Count(C =>
                                C.PY == UserData.instance.QiMingData.XS.PYBDYD + temp.PYBDYD + UserData.instance.QiMingData.DZ.PYBDYD) > 0)
                        {
                           JinDuInfoData(dangCount, zongCount);
                            continue;
                        }

                        szsxmzList.Add(new NamingNameBean[] {temp, UserData.instance.QiMingData.DZ});
                       JinDuInfoData(dangCount, zongCount);
                    }
                }
            }
        }
        // As in the other filters, the flag is set only when the run completes.
        shaiXuanJieShu = true;
    }

    /// <summary>
    /// Updates the progress bar, the running count of matches and the page count. Integer math:
    /// 37 of 120 gives 100*37/120 = 30. A zongCount of 0 would throw, but it is only reached from
    /// inside a loop over a non-empty list.
    /// </summary>
    private void JinDuInfoData(int dangCount, int zongCount)
    {
        QiMingContentListData.transform.Find("explan/Slider").GetComponent<Slider>().value =
            (100 * dangCount / zongCount);
        // The count shown depends on ZS in the same way as in XuanRanData, so it reads whichever
        // list the running filter fills.
        int fuHeCount = UserData.instance.QiMingData.ZS == 2 ? szsxmzList.Count() : dzsxmzList.Count();
        QiMingContentListData.transform.Find("explan/num").GetComponent<Text>().text =
            $"比较符合您的名字共有{fuHeCount}个：";
        // The page total is refreshed as results arrive while PageIndex stays as set, so the label
        // grows during filtering.
        Transform.Find("PageCount").GetComponent<Text>().text = $"第{PageIndex}页/共{(fuHeCount + 10 - 1) / 10}页";
    }

    /// <summary>
    /// Requests the next page for this surname and user. The page does not move here; PageIndex
    /// changes only in QmGetQiMing.
    /// </summary>
    private void QMJiXuChaKanClick(object _Message)
    {
        HttpHelper.instance.RequestPost("qm/GetQiMing",
            $"Id={UserData.instance.QiMingData.XS.ID}&UId={UserData.instance.UserId}");
    }

    /// <summary>
    /// Handles the result of a request for a further page. ReturnCode 0 hides the payment panel,
    /// shows the filter button and draws the next page. ReturnCode 1 shows the payment panel with
    /// ReturnData as its text, and any other code shows the panel with its previous text.
    /// </summary>
    internal void QmGetQiMing(ApiResult apiResult)
    {
        if (apiResult.ReturnCode == 0)
        {
            transform_pay.gameObject.SetActive(false);
            btn_ShaiXuan.gameObject.SetActive(true);
            // Raising PageIndex before the render makes XuanRanData wait for, and slice, the next
            // ten results. ly = 2 starts no new filter, so the results of the current run are
            // reused.
            PageIndex++;
            IEnumeratorTool.StartCoroutine(XuanRanData(2));
        }
        else if (apiResult.ReturnCode == 1)
        {
            transform_pay.Find("Content").GetComponent<Text>().text =
                apiResult.ReturnData;
            transform_pay.gameObject.SetActive(true);
        }
        else
        {
            transform_pay.gameObject.SetActive(true);
        }
    }


    private void QMShaiXuanClick(object _Message)
    {
        ShaiXuanFragment.gameObject.SetActive(true);
    }

    /// <summary>
    /// Applies the chosen criteria and restarts from page 1. The order matters: the criteria are
    /// read before any filter starts, the old rows are removed, and the old filter is stopped so it
    /// cannot keep adding to the list the new run clears. Only then does a fresh render start the
    /// new filter.
    /// </summary>
    private void QMShaiXuanQueDingClick(object _Message)
    {
        PageIndex = 1;
        IEnumerable<Toggle> toggles =
            ShaiXuanFragment.transform.Find("fengge").GetComponent<ToggleGroup>().ActiveToggles();
        // ActiveToggles gives the toggles that are on, and the first one's name is parsed as the
        // value. Toggle names must be integer text, or int.Parse throws; a group with no toggle on
        // keeps its previous value.
        foreach (Toggle toggle in toggles)
        {
            if (toggle.isOn)
            {
                MingZiFengGe = int.Parse(toggle.name);
                break;
            }
        }

        IEnumerable<Toggle> toggles1 =
            ShaiXuanFragment.transform.Find("qiwang").GetComponent<ToggleGroup>().ActiveToggles();
        foreach (Toggle toggle in toggles1)
        {
            if (toggle.isOn)
            {
                MaiHaoQiWang = int.Parse(toggle.name);
                break;
            }
        }

        IEnumerable<Toggle> toggles2 =
            ShaiXuanFragment.transform.Find("wenxian").GetComponent<ToggleGroup>().ActiveToggles();
        foreach (Toggle toggle in toggles2)
        {
            if (toggle.isOn)
            {
                LiShiWenXian = int.Parse(toggle.name);
                break;
            }
        }

        // Starting at index 1, the first child of the content stays and every later row goes.
        // Object.Destroy takes effect at the end of the frame, so childCount does not shrink
        // during the loop and the indices stay valid.
        for (int i = 1; i < QiMingContentListData.transform.childCount; i++)
        {
            Object.Destroy(QiMingContentListData.transform.GetChild(i).gameObject);
        }

        // The ID is read now, before XuanRanData(3) registers its new filter under the same key.
        IEnumeratorTool.StopCoroutine(IEnumeratorTool.GetIenumeratorID("QiMingShaiXuanShuJu"));
        ShaiXuanFragment.gameObject.SetActive(false);
        // ly = 3 runs the filter again with the new criteria, since only ly = 2 skips filtering.
        IEnumeratorTool.StartCoroutine(XuanRanData(3));
    }

    /// <summary>
    /// Opens the saved list as an overlay under bxdtr and fills it from DbData. Each row shows the
    /// name, PY and the first lines of JS. Clicking a row opens the stored detail, and the row's
    /// button deletes the entry.
    /// </summary>
    public void QMBeiXuanDanClick(object _Message,Transform bxdtr)
    {
        GameObject bxTransform =
            Object.Instantiate<GameObject>(
                BResources.Load<GameObject>("PrefabCommon", "QiMingBeiXuan"));
        bxTransform.transform.SetParent(bxdtr, false);
        bxTransform.transform.Find("StatusBar").GetComponent<RawImage>().color = sskin;
        bxTransform.transform.Find("TitleBar").GetComponent<RawImage>().color = sskin;
        // The back button destroys this overlay through its local variable, so each opened overlay
        // closes only itself.
        bxTransform.transform.Find("TitleBar/back").GetComponent<UIMessageButton>()
            .AddClickEvent(() => { Object.Destroy(bxTransform.gameObject); });
        List<NamingBeiXuanDanBean> beiXuanDanList = DbData.GetBeiXuanDanList();
        // NoData shows only when the saved list is empty at the moment the overlay opens.
        if (beiXuanDanList.Count==0)
        {
            bxTransform.transform.Find("ScrollView/Viewport/NoData").gameObject.SetActive(true);
        }
        else
        {
            bxTransform.transform.Find("ScrollView/Viewport/NoData").gameObject.SetActive(false);
        }
        foreach (var item in beiXuanDanList)
        {
            var mcObject = Object.Instantiate<Transform>(bxTransform.transform.Find("ScrollView/Viewport/Item"));
            mcObject.gameObject.SetActive(true);
            mcObject.SetParent(bxTransform.transform.Find("ScrollView/Viewport/Content"), false);
            // Stored JS carries the color tags and CRLF line breaks written by the save in
            // XuanRanData. The tags are removed and each line is cut to 23 characters plus "..."
            // and then rejoined, so a two-character name gives two preview lines.
            string[] hzJsArry = item.JS.Replace("<color=red>", string.Empty).Replace("</color>", string.Empty).Split(new string[] {"\r\n"},System.StringSplitOptions.RemoveEmptyEntries);
            List<string> newhzJsArry = new List<string>();
            foreach (var s in hzJsArry)
            {
                newhzJsArry.Add(s.Length > 23 ? s.Substring(0, 23) + "..." : s);
            }
            mcObject.transform.Find("name").GetComponent<Text>().text = item.XS + item.MZ + "     " + item.PY;
            mcObject.transform.Find("hanyi").GetComponent<Text>().text = string.Join( "\r\n",newhzJsArry);
            // The row's bean is passed in as click data, and the handler fills the detail from the
            // stored texts, which keep their color tags for rich-text display.
            mcObject.GetComponent<UIMessageButton>().AddClickEvent((data) =>
            {
                var d = (NamingBeiXuanDanBean)data;
                qmInfo =
                    Object.Instantiate<GameObject>(
                        BResources.Load<GameObject>("PrefabCommon", "QiMingDetail"));
                qmInfo.transform.SetParent(bxdtr, false);
                qmInfo.transform.Find("StatusBar").GetComponent<RawImage>().color = sskin;
                qmInfo.transform.Find("TitleBar").GetComponent<RawImage>().color = sskin;
                qmInfo.transform.Find("TitleBar/back").GetComponent<UIMessageButton>()
                    .AddClickEvent(() => { Object.Destroy(qmInfo.gameObject); });
                qmInfo.transform.Find("ScrollView/Viewport/Content/Info/name").GetComponent<Text>().text =
                    item.XS +d.MZ;
                qmInfo.transform.Find("ScrollView/Viewport/Content/Info/pinyin").GetComponent<Text>().text =
                    d.PY; //名字拼音
                qmInfo.transform.Find("ScrollView/Viewport/Content/Info/xingshi").GetComponent<Text>().text =
                    "姓氏：" + d.XS;
                qmInfo.transform.Find("ScrollView/Viewport/Content/Info/xingbie").GetComponent<Text>().text =
                    "性别：" + (d.XB == 1 ? "男" : "女");
                qmInfo.transform.Find("ScrollView/Viewport/Content/Info/chusheng").GetComponent<Text>().text =
                    "生日：" + d.SR;
                qmInfo.transform.Find("ScrollView/Viewport/Content/HanYi").GetComponent<Text>().text =
                       d.JS;
                qmInfo.transform.Find("ScrollView/Viewport/Content/YinYun").GetComponent<Text>().text =
                    d.YYJS;
                qmInfo.transform.Find("ScrollView/Viewport/Content/BiHua").GetComponent<Text>().text =
                    d.BHJS;
                qmInfo.transform.Find("ScrollView/Viewport/Content/JingDian").GetComponent<Text>().text =
                    d.JD;
                qmInfo.transform.Find("ScrollView/Viewport/Content/MingRen").GetComponent<Text>().text =
                   d.MR;
            }, item);
            // Delete passes the entry's ID, boxed and cast back to int. On success only this row
            // is destroyed; a failed delete leaves the row in place and shows nothing.
            mcObject.transform.Find("beiyong").GetComponent<UIMessageButton>().AddClickEvent((ID) =>
            {
                bool bs=DbData.DeleteBeiXuanDanList((int)ID);
                if (bs)
                {
                    Object.Destroy(mcObject.gameObject);
                    CommonUtil.Toast("删除成功");
                }
            }, item.ID);
        }
    }

    /// <summary>
    /// Tears the window down: base.Destroy runs first, then the cached tables and results are
    /// cleared, and then the running filter is stopped by its key.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        mzLodList.Clear();
        sdList.Clear();
        ydxyList.Clear();
        wdxyList.Clear();
        dzsxmzList.Clear();
        szsxmzList.Clear();
        IEnumeratorTool.StopCoroutine(IEnumeratorTool.GetIenumeratorID("QiMingShaiXuanShuJu"));
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Update()
    {
        base.Update();
    }
}
