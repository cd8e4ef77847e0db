/*
 * Member list window with two tabs, registered users and shared, each a scroll content filled from
 * row and load-more templates. IsFx picks the active tab, Pageindex is the last requested page,
 * and allPage is the page total from the latest reply. FirstLoadData shows the cached
 * "GetMyMambers" result, tab clicks clear that tab and request page 1, and the load-more button
 * requests the next page. Each reply comes back through the screen view's binding to LoadData via
 * the static _thisPage, which appends rows to the active tab.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace BDFramework.UI
{
    [UI((int)WinEnum.WoDeYongHu, @"Windows/WoDeYongHu")]
    public class Window_WoDeYongHu : AWindow
    {
        [TransformPath(@"StatusBar")]
        public RawImage StatusBar;

        [TransformPath(@"TitleBar")]
        public RawImage TitleBar;

        [TransformPath(@"TitleBar/back")]
        public UIMessageButton btn_back;

        [TransformPath(@"FunctionChoose/ZhuCeYongHu")]
        public UIMessageButton btn_zhuce;

        [TransformPath(@"FunctionChoose/FenXiangKe")]
        public UIMessageButton btn_fenxiang;

        [TransformPath(@"FunctionContent/zcyh/Viewport/Item")]
        public Transform transform_zcyh;
        [TransformPath(@"FunctionContent/zcyh/Viewport/Content")]
        public Transform transform_zcyhContent;
        [TransformPath(@"FunctionContent/zcyh/Viewport/NoData")]
        public Transform transform_zcyhNoData;

        [TransformPath(@"FunctionContent/fxk/Viewport/Item")]
        public Transform transform_fxk;
        [TransformPath(@"FunctionContent/fxk/Viewport/Content")]
        public Transform transform_fxkContent;
        [TransformPath(@"FunctionContent/fxk/Viewport/NoData")]
        public Transform transform_fxkNoData;

        [TransformPath(@"FunctionContent/zcyh/Viewport/LoadMore")]
        public Transform transform_LoadMore;

        [TransformPath(@"FunctionContent")]
        public Transform transform_FunctionContent;

        [TransformPath(@"FunctionChoose/Line")]
        public Transform transform_Line;

        /// <summary>
        /// Set in Init; the screen view's network callback uses it to reach the live window.
        /// </summary>
        public static Window_WoDeYongHu _thisPage = null;

        private int allPage;
        private int Pageindex;
        private bool IsFx;
        /// <summary>
        /// Static, so the last non-null cached reply is kept across window instances and reused
        /// when no new one is cached.
        /// </summary>
        private static ApiResult apiResult;
        public Window_WoDeYongHu(string path) : base(path) { }

        public override void Init()
        {
            base.Init();

            _thisPage = this;
            //皮肤颜色获取
            Color ThisSkin = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            StatusBar.color = ThisSkin;
            TitleBar.color = ThisSkin;
            transform_Line.GetComponent<RawImage>().color = ThisSkin;

            btn_back.AddClickEvent(() =>
            {
                CommonUtil.BackPage();
            });

            btn_zhuce.AddClickEvent(() =>
            {
                Pageindex = 1;
                IsFx = false;
                // GameObject.Destroy is deferred until the end of the frame, so children are still
                // present while the loop walks childCount by index.
                for (int i = 0; i < transform_zcyhContent.childCount; i++)
                {
                    GameObject.Destroy(transform_zcyhContent.GetChild(i).gameObject);
                }
                HttpHelper.instance.RequestPost("GetMyMambers", $"UId={UserData.instance.UserId}&Page=1&IsFx=false");
                // Tabs are switched by sliding the content panel, to 360 for this tab and -360 for
                // the shared tab, with the underline moved to -180 and 180 to match.
                transform_FunctionContent.DOLocalMoveX(360, 0.3f);
                transform_Line.DOLocalMoveX(-180, 0.3f);
            });

            btn_fenxiang.AddClickEvent(() =>
            {
                Pageindex = 1;
                IsFx = true;
                for (int i = 0; i < transform_fxkContent.childCount; i++)
                {
                    GameObject.Destroy(transform_fxkContent.GetChild(i).gameObject);
                }
                HttpHelper.instance.RequestPost("GetMyMambers", $"UId={UserData.instance.UserId}&Page=1&IsFx=true");
                transform_FunctionContent.DOLocalMoveX(-360, 0.3f);
                transform_Line.DOLocalMoveX(180, 0.3f);
            });
        }

        public override void FirstLoadData()
        {
            IsFx = false;
            Pageindex = 1;
            // A cached GetMyMambers reply must exist now or from an earlier open, since apiResult
            // is used below without a null check.
            ApiResult _apiResult = NetMessage.GetDataManager<ApiResult>("GetMyMambers");
            if (_apiResult != null)
            {
                Window_WoDeYongHu.apiResult = _apiResult;
            }
            LoadData(apiResult.ReturnCode, JsonMapper.ToObject<List<LC_V_UserMambers>>(apiResult.ReturnData));

            base.FirstLoadData();
        }

        /// <summary>
        /// Page is the total page count, taken from ReturnCode by both callers; rows are only
        /// appended here, and clearing happens in the tab handlers.
        /// </summary>
        public void LoadData(int Page,List<LC_V_UserMambers> lC_V_UserMambers)
        {
            allPage = Page;
            foreach (LC_V_UserMambers item in lC_V_UserMambers)
            {
                Transform Item = GameObject.Instantiate(transform_zcyh);
                CommonUtil.ShowHead(item.HeadIcon, item.Id.ToString(),Item.GetChild(0).GetComponent<RoundedRawImage>());
                Item.GetChild(1).GetComponent<Text>().text = item.NickName;
                Item.GetChild(2).GetComponent<Text>().text = item.Telephone;
                Item.GetChild(3).GetComponent<Text>().text = item.RegisterDate.ToString("yyyy-MM-dd HH:mm");
                Item.gameObject.SetActive(true);
                // IsFx at the moment the reply is handled decides which tab receives the row.
                Item.SetParent(IsFx ? transform_fxkContent : transform_zcyhContent, false);
            }
            // Example: allPage 3 and Pageindex 1 add a LoadMore button; two clicks later Pageindex
            // is 3 and none is added.
            if (Pageindex < allPage)
            {
                Transform _tranf = UnityEngine.Object.Instantiate(transform_LoadMore);
                _tranf.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    // The button removes itself before the request, so each list ends with at most
                    // one button and the next reply may add a fresh one at the bottom.
                    UnityEngine.Object.Destroy(_tranf.gameObject);
                    Pageindex++;
                    // Interpolating the bool yields "True" or "False", unlike the lowercase
                    // literals sent by the tab handlers.
                    HttpHelper.instance.RequestPost("GetMyMambers", $"UId={UserData.instance.UserId}&Page={Pageindex}&IsFx={IsFx}");
                });
                _tranf.gameObject.SetActive(true);
                _tranf.SetParent(IsFx ? transform_fxkContent : transform_zcyhContent, false);
            }

            // The registered tab's NoData is only ever switched on here; the shared tab's is also
            // switched off once it has rows.
            if (transform_zcyhContent.childCount == 0)
            {
                transform_zcyhNoData.gameObject.SetActive(true);
            }
            if (transform_fxkContent.childCount == 0)
            {
                transform_fxkNoData.gameObject.SetActive(true);
            }
            else
            {
                transform_fxkNoData.gameObject.SetActive(false);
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
}
