/*
 * Pairs a screen view with the ShouCangPage window that lists followed masters. The screen view
 * loads and optionally shows the window and binds the ds/GetMasterFollow response to
 * GetMasterFollow through the static _thisPage. That handler relies on Init having set _thisPage
 * before the request is sent. Init also opens the socket when not connected, or calls
 * MasterHelper.ToZiXun when it is. GetMasterFollow clones one card per master, filling stars,
 * skill tags, counters and a click handler.
 */
using BDFramework.Net;
using BDFramework.ScreenView;
using BDFramework.UI;
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

[ScreenView("ShouCangPage", false)]
public class ScreenView_ShouCangPage : IScreenView
{
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.ShouCangPage);
    }
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.ShouCangPage);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.ShouCangPage);
        }
        Debug.Log("进入  ShouCangPage");
    }
    public void ScreenViewCodeBinding()
    {
        NetMessage.BlindCode("ds/GetMasterFollow", (obj) =>
        {
            ApiResult apiResult = (ApiResult)obj;
            // ReturnData is read by LitJson as a JSON list of LC_V_Master_QTypePrice and handed to
            // the current window.
            Window_ShouCangPage._thisPage.GetMasterFollow(JsonMapper.ToObject<List<LC_V_Master_QTypePrice>>(apiResult.ReturnData));
        });
    }
}

[UI((int)WinEnum.ShouCangPage, "Windows/ShouCangPage")]
public class Window_ShouCangPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("ScrollView/Viewport/item")]
    public Transform transform_item;

    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;

    [TransformPath("ScrollView/Viewport/NoData")]
    public Transform transform_NoData;

    /// <summary>
    /// Handle to the most recently initialized window, read by the network callback above.
    /// </summary>
    public static Window_ShouCangPage _thisPage;

    public Window_ShouCangPage(string path) : base(path)
    {
    }

    public override void Init()
    {
        // Set before the request below so the response handler can reach this instance.
        _thisPage = this;
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        // Sends the user id as a UId=... body; the answer arrives through the ds/GetMasterFollow
        // binding, not a return value.
        HttpHelper.instance.RequestPost("ds/GetMasterFollow", $"UId={UserData.instance.UserId}");
        if (!ConnecteManager.instance.connected)
        {
            NetMessageProcessing.instance.OnlineSocket();
        }
        else {
            MasterHelper.ToZiXun();
        }

    }

    internal void GetMasterFollow(List<LC_V_Master_QTypePrice> lC_V_Master_QTypePrice)
    {
        // The NoData placeholder shows only for an empty list.
        if (lC_V_Master_QTypePrice.Count == 0)
        {
            transform_NoData.gameObject.SetActive(true);
        }
        else {
            transform_NoData.gameObject.SetActive(false);
        }

        foreach (var entity in lC_V_Master_QTypePrice)
        {
            Transform item = GameObject.Instantiate(transform_item);
            CommonUtil.ShowHead(entity.MasterIcon, entity.MasterUserId.ToString(), item.GetChild(0).GetChild(0).GetComponent<RoundedRawImage>());//头像
            item.GetChild(0).GetChild(1).GetComponent<Text>().text = entity.MasterName;
            item.GetChild(0).GetChild(2).GetComponent<Text>().text = entity.Score.ToString("f1");
            // Math.Ceiling rounds the score up, so 3.2 lights children 0 to 3, four stars; the
            // score label needs at least that many star children.
            for (int i = 0; i < Math.Ceiling(entity.Score); i++)
            {
                item.GetChild(0).GetChild(2).GetChild(i).GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicCommon", "xing_liang");
            }
            // The full-orders notice is only switched on here; otherwise the template's state
            // decides.
            if (entity.IsOrderTakingJs)
            {
                item.GetChild(1).gameObject.SetActive(true);
                item.GetChild(1).GetComponent<Text>().text = $"{entity.MasterName}今日订单已满";
            }

            // Child 3 shows only for MasterIdentity 0; the label below reads 资深 for identity 2 and
            // 高级 for any other value.
            if (entity.MasterIdentity == 0)
            {
                item.GetChild(0).GetChild(3).gameObject.SetActive(true);
            }
            else {
                item.GetChild(0).GetChild(3).gameObject.SetActive(false);
            }
            item.GetChild(0).GetChild(4).GetChild(0).GetComponent<Text>().text = entity.MasterIdentity == 2 ? "资深" : "高级";
            // Each comma-separated skill clones the first child of child 5 as a tag; an empty
            // Skill string still gives one empty tag, since Split returns one element.
            foreach (var n in entity.Skill.Split(','))
            {
                Transform tr = GameObject.Instantiate(item.GetChild(0).GetChild(5).GetChild(0));
                tr.GetChild(0).GetComponent<Text>().text = n;
                tr.gameObject.SetActive(true);
                tr.SetParent(item.GetChild(0).GetChild(5),false);
            }
            // The tag row is rebuilt after a 0.05 second delay, once the new tags are parented.
            vp_Timer.In(0.05f, () => {
                LayoutRebuilder.ForceRebuildLayoutImmediate(item.GetChild(0).GetChild(5).GetComponent<RectTransform>());
            });
            item.GetChild(0).GetChild(6).gameObject.SetActive(false);
            //简介
            item.GetChild(0).GetChild(7).GetComponent<Text>().text =entity.Comment;
            item.GetChild(0).GetChild(9).GetChild(1).GetComponent<Text>().text = $"{entity.OrderNumber}单";
            item.GetChild(0).GetChild(10).GetChild(1).GetComponent<Text>().text = $"{entity.FollowNumber}关注";
            // Average reply time is ReplySpeed over OrderNumber, zero orders counting as one,
            // floored: 95 over 10 gives 9.
            item.GetChild(0).GetChild(11).GetChild(1).GetComponent<Text>().text = $"{(int)Math.Floor((decimal)entity.ReplySpeed / (decimal)(entity.OrderNumber == 0 ? 1 : entity.OrderNumber))}分钟回复";
            // The click re-checks IsOrderTakingJs: a full master gets a toast, otherwise
            // ToDaShiDetail opens by MasterId.
            item.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                if (entity.IsOrderTakingJs)
                {
                    CommonUtil.Toast($"{entity.MasterName}今日订单已满");
                }
                else {
                    MasterHelper.ToDaShiDetail(entity.MasterId);
                }
            });
            item.gameObject.SetActive(true);
            // Parenting last, keeping local values, adds the finished card to the scroll content.
            item.SetParent(transform_Content,false);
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
