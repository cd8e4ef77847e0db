/*
 * Marks a class as a logic starter. BDLauncher creates the marked IGameStart types in ascending
 * Index, and the index's decimal text becomes the base tag.
 */
using System;
using BDFramework.Mgr;

namespace BDFramework.GameStart
{
    /// <summary>
    /// 标注逻辑启动器，Index 小的先启动
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class GameStartAtrribute : ManagerAtrribute
    {
        public int Index { get; private set; }

        public GameStartAtrribute(int index) : base(index.ToString())
        {
            Index = index;
        }
    }
}
