using UnityEngine;

/// <summary>
/// 声音管理：背景音乐与音效。没有声卡，只记下在放的背景音乐。
/// </summary>
public class SoundManger : MonoSingleton<SoundManger>
{
    /// <summary>
    /// 当前背景音乐 "包/名"，没有时为 null
    /// </summary>
    public string CurrentBG;

    public bool IsPlayingBG;

    public void PlaySound_BG(string bundle, string name)
    {
        CurrentBG = bundle + "/" + name;
        IsPlayingBG = true;
        Debug.Log("背景音乐: " + CurrentBG);
    }

    public void PlaySound_yinxiao(string bundle, string name)
    {
        Debug.Log("音效: " + bundle + "/" + name);
    }

    public void StopSound_bg()
    {
        IsPlayingBG = false;
    }
}
