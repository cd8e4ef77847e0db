/*
 * Sends framework log text straight to the Unity console through Debug.Log.
 */
using UnityEngine;

/// <summary>
/// 框架日志
/// </summary>
public static class BDebug
{
    public static void Log(string s, string color = null)
    {
        Debug.Log(s);
    }
}
