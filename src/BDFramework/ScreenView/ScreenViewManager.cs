/*
 * Manages screens. Classes tagged with ScreenViewAttribute are created by name on first use and
 * then cached, and one ScreenViewLayer keeps the stack of screen names. Each navigation goes
 * through Enter, which lets the target screen bind its code. If binding left a load callback in
 * NetMessage.MsgCallBack, Enter runs it and switches only after MsgCallBack2 reports success;
 * otherwise it switches at once. Start enters the first default screen it finds.
 */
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
                // Each screen is created once and reused, so going back reaches the same object
                // with the state it had.
                s = CreateInstance<IScreenView>(name);
                // An unknown screen name throws instead of returning null.
                if (s == null) throw new ArgumentException("没有屏幕: " + name);
                screens[name] = s;
            }
            return s;
        }

        public override void Start()
        {
            // Dictionary order decides which default screen is reached first, and only that one is
            // entered.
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

        /// <summary>
        /// 绑定协议后进入屏幕；绑定时用 NetMessage.ExpectedLoad 预约了请求的屏幕，等回复后才进入
        /// </summary>
        void Enter(string name, Action change)
        {
            var s = mgr.GetScreen(name);
            // Cleared before binding, so any callback present afterwards was set by this screen's
            // ScreenViewCodeBinding.
            NetMessage.MsgCallBack = null;
            s.ScreenViewCodeBinding();
            var load = NetMessage.MsgCallBack;
            Action go = () =>
            {
                change();
                Debug.Log("进入屏幕 " + name);
                s.BeginInit(true);
            };
            if (load == null)
            {
                go();
                return;
            }
            // Cleared again so the stored load does not carry into the next navigation.
            // MsgCallBack2 clears itself on its first call, so a second reply does nothing. A
            // false reply leaves the stack and the current screen as they were.
            NetMessage.MsgCallBack = null;
            NetMessage.MsgCallBack2 = ok =>
            {
                NetMessage.MsgCallBack2 = null;
                if (ok) go();
            };
            // load runs only after MsgCallBack2 is in place, so a reply that arrives during the
            // call still finds the handler.
            load();
        }

        public void BeginNavTo(string name)
        {
            Enter(name, () =>
            {
                // The old screen exits only when the switch really happens, after the new screen
                // has bound and its load, if any, has succeeded.
                if (Current != null) mgr.GetScreen(Current).BeginExit();
                stack.Add(name);
            });
        }

        public bool BeginToBack(int steps)
        {
            // At least one entry must remain below the target. With three entries, steps 2 returns
            // to the first and steps 3 returns false. Steps 0 re-enters the current screen after
            // exiting it.
            if (stack.Count <= steps) return false;
            Enter(stack[stack.Count - 1 - steps], () =>
            {
                // The current screen exits before its entries are removed. With three entries and
                // steps 2, entries 1 and 2 are removed, leaving entry 0 on top.
                mgr.GetScreen(Current).BeginExit();
                stack.RemoveRange(stack.Count - steps, steps);
            });
            // True means navigation has begun, even if a deferred load later fails and no switch
            // happens.
            return true;
        }

        public void BeginToBackToNext(int steps, Action next)
        {
            // next runs at once, even when BeginToBack returned false or the switch is still
            // waiting for a reply.
            BeginToBack(steps);
            if (next != null) next();
        }

        /// <summary>
        /// 先发请求，回复交给 onReply，返回 0 时进入该屏幕
        /// </summary>
        public void BeginNavToLoadApi(string name, Action request, Func<object, int> onReply)
        {
            // Only one reply handler waits at a time, so a second call before the reply replaces
            // the first. The handler clears itself before onReply, so onReply can send new
            // requests.
            NetMessageProcessing.instance.ApiMsgCallBack = d =>
            {
                NetMessageProcessing.instance.ApiMsgCallBack = null;
                if (onReply(d) == 0) BeginNavTo(name);
            };
            // The request goes out after the handler is set, so a reply that arrives during the
            // call is not missed.
            request();
        }
    }
}
