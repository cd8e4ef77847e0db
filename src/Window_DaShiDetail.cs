/*
 * Fills a master's profile page from MasterHelper.DaShiDetail in a single Init pass. That pass
 * loads the header, ratings, skill tags, up to three reviews and the priced services, and wires
 * every button and toggle. Private fields carry the user's choices between handlers: PriceId is
 * picked by a service toggle and used by the order button, and money is set by the preset toggles
 * or the input field and checked by the reward dialog. IsFirstFollow stops the initial follow
 * state from sending a request, and DsFollowMaster later applies the server's follow id to the
 * toggle.
 */
using BDFramework;
using BDFramework.UI;
using System;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;

/// <summary>
/// 大师详情界面
/// </summary>
[UI(11, "Windows/DaShiDetail")]
public class Window_DaShiDetail : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("TitleBar/title")]
    public Text text_title;

    [TransformPath("ScrollView/Scrollbar")]
    public Scrollbar scrollbar;

    [TransformPath("ScrollView/Viewport/Content/Top/HeadIcon")]
    public RoundedRawImage img_HeadIcon;
    [TransformPath("ScrollView/Viewport/Content/Top/DengJi")]
    public Text txt_DengJi;
    [TransformPath("ScrollView/Viewport/Content/Top/Name")]
    public Text txt_name;
    [TransformPath("ScrollView/Viewport/Content/Top/Order/num")]
    public Text txt_OrderNum;
    [TransformPath("ScrollView/Viewport/Content/Top/GuanZhu/num")]
    public Text txt_GuanZhuNum;
    [TransformPath("ScrollView/Viewport/Content/Top/HuiFu/num")]
    public Text txt_HuiFuNum;
    [TransformPath("ScrollView/Viewport/Content/Top/CongYe")]
    public Text txt_congye;
    [TransformPath("ScrollView/Viewport/Content/Top/JiNeng")]
    public Transform transform_JiNeng;
    [TransformPath("ScrollView/Viewport/Content/Top/PingFen")]
    public Text txt_PingFen;
    [TransformPath("ScrollView/Viewport/Content/Top/Xing")]
    public Transform transform_Xing;
    [TransformPath("ScrollView/Viewport/Content/Top/DianPing")]
    public Text txt_DianPing;

    [TransformPath("ScrollView/Viewport/Content/Center/BigIcon")]
    public RawImage img_BigIcon;
    [TransformPath("ScrollView/Viewport/Content/Center/JianJie")]
    public Text txt_JianJie;

    [TransformPath("ScrollView/Viewport/Content/project")]
    public Transform transform_project;
    [TransformPath("ScrollView/Viewport/Content/Projects")]
    public Transform transform_Projects;
    [TransformPath("ScrollView/Viewport/Content/zhankai")]
    public UIMessageButton btn_zhankai;
    [TransformPath("ScrollView/Viewport/Content/shouqi")]
    public UIMessageButton btn_shouqi;

    [TransformPath("GuanZhu")]
    public Toggle Toggle_GuanZhu;
    [TransformPath("ZanShang")]
    public UIMessageButton btn_ZanShang;
    [TransformPath("XiaDan")]
    public UIMessageButton btn_XiaDan;

    [TransformPath("ZanShangDialog")]
    public Transform transform_ZanShangDialog;
    [TransformPath("ZanShangDialog/Close")]
    public UIMessageButton btn_DS_Close;
    [TransformPath("ZanShangDialog/Sure")]
    public UIMessageButton btn_DS_Sure;
    [TransformPath("ZanShangDialog/money/1")]
    public Toggle Toggle_1;
    [TransformPath("ZanShangDialog/money/2")]
    public Toggle Toggle_2;
    [TransformPath("ZanShangDialog/money/3")]
    public Toggle Toggle_3;
    [TransformPath("ZanShangDialog/money/4")]
    public Toggle Toggle_4;
    [TransformPath("ZanShangDialog/InputField")]
    public InputField txt_money;

    [TransformPath("ScrollView/Viewport/Content/PingLun/Text")]
    public Text txt_pinglun;

    [TransformPath("ScrollView/Viewport/Content/PingLun/ZhiLiang/pingfen")]
    public Text txt_zhiliang;
    [TransformPath("ScrollView/Viewport/Content/PingLun/TaiDu/pingfen")]
    public Text txt_taidu;
    [TransformPath("ScrollView/Viewport/Content/PingLun/SuDu/pingfen")]
    public Text txt_sudu;

    [TransformPath("ScrollView/Viewport/Content/PingLun")]
    public Transform transform_pinglun;
    [TransformPath("ScrollView/Viewport/Content/PingLun/More")]
    public UIMessageButton btn_More;

    /// <summary>
    /// Static handle to the latest instance, assigned in Init, so other code can reach the open
    /// page.
    /// </summary>
    public static Window_DaShiDetail _thisPage;

    /// <summary>
    /// 选中的价格ID
    /// </summary>
    private int PriceId;
    /// <summary>
    /// 选中的打赏
    /// </summary>
    private Toggle Toggle_XZ;
    /// <summary>
    /// 打赏数
    /// </summary>
    private int money;
    /// <summary>
    /// 第一次关注老师
    /// </summary>
    private bool IsFirstFollow;

    public Window_DaShiDetail(string path) : base(path)
    {
    }

    public override void Init()
    {
        base.Init();
        _thisPage = this;

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        // Each preset toggle clears the custom amount before setting money. Clearing the field can
        // fire its empty-text handler, which sets money to 0, so assigning the preset afterwards
        // keeps the chosen amount.
        Toggle_1.onValueChanged.AddListener((bool obj) =>
        {
            if (obj)
            {
                Toggle_XZ = Toggle_1;
                txt_money.text = string.Empty;
                money = 50;
            }
        });
        Toggle_2.onValueChanged.AddListener((bool obj) =>
        {
            if (obj)
            {
                Toggle_XZ = Toggle_2;
                txt_money.text = string.Empty;
                money = 100;
            }
        });
        Toggle_3.onValueChanged.AddListener((bool obj) =>
        {
            if (obj)
            {
                Toggle_XZ = Toggle_3;
                txt_money.text = string.Empty;
                money = 200;
            }
        });
        Toggle_4.onValueChanged.AddListener((bool obj) =>
        {
            if (obj)
            {
                Toggle_XZ = Toggle_4;
                txt_money.text = string.Empty;
                money = 500;
            }
        });
        // Typed text replaces the preset amount without switching off the selected toggle. For
        // example, "30" gives 30, while "abc" or an empty field gives 0.
        txt_money.onValueChanged.AddListener((string txt) =>
        {
            if (txt.Length > 0)
            {
                // Text that is not a whole number or is out of int range gives 0.
                int.TryParse(txt, out money);
            }
            else
            {
                money = 0;
            }
        });

        // Selecting the first preset at start makes 50 the default reward before the user touches
        // the dialog.
        Toggle_1.isOn = true;

        CommonUtil.ShowHead(MasterHelper.DaShiDetail.MasterIcon, MasterHelper.DaShiDetail.MasterUserId.ToString(), img_HeadIcon);

        HttpHelper.instance.GetPIC(MasterHelper.DaShiDetail.MasterPhoto, (Texture2D txture) =>
        {
            img_BigIcon.texture = txture;
        });

        // Time since joining in years, rounded to one decimal place. Joining 547.5 days ago gives
        // 1.5, and with WorkYear 3 the label reads 4.5 years.
        decimal day = (decimal)Math.Round((DateTime.Now - MasterHelper.DaShiDetail.CreateTime).TotalDays / 365, 1);

        // MasterIdentity 0 and 1 map to the first two titles, and any other value gets the third.
        txt_DengJi.text = MasterHelper.DaShiDetail.MasterIdentity == 0 ? "新晋老师" : (MasterHelper.DaShiDetail.MasterIdentity == 1 ? "高级老师" : "资深老师");
        txt_HuiFuNum.text = string.Format("{0}分钟", MasterHelper.DaShiDetail.ReplySpeed);
        txt_congye.text = string.Format("{0}年（入驻时间：{1}）", MasterHelper.DaShiDetail.WorkYear + day, MasterHelper.DaShiDetail.CreateTime.ToString("yyyy年MM月"));
        txt_DianPing.text = MasterHelper.DaShiDetail.Comment;
        txt_GuanZhuNum.text = MasterHelper.DaShiDetail.FollowNumber.ToString();
        txt_JianJie.text = MasterHelper.DaShiDetail.MasterIntro;
        txt_name.text = MasterHelper.DaShiDetail.MasterName;
        txt_OrderNum.text = MasterHelper.DaShiDetail.OrderNumber.ToString();
        txt_PingFen.text = MasterHelper.DaShiDetail.Score.ToString("f1");
        txt_pinglun.text = string.Format("评价反馈（{0}）", MasterHelper.DaShiDetail.CommentNumber);

        //评分
        for (int i = 0; i < Math.Ceiling(MasterHelper.DaShiDetail.Score); i++)
        {
            transform_Xing.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
        }

        //质量
        txt_zhiliang.text = MasterHelper.DaShiDetail.ScoreQuality.ToString("f1");
        // Comparing the int counter with the raw score also lights a star for any fraction, so 3.5
        // lights stars 0 to 3, which is four.
        for (int i = 0; i < MasterHelper.DaShiDetail.ScoreQuality; i++)
        {
            txt_zhiliang.transform.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
        }
        //态度
        txt_taidu.text = MasterHelper.DaShiDetail.ScoreAttitude.ToString("f1");
        for (int i = 0; i < MasterHelper.DaShiDetail.ScoreAttitude; i++)
        {
            txt_taidu.transform.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
        }
        //速度
        txt_sudu.text = MasterHelper.DaShiDetail.ScoreReply.ToString("f1");
        for (int i = 0; i < MasterHelper.DaShiDetail.ScoreReply; i++)
        {
            txt_sudu.transform.GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
        }

        //技能
        string[] ji = MasterHelper.DaShiDetail.Skill.Split(',');
        for (int i = 0; i < ji.Length; i++)
        {
            Transform tranNew = UnityEngine.Object.Instantiate(transform_JiNeng.GetChild(0));
            tranNew.GetChild(0).GetComponent<Text>().text = ji[i];
            tranNew.gameObject.SetActive(true);
            tranNew.SetParent(transform_JiNeng, false);
        }

        //请求3个评论
        for (int i = 0; i < MasterHelper.DaShiDetail.lC_V_Master_Comments.Count; i++)
        {
            // Review slots are looked up by name as Ping1, Ping2 and so on, in list order.
            Transform pinglun = transform_pinglun.Find(string.Format("Ping{0}", i + 1));
            CommonUtil.ShowHead(MasterHelper.DaShiDetail.lC_V_Master_Comments[i].HeadIcon, MasterHelper.DaShiDetail.lC_V_Master_Comments[i].UserId.ToString(),
                pinglun.GetChild(0).GetChild(0).GetComponent<RoundedRawImage>());

            pinglun.GetChild(0).GetChild(1).GetComponent<Text>().text = MasterHelper.DaShiDetail.lC_V_Master_Comments[i].NickName;
            pinglun.GetChild(0).GetChild(2).GetComponent<Text>().text = MasterHelper.DaShiDetail.lC_V_Master_Comments[i].CreateTime.ToString("yyyy年MM月dd日 HH:mm");
            pinglun.GetChild(0).GetChild(3).GetComponent<Text>().text = string.Format("购买：{0}", MasterHelper.DaShiDetail.lC_V_Master_Comments[i].QuestionType);
            pinglun.GetChild(1).GetComponent<Text>().text = MasterHelper.DaShiDetail.lC_V_Master_Comments[i].Comment;

            pinglun.gameObject.SetActive(true);
        }

        // The "more" button appears only when exactly three reviews came back.
        btn_More.gameObject.SetActive(MasterHelper.DaShiDetail.lC_V_Master_Comments.Count == 3);

        btn_More.AddClickEvent(() =>
        {
            //更多评论
            CommonUtil.NextPage("DaShiPingLun");
        });

        //刷新技能分类布局
        vp_Timer.In(0.05f, () =>
        {
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(transform_JiNeng.GetComponent<RectTransform>());
        });

        scrollbar.onValueChanged.AddListener((float value) =>
        {
            // Near the top, where the value is 0.92 or more, the title stays empty. Below that
            // threshold it shows the master's name.
            if (value < 0.92f)
            {
                text_title.text = txt_name.text;
            }
            else
            {
                text_title.text = string.Empty;
            }
        });
        //收费项目列表
        for (int i = 0; i < MasterHelper.DaShiDetail.lC_V_Master_Prices.Count; i++)
        {
            LC_V_Master_Price item = MasterHelper.DaShiDetail.lC_V_Master_Prices[i];
            Transform Ptem = UnityEngine.Object.Instantiate(transform_project);
            Ptem.GetChild(1).GetComponent<Image>().sprite = BResources.Load<Sprite>("PicZiXun", item.Icon);
            Ptem.GetChild(2).GetComponent<Text>().text = item.QTypeName;
            Ptem.GetChild(3).GetComponent<Text>().text = string.Format("￥{0}/次", item.ZxPrice);
            // Only the first five services start visible, and the rest wait for the expand button.
            if (i < 5)
            {
                Ptem.gameObject.SetActive(true);
            }
            // item is declared inside the loop, so each listener captures its own service and
            // stores that service's Id.
            Ptem.GetComponent<Toggle>().onValueChanged.AddListener((bool obj) =>
            {
                if (obj)
                {
                    PriceId = item.Id;
                }
            });
            // Switching on the service whose QTypeId matches MasterHelper.QTypeId preselects it
            // and fires the listener, which sets PriceId.
            if (item.QTypeId == MasterHelper.QTypeId)
            {
                Ptem.GetComponent<Toggle>().isOn = true;
            }
            Ptem.SetParent(transform_Projects, false);
        }

        //显示展开按钮
        btn_zhankai.transform.SetParent(transform_Projects);
        btn_zhankai.gameObject.SetActive(true);

        btn_zhankai.AddClickEvent(() =>
        {
            // The button is moved out of the list before the index loop runs, so it is never
            // counted as a service entry at index five or later.
            btn_zhankai.transform.SetParent(btn_zhankai.transform.parent.parent);
            btn_zhankai.gameObject.SetActive(false);
            for (int i = 0; i < transform_Projects.childCount; i++)
            {
                if (i >= 5)
                {
                    transform_Projects.GetChild(i).gameObject.SetActive(true);
                }
            }
            // The collapse button takes the expand button's place at the end of the expanded list.
            btn_shouqi.transform.SetParent(transform_Projects);
            btn_shouqi.gameObject.SetActive(true);
            //刷新界面
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform_Projects.GetComponent<RectTransform>());
        });

        btn_shouqi.AddClickEvent(() =>
        {
            // Collapse mirrors expand: it takes its own button out, hides entries from index five
            // onward and puts the expand button back.
            btn_shouqi.transform.SetParent(btn_shouqi.transform.parent.parent);
            btn_shouqi.gameObject.SetActive(false);
            for (int i = 0; i < transform_Projects.childCount; i++)
            {
                if (i >= 5)
                {
                    transform_Projects.GetChild(i).gameObject.SetActive(false);
                }
            }
            btn_zhankai.transform.SetParent(transform_Projects);
            btn_zhankai.gameObject.SetActive(true);
            //刷新界面
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform_Projects.GetComponent<RectTransform>());
        });

        btn_DS_Close.AddClickEvent(() =>
        {
            transform_ZanShangDialog.gameObject.SetActive(false);
        });

        btn_DS_Sure.AddClickEvent(() =>
        {
            // Amounts under 10 are refused here, including the 0 left by empty or non-numeric
            // input.
            if (money < 10)
            {
                CommonUtil.Toast("打赏金额不能低于10元");
                return;
            }
            // DeviceType is 1 on Android and 2 on any other platform.
            HttpHelper.instance.RequestPost("ds/Reward",
                string.Format("UId={0}&MUId={1}&Money={2}&DeviceType={3}", UserData.instance.UserId, MasterHelper.DaShiDetail.MasterUserId, money, Application.platform == RuntimePlatform.Android ? 1 : 2)
                );
        });

        btn_ZanShang.AddClickEvent(() =>
        {
            transform_ZanShangDialog.gameObject.SetActive(true);
        });

        Toggle_GuanZhu.onValueChanged.AddListener((bool IsOn) =>
        {
            // The first change after Init only shows the followed look and sends nothing, because
            // that change comes from Init switching the toggle on. Every later change posts the
            // follow request with the current FollowId.
            if (IsFirstFollow)
            {
                Toggle_GuanZhu.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                Toggle_GuanZhu.transform.GetChild(1).GetComponent<Text>().text = "已关注";
                IsFirstFollow = false;
            }
            else
            {
                HttpHelper.instance.RequestPost("ds/FollowMaster",
                    string.Format("UId={0}&MId={1}&FollowId={2}", UserData.instance.UserId, MasterHelper.DaShiDetail.MasterId,
                        MasterHelper.DaShiDetail.FollowId
                        ));
            }
        });

        // A positive FollowId means already followed. Setting IsFirstFollow before isOn lets the
        // listener treat the resulting change as display-only.
        if (MasterHelper.DaShiDetail.FollowId > 0)
        {
            IsFirstFollow = true;
            Toggle_GuanZhu.isOn = true;
        }
        else
        {
            IsFirstFollow = false;
        }

        btn_XiaDan.AddClickEvent(() =>
        {
            //下单
            if (MasterHelper.DaShiDetail.MasterId == UserData.instance.MasterId)
            {
                CommonUtil.Toast("不可给自己下订单！");
                return;
            }
            // PriceId is still 0 until some service toggle has been switched on.
            if (PriceId > 0)
            {
                HttpHelper.instance.RequestPost("ds/BuyImmediate",
                    string.Format("UId={0}&PriceId={1}", UserData.instance.UserId, PriceId));
            }
            else
            {
                CommonUtil.Toast("请选择测算项目");
            }

        });
    }

    /// <summary>
    /// Stores the returned follow id so the next toggle change sends it. A value of 0 restores the
    /// unfollowed label and hides the check mark, and any other value shows the followed state.
    /// </summary>
    internal void DsFollowMaster(int FId)
    {
        MasterHelper.DaShiDetail.FollowId = FId;
        if (FId == 0)
        {
            Toggle_GuanZhu.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            Toggle_GuanZhu.transform.GetChild(1).GetComponent<Text>().text = "关注";
        }
        else
        {
            Toggle_GuanZhu.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            Toggle_GuanZhu.transform.GetChild(1).GetComponent<Text>().text = "已关注";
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
