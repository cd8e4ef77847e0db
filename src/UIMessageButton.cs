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
    // Each listener added here runs only while the generation it was added in is current, so
    // RemoveClickEvents drops exactly these and leaves other onClick listeners alone.
    private int generation;

    public void AddClickEvent(Action action)
    {
        int g = generation;
        onClick.AddListener(() =>
        {
            if (g == generation) action();
        });
    }

    /// <summary>
    /// The handler gets arg on each click.
    /// </summary>
    public void AddClickEvent(OnMessageClick handler, object arg = null)
    {
        int g = generation;
        onClick.AddListener(() =>
        {
            if (g == generation) handler(arg);
        });
    }

    public void RemoveClickEvents()
    {
        generation++;
    }
}
