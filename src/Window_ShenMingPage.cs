/*
 * Builds the ShenMingPage window. Init tints the status and title bars with the stored skin color,
 * wires the back and two tab buttons, and clones one card per entry of
 * BlessTowerHelper.DaoJiaoShenMingDic into the DaoJiao or FoJiao grid by IsDao. Tab clicks slide
 * the underline and the content panel in opposite directions. Clicking a card opens JianJieDialog
 * with that entry's text and a GongFeng button. That button is shown only when pleaseGodsRecords
 * has no matching code. Tapping the dialog clears its handlers and hides it.
 */
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.ShenMingPage, "Windows/ShenMingPage")]
public class Window_ShenMingPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;

    [TransformPath("TitleBar")]
    public RawImage TitleBar;

    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;

    [TransformPath("FunctionChoose/DaoJiao")]
    public UIMessageButton btn_daojiao;

    [TransformPath("FunctionChoose/FoJiao")]
    public UIMessageButton btn_fojiao;

    [TransformPath("FunctionChoose/Line")]
    public RawImage btn_line;

    [TransformPath("FunctionContent")]
    public Transform FunctionContent;

    [TransformPath("FunctionContent/DaoJiao/Viewport/Content")]
    public GridLayoutGroup gridDaoJiaoContent;

    [TransformPath("FunctionContent/DaoJiao/Viewport/Item")]
    public UIMessageButton gridDaoJiaoItem;

    [TransformPath("FunctionContent/FoJiao/Viewport/Content")]
    public GridLayoutGroup gridFoJiaoCintent;

    [TransformPath("FunctionContent/FoJiao/Viewport/Item")]
    public UIMessageButton gridFoJiaoItem;

    [TransformPath("JianJieDialog")]
    public UIMessageButton JianJieDialog;

    [TransformPath("JianJieDialog/BG/Name/Text")]
    public Text jianjie_name;

    [TransformPath("JianJieDialog/BG/Content")]
    public Text jianjie_content;

    [TransformPath("JianJieDialog/BG/GongFeng")]
    public UIMessageButton jianjie_gongfeng;

    public Window_ShenMingPage(string path) : base(path){
    }

    public override void Init()
    {
        base.Init();
        // Falls back to hex e81123 when no SkinColor preference has been saved.
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        btn_daojiao.AddClickEvent(DaoJiaoClick);
        btn_fojiao.AddClickEvent(FoJiaoClick);
        foreach (var entity in BlessTowerHelper.DaoJiaoShenMingDic)
        {
            Transform item = null;
            if (entity.Value.IsDao)
            {
                // Templates are cloned rather than used; SetParent with false keeps the clone's
                // local layout values instead of its world position.
                item = GameObject.Instantiate(gridDaoJiaoItem.transform);
                item.SetParent(gridDaoJiaoContent.transform, false);
            }
            else
            {
                item = GameObject.Instantiate(gridFoJiaoItem.transform);
                item.SetParent(gridFoJiaoCintent.transform, false);
            }
            // Clones are activated explicitly, so they appear whatever the template's active state
            // is.
            item.gameObject.SetActive(true);
            // The card relies on child order: 0 icon image, 1 marker shown when a record for this
            // key exists, 2 type text, 3 name text.
            item.GetChild(0).GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicShenXiang", entity.Value.icon);
            item.GetChild(1).gameObject.SetActive(BlessTowerHelper.pleaseGodsRecords.Find(n => n.GodCode == entity.Key) != null);
            item.GetChild(2).GetComponent<Text>().text = entity.Value.type;
            item.GetChild(3).GetComponent<Text>().text = entity.Value.name;
            // The ShenMing value travels as the click message and is cast back in ShowJianJie.
            item.GetComponent<UIMessageButton>().AddClickEvent(ShowJianJie, entity.Value);
        }
    }


    void DaoJiaoClick(object _Message)
    {
        // The tabs mirror each other: DaoJiao sends the underline to -180 and the panel to 360,
        // FoJiao the reverse, both over 0.3 seconds.
        btn_line.transform.DOLocalMoveX(-180, 0.3f);
        FunctionContent.DOLocalMoveX(360, 0.3f);
    }

    void FoJiaoClick(object _Message)
    {
        btn_line.transform.DOLocalMoveX(180, 0.3f);
        FunctionContent.DOLocalMoveX(-360, 0.3f);
    }


    void ShowJianJie(object _Message)
    {
        JianJieDialog.gameObject.SetActive(true);
        // _Message must be a ShenMing as registered in Init; any other type throws
        // InvalidCastException.
        ShenMing shenMing = (ShenMing)_Message;
        jianjie_name.text = shenMing.name;
        // The check below parses icon as the god code, so a non-numeric icon throws
        // FormatException before the buttons are configured.
        jianjie_content.text = shenMing.desc;
        //查询是否召唤过神明
        if (BlessTowerHelper.pleaseGodsRecords.Find(n => n.GodCode == int.Parse(shenMing.icon)) != null)
        {
            jianjie_gongfeng.gameObject.SetActive(false);
        }
        else
        {
            jianjie_gongfeng.gameObject.SetActive(true);
            // The offering uses the same parsed icon code as the record lookup.
            jianjie_gongfeng.AddClickEvent(() =>
           {
               BlessTowerHelper.PleaseGod(int.Parse(shenMing.icon));
           });
        }

        // Tapping the dialog removes handlers from both buttons before hiding it, so the next
        // ShowJianJie starts from fresh handlers.
        JianJieDialog.AddClickEvent(() =>
        {
            jianjie_gongfeng.RemoveClickEvents();
            JianJieDialog.RemoveClickEvents();
            JianJieDialog.gameObject.SetActive(false);
        });
        // Forces a layout pass now so the description's RectTransform fits the new text this
        // frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(jianjie_content.GetComponent<RectTransform>());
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
