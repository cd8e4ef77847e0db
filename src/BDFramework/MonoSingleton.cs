/*
 * Keeps one instance per derived component type, made on a new GameObject named after the type on
 * first read or after it was destroyed.
 */
using UnityEngine;

/// <summary>
/// 挂在 GameObject 上的单例，首次使用时创建
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T i;

    public static T instance
    {
        get
        {
            if (!i) i = new GameObject(typeof(T).Name).AddComponent<T>();
            return i;
        }
    }
}
