/*
 * Runs the interactive Q&A page. Init requests hot-question page 1, and each reply comes back
 * through ScreenView_HuDongWenDa into DsGetQuestions. That method destroys the previous rows and
 * clones the WenDa template once per question. The change button cycles through pages using the
 * count MasterHelper.AllPage received with the last reply. The three category buttons clear
 * MasterHelper's question state and navigate to WenDaTiWen after loading that category's
 * questions.
 */
using System.Collections.Generic;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ScreenView;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using LitJson;

[UI((int)WinEnum.HuDongWenDa, "Windows/HuDongWenDa")]
/// <summary>
/// 互动问答
/// </summary>
public class Window_HuDongWenDa : AWindow
{
    #region UGUI属性声明
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("ScrollView/Viewport/Content/HunLian")]
    public UIMessageButton btn_hunlian;

    [TransformPath("ScrollView/Viewport/Content/ShiYe")]
    public UIMessageButton btn_shiye;

    [TransformPath("ScrollView/Viewport/Content/ShengHuo")]
    public UIMessageButton btn_shenghuo;

    [TransformPath("ScrollView/Viewport/Content/ReMen/change")]
    public UIMessageButton btn_change;

    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;

    /// <summary>
    /// This is the template row. It is cloned for each hot question, and its children are addressed
    /// by index 0, 1, 3 and 4.
    /// </summary>
    [TransformPath("ScrollView/Viewport/Content/WenDa")]
    public Transform transform_WenDa;
    #endregion UGUI属性声明

    // 当前界面类
    public static Window_HuDongWenDa _thisPage;

    // 当前热问热答页码
    int _HotPage=1;

    /// <summary>
    /// This tracks only the cloned rows, so they can be destroyed before the next page is shown.
    /// The template itself is never added.
    /// </summary>
    List<Transform> hotList = new List<Transform>();

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="path">AB包路径</param>
    public Window_HuDongWenDa(string path) : base(path)
    {
    }

    public override void Init()
    {
        //执行基类window里面的init（）
        base.Init();

        // This is assigned before the first hot-question request is sent, so the reply handler can
        // find this instance.
        _thisPage = this;
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() =>
        {
            //返回上一个界面
            CommonUtil.BackPage();
        });

        // The boxed integer becomes GetQuestion's _Message and is used as the question type id: 1,
        // 2 or 3.
        btn_hunlian.AddClickEvent(GetQuestion, 1);
        btn_shiye.AddClickEvent(GetQuestion, 2);
        btn_shenghuo.AddClickEvent(GetQuestion, 3);

        btn_change.AddClickEvent(() =>
        {
            // The page wraps around. With AllPage = 3, pages go 2, 3, then back to 1. If AllPage
            // is 0 or less, every click requests page 1.
            if (_HotPage >= MasterHelper.AllPage)
                _HotPage = 1;
            else
                _HotPage++;

            // The new page's rows replace the old ones only when the reply reaches DsGetQuestions.
            MonoSingleton<HttpHelper>.instance.RequestPost("ds/GetHotQuestions", string.Format("Page={0}", _HotPage));
        });

        // Page 1 is requested on every Init.
        MonoSingleton<HttpHelper>.instance.RequestPost("ds/GetHotQuestions", string.Format("Page={0}", _HotPage));
    }

    internal void DsGetQuestions(List<LC_T_Master_Question> list)
    {
        // Earlier clones are destroyed first, so repeated replies never stack rows.
        for (int i = 0; i < hotList.Count; i++)
        {
            GameObject.Destroy(hotList[i].gameObject);
        }
        hotList.Clear();

        foreach (var item in list)
        {
            // Each item gets a fresh clone. An empty list leaves the page with no rows.
            var questionItem = GameObject.Instantiate(transform_WenDa);
            // Child 1 holds the title, child 0 the icon from the "PicZiXun" sprite set, and child
            // 3 the count of users who have tried it.
            questionItem.GetChild(1).GetComponent<Text>().text = item.Title;
            questionItem.GetChild(0).GetComponent<Image>().GetComponent<Image>().sprite = BResources.LoadSprite("PicZiXun", item.Icon);
            questionItem.GetChild(3).GetComponent<Text>().text = string.Format("{0}人已测", item.Heat);
            // Each iteration captures its own item, so every row's button passes its own Id and
            // QTypeId.
            questionItem.GetChild(4).GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                MasterHelper.QId = item.Id;
                MasterHelper.QTypeId = item.QTypeId;
                MasterHelper.ToChooseDaShi(2);
            });
            // Clones are activated explicitly, so they show even if the template's active state is
            // off.
            questionItem.gameObject.SetActive(true);
            // Passing false keeps the clone's local layout values. New rows are appended after the
            // existing children of the content node.
            questionItem.SetParent(transform_Content, false);
            hotList.Add(questionItem);
        }
    }

    void GetQuestion(object _Message)
    {
        // _Message is the boxed int from the category button, so this cast relies on an int having
        // been passed.
        MasterHelper.QTypeId = (int)_Message;
        // QId of -1 and an empty Question reset any previous selection, unlike the hot-question
        // rows, which set a real Id.
        MasterHelper.QId = -1;
        MasterHelper.Question = string.Empty;
        // Navigation goes to WenDaTiWen. Loading the category's questions and handling the reply
        // are both delegated to MasterHelper.ReceiveDsGetQuestions.
        ScreenViewManager.instance.MainLayer.BeginNavToLoadApi("WenDaTiWen", () => {
            MonoSingleton<HttpHelper>.instance.RequestPost("ds/GetQuestions", string.Format("QTypeId={0}", _Message));
        }, (obj) => {
            // 回调
            return MasterHelper.ReceiveDsGetQuestions(obj);
        });
    }

    /// <summary>
    /// 销毁释放
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
    }

    /// <summary>
    /// 关闭销毁
    /// </summary>
    public override void Close()
    {
        base.Close();
    }

    public override void Update()
    {
        base.Update();
    }
}
