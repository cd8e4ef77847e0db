/*
 * Shows a master's comments in a paged scroll view. FirstLoadData resets to page 1 and hands the
 * "ds/GetMasterComment" result from NetMessage.GetDataManager to LoadDataPage. LoadDataPage clones
 * the Item template once per comment and appends each clone under Content. ReturnCode carries the
 * total page count, and while the current page is below it a LoadMore button is appended that
 * posts a request for the next page. The static _thisPage points to the most recently initialized
 * instance.
 */
using System.Collections.Generic;
using System.Text;
using BDFramework.UI;
using BDFramework;
using UnityEngine.UI;
using BDFramework.ScreenView;
using LitJson;
using UnityEngine;


[UI((int)WinEnum.DaShiPingLun, "Windows/DaShiPingLun")]
public class Window_DaShiPingLun : AWindow
{
    #region UI绑定属性
#pragma warning disable 0649

    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;
    [TransformPath("ScrollView/Viewport/Item")]
    public Transform transform_Item;
    [TransformPath("ScrollView/Viewport/LoadMore")]
    public Transform transform_LoadMore;

    public static Window_DaShiPingLun _thisPage;

    /// <summary>
    /// allPage holds the total page count from the last response; indexPage is the 1-based page
    /// last requested.
    /// </summary>
    int allPage = 0, indexPage=0;

#pragma warning restore 0649

    #endregion


    #region 面板事件生命周期
    public Window_DaShiPingLun(string path) : base(path)
    {

    }

    public override void Init()
    {
        base.Init();
        _thisPage = this;

        // Both bars use the skin color saved in PlayerPrefs, falling back to "e81123" when none is
        // stored.
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
    }

    public override void FirstLoadData()
    {
        // Reset to page 1 before loading so the LoadMore check starts from the first page.
        indexPage = 1;
        LoadDataPage(NetMessage.GetDataManager<ApiResult>("ds/GetMasterComment", false));
        base.FirstLoadData();
    }

    public void LoadDataPage(ApiResult apiResult)
    {
        // ReturnCode is read as the total number of pages, not as a status.
        allPage = apiResult.ReturnCode;
        List<LC_V_Master_Comment> jsonDatas = JsonMapper.ToObject<List<LC_V_Master_Comment>>(apiResult.ReturnData);
        foreach (LC_V_Master_Comment o in jsonDatas)
        {
            // The clone's first child holds the avatar, nickname, time and purchased question type
            // at child indices 0 to 3, and its second child holds the comment text.
            Transform transform = GameObject.Instantiate(transform_Item);
            CommonUtil.ShowHead(o.HeadIcon, o.UserId.ToString(), transform.GetChild(0).GetChild(0).GetComponent<RoundedRawImage>());
            transform.GetChild(0).GetChild(1).GetComponent<Text>().text = o.NickName;
            transform.GetChild(0).GetChild(2).GetComponent<Text>().text = o.CreateTime.ToString("yyyy年MM月dd日 HH:mm");
            transform.GetChild(0).GetChild(3).GetComponent<Text>().text = string.Format("购买：{0}", o.QuestionType);
            transform.GetChild(1).GetComponent<Text>().text = o.Comment;

            transform.gameObject.SetActive(true);
            // Passing false keeps the clone's local layout relative to Content instead of its
            // world position.
            transform.SetParent(transform_Content, false);
        }

        // Example: with ReturnCode 3 and indexPage 1, a LoadMore button is appended; once
        // indexPage reaches 3, no further button is added.
        if (indexPage < allPage)
        {
            Transform transform = GameObject.Instantiate(transform_LoadMore);
            transform.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                // The button destroys itself before the page advances, so each click requests one
                // new page.
                GameObject.Destroy(transform.gameObject);
                indexPage++;
                HttpHelper.instance.RequestPost("ds/GetMasterComment", string.Format("MasterId={0}&Page={1}", MasterHelper.DaShiDetail.MasterId, indexPage), null);
            });

            transform.gameObject.SetActive(true);
            transform.SetParent(transform_Content, false);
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
    #endregion
}
