using System;
using System.Collections.Generic;

/// <summary>
/// 工程设置：资源地址、渠道号、版本号、页面历史
/// </summary>
public class ProjectSetting : MonoSingleton<ProjectSetting>
{
    /// <summary>
    /// 服务器资源的地址（以 / 结尾，后接 AssetBundles/...）
    /// </summary>
    public string assetLoadUrl = "http://files.example/";

    /// <summary>
    /// 返回键的处理，MainPage 设为 CommonUtil.BackPage
    /// </summary>
    public Func<bool> BackPageAction;

    /// <summary>
    /// 页面历史，最新的在 0
    /// </summary>
    public List<string> PageList = new List<string>();

    /// <summary>
    /// 渠道号
    /// </summary>
    public int QuDaoHao = 1;

    /// <summary>
    /// 安装包版本号，CheckVersion 发给服务器与 CheckUpdataBean.Code 比较
    /// </summary>
    public int VersionCode = 1;
}
