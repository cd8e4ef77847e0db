/*
 * Base for the managers. CheckType stores every type that carries TAttr under the attribute's Tag,
 * and CreateInstance builds an object of the stored type from a Tag and constructor arguments.
 * instance is one static per closed generic type. It is created with new TMgr on first read unless
 * the setter assigned one first, and BDLauncher assigns fresh managers that way.
 */
using System;
using System.Collections.Generic;

namespace BDFramework.Mgr
{
    /// <summary>
    /// 管理类基类：收集带 TAttr 标注的类型，按 Tag 创建实例
    /// </summary>
    public abstract class ManagerBase<TMgr, TAttr> : IMgr where TMgr : class, IMgr, new() where TAttr : ManagerAtrribute
    {
        static TMgr i;

        public static TMgr instance
        {
            get { return i ?? (i = new TMgr()); }
            set { i = value; }
        }

        /// <summary>
        /// Tag -> 类信息
        /// </summary>
        protected Dictionary<string, ClassData> ClassDataMap = new Dictionary<string, ClassData>();

        public virtual void Init()
        {
        }

        public virtual void Start()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void CheckType(Type type)
        {
            // With inherit false, only attributes written on this type count, and only the first
            // one is used.
            var attrs = type.GetCustomAttributes(typeof(TAttr), false);
            if (attrs.Length == 0) return;
            var attr = (TAttr)attrs[0];
            // When two types share a Tag, the one scanned later replaces the earlier one.
            ClassDataMap[attr.Tag] = new ClassData { Attribute = attr, Type = type };
        }

        public T2 CreateInstance<T2>(string typeName, params object[] args) where T2 : class
        {
            var cd = GetCalssData(typeName);
            // An unknown tag gives null instead of throwing. A stored type that is not a T2 also
            // gives null, through the as cast.
            if (cd == null) return null;
            return Activator.CreateInstance(cd.Type, args) as T2;
        }

        public ClassData GetCalssData(string typeName)
        {
            ClassData cd;
            ClassDataMap.TryGetValue(typeName, out cd);
            return cd;
        }
    }
}
