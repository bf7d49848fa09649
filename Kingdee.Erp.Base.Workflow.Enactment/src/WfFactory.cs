/*
 * Reads and writes workflow runtime rows and turns them into shared objects. Process and activity
 * instances live as rows in T_WF_RunObject; transition arrivals, resources and definition lookups
 * live in other tables. Rows become WfProcess, WfActivity, WfResource and WfProcessMgr objects,
 * held in static UtilCache fields keyed by instance or resource id. Collection readers refresh
 * cached objects from fresh rows with Init, so all callers share one object per key. Creation
 * methods insert a row and then read it back through the matching getter. Other helpers decide
 * timeouts and automatic process creation, and build work-item application URLs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Model;
using System.Xml;

namespace Kingdee.Erp.Base.Workflow.Enactment
{
    /// <summary>
    /// Workflow object factory, is used for making and getting the instance for workflow-defs.
    /// <example><code>
    /// Make a workflow-actiivty instance from activity definition:
    /// <c>
    /// WfActivity activity = WfFactory.CreateWfActivity(aDef, parentProcess, transitionId);
    /// </c>
    /// 
    /// Get a process instance:
    /// <c>
    /// WfProcess process = WfFactory.GetWfProcess(processInstId);
    /// </c>
    /// 
    /// Get a resource instance:
    /// <c>
    /// WfResource resource = WfFactory.GetWfResource(resourceId);
    /// </c>
    /// </code></example>
    /// </summary>
    public class WfFactory
    {
        /// <summary>
        /// Used as the category argument of the debug line written when a process header's Limit
        /// cannot be parsed in CreateWfProcess.
        /// </summary>
        private static readonly String ModuleName = typeof(WfFactory).FullName;

        /// <summary>
        /// 缓存WfProcessMgr，一个Process定义对应一个WfProcessMgr
        /// key=packageId:processDefId
        /// </summary>
        static UtilCache _managers = new UtilCache(typeof(WfFactory).FullName + ".managers", 10, TimeSpan.FromHours(1));
 
        /// <summary>
        /// 缓存WfProcess，Key=procInstId
        /// </summary>
        static UtilCache _processes = new UtilCache(typeof(WfFactory).FullName + ".processes", 100, TimeSpan.FromHours(1));
        /// <summary>
        /// 缓存WfActivity，Key=actInstId
        /// </summary>
        static UtilCache _activities = new UtilCache(typeof(WfFactory).FullName + ".activities", 1000, TimeSpan.FromHours(1));
        /// <summary>
        /// 缓存WfResource，Key=resourceId
        /// </summary>
        static UtilCache _resources = new UtilCache(typeof(WfFactory).FullName + ".resources", 100, TimeSpan.FromHours(1));
        /// <summary>
        /// Key=packageId:processDefId
        /// </summary>
        static UtilCache _clients = new UtilCache(typeof(WfFactory).FullName + ".clients", 100, TimeSpan.FromHours(1));
 


        /// <summary>
        /// Backing store for ProcessInfoCache; the property hands out this same object, so callers
        /// share it with every other user of the property.
        /// </summary>
        static UtilCache _processInfos = new UtilCache(typeof(WfFactory).FullName + "._processInfos", 100, TimeSpan.FromHours(1));
        /// <summary>
        /// Backing store for ActivityInfoCache, returned as the same object to every caller of the
        /// property.
        /// </summary>
        static UtilCache _activityInfos = new UtilCache(typeof(WfFactory).FullName + "._activityInfos", 1000, TimeSpan.FromHours(1));
        /// <summary>
        /// Holds Process definitions for GetWfProcessMgr. The int overload keys them
        /// docHashCode:processDefId; the string overload keys them packageId:processDefId, but only
        /// for its fixed list of definition ids.
        /// </summary>
        static UtilCache _processDef = new UtilCache(typeof(WfFactory).FullName + "._processDef", 100, TimeSpan.FromHours(1));
        /// <summary>
        /// 流程工厂缓存
        /// </summary>
        public static UtilCache ProcessCache
        {
            // Returns the live cache the getters below read and fill, not a copy, so changes made
            // through it affect every later lookup in this class.
            get { return _processes;  }
        }
        /// <summary>
        /// 活动工厂缓存
        /// </summary>
        public static UtilCache ActivityCache 
        {
            // Returns the live activity cache, the same object GetWfActivity and the activity
            // collection getters consult and refresh.
            get { return _activities; }
        }
        /// <summary>
        /// 流程缓存
        /// </summary>
        public static UtilCache ProcessInfoCache
        {
            get { return _processInfos; }
        }
        /// <summary>
        /// 活动缓存
        /// </summary>
        public static UtilCache ActivityInfoCache
        {
            get { return _activityInfos; }
        }


        /// <summary>
        /// Every member is static, so the private constructor keeps the type from being
        /// instantiated.
        /// </summary>
        private WfFactory() { }

        #region Get instance method

        /// <summary>
        /// Get a process instance, 根据processId
        /// </summary>
        /// <param name="processId">Cuid</param>
        /// <returns>WfProcess object</returns>
        public static WfProcess GetWfProcess(string processId)
        { 
            // Reads the database on every call: it neither checks nor fills _processes, so each
            // call builds a new WfProcess from the first matching process row, or returns null
            // when there is none.
            const string sqlText = @"
					SELECT * FROM T_WF_RunObject 
						WHERE (FKey = ?) AND (FObjectType = N'WfProcess')
					";
            DataTable dt;
            // Ids are bound as VarChar of length 36, the length of the Guid strings this class
            // generates for new instance keys.
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", processId, 36));
            if (dt.Rows.Count > 0)
            {
                return new WfProcess(dt.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// 获取子流程
        /// </summary>
        /// <param name="parentActivityId"></param>
        /// <returns></returns>
        public static WfProcess GetWfProcessByParentActivityId(string parentActivityId)
        {
            string key = parentActivityId;
            // Tries the process cache first with the given id as the key and returns that object
            // without a query on a hit.
            if (_processes.ContainsKey(key))
            {
                return (WfProcess)_processes[key];
            }
            DataTable dt;
            const string sqlText = @"
					SELECT * FROM T_WF_RunObject 
						WHERE (FParentActivityKey = ?) AND (FObjectType = N'WfProcess')
					";
            // Selects the process row whose FParentActivityKey equals the given activity, i.e. the
            // sub-process that CreateWfProcess recorded with that parent activity.
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", parentActivityId, 36));
            if (dt.Rows.Count > 0)
            {
                WfProcess ret = new WfProcess(dt.Rows[0]);
                // Double-checked insert under the type lock: another thread may have cached the
                // same key since the query, and the check keeps a second Add from running. The
                // object built here is returned either way.
                lock (typeof(WfFactory))
                {
                    if (!_processes.ContainsKey(ret.Key))
                    {
                        _processes.Add(ret.Key, ret);
                    }
                }
                return ret;
            }
            return null;
        }

        /// <summary>
        /// 获取子流程信息
        /// </summary>
        /// <param name="parentActivityId"></param>
        /// <returns></returns>
        public static DataRow GetWfProcessInfoByParentActivityId(string parentActivityId)
        {
            // Uncached counterpart of GetWfProcessByParentActivityId: it returns the raw
            // T_WF_RunObject row, or null when no sub-process row exists for that activity.
            DataTable dt;
            const string sqlText = @"
					SELECT * FROM T_WF_RunObject 
						WHERE (FParentActivityKey = ?) AND (FObjectType = N'WfProcess')
					";
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", parentActivityId, 36));
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Get a process information
        /// </summary>
        /// <param name="processId">Cuid</param>
        /// <returns>DataRow, colulmns are T_WF_RunObject columns.</returns>
        public static DataRow GetWfProcessInfo(string processId)
        {
            // Same query as GetWfProcess, but returns the first matching row itself instead of
            // building a WfProcess; null when there is no process row with that key.
            const string sqlText = @"
					SELECT * FROM T_WF_RunObject 
						WHERE (FKey = ?) AND (FObjectType = N'WfProcess')
					";
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", processId, 36));
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Get a process instance collection
        /// </summary>
        /// <returns>WfProcessCollection</returns>
        public static WfProcessCollection GetWfProcessCollection()
        {
            // An empty state adds no FState condition, so every process row is loaded and wrapped.
            return GetWfProcessCollection(string.Empty);
        }

        /// <summary>
        /// Get a process instance collection by state
        /// </summary>
        /// <param name="state">open | open.running | open.running.not_running  ...</param>
        /// <returns>WfProcessCollection</returns>
        public static WfProcessCollection GetWfProcessCollection(string state)
        {
            WfProcessCollection coll = new WfProcessCollection();
            DataTable dt = GetWfProcessInfoCollection(state);

            // A query with no rows yields an empty collection, never null.
            if (dt.Rows.Count > 0)
            {
                WfProcess process;
                foreach (DataRow dr in dt.Rows)
                {
                    string procInstId = (string)dr["FKey"];
                    // A cached process is refreshed in place with Init from the new row rather
                    // than replaced, so references held elsewhere see the current state. Rows not
                    // yet cached get a new WfProcess, stored under its Key.
                    lock (_processes)
                    {
                        if (_processes.ContainsKey(procInstId))
                        {
                            process = (WfProcess)_processes[procInstId];
                            process.Init(dr);
                        }
                        else
                        {
                            process = new WfProcess(dr);
                            _processes.Add(process.Key, process);
                        }
                    }

                    coll.Add(process);
                }
            }
            return coll;
        }

        /// <summary>
        /// Get a process information collection by state
        /// </summary>
        /// <param name="state">open | open.running | open.running.not_running  ...</param>
        /// <returns>DataTable</returns>
        public static DataTable GetWfProcessInfoCollection(string state)
        {
            StringBuilder sqlText = new StringBuilder(@"
					SELECT * FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfProcess')
					");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // state is compared for exact equality with FState; null or empty drops the condition.
            // No prefix matching is done, so "open" matches only rows whose FState is literally
            // "open".
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            DataTable dt;
            // This query has no ORDER BY, so the row order, and with it the window taken by the
            // paged overload, is whatever the database returns.
            DbUtils.RunSelectCommand(sqlText.ToString(), out dt, parameters.ToArray());
            return dt;
        }

        /// <summary>
        /// 暂时用于通用流程            
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataTable GetWfProcessInfoCollectionByFilter(string filter)
        {
            StringBuilder sqlText = new StringBuilder(@"
					SELECT * FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfProcess')
					");
            if (!string.IsNullOrEmpty(filter))
            {
                // filter is appended verbatim inside AND ( ... ), so it must be a complete SQL
                // boolean expression over T_WF_RunObject columns. Rows come back newest first by
                // FCreationTime.
                sqlText.Append(" AND (" + filter + ")");
            }
            sqlText.Append(" ORDER BY FCreationTime DESC");
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText.ToString(), out dt);
            return dt;
        }

        /// <summary>
        /// Get a process information collection by state
        /// </summary>
        /// <param name="definitionModeType">流程定义的模式
        /// 列入MrpLog or None</param>
        /// <param name="state">open | open.running | open.running.not_running  ...</param>
        /// <returns>DataTable</returns>
        public static DataTable GetWfProcessInfoCollection(string definitionModeType, string state)
        {
            StringBuilder sqlText = new StringBuilder(@"
					SELECT * FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfProcess') AND (FProcessDefType = ?)
					");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            // definitionModeType is always bound as a condition, unlike state, which is added only
            // when non-empty; results are ordered newest first.
            parameters.Add(DbUtils.MakeNVarCharInParam("FProcessDefType", definitionModeType, 50));
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            sqlText.Append(" ORDER BY FCreationTime DESC");
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText.ToString(), out dt, parameters.ToArray());
            return dt;
        }

        /// <summary>
        /// 根据传入的开始行和总数来获取WfProcess
        /// </summary>   
        /// <param name="state"></param>
        /// <param name="startIndex"></param>
        /// <param name="itemCount"></param>
        /// <returns></returns>
        public static DataTable GetWfProcessInfoCollection(string state,
            int startIndex, int itemCount)
        {
            //先取得相应的WfProcess的DataTable对象
            DataTable old_dt = GetWfProcessInfoCollection(state);
            // Clone copies only the schema. Rows are copied by ItemArray so the page rows belong
            // to the new table and the full table can be dropped.
            DataTable new_dt = old_dt.Clone();
            // 整理DataTable
            int end = startIndex + itemCount;
            // The window is [startIndex, startIndex + itemCount). Example: startIndex 10,
            // itemCount 5 gives end 15 and copies rows 10 to 14; with only 12 rows, rows 10 and
            // 11. A start past the last row gives an empty table; a negative start makes Rows[i]
            // throw.
            for (int i = startIndex; i < old_dt.Rows.Count && i < end; i++)
            {
                DataRow row = new_dt.NewRow();
                row.ItemArray = old_dt.Rows[i].ItemArray;
                new_dt.Rows.Add(row);
            }
            return new_dt;
        }

        /// <summary>
        /// 根据传入的过滤字符开始行和总数来获取WfProcess
        /// </summary>   
        /// <param name="filter"></param>
        /// <param name="startIndex"></param>
        /// <param name="itemCount"></param>
        /// <returns></returns>
        public static DataTable GetWfProcessInfoCollectionByFilter(string filter,
            int startIndex, int itemCount)
        {
            //先取得相应的WfProcess的DataTable对象
            DataTable old_dt = GetWfProcessInfoCollectionByFilter(filter);
            // Pages over the filtered query, which is ordered newest first, using the same window
            // rule; the whole filtered result is loaded before the window is cut.
            DataTable new_dt = old_dt.Clone();
            // 整理DataTable
            int end = startIndex + itemCount;
            for (int i = startIndex; i < old_dt.Rows.Count && i < end; i++)
            {
                DataRow row = new_dt.NewRow();
                row.ItemArray = old_dt.Rows[i].ItemArray;
                new_dt.Rows.Add(row);
            }
            return new_dt;
        }

        /// <summary>
        /// 根据传入的开始行和总数来获取WfProcess
        /// </summary>
        /// <param name="definitionModeType"></param>
        /// <param name="state"></param>
        /// <param name="startIndex"></param>
        /// <param name="itemCount"></param>
        /// <returns></returns>
        public static DataTable GetWfProcessInfoCollection(string definitionModeType, string state,
            int startIndex, int itemCount)
        {
            //先取得相应的WfProcess的DataTable对象
            DataTable old_dt = GetWfProcessInfoCollection(definitionModeType, state);
            // Pages over the definition-type query, newest first. Every matching row is read from
            // the database and only the window is copied into the returned table.
            DataTable new_dt = old_dt.Clone();
            // 整理DataTable
            int end = startIndex + itemCount;
            for (int i = startIndex; i < old_dt.Rows.Count && i < end; i++)
            {
                DataRow row = new_dt.NewRow();
                row.ItemArray = old_dt.Rows[i].ItemArray;
                new_dt.Rows.Add(row);
            }
            return new_dt;
        }

        /// <summary>
        /// 获得WfProcess Info个数
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static int GetWfProcessInfoCollectionCount(string state)
        {
            // Count counterpart of GetWfProcessInfoCollection(state) with the same optional FState
            // condition, so it gives the total for that method's paged overload.
            StringBuilder sqlText = new StringBuilder(@"
					SELECT COUNT(*) FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfProcess')
					");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            Object o = DbUtils.RunScalarCommand(sqlText.ToString(), parameters.ToArray());
            return DbUtils.GetInt32Value(o);
        }

        /// <summary>
        /// 得到流程数量
        /// </summary>           
        /// <param name="filter"></param>
        /// <returns></returns>
        public static int GetWfProcessInfoCollectionCountByFilter(string filter)
        {
            // Counts only process rows matched by the joins to T_WF_defprocess and HRMS_Services
            // and the fixed conditions in this query. GetWfProcessInfoCollectionByFilter has none
            // of these, so the same filter can give a different number there. The filter may use
            // the aliases a, c and d.
            StringBuilder sqlText = new StringBuilder(@"SELECT COUNT(*) FROM T_WF_RunObject a,T_WF_defprocess c, HRMS_Services d 
							WHERE c.FProcessID=a.FProcessDefId and c.FServiceID=d.ID and d.FTopClassID=40 and FObjectType = 'WfProcess'
							AND c.FServiceID <> '5FBFC1CB-980B-4EEE-895F-EA403EB8EA51' 
					");
            if (!string.IsNullOrEmpty(filter))
            {
                sqlText.Append(" AND (" + filter + ")");
            }
            Object o = DbUtils.RunScalarCommand(sqlText.ToString());
            return DbUtils.GetInt32Value(o);
        }

        /// <summary>
        /// Get a process information collection by state
        /// </summary>
        /// <param name="definitionModeType">流程定义的模式
        /// 例如 MrpLog or None</param>
        /// <param name="state">open | open.running | open.running.not_running  ...</param>
        /// <returns>DataTable</returns>
        public static int GetWfProcessInfoCollectionCount(string definitionModeType, string state)
        {
            // Count counterpart of GetWfProcessInfoCollection(definitionModeType, state), with
            // definitionModeType always bound and state only when non-empty.
            StringBuilder sqlText = new StringBuilder(@"
					SELECT COUNT(*) FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfProcess') AND (FProcessDefType = ?)
					");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(DbUtils.MakeNVarCharInParam("FProcessDefType", definitionModeType, 50));
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }

            object o;
            o = DbUtils.RunScalarCommand(sqlText.ToString(), parameters.ToArray());
            return DbUtils.GetInt32Value(o);
        }

        /// <summary>
        /// Get a specified wfActivity by activity definition and process
        /// </summary>
        /// <param name="activityDef">the specified activity definition</param>
        /// <param name="process">the process</param>
        /// <returns>WfActivity</returns>
        public static WfActivity GetWfActivity(Activity activityDef, WfProcess process)
        {
            // Returns the FKey of the first row. With FCreationTime DESC that is the newest
            // instance of this activity definition in the process, e.g. the latest pass through a
            // repeated step.
            const string sqlText = @"
					SELECT FKey
						FROM T_WF_RunObject
							WHERE (FActivityDefId = ?) 
								AND (FProcessInstId = ?)
								ORDER BY FCreationTime DESC
					";
            object oKey = DbUtils.RunScalarCommand(sqlText,
                DbUtils.MakeVarCharInParam("", activityDef.Id, 36),
                DbUtils.MakeVarCharInParam("", process.Key, 36));
            // A null scalar, meaning no instance of the definition in this process, returns null
            // without touching the cache.
            if (oKey == null)
            {
                return null;
            }
            string actInstId = DbUtils.GetStringValue(oKey);
            // Goes through the cached getter, so repeated calls return the same shared WfActivity
            // object.
            return GetWfActivity(actInstId);
        }

        /// <summary>
        /// 根据给定的活动定义和流程实例获得相应的活动实例集合，例如多人串签的时候根据定义和流程找到对应的多个活动实例。
        /// </summary>
        /// <param name="activityDef"></param>
        /// <param name="process"></param>
        /// <returns></returns>
        public static WfActivityCollection GetWfActivityCollection(
            Activity activityDef, WfProcess process)
        {
            // Loads every instance of one activity definition inside one process, newest first,
            // e.g. one per signer in a sequential multi-person sign-off. Each row is refreshed
            // into or added to the activity cache like the process collection getter does.
            const string sqlText = @"
					SELECT *
						FROM T_WF_RunObject
							WHERE (FActivityDefId = ?) 
								AND (FProcessInstId = ?)
								ORDER BY FCreationTime DESC
					";
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", activityDef.Id, 36),
                DbUtils.MakeVarCharInParam("", process.Key, 36));
            WfActivityCollection coll = new WfActivityCollection();
            foreach (DataRow dr in dt.Rows)
            {
                string actInstId = (string)dr["FKey"];
                WfActivity activity;
                lock (_activities)
                {
                    if (_activities.ContainsKey(actInstId))
                    {
                        activity = (WfActivity)_activities[actInstId];
                        activity.Init(dr);
                    }
                    else
                    {
                        activity = new WfActivity(dr);
                        _activities.Add(activity.Key, activity);
                    }
                }
                coll.Add(activity);
            }
            return coll;
        }

        /// <summary>
        /// Get a activity by activityId
        /// </summary>
        /// <param name="activityId">ActivityInstance Database index</param>
        /// <returns>wfActivity object</returns>
        public static WfActivity GetWfActivity(string activityId)
        {
            string key = activityId;
            // A cache hit returns without a query. The object reflects the state from its last
            // load or the last Init by a collection getter, not necessarily the current row.
            if (_activities.ContainsKey(key))
            {
                return (WfActivity)_activities[key];
            }
            DataTable dt;
            const string sqlText = @"
					SELECT * FROM T_WF_RunObject 
						WHERE (FKey = ?) AND (FObjectType = N'WfActivity')
					";
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", activityId, 36));
            if (dt.Rows.Count > 0)
            {
                // Rechecks under the type lock; if another thread cached this key meanwhile, that
                // instance is returned and the row just read is discarded, keeping one object per
                // key.
                lock (typeof(WfFactory))
                {
                    if (_activities.ContainsKey(key))
                    {
                        return (WfActivity)_activities[key];
                    }
                    else
                    {
                        WfActivity activity = new WfActivity(dt.Rows[0]);
                        _activities.Add(activity.Key, activity);
                        return activity;
                    }
                }
            }
            // Null when no WfActivity row has this key; nothing is cached for a missing id, so the
            // next call queries again.
            return null;
        }

        /// <summary>
        /// Get the requester that is executing the workflow process instances
        /// </summary>
        /// <returns>WfRequester</returns>
        public static WfRequester GetWfRequester()
        {
            // A new requester is created on every call; nothing is cached or shared.
            return new WfRequester();
        }

        /// <summary>
        /// Get a WfResource by resourceId
        /// </summary>
        /// <param name="resourceId">Cuid</param>
        /// <returns>WfResource</returns>
        public static WfResource GetWfResource(string resourceId)
        {
            // A null id returns null before the cache is touched.
            if (resourceId == null)
            {
                return null;
            }
            string key = resourceId;
            // Unlocked fast path; the type lock is taken only on a miss.
            if (_resources.ContainsKey(key))
            {//已经缓存，直接返回资源
                return (WfResource)_resources[key];
            }
            lock (typeof(WfFactory))
            {
                // Second check after locking, so two threads missing together load and cache the
                // resource only once.
                if (_resources.ContainsKey(key))//锁定之后再次检查，如果已经保存，直接返回资源
                {
                    return (WfResource)_resources[key];
                }
                WfResource resource = null;
                // The resource comes from WfResourceManager, not from a query here. A null result
                // is not cached, so an unknown id is looked up again on every call.
                resource = WfResourceManager.GetEmployeeResourceInternal(resourceId);
                if (resource != null)
                {
                    _resources.Add(resource.Key, resource);//一个人，一个资源
                    return resource;
                }
                return null;
            }
        }
        #endregion

        #region Internal method

        /// <summary>
        /// get the wfProcess instance information, 根据路径的发起对象和作用对象，这里是根据业务单据的hashcode来进行判断的
        /// </summary>
        /// <param name="docHashCode">业务单据的hashcode</param>
        /// <returns>DataTable</returns>
        public static DataTable GetWfProcessInfoCollection(int docHashCode, string procDefId,
            string state)
        {
            // Selects process rows for one definition within one business document type,
            // identified together by the document hash code and the definition id; state is
            // optional and no ordering is applied.
            string sqlText = @"
					SELECT * FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfProcess')
							AND (FDocHashCode = ?)
							AND (FProcessDefId = ?)
					";
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(DbUtils.MakeInt32InParam("", docHashCode));
            parameters.Add(DbUtils.MakeVarCharInParam("", procDefId, 36));
            if (!string.IsNullOrEmpty(state))
            {
                sqlText = sqlText + " AND (FState=?)";
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText,
                out dt,
                parameters.ToArray()
                );
            return dt;
        }

        /// <summary>
        /// 根据给定的过程定义对象获取活动实例集合
        /// </summary>
        /// <param name="activityDef"></param>
        /// <returns></returns>
        public static WfActivityCollection GetWfActivityCollection(Activity activityDef)
        {
            // Loads every instance of the definition across all processes, newest first,
            // refreshing or caching each. Returns an empty collection, not null, when there are
            // none.
            WfActivityCollection coll = new WfActivityCollection();
            const string sqlText = @"
					SELECT * FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfActivity')
							AND (FActivityDefId = ?)
							ORDER BY FCreationTime DESC
					";
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", activityDef.Id, 36));

            if (dt.Rows.Count > 0)
            {
                WfActivity activity;
                foreach (DataRow dr in dt.Rows)
                {
                    string actInstId = (string)dr["FKey"];
                    lock (_activities)
                    {
                        if (_activities.ContainsKey(actInstId))
                        {
                            activity = (WfActivity)_activities[actInstId];
                            activity.Init(dr);
                        }
                        else
                        {
                            activity = new WfActivity(dr);
                            _activities.Add(activity.Key, activity);
                        }
                    }
                    coll.Add(activity);
                }
                return coll;
            }
            return coll;
        }

        /// <summary>
        /// Get a activity collection of specified process
        /// 例如，对于提交的工作很多的话，你可以采用这个函数来取得工作。
        /// 例如procInstId = "00620000036ZMB5B51C", state = "open"
        /// state可以采用快捷方式来表达例如 open 表示open.running
        /// ,closed表示closed.completed closed.defaultCompleted closed.rejected
        /// </summary>
        /// <returns>ActivityInstance Collection</returns>
        public static WfActivityCollection GetWfActivityCollection()
        {
            // Unlike most collection getters here, the two-string overload returns null rather
            // than an empty collection when no activity rows exist, and this wrapper passes that
            // on.
            return GetWfActivityCollection(string.Empty, string.Empty);
        }

        public static WfActivityCollection GetWfActivityCollection(int startIndex, int itemCount)
        {
            // Pages over all activity rows, newest first; returns null when the requested window
            // is empty.
            return GetWfActivityCollection(string.Empty, string.Empty, startIndex, itemCount);
        }

        /// <summary>
        /// Get a activity collection of specified process
        /// 例如，对于提交的工作很多的话，你可以采用这个函数来取得工作。
        /// 例如procInstId = "00620000036ZMB5B51C", state = "open"
        /// state可以采用快捷方式来表达例如 open 表示open.running
        /// ,closed表示closed.completed closed.defaultCompleted closed.rejected
        /// </summary>
        /// <param name="procInstId">ProcessInstance Database index</param>
        /// <param name="state">Activity state(Journal, open, close...)</param>
        /// <param name="count">总共取几条记录</param>
        /// <returns>ActivityInstance Collection</returns>
        public static WfActivityCollection GetWfActivityCollection(string procInstId,
            string state, int startIndex, int itemCount)
        {
            // Every matching row is loaded and the window is cut in memory, so cost grows with the
            // whole result. Only the rows inside the window become WfActivity objects and enter
            // the cache.
            WfActivityCollection coll = new WfActivityCollection();
            StringBuilder sqlText = new StringBuilder(@"
					SELECT * FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfActivity')
					");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            if (!string.IsNullOrEmpty(procInstId))
            {
                sqlText.Append(" AND (FProcessInstId=?)");
                parameters.Add(DbUtils.MakeVarCharInParam("FProcessInstId", procInstId, 36));
            }
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            sqlText.Append(" ORDER BY FCreationTime DESC");
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText.ToString(), out dt, parameters.ToArray());

            #region 重新整理这个DataTable

            // 重整这个DataTable
            DataTable newdt = dt.Clone();
            // Same window rule as the process paging methods: startIndex 0, itemCount 20 copies at
            // most rows 0 to 19.
            int end = startIndex + itemCount;
            for (int i = startIndex; i < dt.Rows.Count && i < end; i++)
            {
                DataRow row = newdt.NewRow();
                row.ItemArray = dt.Rows[i].ItemArray;
                newdt.Rows.Add(row);
            }

            #endregion
            if (newdt.Rows.Count > 0)
            {
                WfActivity activity;
                foreach (DataRow dr in newdt.Rows)
                {
                    string actInstId = (string)dr["FKey"];
                    if (_activities.ContainsKey(actInstId))
                    {
                        activity = (WfActivity)_activities[actInstId];
                        activity.Init(dr);
                    }
                    else
                    {
                        activity = new WfActivity(dr);
                        _activities.Add(activity.Key, activity);
                    }
                    coll.Add(activity);
                }
                return coll;
            }
            // Null, not an empty collection, when the window holds no rows, e.g. startIndex at or
            // past the row count.
            return null;
        }

        /// <summary>
        /// Get a activity collection of specified process
        /// 例如，对于提交的工作很多的话，你可以采用这个函数来取得工作。
        /// 例如procInstId = "00620000036ZMB5B51C", state = "open"
        /// state可以采用快捷方式来表达例如 open 表示open.running
        /// ,closed表示closed.completed closed.defaultCompleted closed.rejected
        /// </summary>
        /// <param name="procInstId">ProcessInstance Database index</param>
        /// <param name="state">Activity state(Journal, open, close...)</param>
        /// <returns>ActivityInstance Collection</returns>
        public static WfActivityCollection GetWfActivityCollection(string procInstId,
             string state)
        {
            // Both filters are optional and exact-match; empty values select every activity row.
            // Results are newest first, and each row refreshes or adds its cached activity.
            WfActivityCollection coll = new WfActivityCollection();
            StringBuilder sqlText = new StringBuilder(@"
					SELECT * FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfActivity')
					");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            if (!string.IsNullOrEmpty(procInstId))
            {
                sqlText.Append(" AND (FProcessInstId=?)");
                parameters.Add(DbUtils.MakeVarCharInParam("FProcessInstId", procInstId, 36));
            }
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            sqlText.Append(" ORDER BY FCreationTime DESC");
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText.ToString(), out dt, parameters.ToArray());
            if (dt.Rows.Count > 0)
            {
                WfActivity activity;
                foreach (DataRow dr in dt.Rows)
                {
                    string actInstId = (string)dr["FKey"];
                    if (_activities.ContainsKey(actInstId))
                    {
                        activity = (WfActivity)_activities[actInstId];
                        activity.Init(dr);
                    }
                    else
                    {
                        activity = new WfActivity(dr);

                        _activities.Add(activity.Key, activity);
                    }
                    coll.Add(activity);
                }
                return coll;
            }
            // Returns null when no rows match, so callers must check for null before iterating.
            return null;
        }

        /// <summary>
        /// Get a activity information collection
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable GetWfActivityInfoCollection()
        {
            // With both filters empty, returns every activity row that joins to its process row
            // and its runtime definition row.
            return GetWfActivityInfoCollection(string.Empty, string.Empty);
        }

        /// <summary>
        /// Get the count of WfActivityInstance
        /// </summary>
        /// <param name="procInstId"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static int GetWfActivityInfoCollectionCount(string procInstId,
             string state)
        {
            // Counts T_WF_RunObject alone, without the joins GetWfActivityInfoCollection uses, so
            // activity rows lacking a matching process or definition row are counted here but not
            // listed there.
            StringBuilder sqlText = new StringBuilder(@"
					SELECT COUNT(*) FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfActivity')
					");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            if (!string.IsNullOrEmpty(procInstId))
            {
                sqlText.Append(" AND (FProcessInstId=?)");
                parameters.Add(DbUtils.MakeVarCharInParam("FProcessInstId", procInstId, 36));
            }
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            Object o = DbUtils.RunScalarCommand(sqlText.ToString(), parameters.ToArray());
            return DbUtils.GetInt32Value(o);
        }

        /// <summary>
        /// 根据过滤条件拿到相应的数量
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static int GetWfActivityInfoCollectionCountByFilter(string filter)
        {
            // Uses the same joins and aliases as GetWfActivityInfoCollectionByFilter, so with the
            // same filter it counts exactly the rows that method returns; the filter may refer to
            // A, B and C.
            StringBuilder sqlText = new StringBuilder(@"
				SELECT COUNT(*) 
					FROM T_WF_RunObject A INNER JOIN
						T_WF_RunObject B ON A.FProcessInstId = B.FKey INNER JOIN
						T_WF_RunProcessDef C ON A.FPackageId = C.FPackageId AND 
						A.FProcessDefId = C.FProcessId AND 
						A.FDocHashCode = C.FDocumentHashCode AND
						A.FProcessUniqueId = C.FUniqueId
					WHERE (A.FObjectType = N'WfActivity') AND (B.FObjectType = N'WfProcess')
					");
            if (!string.IsNullOrEmpty(filter))
            {
                sqlText.Append(" AND (" + filter + ")");
            }
            Object o = DbUtils.RunScalarCommand(sqlText.ToString());
            return DbUtils.GetInt32Value(o);
        }
        /// <summary>
        /// Get the DataRows of WfActivityInstance
        /// </summary>
        /// <param name="procInstId"></param>
        /// <param name="state"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static DataTable GetWfActivityInfoCollection(string procInstId,
            string state, int startIndex, int count)
        {
            DataTable newdt;
            // 重整这个DataTable
            DataTable dt = GetWfActivityInfoCollection(procInstId, state);
            // Pages over GetWfActivityInfoCollection(procInstId, state), newest first, with count
            // playing the role of itemCount; the full joined result is read before the window is
            // copied.
            newdt = dt.Clone();
            int end = startIndex + count;
            for (int i = startIndex; i < dt.Rows.Count && i < end; i++)
            {
                DataRow row = newdt.NewRow();
                row.ItemArray = dt.Rows[i].ItemArray;
                newdt.Rows.Add(row);
            }
            return newdt;
        }

        /// <summary>
        /// 获取指定行的查询流程
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataTable GetWfActivityInfoCollectionByFilter(int startIndex, int count, string filter)
        {
            DataTable newdt;
            // 重整这个DataTable
            DataTable dt = GetWfActivityInfoCollectionByFilter(filter);
            // Pages over the filtered joined query, newest first. The parameter order here is
            // startIndex, count, filter, unlike the process filter pager.
            newdt = dt.Clone();
            int end = startIndex + count;
            for (int i = startIndex; i < dt.Rows.Count && i < end; i++)
            {
                DataRow row = newdt.NewRow();
                row.ItemArray = dt.Rows[i].ItemArray;
                newdt.Rows.Add(row);
            }
            return newdt;
        }

        /// <summary>
        /// Get a activity information collection of specified process
        /// </summary>
        /// <param name="procInstId">ProcessInstance Database index</param>
        /// <param name="state">Activity state(Journal, open, close...)</param>
        /// <returns>DataTable</returns>
        public static DataTable GetWfActivityInfoCollection(string procInstId, string state)
        {
            // Joins each activity (A) to its process row (B) through FProcessInstId = B.FKey for
            // initiator and process creation time. It also joins T_WF_RunProcessDef (C) on
            // package, definition id, document hash code and unique id for FProcessVersion. Inner
            // joins drop activities missing either match.
            StringBuilder sqlText = new StringBuilder(@"
				SELECT A.FKey, A.FDescription, A.FPriority, A.FName, A.FState, A.FLastStateTime, 
					A.FCreationTime, A.FPackageId, A.FProcessDefId, A.FProcessUniqueId, 
					A.FDocHashCode, A.FProcessInstId, A.FCompleteDateTime, A.FParentActivityKey, 
					A.FActivityDefId, A.FLimit, A.FDurationUnit, A.FIsAutoCreate, A.FProcessDefName, 
					A.FActivityDefName, A.FPackageName, A.FPageUrl, B.FInitiatorId, B.FInitiatorName, 
					C.FProcessVersion, B.FCreationTime AS FProcessCreationTime
				FROM T_WF_RunObject A INNER JOIN
					T_WF_RunObject B ON A.FProcessInstId = B.FKey INNER JOIN
					T_WF_RunProcessDef C ON A.FPackageId = C.FPackageId AND 
					A.FProcessDefId = C.FProcessId AND 
					A.FDocHashCode = C.FDocumentHashCode AND
					A.FProcessUniqueId = C.FUniqueId
				WHERE (A.FObjectType = N'WfActivity') AND (B.FObjectType = N'WfProcess')
			");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            if (!string.IsNullOrEmpty(procInstId))
            {
                sqlText.Append(" AND (A.FProcessInstId=?)");
                parameters.Add(DbUtils.MakeVarCharInParam("FProcessInstId", procInstId, 36));
            }
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (A.FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            sqlText.Append(" ORDER BY A.FCreationTime DESC");
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText.ToString(), out dt, parameters.ToArray());
            return dt;
        }

        /// <summary>
        /// 根据过滤条件进行查询
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static DataTable GetWfActivityInfoCollectionByFilter(string filter)
        {
            // Same columns and joins as GetWfActivityInfoCollection; the filter is raw SQL inside
            // AND ( ... ) and must use the aliases A, B or C for columns present in more than one
            // table.
            StringBuilder sqlText = new StringBuilder(@"
				SELECT A.FKey, A.FDescription, A.FPriority, A.FName, A.FState, A.FLastStateTime, 
					A.FCreationTime, A.FPackageId, A.FProcessDefId, A.FProcessUniqueId, 
					A.FDocHashCode, A.FProcessInstId, A.FCompleteDateTime, A.FParentActivityKey, 
					A.FActivityDefId, A.FLimit, A.FDurationUnit, A.FIsAutoCreate, A.FProcessDefName, 
					A.FActivityDefName, A.FPackageName, A.FPageUrl, B.FInitiatorId, B.FInitiatorName, 
					C.FProcessVersion, B.FCreationTime AS FProcessCreationTime
				FROM T_WF_RunObject A INNER JOIN
					T_WF_RunObject B ON A.FProcessInstId = B.FKey INNER JOIN
					T_WF_RunProcessDef C ON A.FPackageId = C.FPackageId AND 
					A.FProcessDefId = C.FProcessId AND 
					A.FDocHashCode = C.FDocumentHashCode AND
					A.FProcessUniqueId = C.FUniqueId
				WHERE (A.FObjectType = N'WfActivity') AND (B.FObjectType = N'WfProcess')
			");
            if (!string.IsNullOrEmpty(filter))
            {
                sqlText.Append(" AND (" + filter + ")");
            }
            sqlText.Append(" ORDER BY A.FCreationTime DESC");
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText.ToString(), out dt);
            return dt;
        }


        /// <summary>
        /// Create a activityInstance, it is internal used by WfProcess, or WfActivityMgr
        /// </summary>
        /// <param name="activityDef">Activity Definition</param>
        /// <param name="process">Parent Process</param>
        /// <returns>WfActivity</returns>
        public static WfActivity CreateWfActivity(Activity activityDef,
            WfProcess process, string transitionId)
        {
            // A fresh Guid string, 36 characters long, becomes the instance key and matches the
            // VarChar(36) key parameters used throughout.
            Guid key = Guid.NewGuid();
            string actInstId = key.ToString();
            string actDesc = activityDef.Description;
            // Priority is taken from the owning process header, not from the activity definition.
            int actPriority = activityDef.Process.Header.Priority;
            string actName = activityDef.Name;
            // The row stores serialized snapshots of the parent process's context and result as
            // they are at creation; later changes to the process do not reach this row.
            byte[] procContext = WfRelevantDataManager.SerializedData(process.ProcessContext);
            // Every new activity starts in this state; FLastStateTime and FCreationTime get the
            // same timestamp below.
            const string actState = "open.not_running.not_started";
            const string stateType = "WfActivity";
            DateTime actCreationTime = DateTime.Now;
            Package package = activityDef.Process.Package;
            string packageId = package.Id;
            string activityDefId = activityDef.Id;
            Process processDef = activityDef.Process;
            string processDefId = processDef.Id;
            byte[] procResult = WfRelevantDataManager.SerializedData(process.Result);
            string processInstId = process.Key;
            WfActivity pActivity = process.ParentActivity;
            // Copies the process's parent activity key, so activities inside a sub-process record
            // the activity that started it; null for a top-level process.
            string parentActivityKey = pActivity != null ? pActivity.Key : null;
            int docHashCode = activityDef.DocumentHashCode;
            string appUrl = null;
            string processDefUniqueId = process.ProcessDefUniqueId;
            //得到Url
            if (activityDef is AtomicActivity)
            {
                AtomicActivity aa = (AtomicActivity)activityDef;
                if (aa.Tools.Count > 0)
                {
                    Tool tool = aa.Tools[0];
                    Application app = tool.Application;
                    if (app != null)
                    {
                        appUrl = app.Url;
                    }
                }
            }
            // Placeholders are positional '?', so the 23 parameters below must keep the
            // column-list order; binding follows position, not the names given.
            const string sqlText = @"
						INSERT INTO T_WF_RunObject
							(FKey, FDescription, FPriority, FName, FContextData, FState, FLastStateTime, 
							FObjectType, FCreationTime, FPackageId, FProcessDefId, FDocHashCode, FResultData, 
							FProcessInstId, FActivityDefId, FParentActivityKey,
							FProcessDefName, FActivityDefName, FPackageName, FPageUrl, FProcessUniqueId,
							FProcessDefType,FTransitionId
							)
						VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?,?)
					";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeVarCharInParam("", actInstId, 36),
                DbUtils.MakeNVarCharInParam("", actDesc, 500),
                DbUtils.MakeInt32InParam("", actPriority),
                DbUtils.MakeNVarCharInParam("FName", actName, 500),
                DbUtils.MakeLongVarBinaryInParam("FContextData", procContext),
                DbUtils.MakeNVarCharInParam("FState", actState, 500),
                DbUtils.MakeDateTimeInParam("FLastStateTime", actCreationTime),
                DbUtils.MakeNVarCharInParam("FObjectType", stateType, 500),
                DbUtils.MakeDateTimeInParam("FCreationTime", actCreationTime),
                DbUtils.MakeVarCharInParam("FPackageId", packageId, 36),
                DbUtils.MakeVarCharInParam("FProcessDefId", processDefId, 36),
                DbUtils.MakeInt32InParam("FDocHashCode", docHashCode),
                DbUtils.MakeLongVarBinaryInParam("FResultData", procResult),
                DbUtils.MakeVarCharInParam("FProcessInstId", processInstId, 36),
                DbUtils.MakeVarCharInParam("FActivityDefId", activityDefId, 36),
                DbUtils.MakeVarCharInParam("FParentActivityKey", parentActivityKey, 36),
                DbUtils.MakeNVarCharInParam("FProcessDefName", processDef.Name, 50),
                DbUtils.MakeNVarCharInParam("FActivityDefName", activityDef.Name, 50),
                DbUtils.MakeNVarCharInParam("FPackageName", package.Name, 50),
                DbUtils.MakeNVarCharInParam("FPageUrl", appUrl, 500),
                DbUtils.MakeVarCharInParam("FProcessUniqueId", processDefUniqueId, 36),
                DbUtils.MakeNVarCharInParam("FProcessDefType", processDef.DefinitionModelType, 50),
                DbUtils.MakeVarCharInParam("FTranstionId", transitionId, 720)
                );
            // The new row is read back through GetWfActivity, which caches it, so the returned
            // object is the shared instance for this key.
            return GetWfActivity(actInstId);
        }

        /// <summary>
        /// Create a processInstance, no process initiator info is assigned, so
        /// you typically have to call wfProcess.SetInitiatorId(initiatorId, initiatorName) yourself.
        /// It is the programmer's as to how to assign the processInitiatorId(allow anyone instantiate
        /// a process) or to check the processInitiatorId(only the list person can instantiate this process
        /// </summary>
        /// <param name="packageId">Package Database Index(Cuid)</param>
        /// <param name="processId">ProcessDef Database Index(Cuid)</param>
        /// <param name="processInstId">ProcessDef Database Index(Cuid)</param>
        /// <returns>WfProcess</returns>
        public static WfProcess CreateWfProcess(string packageId,
            string processId,
            string processInstId, string proInstName)
        {
            // Only packageId and processId are checked. processInstId is passed through as the new
            // key, so the caller supplies and owns its uniqueness.
            if (packageId == null || processId == null)
            {
                throw new ArgumentNullException("Arg null");
            }
            WfRequester requester = new WfRequester();
            // The manager is shared per definition, so every instance of one definition is created
            // through the same WfProcessMgr.
            WfProcessMgr manager = WfFactory.GetWfProcessMgr(packageId, processId);
            return manager.CreateProcess(requester, processInstId, proInstName);
        }

        /// <summary>
        /// 根据发生的hashcode创建新的流程
        /// </summary>
        /// <param name="docHashCode"></param>
        /// <param name="processId"></param>
        /// <returns></returns>
        public static WfProcess CreateWfProcess(int docHashCode,
            string processId, string proInstName)
        {
            if (processId == null)
            {
                throw new ArgumentNullException("Arg null");
            }
            WfRequester requester = new WfRequester();
            WfProcessMgr manager = WfFactory.GetWfProcessMgr(docHashCode, processId);
            // This overload generates the instance key itself from a new Guid.
            return manager.CreateProcess(requester, Guid.NewGuid().ToString(), proInstName);
        }

        /// <summary>
        /// Create a process instance, it is internal used by WfActivity or WfProcessMgr
        /// </summary>
        /// <param name="processDef">Process Defintion</param>
        /// <param name="processInstId">Process Instance Database index</param>
        /// <param name="parentActivity">Parent Activity instance</param>
        /// <returns>WfProcess</returns>
        internal static WfProcess CreateWfProcess(Process processDef,
            WfProcessMgr manager, WfActivity parentActivity,
            string processInstId, string proInstName)
        {
            // Delegates with isAutoCreate false, so the row gets FIsAutoCreate 0.
            return CreateWfProcess(processDef, manager, parentActivity, false,
                processInstId, proInstName);
        }

        /// <summary>
        /// Create a process instance, it is internal used by WfActivity or WfProcessMgr
        /// </summary>
        /// <param name="processDef">Process Definition</param>
        /// <param name="manager">The process manager</param>
        /// <param name="parentActivity">Parent Activity instance</param>
        /// <param name="isAutoCreate">will starts automatically with no requester when 
        /// a process manager is loaded</param>
        /// <returns>WfProcess</returns>
        internal static WfProcess CreateWfProcess(Process processDef,
            WfProcessMgr manager, WfActivity parentActivity, bool isAutoCreate,
            string processInstId, string proInstName)
        {
            string processDesc = processDef.Header.Description;
            int processPriority = processDef.Header.Priority;
            string processName = processDef.Name;
            int autoCreate = isAutoCreate ? 1 : 0;
            //初始化参数
            Hashtable htContext = new Hashtable(manager.ContextSignature.Count);
            Hashtable htDataField = manager.ContextSignature;
            foreach (DictionaryEntry de in htDataField)
            {
                htContext.Add(de.Key, manager.GetInitalValue(de.Key));
            }
            Hashtable htResult = new Hashtable(manager.ResultSignature.Count);
            Hashtable htDataField2 = manager.ResultSignature;
            foreach (DictionaryEntry de in htDataField2)
            {
                htResult.Add(de.Key, null);
            }
            byte[] procContext = WfRelevantDataManager.SerializedData(htContext);
            byte[] procResult = WfRelevantDataManager.SerializedData(htResult);
            // Every new process starts not started; the same creation time fills FLastStateTime
            // and FCreationTime.
            const
            string processState = "open.not_running.not_started";
            const
            string stateType = "WfProcess";
            DateTime processCreationTime = DateTime.Now;
            Package package = processDef.Package;
            string packageId = package.Id;
            string processDefId = processDef.Id;
            string parentActivityKey = parentActivity != null ? parentActivity.Key : null;
            int docHashCode = processDef.DocumentHashCode;
            // 获取流程定义的唯一ID
            string processDefUniqueId = DefinitionManager.GetProcessDefUniqueId(docHashCode, processDefId);
            // 获取流程致少需要完成时限
            int offerTime = 0;
            // FLimit is the header Limit parsed as an integer. Empty or unparsable text leaves 0
            // and only writes a debug line: Limit "5" stores 5, Limit "5d" stores 0.
            if (processDef.Header != null && !string.IsNullOrEmpty(processDef.Header.Limit))
            {
                try
                {
                    offerTime = Int32.Parse(processDef.Header.Limit);
                }
                catch (Exception x)
                {
                    System.Diagnostics.Debug.WriteLine("[WfFactory] CreateWfProcess error, limit's format invaild. " + x.Message, ModuleName);
                }
            }
            // FProcessInstId gets the process's own key, so on both process and activity rows the
            // column names the owning process.
            const string sqlText = @"
					INSERT INTO T_WF_RunObject
						(FKey, FDescription, FPriority, FName, FContextData, FState, FLastStateTime, 
						FObjectType, FCreationTime, FPackageId, FProcessDefId, FProcessUniqueId, 
						FDocHashCode, FResultData, FProcessInstId, 
						FParentActivityKey, FIsAutoCreate, FLimit, FDurationUnit, 
						FProcessDefName, FPackageName, FProcessDefType,FProcessInstName)
					VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?,?)
				";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeVarCharInParam("", processInstId, 36),
                DbUtils.MakeNVarCharInParam("", processDesc, 500),
                DbUtils.MakeInt32InParam("", processPriority),
                DbUtils.MakeNVarCharInParam("FName", processName, 50),
                DbUtils.MakeLongVarBinaryInParam("FContextData", procContext),
                DbUtils.MakeNVarCharInParam("FState", processState, 500),
                DbUtils.MakeDateTimeInParam("FLastStateTime", processCreationTime),
                DbUtils.MakeNVarCharInParam("FObjectType", stateType, 50),
                DbUtils.MakeDateTimeInParam("FCreationTime", processCreationTime),
                DbUtils.MakeVarCharInParam("FPackageId", packageId, 36),
                DbUtils.MakeVarCharInParam("FProcessDefId", processDefId, 36),
                DbUtils.MakeVarCharInParam("FProcessUniqueId", processDefUniqueId, 36),
                DbUtils.MakeInt32InParam("FDocHashCode", docHashCode),
                DbUtils.MakeLongVarBinaryInParam("FResultData", procResult),
                DbUtils.MakeVarCharInParam("FProcessInstId", processInstId, 36),
                DbUtils.MakeVarCharInParam("FParentActivityKey", parentActivityKey, 36),
                DbUtils.MakeInt32InParam("FIsAutoCreate", autoCreate),
                DbUtils.MakeInt32InParam("FLimit", offerTime),
                DbUtils.MakeNVarCharInParam("FDurationUnit", processDef.Header.DurationUnit.ToString(), 10),
                DbUtils.MakeNVarCharInParam("FProcessDefName", processDef.Name, 50),
                DbUtils.MakeNVarCharInParam("FPackageName", package.Name, 50),
                DbUtils.MakeNVarCharInParam("FProcessDefType", processDef.DefinitionModelType, 50),
                DbUtils.MakeNVarCharInParam("FProcessInstName", proInstName, 100)
                );

            // Each created instance adds one to FInstCount on the runtime definition row with the
            // same unique id; when no row matches, the update changes nothing and no error is
            // raised.
            const string sqlText2 = @"
				UPDATE T_WF_RunProcessDef
					SET FInstCount = FInstCount + 1
						WHERE (FUniqueId = ?)
			";
            DbUtils.RunCommand(sqlText2,
                DbUtils.MakeVarCharInParam("FUniqueId", processDefUniqueId, 36)
                );
            // Returned through GetWfProcess, which reads the new row and builds an object without
            // adding it to the process cache.
            return GetWfProcess(processInstId);
        }


        /// <summary>
        /// Get the number of process
        /// </summary>
        /// <param name="docHashCode"></param>
        /// <param name="processDefId"></param>
        /// <param name="state"></param>
        /// <returns>number of process in workflow-runtime</returns>
        public static int GetWfProcessCount(int docHashCode,
            string procDefId, string state)
        {
            // Count counterpart of GetWfProcessInfoCollection(docHashCode, procDefId, state), with
            // the same three conditions.
            StringBuilder sqlText = new StringBuilder(@"
					SELECT COUNT(*) FROM T_WF_RunObject 
						WHERE (FObjectType = N'WfProcess')
							AND (FDocHashCode = ?)
							AND (FProcessDefId = ?)
					");
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(DbUtils.MakeInt32InParam("", docHashCode));
            parameters.Add(DbUtils.MakeVarCharInParam("", procDefId, 36));
            if (!string.IsNullOrEmpty(state))
            {
                sqlText.Append(" AND (FState=?)");
                parameters.Add(DbUtils.MakeNVarCharInParam("FState", state, 50));
            }
            Object o;
            o = DbUtils.RunScalarCommand(sqlText.ToString(), parameters.ToArray());
            return DbUtils.GetInt32Value(o, 0);
        }

        /// <summary>
        /// Get the app url
        /// </summary>
        /// <param name="activity">Activity</param>
        /// <param name="assignmentId">assignment id</param>
        /// <param name="tool">tool</param>
        /// <param name="application">application</param>
        /// <returns>url</returns>
        private static string GetAppUrl(WfActivity activity,
            string assignmentId,
            Tool tool, Application application)
        {
            string url = null;
            // Only an empty Url is rejected here with a plain Exception.
            if (application.Url == String.Empty)
            {
                throw new Exception("ExtendedAttributes Url cannot be null");
            }
            url = application.Url;
            if (url != null)//判断URL是否带参数
            {
                // A '?' after the first character means a query string already exists, so the next
                // pair is joined with '&'; otherwise '?' starts the query string.
                if (url.IndexOf('?') > 0)
                {
                    url = url + "&";
                }
                else
                {
                    url = url + "?";
                }
            }

            foreach (Object parameterValue in tool.ActualParameters.Values)
            {
                ActualParameter parameter = (ActualParameter)parameterValue;
                // Each actual parameter is matched to the first formal parameter with the same
                // Index whose mode is not OUT. Its value comes from the process context under the
                // actual parameter's Value and is sent under the formal's Name. Unmatched actual
                // parameters add nothing.
                foreach (FormalParameter formal in application.FormalParameters.Values)
                {
                    if (formal.Index == parameter.Index
                        && formal.Mode != FormalParameterMode.OUT)
                    {
                        String parameterStr = String.Empty;
                        Object objValue = activity.Container.ProcessContext[parameter.Value];
                        // A missing or null context value is sent as an empty string, giving
                        // "Name=&".
                        if (objValue == null)
                        {
                            parameterStr = string.Empty;
                        }
                        else
                        {
                            parameterStr = objValue.ToString();
                        }
                        // "&amp;" is turned back into '&' before encoding, so the page receives
                        // the character itself: "A&amp;B" becomes "A&B" and encodes as A%26B.
                        parameterStr = parameterStr.Replace("&amp;", "&");     //因小字符串、小数中间会包含特殊符号：如&amp;	

                        url = url + formal.Name + "=" + HttpUtility.UrlEncode(parameterStr) + "&";
                        break;
                    }
                }
            }
            // The trailing '&' from the loop, or the '?'/'&' added above, joins assignmentId;
            // assignmentId and Operate are appended without encoding. Example: Url "p.aspx" with
            // one IN parameter Id valued 7 gives p.aspx?Id=7&assignmentId=..&Operation=...
            url = url + "assignmentId=" + assignmentId + "&Operation=" + application.Operate;
            return url;
        }

        /// <summary>
        /// 获取请求项相关数据描述串
        /// </summary>
        /// <param name="activity"></param>
        /// <returns></returns>
        public static string GetAppShortDesc(WfActivity activity)
        {
            // With no output arguments the description is empty and no resource string is loaded.
            if (activity.Definition.OutputArgs.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder desc = new StringBuilder();
            ArrayList outputArgs = activity.Definition.OutputArgs;
            // Starts with a localized resource string formatted with the activity definition's
            // name.
            desc.Append(string.Format(WorkflowRuntime.FormatResourceString("请处理{0}任务,该任务的业务对象的", "011002024226"), activity.Definition.Name));//【请处理{0}任务,该任务的业务对象的】
            for (int i = 0; i < outputArgs.Count; i++)
            {
                // Output arguments are data field keys; keys missing from the process's DataFields
                // are skipped. Each found one adds "Name : value;" with the value from the
                // activity's process context, e.g. "Amount : 100;".
                DataField dataField = (DataField)activity.Definition.Process.DataFields[outputArgs[i]];
                if (dataField != null)
                {
                    desc.Append(dataField.Name + " : " + activity.ProcessContext[outputArgs[i]] + ";");
                }
            }

            return desc.ToString();
        }

        /// <summary>
        /// Get the Application information
        /// </summary>
        /// <param name="activity">activity object</param>
        /// <param name="Operate">out string operate</param>
        /// <param name="BOName">out string boName</param>
        public static void GetAppInfo(WfActivity activity, string assignmentId,
            out string url, out string operate, out string BOName,
            out string description
            )
        {
            // All out values start null so every path that returns normally has assigned them.
            url = null;
            operate = null;
            BOName = null;
            description = null;
            ToolCollection toolColl = new ToolCollection();
            try
            {
                // The cast fails for any activity that is not AtomicActivity; the exception is
                // rethrown as WfException carrying the same message and the original as inner
                // exception.
                toolColl = ((AtomicActivity)activity.Definition).Tools;
            }
            catch (Exception ex)
            {
                throw new WfException(ex.Message, ex);
            }

            // More than one tool is rejected, so at most one application is described per
            // activity.
            if (toolColl == null || toolColl.Count > 1)
            {
                throw new WfException("Error");
            }

            foreach (Tool tool in toolColl)
            {
                String toolId = tool.Id;
                if (tool.Type == ToolType.APP)
                {
                    bool found = false;
                    Application app = null;
                    //app 都是在definition中注册的？根据tool找到app
                    foreach (Application candidate in activity.Container.Definition.Applications.Values)
                    {
                        if (candidate.Id == tool.Id)
                        {
                            app = candidate;
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        throw new Exception("Can't find Application");
                    }
                    operate = app.Operate;

                    BOName = app.BOName;
                    // For an APP tool, operate, BOName and url all come from that one application,
                    // with url built by GetAppUrl.
                    url = GetAppUrl(activity, assignmentId, tool, app);
                }
                else
                {
                    // Any tool type other than APP throws WfException.
                    throw new WfException("TODO");
                }
            }
            //判断是不是新增事件
            if (operate.ToLower().IndexOf("new") > -1)
            {
                url = (string)activity.ProcessContext[activity.Name + "_url"];
                if (url.IndexOf("?") > -1)
                {
                    url = url + "&";
                }
                else
                {
                    url = url + "?";
                }
                url = url + "wfflag=edit&assignmentId=" + assignmentId;
                if (activity.ProcessContext["@BizObjId"] != null)
                {
                    url = url + "&BizObjId=" + (string)activity.ProcessContext["@BizObjId"];
                }
            }
            // The short description is computed last and does not depend on the URL branch taken
            // above.
            description = GetAppShortDesc(activity);
        }

        /// <summary>
        /// Get the information for activity
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public static DataRow GetWfActivityInfo(string activityId)
        {
            // Same joined columns as GetWfActivityInfoCollection for one activity key. Returns
            // null when the key has no activity row or the row lacks its process or definition
            // match.
            const string sqlText = @"
				SELECT A.FKey, A.FDescription, A.FPriority, A.FName, A.FState, A.FLastStateTime, 
					A.FCreationTime, A.FPackageId, A.FProcessDefId, A.FProcessUniqueId, 
					A.FDocHashCode, A.FProcessInstId, A.FCompleteDateTime, A.FParentActivityKey, 
					A.FActivityDefId, A.FLimit, A.FDurationUnit, A.FIsAutoCreate, A.FProcessDefName, 
					A.FActivityDefName, A.FPackageName, A.FPageUrl, B.FInitiatorId, B.FInitiatorName, 
					C.FProcessVersion, B.FCreationTime AS FProcessCreationTime
				FROM T_WF_RunObject A INNER JOIN
					T_WF_RunObject B ON A.FProcessInstId = B.FKey INNER JOIN
					T_WF_RunProcessDef C ON A.FPackageId = C.FPackageId AND 
					A.FProcessDefId = C.FProcessId AND 
					A.FDocHashCode = C.FDocumentHashCode AND 
					A.FProcessUniqueId = C.FUniqueId
				WHERE (A.FObjectType = N'WfActivity') 
						AND (B.FObjectType = N'WfProcess')
						AND (A.FKey = ?)
				order by A.FCompleteDateTime desc
			";
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", activityId, 36));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Get a activity collection of specified process
        /// </summary>
        /// <param name="process">the process that relate to</param>
        /// <returns>WfActivityCollection</returns>
        public static WfActivityCollection GetWfActivityCollection(WfProcess process)
        {
            // Loads every activity row of the process, newest first, refreshing cached objects in
            // place or caching new ones. Returns an empty collection when the process has no
            // activities.
            const string sqlText = @"
						SELECT *
							FROM T_WF_RunObject
								WHERE (FProcessInstId = ?) 
									AND (FObjectType = N'WfActivity')
									ORDER BY FCreationTime DESC
						";
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", process.Key, 36));
            WfActivityCollection coll = new WfActivityCollection();
            foreach (DataRow dr in dt.Rows)
            {
                string actInstId = (string)dr["FKey"];
                WfActivity activity;
                lock (_activities)
                {
                    if (_activities.ContainsKey(actInstId))
                    {
                        activity = (WfActivity)_activities[actInstId];
                        activity.Init(dr);
                    }
                    else
                    {
                        activity = new WfActivity(dr);
                        _activities.Add(activity.Key, activity);
                    }
                }
                coll.Add(activity);
            }
            return coll;
        }

        /// <summary>
        /// Get a process Manger by packageId and process Definition Id
        /// </summary>
        /// <param name="processDef">process Definition</param>
        /// <returns>WfProcessMgr</returns>
        public static WfProcessMgr GetWfProcessMgr(Process processDef)
        {
            // Uses the definition's document hash code and id, the same key the string overload
            // builds, so both routes share one manager per definition.
            return GetWfProcessMgr(processDef.DocumentHashCode, processDef.Id);
        }

        /// <summary>
        /// 根据docCode 和 process def id 得到流程的管理器
        ///根据路径的发起对象和作用对象，这里是根据业务单据的hashcode来进行判断的
        /// </summary>
        /// <param name="docHashCode"></param>
        /// <param name="processDefId"></param>
        /// <returns></returns>
        public static WfProcessMgr GetWfProcessMgr(int docHashCode, string processDefId)
        {
            if (processDefId == null)
            {
                throw new ArgumentNullException("processDefId");
            }
            // Key format is docHashCode:processDefId, e.g. hash 42 and id "P1" give "42:P1"; the
            // same string keys both _processDef and _managers.
            string key = docHashCode + ":" + processDefId;
            Process procDef = null;
            // On a miss the definition is loaded from DefinitionManager under the type lock and
            // stored; a hit reuses the cached Process object.
            if (!_processDef.ContainsKey(key))
            {
                lock (typeof(WfFactory))
                {
                    procDef = DefinitionManager.GetProcessDefinition(docHashCode, processDefId);
                    _processDef.Add(key, procDef);
                }
            }
            else
            {
                procDef = (Process)_processDef[key];
            }
            // Double-checked creation: the manager is built at most once per key even when several
            // threads miss together.
            if (!_managers.ContainsKey(key))
            {
                lock (typeof(WfFactory))
                {
                    if (!_managers.ContainsKey(key))
                    {
                        _managers.Add(key, new WfProcessMgr(procDef));
                    }
                }
            }

            return (WfProcessMgr)_managers[key];
        }

        /// <summary>
        /// get processDefinition inner version
        /// </summary>
        /// <param name="procDef"></param>
        /// <returns></returns>
        internal static int GetProcessDefinitionInnerVersion(Process procDef)
        {
            // Returns FProcessVersion from the runtime definition row matching both the definition
            // id and its document hash code.
            const string sqlText = @"
					SELECT FProcessVersion
					FROM T_WF_RunProcessDef
					WHERE (FProcessId = ?) AND (FDocumentHashCode = ?)
					";
            Object o;
            o = DbUtils.RunScalarCommand(sqlText,
                DbUtils.MakeVarCharInParam("FProcessId", procDef.Id, 36),
                DbUtils.MakeInt32InParam("FDocumentHashCode", procDef.DocumentHashCode));
            return DbUtils.GetInt32Value(o);
        }

        /// <summary>
        /// Get a process Manger by packageId and process Definition Id
        /// </summary>
        /// <param name="packageId">process package database index</param>
        /// <param name="processId">process definition database index</param>
        /// <returns>WfProcessMgr</returns>
        public static WfProcessMgr GetWfProcessMgr(string packageId,
            string processDefId)
        {
            if (packageId == null)
            {
                throw new ArgumentNullException("packageId");
            }
            if (processDefId == null)
            {
                throw new ArgumentNullException("processDefId");
            }

            Process procDef = null;
            string key;

            // Definition ids are upper-cased and compared with a fixed list. Only those get their
            // Process definition cached, keyed packageId:processDefId; every other id reloads the
            // definition from DefinitionManager on each call.
            switch (processDefId.ToUpper())
            {
                case "1D01AB7B-A7CE-4C7E-909C-F72F3987660C":
                case "3A533EBB-AAB7-4246-A6C8-120A0FA2F434":
                case "6D93CDFD-2847-4A24-A659-906D85D09EE8":
                case "78B8FC89-AA99-40DB-9136-B410CAEAA78A":
                case "8412217E-BE71-4060-8CBA-3E7C3ECC54F3":
                case "8422B345-52AF-4269-ADA9-60CABEBCAC4F":
                case "8EF57434-511E-45CB-8C4E-449D89520A00":
                case "962925A7-6243-47DF-82A6-F2A0B82062E6":
                case "98EB6E50-F6AF-4199-BEAE-EAEA989B29F7":
                case "A0676B5B-69F3-44DF-BE8E-AF6409F14254":
                case "A464FDA9-E10B-4622-8146-A6D3633EB7CE":
                case "C6CC3A83-A5B2-4A1D-854C-3E7066E08E47":
                case "DAD5B618-11E1-4723-A5E9-25CB81397A6C":
                    key = packageId + ":" + processDefId;
                    if (!_processDef.ContainsKey(key))
                    {
                        lock (typeof(WfFactory))
                        {
                            procDef = DefinitionManager.GetProcessDefinition(packageId, processDefId);
                            _processDef.Add(key, procDef);
                        }
                    }
                    else
                    {
                        procDef = (Process)_processDef[key];
                    }
                    break;
                default:
                    procDef = DefinitionManager.GetProcessDefinition(packageId, processDefId);
                    break;
            }

            // 找不到流程定义时，改用Global包查找
            packageId = "Global";
            if (procDef == null)
                procDef = DefinitionManager.GetProcessDefinition(packageId, processDefId);
            // 尝试通过流程定义ID获取流程定义
            if (procDef == null)
                procDef = DefinitionManager.GetProcessDefinitionByProcessDefId(processDefId);

            // No definition from any lookup ends in a WfException with a localized message
            // followed by the package and definition ids.
            if (procDef == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("根据指定的信息无法找到相应的流程定义。","011002024209") +
                    " (" + packageId + "," + processDefId + ")");
            }
            // The manager key uses the loaded definition's DocumentHashCode, not packageId, so it
            // matches the int overload's key and both overloads return the same manager for one
            // definition.
            key = procDef.DocumentHashCode + ":" + processDefId;
            if (!_managers.ContainsKey(key))
            {
                lock (typeof(WfFactory))
                {
                    if (!_managers.ContainsKey(key))
                    {
                        _managers.Add(key, new WfProcessMgr(procDef));
                    }
                }
            }
            return (WfProcessMgr)_managers[key];
        }

        #region internal method for transaction

        /// <summary>
        /// Get transition-box rows
        /// </summary>
        /// <param name="processInstId">process instance database index</param>
        /// <param name="toActivityId">transitionDef database primary key</param>
        /// <returns>DataRow rows</returns>
        internal static DataRowCollection GetTransitionBox(string processInstId,
            string toActivityId)
        {
            // Returns the recorded transition arrivals targeting one activity definition within
            // one process instance; the rows belong to a new table filled by this query.
            const string sqlText = @"
						SELECT *
							FROM T_WF_RunTransitionBox
								WHERE (FProcessInstId = ?) AND (FToActivityDefId = ?)
						";
            DataTable dt;
            DbUtils.RunSelectCommand(sqlText, out dt,
                DbUtils.MakeVarCharInParam("", processInstId, 36),
                DbUtils.MakeVarCharInParam("", toActivityId, 36));
            return dt.Rows;
        }

        /// <summary>
        /// Clear transition-box
        /// </summary>
        /// <param name="processInstId">process instance database index</param>
        /// <param name="toActivityId">transitionDef database primary key</param>
        internal static void ClearTransitionBox(string processInstId,
            string toActivityId)
        {
            // Deletes every recorded arrival for that process instance and target activity
            // definition.
            const string sqlText = @"
							DELETE FROM T_WF_RunTransitionBox
								WHERE (FProcessInstId = ?) AND (FToActivityDefId = ?)
						";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeVarCharInParam("", processInstId, 36),
                DbUtils.MakeVarCharInParam("", toActivityId, 36));
        }

        /// <summary>
        /// Clear process transition-box
        /// </summary>
        /// <param name="processInstId">process instance database index</param>
        internal static void ClearTransitionBox(string processInstId)
        {
            // Deletes every transition-box row of the process instance, whatever its target.
            const string sqlText = @"
							DELETE FROM T_WF_RunTransitionBox
								WHERE (FProcessInstId = ?)
						";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeVarCharInParam("", processInstId, 36));
        }

        /// <summary>
        /// 增加transition-Box
        /// </summary>
        /// <param name="processInstId"></param>
        /// <param name="toActivityId">transitionDef database primary key</param>
        /// <param name="transitionId">database index for transition instance</param>
        internal static void AddTransitionBox(string processInstId,
            string toActivityId, string transitionId)
        {
            // One row per arrival, stamped with the current time. There is no duplicate check, so
            // the same transition recorded twice gives two rows.
            const string sqlText = @"
							INSERT INTO T_WF_RunTransitionBox
								(FProcessInstId, FToActivityDefId, FTransitionDefId, FTransiteDateTime)
									VALUES (?, ?, ?, ?)
						";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeVarCharInParam("FProcessInstId", processInstId, 36),
                DbUtils.MakeVarCharInParam("FToActivityDefId", toActivityId, 36),
                DbUtils.MakeVarCharInParam("FTransitionDefId", transitionId, 36),
                DbUtils.MakeDateTimeInParam("FTransiteDateTime", DateTime.Now));
        }
        #endregion
        #endregion

        #region 用于工作流同步实现

        /// <summary>
        /// 创建工作流人员或组织资源
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <param name="resourceName"></param>
        /// <param name="resourceDesc"></param>
        /// <param name="resourceType"></param>
        /// <param name="resourceStatus"></param>
        /// <param name="resourcePostionId"></param>
        /// <returns></returns>
        public static WfResource CreateWfResource(string resourceKey,
                string resourceName, string resourceDesc, string resourceType,
                string resourceStatus, string resourcePostionId)
        {
            // Inserts the resource row and then returns GetWfResource for the key. That returns an
            // already cached instance if one exists, or otherwise one loaded through
            // WfResourceManager.
            const string sqlText = @"
						INSERT INTO T_WF_RunResource
							(FKey, FName, FDescription, FType, FStatus,FResourcePositionID)
								VALUES (?, ?, ?, ?, ?, ?)
						";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeVarCharInParam("", resourceKey, 36),
                DbUtils.MakeNVarCharInParam("", resourceName, 50),
                DbUtils.MakeNVarCharInParam("", resourceDesc, 500),
                DbUtils.MakeNVarCharInParam("", resourceType, 50),
                DbUtils.MakeNVarCharInParam("", resourceStatus, 50),
                DbUtils.MakeVarCharInParam("", resourcePostionId, 36)
                );
            return GetWfResource(resourceKey);
        }

        /// <summary>
        /// 查出流程设计XPDL文件中含有流程安排情况的信息(流程定义ID，对应安排情况元素)
        /// </summary>
        /// <returns>Collection: Key=procDefPackageId:procDefId, Value=Schedule元素</returns>
        public static Hashtable GetScheduleProcessCollection()
        {
            Hashtable ht = new Hashtable();
            DataTable dt;
            const string sqlText = @"
					SELECT *
					FROM T_WF_RunXpdlDocument
					";
            DbUtils.RunSelectCommand(sqlText, out dt);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string xpdltext = dr["FContent"].ToString();
                    XmlDocument xDoc = new XmlDocument();
                    // With a null resolver, no external DTDs or entities are fetched while the
                    // XPDL text is parsed.
                    xDoc.XmlResolver = null;
                    xDoc.LoadXml(xpdltext);

                    XmlElement packageElement = xDoc.DocumentElement;
                    // The path is relative to the package root element and has no namespace
                    // prefixes, so it matches only unqualified elements. Only the first matching
                    // Schedule in each document is taken, even when the package holds several
                    // processes.
                    if (packageElement.SelectSingleNode
                        ("WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute/Schedule") != null)
                    {
                        XmlElement scheduleElement = (XmlElement)packageElement.SelectSingleNode
                         ("WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute/Schedule");

                        // Key is FPackageId:FId of the document row and the value is the Schedule
                        // element's outer XML; a repeated key makes Hashtable.Add throw.
                        string key = dr["FPackageId"].ToString() + ":" + dr["FId"].ToString();
                        ht.Add(key, scheduleElement.OuterXml);
                    }
                }
            }

            return ht;
        }

        /// <summary>
        /// 得到可自动创建的流程集合
        /// </summary>
        /// <returns>Collection: Key=procDefId, Value=packageId</returns>
        public static Hashtable GetAutoCreateProcessCollection()
        {
            Hashtable ht = new Hashtable();
            DataTable dt;

            // 先取得已自动创建的流程实例的创建时间
            Hashtable createdProc = GetAutoCreateWfProcessCollection();
            const string sqlText = @"
					SELECT * FROM T_WF_DefProcess
						WHERE (FIsAutoCreate = 1)
					";
            try
            {
                // Returns null when no definition is marked for auto-creation and when any step
                // throws, including Hashtable.Add on a repeated FProcessID. Returns an empty
                // Hashtable when definitions exist but none is due.
                DbUtils.RunSelectCommand(sqlText, out dt);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow drow in dt.Rows)
                    {
                        // 检查每个流程是否到自动创建的时间将满足
                        if (CheckAutoCreateTime(DbUtils.GetStringValue(drow["FAutoCreateRule"]),
                            DbUtils.GetStringValue(drow["FAutoCreateDate"]), DbUtils.GetStringValue(drow["FProcessID"])
                            , createdProc))
                        {
                            // Due definitions map definition id to package id, the pair a caller
                            // needs to create the process.
                            string processId = DbUtils.GetStringValue(drow["FProcessID"]);

                            string packageId = DbUtils.GetStringValue(drow["FPackageId"]);        
                            ht.Add(processId, packageId);
                        }
                    }
                    return ht;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 获取某个流程中已创建的最后一个流程实例的创建时间集合
        /// </summary>
        /// <returns>Collection Key=procDefId,Value=LastCreationTime</returns>
        public static Hashtable GetAutoCreateWfProcessCollection()
        {
            // Keeps the latest FCreationTime per definition id: rows (P, 10:00) and (P, 12:00)
            // leave P mapped to 12:00. Null when there are no auto-created processes or the query
            // fails.
            Hashtable ht = new Hashtable();
            DataTable dt;
            const string sqlText = @"
					SELECT FProcessDefId,FCreationTime FROM T_WF_RunObject
						WHERE (FIsAutoCreate = 1)
							AND (FObjectType = N'WfProcess')
					";
            try
            {
                DbUtils.RunSelectCommand(sqlText, out dt);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow drow in dt.Rows)
                    {
                        string processId = DbUtils.GetStringValue(drow["FProcessDefId"]);
                        DateTime createTime = DbUtils.GetDateTimeValue(drow["FCreationTime"]);                     
                        if (!ht.ContainsKey(processId) || (DateTime)ht[processId] < createTime)
                        {
                            ht[processId] = createTime;
                        }
                    }
                    return ht;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 获取过期的工作项集合
        /// </summary>        
        /// <returns>WfActivityCollection</returns>
        public static WfActivityCollection GetTimeoutActivityCollection()
        {
            WfActivityCollection ht = new WfActivityCollection();
            DataTable dt;
            const string sqlText = @"
					SELECT * FROM T_WF_RunObject 
						WHERE FState LIKE 'open.running%' AND (FObjectType = N'WfActivity')

					";
            // Candidates are all activities whose state starts with open.running; expiry is then
            // decided per row in memory.
            DbUtils.RunSelectCommand(sqlText, out dt, DbUtils.MakeDateTimeInParam("", DateTime.Now));

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // 检查是否是过期的工作项
                    bool result = CheckExpire(DbUtils.GetDateTimeValue(dr["FCreationTime"]), DbUtils.GetInt16Value(dr["FLimit"]),
                        DbUtils.GetStringValue(dr["FDurationUnit"]));

                    if (result)
                    {
                        String key = DbUtils.GetStringValue(dr["FKey"]);
                        // Expired activities are resolved through the cached getter, so they are
                        // the shared instances.
                        WfActivity act = GetWfActivity(key);
                        ht.Add(act);
                    }
                }
                // Returns an empty collection when running activities exist but none has expired,
                // and null when no running activity exists at all.
                return ht;
            }
            return null;
        }

        /// <summary>
        /// 检查工作项时效是否过期
        /// </summary>
        /// <param name="creationTime"></param>
        /// <param name="limit"></param>
        /// <param name="durationUnit"></param>
        /// <returns></returns>
        public static bool CheckExpire(DateTime creationTime, int limit, string durationUnit)
        {
            bool isTimeout = false;
            // A row with no creation time or no unit never counts as expired.
            if (creationTime == DateTime.MinValue || durationUnit == null)
            {
                return false;
            }
            DurationUnit duration;
            try
            {
                // The unit name is parsed case-insensitively; an unknown name writes a debug line
                // and counts as not expired.
                duration = (DurationUnit)Enum.Parse(typeof(DurationUnit), durationUnit, true);
            }
            catch (Exception x)
            {
                System.Diagnostics.Debug.WriteLine("WfFactory] CheckExpire error:" + x.Message);
                return false;
            }

            TimeSpan ts = DateTime.Now - creationTime;
            // check timeout
            switch (duration)
            {
                case DurationUnit.D: // 判断当前时间和创建时间之间的时间，如果大于限定时间则返回true
                    // Expired only when elapsed time strictly exceeds the limit: limit 3 with unit
                    // D and 4.5 days elapsed is expired; exactly 3.0 days is not.
                    isTimeout = limit < Convert.ToDecimal(ts.TotalDays);
                    break;
                case DurationUnit.H:
                    isTimeout = limit < Convert.ToDecimal(ts.TotalHours);
                    break;
                case DurationUnit.M:
                    isTimeout = limit < Convert.ToDecimal(ts.TotalMinutes);
                    break;
                case DurationUnit.Mo:
                    // Counts calendar months only, ignoring days. From month 11 of one year to
                    // month 2 of the next gives 12 + 2 - 11 = 3, so a limit of 2 is already
                    // exceeded.
                    isTimeout = limit < ((DateTime.Now.Year - creationTime.Year) * 12 + DateTime.Now.Month - creationTime.Month);
                    break;
                case DurationUnit.S:
                    isTimeout = limit < Convert.ToDecimal(ts.TotalSeconds);
                    break;
                case DurationUnit.Y:
                    // Counts calendar years only, so a limit of 0 is exceeded as soon as the year
                    // changes, even one day after creation.
                    isTimeout = limit < (DateTime.Now.Year - creationTime.Year);
                    break;
                default:
                    isTimeout = false;
                    break;
            }

            return isTimeout;
        }

        /// <summary>
        /// 校验流程自动创建的时间是否到
        /// </summary>  
        /// <param name="autoCreateRule"></param>
        /// <param name="autoCreateDate"></param>
        /// <param name="processId"></param>
        /// <param name="createdWfProcess">已经创建过的自动流程</param>
        /// <returns></returns>
        public static bool CheckAutoCreateTime(string autoCreateRule, string autoCreateDate,
            string processId, Hashtable createdWfProcess)
        {
            bool result = false;
            AutoCreateRuleType rulType;
            string[] stime;
            DateTime autoCreate;
            // The far-past start means that, with no earlier auto-created instance, any trigger
            // moment after it qualifies.
            DateTime lastCreationTime = new DateTime(1900, 1, 1);
            if (autoCreateRule == null || autoCreateDate == null)
            {
                return false;
            }
            try
            {
                // The rule name is parsed case-insensitively; an unknown rule writes a debug line
                // and is never due.
                rulType = (AutoCreateRuleType)Enum.Parse(typeof(AutoCreateRuleType), autoCreateRule, true);
            }
            catch (Exception x)
            {
                System.Diagnostics.Debug.WriteLine("[WfFactory] CheckAutoCreateTime error:" + x.Message);
                return false;
            }
            if (createdWfProcess != null)
            {
                // 获取同流程ID的最新创建时间
                foreach (DictionaryEntry de in createdWfProcess)
                {
                    // Picks the latest creation time recorded for this definition id; ids absent
                    // from the map keep the far-past default.
                    if (processId == de.Key.ToString() && (DateTime)de.Value > lastCreationTime)
                    {
                        lastCreationTime = (DateTime)de.Value;
                    }
                }
            }
            // check自动创建时刻
            try
            {
                switch (rulType)
                {
                    case AutoCreateRuleType.Time:
                        // Time rule "HH:mm": "08:30" means today at 08:30. It is due once now is
                        // past it and the last auto-created instance is older than it, so at most
                        // once per day after that time.
                        stime = autoCreateDate.Split(':');
                        autoCreate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, int.Parse(stime[0]), int.Parse(stime[1]), 0);
                        result = DateTime.Now > autoCreate && autoCreate > lastCreationTime;
                        break;
                    case AutoCreateRuleType.Day:
                        // Day rule is a day of the current month: "15" is due from the 15th until
                        // an instance is created after that midnight. A day that does not exist in
                        // the month throws and is caught below as not due.
                        autoCreate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, int.Parse(autoCreateDate));
                        result = DateTime.Now > autoCreate && autoCreate > lastCreationTime;
                        break;
                    case AutoCreateRuleType.Week:
                        // Week rule is a DayOfWeek number, 0 for Sunday to 6 for Saturday. It is
                        // due on that weekday when the last instance was created on an earlier
                        // date.
                        result = (int)(DateTime.Now.DayOfWeek) == int.Parse(autoCreateDate)
                                                && DateTime.Now.Date > lastCreationTime.Date;
                        break;
                    case AutoCreateRuleType.Year:
                        // Year rule "M/d": "3/1" means March 1 of the current year, due once per
                        // year after that day.
                        stime = autoCreateDate.Split('/');
                        autoCreate = new DateTime(DateTime.Now.Year, int.Parse(stime[0]), int.Parse(stime[1]));
                        result = DateTime.Now > autoCreate && autoCreate > lastCreationTime;
                        break;
                    case AutoCreateRuleType.CycleYear:
                        stime = autoCreateDate.Split('/');
                        // CycleYear rule "base/interval": due in years where (current year - base)
                        // is a multiple of interval and no instance exists this year. With
                        // interval 2 it fires every second year from the base; interval 0 throws
                        // and counts as not due.
                        result = (DateTime.Now.Year - int.Parse(stime[0])) % int.Parse(stime[1]) == 0
                                                && DateTime.Now.Year > lastCreationTime.Year;
                        break;
                    default:
                        result = false;
                        break;
                }
            }
            catch (Exception x)
            {
                // Any format error in autoCreateDate, such as a missing part or a non-number,
                // writes a debug line and counts as not due.
                System.Diagnostics.Debug.WriteLine("[WfFactory] CheckAutoCreateTime error:" + x.Message);
                return false;
            }
            return result;
        }

        /// <summary>
        /// 修改流程实例的状态
        /// </summary>
        /// <param name="objId"></param>
        /// <param name="state"></param>
        internal static void SetExecuteObjectStateInternal(string objId, string state)
        {
            // Works for process and activity rows alike, since both are keyed by FKey. Only the
            // database is changed; cached objects keep their old state until a collection getter
            // refreshes them with Init.
            const string sqlText = @"
								UPDATE T_WF_RunObject
									SET FState = ?
										WHERE (FKey = ?)
							";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeNVarCharInParam("", state, 50),
                DbUtils.MakeVarCharInParam("", objId, 36));
        }

        /// <summary>
        /// 设置业务执行对象的完成时间
        /// </summary>
        /// <param name="objId"></param>
        internal static void SetExecuteObjectCompletedDateTimeInternal(string objId)
        {
            // Stamps FCompleteDateTime with the current time on the row with that key, process or
            // activity; cached objects are not touched.
            const string sqlText = @"
								UPDATE T_WF_RunObject
									SET FCompleteDateTime = ?
										WHERE (FKey = ?)
							";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeDateTimeInParam("", DateTime.Now),
                DbUtils.MakeVarCharInParam("", objId, 36));
        }

        /// <summary>
        /// 设置WfProcess的发起人Id
        /// </summary>
        /// <param name="processInstId"></param>
        /// <param name="initiatorId"></param>
        /// <param name="initiatorName"></param>
        public static void SetWfProcessInitiator(string processInstId,
            string initiatorId, string initiatorName)
        {
            const string sqlText = @"
								UPDATE T_WF_RunObject
									SET FInitiatorId = ?, FInitiatorName = ?
										WHERE (FKey = ?)
							";
            DbUtils.RunCommand(sqlText,
                DbUtils.MakeVarCharInParam("", initiatorId, 36),
                DbUtils.MakeNVarCharInParam("", initiatorName, 50),
                DbUtils.MakeVarCharInParam("", processInstId, 36));
            // Also updates the cached process if one exists, so existing references see the new
            // initiator; uncached processes pick it up on their next load.
            if (_processes.ContainsKey(processInstId))
            {
                WfProcess process = (WfProcess)_processes[processInstId];
                process.SetInitiatorIdInternal(initiatorId);
                process.SetInitiatorNameInternal(initiatorName);
            }
        }

        /// <summary>
        /// 清除工作流初始化时候的过程
        /// </summary>
        public static void ClearEventAudit()
        {
            // Deletes every row of the event log table, with no condition.
            DbUtils.RunCommand("DELETE FROM T_WF_RunEventLog");
        }

        /// <summary>
        /// 根据子流程ID来查询那个主流程ID
        /// </summary>
        /// <param name="processId"></param>
        /// <returns></returns>
        public static string GetParentProcessId(string processId)
        {
            DataTable dt;
            // Looks in the activity definitions for one whose FSubProcessId is the given process,
            // and returns its FProcessId. Returns null when there is none; with several matches
            // the first row the database returns wins.
            const string sql = @"
					SELECT FProcessId
						FROM T_WF_RunActivityDef
							WHERE (FSubProcessId = ?)
					";
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeVarCharInParam("FSubProcessId", processId, 36));
            if (dt.Rows.Count > 0)
                return DbUtils.GetStringValue(dt.Rows[0][0]);
            else
                return null;
        }

        /// <summary>
        /// 显示工作执行情况,返回DataTable
        /// </summary>
        /// <param name="procInstId"></param>
        /// <param name="procDefId"></param>
        /// <returns></returns>
        public static DataTable GetActivityStateListToChart(string procInstId, string procDefId)
        {
            // The left join lists every activity definition of the process definition, once per
            // instance it has in this process. Definitions never reached have null instance
            // columns. procDefId is bound to both FProcDefUniqueId and FProcessUniqueId, so
            // callers pass the definition's unique id.
            const string sqlText = @"
							SELECT A.FUniqueId, A.FActivityDefId, A.FActivityName, B.FKey AS FactivityInstId, B.FState 
							, B.FCreationTime,B.FTransitionId
							FROM
							(
							select * FROM T_WF_RunActivityDef 
								where FProcDefUniqueId = ? 
							) A LEFT JOIN 
							(
							SELECT * FROM T_WF_RunObject 
								WHERE FObjectType = N'WfActivity' 
									AND FProcessUniqueId = ?
									AND FProcessInstId = ?
							)B ON A.FActivityDefId = B.FActivityDefId
							ORDER BY B.FCreationTime DESC
				";

            DataTable dt;
            DbUtils.RunSelectCommand(sqlText, out dt,
                 DbUtils.MakeVarCharInParam("", procDefId, 36),
                 DbUtils.MakeVarCharInParam("", procDefId, 36),
                 DbUtils.MakeVarCharInParam("", procInstId, 36));
            return dt;
        }
        #endregion
    }
}
