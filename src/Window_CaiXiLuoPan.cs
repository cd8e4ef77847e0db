/*
 * Compass page that shows today's era day and places five deity markers on the dial. Marker
 * positions come from DbData.GetJiShenFangWei, keyed by the first character of that day. Tabs
 * select which marker and explanation are shown. Init subscribes Update to BDLauncher.OnUpdate and
 * enables the compass, and Destroy undoes both. Update reads the selected index set by the tab
 * handlers: it rotates the dial with the heading and counter-rotates the selected marker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.UI;
using BDFramework;
using BDFramework.ResourceMgr;
using DG.Tweening;
[UI((int)WinEnum.CaiXiLuoPan, "Windows/CaiXiLuoPan")]
public class Window_CaiXiLuoPan : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("LuoPan")]
    public Transform LuoPan;
    [TransformPath("WaterDrop")]
    public Transform WaterDrop;
    [TransformPath("Direction")]
    public Text Direction;
    [TransformPath("Direction2")]
    public Text Direction2;
    [TransformPath("Date")]
    public Text Date;
    [TransformPath("shen")]
    public Image shen;
    [TransformPath("JiShen")]
    public Transform JiShen;
    [TransformPath("explan")]
    public Text explan;
    /// <summary>
    /// Indexed by tab number 0 to 4, in the same order as JiShenGameObject: wealth, fortune, joy,
    /// yang noble, yin noble.
    /// </summary>
    string[] JiShenExplan = new string[] {
        $"财神主管神明，在财神方位打牌，打麻将，工商开门祭拜、求财的人能增强财运",
        $"福神象征多福避难。吉星高照、福大财多、寿命长，福神方位可增添福气、财运、寿元",
        $"喜神所在方位有利于增强人的感情运势，对于谈恋爱,找桃花运、表白的人有较大作用",
        $"求人帮忙办事或者需要寻找帮助的时候，贵神方位能容易找到相助的贵人，阳贵人在白天起作用",
        $"求人帮忙办事或者需要寻找帮助的时候，贵神方位能容易找到相助的贵人，阴贵人在晚上起作用"};
    /// <summary>
    /// Maps an angle in 45° steps to a point about 303 units from the dial centre. Any angle from
    /// GetJiShenFangWei outside these eight keys throws KeyNotFoundException; for example, 90 maps
    /// to (303,0).
    /// </summary>
    Dictionary<int, Vector3> FangWei = new Dictionary<int, Vector3>()
    {
        { 0,new Vector3(0,303,0)},
        { 45,new Vector3(212,223,0)},
        { 90,new Vector3(303,0,0)},
        { 135,new Vector3(214,-216,0)},
        { 180,new Vector3(0,-303,0)},
        { 225,new Vector3(-213,-218,0)},
        { 270,new Vector3(-303,0,0)},
        { 315,new Vector3(-216,218,0)}

    };
    /// <summary>
    /// Selected tab, starting at 0 to match the wealth marker shown first.
    /// </summary>
    private int index;
    List<GameObject> JiShenGameObject;
    Color skinColor;

    public Window_CaiXiLuoPan(string path) : base(path)
    {
        skinColor= CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
    }

    public override void Init()
    {
        // The compass is enabled here so that magneticHeading gives readings in Update.
        BDLauncher.OnUpdate += Update;
        Input.compass.enabled = true;
        base.Init();
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        string chineseDay = new ChineseDateTime(System.DateTime.Now).GetEraDay();
        Date.text = $"{chineseDay}日";
        explan.text = JiShenExplan[0];

        // Only the first character of the era day picks the direction row.
        var JiShenFangWei = DbData.GetJiShenFangWei(chineseDay[0].ToString());

        //财神
        var cs = UnityEngine.Object.Instantiate(shen).gameObject;
        // The position is set before SetParent with worldPositionStays false, so it becomes the
        // local position on LuoPan.
        cs.transform.localPosition = FangWei[JiShenFangWei.csjd];
        cs.transform.SetParent(LuoPan, false);
        //福神
        var fs = UnityEngine.Object.Instantiate(shen).gameObject;
        fs.transform.localPosition = FangWei[JiShenFangWei.fsjd];
        fs.transform.SetParent(LuoPan, false);
        //喜神
        var xs = UnityEngine.Object.Instantiate(shen).gameObject;
        xs.transform.localPosition = FangWei[JiShenFangWei.xsjd];
        xs.transform.SetParent(LuoPan, false);
        //阳贵
        var gsy = UnityEngine.Object.Instantiate(shen).gameObject;
        gsy.transform.localPosition = FangWei[JiShenFangWei.gsjd];
        gsy.transform.SetParent(LuoPan, false);
        //阴贵
        var gsy2 = UnityEngine.Object.Instantiate(shen).gameObject;
        gsy2.transform.localPosition = FangWei[JiShenFangWei.gsjd2];
        gsy2.transform.SetParent(LuoPan, false);

        cs.GetComponent<Image>().sprite = BResources.LoadSprite("PicJiShen", "luopan_cs");
        fs.GetComponent<Image>().sprite = BResources.LoadSprite("PicJiShen", "luopan_fs");
        xs.GetComponent<Image>().sprite = BResources.LoadSprite("PicJiShen", "luopan_xs");
        gsy.GetComponent<Image>().sprite = BResources.LoadSprite("PicJiShen", "luopan_yangs");
        gsy2.GetComponent<Image>().sprite = BResources.LoadSprite("PicJiShen", "luopan_yins");
        JiShenGameObject = new List<GameObject> { cs, fs, xs, gsy, gsy2 };
        // Shown so that the marker matches tab 0, which starts highlighted.
        JiShenGameObject[0].SetActive(true);

        //选择吉神方位
        for (int i = 0; i < JiShen.childCount; i++)
        {
            if (i == 0)
            {
                JiShen.GetChild(i).GetChild(0).GetComponent<RoundedRawImage>().color = skinColor;
                JiShen.GetChild(i).GetChild(1).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            }
            else
            {
                JiShen.GetChild(i).GetChild(0).GetComponent<RoundedRawImage>().color = new Color32(255, 255, 255, 255);
                JiShen.GetChild(i).GetChild(1).GetComponent<Text>().color = skinColor;
            }
            JiShen.GetChild(i).GetComponent<UIMessageButton>().AddClickEvent((obj) =>
               {
                   // Stored in the field, so Update counter-rotates the newly selected marker.
                   index = (int)obj;
                   for (int j = 0; j < JiShen.childCount; j++)
                   {
                       if (index == j)
                       {
                           JiShen.GetChild(j).GetChild(0).GetComponent<RoundedRawImage>().color = skinColor;
                           JiShen.GetChild(j).GetChild(1).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                           JiShenGameObject[j].SetActive(true);
                       }
                       else
                       {
                           JiShen.GetChild(j).GetChild(0).GetComponent<RoundedRawImage>().color = new Color32(255, 255, 255, 255);
                           JiShen.GetChild(j).GetChild(1).GetComponent<Text>().color = skinColor;
                           JiShenGameObject[j].SetActive(false);
                       }
                   }
                   explan.text = JiShenExplan[index];
               }, i);
        }
    }
    int dushu;
    // Starts more than 3 from every heading, so the first heading read is drawn.
    float tempdushu = -4;
    int jsdushu;
    int shuzhu_x;
    int shuzhu_y;

    public override void Destroy()
    {
        BDLauncher.OnUpdate -= Update;
        Input.compass.enabled = false;
        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }
    

    public override void Update()
    {
        dushu = (int)Input.compass.magneticHeading;
        // A redraw happens only when the heading differs from the last drawn value by more than
        // 3°. For example, with 100 drawn, 102 is skipped and 104 redraws.
        if (Mathf.Abs(tempdushu - dushu) > 3)
        {
            LuoPan.DOLocalRotate(new Vector3(0, 0, dushu), 0.5f).SetEase(Ease.Linear);
            Direction.text = $"{NativeData.getJsWz(dushu)} {dushu}°";
            Direction2.text = NativeData.getJsFw(dushu);
            // The result equals -dushu modulo 360, kept within -180..180. For example, 90 gives
            // -90 and 270 gives 90. This cancels the dial's rotation so the marker stays upright.
            if (dushu >= 0 && dushu <= 180)
            {
                jsdushu = -dushu;
            }
            else
            {
                jsdushu = 360 - dushu;
            }
            // Only the selected marker is turned. The others keep whatever angle they last had.
            JiShenGameObject[index].transform.DOLocalRotate(new Vector3(0, 0, jsdushu), 0.5f).SetEase(Ease.Linear);
            tempdushu = dushu;
        }

    }
}
