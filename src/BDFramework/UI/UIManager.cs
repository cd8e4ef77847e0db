/*
 * Loads, shows and unloads windows by numeric id. LoadWindows builds the window registered under
 * that id with its prefab path, loads it, hides it under UIRoot/Bottom and calls Init. ShowWindow
 * moves it to the chosen layer, puts it on top and calls FirstLoadData once. Update ticks only the
 * open windows each frame.
 */
using System;
using System.Collections.Generic;
using BDFramework.Mgr;
using UnityEngine;

namespace BDFramework.UI
{
    /// <summary>
    /// 窗口管理：按 id 加载、显示、卸载窗口
    /// </summary>
    public class UIManager : ManagerBase<UIManager, UIAttribute>
    {
        /// <summary>
        /// 已加载的窗口
        /// </summary>
        readonly Dictionary<int, AWindow> windows = new Dictionary<int, AWindow>();

        /// <summary>
        /// 当前已加载的窗口，按加载顺序
        /// </summary>
        public IEnumerable<KeyValuePair<int, AWindow>> Windows
        {
            get { return windows; }
        }

        /// <summary>
        /// UIRoot 下的层
        /// </summary>
        Transform Layer(UILayer layer)
        {
            // Needs a UIRoot object with a child named after the enum value, for example
            // UILayer.Bottom looks up "UIRoot/Bottom". If either is missing, .transform throws on
            // the null result.
            return GameObject.Find("UIRoot/" + layer).transform;
        }

        public void LoadWindows(int index, bool IsBlock = false)
        {
            // An id that is already loaded is ignored, so repeated calls never make a second copy.
            if (windows.ContainsKey(index)) return;
            var cd = GetCalssData(index.ToString());
            if (cd == null)
            {
                Debug.LogError("没有窗口: " + index);
                return;
            }
            // The window class must have a constructor that takes the prefab path as a single
            // string.
            var win = (AWindow)Activator.CreateInstance(cd.Type, ((UIAttribute)cd.Attribute).ResourcePath);
            windows[index] = win;
            win.Load();
            // worldPositionStays false keeps the prefab's own local layout under the new parent.
            win.Transform.SetParent(Layer(UILayer.Bottom), false);
            win.Transform.gameObject.SetActive(false);
            win.Init();
        }

        public void ShowWindow(int index, bool IsBlock = false, UILayer layer = UILayer.Bottom)
        {
            AWindow win;
            // An id that has not been loaded is ignored, so LoadWindows must come first.
            if (!windows.TryGetValue(index, out win)) return;
            win.Transform.SetParent(Layer(layer), false);
            win.Transform.SetAsLastSibling();
            win.Transform.gameObject.SetActive(true);
            win.IsOpen = true;
            // The flag survives Close, so reopening a window does not call FirstLoadData again.
            if (!win.IsFirstShown)
            {
                win.IsFirstShown = true;
                win.FirstLoadData();
            }
        }

        public void UnLoadWindows(int index)
        {
            AWindow win;
            if (!windows.TryGetValue(index, out win)) return;
            windows.Remove(index);
            if (win.IsOpen) win.Close();
            win.Destroy();
        }

        public override void Update()
        {
            // Iterates a copy, so a window's Update can load or unload windows without breaking
            // the loop.
            foreach (var win in new List<AWindow>(windows.Values))
            {
                if (win.IsOpen) win.Update();
            }
        }
    }
}
