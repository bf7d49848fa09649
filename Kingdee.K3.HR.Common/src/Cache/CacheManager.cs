using System;
using System.Collections.Generic;

namespace Kingdee.K3.HR.Common.Cache
{
    /// <summary>
    /// 进程内缓存，键为路径形式("/_{标识}/名称/")；删除一个键时其下的键一并删除
    /// </summary>
    public class CacheManager
    {
        private static readonly CacheManager instance = new CacheManager();
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        private CacheManager()
        {
        }

        public static CacheManager Instance()
        {
            return instance;
        }

        public void AddObject(string key, object value)
        {
            lock (items)
            {
                items[key] = value;
            }
        }

        /// <summary>
        /// 没有时返回 null
        /// </summary>
        public object RetrieveObject(string key)
        {
            lock (items)
            {
                object value;
                return items.TryGetValue(key, out value) ? value : null;
            }
        }

        public void RemoveObject(string key)
        {
            lock (items)
            {
                foreach (string k in new List<string>(items.Keys))
                {
                    if (k.StartsWith(key, StringComparison.Ordinal))
                    {
                        items.Remove(k);
                    }
                }
            }
        }

        public void RemoveAll()
        {
            lock (items)
            {
                items.Clear();
            }
        }
    }
}
