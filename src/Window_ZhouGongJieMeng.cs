/*
 * Runs the ZhouGongJieMeng entry page. It lists hot entries from cached jc/GetHotJieMeng data and
 * offers two ways into the ZhouGongList page: a keyword search and the category buttons under
 * Type. Each path records its mode in the static JieMengTypeId and JieMengType and posts the
 * first-page request. Each path then stores the reply under the jc/GetSonClassify key, which
 * Window_ZhouGongList reads on first load; it reuses the static fields for its load-more requests.
 */
using BDFramework.UI;
using BDFramework.ScreenView;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

/// <summary>
/// 由UI工具自动生成, 请勿手动修改         
/// </summary>
[UI((int)WinEnum.ZhouGongJieMeng, "Windows/ZhouGongJieMeng")]
public class Window_ZhouGongJieMeng : AWindow
{
  [TransformPath("StatusBar")]
  public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("ReMen/item")]
    public Transform transform_item;

    [TransformPath("ReMen")]
    public Transform transform_list;

    /// <summary>
    /// Each child is a category button whose GameObject name must be a key of keyValuePairs.
    /// </summary>
    [TransformPath("Type")]
    public Transform transform_Type;

    [TransformPath("MengJing/JieMeng")]
    public UIMessageButton btn_jiemeng;

    [TransformPath("MengJing/Text")]
    public Text txt_jiemeng;


    /// <summary>
    /// Shared with Window_ZhouGongList. JieMengTypeId 1 means JieMengType holds a search keyword,
    /// and 2 means it holds a category name; the list page uses them to request later pages.
    /// </summary>
    public static string JieMengType;
    public static int JieMengTypeId;


    /// <summary>
    /// Maps a category button's name ("0" to "9") to the class string sent to jc/GetSonClassify. A
    /// button name outside these keys makes the indexer throw KeyNotFoundException on click.
    /// </summary>
    static Dictionary<string, string> keyValuePairs = new Dictionary<string, string>()
    {
        { "0","人物类"},
        {"1","动物类"},
        {"2","植物类"},
        {"3","物品类"},
        {"4","活动类"},
        { "5","生活类"},
        { "6","自然类"},
        { "7","鬼神类"},
        { "8","建筑类"},
        {"9","其他类"}
    };

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="path"></param>
    public Window_ZhouGongJieMeng(string path) : base(path)
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() => {
            CommonUtil.BackPage();
        });
    }

    /// <summary>
    /// 第一次加载数据
    /// </summary>
    public override void FirstLoadData()
    {
        // An empty keyword only shows a toast and stays on this page. Otherwise the keyword is
        // escaped for the form body and page 1 is requested.
        btn_jiemeng.AddClickEvent(() => {
            if (string.IsNullOrEmpty(txt_jiemeng.text))
            {
                CommonUtil.Toast("请输入解梦关键词");
                return;
            }
            JieMengTypeId = 1;
            JieMengType = txt_jiemeng.text;
            ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ZhouGongList", () =>
            {
                HttpHelper.instance.RequestPost("jc/SearchJieMeng", $"Keyword={Uri.EscapeDataString(txt_jiemeng.text)}&Page={1}");
            }, (api) =>
            {
                // The search reply is stored under jc/GetSonClassify, the key
                // Window_ZhouGongList.FirstLoadData reads. This lets search results and category
                // results open the list page the same way.
                NetMessage.AddDataManager("jc/GetSonClassify", api as ApiResult);
                return 0;
            });
        });
        // Reads the hot list from data cached under jc/GetHotJieMeng; this method sends no request
        // for it.
        List<ZhouGongJieMengModel> list = JsonMapper.ToObject<List<ZhouGongJieMengModel>>(NetMessage.GetDataManager<ApiResult>("jc/GetHotJieMeng", false).ReturnData);
        foreach (ZhouGongJieMengModel item in list)
        {
            Transform transform = GameObject.Instantiate<GameObject>(transform_item.gameObject).transform;
            transform.GetChild(0).GetComponent<Text>().text = item.JMMC;
            // Clicking an entry posts a jc/Browse call with its ID, then sets the title and WYLJ
            // link in UserData before opening WebviewPage.
            transform.GetComponent<UIMessageButton>().AddClickEvent(() => {
                HttpHelper.instance.RequestPost("jc/Browse", $"ID={item.ID}");
                UserData.instance.WebViewTitle = item.JMMC;
                UserData.instance.WebViewUrl = item.WYLJ;
                CommonUtil.NextPage("WebviewPage");
            });
            transform.gameObject.SetActive(true);
            transform.SetParent(transform_list, false);
        }

        for(int i=0;i< transform_Type.childCount; i++)
        {
            // The button's own name is passed as the click argument, so each handler gets its
            // category key from type rather than from the loop variable i.
            transform_Type.GetChild(i).GetComponent<UIMessageButton>().AddClickEvent((object type) => {
                JieMengTypeId = 2;
                JieMengType = keyValuePairs[type.ToString()];
                ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("ZhouGongList", () => {
                    HttpHelper.instance.RequestPost("jc/GetSonClassify", $"Class={JieMengType}&Page={1}");
                },(api) => {
                    NetMessage.AddDataManager("jc/GetSonClassify", api as ApiResult);
                    return 0;
                });
                
            }, transform_Type.GetChild(i).name);
        }
        base.FirstLoadData();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Destroy()
    {
      base.Destroy();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void Close()
    {
      base.Close();
    }

    /// <summary>
    /// Update
    /// </summary>
    public override void Update()
    {
      base.Update();
    }

}

/// <summary>
/// LitJson maps reply fields to these properties by name. JMMC is the label and web view title,
/// WYLJ the web view URL, and ID the value sent to jc/Browse.
/// </summary>
public class ZhouGongJieMengModel
{
    public int ID { get; set; }
    public string JMMC { get; set; }
    public string WYLJ { get; set; }
}
