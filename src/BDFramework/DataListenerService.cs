/*
 * Provides named callback hubs. DataListenerServer hands out one DataListenerService per name and
 * creates it on first request. Each service keeps a list of callbacks per event name, and SetData
 * or TriggerEvent invoke that list in the order the callbacks were added.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 按名字取数据监听服务
/// </summary>
public static class DataListenerServer
{
    static readonly Dictionary<string, DataListenerService> services = new Dictionary<string, DataListenerService>();

    public static DataListenerService Create(string name)
    {
        DataListenerService s;
        // Asking twice for the same name returns the same instance, so separate callers share one
        // set of listeners.
        if (!services.TryGetValue(name, out s)) services[name] = s = new DataListenerService();
        return s;
    }
}

/// <summary>
/// 数据监听服务：每个名字一组监听，SetData 把数据交给它们（数据不留存，没有代码读回）
/// </summary>
public class DataListenerService
{
    readonly Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

    public void AddData(string name)
    {
    }

    /// <summary>
    /// IsMany 为 false 时此监听取代该名字原有的监听
    /// </summary>
    public void AddListenerMany(string name, Action<object> action, bool IsMany = false)
    {
        List<Action<object>> list;
        if (!listeners.TryGetValue(name, out list)) listeners[name] = list = new List<Action<object>>();
        // With IsMany false, every earlier listener for this name is dropped, so the new one is
        // the only one left.
        if (!IsMany) list.Clear();
        list.Add(action);
    }

    public void SetData(string name, object value, bool isTrigger = true)
    {
        if (isTrigger) TriggerEvent(name, value);
    }

    public void TriggerEvent(string name, object value)
    {
        List<Action<object>> list;
        // An event name with no listeners is ignored without error.
        if (!listeners.TryGetValue(name, out list)) return;
        // The loop runs over a snapshot, so a callback that adds or replaces listeners for this
        // name does not break the loop. Listeners added during the call are first invoked on the
        // next trigger.
        foreach (var a in list.ToArray()) a(value);
    }
}
