/*
 * Lets the user pick a promotion grade from a list of price cards and then buy an upgrade, a first
 * grade or a renewal of the current grade. FirstLoadData applies the saved skin colour, builds one
 * card per entry of the static price list read from the network data cache, and wires the buttons.
 * Picking a card stores its Id and Grade in fields that the confirm button reads later. Confirming
 * registers a PayCallBack that refreshes spread info and updates the cached user grade and expiry,
 * then posts the renew request, either at once or after a dialog shows the upgrade difference.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.UI;
using BDFramework.Net;
using BDFramework.ResourceMgr;

[UI((int) WinEnum.ShengJiFenXiangKe, "Windows/ShengJiFenXiangKe")]
public class Window_ShengJiFenXiangKe : AWindow
{
    [TransformPath("StatusBar")] public RawImage StatusBar;
    [TransformPath("TitleBar")] public RawImage TitleBar;
    [TransformPath("TitleBar/back")] public UIMessageButton btn_back;
    [TransformPath("OrderWay")] public Transform transform_OrderWay;
    [TransformPath("type")] public Transform transform_type;
    [TransformPath("SurePay")] public UIMessageButton btn_SurePay;
    [TransformPath("TiShiDialog")] public Transform transform_TiShiDialog;
    [TransformPath("TiShiDialog/BG/Content")] public Text txt_Content;
    [TransformPath("TiShiDialog/BG/option/sure")] public UIMessageButton btn_sure;
    [TransformPath("TiShiDialog/BG/option/cancel")] public UIMessageButton btn_cancel;

    /// <summary>
    /// Id and Grade of the card picked last. Both stay 0 until a card is clicked, and SurePay will
    /// not proceed while either is not positive.
    /// </summary>
    private int Id;
    private int Grade;

    public Window_ShengJiFenXiangKe(string path) : base(path)
    {
    }

    //当窗体首次被打开的时候会被调用一次，以后窗体打开，则不会调用
    public override void Init()
    {
        base.Init();
    }

    //第一次加载数据
    public override void FirstLoadData()
    {
        #region 设置皮肤

        // The skin colour comes from a saved hex string, falling back to the default when none is
        // stored. The same colour later highlights the selected card.
        Color skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;
        transform_type.GetComponent<Outline>().effectColor = skinColor;
        btn_SurePay.GetComponent<RoundedRawImage>().color = skinColor;

        #endregion

        btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });
        btn_cancel.AddClickEvent(() => { transform_TiShiDialog.gameObject.SetActive(false); });
        // Only the upgrade path opens this dialog, so this posts the renew request for an upgrade
        // whose PayCallBack SurePay has already registered. DeviceType is 1 on iPhone and 2
        // elsewhere.
        btn_sure.AddClickEvent(() =>
        {
            MonoSingleton<HttpHelper>.instance.RequestPost("tg/SpreadGradeRenew",
                $"UId={UserData.instance.UserId}&Id={Id}&DeviceType={(Application.platform == RuntimePlatform.IPhonePlayer ? 1 : 2)}",
                null);
            transform_TiShiDialog.gameObject.SetActive(false);
        });


        btn_SurePay.AddClickEvent(() =>
        {
            if (Id > 0 && Grade > 0)
            {
                // The click time is captured once, so the remaining-day count and a new one-year
                // expiry both measure from the same moment.
                DateTime dt = DateTime.Now;
                // This is the upgrade path. It applies only when the picked grade is above a
                // current grade that is itself positive. A current grade of 0, or a pick at or
                // below the current grade, falls to the else branch.
                if (Grade > UserData.instance.userMyMoney.Grade && UserData.instance.userMyMoney.Grade > 0)
                {
                    // The callback is only registered here and is invoked later through
                    // NetMessageProcessing. It installs a one-shot ApiMsgCallBack that stores the
                    // spread-info reply in the data cache and clears itself. It then requests the
                    // spread info and updates the cached grade, marking it as a first grade that
                    // expires one year after the click.
                    NetMessageProcessing.instance.PayCallBack = () =>
                    {
                        NetMessageProcessing.instance.ApiMsgCallBack = obj =>
                        {
                            ApiResult ret = (ApiResult) obj;
                            NetMessage.AddDataManager("tg/GetSpreadInfo", ret.ReturnData);

                            NetMessageProcessing.instance.ApiMsgCallBack = null;
                        };
                        MonoSingleton<HttpHelper>.instance.RequestPost("tg/GetSpreadInfo",
                            $"UId={UserData.instance.UserId}", null);
                        UserData.instance.userMyMoney.Grade = Grade;
                        UserData.instance.userMyMoney.IsFirstGrade = true;
                        UserData.instance.userMyMoney.ExpireTime = dt.AddYears(1);
                    };
                    // The remaining days are counted up by one: 100 days and 5 hours left gives
                    // Days 100 and remain 101.
                    int remain = (UserData.instance.userMyMoney.ExpireTime - dt).Days + 1;
                    // This is the price row of the current grade. Its FirstPrice spread over 365
                    // days gives the daily value.
                    LC_T_MoneyGradePrice price = lC_T_MoneyGradePrices.Find(n =>
                        n.Grade == UserData.instance.userMyMoney.Grade);
                    decimal dayPrice = price.FirstPrice / new decimal(365);
                    decimal quchong = new decimal(0);
                    // Math.Round on a decimal rounds to the nearest whole number, and midpoints go
                    // to the even one. With FirstPrice 365 and remain 101, dayPrice is 1 and
                    // remainprice is 101.
                    decimal remainprice = Math.Round(dayPrice * remain); //剩余价格
                    // A first-grade holder pays the target FirstPrice minus the remaining value,
                    // so a target of 999 gives 999 - 101 = 898. Otherwise the current grade's
                    // SecondPrice is subtracted instead.
                    if (UserData.instance.userMyMoney.IsFirstGrade)
                    {
                        quchong = lC_T_MoneyGradePrices.Find(n => n.Grade == Grade).FirstPrice - remainprice;
                    }
                    else
                    {
                        quchong = (lC_T_MoneyGradePrices.Find(n => n.Grade == Grade).FirstPrice -
                                   price.SecondPrice);
                    }

                    // Grades 1 to 3 map to named titles and any other value maps to the
                    // registered-member title, for both the current grade and the target grade.
                    txt_Content.text =
                        $"您{(UserData.instance.userMyMoney.Grade == 1 ? "店长" : UserData.instance.userMyMoney.Grade == 2 ? "经理" : UserData.instance.userMyMoney.Grade == 3 ? "合伙人" : "注册会员")}身份还剩余约{remain}天，折合现金约{remainprice}元，升级到{(Grade == 1 ? "店长" : Grade == 2 ? "经理" : Grade == 3 ? "合伙人" : "注册会员")}需支付差额{quchong}元";

                    // The request is not sent here. It waits for the dialog's sure button.
                    transform_TiShiDialog.gameObject.SetActive(true);
                }
                else
                {
                    // A current grade of 0 gets the same callback as an upgrade, but it is posted
                    // below without the difference dialog.
                    if (UserData.instance.userMyMoney.Grade == 0) //免费店长跳到其他等级
                    {
                        NetMessageProcessing.instance.PayCallBack = () =>
                        {
                            NetMessageProcessing.instance.ApiMsgCallBack = obj =>
                            {
                                ApiResult ret = (ApiResult) obj;
                                NetMessage.AddDataManager("tg/GetSpreadInfo", ret.ReturnData);

                                NetMessageProcessing.instance.ApiMsgCallBack = null;
                            };
                            MonoSingleton<HttpHelper>.instance.RequestPost("tg/GetSpreadInfo",
                                $"UId={UserData.instance.UserId}", null);
                            UserData.instance.userMyMoney.Grade = Grade;
                            UserData.instance.userMyMoney.IsFirstGrade = true;
                            UserData.instance.userMyMoney.ExpireTime = dt.AddYears(1);
                        };
                    }
                    else
                    {
                        // Otherwise the pick is at or below a positive current grade. This is
                        // handled as a renewal, which is allowed only within the last 30 days
                        // before expiry.
                        int remain = (UserData.instance.userMyMoney.ExpireTime - dt).Days + 1;

                        // With more than 30 days left, a popup loaded from PrefabCommon names the
                        // allowed window, from 30 days before expiry up to expiry. Both of its
                        // buttons destroy it, and the handler returns without posting.
                        if (remain > 30)
                        {
                            Transform transform_Popup = UnityEngine.Object.Instantiate(
                                BResources.Load<GameObject>("PrefabCommon", "PopupWindow")).transform;
                            transform_Popup.GetChild(0).GetChild(0).GetComponent<Text>().text =
                                $"请您于{UserData.instance.userMyMoney.ExpireTime.AddDays(-30).ToString("yyyy/MM/dd HH:mm")} 至 {UserData.instance.userMyMoney.ExpireTime.ToString("yyyy/MM/dd HH:mm")} 期间续费";
                            transform_Popup.GetChild(0).GetChild(2).GetChild(1).GetComponent<UIMessageButton>()
                                .AddClickEvent(() => { UnityEngine.Object.Destroy(transform_Popup.gameObject); });
                            transform_Popup.GetChild(0).GetChild(2).GetChild(0).GetComponent<UIMessageButton>()
                                .AddClickEvent(() => { UnityEngine.Object.Destroy(transform_Popup.gameObject); });
                            transform_Popup.SetParent(Transform, false);
                            return;
                        }

                        // A renewal keeps the chosen grade, clears IsFirstGrade so a later upgrade
                        // subtracts SecondPrice, and extends the expiry from the old expiry rather
                        // than from now.
                        NetMessageProcessing.instance.PayCallBack = () =>
                        {
                            NetMessageProcessing.instance.ApiMsgCallBack = obj =>
                            {
                                ApiResult ret = (ApiResult) obj;
                                NetMessage.AddDataManager("tg/GetSpreadInfo", ret.ReturnData);
                                NetMessageProcessing.instance.ApiMsgCallBack = null;
                            };
                            MonoSingleton<HttpHelper>.instance.RequestPost("tg/GetSpreadInfo",
                                $"UId={UserData.instance.UserId}", null);
                            UserData.instance.userMyMoney.Grade = Grade;
                            UserData.instance.userMyMoney.IsFirstGrade = false;
                            UserData.instance.userMyMoney.ExpireTime = UserData.instance.userMyMoney.ExpireTime.AddYears(1);
                        };
                    }

                    // This is reached for a grade-0 start or an allowed renewal. The upgrade path
                    // posts from the dialog's sure button instead.
                    MonoSingleton<HttpHelper>.instance.RequestPost("tg/SpreadGradeRenew",
                        $"UId={UserData.instance.UserId}&Id={Id}&DeviceType={(Application.platform == RuntimePlatform.IPhonePlayer ? 1 : 2)}",
                        null);
                }
            }
            else
            {
                CommonUtil.Toast("请重新选择");
            }
        });


        // When the cache holds a list, it replaces the static field. Otherwise the list already
        // held in the static field is reused.
        List<LC_T_MoneyGradePrice> netData =
            NetMessage.GetDataManager<List<LC_T_MoneyGradePrice>>("tg/GetSpreadGrade", false);
        if (netData != null)
        {
            lC_T_MoneyGradePrices = netData;
        }

        // One card is made per price entry, cloned from the type template. The user's own grade
        // shows SecondPrice and activates the card's third child. Higher grades show FirstPrice.
        // Lower grades show FirstPrice, are greyed out and cannot be clicked.
        foreach (var item in lC_T_MoneyGradePrices)
        {
            Transform transform = UnityEngine.Object.Instantiate(transform_type);
            transform.GetChild(0).GetComponent<Text>().text = item.Title;
            if (item.Grade == UserData.instance.userMyMoney.Grade)
            {
                transform.GetChild(1).GetComponent<Text>().text = $"￥{item.SecondPrice}元";
                transform.GetChild(2).gameObject.SetActive(true);
            }
            else if (item.Grade > UserData.instance.userMyMoney.Grade)
            {
                transform.GetChild(1).GetComponent<Text>().text = $"￥{item.FirstPrice}元";
            }
            else
            {
                transform.GetChild(1).GetComponent<Text>().text = $"￥{item.FirstPrice}元";
                transform.GetComponent<RoundedRawImage>().color = new Color32(180, 180, 180, 255);
                transform.GetComponent<UIMessageButton>().interactable = false;
            }

            // Clicking stores the card's Id and Grade. Each OrderWay child i is matched to list
            // entry i by position, so the cards must stay in list order. Cards at or above the
            // user's grade go back to white with black text, greyed lower cards are left as they
            // are, and then the clicked card takes the skin colour with white text.
            transform.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                Id = item.Id;
                Grade = item.Grade;
                for (int i = 0; i < transform_OrderWay.childCount; i++)
                {
                    if (lC_T_MoneyGradePrices[i].Grade >= UserData.instance.userMyMoney.Grade)
                    {
                        transform_OrderWay.GetChild(i).GetComponent<RoundedRawImage>().color =
                            new Color32(255, 255, 255, 255);
                        transform_OrderWay.GetChild(i).Find("Text1").GetComponent<Text>().color =
                            new Color32(0, 0, 0, 255);
                        transform_OrderWay.GetChild(i).Find("Text2").GetComponent<Text>().color =
                            new Color32(0, 0, 0, 255);
                    }
                }

                transform.GetComponent<RoundedRawImage>().color = skinColor;
                transform.Find("Text1").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
                transform.Find("Text2").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            });
            transform.gameObject.SetActive(true);
            // With worldPositionStays false, the clone keeps its local layout under OrderWay.
            transform.SetParent(transform_OrderWay, false);
        }

        base.FirstLoadData();
    }

    /// <summary>
    /// The list is static, so it outlives this window instance and is reused when the cache has
    /// nothing.
    /// </summary>
    private static List<LC_T_MoneyGradePrice> lC_T_MoneyGradePrices;

    //Window关闭时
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
