/*
 * Yuanbao history screen. Init colours the bars from the saved skin colour, wires the back button
 * and posts GetIntegralDetailed with the user id. The reply reaches HandleYuanBaoDetailed through
 * the GetIntegralDetailed binding in ScreenView_YuanBaoMingXi and the static _thisPage. On
 * success, each YuanBaoMingXiBean becomes a clone of the ScrollView Item row placed under Content.
 * Any other code shows ReturnMessage as a toast.
 */
using System.Collections.Generic;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.YuanBaoMingXi, "Windows/YuanBaoMingXi")]
public class Window_YuanBaoMingXi : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    public static Window_YuanBaoMingXi _thisPage;

    public Window_YuanBaoMingXi(string path) : base(path)
    {
    }
    public override void Init()
    {
        // Set before the request is posted so the reply handler can find this window.
        _thisPage = this;
        base.Init();

        // Both bars read the SkinColor preference separately, falling back to e81123.
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        GetYuanBaoDetailed();
    }
    private void GetYuanBaoDetailed()
    {
        HttpHelper.instance.RequestPost("GetIntegralDetailed", string.Format("UId={0}", UserData.instance.UserId));
    }
    public void HandleYuanBaoDetailed(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                List<YuanBaoMingXiBean> model = LitJson.JsonMapper.ToObject<List<YuanBaoMingXiBean>>(data.ReturnData);
                Transform Content = this.Transform.Find("ScrollView/Viewport/Content");
                Transform Item = this.Transform.Find("ScrollView/Viewport/Item");
                for (int i = 0; i < model.Count; i++)
                {
                    // Rows are appended, and rows already under Content are not cleared first.
                    Transform GameObj = GameObject.Instantiate(Item);
                    GameObj.gameObject.SetActive(true);
                    GameObj.SetParent(Content, false);
                    GameObj.Find("detail").GetComponent<Text>().text = model[i].Remarks;
                    GameObj.Find("date").GetComponent<Text>().text = model[i].CreateTime;
                    // IsAdd picks colour 3EE34A with a plus sign, or E3443E with a minus sign. For
                    // example, Integral 50 with IsAdd false shows -50 in E3443E.
                    GameObj.Find("num").GetComponent<Text>().text = string.Format("<color=#{0}>{1}{2}</color>", model[i].IsAdd ? "3EE34A" : "E3443E", model[i].IsAdd ? "+" : "-", model[i].Integral);
                }
                break;
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    // 销毁这个窗口
    public override void Destroy()
    {
        // These overrides only delegate to AWindow.
        base.Destroy();
    }

    // 关闭窗口
    public override void Close()
    {
        base.Close();
    }

    // 窗口刷新
    public override void Update()
    {
        base.Update();
    }
}
