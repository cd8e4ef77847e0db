/*
 * Drives a fortune-stick drawing screen. The player picks a stick category from a list built from
 * NativeData.QiuQianList, then taps the tube or shakes the phone to draw. A draw spawns an
 * animation prefab and plays two sounds around a 2.8-second tween, then fills a result dialog with
 * a random entry from the chosen category's JieQianList. From there a second dialog shows that
 * entry's '#'-separated interpretation sections in a per-category panel. qianTypeFlag carries the
 * chosen category from the list to the draw, and shakeFlag blocks further shake-triggered draws
 * until a result dialog is dismissed.
 */
using System;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = System.Random;

/// <summary>
/// Window_ qiu qian page.
/// </summary>
[UI(33, "Windows/QiuQianPage")]
public class Window_QiuQianPage : AWindow
{
    [TransformPath("TitleBar/back")] 
    public UIMessageButton btn_back;

    [TransformPath("TitleBar/title")]
    public UIMessageButton btn_title;

    [TransformPath("TitleBar/title/name")]
    public Text text_name;
    
    [TransformPath("ShenXiang")]
    public UIMessageButton btn_ShenXiang;

    [TransformPath("Zhu1")]
    public RawImage img_Zhu1;

    [TransformPath("Zhu2")]
    public RawImage img_Zhu2;

    [TransformPath("QianTong")] 
    public UIMessageButton btn_QianTong;

    /// <summary>
    /// The three dialog objects are full-screen buttons; tapping them closes them. Their handlers
    /// are registered again each time they open.
    /// </summary>
    [TransformPath("QianTypeDialog")]
    public UIMessageButton QianTypeDialog;

    [TransformPath("QianTypeDialog/ScrollView/Viewport/Content")] 
    public VerticalLayoutGroup QianTypeContent;

    /// <summary>
    /// Hidden template row that is cloned once per category when the list opens. It must have
    /// children named icon, title and desc.
    /// </summary>
    [TransformPath("QianTypeDialog/ScrollView/Viewport/Item")] 
    public UIMessageButton QianTypeItem;

    [TransformPath("QianResultDialog")] 
    public UIMessageButton QianResultDialog;

    [TransformPath("JieQianDialog")]
    public UIMessageButton JieQianDialog;

    /// <summary>
    /// True while a phone shake may start a draw. The shake handler clears it, and only closing the
    /// result or interpretation dialog sets it again.
    /// </summary>
    private bool shakeFlag = true;
    /// <summary>
    /// Index into NativeData.QiuQianList of the chosen category. It starts at 0 and selects both
    /// the random range and the interpretation panel.
    /// </summary>
    private int qianTypeFlag = 0;
    


    public Window_QiuQianPage(string path) : base(path)
    {

    }
    
    /// <summary>
    /// Wires the buttons, attaches a smoke effect under each incense image and hooks up the shake
    /// detector. The title and the incense image both open the category list.
    /// </summary>
    public override void Init()
    {
        base.Init();

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        
        btn_title.AddClickEvent(TitleClick, null);
        btn_ShenXiang.AddClickEvent(TitleClick, null);
        btn_QianTong.AddClickEvent(QianTongClick, null);
        
        //神香冒烟
        var huomiao1 = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "HuoMiao"));
        // Passing false to SetParent keeps the prefab's local placement relative to the pillar
        // image rather than its world position.
        huomiao1.transform.SetParent(img_Zhu1.transform,false);
        
        var huomiao2 = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "HuoMiao"));
        huomiao2.transform.SetParent(img_Zhu2.transform,false);
        
        // Requires a ShakePhone component on the window root. The callback draws only while
        // shakeFlag allows it, so repeated shakes during one draw are ignored.
        Transform.GetComponent<ShakePhone>().ShakeAction = ()=>
        {
            if (shakeFlag)
            {
                shakeFlag = false;
                QianTongClick(null);
            }
        };
        
    }
    
    void TitleClick(object _Message)
    {
        QianTypeDialog.gameObject.SetActive(true);
        
        // Clearing first keeps repeated openings from stacking close handlers.
        QianTypeDialog.RemoveClickEvents();
        QianTypeDialog.AddClickEvent(() =>
        {
            QianTypeDialog.gameObject.SetActive(false);
        });

        //清除上次消息
        for (int i = 0; i < QianTypeContent.transform.childCount; i++)
        {
            // Object.Destroy takes effect at the end of the frame, so childCount stays fixed
            // during this loop and every old row is removed.
            Object.Destroy(QianTypeContent.transform.GetChild(i).gameObject);
        }

        // One row per category. The loop index is passed as the click message, so each row's
        // handler receives its own position; for example, the third row gets 2.
        for (int i = 0; i < NativeData.QiuQianList.Count; i++)
        {
            var item = Object.Instantiate(QianTypeItem).transform;
            item.gameObject.SetActive(true);
            item.SetParent(QianTypeContent.transform,false);
            item.Find("icon").GetComponent<Image>().sprite = BResources.LoadSprite("PicQiuQian", NativeData.QiuQianList[i].icon);
            item.Find("title").GetComponent<Text>().text = NativeData.QiuQianList[i].title;
            item.Find("desc").GetComponent<Text>().text = NativeData.QiuQianList[i].desc;
            item.GetComponent<UIMessageButton>().AddClickEvent((o) =>
            {
                // Choosing a row stores the index, shows that category's title and icon on the
                // page and closes the list. It does not start a draw.
                int index = (int)o;
                qianTypeFlag = index;
                text_name.text = NativeData.QiuQianList[index].title;
                btn_ShenXiang.GetComponent<Image>().sprite = BResources.LoadSprite("PicQiuQian", NativeData.QiuQianList[index].icon);
                QianTypeDialog.gameObject.SetActive(false);
            },i);
        } 
    } 
    

    /// <summary>
    /// 求签
    /// </summary>
    /// <param name="_Message"></param>
    void QianTongClick(object _Message)
    {
        // Parented to the window root so the stick animation appears over the page. It is
        // destroyed when the tween completes.
        var qiuqian =
            Object.Instantiate(BResources.Load<GameObject>("PrefabCommon", "QiuQian"));
        qiuqian.transform.SetParent(Transform,false);  
        // The tube stays hidden until the tween completes, so a tap cannot start a second draw in
        // the meantime.
        btn_QianTong.gameObject.SetActive(false);
        MonoSingleton<SoundManger>.instance.PlaySound_yinxiao("Music","qqws1");
        // The 2.8-second rotation tween on the window root sets the timing; everything that
        // reveals the result runs in its completion callback.
        Transform.DORotate(Vector3.zero, 2.8f, RotateMode.Fast).OnComplete(() =>
        {
            MonoSingleton<SoundManger>.instance.PlaySound_yinxiao("Music","qqws2");
            Object.Destroy(qiuqian.gameObject);
            btn_QianTong.gameObject.SetActive(true);

            //显示签文
            QianResultDialog.gameObject.SetActive(true);
            // Closing this dialog re-enables shake drawing. Handlers are reset so callbacks from
            // earlier draws do not pile up.
            QianResultDialog.RemoveClickEvents();
            QianResultDialog.AddClickEvent(() =>
            {
                shakeFlag = true;
                QianResultDialog.gameObject.SetActive(false);
            });

            // Random.Next excludes its upper bound, so category 2 draws 0–59, category 5 draws
            // 0–95 and every other category 0–99. The chosen category's JieQianList must hold at
            // least that many entries.
            int index = 0;
            if (qianTypeFlag == 2)
            {
                index = new Random().Next(0, 60);
            }
            else if (qianTypeFlag == 5)
            {
                index = new Random().Next(0, 96);
            }
            else
            {
                index = new Random().Next(0, 100);
            }

            //获取一个随机签文
            var jieQian = NativeData.QiuQianList[qianTypeFlag].JieQianList[index];
            // Category 4 shows the name alone. Other categories append jixiang in parentheses, so
            // name A with jixiang B gives "A(B)".
            if (qianTypeFlag == 4)
            {
                QianResultDialog.transform.Find("title").GetComponent<Text>().text = jieQian.name;
            }
            else
            {
                QianResultDialog.transform.Find("title").GetComponent<Text>().text = jieQian.name+"("+jieQian.jixiang+")";
            }
            QianResultDialog.transform.Find("qianxu").GetComponent<Text>().text = jieQian.qianxu;
            QianResultDialog.transform.Find("qianshi").GetComponent<Text>().text = jieQian.qianshi;

            //显示解签
            var jieQianButton = QianResultDialog.transform.Find("jieqian").GetComponent<UIMessageButton>();
            // Reset on every draw so the button opens the interpretation of this draw's entry,
            // which is captured as jieQian.
            jieQianButton.RemoveClickEvents();
            jieQianButton.AddClickEvent(() =>
            {
                QianResultDialog.gameObject.SetActive(false);
                JieQianDialog.gameObject.SetActive(true);

                var content = JieQianDialog.transform.Find("ScrollView/Viewport/Content");
                // The panels read a fixed number of '#'-separated sections: category 0 reads five,
                // 1 three, 2 one, 3 six, 4 four and 5 two. For example, "a#b#c" fills category 1's
                // three texts in that order.
                var jieqian = jieQian.jieqian.Split('#');
                // Content holds one panel per category, named by its index. Only the panel
                // matching qianTypeFlag is activated and filled.
                if (qianTypeFlag == 0)
                {
                    var caishen = content.Find("0");
                    caishen.gameObject.SetActive(true);
                    caishen.Find("title").GetComponent<Text>().text = NativeData.QiuQianList[qianTypeFlag].title+jieQian.qianxu;
                    caishen.Find("gongwei").GetComponent<Text>().text = jieqian[0];
                    caishen.Find("shiyi").GetComponent<Text>().text = jieqian[1];
                    caishen.Find("jieyue").GetComponent<Text>().text = jieqian[2];
                    caishen.Find("xianji").GetComponent<Text>().text = jieqian[3];
                    caishen.Find("diangu").GetComponent<Text>().text = jieqian[4];
                    
                    // Rebuilding this panel's layout immediately lets the new text size it before
                    // the enclosing content is rebuilt below.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(caishen.GetComponent<RectTransform>());
                }

                if (qianTypeFlag == 1)
                {
                    var caiyun = content.Find("1");
                    caiyun.gameObject.SetActive(true);
                    caiyun.Find("title").GetComponent<Text>().text = NativeData.QiuQianList[qianTypeFlag].title+jieQian.qianxu;
                    caiyun.Find("qianshi").GetComponent<Text>().text = jieqian[0];
                    caiyun.Find("jieqian").GetComponent<Text>().text = jieqian[1];
                    caiyun.Find("jieyunshi").GetComponent<Text>().text = jieqian[2];
                    
                    LayoutRebuilder.ForceRebuildLayoutImmediate(caiyun.GetComponent<RectTransform>());
                }

                if (qianTypeFlag == 2)
                {
                    var celei = content.Find("2");
                    celei.gameObject.SetActive(true);
                    celei.Find("title").GetComponent<Text>().text = NativeData.QiuQianList[qianTypeFlag].title+jieQian.qianxu;
                    // Categories 2, 3 and 5 take one text from the entry's qianshi rather than
                    // from the split sections.
                    celei.Find("qianshi").GetComponent<Text>().text = jieQian.qianshi;
                    celei.Find("jieqian").GetComponent<Text>().text = jieqian[0];
                    
                    LayoutRebuilder.ForceRebuildLayoutImmediate(celei.GetComponent<RectTransform>());
                }

                if (qianTypeFlag == 3)
                {
                    var fumu = content.Find("3");
                    fumu.gameObject.SetActive(true);
                    fumu.Find("title").GetComponent<Text>().text = NativeData.QiuQianList[qianTypeFlag].title+jieQian.qianxu;
                    fumu.Find("qianshi").GetComponent<Text>().text = jieQian.qianshi;
                    fumu.Find("shengyi").GetComponent<Text>().text = jieqian[0];
                    fumu.Find("jieyue").GetComponent<Text>().text = jieqian[1];
                    fumu.Find("shiyi").GetComponent<Text>().text = jieqian[2];
                    fumu.Find("jieqian").GetComponent<Text>().text = jieqian[3];
                    fumu.Find("dongpojie").GetComponent<Text>().text = jieqian[4];
                    fumu.Find("bixianzhu").GetComponent<Text>().text = jieqian[5];
                    
                    LayoutRebuilder.ForceRebuildLayoutImmediate(fumu.GetComponent<RectTransform>());
                }

                if (qianTypeFlag == 4)
                {
                    var guanyin = content.Find("4");
                    guanyin.gameObject.SetActive(true);
                    guanyin.Find("title").GetComponent<Text>().text = NativeData.QiuQianList[qianTypeFlag].title+jieQian.qianxu;
                    guanyin.Find("jieqian").GetComponent<Text>().text = jieqian[0];
                    guanyin.Find("shiyue").GetComponent<Text>().text = jieqian[1];
                    guanyin.Find("jieshi").GetComponent<Text>().text = jieqian[2];
                    guanyin.Find("jieyue").GetComponent<Text>().text = jieqian[3];
                    
                    LayoutRebuilder.ForceRebuildLayoutImmediate(guanyin.GetComponent<RectTransform>());
                }

                if (qianTypeFlag == 5)
                {
                    var yue = content.Find("5");
                    yue.gameObject.SetActive(true);
                    yue.Find("title").GetComponent<Text>().text = NativeData.QiuQianList[qianTypeFlag].title+jieQian.qianxu;
                    yue.Find("qianwen").GetComponent<Text>().text = jieQian.qianshi;
                    yue.Find("jieqian").GetComponent<Text>().text = jieqian[0];
                    yue.Find("duanqian").GetComponent<Text>().text = jieqian[1];
                    
                    LayoutRebuilder.ForceRebuildLayoutImmediate(yue.GetComponent<RectTransform>());
                }
                    
                JieQianDialog.RemoveClickEvents();
                JieQianDialog.AddClickEvent(()=>
                {
                    //解签后才能摇签
                    shakeFlag = true;
                    JieQianDialog.gameObject.SetActive(false);
                    // The panel is hidden by child index, so each panel named after a category
                    // must also sit at that index under content.
                    content.GetChild(qianTypeFlag).gameObject.SetActive(false);
                });

                // Rebuilt after the panel is activated so the scroll content's size matches the
                // visible panel.
                LayoutRebuilder.ForceRebuildLayoutImmediate(content.GetComponent<RectTransform>());
            });
        });

    }

    /// <summary>
    /// Destroy, Close and Update only call through to AWindow.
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
