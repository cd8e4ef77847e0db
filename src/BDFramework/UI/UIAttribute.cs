/*
 * Tags a window class with its numeric id, whose text is the tag UIManager looks up, and with its
 * prefab path for the constructor.
 */
using BDFramework.Mgr;

namespace BDFramework.UI
{
    /// <summary>
    /// 窗口标注：窗口 id 与 prefab 路径
    /// </summary>
    public class UIAttribute : ManagerAtrribute
    {
        public int Index { get; private set; }

        public string ResourcePath { get; private set; }

        public UIAttribute(int id, string prefabPath) : base(id.ToString())
        {
            Index = id;
            ResourcePath = prefabPath;
        }
    }
}
