/*
 * Lists the user's non-withdrawable balance grants with their validity and use. FirstLoadData
 * takes the cached GetMyNoBalanceInfo list and keeps the last static one when the cache returns
 * null. LoadDetailed adds an optional row for the non-withdrawable amount above LimitMoney, then
 * one row per grant under Content. It shows the no-data panel if Content ended up empty.
 */
using System;
using System.Collections.Generic;
using BDFramework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



[UI(75, "Windows/YueBuKeTiMingXi")]
public class Window_YueBuKeTiMingXi : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("ScrollView/Viewport/Item")]
    public Transform transform_item;
    [TransformPath("ScrollView/Viewport/Content")]
    public Transform transform_Content;
    [TransformPath("ScrollView/Viewport/NoData")]
    public Transform transform_NoData;
    /// <summary>
    /// Static, so a later open without cached data redraws the previous list.
    /// </summary>
    static List<LC_T_Money> lC_T_Moneys;
    public Window_YueBuKeTiMingXi(string path) : base(path)
    {
    }
    public override void Init()
    {
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
    }
    public override void FirstLoadData()
    {
        var _list = NetMessage.GetDataManager<List<LC_T_Money>>("GetMyNoBalanceInfo", false);
        if (_list != null)
            lC_T_Moneys = _list;
        LoadDetailed(lC_T_Moneys);
        base.FirstLoadData();
    }
    public void LoadDetailed(List<LC_T_Money> list)
    {
        //在列表插入不可提现余额
        decimal _num = UserData.instance.userMyMoney.CanNotMoney - UserData.instance.userMyMoney.LimitMoney;     // 不可提现金额 = 不可提现金额 - 不可提现限制
        // With CanNotMoney 120 and LimitMoney 100, a row for 20 is added with no end date; a
        // result of 0 or less adds none.
        if (_num > 0)
        {
            Transform _tranf = Instantiate(transform_item);
            _tranf.GetChild(0).GetComponent<Text>().text = "不可提现余额";
            _tranf.GetChild(2).GetComponent<Text>().text = $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")} 至 永久";
            _tranf.GetChild(1).GetComponent<Text>().text = _num.ToString();
            _tranf.gameObject.SetActive(true);
            _tranf.SetParent(transform_Content, false);
        }
        // Taken once, so every row is compared against the same instant.
        var _dateTime = DateTime.Now;
        // A null list renders as empty rather than throwing.
        foreach (var item in list ?? new List<LC_T_Money>())
        {
            Transform _tranf = Instantiate(transform_item);
            // Usage text appears only for a partly used grant: AllMoney 100 with RemainMoney 40
            // shows 60 as used.
            if (item.AllMoney == item.RemainMoney || item.RemainMoney == 0)
                _tranf.GetChild(0).GetComponent<Text>().text = item.Title;
            else
                _tranf.GetChild(0).GetComponent<Text>().text = $"{item.Title} -- <color=#3EE34A>已使用{item.AllMoney - item.RemainMoney}元</color>";
            _tranf.GetChild(2).GetComponent<Text>().text = $"{item.CreateTime.ToString("yyyy-MM-dd HH:mm:ss")} 至 {item.ExpireTime.ToString("yyyy-MM-dd HH:mm:ss")}";
            // A spent grant shows the used mark and no amount. Otherwise the full AllMoney is
            // shown, and child 3 marks the grant if its ExpireTime has passed.
            if (item.RemainMoney == 0)
                _tranf.GetChild(4).gameObject.SetActive(true);  //已使用
            else
            {
                _tranf.GetChild(1).GetComponent<Text>().text = item.AllMoney.ToString();
                if (item.ExpireTime < _dateTime)
                    _tranf.GetChild(3).gameObject.SetActive(true);  //已失效
            }
            _tranf.gameObject.SetActive(true);
            _tranf.SetParent(transform_Content, false);
        }
        // Counts the remainder row too, so the panel shows only when neither that row nor any
        // grant was added.
        if (transform_Content.childCount == 0)
            transform_NoData.gameObject.SetActive(true);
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
