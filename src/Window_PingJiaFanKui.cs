/*
 * Rating window, UI id 12, for the order in MasterHelper.NowChatRoom. Three rows of star buttons
 * set the quality, attitude and speed scores, a text field takes the comment, and Commit posts
 * everything to ds/MasterComment. Each star passes its child index to its row's handler, which
 * stores the index and relights the row. The reply is handled in ScreenView_PingJiaFanKui.
 */
using BDFramework.UI;
using BDFramework.ResourceMgr;
using UnityEngine;
using UnityEngine.UI;

[UI(12, "Windows/PingJiaFanKui")]
public class Window_PingJiaFanKui : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("ZhiLiang/pingfen")]
    public Transform ZhiLiang_pingfen;

    [TransformPath("TaiDu/pingfen")]
    public Transform TaiDu_pingfen;

    [TransformPath("SuDu/pingfen")]
    public Transform SuDu_pingfen;

    [TransformPath("Detail")]
    public InputField input_detail;

    [TransformPath("Detail/Num")]
    public Text text_num;

    [TransformPath("Commit")]
    public UIMessageButton Commit;

    /// <summary>
    /// Chosen star index per row, counted from 0, and -1 until a star is tapped. The index is sent
    /// as the score, so the third star sends 2.
    /// </summary>
    int ZhiLiangNum = -1;
    int TaiDuNum = -1;
    int SuDuNum = -1;

    public Window_PingJiaFanKui(string path) : base(path)
    {
    }

    public override void Init()
    {
        base.Init();
        //入口
        #region   << 00 >>
        var c = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = c;
        TitleBar.color = c;
        // Commit is tinted with the same skin colour, which is read once into c.
        Commit.GetComponent<Image>().color = c;
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        input_detail.onValueChanged.AddListener(DetailValueChange);

        Commit.AddClickEvent(ClickCommit);
        #endregion

        Debug.LogError("___" + ZhiLiang_pingfen.childCount);
        // Each star's click message is its child index, which ClickZhiLiang casts back to int.
        for (int i = 0; i < ZhiLiang_pingfen.childCount; i++)
        {
            var btn = ZhiLiang_pingfen.GetChild(i).GetComponent<UIMessageButton>();
            btn.AddClickEvent(ClickZhiLiang, i);
        }

        for (int i = 0; i < TaiDu_pingfen.childCount; i++)
        {
            var btn = TaiDu_pingfen.GetChild(i).GetComponent<UIMessageButton>();
            btn.AddClickEvent(ClickTaiDu, i);
        }

        for (int i = 0; i < SuDu_pingfen.childCount; i++)
        {
            var btn = SuDu_pingfen.GetChild(i).GetComponent<UIMessageButton>();
            btn.AddClickEvent(ClickSuDu, i);
        }

        // This second Commit handler does the submit.
        Commit.AddClickEvent(() =>
        {
            // Checks run in the order attitude, speed, quality, comment, and only the first
            // missing item is toasted. This code only requires the comment to be non-empty.
            if (TaiDuNum == -1)
            {
                CommonUtil.Toast("请选择态度评分！");
                return;
            }
            if (SuDuNum == -1)
            {
                CommonUtil.Toast("请选择速度评分！");
                return;
            }
            if (ZhiLiangNum == -1)
            {
                CommonUtil.Toast("请选择质量评分！");
                return;
            }
            if (string.IsNullOrEmpty(input_detail.text))
            {
                CommonUtil.Toast("请输入评论信息！");
                return;
            }
            // TaiDuNum is sent as ScoreAttitude, SuDuNum as ScoreReply and ZhiLiangNum as
            // ScoreQuality. The comment is escaped so an & or = in it can't break the body.
            MonoSingleton<HttpHelper>.instance.RequestPost("ds/MasterComment", $"UId={UserData.instance.UserId}&OrderNumber={MasterHelper.NowChatRoom.OrderNumber}&Comment={System.Uri.EscapeDataString(input_detail.text)}&ScoreAttitude={TaiDuNum}&ScoreReply={SuDuNum}&ScoreQuality={ZhiLiangNum}");
        });
    }

    void ClickZhiLiang(object _Message)
    {
        ZhiLiangNum = (int)_Message;
        for (int i = 0; i < ZhiLiang_pingfen.childCount; i++)
        {
            // Stars up to and including the chosen index get xing_liang and the rest get xing_hui.
            // For example, with five stars and index 2, stars 0 to 2 are lit and 3 to 4 are grey.
            if (i <= ZhiLiangNum)
            {
                ZhiLiang_pingfen.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
            }
            else
            {
                ZhiLiang_pingfen.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_hui");
            }
        }
    }

    void ClickTaiDu(object _Message)
    {
        // Same relighting as ClickZhiLiang, for the attitude row.
        TaiDuNum = (int)_Message;
        for (int i = 0; i < TaiDu_pingfen.childCount; i++)
        {
            if (i <= TaiDuNum)
            {
                TaiDu_pingfen.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
            }
            else
            {
                TaiDu_pingfen.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_hui");
            }
        }
    }

    void ClickSuDu(object _Message)
    {
        // Same relighting as ClickZhiLiang, for the speed row.
        SuDuNum = (int)_Message;
        for (int i = 0; i < SuDu_pingfen.childCount; i++)
        {
            if (i <= SuDuNum)
            {
                SuDu_pingfen.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
            }
            else
            {
                SuDu_pingfen.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_hui");
            }
        }
    }

    void DetailValueChange(string content)
    {
        // Shows the current character count over 140, for example "12/140". The label only reports
        // the length and does not cut the text.
        text_num.text = content.Length + "/140";
    }

    void ClickCommit(object _Message)
    {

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
