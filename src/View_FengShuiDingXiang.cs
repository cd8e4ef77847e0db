/*
 * Turns the device into a compass for setting a building's facing. Init subscribes Update to
 * BDLauncher.OnUpdate and enables the compass, and Destroy undoes both as a pair. Each frame,
 * Update reads the magnetic heading; when the heading has moved enough, it rotates the LuoPan dial
 * and refreshes both direction labels. DingXiangType 1 or 2 picks the title and help text, and the
 * DingXiang button stores the shown facing before opening FengShuiPaiPan.
 */
using BDFramework;
using BDFramework.UI;
using
UnityEngine;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using UnityEngine.UI;
using DG.Tweening;

[ScreenView("FengShuiDingXiang", false)]
public class ScreenView_FengShuiDingXiang : IScreenView
{
	public string Name { get; private set; }
	public bool IsLoad { get; private set; }

	public void BeginExit()
	{
		IsLoad = false;
		UIManager.instance.UnLoadWindows((int)WinEnum.FengShuiDingXiang);
	}

	public void BeginInit(bool IsLoadPage = true)
	{
		IsLoad = IsLoadPage;
		UIManager.instance.LoadWindows((int)WinEnum.FengShuiDingXiang, true);
		if (IsLoadPage)
		{
			UIManager.instance.ShowWindow((int)WinEnum.FengShuiDingXiang, true, UILayer.Bottom);
		}
	}

	public void ScreenViewCodeBinding()
	{
	}
}

                [UI((int)WinEnum.FengShuiDingXiang, "Windows/FengShuiDingXiang")]
public class Window_FengShuiDingXiang : AWindow
{
	#region 自动生成不允许修改

	                [TransformPath("StatusBar")]
	public RawImage StatusBar;
	                [TransformPath("TitleBar")]
	public RawImage TitleBar;
	                [TransformPath("TitleBar/back")]
	public UIMessageButton btn_back;
	                [TransformPath("TitleBar/title")]
	public Text text_title;
	                [TransformPath("LuoPan")]
	public Transform LuoPan;
	                [TransformPath("Direction")]
	public Text Direction;
	                [TransformPath("Direction2")]
	public Text Direction2;
	                [TransformPath("Explan")]
	public Text Explan;
	                [TransformPath("DingXiang")]
	public UIMessageButton DingXiang;
	#endregion

	/// <summary>
	/// The last heading drawn; it starts at -4, more than 3 from every heading, so the first
	/// heading read is drawn.
	/// </summary>
	float tempdushu = -4;
    /// <summary>
    /// Holds this frame's heading, truncated to whole degrees.
    /// </summary>
    int dushu;
    int jsdushu;
    public Window_FengShuiDingXiang(string path) : base(path)
	{
	}

	public override void Init()
	{
		BDLauncher.OnUpdate += Update;
		Input.compass.enabled = true;
		base.Init();
		#region 代码绑定

		Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		StatusBar.color = color;
		TitleBar.color = color;
		DingXiang.GetComponent<RoundedRawImage>().color = color;
		btn_back.AddClickEvent(() => { CommonUtil.BackPage(); });
		#endregion
		// Any DingXiangType other than 1 or 2 leaves the title and help text as the prefab has
		// them.
		if (UserData.instance.DingXiangType == 1)
		{
			text_title.text = "八宅风水罗盘定向";
			Explan.text = "请位于大门位置，背对大门，面朝室外，待罗盘中水珠变色即可确定坐向";
		}
		if (UserData.instance.DingXiangType == 2)
		{
			text_title.text = "玄空风水罗盘定向";
			Explan.text = "玄空风水，为堪舆学派的一种，用于考察地理风水的吉凶。就是研究人类赖以生存发展的微观物质（空气、水和土）和宏观环境（天地）的学说";
		}
		DingXiang.AddClickEvent(() =>
		{
			// Saves the Direction2 text, which is the facing from the last redraw and not a fresh
			// reading.
			UserData.instance.FengShuiZuoXiang = Direction2.text;
			if (UserData.instance.DingXiangType == 1)
			{
				CommonUtil.Toast("点击了八宅定向");
                CommonUtil.NextPage("FengShuiPaiPan");
            }
			if (UserData.instance.DingXiangType == 2)
			{
				CommonUtil.Toast("点击了玄空定向");
                CommonUtil.NextPage("FengShuiPaiPan");
            }
		});
	}

	public override void Destroy()
	{
		// Unsubscribing here stops a destroyed window from receiving frame updates.
		BDLauncher.OnUpdate -= Update;
		Input.compass.enabled = false;
		base.Destroy();
	}

	public override void Close()
	{
		base.Close();
	}

	public override void Update()
	{
		dushu = (int)Input.compass.magneticHeading;
		// Redraws only when the heading has moved more than 3 degrees from the last drawn one: if
		// the last drawn was 10, a reading of 13 keeps the dial and a reading of 14 redraws it.
		if (Mathf.Abs(tempdushu - dushu) > 3)
		{
			// The dial turns to the heading over 0.5 s at a constant rate.
			LuoPan.transform.DOLocalRotate(new Vector3(0, 0, dushu), 0.5f).SetEase(Ease.Linear);
			Direction.text = string.Format("{0} {1}°", NativeData.getJsWz(dushu), dushu);
			Direction2.text = NativeData.getJsFw(dushu);
            tempdushu = dushu;
        }
    }
}
