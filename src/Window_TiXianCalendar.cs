/*
 * Shows the user's commission withdrawal records. Init colours the bars from the saved skin
 * colour, fills in name and phone, and posts "tg/GetCommissionTakeRecord". The reply reaches
 * HandleTiXianJiLu through ScreenView_TiXianCalendar's binding, which uses the static _thisPage.
 * On success the handler shows the money totals from UserData.userMyMoney and clones a hidden Item
 * row for each record under Content.
 */
using System.Collections.Generic;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[UI((int)WinEnum.TiXianCalendar, "Windows/TiXianCalendar")]
public class Window_TiXianCalendar : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton button_back;

    [TransformPath("userinfo/name")]
    public Text text_name;
    [TransformPath("userinfo/phone")]
    public Text text_phone;

    [TransformPath("moneyinfo/txnum")]
    public Text text_txnum;
    [TransformPath("moneyinfo/yjnum")]
    public Text text_yjnum;

    #region 成员变量
    private Color skinColor;
    #endregion

    #region 类规范函数 Init Destroy Close Update
    public Window_TiXianCalendar(string path) : base(path) { }
    /// <summary>
    /// Set in Init so the screen view's listener can reach the live window. It holds the most
    /// recently initialised instance.
    /// </summary>
    public static Window_TiXianCalendar _thisPage;

    public override void Init()
    {
        // This is assigned before the request is posted, so a reply can never find _thisPage unset
        // for this window.
        _thisPage = this;
        base.Init();
        // With no saved SkinColor, the hex string given here is used instead.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        button_back.AddClickEvent(ClickBack);
        text_name.text = string.Format("昵称：{0}", UserData.instance.NickName);
        text_phone.text = string.Format("手机号：{0}", UserData.instance.Telephone);
        // Called last in Init, after the texts and events are set.
        GetTiXianJiLu();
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

    #region 自己的函数
    private void ClickBack(object obj)
    {
        CommonUtil.BackPage();
    }

    private void GetTiXianJiLu()
    {
        HttpHelper.instance.RequestPost("tg/GetCommissionTakeRecord", string.Format("UId={0}", UserData.instance.UserId));
    }

    public void HandleTiXianJiLu(ApiResult data)
    {
        switch (data.ReturnCode)
        {
            case 0:
                List<Takecommissionrecord> result = JsonMapper.ToObject<List<Takecommissionrecord>>(data.ReturnData);
                // These totals come from UserData.userMyMoney, which
                // Window_TuiGuangPage.FirstLoadData fills. For example, FrozenTeamMoney 5 plus
                // FrozenMoney 10 shows 15.
                text_txnum.text = string.Format("{0}", UserData.instance.userMyMoney.FrozenTeamMoney+ UserData.instance.userMyMoney.FrozenMoney);
                text_yjnum.text = UserData.instance.userMyMoney.CanMoney.ToString();
                Transform content = this.Transform.Find("ScrollView/Viewport/Content");
                Transform ItemPrefab = this.Transform.Find("ScrollView/Viewport/Item");
                // The Item template stays inactive, and each clone is activated. Rows already
                // under Content are not removed, so each call appends.
                ItemPrefab.gameObject.SetActive(false);
                for (int i = 0; i < result.Count; i++)
                {
                    Transform item = GameObject.Instantiate(ItemPrefab);
                    item.gameObject.SetActive(true);
                    item.SetParent(content, false);
                    // Status 0 or 1 labels the row as a withdrawal request and 3 as settled. Any
                    // other status, such as 2, keeps the prefab's own title text.
                    if (result[i].Status == 0 || result[i].Status == 1)
                    {
                        item.Find("title").GetComponent<Text>().text = string.Format("申请提现：{0}", result[i].Money);
                    }
                    if (result[i].Status == 3)
                    {
                        item.Find("title").GetComponent<Text>().text = string.Format("已结算：{0}", result[i].Money);
                    }
                    item.Find("date").GetComponent<Text>().text = result[i].HandleTime;
                }
                // An empty list adds no rows and turns on the NoData object instead.
                if (result.Count == 0)
                {
                    this.Transform.Find("ScrollView/Viewport/NoData").gameObject.SetActive(true);
                }
                break;
            // Any non-zero ReturnCode only shows ReturnMessage as a toast and leaves the window
            // unchanged.
            default:
                CommonUtil.Toast(data.ReturnMessage);
                break;
        }
    }

    #endregion
}
