/*
 * Tags a screen class with its name, which becomes the manager tag. isMainLayer sets IsDefault,
 * which makes ScreenViewManager.Start enter that screen.
 */
using BDFramework.Mgr;

namespace BDFramework.ScreenView
{
    /// <summary>
    /// 屏幕标注：屏幕名；isMainLayer 为 true 的屏幕是启动时进入的默认屏幕
    /// </summary>
    public class ScreenViewAttribute : ManagerAtrribute
    {
        public bool IsDefault { get; private set; }

        public bool IsCache { get; private set; }

        public ScreenViewAttribute(string name, bool isMainLayer = false, bool isCache = false) : base(name)
        {
            IsDefault = isMainLayer;
            IsCache = isCache;
        }
    }
}
