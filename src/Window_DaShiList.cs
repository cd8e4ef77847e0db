/*
 * Window listing masters for the question type held in MasterHelper, with a sort dropdown and a
 * zodiac filter dialog. Init renders the list already held in MasterHelper.Master_QTypePrices,
 * builds twelve zodiac toggles and wires the filter and sort controls, which clear the list, reset
 * MasterHelper.PageIndex to 1 and post ds/GetMasters. ReceiveDsGetMasters turns each reply into
 * cloned rows and adds a LoadMore button while MasterHelper.AllPage is not reached. Zodiac holds
 * the pending filter, AppliedZodiac the one last confirmed and Sort the dropdown index; Zodiac and
 * Sort go into every request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using LitJson;

/// <summary>
/// Window问大师列表
/// </summary>
[UI(10, "Windows/DaShiList")]
public class Window_DaShiList : AWindow
{
    #region 主题色

		//状态条
		[TransformPath("StatusBar")]
		public RawImage StatusBar;

		//标题条
		[TransformPath("TitleBar")]
		public RawImage TitleBar;
		#endregion

        #region 分类条件筛选

        //标题名
        [TransformPath("TitleBar/title")]
        public Text txt_title;

        //筛选
        [TransformPath("function/Screen")]
        public UIMessageButton btn_Screen;

        //左边的 X 按钮
        [TransformPath("TitleBar/back")]
        public UIMessageButton btn_back;

        //下拉框选择星级
        [TransformPath("function/Dropdown")]
        public Dropdown DropdownList;

        //筛选板
        [TransformPath("ShengXiaoDialog")]
        public Transform transform_ShengXiaoDialog;

        // 筛选连续色
        [TransformPath("ShengXiaoDialog/Title")]
        public RawImage transform_SX_Title;

        //生肖子节点
        [TransformPath("ShengXiaoDialog/SXItem")]
        public Transform transform_SXItem;

        //生肖子节点
        [TransformPath("ShengXiaoDialog/ShengXiao")]
        public Transform transform_ShengXiao;

        // 取消筛选
        [TransformPath("ShengXiaoDialog/Operation/Cancel")]
        public UIMessageButton btn_SX_Cancel;

        // 确定筛选
        [TransformPath("ShengXiaoDialog/Operation/Sure")]
        public UIMessageButton btn_SX_Sure;

        //用户布局
        [TransformPath("ScrollView/Viewport/item")]
        public Transform transform_item;

        // 内容子节点
        [TransformPath("ScrollView/Viewport/Content")]
        public Transform transform_Content;

        //暂无大师
        [TransformPath("ScrollView/Viewport/NoData")]
        public Transform transform_NoData;

        // 加载更多
        [TransformPath("ScrollView/Viewport/LoadMore")]
        public Transform transform_LoadMore;

        #endregion

        // 私有变量
        private string Zodiac;
        // 已生效的生肖筛选
        private string AppliedZodiac = string.Empty;
        // 排序类型
        private int Sort;



        //-------vvv   private vars   vvv---
        public static Window_DaShiList _thisPage;

        public Window_DaShiList(string path) : base(path)
        {
        }

        public override void Init()
        {
            // Starts with no zodiac filter, so the first requests send an empty Zodiac.
            Zodiac = string.Empty;
            _thisPage = this;
            base.Init();

            //修改主题色背景
            Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            StatusBar.color = color;
            TitleBar.color = color;
            transform_SX_Title.color = color;
            // The Sure label takes the theme colour too, read from a Text component on the button
            // object itself.
            btn_SX_Sure.GetComponent<Text>().color = color;

            // 关闭页面
            btn_back.AddClickEvent(delegate
            {
                CommonUtil.BackPage();
            });

            // Renders whatever was loaded into MasterHelper before this window opened; the NoData
            // check there relies on MasterHelper.PageIndex already being set.
            ReceiveDsGetMasters(MasterHelper.Master_QTypePrices);

            // 生肖
            string[] shengxiao_string = new string[] { "鼠", "牛", "虎", "兔", "龙", "蛇", "马", "羊", "猴", "鸡", "狗", "猪" };
            // One toggle is cloned per sign into the ShengXiao container. Turning a toggle on
            // records its sign; turning it off leaves Zodiac unchanged, so the last sign switched
            // on wins.
            foreach (string item in shengxiao_string)
            {
                Transform temp = UnityEngine.Object.Instantiate<Transform>(transform_SXItem);
                temp.GetChild(1).GetComponent<Text>().text = item;        //名字
                temp.gameObject.SetActive(true);
                // 绑定生肖筛选值
                temp.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool obj)
                {
                    if (obj) Zodiac = item;
                });
                temp.SetParent(transform_ShengXiao, false);
            }

            // 星级
            DropdownList.onValueChanged.AddListener(delegate (int num)
            {
                // A new dropdown index restarts paging: cached results are cleared, the page
                // resets to 1, rows and LoadMore are destroyed (deferred to frame end, so
                // childCount stays stable in the loop), and the index becomes Sort. The request
                // uses the current Zodiac.
                MasterHelper.Master_QTypePrices.Clear();
                MasterHelper.PageIndex = 1;

                for (int i = 0; i < transform_Content.childCount; i++)
                {
                    UnityEngine.Object.Destroy(transform_Content.GetChild(i).gameObject);
                }
                Sort = num;
                MonoSingleton<HttpHelper>.instance.RequestPost("ds/GetMasters", string.Format("QTypeId={0}&Page={1}&Zodiac={2}&Sort={3}", MasterHelper.QTypeId, MasterHelper.PageIndex, Zodiac, Sort), null);
            });
            btn_Screen.AddClickEvent(delegate
            {
                transform_ShengXiaoDialog.gameObject.SetActive(true);
            });

            // 生肖取消
            btn_SX_Cancel.AddClickEvent(delegate
            {
                transform_ShengXiaoDialog.gameObject.SetActive(false);
                // Cancel restores the applied sign without refetching, so the list shown keeps its
                // old filter.
                Zodiac = AppliedZodiac;
            });

            // 生肖确定
            btn_SX_Sure.AddClickEvent(delegate
            {
                // Confirm runs the same reset as the dropdown, sends the chosen sign and only then
                // records it as applied.
                MasterHelper.Master_QTypePrices.Clear();
                MasterHelper.PageIndex = 1;

                for (int i = 0; i < transform_Content.childCount; i++)
                {
                    UnityEngine.Object.Destroy(transform_Content.GetChild(i).gameObject);
                }
                MonoSingleton<HttpHelper>.instance.RequestPost("ds/GetMasters", string.Format("QTypeId={0}&Page={1}&Zodiac={2}&Sort={3}", MasterHelper.QTypeId, MasterHelper.PageIndex, Zodiac, Sort), null);
                // From here on, Cancel returns to this sign.
                AppliedZodiac = Zodiac;
                transform_ShengXiaoDialog.gameObject.SetActive(false);
            });

            // 标题名
            txt_title.text = MasterHelper.QTypeName;
        }

        internal void ReceiveDsGetMasters(List<LC_V_Master_QTypePrice> lC_V_Master_QTypePrices)
        {
            // NoData appears only when page 1 comes back empty; an empty later page hides NoData
            // and leaves the existing rows.
            if (MasterHelper.PageIndex == 1 && lC_V_Master_QTypePrices.Count == 0)
            {
                transform_NoData.gameObject.SetActive(true);
            }
            else
            {
                transform_NoData.gameObject.SetActive(false);
            }
            using (List<LC_V_Master_QTypePrice>.Enumerator enumerator = lC_V_Master_QTypePrices.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LC_V_Master_QTypePrice entity = enumerator.Current;
                    Transform transform = UnityEngine.Object.Instantiate<Transform>(transform_item);
                    CommonUtil.ShowHead(entity.MasterIcon, entity.MasterUserId.ToString(), transform.GetChild(0).GetChild(0).GetComponent<RoundedRawImage>());
                    transform.GetChild(0).GetChild(1).GetComponent<Text>().text = entity.MasterName;                //大师名
                    // Score label uses one decimal, e.g. 4.56 shows 4.6.
                    transform.GetChild(0).GetChild(2).GetComponent<Text>().text = entity.Score.ToString("f1");
                    // Lights ceil(Score) stars, e.g. Score 3.2 lights children 0 to 3, four stars;
                    // the score label needs at least that many star children.
                    for (int i = 0; i < Math.Ceiling(entity.Score); i++)
                    {
                        transform.GetChild(0).GetChild(2).GetChild(i).GetComponent<Image>().sprite = BResources.LoadSprite("PicCommon", "xing_liang");
                    }
                    // Masters flagged IsOrderTakingJs show a full-for-today notice and, on click,
                    // a toast instead of opening the detail page.
                    if (entity.IsOrderTakingJs)
                    {
                        transform.GetChild(1).gameObject.SetActive(true);
                        transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}今日订单已满", entity.MasterName);
                    }
                    //大师标志
                    if (entity.MasterIdentity == 0)//大师标志Ⅴ
                    {
                        // Badge child 3 shows only for identity 0.
                        transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
                    }
                    else //大师标识，Ⅴ
                    {
                        transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
                    }
                    // Identity 2 gets one rank label, and every other value gets the other.
                    transform.GetChild(0).GetChild(4).GetChild(0).GetComponent<Text>().text = (entity.MasterIdentity == 2) ? "资深" : "高级";
                    // Skill is split on commas and each part clones the first child of child 5 as
                    // a tag; an empty Skill still yields one empty tag.
                    string[] skillList = entity.Skill.Split(new char[] { ',' });
                    // 擅长子类型
                    foreach (string item in skillList)
                    {
                        Transform temp = UnityEngine.Object.Instantiate<Transform>(transform.GetChild(0).GetChild(5).GetChild(0));
                        temp.GetChild(0).GetComponent<Text>().text = item;
                        temp.gameObject.SetActive(true);
                        temp.SetParent(transform.GetChild(0).GetChild(5), false);
                    }
                    // 刷新水平列表布局
                    vp_Timer.In(0.05f, delegate
                    {
                        // The tag row's layout is rebuilt after a 0.05 s delay, once the new tags
                        // are in place, so the horizontal list sizes to them.
                        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetChild(0).GetChild(5).GetComponent<RectTransform>());
                    }, null);
                    transform.GetChild(0).GetChild(6).GetComponent<Text>().text = string.Format("￥{0}", entity.ZxPrice);                              //费用
                    transform.GetChild(0).GetChild(7).GetComponent<Text>().text = entity.Comment;
                    transform.GetChild(0).GetChild(9).GetChild(1).GetComponent<Text>().text = string.Format("{0}单", entity.OrderNumber);//接单数
                    transform.GetChild(0).GetChild(10).GetChild(1).GetComponent<Text>().text = string.Format("{0}关注", entity.FollowNumber);//关注数
                    transform.GetChild(0).GetChild(11).GetChild(1).GetComponent<Text>().text = string.Format("{0}分钟回复", entity.ReplySpeed);//平均回复速度
                    // entity is declared inside the loop, so each row's click handler uses its own
                    // master.
                    transform.GetComponent<UIMessageButton>().AddClickEvent(delegate
                    {
                        if (entity.IsOrderTakingJs)
                        {
                            CommonUtil.Toast(string.Format("{0}今日订单已满", entity.MasterName));
                        }
                        else
                        {
                            MasterHelper.ToDaShiDetail(entity.MasterId);
                        }
                    });
                    transform.gameObject.SetActive(true);
                    transform.SetParent(transform_Content, false);
                }
            }
            // LoadMore is appended while MasterHelper.PageIndex < MasterHelper.AllPage; clicking
            // removes it, advances the shared page and fetches the next page with the current
            // Zodiac and Sort. For example, page 1 of 2 shows the button and page 2 of 2 does not.
            if (MasterHelper.PageIndex < MasterHelper.AllPage)
            {
                Transform temp = UnityEngine.Object.Instantiate<Transform>(transform_LoadMore);
                temp.GetComponent<UIMessageButton>().AddClickEvent(delegate
                {
                    UnityEngine.Object.Destroy(temp.gameObject);
                    MasterHelper.PageIndex++;
                    MonoSingleton<HttpHelper>.instance.RequestPost("ds/GetMasters", string.Format("QTypeId={0}&Page={1}&Zodiac={2}&Sort={3}", MasterHelper.QTypeId, MasterHelper.PageIndex, Zodiac, Sort), null);
                });
                temp.gameObject.SetActive(true);
                temp.SetParent(transform_Content, false);
            }
        }

        public override void Destroy()
        {
            // Destroy, Close and Update only call the base versions.
            base.Destroy();
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// 需要用到的资源在这个里面下载
        /// </summary>
        public override void Update()
        {
            base.Update();
        }
        

}
