/*
 * Maps schedule service GUIDs to implementation type names, read once from the configuration
 * section by the static constructor, and creates a new instance on each request. Stored keys are
 * upper-cased and trimmed. Lookups use Guid.ToString().ToUpper(), so a configured key matches only
 * in the hyphenated 36-character form without braces. Unknown IDs get a NonScheduleService rather
 * than null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Kingdee.K3.HR.ServerCommon.Configuration;
using System.Configuration;
using Kingdee.K3.HR.Common;

namespace Kingdee.K3.HR.BusinessFacade
{
    public static class ScheduleServiceFactory
    {
        static ScheduleServiceFactory()
        {
            _serviceList = new Hashtable();
            string key = "";

            // The section must exist and be a ServerConfigurationManager; otherwise the static
            // constructor fails and every later use of the class throws
            // TypeInitializationException.
            ServerConfigurationManager cfg = (ServerConfigurationManager)System.Configuration.ConfigurationManager.GetSection("Kingdee.K3.HR");
            foreach (KeyValuePair<string, string> classItem in cfg.ScheduleClassCollection.ClassCollection)
            {
                key = classItem.Key.ToUpper().Trim();
                // When two configured keys match after normalising, the first one wins.
                if (!_serviceList.Contains(key))
                {
                    _serviceList.Add(key, classItem.Value);
                }
            }
        }

        /// <summary>
        /// 根据UUID获取计划任务服务对象
        /// </summary>
        public static IScheduleService GetScheduleService(Guid serviceID)
        {
            IScheduleService service;
            string key = serviceID.ToString().ToUpper();
            if (_serviceList.Contains(key))
            {
                string typeClass = _serviceList[key].ToString();
                // The stored type name is instantiated on every call, so callers never share a
                // service instance.
                service = (IScheduleService)Kingdee.K3.HR.Common.Environment.CreateInstance(typeClass);
            }
            else
            {
                service = new NonScheduleService();
            }
            return service;
        }

        private static Hashtable _serviceList;
    }
}
