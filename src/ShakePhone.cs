using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 摇一摇：手机摇动时调用 ShakeAction。没有加速度计，Shake() 或 ShakeAll() 代替摇动。
/// </summary>
public class ShakePhone : MonoBehaviour
{
    private static readonly List<ShakePhone> all = new List<ShakePhone>();
    private Action shakeAction;

    public Action ShakeAction
    {
        get { return shakeAction; }
        set
        {
            shakeAction = value;
            if (!all.Contains(this)) all.Add(this);
        }
    }

    public void Shake()
    {
        if (shakeAction != null) shakeAction();
    }

    /// <summary>
    /// Shakes every ShakePhone whose object is active in the scene.
    /// </summary>
    public static void ShakeAll()
    {
        all.RemoveAll(s => s == null);
        foreach (var s in all.ToArray())
        {
            if (s != null && s.gameObject.activeInHierarchy) s.Shake();
        }
    }
}
