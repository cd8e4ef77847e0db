using UnityEngine;
using UnityEngine.UI;

namespace BDFramework.ScreenView
{
    /// <summary>
    /// A screen is identified by Name and tracks whether it has loaded through IsLoad.
    /// </summary>
    public interface IScreenView
    {
        string Name { get; }
        /// <summary>
        /// Reports whether the screen has finished loading; callers can check it before entering
        /// again.
        /// </summary>
        bool IsLoad { get; }

        /// <summary>
        /// 开始进入
        /// </summary>
		void BeginInit(bool IsLoadPage = true);
        /// <summary>
        /// 开始离开
        /// </summary>
		void BeginExit();
        /// <summary>
        /// 界面代码绑定组件
        /// </summary>
        void ScreenViewCodeBinding();
    }
}
