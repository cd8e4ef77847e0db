/*
 * Sound requests only write the bundle and clip name to the log, and StopSound_bg does nothing, so
 * any of them can be called at any time.
 */
using UnityEngine;

/// <summary>
/// 声音管理：背景音乐与音效。没有声卡，只记下日志。
/// </summary>
public class SoundManger : MonoSingleton<SoundManger>
{
    public void PlaySound_BG(string bundle, string name)
    {
        Debug.Log("背景音乐: " + bundle + "/" + name);
    }

    public void PlaySound_yinxiao(string bundle, string name)
    {
        Debug.Log("音效: " + bundle + "/" + name);
    }

    public void StopSound_bg()
    {
    }
}
