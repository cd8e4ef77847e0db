/*
 * Feedback page that lists the user's earlier feedback page by page and submits new feedback. Init
 * binds the buttons and the character counter, then requests page 1. List and add requests go out
 * through HttpHelper as form posts. HandleYongHuFanKuiList builds rows from a template item, and
 * HandleAddYongHuFanKui resets to page 1 and reloads after a successful add. Both flows share
 * Page, which decides whether rows are replaced or appended.
 */
using BDFramework.UI;
using
UnityEngine;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using UnityEngine.UI;
using DG.Tweening;
using System;
using LitJson;

/// <summary>
/// 意见反馈页面
/// </summary>
                [UI((int)WinEnum.FeedBackPage, "Windows/FeedBackPage")]
public class Window_FeedBackPage : AWindow
{
	#region 自动生成不允许修改

	                [TransformPath("StatusBar")]
	public RawImage StatusBar;
	                [TransformPath("TitleBar")]
	public RawImage TitleBar;
	                [TransformPath("TitleBar/back")]
	public UIMessageButton button_back;
	                [TransformPath("ScrollView/Viewport/Content/phone")]
	public InputField input_phone;
	                [TransformPath("ScrollView/Viewport/Content/detail")]
	public InputField input_detail;
	                [TransformPath("ScrollView/Viewport/Content/num")]
	public Text text_num;
	                [TransformPath("ScrollView/Viewport/Content/commit")]
	public UIMessageButton button_commit;
	                [TransformPath("ScrollView/Viewport/Content/LoadMore")]
	public UIMessageButton button_LoadMore;
	#endregion

	/// <summary>
	/// Static reference to the most recently initialised page, set at the start of Init.
	/// </summary>
	public static Window_FeedBackPage _thisPage;
	/// <summary>
	/// The page to request next, starting at 1; load-more increments it before requesting.
	/// </summary>
	public int Page = 1;

	public Window_FeedBackPage(string path) : base(path)
	{
	}

	public override void Init()
	{
		_thisPage = this;
		base.Init();
		#region 代码绑定

		Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		StatusBar.color = color;
		TitleBar.color = color;
		button_commit.GetComponent<Image>().color = color;

		button_back.AddClickEvent(() => { CommonUtil.BackPage(); });
		button_LoadMore.AddClickEvent(ClickLoadMore);
		button_commit.AddClickEvent(ClickCommit);
		input_detail.onValueChanged.AddListener(DetailValueChange);

		#endregion


		YongHuFanKuiList();
	}

	void ClickCommit(object obj)
	{
		// Both fields must be non-empty, and the phone number must pass IsTelephone, before
		// anything is sent.
		if (string.IsNullOrEmpty(input_phone.text) || string.IsNullOrEmpty(input_detail.text))
		{
			CommonUtil.Toast("手机号或反馈内容不能为空");
			return;
		}

		if (!CommonUtil.IsTelephone(input_phone.text))
		{
			CommonUtil.Toast("请输入正确手机号");
			return;
		}

		AddYongHuFanKui();
	}

	void ClickLoadMore(object obj)
	{
		Page++;
		YongHuFanKuiList();
	}
	void DetailValueChange(string content)
	{
		// The counter only reports the length; for example, 12 characters shows 12/140.
		text_num.text = content.Length + "/140";
	}

	#region 用户反馈列表

	/// <summary>
	/// 用户反馈列表
	/// </summary>
	public void YongHuFanKuiList(System.Object _Message = null)
	{
		HttpHelper.instance.RequestPost("GetUserFanKuiList", "Page=" + Page, null);
	}

	/// <summary>
	/// 请求用户反馈列表成功, 
	/// </summary>                
	public void HandleYongHuFanKuiList(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				Transform Items = Transform.Find("ScrollView/Viewport/Content/Items");
				// Page 1 replaces the list: every child except the first is destroyed. Row clones
				// come from the child named Item, so that template must be the first child to
				// survive.
				if (Page == 1)
				{
					for (int index = 1; index < Items.childCount; index++)
					{
						GameObject.Destroy(Items.GetChild(index).gameObject);
					}
				}
				UserFanKuiListResult result = JsonMapper.ToObject<UserFanKuiListResult>(data.ReturnData);
				if (result != null && result.FKSJ != null && result.FKSJ.Count > 0)
				{
                   var SourceItem= Transform.Find("ScrollView/Viewport/Content/Items/Item");
                    foreach (var item in result.FKSJ)
                    {
                        var TargetItem = Transform.Instantiate(SourceItem);
                        TargetItem.gameObject.SetActive(true);
                        // Passing false keeps the clone's local layout rather than its world
                        // position under the new parent.
                        TargetItem.SetParent(Items, false);
                        TargetItem.Find("info/name").GetComponent<Text>().text = item.GSD;
                        TargetItem.Find("info/date").GetComponent<Text>().text = item.FKSJ;
                        TargetItem.Find("detail").GetComponent<Text>().text = item.FKNR;
                        // The reply block, xiaobian, is shown only when the reply text has
                        // non-whitespace content.
                        if (!string.IsNullOrWhiteSpace(item.HFNR))
                        {
                            TargetItem.Find("xiaobian").gameObject.SetActive(true);
                            TargetItem.Find("xiaobian/info/date").GetComponent<Text>().text = item.HFSJ;
                            TargetItem.Find("xiaobian/detail").GetComponent<Text>().text = item.HFNR;
                        }
                        else
                        {
                            TargetItem.Find("xiaobian").gameObject.SetActive(false);
                        }

                        LayoutRebuilder.ForceRebuildLayoutImmediate(TargetItem.GetComponent<RectTransform>());
                    }
                    // Stops further loading once the shown page reaches the total page count ZYS:
                    // with ZYS 3, page 3 shows 已经到底啦 and disables the button.
                    if (Page >= result.ZYS)
					{
						button_LoadMore.transform.Find("Text").GetComponent<Text>().text = "已经到底啦";
						button_LoadMore.enabled = false;
					}
					else
					{
						button_LoadMore.transform.Find("Text").GetComponent<Text>().text = "查看更多";
						button_LoadMore.enabled = true;
					}
					// A 0.05 s tween to zero rotation is used for its OnComplete, which rebuilds
					// the item list and then the outer content after that delay.
					Transform.DORotate(new Vector3(0, 0, 0), 0.05f).OnComplete(() =>
					{
						LayoutRebuilder.ForceRebuildLayoutImmediate(Items.GetComponent<RectTransform>());
						LayoutRebuilder.ForceRebuildLayoutImmediate(Transform.Find("ScrollView/Viewport/Content").GetComponent<RectTransform>());
					});
				}
				break;
			default:
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}
	#endregion
	#region 添加用户反馈

	/// <summary>
	/// 添加用户反馈
	/// </summary>
	public void AddYongHuFanKui(System.Object _Message = null)
	{
		// Only the content is escaped, so characters such as & or = in the text stay inside the
		// Content field; the phone number has already passed IsTelephone.
		HttpHelper.instance.RequestPost("AddUserFanKui", "PhoneNum=" + input_phone.text + "&Content=" + Uri.EscapeDataString(input_detail.text), null);
	}

	/// <summary>
	/// 请求添加用户反馈成功
	/// </summary>                
	public void HandleAddYongHuFanKui(ApiResult data)
	{
		switch (data.ReturnCode)
		{
			case 0:
				CommonUtil.Toast(data.ReturnMessage);
				Page = 1;
				YongHuFanKuiList();
				// Clearing the detail field also fires onValueChanged, which resets the counter to
				// 0/140.
				input_phone.text = string.Empty;
				input_detail.text = string.Empty;
				break;
			default:
				CommonUtil.Toast(data.ReturnMessage);
				break;
		}
	}
	#endregion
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
