/*
 * Starts the framework and drives it every frame. Launch resets the static state and creates the
 * UI and screen managers. It then shows every type in this assembly to each manager, and creates
 * and starts the IGameStart classes in Index order. It attaches a hidden MonoBehaviour whose
 * Update calls Frame, starts the managers and initialises the bundle loader. Each frame runs the
 * managers, then the starters' Update, then the OnUpdate subscribers, then the starters'
 * LateUpdate.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BDFramework.GameStart;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using UnityEngine;

namespace BDFramework
{
    /// <summary>
    /// 框架启动器：登记窗口与屏幕，启动 IGameStart，进入默认屏幕并开始资源包更新，每帧驱动 Update
    /// </summary>
    public static class BDLauncher
    {
        /// <summary>
        /// 热更 dll 附加路径（当前子游戏）
        /// </summary>
        public static string LoadDllExtraPath = "";

        /// <summary>
        /// 每帧调用
        /// </summary>
        public static event Action OnUpdate;

        static readonly List<IMgr> mgrs = new List<IMgr>();
        static readonly List<IGameStart> starts = new List<IGameStart>();

        class Runner : MonoBehaviour
        {
            void Update() { Frame(); }
        }

        /// <summary>
        /// 启动：与引擎播放器加载主场景后调用一次
        /// </summary>
        public static void Launch()
        {
            // Subscribers from before a relaunch are dropped here, so anything that needs OnUpdate
            // must hook itself in again after Launch.
            OnUpdate = null;
            mgrs.Clear();
            starts.Clear();
            UIManager.instance = new UIManager();
            ScreenViewManager.instance = new ScreenViewManager();
            mgrs.Add(UIManager.instance);
            mgrs.Add(ScreenViewManager.instance);

            var types = typeof(BDLauncher).Assembly.GetTypes();
            var startTypes = new List<KeyValuePair<int, Type>>();
            foreach (var t in types)
            {
                // Every type is offered to every manager before any manager's Init runs, so the
                // tag tables are complete by Init and Start.
                foreach (var m in mgrs) m.CheckType(t);
                var attr = t.GetCustomAttribute<GameStartAtrribute>();
                if (attr != null && typeof(IGameStart).IsAssignableFrom(t))
                    startTypes.Add(new KeyValuePair<int, Type>(attr.Index, t));
            }
            // List.Sort is not stable, so two starters with the same Index start in no fixed
            // order.
            startTypes.Sort((a, b) => a.Key.CompareTo(b.Key));

            foreach (var m in mgrs) m.Init();
            foreach (var st in startTypes)
            {
                var gs = (IGameStart)Activator.CreateInstance(st.Value);
                starts.Add(gs);
                gs.Start();
            }
            new GameObject("BDLauncher").AddComponent<Runner>();
            // Managers start only after all starters' Start has run. ScreenViewManager.Start
            // enters the default screen here, so the starters can set things up before the first
            // screen binds.
            foreach (var m in mgrs) m.Start();
            AssestBundleLoader.instance.OnInit(BResources.ResLoderPath);
        }

        static void Frame()
        {
            foreach (var m in mgrs) m.Update();
            foreach (var gs in starts) gs.Update();
            if (OnUpdate != null) OnUpdate();
            foreach (var gs in starts) gs.LateUpdate();
        }
    }
}
