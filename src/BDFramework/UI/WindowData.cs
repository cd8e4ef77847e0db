/*
 * Key-value bag of window parameters, built only through Create. Writing a key again overwrites
 * it, and an event is stored as a key mapped to null.
 */
using System.Collections.Generic;

namespace BDFramework.UI
{
    public class WindowData
    {
        /// <summary>
        /// Private, so every instance comes from Create and starts with an empty map.
        /// </summary>
        private WindowData()
        {
            this.DataMap = new Dictionary<string, object>();
        }

        /// <summary>
        /// 数据参数
        /// </summary>
        public Dictionary<string, object> DataMap { get; private set; }


        /// <summary>
        /// 创建WindowData
        /// </summary>
        /// <returns></returns>
        public static WindowData Create()
        {
            return new WindowData();
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddData(string name, object value)
        {
            // The indexer is used instead of Add, so a duplicate name replaces the old value
            // rather than throwing.
            this.DataMap[name] = value;
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        /// <param name="name"></param>
        public void AddEvnet(string name)
        {
            // Any data already stored under this name is replaced with null.
            this.DataMap[name] = null;
        }


        /// <summary>
        /// 合并数据
        /// </summary>
        /// <param name="data"></param>
        public void MergeData(WindowData data)
        {
            // A null argument is ignored. Otherwise the incoming entries win on clashes, so {a:1}
            // merged with {a:2,b:3} gives {a:2,b:3}.
            if (data != null)
            {
                foreach (var kv in data.DataMap)
                {
                    this.DataMap[kv.Key] = kv.Value;
                }
            }
        }
    }
}
