/*
 * Base view that holds a Transform and the DataListenerService model it reads from. Show and Hide
 * switch the Transform's GameObject on and off, while BindModel and Destory are empty hooks for
 * subclasses to override.
 */
using UnityEngine;

namespace BDFramework.UI
{
    /// <summary>
    /// MVC-View 控制类
    /// </summary>
    public class AViewBase : AIEnumeratorTaskMgr, IView
    {
        /// <summary>
        /// Both values are stored as given, without any checks.
        /// </summary>
        public AViewBase(Transform t, DataListenerService service)
        {
            this.Model = service;
            this.Transform = t;
        }

        public DataListenerService Model { get; private set; }
        public Transform Transform { get; private set; }


        public virtual void Show()
        {
            this.Transform.gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            this.Transform.gameObject.SetActive(false);
        }


        public virtual void BindModel()
        {
        }

        public virtual void Destory()
        {
        }
    }
}
