/*
 * Withdrawal screen with two tabs: a free amount taken from CanMoney and a fixed team reward
 * derived from TeamSpend. Init paints the skin colour, computes teamMoney and wires the buttons.
 * Each confirm button opens a PopupWindow whose Sure button calls CommissionTake with 1 (team) or
 * 2 (amount). CommissionTake sets a PayCallBack and posts tg/CommissionTake, and
 * HandleCommissionTake takes the reply and updates UserData and the labels. The reply handler
 * reads input_yue.text and teamMoney again at that point, not values saved when the request was
 * sent.
 */
using BDFramework.UI;
using BDFramework.ResourceMgr;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using BDFramework.Net;

[UI((int)WinEnum.YongJinTixian, "Windows/YongJinTixian")]
public class Window_YongJinTixian : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton button_back;

    [TransformPath("yue/Text")]
    public Text text_yongjin;
    [TransformPath("team/Text")]
    public Text text_team;

    [TransformPath("teamtixian")]
    public UIMessageButton btn_team;
    [TransformPath("yuetixian")]
    public UIMessageButton btn_yue;
    [TransformPath("teamFragment")]
    public Image img_teamFragment;
    [TransformPath("yueFragment")]
    public Image img_yueFragment;

    [TransformPath("yueFragment/money")]
    public InputField input_yue;
    [TransformPath("teamFragment/money/Text")]
    public Text txt_team;
    [TransformPath("teamFragment/sure")]
    public UIMessageButton btn_team_sure;
    [TransformPath("yueFragment/sure")]
    public UIMessageButton btn_yue_sure;

    [TransformPath("line")]
    public Transform transform_Line;

    private Color skinColor;
    private int teamMoney;
    public static Window_YongJinTixian _thisPage;

    public Window_YongJinTixian(string path) : base(path)
    {   
    }
    
    public override void Init()
    {
        // Stored first, so the static reference exists before anything else in Init runs.
        _thisPage = this;
        base.Init();
        // Uses the saved SkinColor hex, falling back to e81123 when none is stored.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        transform_Line.GetComponent<Image>().color = skinColor;

        // The cast applies to TeamSpend alone before the integer division, so the reward is 20000
        // per whole 500000. For example, 1234567.8 becomes 1234567, then 2, then 40000, and
        // anything below 500000 gives 0.
        teamMoney = (int)UserData.instance.userMyMoney.TeamSpend / 500000 * 20000;
        // A zero reward disables the team confirm button and shows the no-reward text instead of
        // an amount.
        if(teamMoney == 0){
            txt_team.text="当前没有团队奖励";
            btn_team_sure.interactable=false;
        }else{
            txt_team.text=teamMoney.ToString();
            btn_team_sure.interactable=true;
        }

        btn_team_sure.GetComponent<RoundedRawImage>().color=skinColor;
        btn_yue_sure.GetComponent<RoundedRawImage>().color=skinColor;

        button_back.AddClickEvent(ClickBack);
        btn_team.AddClickEvent(ClickTeam);
        btn_yue.AddClickEvent(ClickYue);
        btn_team_sure.AddClickEvent(ClickTeamSure);
        btn_yue_sure.AddClickEvent(ClickTixianSure);

        btn_yue.GetComponent<Text>().color=skinColor;
        text_yongjin.text=string.Format("<color=#E85757>{0}</color>",UserData.instance.userMyMoney.CanMoney);
        text_team.text=string.Format("<color=#E85757>{0}</color>",teamMoney);
    }
     
    private void ClickTeamSure(object _Message)
    {
        // Clones the PrefabCommon PopupWindow under this window, keeping local layout. Cancel only
        // destroys the popup, while Sure sends the team withdrawal and then destroys it.
        GameObject popupWindow = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "PopupWindow"));
        popupWindow.SetActive(true);
        popupWindow.transform.SetParent(this.Transform, false);
        popupWindow.transform.Find("BG/Content").GetComponent<Text>().text = string.Format("<color=#000000><size=30>尊敬的【{0}】确认提现{1}元吗？请核对后点击确定</size></color>", UserData.instance.NickName, teamMoney);
        popupWindow.transform.Find("BG/Function/Cancel").GetComponent<UIMessageButton>().AddClickEvent((s) =>
        {
            GameObject.Destroy(popupWindow);
        });
        popupWindow.transform.Find("BG/Function/Sure").GetComponent<UIMessageButton>().AddClickEvent((s) =>
        {
            CommissionTake(1);
            GameObject.Destroy(popupWindow);

        });
    }

    private void ClickBack(object obj){
        CommonUtil.BackPage();
    }

    private void ClickTeam(object obj){
        // Slides the underline to x=180 over 0.3 s, colours the team label with the skin colour,
        // blacks out the other label and shows only the team fragment. ClickYue mirrors this at
        // -180.
        transform_Line.DOLocalMoveX(180, 0.3f);
        btn_team.GetComponent<Text>().color=skinColor;
        btn_yue.GetComponent<Text>().color=CommonUtil.HexToColor("000000");
        img_teamFragment.gameObject.SetActive(true);
        img_yueFragment.gameObject.SetActive(false);
    }

    private void ClickYue(object obj){
        transform_Line.DOLocalMoveX(-180, 0.3f);
        btn_yue.GetComponent<Text>().color=skinColor;
        btn_team.GetComponent<Text>().color=CommonUtil.HexToColor("000000");
        img_teamFragment.gameObject.SetActive(false);
        img_yueFragment.gameObject.SetActive(true);
    }

    private void ClickTixianSure(object obj){
        // Checks run in order: empty text, parse, minimum, then balance.
        if(string.IsNullOrEmpty(input_yue.text)){
            CommonUtil.Toast("请输入金额");return;
        }
        decimal money=decimal.Parse(input_yue.text);
        // Compared as decimal, so 99.5 is rejected and 100 passes. An amount equal to CanMoney is
        // allowed, because only a larger one is rejected.
        if(money<100){
            CommonUtil.Toast("每次提现不可小于100");return;
        }
        if(money>UserData.instance.userMyMoney.CanMoney){
            CommonUtil.Toast("您的余额不足，不可提现");return;
        }

        GameObject popupWindow = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "PopupWindow"));
        popupWindow.SetActive(true);
        popupWindow.transform.SetParent(this.Transform, false);
        // Shows the balance that would remain, for example CanMoney 350 minus 100 gives 250.
        // CanMoney itself is not changed here.
        popupWindow.transform.Find("BG/Content").GetComponent<Text>().text = string.Format("<color=#000000><size=30>尊敬的【{0}】提现后剩余{1}元，请核对后点击确定</size></color>", UserData.instance.NickName, UserData.instance.userMyMoney.CanMoney-money);
        popupWindow.transform.Find("BG/Function/Cancel").GetComponent<UIMessageButton>().AddClickEvent((_Message) =>
        {
            GameObject.Destroy(popupWindow);
        });
        popupWindow.transform.Find("BG/Function/Sure").GetComponent<UIMessageButton>().AddClickEvent((_Message) =>
        {
            CommissionTake(2);
            GameObject.Destroy(popupWindow);

        });
    }
    /// <summary>
    /// Type 1 posts teamMoney with T=2, and any other type posts the raw input text with T=0.
    /// Before posting, each branch replaces NetMessageProcessing.PayCallBack with a closure that
    /// adds the same amount to the matching frozen balance. The closure reads the field or input
    /// text when it runs, not when it is set.
    /// </summary>
    private void CommissionTake(int type){
        if(type==1){
            NetMessageProcessing.instance.PayCallBack=()=>{
                UserData.instance.userMyMoney.FrozenTeamMoney+=teamMoney;
            };
            HttpHelper.instance.RequestPost("tg/CommissionTake",string.Format("UId={0}&Money={1}&T=2",UserData.instance.UserId,teamMoney),null);
        }else{
            NetMessageProcessing.instance.PayCallBack=()=>{
                UserData.instance.userMyMoney.FrozenMoney+=decimal.Parse(input_yue.text);
            };
            HttpHelper.instance.RequestPost("tg/CommissionTake",string.Format("UId={0}&Money={1}&T=0",UserData.instance.UserId,input_yue.text),null);
        }
    }

    public void HandleCommissionTake(ApiResult data){
        // The server message is toasted for every return code.
        CommonUtil.Toast(data.ReturnMessage);
        if(data.ReturnCode==0 || data.ReturnCode==2){
            //查询可提现和团队
            NetMessageProcessing.instance.ApiMsgCallBack=(object obj)=>{
                NetMessage.AddDataManager("tg/GetSpreadInfo",((ApiResult)obj).ReturnData);
                NetMessageProcessing.instance.ApiMsgCallBack=null;
            };
            HttpHelper.instance.RequestPost("tg/GetSpreadInfo",string.Format("UId={0}",UserData.instance.UserId),null);
        }
        if(data.ReturnCode==0){
            // AllMoney drops by the amount still in the input field and is copied to Commission.
            // ReturnData is parsed as the new CanMoney.
            UserData.instance.userMyMoney.AllMoney-=decimal.Parse(input_yue.text);
            UserData.instance.Commission=UserData.instance.userMyMoney.AllMoney;
            UserData.instance.userMyMoney.CanMoney=decimal.Parse(data.ReturnData);
            text_yongjin.text=string.Format("<color=#E85757>{0}</color>",UserData.instance.userMyMoney.CanMoney);
        }else if(data.ReturnCode==2){
            // ReturnData is the new TeamSpend. The old teamMoney is added to FrozenTeamMoney
            // before teamMoney is recomputed with the formula used in Init, so TeamSpend 600000
            // then gives 20000.
            UserData.instance.userMyMoney.TeamSpend=decimal.Parse(data.ReturnData);
            UserData.instance.userMyMoney.FrozenTeamMoney+=teamMoney;
            teamMoney = (int)UserData.instance.userMyMoney.TeamSpend / 500000 * 20000;
            text_team.text=string.Format("<color=#E85757>{0}</color>",teamMoney);

            if(teamMoney == 0){
                txt_team.text="当前没有团队奖励";
                btn_team_sure.interactable=false;
            }else{
                txt_team.text=teamMoney.ToString();
                btn_team_sure.interactable=true;
            }
        }
    }

    // 销毁这个窗口
    public override void Destroy()
    {
        // These overrides only delegate to AWindow and add no window-specific work.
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
