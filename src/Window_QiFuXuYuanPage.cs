/*
 * Lists BlessTowerHelper.pleaseGodsRecords as rows cloned from a template under the scroll
 * content. The rows are built once in Init, after both bars get the saved skin color and the back
 * button is wired. Each row shows one of two buttons chosen by IsPray and opens the tribute record
 * when tapped. Every handler stores the record Id in BlessTowerHelper.PleaseGodId before calling
 * the helper.
 */
using UnityEngine;
using UnityEngine.UI;

using LitJson;
using BDFramework;
using BDFramework.UI;
using BDFramework.ScreenView;

[UnityEngine.Scripting.Preserve]
[UI((int)WinEnum.QiFuXuYuanPage, "Windows/QiFuXuYuanPage")]
public class Window_QiFuXuYuanPage : AWindow
{
    /// <summary>
    /// Listener on the NetData channel, used here only to publish the login-redirect error when
    /// UserId is 0.
    /// </summary>
    DataListenerService listener = DataListenerServer.Create("NetData");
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
    public Window_QiFuXuYuanPage(string path) : base(path) { }


    public override void Init()
    {
        base.Init();
        // SkinColor falls back to e81123 when none was saved, and both bars get the same color.
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(delegate
        {
            CommonUtil.BackPage();
        });
        LoadPleaseGodsRecords();
    }

    private void LoadPleaseGodsRecords()
    { 
        // Only records with GodCode above zero get a row. Each GodCode is used as a key into
        // DaoJiaoShenMingDic to fetch the displayed name.
        foreach(var i in BlessTowerHelper.pleaseGodsRecords.FindAll(n=>n.GodCode>0))
        {
            var go =  GameObject.Instantiate(transform_item);
            // Children are addressed by index: 3 is the name, 4 to 7 hold the value texts, and 8
            // and 9 are the two action buttons. Reordering the template's children breaks this
            // binding.
            go.GetChild(3).GetComponent<Text>().text = BlessTowerHelper.DaoJiaoShenMingDic[i.GodCode].name;
            go.GetChild(4).GetChild(0).GetComponent<Text>().text = i.Sincerity.ToString();
            go.GetChild(5).GetChild(0).GetComponent<Text>().text = i.AllDay.ToString();
            go.GetChild(6).GetChild(0).GetComponent<Text>().text = i.SustainDay.ToString();
            go.GetChild(7).GetChild(0).GetComponent<Text>().text = i.PleaseGodTime.ToString();
            // When IsPray is true, button 9 is shown; it sets IsFirstPray false and loads pray
            // records. Otherwise button 8 is shown; it sets IsFirstPray true. Exactly one of the
            // two ends up active.
            if(i.IsPray)
            {
                go.GetChild(9).GetComponent<UIMessageButton>().AddClickEvent(delegate
                {
                    BlessTowerHelper.IsFirstPray = false;
                    BlessTowerHelper.PleaseGodId = i.Id;
                    BlessTowerHelper.GetPrayRecords();
                });
                go.GetChild(9).gameObject.SetActive(true);
                go.GetChild(8).gameObject.SetActive(false);
            }
            else
            {
                go.GetChild(8).GetComponent<UIMessageButton>().AddClickEvent(delegate
                {
                    BlessTowerHelper.PleaseGodId = i.Id;
                    BlessTowerHelper.IsFirstPray = true;
                    // A UserId of 0 publishes an error keyed with BDLauncher.LoadDllExtraPath and
                    // skips the navigation.
                    if (UserData.instance.UserId == 0)
                    {
                        listener.SetData(string.Format("ErrorLogin{0}", BDLauncher.LoadDllExtraPath), new ApiResult { ReturnMessage = "跳转登录" }, true);
                        return;
                    }
                    ScreenViewManager.instance.MainLayer.BeginNavTo("XuYuanTianXiePage");
                });
                go.GetChild(8).gameObject.SetActive(true);
                go.GetChild(9).gameObject.SetActive(false);
            }
            go.GetComponent<UIMessageButton>().AddClickEvent(delegate
            {
                BlessTowerHelper.PleaseGodId = i.Id;
                BlessTowerHelper.GetTributeRecord();
            });
            go.gameObject.SetActive(true);
            // Passing false for worldPositionStays keeps the clone's local layout from the
            // template when it joins the content.
            go.SetParent(transform_Content, false);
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
