using System.Collections.Generic;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.DataAccess.Public;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 一批后台作业（按键去重），Submit 时写入作业表（ScheduledJobDB）
    /// </summary>
    public class ScheduledJobHelper<T>
    {
        private readonly Dictionary<T, ScheduledJobEntry> jobs = new Dictionary<T, ScheduledJobEntry>();

        public bool Contrains(T key)
        {
            return jobs.ContainsKey(key);
        }

        public void Add(T key, ScheduledJobEntry entry)
        {
            jobs[key] = entry;
        }

        public void Submit()
        {
            foreach (ScheduledJobEntry entry in jobs.Values)
            {
                ScheduledJobDB.Insert(entry);
            }
            jobs.Clear();
        }
    }
}
