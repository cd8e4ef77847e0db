using LitJson;
using System;


namespace BDFramework.Mgr
{
    /// <summary>
    /// 管理类接口
    /// </summary>
    public interface IMgr
    {
        /// <summary>
        /// 初始化
        /// </summary>
        void Init();

        /// <summary>
        /// 启动
        /// </summary>
        void Start();

        /// <summary>
        /// update
        /// </summary>
        void Update();

        /// <summary>
        /// Declared without a comment; what a type must satisfy is left to each implementing
        /// manager.
        /// </summary>
        void CheckType(Type type);

        /// <summary>
        /// 创造 类
        /// </summary>
        T2 CreateInstance<T2>(string typeName, params object[] args) where T2 : class;

        /// <summary>
        /// 获得类信息
        /// </summary>
        ClassData GetCalssData(string typeName);
    }
}
