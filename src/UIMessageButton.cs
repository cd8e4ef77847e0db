using System;
using UnityEngine.UI;

/// <summary>
/// 带参数的点击回调
/// </summary>
public delegate void OnMessageClick(object o);

/// <summary>
/// 按钮：点击经 Button.onClick 到达，AddClickEvent 加的回调可由 RemoveClickEvents 一次清掉。
/// </summary>
public class UIMessageButton : Button
{
    public void AddClickEvent(Action action)
    {
        onClick.AddListener(() => action());
    }

    /// <summary>
    /// The handler gets arg on each click.
    /// </summary>
    public void AddClickEvent(OnMessageClick handler, object arg = null)
    {
        onClick.AddListener(() => handler(arg));
    }

    public void RemoveClickEvents()
    {
        onClick.RemoveAllListeners();
    }
}
