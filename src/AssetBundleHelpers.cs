/*
 * Holds the helpers around bundle downloads. ManifestConfig parses a Config.json object into a
 * key-to-ManifestItem map and keeps the raw text so it can be written back unchanged. Utils maps
 * the running platform to a bundle directory name. DownAssestClass carries the download state
 * handed over when the network drops, and DownLoadDll turns a game number into a resource path.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace BDFramework.ResourceMgr
{
    /// <summary>
    /// Config.json 里的一个资源包：包名与版本标识（标识变了就重新下载）
    /// </summary>
    public class ManifestItem
    {
        public string Name;
        public string UIID;
    }

    /// <summary>
    /// 资源包清单 Config.json：{"键":{"Name":"包名","UIID":"标识"},...}；ToString 返回原文，写回本地。
    /// </summary>
    public class ManifestConfig
    {
        private readonly string json;
        private readonly Dictionary<string, ManifestItem> items = new Dictionary<string, ManifestItem>();

        /// <summary>
        /// Parses the text once. Every top-level key becomes an entry, and each value is read
        /// through its Name and UIID fields as strings.
        /// </summary>
        public ManifestConfig(string json)
        {
            // The text is kept exactly as given, so ToString writes back the original text and not
            // a re-serialised form.
            this.json = json;
            JsonData data = JsonMapper.ToObject(json);
            foreach (string key in data.Keys)
            {
                JsonData item = data[key];
                items[key] = new ManifestItem { Name = item["Name"].ToString(), UIID = item["UIID"].ToString() };
            }
        }

        /// <summary>
        /// Returns the dictionary itself, not a copy, so a caller that edits it changes what later
        /// calls see.
        /// </summary>
        public Dictionary<string, ManifestItem> GetAllManifestItem()
        {
            return items;
        }

        public override string ToString()
        {
            return json;
        }
    }
}

namespace BDFramework.Helper
{
    public static class Utils
    {
        /// <summary>
        /// 资源包按平台分的目录名，如 AssetBundles/xxx/android/Art/
        /// </summary>
        public static string GetPlatformPath(RuntimePlatform platform)
        {
            // Every platform except Android and iPhone, including the editor and desktop players,
            // falls into "windows".
            switch (platform)
            {
                case RuntimePlatform.Android:
                    return "android";
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                default:
                    return "windows";
            }
        }
    }
}

/// <summary>
/// 断网时交给加载界面的下载状态，重试时接着下载剩下的包
/// </summary>
public class DownAssestClass
{
    /// <summary>
    /// 全部下完后写回本地的 Config.json 内容
    /// </summary>
    public string jsonname;
    public string path;
    public string url;
    public Queue<string> Queuename;
}

/// <summary>
/// 游戏资源路径
/// </summary>
public static class DownLoadDll
{
    /// <summary>
    /// 游戏号对应的资源加载路径（BResources.SetResLoderPath 用；主程序的是 "main"）
    /// </summary>
    public static string ToPath(int gameId)
    {
        // The path is just the decimal text of the number, for example 12 gives "12".
        return gameId.ToString();
    }
}
