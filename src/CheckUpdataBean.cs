using System;

/// <summary>
/// 检查更新
/// </summary>
public class CheckUpdataBean
{
    public CheckUpdataBean()
    { }

    /// <summary>
    /// 最新Apk的版本名称
    /// </summary>
    public string Equipment { get; set; }

    /// <summary>
    /// 最新apk版本号
    /// </summary>
    public int Code { get; set; }

    /// <summary>
    /// 最新代码(非Apk)的版本号
    /// </summary>
    public int NewestCode { get; set; }

    /// <summary>
    /// 是否强制更新
    /// </summary>
    public bool IsCompel { get; set; }

    /// <summary>
    /// 最新版本的版本名称
    /// </summary>
    public string Version { get; set; }

    /// <summary>
    /// 版本更新说明
    /// </summary>
    public Explain[] Explain { get; set; }

    /// <summary>
    /// apk下载地址
    /// </summary>
    public string Download { get; set; }

    /// <summary>
    /// 当前最新版本发布时间
    /// </summary>
    public string ReleaseTime { get; set; }
}

/// <summary>
/// Sort gives the display order of the update notes.
/// </summary>
public class Explain
{
    public Explain()
    { }

    public int Sort { get; set; }
    public string Content { get; set; }
}
