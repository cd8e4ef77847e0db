/*
 * Shows modal popups and short floating notices in the Unity UI, using only static state. A popup
 * goes through three steps. InitTips reuses or instantiates it under the last child of
 * UIRoot/Bottom. InitBinding then finds its text and buttons, and an InitShow method fills the
 * text, picks the buttons and registers SetHind as their handler. SetHind runs the matching
 * callback from the stored Tipdata, clears the handlers and destroys the popup. Line notices are
 * rebuilt on every call and destroy themselves after scaling in, holding for two seconds and
 * scaling out.
 */
using System;
using BDFramework;
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CommonTips
{
    /// <summary>
    /// InitBinding overwrites these on every popup show, so they always refer to the latest popup.
    /// </summary>
    private static UnityEngine.UI.Text NoticeText;
    private static Transform AcceptAndCancleBtn;
    private static UIMessageButton Alonesure;
    private static UIMessageButton SureBtn;
    private static UIMessageButton close;
    private static UIMessageButton CanCleBtn;
    private static Transform Parent;
    private static Transform Parent2;

    /// <summary>
    /// Holds whichever popup or line notice was set up last; HideTips and the position helpers act
    /// on that object.
    /// </summary>
    public static Transform Tips;
    /// <summary>
    /// Holds the callbacks SetHind reads on a click; showing another popup before the click
    /// replaces them.
    /// </summary>
    private static Tipdata _tipdata;
    /// <summary>
    /// After a prefab is loaded from the "main" loader path, any value other than 0 or 255 switches
    /// the loader path to DownLoadDll.ToPath(gameid); 0 and 255 leave it on "main".
    /// </summary>
    public static int gameid = 0;
    /// <summary>
    /// 设置隐藏
    /// </summary>
    /// <param name="tra"></param>
    static void SetFalse(Transform tra)
    {
        // Objects that are already hidden, or that sit under an inactive parent, are skipped.
        if (tra.gameObject.activeInHierarchy)
        {
            tra.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置绑定组件
    /// </summary>
    static void InitBinding()
    {
        // Assumes the last child of Parent is the popup, with children Text, sure,
        // CancelandSure/sure, CancelandSure/cancel and bg/close; if one is missing, Find returns
        // null and the next call throws. Both button groups start hidden so that each show method
        // turns on only its own buttons.
        Transform mess = Parent.GetChild(Parent.childCount - 1);
        NoticeText = mess.Find("Text").GetComponent<UnityEngine.UI.Text>();

        AcceptAndCancleBtn = mess.Find("CancelandSure");
        Alonesure = mess.Find("sure").GetComponent<UIMessageButton>();
        SetFalse(Alonesure.transform);
        SetFalse(AcceptAndCancleBtn);
        SureBtn = AcceptAndCancleBtn.Find("sure").GetComponent<UIMessageButton>();
        CanCleBtn = AcceptAndCancleBtn.Find("cancel").GetComponent<UIMessageButton>();
        close = mess.Find("bg/close").GetComponent<UIMessageButton>();
    }

    /// <summary>
    /// 设置弹窗主界面
    /// </summary>
    static void InitTips()
    {
        // An existing Tip(Clone) under Parent is reused; otherwise the Tip prefab is instantiated,
        // and the "(Clone)" suffix Unity gives the instance lets later calls find it. Either way
        // the popup stays inactive until a show method has filled it.
        Parent = GameObject.Find("UIRoot/Bottom").transform.GetChild(
            GameObject.Find("UIRoot/Bottom").transform.childCount - 1);
        if (Parent.Find("Tip(Clone)") == null)
        {
            BResources.SetResLoderPath("main");
            Tips = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("Tips", "Tip")).transform;
            if (gameid!=0&&gameid!=255)
            {
                BResources.SetResLoderPath(DownLoadDll.ToPath(gameid));
            }
            Tips.gameObject.SetActive(false);
        }
        else
        {
            Tips = Parent.Find("Tip(Clone)");
            Tips.gameObject.SetActive(false);
        }

        Tips.SetParent(Parent, false);
    }

    /// <summary>
    /// With needTop the notice goes under the Top object, otherwise under the last child of
    /// UIRoot/Bottom. Any earlier notice under that parent has its tweens killed before it is
    /// destroyed, so its pending callbacks never run and only one notice exists per parent.
    /// </summary>
    static GameObject InitLineTip(bool needTop = false)
    {
        Parent2 = needTop ? GameObject.Find("Top").transform : GameObject.Find("UIRoot/Bottom").transform.GetChild(GameObject.Find("UIRoot/Bottom").transform.childCount - 1);
        Transform tmp = Parent2.Find("LineTips(Clone)");
       
        if (tmp)
        {
            tmp.DOKill();
            UnityEngine.Object.Destroy(tmp.gameObject);
        }
   
        BResources.SetResLoderPath("main");
        Tips = UnityEngine.Object.Instantiate(BResources.Load<GameObject>("Tips", "LineTips")).transform;
        if (gameid != 0 && gameid != 255)
        {
            BResources.SetResLoderPath(DownLoadDll.ToPath(gameid));
        }
        Tips.gameObject.SetActive(false);
        Tips.SetParent(Parent2, false);
        return Tips.gameObject;
    }

    /// <summary>
    /// 展示简易提示框
    /// </summary>
    /// <param name="tiptext"></param>
    /// <param name="needTop"></param>
    public static void ShowLineTips(string tiptext,bool needTop=false)
    {
        // Passes 255 as the game id, so the loader path stays on "main" after the prefab loads.
        if (needTop)
        {
            ShowTopLineTips(tiptext, 255);
        }
        else
        {
            ShowLineTips(tiptext, 255);
        }
        
    }


    public static void ShowLineTips(string tiptext, int GameID)
    {

        gameid = GameID;
        GameObject refobject = InitLineTip();
        refobject.transform.GetChild(0).GetComponentInChildren<Text>().text = tiptext;       
        // The layout is rebuilt right after the text changes, so the background fits the new text
        // before the notice becomes visible.
        LayoutRebuilder.ForceRebuildLayoutImmediate(refobject.GetComponent<RectTransform>());
        Tips.gameObject.SetActive(true);
        refobject.transform.localScale = new Vector3(0.3f, 0.3f, 0);
        refobject.transform.DOScale(new Vector3(1f, 1f, 0), 0.3f);
        // The notice scales from 0.3 to 1 over 0.3 seconds. The move to its own position changes
        // nothing and only serves as a two second timer, after which the notice shrinks back to
        // 0.3 and is destroyed.
        refobject.transform.DOLocalMove(refobject.transform.localPosition, 2.0f).OnComplete(() =>
        {
            refobject.transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.3f).OnComplete(() =>
            {
                UnityEngine.Object.Destroy(refobject);
            });
        });
    }

    /// <summary>
    /// Runs the same sequence as ShowLineTips(string, int) but places the notice under the Top
    /// object.
    /// </summary>
    public static void ShowTopLineTips(string tiptext, int GameID)
    {

        gameid = GameID;
        GameObject refobject = InitLineTip(true);
        refobject.transform.GetChild(0).GetComponentInChildren<Text>().text = tiptext;
        LayoutRebuilder.ForceRebuildLayoutImmediate(refobject.GetComponent<RectTransform>());
        Tips.gameObject.SetActive(true);
        refobject.transform.localScale = new Vector3(0.3f, 0.3f, 0);
        refobject.transform.DOScale(new Vector3(1f, 1f, 0), 0.3f);
        refobject.transform.DOLocalMove(refobject.transform.localPosition, 2.0f).OnComplete(() =>
        {
            refobject.transform.DOScale(new Vector3(0.3f, 0.3f, 0), 0.3f).OnComplete(() =>
            {
                UnityEngine.Object.Destroy(refobject);
            });
        });
    }


    #region 各种弹窗
    /// <summary>
    /// 展示取消窗
    /// </summary>
    public void InitShowNo(Tipdata tipdata)
    {
        _tipdata = tipdata;
        gameid = tipdata.GameID;
        InitTips();
        InitBinding();
        NoticeText.text = tipdata.text;
        //展示提示框
        Tips.gameObject.SetActive(true);
        ClickOn(close, "close");
        // A positive Timer deactivates the popup after Timer seconds, again using a move to its
        // own position as the delay; zero or less keeps it up until close is clicked.
        if (tipdata.Timer > 0)
        {
            Tips.DOMove(Tips.transform.position, tipdata.Timer).OnComplete(() =>
            {
                Tips.gameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// 展示取消和确定窗
    /// </summary>
    public static void InitShowCancleAndSure(Tipdata tipdata)
    {
        _tipdata = tipdata;
        gameid = tipdata.GameID;
        InitTips();
        InitBinding();
        // Raises the text 50 units to make room for the buttons; with close hidden, only sure or
        // cancel can dismiss this popup.
        NoticeText.transform.localPosition = new Vector3(0, 50, 0);
        NoticeText.text = tipdata.text;
        AcceptAndCancleBtn.gameObject.SetActive(true);
        close.gameObject.SetActive(false);
        Alonesure.gameObject.SetActive(false);
        Tips.gameObject.SetActive(true);
        ClickOn(SureBtn, "SureBtn");
        ClickOn(CanCleBtn, "CanCleBtn");
    }

    /// <summary>
    /// 确定窗
    /// </summary>
    public static void InitShowSure(Tipdata tipdata)
    {
        _tipdata = tipdata;
        gameid = tipdata.GameID;
        InitTips();
        InitBinding();
        NoticeText.transform.localPosition = new Vector3(0, 50, 0);
        NoticeText.text = tipdata.text;
        AcceptAndCancleBtn.gameObject.SetActive(false);
        Alonesure.gameObject.SetActive(true);
        Tips.gameObject.SetActive(true);
        ClickOn(close, "close");
        ClickOn(Alonesure, "Alonesure");
    }
    #endregion

    #region 点击事件

    /// <summary>
    /// BtnName is the message SetHind compares against; a name it does not know runs no callback
    /// but still closes the popup.
    /// </summary>
    public static void ClickOn(UIMessageButton UB, string BtnName)
    {
        UB.AddClickEvent(SetHind, BtnName);
    }

    /// <summary>
    /// 清除所有
    /// </summary>
    public static void ClickAf()
    {
        // Clears every handler on all four buttons, including ones the current popup never
        // registered.
        Alonesure.RemoveClickEvents();
        close.RemoveClickEvents();
        SureBtn.RemoveClickEvents();
        CanCleBtn.RemoveClickEvents();
    }


    /// <summary>
    /// Callbacks run before teardown, and null ones are skipped. Afterwards the handlers are
    /// removed and the popup root, which is the parent of NoticeText, is destroyed.
    /// </summary>
    public static void SetHind(object _Mes)
    {
        if (_Mes.ToString() == "close")
        {
            _tipdata.action_close?.Invoke();
        }

        if (_Mes.ToString() == "CanCleBtn")
        {
            _tipdata.action_cancle?.Invoke();
        }

        if (_Mes.ToString() == "SureBtn")
        {
            _tipdata.action_sure?.Invoke();
        }

        if (_Mes.ToString() == "Alonesure")
        {
            _tipdata.action_alonesure?.Invoke();
        }

        ClickAf();
        UnityEngine.Object.Destroy(NoticeText.transform.parent.gameObject);
    }
    #endregion

    #region 工具
    /// <summary>
    /// 隐藏提示窗
    /// </summary>
    public static void HideTips()
    {
        if (Tips != null)
        {
            Tips.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 提示框父节点转为最高层
    /// </summary>
    public static void SetTipParentTop()
    {
        if (Tips != null)
        {
            // Scale and local position are set after reparenting, so the result does not depend on
            // the old parent.
            Tips.transform.parent = GameObject.Find("Top").transform;
            Tips.transform.localScale = Vector3.one;
            Tips.transform.localPosition = new Vector3(-320, -250, -500);
        }
            
    }


    /// <summary>
    /// 提示框位置还原
    /// </summary>
    public static void SetTipLocationTransform()
    {
        if (Tips != null)
        {
            // Keeps the current parent, including Top after SetTipParentTop has run.
            Tips.transform.localPosition = new Vector3(0, 0, -500);
        }
    }
    #endregion
}
