using System;

namespace BDFramework.Mgr
{
    /// <summary>
    /// 类附加数据
    /// </summary>
    public class ClassData
    {
        /// <summary>
        /// attribute数据
        /// </summary>
        public ManagerAtrribute Attribute;
        /// <summary>
        /// 类型
        /// </summary>
        public Type Type = null;

    }
}
