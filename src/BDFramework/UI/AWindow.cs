/*
 * Base class for windows. Load instantiates the prefab at the constructor's path and names the
 * copy after the last path segment. It then fills each field marked TransformPath with the child
 * found at that path, walking from the concrete class up to just below AWindow. UIManager then
 * parents and hides the window and calls Init, and on the first show it calls FirstLoadData.
 */
using System.Reflection;
using BDFramework.ResourceMgr;
using UnityEngine;

namespace BDFramework.UI
{
    /// <summary>
    /// 窗口基类：加载 prefab，按 [TransformPath] 绑定成员
    /// </summary>
    public class AWindow
    {
        public AWindow(string path)
        {
            this.path = path;
        }

        readonly string path;

        public Transform Transform { get; private set; }

        public bool IsLoad { get; private set; }

        public bool IsOpen { get; set; }

        /// <summary>
        /// 首次显示时已调用 FirstLoadData
        /// </summary>
        public bool IsFirstShown { get; set; }

        /// <summary>
        /// 实例化 prefab 并绑定成员
        /// </summary>
        public void Load()
        {
            // The prefab must exist at path, because Instantiate throws when Resources.Load finds
            // nothing.
            var go = Object.Instantiate(BResources.Load<GameObject>(path));
            // "UI/Login/LoginWindow" gives "LoginWindow". A path without a slash gives the whole
            // path, because LastIndexOf returns -1.
            go.name = path.Substring(path.LastIndexOf('/') + 1);
            Transform = go.transform;
            // DeclaredOnly on each level of the hierarchy reaches private fields of intermediate
            // base classes and sees no field twice.
            for (var t = GetType(); t != null && t != typeof(AWindow); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var attr = f.GetCustomAttribute<TransformPath>();
                    if (attr == null) continue;
                    // A child that is not found leaves the field at its current value, with no
                    // error.
                    var node = Transform.Find(attr.Path);
                    if (node == null) continue;
                    // Transform, GameObject and RectTransform fields are set directly. Any other
                    // field type is fetched with GetComponent and is null when the child lacks
                    // that component.
                    if (f.FieldType == typeof(Transform)) f.SetValue(this, node);
                    else if (f.FieldType == typeof(GameObject)) f.SetValue(this, node.gameObject);
                    else if (f.FieldType == typeof(RectTransform)) f.SetValue(this, node.GetComponent<RectTransform>());
                    else f.SetValue(this, node.GetComponent(f.FieldType));
                }
            }
            IsLoad = true;
        }

        public virtual void Init()
        {
        }

        public virtual void FirstLoadData()
        {
        }

        public virtual void Close()
        {
            IsOpen = false;
            // Close only hides the object and keeps it for the next show; Destroy removes it.
            if (Transform) Transform.gameObject.SetActive(false);
        }

        public virtual void Destroy()
        {
            // The Transform test skips windows that were never loaded or whose object is already
            // destroyed.
            if (Transform) Object.Destroy(Transform.gameObject);
        }

        public virtual void Update()
        {
        }

        /// <summary>
        /// 窗口代码直接调用的 Instantiate / Destroy（同 UnityEngine.Object）
        /// </summary>
        protected static T Instantiate<T>(T original) where T : Object
        {
            // AWindow is not a UnityEngine.Object, so these statics let window code call
            // Instantiate and Destroy without qualifying them.
            return Object.Instantiate(original);
        }

        protected static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
