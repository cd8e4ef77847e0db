/*
 * Base class for view-layer logic that holds the DataListenerService model. Enter and BindModel
 * are empty hooks, and Exit stops every task started through the inherited task manager.
 */
using UnityEngine;

namespace BDFramework.UI
{
    /// <summary>
    /// View-层逻辑基类
    /// </summary>
    public class AViewContrlBase : AIEnumeratorTaskMgr, IViewControl
    {
        public AViewContrlBase(DataListenerService data)
        {
            this.Model = data;
        }

        public DataListenerService Model { get; private set; }


        public virtual void BindModel()
        {
        }

        public virtual void Enter()
        {
        }

        public virtual void Exit()
        {
            // Overrides of Exit should call base, or their running tasks keep going after the view
            // leaves.
            this.StopAllCroutine();
        }
    }
}
