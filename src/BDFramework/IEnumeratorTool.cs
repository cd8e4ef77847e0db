/*
 * Lets plain classes run coroutines on one hidden MonoBehaviour that is created lazily. Each
 * coroutine gets an increasing integer id, and a string key can optionally map to the latest id.
 * AIEnumeratorTaskMgr records the ids it starts so it can stop all of them together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 在非 MonoBehaviour 类中启动协程
/// </summary>
public static class IEnumeratorTool
{
    class Runner : MonoBehaviour
    {
    }

    static Runner runner;

    static Runner R
    {
        get
        {
            // Unity's overloaded bool test is also false for a destroyed runner, so a new host
            // object is made whenever the old one is gone.
            if (!runner) runner = new GameObject("IEnumeratorTool").AddComponent<Runner>();
            return runner;
        }
    }

    static readonly Dictionary<int, Coroutine> running = new Dictionary<int, Coroutine>();
    static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
    static int nextId;

    public static int StartCoroutine(IEnumerator ie, string id = null)
    {
        // Ids start at 1 and only grow, so the -1 returned for an unknown key never matches a real
        // coroutine.
        int n = ++nextId;
        running[n] = R.StartCoroutine(ie);
        // Reusing a key overwrites it, so GetIenumeratorID returns only the newest id for that
        // key.
        if (id != null) ids[id] = n;
        return n;
    }

    public static int GetIenumeratorID(string id)
    {
        int n;
        return ids.TryGetValue(id, out n) ? n : -1;
    }

    public static void StopCoroutine(int n)
    {
        Coroutine c;
        // Stopping an unknown or already-stopped id does nothing.
        if (running.TryGetValue(n, out c))
        {
            running.Remove(n);
            if (c != null) R.StopCoroutine(c);
        }
    }

    /// <summary>
    /// 资源包下载协程
    /// </summary>
    public static void StartCoroutineAB(IEnumerator ie)
    {
        StartCoroutine(ie);
    }
}

/// <summary>
/// 记录所启动协程的基类，StopAllCroutine 全部停止
/// </summary>
public class AIEnumeratorTaskMgr
{
    readonly List<int> tasks = new List<int>();

    public void StartCroutine(IEnumerator ie)
    {
        tasks.Add(IEnumeratorTool.StartCoroutine(ie));
    }

    public void StopAllCroutine()
    {
        foreach (var t in tasks) IEnumeratorTool.StopCoroutine(t);
        tasks.Clear();
    }
}
