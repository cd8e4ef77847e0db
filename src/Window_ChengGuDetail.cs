/*
 * Shows the reading for a birth time that the ChengGuFenXi window has already fetched and cached
 * under the jc/GetIsBuyChengGu key. Init tints the status bar, title bar and button with the saved
 * skin colour and wires the back button. FirstLoadData then reads the cached result, adds four
 * table lookups taken from year, month, day and hour data, and looks up the texts for that total
 * and the gender. Each of the four text sections is filled in, or hidden together with its icon
 * when its text is blank.
 */
using BDFramework;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

#region ###################### Window_ChengGuDetail ######################
[UI(43, "Windows/ChengGuDetail")]
public class Window_ChengGuDetail : AWindow
{
	#region UI变量

	[TransformPath("StatusBar")] public RawImage         StatusBar;
	[TransformPath("TitleBar")]    public RawImage         TitleBar;
	[TransformPath("TitleBar/back")]       public UIMessageButton  btn_back;
	[TransformPath("ScrollView/Viewport/Content")]       public RectTransform       ChengGuNeiRong;
	[TransformPath("ScrollView/Viewport/Content/BaZiCeSuan")]       public UIMessageButton       btn_BaZiCeSuan;

	#endregion

	public Window_ChengGuDetail(string path) : base(path)
	{
	}

	#region 页面内的私有变量
	
	private DateTimeEntity CHU_SHENG_RI_QI { get; set; }

	#endregion
	

	/// <summary>
	/// 插入绑定的代码
	/// </summary>
	public override void Init()
	{
		base.Init();
		// Falls back to e81123 when no SkinColor preference has been saved.
		Color skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
		StatusBar.color = skinColor;
		TitleBar.color = skinColor;
		btn_BaZiCeSuan.GetComponent<RoundedRawImage>().color = skinColor;
		btn_back.AddClickEvent(delegate() { CommonUtil.BackPage(); });
		btn_BaZiCeSuan.AddClickEvent(BaZiDaShiClick);
	}

	
	//第一次数据绑定，会在这里进行
	public override void FirstLoadData()
	{
		ChengGuWebResult webResult = NetMessage.GetDataManager<ChengGuWebResult>("jc/GetIsBuyChengGu", false);
		// GLSJ is the birth time the previous window wrote into the cached result before storing
		// it, not a value parsed from the server reply.
		CHU_SHENG_RI_QI = webResult.GLSJ;
		//- 计算过程 K61+Q2+Q62+Q3
		double K61 = DbData.GetChengGuNian(webResult.BZSJ.NGZ);
		// YGZ[1] and SGZ[1] take the second character of the YGZ and SGZ strings, while the year
		// lookup uses the whole NGZ string and the day lookup uses NLR.
		double Q2  = DbData.GetChengGuYue(webResult.BZSJ.YGZ[1].ToString());
		double Q62 = DbData.GetChengGuRi(webResult.NLSJ.NLR);
		double Q3  = DbData.GetChengGuShi(webResult.BZSJ.SGZ[1].ToString());
		//- 撑骨类断于数据 L总计 四柱 W性别 
		ChengGuJiSuanReslut resualt = DbData.GetChengGuDuanYu(K61 + Q2 + Q62 + Q3, webResult.XB);
		//- 整体解释 dh_duan_yu
		if (!string.IsNullOrWhiteSpace(resualt.ZLJS))
		{
			ChengGuNeiRong.Find("GuZhong").GetComponent<Text>().text = resualt.ZLJS;
		}
		else
		{
			// A blank ZLJS hides both its icon and its text so no empty section is left; the three
			// blocks below follow the same rule for their own fields.
			ChengGuNeiRong.Find("icon1").gameObject.SetActive(false);
			ChengGuNeiRong.Find("GuZhong").gameObject.SetActive(false);
		}
		//- 撑骨格文 cg_duan_yu
		if (!string.IsNullOrWhiteSpace(resualt.CGGW))
		{
			ChengGuNeiRong.Find("YuanWen").GetComponent<Text>().text = resualt.CGGW;
		}
		else
		{
			ChengGuNeiRong.Find("icon2").gameObject.SetActive(false);
			ChengGuNeiRong.Find("YuanWen").gameObject.SetActive(false);
		}
		//- 撑骨格解释 kou_jue_he_cj
		if (!string.IsNullOrWhiteSpace(resualt.CGGJS))
		{
			ChengGuNeiRong.Find("ShiYi").GetComponent<Text>().text = resualt.CGGJS;
		}
		else
		{
			ChengGuNeiRong.Find("icon3").gameObject.SetActive(false);
			ChengGuNeiRong.Find("ShiYi").gameObject.SetActive(false);
		}
		//- 通俗意译 my_desc  
		if (!string.IsNullOrWhiteSpace(resualt.MYJS))
		{
			ChengGuNeiRong.Find("XiangJie").GetComponent<Text>().text = resualt.MYJS;
		}
		else
		{
			ChengGuNeiRong.Find("icon4").gameObject.SetActive(false);
			ChengGuNeiRong.Find("XiangJie").gameObject.SetActive(false);
		}
		base.FirstLoadData();
	}

	
	#region 按钮事件

	private void BaZiDaShiClick(object _Message)
	{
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

#endregion
