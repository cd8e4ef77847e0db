/*
 * Builds the prayer-record window for the god chosen in BlessTowerHelper.PleaseGodId. Init colours
 * the bars from the stored skin colour and wires the back button, two wish buttons that navigate
 * to XuYuanTianXiePage, and two tabs that slide the content panel. FirstLoadData clones a row
 * template for each wish in the god's NowPray and AchievePray lists. Tapping a NowPray row posts
 * qft/Votive and, on success, moves the wish to AchievePray and adds a row to the second list.
 * Replies arrive through the single global ApiMsgCallBack, which votivePending guards.
 */
using BDFramework.Mgr;
using BDFramework.UI;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;
using BDFramework.Net;
using DG.Tweening;
using LitJson;
using BDFramework.ScreenView;

[UI((int)WinEnum.XuYuanChaKanPage, "Windows/XuYuanChaKanPage")]
public class Window_XuYuanChaKanPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("FunctionCentent/XuYuan1/icon")]
    public Image Img_Icon1;
    [TransformPath("FunctionCentent/XuYuan2/icon")]
    public Image Img_Icon2;
    [TransformPath("FunctionCentent/XuYuan2/xuyuan")]
    public UIMessageButton btn_xuyuan2;
    [TransformPath("FunctionCentent/XuYuan1/xuyuan")]
    public UIMessageButton btn_xuyuan1;
    [TransformPath("FunctionCentent/XianQiu/Viewport/Item")]
    public Transform transform_XianQiuitem;
    [TransformPath("FunctionCentent/XianQiu/Viewport/Content")]
    public Transform transform_XianQiuContent;
    [TransformPath("FunctionCentent/ShiXian/Viewport/Item")]
    public Transform transform_ShiXianitem;
    [TransformPath("FunctionCentent/ShiXian/Viewport/Content")]
    public Transform transform_ShiXianContent;
    [TransformPath("FunctionChoose/weishixian")]
    public UIMessageButton btn_weishixian;
    [TransformPath("FunctionChoose/yishixian")]
    public UIMessageButton btn_yishixian;
    [TransformPath("FunctionCentent")]
    public Transform transform_FunctionCentent;
    [TransformPath("FunctionChoose/line")]
    public Transform transform_line;

    /// <summary>
    /// Read once in Init and reused to mark whichever tab is active.
    /// </summary>
    private Color skinColor;
    /// <summary>
    /// True from a row tap until its reply handler runs; while it is set, taps on every row are
    /// ignored.
    /// </summary>
    private bool votivePending;

    public Window_XuYuanChaKanPage(string path)
        : base(path)
    {

    }
    public override void Init()
    {
        base.Init();
        // e81123 is the fallback when no SkinColor key has been saved.
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = skinColor;
        TitleBar.color = skinColor;

        // The window opens with btn_weishixian coloured as the active tab.
        btn_weishixian.GetComponent<Text>().color = skinColor;
        transform_line.GetComponent<RawImage>().color = skinColor;

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        btn_xuyuan1.AddClickEvent(() =>
        {
            // Clearing IsFirstPray makes the fill page send IsFirst=False with its qft/Pray
            // request.
            BlessTowerHelper.IsFirstPray = false;
            ManagerBase<ScreenViewManager, ScreenViewAttribute>.instance.MainLayer.BeginNavTo("XuYuanTianXiePage");
        });

        btn_xuyuan2.AddClickEvent(() =>
        {
            BlessTowerHelper.IsFirstPray = false;
            ManagerBase<ScreenViewManager, ScreenViewAttribute>.instance.MainLayer.BeginNavTo("XuYuanTianXiePage");
        });

        btn_weishixian.AddClickEvent(() =>
        {
            // The tabs use mirrored targets over 0.3 s: this one moves the content to x 360 and
            // the line to -180, the other moves them to -360 and 180, and the inactive label gets
            // hex 323232.
            transform_FunctionCentent.DOLocalMoveX(360f, 0.3f);
            transform_line.DOLocalMoveX(-180f, 0.3f);
            btn_weishixian.GetComponent<Text>().color = skinColor;
            btn_yishixian.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
        });

        btn_yishixian.AddClickEvent(() =>
        {
            transform_FunctionCentent.DOLocalMoveX(-360f, 0.3f);
            transform_line.DOLocalMoveX(180f, 0.3f);
            btn_weishixian.GetComponent<Text>().color = CommonUtil.HexToColor("323232");
            btn_yishixian.GetComponent<Text>().color = skinColor;
        });
    }

    public override void FirstLoadData()
    {
        // Expects pleaseGodsRecords to hold an entry for PleaseGodId; its GodCode names the sprite
        // in PicShenXiang, and both icons share that sprite.
        var godImg = BlessTowerHelper.pleaseGodsRecords.Find(n => n.Id == BlessTowerHelper.PleaseGodId);
        Img_Icon1.sprite = BResources.LoadSprite("PicShenXiang", godImg.GodCode.ToString());
        Img_Icon2.sprite = Img_Icon1.sprite;

        // Expects the GetPrayRecords binding to have stored a record for this god before the
        // window loads.
        var QFTEntity = BlessTowerHelper.qFTPrayRecords.Find(n => n.PleaseGodId == BlessTowerHelper.PleaseGodId);

        foreach (var item in QFTEntity.NowPray)
        {
            var trans = GameObject.Instantiate(transform_XianQiuitem);
            // Each row template holds the desire and EdgeMaster texts under child 1, and under
            // child 2 it holds the date at index 1 and the action button at index 0.
            trans.GetChild(1).GetChild(0).GetComponent<Text>().text = item.Desire;
            trans.GetChild(1).GetChild(1).GetComponent<Text>().text = item.EdgeMaster;
            trans.GetChild(2).GetChild(1).GetComponent<Text>().text = item.PrayDate;
            trans.GetChild(2).GetChild(0).GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                if (votivePending) return;
                votivePending = true;
                // The row is removed when it is tapped, before the server answers.
                GameObject.Destroy(trans.gameObject);

                // Only one global callback exists, so a second tap is ignored until the reply
                // arrives. The handler clears the callback itself after it runs.
                NetMessageProcessing.instance.ApiMsgCallBack = (d) =>
                {
                    var api = (ApiResult)d;
                    // This runs after the foreach has finished, so removing from NowPray does not
                    // disturb its enumeration, and the shared record now lists the wish under
                    // AchievePray for later loads.
                    if (api.ReturnCode == 0)
                    {
                        QFTEntity.AchievePray.Add(item);
                        QFTEntity.NowPray.Remove(item);
                        var temp = GameObject.Instantiate(transform_ShiXianitem);
                        temp.GetChild(1).GetChild(0).GetComponent<Text>().text = item.Desire;
                        temp.GetChild(1).GetChild(1).GetComponent<Text>().text = item.EdgeMaster;
                        temp.GetChild(2).GetChild(1).GetComponent<Text>().text = item.PrayDate;
                        temp.gameObject.SetActive(true);
                        temp.SetParent(transform_ShiXianContent, false);
                    }
                    // Tweening the window rotation to zero over 0.05 s delays the forced rebuild
                    // of the second list until the tween completes, after the new row has been
                    // added.
                    this.Transform.DORotate(new Vector3(0, 0, 0), 0.05f).OnComplete(() =>
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(transform_ShiXianContent.GetComponent<RectTransform>());

                    });
                    // Also runs for failed replies, so a non-zero code still frees the callback
                    // and allows another tap.
                    NetMessageProcessing.instance.ApiMsgCallBack = null;
                    votivePending = false;
                };
                // The callback is assigned before posting and the post passes null, so the reply
                // is handled by the ApiMsgCallBack set above.
                MonoSingleton<HttpHelper>.instance.RequestPost("qft/Votive", string.Format("PrayId={0}", item.Id), null);
            });
            trans.gameObject.SetActive(true);
            // SetParent with false keeps the clone's local values instead of its world position.
            trans.SetParent(transform_XianQiuContent, false);
        }
        this.Transform.DORotate(new Vector3(0, 0, 0), 0.05f).OnComplete(() =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform_XianQiuContent.GetComponent<RectTransform>());
        });

        // Achieved rows get the same texts but no button handler.
        foreach (var item in QFTEntity.AchievePray)
        {
            var trans = GameObject.Instantiate(transform_ShiXianitem);
            trans.GetChild(1).GetChild(0).GetComponent<Text>().text = item.Desire;
            trans.GetChild(1).GetChild(1).GetComponent<Text>().text = item.EdgeMaster;
            trans.GetChild(2).GetChild(1).GetComponent<Text>().text = item.PrayDate;
            trans.gameObject.SetActive(true);
            trans.SetParent(transform_ShiXianContent,false);
        }
        this.Transform.DORotate(new Vector3(0, 0, 0), 0.05f).OnComplete(() =>
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform_ShiXianContent.GetComponent<RectTransform>());
        });
        base.FirstLoadData();
    }

    /// <summary>
    /// Destroy, Close and Update only pass through to AWindow.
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
