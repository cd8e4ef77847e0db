/*
 * Shows a paged ZhouGongList. FirstLoadData takes the first page cached under jc/GetSonClassify
 * and treats its ReturnCode as the page count. LoadData appends item buttons plus a load-more
 * button while pages remain. Later pages arrive through ScreenView_ZhouGongList's binding, which
 * calls LoadData on the static _page instance. The mode and query for those requests come from
 * Window_ZhouGongJieMeng's static fields.
 */
using BDFramework.UI;
using BDFramework.ScreenView;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 由UI工具自动生成, 请勿手动修改         
/// </summary>
[UI((int)WinEnum.ZhouGongList, "Windows/ZhouGongList")]
public class Window_ZhouGongList : AWindow
{
  [TransformPath("StatusBar")]
  public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("ScrollView/Viewport/Item")]
    public Transform transform_item;
    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;

    [TransformPath("ScrollView/Viewport/LoadMore")]
    public Transform transform_LoadMore;

    /// <summary>
    /// PageIndex is the last page requested, starting at 1. AllPage is the total page count taken
    /// from ReturnCode.
    /// </summary>
    int PageIndex;

    int AllPage;

    /// <summary>
    /// Set in Init so the screen view's reply handlers can reach the open window. It keeps pointing
    /// at the last instance that ran Init.
    /// </summary>
    public static Window_ZhouGongList _page;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="path"></param>
    public Window_ZhouGongList(string path) : base(path)
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        _page = this;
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
        //判断当前页码是否大于总页码 如果小于 则显示加载更多按钮
        PageIndex = 1;
        var api = NetMessage.GetDataManager<ApiResult>("jc/GetSonClassify", false);
        // ReturnCode is read here as the total number of pages, not as a status.
        AllPage = api.ReturnCode;
        var list = JsonMapper.ToObject<List<ZhouGongJieMengModel>>(api.ReturnData);
        LoadData(list);
        base.FirstLoadData();
    }

    public void LoadData(List<ZhouGongJieMengModel> list)
    {
        foreach (ZhouGongJieMengModel item in list)
        {
            Transform transform = GameObject.Instantiate<GameObject>(transform_item.gameObject).transform;
            transform.GetChild(0).GetComponent<Text>().text = item.JMMC;
            transform.GetComponent<UIMessageButton>().AddClickEvent(() => {
                HttpHelper.instance.RequestPost("jc/Browse", $"ID={item.ID}");
                UserData.instance.WebViewTitle = item.JMMC;
                UserData.instance.WebViewUrl = item.WYLJ;
                CommonUtil.NextPage("WebviewPage");
            });
            transform.gameObject.SetActive(true);
            transform.SetParent(transform_Content, false);
        }
        // Example with AllPage 3: pages 1 and 2 each end with a load-more button, and page 3 gets
        // none since 3 < 3 is false. An AllPage of 0 or 1 never shows the button.
        if (PageIndex < AllPage)
        {
            Transform LoadMore = GameObject.Instantiate<Transform>(transform_LoadMore);
            LoadMore.GetComponent<UIMessageButton>().AddClickEvent(() => {
                // The button destroys itself before requesting. The next button, if any, is then
                // added after the newly appended items.
                GameObject.Destroy(LoadMore.gameObject);
                PageIndex++;
                // Mode 1 repeats the keyword search with the escaped keyword. Any other mode
                // requests the next page of the category held in JieMengType.
                if (Window_ZhouGongJieMeng.JieMengTypeId == 1)
                {
                    HttpHelper.instance.RequestPost("jc/SearchJieMeng", $"Keyword={System.Uri.EscapeDataString(Window_ZhouGongJieMeng.JieMengType)}&Page={PageIndex}");
                }
                else
                {
                    HttpHelper.instance.RequestPost("jc/GetSonClassify", $"Class={Window_ZhouGongJieMeng.JieMengType}&Page={PageIndex}");
                }
            });
            LoadMore.gameObject.SetActive(true);
            LoadMore.SetParent(transform_Content, false);
        }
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
