using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;
using DG.Tweening;
using System;

/// <summary>
/// 提示
/// </summary>
public class Tipdata
{
    /// <summary>
    /// 展示提示内容
    /// </summary>
    public string text;
    /// <summary>
    /// 提示的计时时间
    /// </summary>
    public float Timer;
    /// <summary>
    /// 关闭展示提示Action
    /// </summary>
    public Action action_close;
    /// <summary>
    /// 确定是否的Action
    /// </summary>
    public Action action_sure;
    /// <summary>
    /// 取消是否的Action
    /// </summary>
    public Action action_cancle;

    /// <summary>
    /// 确认信息点击一次
    /// </summary>
    public Action action_alonesure;

    /// <summary> 需要刷新的游戏ID </summary>
    public int GameID;
}
