/*
 * Lists masters from MasterHelper.Master_QTypePrices as toggle rows and keeps the PriceIds of
 * ticked rows in list. The confirm button opens an info dialog only when something is ticked. In
 * that dialog the user picks gender, pay way, birth date and birth place and enters three numbers.
 * SurePay checks these inputs and then posts ds/BuyInteract with them. Init must run first: it
 * sets _thisPage, tints the templates, wires every handler and renders the first page.
 * ReceiveDsSelectMaster appends rows and, while more pages remain, a load-more button that
 * requests the next page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using UGUI = UnityEngine.UI.Button;
using UImage = UnityEngine.UI.Image;
using UText = UnityEngine.UI.Text;

[UI(8, "Windows/ChooseDaShi")]
public class Window_ChooseDaShi : AWindow
{
    /// <summary>
    /// Holds the most recently initialised window, so the static reference always points to the
    /// last Init call.
    /// </summary>
    public static Window_ChooseDaShi _thisPage;

    [TransformPath("StatusBar")] public RawImage StatusBar;

    [TransformPath("TitleBar")] public RawImage TitleBar;

    [TransformPath("TitleBar/back")] public UIMessageButton btn_back;

    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;

    [TransformPath("ScrollView/Viewport/item")]
    public Transform transform_item;

    [TransformPath("ScrollView/Viewport/robot")]
    public Transform transform_robot;
    
    [TransformPath("CooseSure")]  public UIMessageButton btn_CooseSure;

    [TransformPath("InfoDialog")] public Transform transform_InfoDialog;
    [TransformPath("InfoDialog/SurePay")]  public UIMessageButton btn_SurePay;
    [TransformPath("InfoDialog/close")]  public UIMessageButton btnInfoDialog_close;

    [TransformPath("InfoDialog/gender/Man")]
    public Toggle Toggle_Man;

    [TransformPath("InfoDialog/gender/Woman")]
    public Toggle Toggle_Woman;

    [TransformPath("InfoDialog/number/1")] public InputField txt_1;
    [TransformPath("InfoDialog/number/2")] public InputField txt_2;
    [TransformPath("InfoDialog/number/3")] public InputField txt_3;


    [TransformPath("InfoDialog/PayWay/YongJin")]
    public Toggle Toggle_YongJin;

    [TransformPath("InfoDialog/PayWay/XianJin")]
    public Toggle Toggle_XianJin;

    /// <summary>
    /// Set to 0 by the XianJin toggle and 1 by YongJin, and starts at 0 until either toggle turns
    /// on. Sex likewise starts as 男 until the Woman toggle changes it.
    /// </summary>
    private int PayWay;
    private string Sex = "男";
    /// <summary>
    /// Both fields stay empty until their picker callbacks fill them, and SurePay refuses to post
    /// while either is empty.
    /// </summary>
    private string birthplace = string.Empty;
    private string birthdate = string.Empty;

    [TransformPath("ScrollView/Viewport/LoadMore")]
    public Transform transform_LoadMore;

    [TransformPath("InfoDialog/birthdate/date")]
    public Text txt_birthdate;

    [TransformPath("InfoDialog/birthdate")]
    public UIMessageButton btn_birthdate;

    [TransformPath("InfoDialog/birthdplace")]
    public UIMessageButton btn_birthplace;

    [TransformPath("InfoDialog/birthdplace/place")]
    public Text txt_birthplace;

    /// <summary>
    /// PriceIds of the currently ticked rows, added when a toggle turns on and removed when it
    /// turns off. Remove drops only the first matching id.
    /// </summary>
    private List<int> list = new List<int>();

    public Window_ChooseDaShi(string path) : base(path)
    {
    }

    public override void Init()
    {
        _thisPage = this;
        base.Init();

        // The colour comes from the SkinColor preference, falling back to the given hex string
        // when unset.
        Color skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;

        btn_CooseSure.GetComponent<RawImage>().color = skinColor;
        btn_SurePay.GetComponent<RoundedRawImage>().color = skinColor;
        // The item template is tinted before any clone is made, so every row instantiated later
        // carries the colour.
        transform_item.GetChild(0).GetChild(0).GetComponent<Image>().color = skinColor;

        btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });

        btn_birthdate.AddClickEvent(() =>
        {
            // Each click builds a new picker. Its callback shows nSelectedData when SelectedRiLi
            // is 农历 and gSelectedData otherwise, prefixed by the bracketed calendar type.
            ChooseGongNongLi chooseGongNongLi = new ChooseGongNongLi();
            chooseGongNongLi.GainDataAction = () =>
            {
                if (chooseGongNongLi.SelectedRiLi == "农历")
                {
                    txt_birthdate.text = string.Format("【{0}】{1}", chooseGongNongLi.SelectedRiLi, chooseGongNongLi.nSelectedData);
                }
                else
                {
                    txt_birthdate.text = string.Format("【{0}】{1}", chooseGongNongLi.SelectedRiLi, chooseGongNongLi.gSelectedData);
                }

                // The displayed text itself, bracket prefix included, is what gets posted as
                // Qbirthdate.
                birthdate = txt_birthdate.text;
            };
            chooseGongNongLi.Init(Transform);
        });

        btn_birthplace.AddClickEvent(() =>
        {
            ChoosePlace dizhi = new ChoosePlace();
            dizhi.GainDataAction = () =>
            {
                // Country, province, city and county are joined by single spaces, and that display
                // string becomes birthplace.
                txt_birthplace.text = string.Format("{0} {1} {2} {3}", dizhi.chooseCountry, dizhi.chooseProvince,
                    dizhi.chooseCity, dizhi.chooseCounties);
                birthplace = txt_birthplace.text;
            };
            dizhi.Init(Transform);
        });


        btn_CooseSure.AddClickEvent(() =>
        {
            // The dialog opens only when at least one price is ticked, so SurePay is reached only
            // with a non-empty list.
            if (list.Count > 0)
            {
                transform_InfoDialog.gameObject.SetActive(true);
            }
            else
            {
                CommonUtil.Toast("请选择老师！");
            }
        });

        btn_SurePay.AddClickEvent(() =>
        {
            // Checks run in order (numbers, then date, then place), and the first failure toasts
            // and stops the post.
            if (string.IsNullOrEmpty(txt_1.text) || string.IsNullOrEmpty(txt_2.text) || string.IsNullOrEmpty(txt_3.text))
            {
                CommonUtil.Toast("请填写三组数字！");
                return;
            }

            if (string.IsNullOrEmpty(birthdate))
            {
                CommonUtil.Toast("请选择您的出生时间！");
                return;
            }

            if (string.IsNullOrEmpty(birthplace))
            {
                CommonUtil.Toast("请选择您的出生地址！");
                return;
            }

            // Price ids are sorted ascending and joined with commas, so ticking 7 and then 3 sends
            // "3,7". The reply goes to whatever handler is bound to this path.
            MonoSingleton<HttpHelper>.instance.RequestPost("ds/BuyInteract",
                $"UId={UserData.instance.UserId}&QTypeId={MasterHelper.QTypeId}&PriceIds={string.Join(",", list.OrderBy(n => n))}&Question={Uri.EscapeDataString(MasterHelper.Question ?? string.Empty)}&Qaddress={birthplace}&Qbirthdate={birthdate}&Qrandom={Uri.EscapeDataString(txt_1.text)},{Uri.EscapeDataString(txt_2.text)},{Uri.EscapeDataString(txt_3.text)}" +
                $"&Qsex={Sex}&DeviceType={(Application.platform == RuntimePlatform.Android ? 1 : 2)}&QId={MasterHelper.QId}&PayWay={PayWay}", null);
        });

        Toggle_XianJin.onValueChanged.AddListener(obj =>
        {
            // Only the toggle turning on changes PayWay. Turning off leaves the last value in
            // place.
            if (obj)
            {
                PayWay = 0;
            }
        });

        Toggle_YongJin.onValueChanged.AddListener(obj =>
        {
            if (obj)
            {
                PayWay = 1;
            }
        });

        Toggle_Man.onValueChanged.AddListener(obj => { if (obj) Sex = "男"; });
        Toggle_Woman.onValueChanged.AddListener(obj => { if (obj) Sex = "女"; });
        // Closing only hides the dialog. The entered numbers, date and place are kept for the next
        // opening.
        btnInfoDialog_close.AddClickEvent(() => { transform_InfoDialog.gameObject.SetActive(false); });

        // Renders the first page from the data already held in MasterHelper.
        ReceiveDsSelectMaster(MasterHelper.Master_QTypePrices);
    }

    /// <summary>
    /// Appends one cloned row per entry to Content and never clears earlier rows, so each call adds
    /// below what is already shown.
    /// </summary>
    internal void ReceiveDsSelectMaster(List<LC_V_Master_QTypePrice> master_QTypePrices)
    {
        foreach (LC_V_Master_QTypePrice entity in master_QTypePrices)
        {
            // A MasterId of 0 uses the robot template, whose widgets are direct children at
            // indices 1 to 5. Its toggle adds or removes the PriceId with no full-order or
            // own-order check.
            if (entity.MasterId == 0)
            {
                Transform transform = UnityEngine.Object.Instantiate(transform_robot);

                CommonUtil.ShowHead(entity.MasterIcon, entity.MasterUserId.ToString(), transform.GetChild(1).GetComponent<RoundedRawImage>());
                transform.GetChild(2).GetComponent<Text>().text = entity.MasterName;
                transform.GetChild(3).GetComponent<Text>().text = string.Format("￥{0}", entity.HdPrice);
                transform.GetChild(4).GetComponent<Text>().text = entity.Comment;
                transform.GetChild(5).GetComponent<Text>().text = string.Format("{0}个回答", entity.OrderNumber);

                transform.GetComponent<Toggle>().onValueChanged.AddListener(obj =>
                {
                    if (obj)
                    {
                        list.Add(entity.PriceId);
                    }
                    else
                    {
                        list.Remove(entity.PriceId);
                    }
                });

                transform.gameObject.SetActive(true);
                transform.SetParent(transform_Content, false);
            }
            else
            {
                // Regular rows keep their widgets under child 0 of the item template, and the
                // indices below rely on that layout.
                Transform transform = UnityEngine.Object.Instantiate(transform_item);

                CommonUtil.ShowHead(entity.MasterIcon, entity.MasterUserId.ToString(), transform.GetChild(0).GetChild(1).GetComponent<RoundedRawImage>());
                transform.GetChild(0).GetChild(2).GetComponent<Text>().text = entity.MasterName;
                transform.GetChild(0).GetChild(3).GetComponent<Text>().text = entity.Score.ToString("f1");

                // Math.Ceiling rounds up, so a Score of 3.2 lights stars 0 to 3. The score text
                // must have at least that many child images.
                for (int i = 0; i < Math.Ceiling(entity.Score); i++)
                {
                    transform.GetChild(0).GetChild(3).GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
                }

                // The notice child stays as the template left it unless the master's orders are
                // full.
                if (entity.IsOrderTakingHd)
                {
                    transform.GetChild(1).gameObject.SetActive(true);
                    transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}今日订单已满", entity.MasterName);
                }

                // Resetting isOn to false re-fires this listener with false. That calls
                // list.Remove on an id that was never added, which removes nothing.
                transform.GetChild(0).transform.GetComponent<Toggle>().onValueChanged.AddListener(obj =>
                {
                    if (obj)
                    {
                        if (entity.IsOrderTakingHd)
                        {
                            CommonUtil.Toast(string.Format("{0}今日订单已满", entity.MasterName));
                            transform.GetChild(0).transform.GetComponent<Toggle>().isOn = false;
                        }
                        else if (entity.MasterId == UserData.instance.MasterId)
                        {
                            CommonUtil.Toast("不可给自己下订单！");
                            transform.GetChild(0).transform.GetComponent<Toggle>().isOn = false;
                        }
                        else
                        {
                            list.Add(entity.PriceId);
                        }
                    }
                    else
                    {
                        list.Remove(entity.PriceId);
                    }
                });

                // Child 4 is shown only for MasterIdentity 0 and hidden for every other value.
                if (entity.MasterIdentity == 0)
                {
                    transform.GetChild(0).GetChild(4).gameObject.SetActive(true);
                }
                else
                {
                    transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
                }

                // Identity 2 shows 资深, and any other value shows 高级.
                transform.GetChild(0).GetChild(5).GetChild(0).GetComponent<Text>().text = entity.MasterIdentity == 2 ? "资深" : "高级";
                // Each comma-separated skill clones the first child of the skill container. An
                // empty Skill string still yields one empty tag, because Split returns a single
                // empty element.
                foreach (string s1 in entity.Skill.Split(','))
                {
                    Transform skill = UnityEngine.Object.Instantiate(transform.GetChild(0).GetChild(6).GetChild(0));
                    skill.GetChild(0).GetComponent<Text>().text = s1;
                    skill.gameObject.SetActive(true);
                    skill.SetParent(transform.GetChild(0).GetChild(6), false);
                }

                // The layout rebuild is delayed by 0.05 seconds so the new tags are active and
                // parented before the skill container is measured.
                vp_Timer.In(0.05f, delegate ()
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetChild(0).GetChild(6).GetComponent<RectTransform>());
                }, null);

                transform.GetChild(0).GetChild(7).GetComponent<Text>().text = string.Format("￥{0}", entity.HdPrice);
                transform.GetChild(0).GetChild(8).GetComponent<Text>().text = entity.Comment;

                transform.GetChild(0).GetChild(10).GetChild(1).GetComponent<Text>().text = string.Format("{0}单", entity.OrderNumber);
                transform.GetChild(0).GetChild(11).GetChild(1).GetComponent<Text>().text = string.Format("{0}关注", entity.FollowNumber);

                transform.gameObject.SetActive(true);
                transform.SetParent(transform_Content, false);
            }
        }

        // For example, with PageIndex 1 and AllPage 3 the button appears, and clicking it posts
        // Page=2. When PageIndex reaches AllPage, no button is added.
        if (MasterHelper.PageIndex < MasterHelper.AllPage) //是否显示下一页
        {
            Transform loadmore = UnityEngine.Object.Instantiate(transform_LoadMore);
            loadmore.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                // The button destroys itself before the request is sent, so a second click cannot
                // post the same page again. The reply goes to whichever handler is bound to
                // ds/SelectMaster.
                UnityEngine.Object.Destroy(loadmore.gameObject);
                ++MasterHelper.PageIndex;
                MonoSingleton<HttpHelper>.instance.RequestPost("ds/SelectMaster", $"QTypeId={MasterHelper.QTypeId}&Page={MasterHelper.PageIndex}", null);
            });
            loadmore.gameObject.SetActive(true);
            loadmore.SetParent(transform_Content, false);
        }
    }

    /// <summary>
    /// Destroy, Close and Update only forward to the base window and add no behaviour of their own.
    /// </summary>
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
