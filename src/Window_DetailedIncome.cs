/*
 * Shows a paged list of balance entries. The screen view loads and shows window 74, and binds the
 * GetMyBalanceInfo reply so that each further page is parsed into CommissionDetailed rows and
 * appended by LoadDetailed. FirstLoadData renders the first page from cached data and treats
 * ReturnCode as the page count. While pages remain, LoadDetailed adds a load-more row; clicking it
 * posts the next page request, whose reply comes back through that binding. Pageindex and allPage
 * hold the shared paging state.
 */
using System.Collections.Generic;
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ScreenView;

[ScreenView("YueMingXiPage", false)]
public class ScreenView_YueMingXiPage : BDFramework.ScreenView.IScreenView
{
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        // 74 is the id in the UI attribute on Window_YueMingXiPage.
        UIManager.instance.UnLoadWindows(74);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows(74);
        if (IsLoadPage)
            UIManager.instance.ShowWindow(74);
        
        Debug.Log("进入  YueMingXiPage");
    }

    public void ScreenViewCodeBinding()
    {

        NetMessage.BlindCode("GetMyBalanceInfo", (obj) =>
        {
            var _res = (ApiResult)obj;
            Window_YueMingXiPage._thisPage.LoadDetailed(JsonMapper.ToObject<List<CommissionDetailed>>(_res.ReturnData));
        }, false);
    }

}

[UI(74, "Windows/YueMingXiPage")]
public class Window_YueMingXiPage : AWindow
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
    [TransformPath("ScrollView/Viewport/NoData")]
    public Transform transform_NoData;

    [TransformPath("ScrollView/Viewport/LoadMore")]
    public Transform transform_LoadMore;
    /// <summary>
    /// Set in Init so the static network handler can reach the live window.
    /// </summary>
    public static Window_YueMingXiPage _thisPage;
    int Pageindex;
    int allPage;
    /// <summary>
    /// Static, so the last result outlives the window instance; FirstLoadData falls back to it when
    /// the cache returns null.
    /// </summary>
    static ApiResult apiResult;
    
    public Window_YueMingXiPage(string path) : base(path)
    {
    }
    public override void Init()
    {
        _thisPage = this;
        base.Init();

        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
    }
    public override void FirstLoadData()
    {
        // Resets paging so that LoadDetailed treats this as the first page for its no-data check.
        Pageindex = 1;
        var _res = NetMessage.GetDataManager<ApiResult>("GetMyBalanceInfo", false);
        if (_res != null)
            apiResult = _res;
        // ReturnCode carries the total page count here. With 3, the load-more row appears after
        // pages 1 and 2 but not after page 3.
        allPage = apiResult.ReturnCode;
        LoadDetailed(JsonMapper.ToObject<List<CommissionDetailed>>(apiResult.ReturnData));
        base.FirstLoadData();
    }
    public void LoadDetailed(List<CommissionDetailed> list)
    {
        // The empty message is raised only on page 1; an empty later page just adds nothing.
        if (Pageindex == 1 && list.Count == 0)
            transform_NoData.gameObject.SetActive(true);
        foreach (var item in list)
        {
            Transform _tranf = Instantiate(transform_item);
            _tranf.GetChild(0).GetComponent<Text>().text = item.Remarks;
            _tranf.GetChild(1).GetComponent<Text>().text = item.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
            // The amount is colored and signed by IsAdd, so Commission 5 with IsAdd false shows
            // -5.
            _tranf.GetChild(3).GetComponent<Text>().text = $"<color=#{(item.IsAdd ? "3EE34A" : "E3443E")}>{(item.IsAdd ? "+" : "-")}{item.Commission}</color>";
            _tranf.gameObject.SetActive(true);
            _tranf.SetParent(transform_Content, false);
        }
        if (Pageindex < allPage)
        {
            Transform _tranf = Instantiate(transform_LoadMore);
            _tranf.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                // Removing the button first leaves a single load-more row, at the end, once the
                // next page's reply appends its rows.
                Destroy(_tranf.gameObject);
                Pageindex++;
                HttpHelper.instance.RequestPost("GetMyBalanceInfo", $"UId={UserData.instance.UserId}&Page={Pageindex}");
            });
            _tranf.gameObject.SetActive(true);
            _tranf.SetParent(transform_Content, false);
        }
    }
    public override void Destroy()
    {
        base.Destroy();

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
