/*
 * Loads assets from Resources folders. The two-argument overloads join bundle and name with a
 * slash, so ("PrefabCommon", "OffLineNotice") reads "PrefabCommon/OffLineNotice". ResLoderPath
 * only records the current root, and the loads here never read it.
 */
using UnityEngine;

namespace BDFramework.ResourceMgr
{
    /// <summary>
    /// 资源加载：按包名与资源名从 Resources 读取
    /// </summary>
    public static class BResources
    {
        /// <summary>
        /// 当前资源包根路径
        /// </summary>
        public static string ResLoderPath = "main";

        public static void SetResLoderPath(string path)
        {
            ResLoderPath = path;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }

        public static T Load<T>(string bundle, string name) where T : Object
        {
            return Resources.Load<T>(bundle + "/" + name);
        }

        public static Sprite LoadSprite(string bundle, string name)
        {
            return Load<Sprite>(bundle, name);
        }

        public static void UnloadAsset(string bundle, bool unloadAll)
        {
            // Always unloads every unused asset, whatever the bundle or unloadAll.
            Resources.UnloadUnusedAssets();
        }
    }
}
