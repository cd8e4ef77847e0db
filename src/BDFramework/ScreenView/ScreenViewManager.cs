using System;
using System.Collections.Generic;
using BDFramework.Mgr;
using UnityEngine;

namespace BDFramework.ScreenView
{
    /// <summary>
    /// 屏幕管理：登记所有屏幕，启动时进入默认屏幕
    /// </summary>
    public class ScreenViewManager : ManagerBase<ScreenViewManager, ScreenViewAttribute>
    {
        public ScreenViewLayer MainLayer { get; private set; }

        public ScreenViewManager()
        {
            MainLayer = new ScreenViewLayer(this);
        }

        readonly Dictionary<string, IScreenView> screens = new Dictionary<string, IScreenView>();

        /// <summary>
        /// 按名字取屏幕实例
        /// </summary>
        public IScreenView GetScreen(string name)
        {
            IScreenView s;
            if (!screens.TryGetValue(name, out s))
            {
                s = CreateInstance<IScreenView>(name);
                if (s == null) throw new ArgumentException("没有屏幕: " + name);
                screens[name] = s;
            }
            return s;
        }

        public override void Start()
        {
            foreach (var cd in ClassDataMap.Values)
            {
                if (((ScreenViewAttribute)cd.Attribute).IsDefault)
                {
                    MainLayer.BeginNavTo(cd.Attribute.Tag);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 页面栈
    /// </summary>
    public class ScreenViewLayer
    {
        readonly ScreenViewManager mgr;

        readonly List<string> stack = new List<string>();

        public ScreenViewLayer(ScreenViewManager mgr)
        {
            this.mgr = mgr;
        }

        /// <summary>
        /// 当前屏幕名
        /// </summary>
        public string Current
        {
            get { return stack.Count > 0 ? stack[stack.Count - 1] : null; }
        }

        void Enter(string name)
        {
            var s = mgr.GetScreen(name);
            s.ScreenViewCodeBinding();
            s.BeginInit(true);
        }

        public void BeginNavTo(string name)
        {
            if (Current != null) mgr.GetScreen(Current).BeginExit();
            stack.Add(name);
            Debug.Log("进入屏幕 " + name);
            Enter(name);
        }

        public bool BeginToBack(int steps)
        {
            if (stack.Count <= steps) return false;
            mgr.GetScreen(Current).BeginExit();
            stack.RemoveRange(stack.Count - steps, steps);
            Enter(Current);
            return true;
        }

        public void BeginToBackToNext(int steps, Action next)
        {
            BeginToBack(steps);
            if (next != null) next();
        }

        /// <summary>
        /// 先发请求，回复交给 onReply，返回 0 时进入该屏幕
        /// </summary>
        public void BeginNavToLoadApi(string name, Action request, Func<object, int> onReply)
        {
            NetMessageProcessing.instance.ApiMsgCallBack = d =>
            {
                NetMessageProcessing.instance.ApiMsgCallBack = null;
                if (onReply(d) == 0) BeginNavTo(name);
            };
            request();
        }
    }
}
