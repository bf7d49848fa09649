/*
 * Implements the workflow client API in-process by handing each call to the engine's managers
 * (DefinitionManager, WfFactory, WfAssignmentManager, WfEnactmentRuntime.AssignmentManager,
 * WfBusinessManager, WfEventAuditManager) and wrapping the DataRows or DataTables they return in
 * client objects built with this client instance. Lookups by id return null when no row is found.
 * Commands on a process instance or assignment throw WfException, with a localized message plus
 * the id, when the id resolves to nothing. A few queries go straight to the workflow tables
 * through DbUtils with bound parameters. Process-definition XML is either stored (XPDL loading) or
 * read back and parsed into Package objects to inspect activities, participants and transitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;

using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;


namespace Kingdee.Erp.Base.Workflow.Client
{
    /// <summary>
    ///     WfAssemblyClient의 요약 설명입니다.
    /// </summary>
    public class WfAssemblyClient : WfClient
    {
    #region 过程

        /// <summary>
        /// 获取过程定义
        /// </summary>
        /// <param name="processDefId">过程定义Id</param>
        /// <returns>过程定义实例对象</returns>
        public override ProcessDefinition GetProcessDefinition(string packageId, string processDefId)
        {
            // Only processDefId is checked for null here; packageId goes to DefinitionManager
            // unchecked.
            if (processDefId == null)
            {
                throw new ArgumentNullException("processDefId");
            }
            // The definition is looked up by its package/id pair, as opposed to the overload
            // below, which looks it up by unique GUID.
            DataRow dr = DefinitionManager.GetProcessDefData(packageId, processDefId);

            // A missing definition is not an error: callers get null and must test for it before
            // use.
            if (dr == null)
            {
                return null;
            }
            // Every wrapper built in this class receives this client together with its data row,
            // so the objects handed out are bound to this client instance.
            ProcessDefinition proDef = new ProcessDefinition(this, dr);
            return proDef;
        }

        /// <summary>
        /// 使用唯一GUID获取过程定义
        /// </summary>
        /// <param name="processDefUniqueId"></param>
        /// <returns></returns>
        public override ProcessDefinition GetProcessDefinition(string processDefUniqueId)
        {
            if (processDefUniqueId == null)
            {
                throw new ArgumentNullException("processDefUniqueId");
            }
            // The unique id alone identifies the definition, so no package id is needed on this
            // path.
            DataRow dr = DefinitionManager.GetProcessDefDataByUniqueId(processDefUniqueId);
            if (dr == null)
            {
                return null;
            }
            ProcessDefinition proDef = new ProcessDefinition(this, dr);
            return proDef;
        }

        /// <summary>
        /// 获取所有过程定义
        /// </summary>
        /// <returns>过程定义对象数组</returns>
        public override ProcessDefinitionCollection GetProcessDefinitionsList(int startIndex, int itemCount)
        {
            // A null filter makes this the unfiltered form of the paged query used by
            // GetProcessDefinitionsListByFilter below.
            DataTable dt = DefinitionManager.GetAllProcessDefinitionInfos(startIndex, itemCount, null);
            ProcessDefinitionCollection proDefs = new ProcessDefinitionCollection(this, dt);
            return proDefs;
        }

        /// <summary>
        /// Returns the total for the same filter as the paged overload, so a caller can compute the
        /// page count; a null filter counts everything, as GetProcessDefinitionsListCount does.
        /// </summary>
        public override int GetProcessDefinitionsListCountByFilter(string filter)
        {
            return DefinitionManager.GetAllProcessDefinitionInfosCount(filter);
        }

        public override ProcessDefinitionCollection GetProcessDefinitionsListByFilter(int startIndex, int itemCount, string filter)
        {
            DataTable dt = DefinitionManager.GetAllProcessDefinitionInfos(startIndex, itemCount, filter);
            ProcessDefinitionCollection proDefs = new ProcessDefinitionCollection(this, dt);
            return proDefs;
        }

        /// <summary>
        /// Unpaged and unwrapped: the caller gets the raw DataTable rather than a
        /// ProcessDefinitionCollection.
        /// </summary>
        public override DataTable GetProcessDefinitionsListByFilter(string filter)
        {
            return DefinitionManager.GetAllProcessDefinitionInfos(filter);
        }

        public override int GetProcessDefinitionsListCount()
        {
            // Passing null as the filter counts all definitions, matching the null filter used by
            // the unfiltered list methods.
            return DefinitionManager.GetAllProcessDefinitionInfosCount(null);
        }
    

        /// <summary>
        /// 获取所有过程定义
        /// </summary>
        /// <returns>过程定义对象数组</returns>
        public override ProcessDefinitionCollection GetProcessDefinitionsList()
        {
            // Null filter on the unpaged query returns every definition row, all wrapped into one
            // collection in memory.
            DataTable dt = DefinitionManager.GetAllProcessDefinitionInfos(null);
            ProcessDefinitionCollection proDefs = new ProcessDefinitionCollection(this, dt);
            return proDefs;
        }
        /// <summary>
        /// 根据业务对象获取过程定义
        /// </summary>
        /// <param name="definitionModeType">过程定义类型</param>
        /// <returns>ArrayList</returns>
        public override ProcessDefinitionCollection GetProcessDefinitionsList(string definitionModeType)
        {
            // Rows are selected by definition model type instead of by a free filter string.
            DataTable dt = DefinitionManager.GetProcessDefinitionInfoList(definitionModeType);
            ProcessDefinitionCollection proDefs = new ProcessDefinitionCollection(this, dt);
            return proDefs;
        }

        /// <summary>
        /// 根据业务对象获取过程定义
        /// </summary>
        /// <param name="definitionModeType">过程定义类型</param>
        /// <param name="startIndex">开始索引</param>
        /// <param name="itemCount">返回行数</param>
        /// <returns>ArrayList</returns>
        public override ProcessDefinitionCollection GetProcessDefinitionsList(string definitionModeType, int startIndex, int itemCount)
        {
            // Same model-type selection as above, limited to itemCount rows starting at
            // startIndex.
            DataTable dt = DefinitionManager.GetProcessDefinitionInfoList(definitionModeType, startIndex, itemCount);
            ProcessDefinitionCollection proDefs = new ProcessDefinitionCollection(this, dt);
            return proDefs;
        }

        /// <summary>
        /// 获取过程定义总数
        /// </summary>
        /// <param name="definitionModeType"></param>
        /// <returns></returns>
        public override int GetProcessDefinitionsListCount(string definitionModeType)
        {
            // Count companion to the model-type list overloads, for paging.
            return DefinitionManager.GetProcessDefinitionInfoListCount(definitionModeType);
        }

        /// <summary>
        /// 拒绝任务
        /// </summary>
        /// <param name="assignmentId">工作项Id</param>
        public override void RejectAssignment(string assignmentId)
        {
            // The assignment id is not checked before the lookup; whatever GetWfAssignment returns
            // for it decides the outcome.
            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
            if (assignment == null)
            {
                // An unknown id gives ArgumentException here, whereas the other assignment
                // commands further down throw WfException for the same case.
                throw new ArgumentException("assignmentId is not valid.");
            }

            assignment.Reject();
        }

        /// <summary>
        /// 查找所有实例对象
        /// </summary>
        /// <returns>ArrayList<ProcessInstance></returns>
        public override ArrayList GetProcessInstancesList()
        {
            // An empty string is passed as the filter to select all process instances; the
            // ArrayList is sized to the row count and holds one ProcessInstance per row despite
            // its untyped element type.
            DataTable dt = WfFactory.GetWfProcessInfoCollection(string.Empty);
            ArrayList arr = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                arr.Add(new ProcessInstance(this, dt.Rows[i]));
            }
            return arr;
        }

        /// <summary>
        /// 查找所有实例对象
        /// </summary>
        /// <returns>ArrayList<ProcessInstance></returns>
        public override ArrayList GetProcessInstancesListByFilter(string filter)
        {
            // The filter string is handed to WfFactory as is; the result is unpaged.
            DataTable dt = WfFactory.GetWfProcessInfoCollectionByFilter(filter);
            ArrayList arr = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                arr.Add(new ProcessInstance(this, dt.Rows[i]));
            }
            return arr;
        }

        public override int GetProcessInstancesListCount()
        {
            // Count over the same empty filter as GetProcessInstancesList(), for paging.
            return WfFactory.GetWfProcessInfoCollectionCount(string.Empty);
        }

        /// <summary>
        /// 查找所有实例对象
        /// </summary>
        /// <returns>ArrayList<ProcessInstance></returns>
        public override ArrayList GetProcessInstancesList(int startIndex, int itemCount)
        {
            // Paged version of the unfiltered query: at most itemCount rows starting at
            // startIndex.
            DataTable dt = WfFactory.GetWfProcessInfoCollection(string.Empty, startIndex, itemCount);
            ArrayList arr = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ProcessInstance instance = new ProcessInstance(this, dt.Rows[i]);
                arr.Add(instance);
            }

            return arr;
        }



        public override int GetProcessInstancesListCountByFilter(string filter)
        {
            // Gives the total for a filter so the paged ByFilter overload below can be paged
            // through.
            return WfFactory.GetWfProcessInfoCollectionCountByFilter(filter);
        }

        public override ArrayList GetProcessInstancesListByFilter(int startIndex, int itemCount, string filter)
        {
            // Note the argument order differs from this method's own: WfFactory takes the filter
            // first, then startIndex and itemCount.
            DataTable dt = WfFactory.GetWfProcessInfoCollectionByFilter(filter, startIndex, itemCount);
            ArrayList arr = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ProcessInstance instance = new ProcessInstance(this, dt.Rows[i]);
                arr.Add(instance);
            }

            return arr;
        }




        /// <summary>
        /// 根据业务对象类型查找过程实例对象
        /// </summary>
        /// <param name="definitionModeType">业务对象类型</param>
        /// <returns>ArrayList</returns>
        public override ArrayList GetProcessInstancesList(string definitionModeType)
        {
            // The model type comes first and the second argument is left empty, so only the model
            // type narrows the selection.
            DataTable dt = WfFactory.GetWfProcessInfoCollection(definitionModeType, string.Empty);
            ArrayList arr = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                arr.Add(new ProcessInstance(this, dt.Rows[i]));
            }
            return arr;
        }

        /// <summary>
        /// 获取某种业务对象类型的过程实例对象总数
        /// </summary>
        /// <param name="definitionModeType">过程定义类型</param>
        /// <returns>int</returns>
        public override int GetProcessInstancesListCount(string definitionModeType)
        {
            // Counts with the same arguments as the unpaged model-type list, keeping count and
            // list consistent.
            return WfFactory.GetWfProcessInfoCollectionCount(definitionModeType, string.Empty);
        }

        /// <summary>
        /// 根据业务对象类型查找过程实例对象
        /// </summary>
        /// <param name="definitionModeType">业务对象类型</param>
        /// <returns>ArrayList</returns>
        public override ArrayList GetProcessInstancesList(string definitionModeType, int startIndex, int itemCount)
        {
            // Paged form of the model-type query, with the same empty second argument.
            DataTable dt = WfFactory.GetWfProcessInfoCollection(definitionModeType, string.Empty, startIndex, itemCount);
            ArrayList arr = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ProcessInstance instance = new ProcessInstance(this, dt.Rows[i]);
                arr.Add(instance);
            }

            return arr;
        }

        /// <summary>
        /// 根据过程定义Id查找过程实例对象
        /// </summary>
        /// <param name="processDefId">过程定义Id</param>
        /// <returns>ArrayList</returns>
        public override ArrayList GetProcessInstancesListByProcDefInfo(int docHashCode, string processDefId)
        {
            // Only processDefId is checked; docHashCode is an int and is passed through as given.
            if (processDefId == null)
            {
                throw new ArgumentNullException("processDefId");
            }
            // Rows are selected by document hash code plus definition id, with an empty trailing
            // argument as in the other instance queries.
            DataTable dt = WfFactory.GetWfProcessInfoCollection(docHashCode, processDefId, string.Empty);
            ArrayList arr = new ArrayList(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ProcessInstance instance = new ProcessInstance(this, dt.Rows[i]);
                arr.Add(instance);
            }
            return arr;
        }

        /// <summary>
        /// 创建过程实例对象
        /// </summary>
        /// <param name="processInstId">过程实例Id</param>
        /// <returns>ProcessInstance</returns>
        public override ProcessInstance GetProcessInstance(string processInstId)
        {
            // Both null and empty ids are rejected, with ArgumentException in both cases rather
            // than ArgumentNullException.
            if ((processInstId == null) || (processInstId.Length == 0))
            {
                throw new ArgumentException("processInstId");
            }
            // A missing instance row yields null instead of an exception.
            DataRow dr = WfFactory.GetWfProcessInfo(processInstId);

            if (dr == null)
            {
                return null;
            }

            return new ProcessInstance(this, dr);
        }

        /// <summary>
        /// 创建过程实例对象
        /// </summary>
        /// <param name="parentActivityId"></param>
        /// <returns>ProcessInstance</returns>
        public override ProcessInstance GetProcessInstanceByParentActivityId(string parentActivityId)
        {
            // Same guard as GetProcessInstance: null or empty parent activity id is rejected
            // before querying.
            if ((parentActivityId == null) || (parentActivityId.Length == 0))
            {
                throw new ArgumentException("parentActivityId");
            }
            // At most one instance row is used: the one WfFactory returns for this parent
            // activity.
            DataRow dr = WfFactory.GetWfProcessInfoByParentActivityId(parentActivityId);

            if (dr == null)
            {
                return null;
            }

            return new ProcessInstance(this, dr);
        }
        /// <summary>
        /// 根据packageId和processDefId创建过程实例
        /// </summary>
        /// <param name="packageId">包Id</param>
        /// <param name="processDefId">过程定义Id</param>
        /// <returns></returns>
        public override ProcessInstance CreateProcessInstance(string packageId, string processDefId)
        {
            // packageId is not validated; only a null processDefId is rejected.
            if (processDefId == null)
            {
                throw new ArgumentNullException("processDefId");
            }

            // A fresh GUID string is generated on every call and passed with the package and
            // definition ids, so two calls never hand the factory the same value for that
            // argument.
            WfProcess wfProc = WfFactory.CreateWfProcess(packageId, processDefId, Guid.NewGuid().ToString(), "");
            // If the factory cannot create the process, null is returned rather than an exception
            // being raised.
            if (wfProc == null)
            {
                return null;
            }

            // Unlike the lookup methods, the ProcessInstance is built from the live WfProcess
            // object, not from a data row.
            return new ProcessInstance(this, wfProc);
        }

        /// <summary>
        /// 根据docHashCode和processDefId创建过程实例
        /// </summary>
        /// <param name="docHashCode">文档Id</param>
        /// <param name="processDefId">过程定义Id</param>
        /// <returns></returns>
        public override ProcessInstance CreateProcessInstance(int docHashCode, string processDefId)
        {
            // This overload skips the null check made by the packageId overload and passes
            // processDefId straight on.
            WfProcess wfProc = WfFactory.CreateWfProcess(docHashCode, processDefId, "");
            if (wfProc == null)
            {
                return null;
            }

            return new ProcessInstance(this, wfProc);
        }

        /// <summary>
        /// 根据processId创建过程实例
        /// </summary>
        /// <param name="processId">过程Id</param>
        /// <returns></returns>
        public override ProcessInstance CreateProcessInstance(string processId)
        {
            // The package is fixed to "Global", the same package name GetFirstToolActivityOutMode
            // uses when it loads a definition.
            string packageId = "Global";
            return CreateProcessInstance(packageId, processId);
        }


        /// <summary>
        /// 根据packageId和processDefId创建并启动流程实例
        /// </summary>
        /// <param name="packageId"></param>
        /// <param name="processDefId"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <param name="BOName"></param>
        /// <param name="BOID"></param>
        /// <param name="proInstName"></param>
        /// <param name="assignmentId"></param>
        public override void CreateAndStartWfProcess(string packageId, string processDefId, 
                                                     string userId, string userName, 
                                                     string BOName, string BOID, 
                                                     string proInstName,
                                                     out string assignmentId)
        {

            // The null Activity is cast so the call binds to the WfBusinessManager overload taking
            // an Activity; the new assignment's id comes back through the out parameter.
            WfBusinessManager.CreateAndStartWfProcess(packageId, 
                                                      processDefId, 
                                                      (Activity)null, 
                                                      userId, 
                                                      userName, 
                                                      BOName, 
                                                      BOID, 
                                                      proInstName,
                                                      out assignmentId);
        }

        #endregion

    #region 活动定义

        /// <summary>
        /// 获取过程的活动定义列表
        /// </summary>
        /// <param name="processDefId">过程定义Id</param>
        /// <returns>activity定义列表对象</returns>
        public override ActivityDefinitionCollection GetActivityDefinitionsList(int docHashCode, string processDefId)
        {
            // processDefId must be non-null; docHashCode and processDefId together select the
            // activity definitions.
            if (processDefId == null)
            {
                throw new ArgumentNullException("processDefId");
            }
            // The whole table is wrapped at once by the ActivityDefinitionCollection constructor.
            DataTable dt = DefinitionManager.GetActivityDefInfoList(docHashCode, processDefId);

            return new ActivityDefinitionCollection(this, dt);
        }

        /// <summary>
        /// 使用唯一的GUID获取工作项定义列表
        /// </summary>
        /// <param name="processDefUniqueId"></param>
        /// <returns></returns>
        public override ActivityDefinitionCollection GetActivityDefinitionsList(string processDefUniqueId)
        {
            // Unique-GUID path: one id is enough to find the process definition's activities.
            if (processDefUniqueId == null)
            {
                throw new ArgumentNullException("processDefUniqueId");
            }
            DataTable dt = DefinitionManager.GetActivityDefInfoList(processDefUniqueId);
            return new ActivityDefinitionCollection(this, dt);
        }

        /// <summary>
        /// 获取活动节点定义ID的活动
        /// </summary>
        /// <param name="procDefUniqueId"></param>
        /// <param name="actDefId"></param>
        /// <returns></returns>
        public override ActivityDefinition GetActivityDefinition(string procDefUniqueId, string actDefId)
        {
            // Both ids are required; the null check on the process id reports the name
            // "processDefUniqueId".
            if (procDefUniqueId == null)
            {
                throw new ArgumentNullException("processDefUniqueId");
            }
            if (actDefId == null)
            {
                throw new ArgumentNullException("actDefId");
            }
            // The activity is looked up inside one process definition by its definition id; a
            // missing row gives null below.
            DataRow dr = DefinitionManager.GetActivityDefInfo(procDefUniqueId, actDefId);
            if (dr == null)
            {
                return null;
            }

            return new ActivityDefinition(this, dr);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="procInstId"></param>
        /// <returns></returns>
        public override ActivityDefState[] GetActivityDefArray(string procInstId)
        {
            // Builds a flat array describing each activity definition of the instance's process
            // together with its runtime state, as returned by WfFactory's chart query.
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }


            // The process is loaded only to get its ProcessDefUniqueId, which the chart query
            // needs alongside the instance id.
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            DataTable dt = WfFactory.GetActivityStateListToChart(procInstId, proc.ProcessDefUniqueId);
            // The array is sized to the row count and filled in row order, with j tracking the
            // next free slot, so entry k matches row k.
            ActivityDefState[] Arr = new ActivityDefState[dt.Rows.Count];
            ActivityDefState state;
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // A new ActivityDefState per row keeps entries independent; DbUtils.GetValue
                // writes each column into the matching field through an out argument.
                state = new ActivityDefState();
                DbUtils.GetValue(dr, "FUniqueId", out state.ActivityDefUniqueId);
                DbUtils.GetValue(dr, "FActivityDefId", out state.ActivityDefId);
                DbUtils.GetValue(dr, "FActivityName", out state.ActivityDefName);
                DbUtils.GetValue(dr, "FactivityInstId", out state.ActivityInstId);
                DbUtils.GetValue(dr, "FState", out state.State);
                DbUtils.GetValue(dr, "FCreationTime", out state.CreationTime);
                // The transition id column lands in the tranId field.
                DbUtils.GetValue(dr, "FTransitionId", out state.tranId);
                Arr[j] = state;
                j++;
            }

            return Arr;
        }


        #endregion

    #region 活动实例

        /// <summary>
        /// 获取过程对象对应的活动实例列表
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <returns>ActivityInstanceCollection</returns>
        public override ActivityInstanceCollection GetActivityInstancesList(string procInstId)
        {
            // A null process instance id is rejected before querying.
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }
            // The empty second argument leaves the state unrestricted;
            // GetActivityInstancesListInState passes a real state in the same position.
            DataTable dt = WfFactory.GetWfActivityInfoCollection(procInstId, string.Empty);
            return new ActivityInstanceCollection(this, dt);
        }

        /// <summary>
        /// 获取所有的的活动实例列表
        /// </summary>
        /// <returns></returns>
        public override ActivityInstanceCollection GetActivityInstancesList()
        {
            // Unpaged and unfiltered: every activity instance row is loaded and wrapped.
            DataTable dt = WfFactory.GetWfActivityInfoCollection();
            return new ActivityInstanceCollection(this, dt);
        }

        public override int GetActivityInstancesListCount()
        {
            // Two empty strings select all activity instances, the same arguments the paged
            // overload uses, so count and pages agree.
            return WfFactory.GetWfActivityInfoCollectionCount(string.Empty, string.Empty);
        }

        

        public override int GetActivityInstancesListCountByFilter(string filter)
        {
            // Count companion of GetActivityInstancesListByFilter for paging.
            return WfFactory.GetWfActivityInfoCollectionCountByFilter(filter);
        }

        /// <summary>
        /// 获取所有的的活动实例列表
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="itemCount"></param>
        /// <returns></returns>
        public override ActivityInstanceCollection GetActivityInstancesList(int startIndex, int itemCount)
        {
            // The collection is filled one ActivityInstance per row instead of through the
            // DataTable constructor used by the unpaged overloads; the result has the same order
            // as the rows.
            ActivityInstanceCollection mActivitieInsts = new ActivityInstanceCollection();

            // Empty process id and state mean no restriction; only startIndex and itemCount limit
            // the rows.
            DataTable dt = WfFactory.GetWfActivityInfoCollection(string.Empty, string.Empty, startIndex, itemCount);
        
            foreach (DataRow dr in dt.Rows)
            {
                mActivitieInsts.Add(new ActivityInstance(this, dr));
            }
            return mActivitieInsts;
        }
        /// <summary>
        /// 获取所有的的活动实例列表
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="itemCount"></param>
        /// <returns></returns>
        public override ActivityInstanceCollection GetActivityInstancesListByFilter(int startIndex, int itemCount, string filter)
        {
            ActivityInstanceCollection mActivitieInsts = new ActivityInstanceCollection();

            // WfFactory takes startIndex and itemCount first and the filter last here, the reverse
            // of the process-instance filter call.
            DataTable dt = WfFactory.GetWfActivityInfoCollectionByFilter(startIndex, itemCount, filter);

            foreach (DataRow dr in dt.Rows)
            {
                mActivitieInsts.Add(new ActivityInstance(this, dr));
            }

            return mActivitieInsts;
        }

        /// <summary>
        /// 获取所有的的活动实例列表
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override DataTable GetActivityInstancesListByFilter(string filter)
        {
            // Returns the raw table unpaged and unwrapped.
            return WfFactory.GetWfActivityInfoCollectionByFilter(filter);
        }

        /// <summary>
        /// 获取过程对象对应的活动实例列表
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <param name="state">状态</param>
        /// <returns>ActivityInstanceCollection</returns>
        public override ActivityInstanceCollection GetActivityInstancesListInState(string procInstId, string state)
        {
            // Both the instance id and the state must be non-null; the state goes where the other
            // overload passes an empty string.
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            DataTable dt = WfFactory.GetWfActivityInfoCollection(procInstId, state);

            return new ActivityInstanceCollection(this, dt);
        }

        /// <summary>
        /// 获取所有的活动实例列表数据
        /// </summary>
        /// <returns>DataTable</returns>
        public override DataTable GetActivityInstancesListData()
        {
            // Same query as GetActivityInstancesList() but the table is returned without wrapping.
            DataTable dt = WfFactory.GetWfActivityInfoCollection();
            return dt;
        }

        public override DataTable GetActivityInstancesListData(string procInstId)
        {
            // Raw-table counterpart of GetActivityInstancesList(procInstId); there is no null
            // check on procInstId here.
            DataTable dt = WfFactory.GetWfActivityInfoCollection(procInstId, string.Empty);
            return dt;
        }

        /// <summary>
        /// 根据活动实例Id查找活动实例对象
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        /// <returns>ActivityInstance</returns>
        public override ActivityInstance GetActivityInstance(string activityInstId)
        {
            // Null and empty ids are told apart: null gives ArgumentNullException, empty gives
            // ArgumentException.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }
            if (activityInstId.Length == 0)
            {
                throw new ArgumentException("activityInstId");
            }
            // A missing activity instance row yields null.
            DataRow dr = WfFactory.GetWfActivityInfo(activityInstId);
            if (dr == null)
            {
                return null;
            }

            return new ActivityInstance(this, dr);
        }

        /// <summary>
        /// 获取活动实例的处理者
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        /// <returns>DataTable</returns>
        public override DataTable GetActivityActor(string activityInstId)
        {

            // Reads the resource id and name straight from the runtime assignment table for every
            // assignment of the activity instance; there is no DISTINCT, so a resource with
            // several assignments appears once per assignment.
            string strSQL = "select FResourceId,FResourceName from t_wf_runassignment where FNodeInstID = ?";
            DataTable dt;
            // The id is bound as a VarChar parameter of length 36 instead of being spliced into
            // the SQL text; the table comes back through the out argument.
            DbUtils.RunSelectCommand(strSQL, out dt, DbUtils.MakeVarCharInParam("id", activityInstId, 36));

            return dt;
        }

        #endregion

    #region 工作项

        /// <summary>
        /// 获取指定多个人的任务
        /// </summary>
        /// <param name="resourceIds"></param>
        /// <param name="time">2004-1-1</param>
        /// <returns></returns>
        public override WorkItem[] GetWorkItemListByResources(string[] resourceIds, DateTime time)
        {
            // All listed resources are queried together with the time value, which is passed to
            // the assignment manager unchanged.
            DataTable dt =
            WfEnactmentRuntime.AssignmentManager.GetAssignmentListData(resourceIds, time);

            // Each work-item list method below uses the same pattern: an array sized to the row
            // count, filled in row order with one WorkItem per row, so an empty result is a
            // zero-length array, never null.
            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }


            return workItemArr;
        }

        /// <summary>
        /// 根据人获取任务列表
        /// </summary>
        /// <param name="resourceId">人Id</param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemListByResource(string resourceId)
        {
            // Only this overload checks resourceId for null; the status overload below passes it
            // on unchecked.
            if (resourceId == null)
            {
                throw new ArgumentNullException("resourceId");
            }
            DataTable dt = WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataByResource(resourceId);
            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }
            return workItemArr;
        }

        /// <summary>
        /// 根据人和任务状态获取任务列表
        /// </summary>
        /// <param name="resourceId">人Id</param>
        /// <param name="status">任务状态</param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemListByResource(string resourceId, AssignmentStatus status)
        {
            // Rows are limited to one resource and one AssignmentStatus value.
            DataTable dt =
                WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataByResource(resourceId, status);
            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }
            return workItemArr;
        }

        /// <summary>
        /// 根据人名获取任务列表
        /// </summary>
        /// <param name="resourceName">人名</param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemListByResourceName(string resourceName)
        {
            // Selection is by the resource's name rather than its id.
            DataTable dt =
                WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataByResourceName(resourceName);

            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }


            return workItemArr;
        }

        /// <summary>
        /// 根据过程实例获取任务列表
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemListByProcInst(string procInstId)
        {
            // Every assignment belonging to the process instance is returned, whatever its
            // resource.
            DataTable dt =
                WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataByProcInst(procInstId);

            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }


            return workItemArr;
        }

        /// <summary>
        /// 根据活动实例获取任务列表
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemListByActivityInst(string activityInstId)
        {
            // Every assignment of the one activity instance is returned.
            DataTable dt =
                WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataByActivityInst(activityInstId);
            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }
            return workItemArr;
        }

        /// <summary>
        /// 获取所有的任务列表
        /// </summary>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemList()
        {
            // Unpaged: all assignments are loaded and wrapped in memory.
            DataTable dt =
                WfEnactmentRuntime.AssignmentManager.GetAssignmentListData();

            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }


            return workItemArr;

        }

        /// <summary>
        /// 获取所有的任务列表
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemListByFilter(string filter)
        {
            // The filter text goes to the assignment manager unchanged.
            DataTable dt =
                WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataByFilter(filter);

            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }
            return workItemArr;

        }

        /// <summary>
        /// 获取所有的任务列表
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>DataTable</returns>
        public override DataTable GetAllWorkItemListByFilter(string filter)
        {
            // Same query as GetWorkItemListByFilter(filter) but returned as the raw table.
            return WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataByFilter(filter);
         
        }

        /// <summary>
        /// 获取所有的任务列表
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemListByFilter(int startIndex, int itemCount, string filter)
        {
            // Paged filter query; argument order matches the assignment manager's: startIndex,
            // itemCount, filter.
            DataTable dt =
                WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataByFilter(startIndex, itemCount, filter);

            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }


            return workItemArr;

        }

        /// <summary>
        /// 获取所有的任务列表
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="itemCount"></param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemList(int startIndex, int itemCount)
        {
            // Paged, unfiltered assignment list.
            DataTable dt =
                WfEnactmentRuntime.AssignmentManager.GetAssignmentListData(startIndex, itemCount);

            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }


            return workItemArr;

        }

        /// <summary>
        /// Flattens one assignment row into a WorkItemInfo by copying each column into its field;
        /// the row comes from GetAssignmentData without a null test before the copying starts.
        /// </summary>
        internal override WorkItemInfo GetWorkItemInfoInternal(string workItemId)
        {
            WorkItemInfo WfInfo = new WorkItemInfo();
            DataRow dr =
                 WfEnactmentRuntime.AssignmentManager.GetAssignmentData(workItemId);
            DbUtils.GetValue(dr, "FID", out WfInfo.Id);
            DbUtils.GetValue(dr, "FNodeInstID", out WfInfo.ActivityInstId);
            DbUtils.GetValue(dr, "FProcessInstID", out WfInfo.ProcessInstId);
            DbUtils.GetValue(dr, "FProcessDefId", out WfInfo.ProcessDefId);
            DbUtils.GetValue(dr, "FProcessDefName", out WfInfo.ProcessDefName);
            DbUtils.GetValue(dr, "FActivityDefId", out WfInfo.ActivityDefId);
            DbUtils.GetValue(dr, "FActivityDefName", out WfInfo.ActivityDefName);
            DbUtils.GetValue(dr, "FResourceId", out WfInfo.ResourceId);
            DbUtils.GetValue(dr, "FResourceName", out WfInfo.ResoucreName);
            DbUtils.GetValue(dr, "FSubject", out WfInfo.Subject);
            DbUtils.GetValue(dr, "FSenderId", out WfInfo.SenderId);
            DbUtils.GetValue(dr, "FSenderName", out WfInfo.SenderName);
            DbUtils.GetValue(dr, "FCreationDateTime", out WfInfo.CreateDateTime);
            DbUtils.GetValue(dr, "FFromDateTime", out WfInfo.FromDateTime);
            DbUtils.GetValue(dr, "FCompleteDateTime", out WfInfo.CompleteDateTime);
            // FStatus is read as a string and parsed with Enum.Parse, which accepts either a
            // member name or a numeric string and throws ArgumentException for text matching
            // neither.
            WfInfo.Status = (AssignmentStatus)Enum.Parse(typeof(AssignmentStatus), DbUtils.GetStringValue(dr["FStatus"]));
            DbUtils.GetValue(dr, "FPriority", out WfInfo.priority, 2);
            DbUtils.GetValue(dr, "FUrl", out WfInfo.Url);
            DbUtils.GetValue(dr, "FReaded", out WfInfo.Readed);
            DbUtils.GetValue(dr, "FBOName", out WfInfo.BusinessObjectName);
            DbUtils.GetValue(dr, "FDescription", out WfInfo.ShortDesc);
            return WfInfo;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override int GetWorkItemListCount()
        {
            // Total assignment count, for paging GetWorkItemList(startIndex, itemCount).
            return WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataCount();
        }

        public override int GetWorkItemListCountByFilter(string filter)
        {
            // Count companion of the filtered, paged work-item query.
            return WfEnactmentRuntime.AssignmentManager.GetAssignmentListDataCountByFilter(filter);
        }
        /// <summary>
        /// 获取流程过程中当前处理人的任务列表
        /// </summary>
        /// <param name="procInstId">流程过程Id</param>
        /// <param name="resourceId">人Id</param>
        /// <returns>WorkItem[]</returns>
        public override WorkItem[] GetWorkItemList(string procInstId, string resourceId)
        {
            // Rows are limited to one process instance and one resource.
            DataTable dt = WfEnactmentRuntime.AssignmentManager.GetAssignmentListData(procInstId, resourceId);
            WorkItem[] workItemArr = new WorkItem[dt.Rows.Count];
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                workItemArr[j] = new WorkItem(this, dr);
                j++;
            }
            return workItemArr;
        }

        /// <summary>
        /// 根据任务Id获取任务对象
        /// </summary>
        /// <param name="workItemId">任务Id</param>
        /// <returns>WorkItem</returns>
        public override WorkItem GetWorkItem(string workItemId)
        {
            // A missing assignment yields null rather than an exception.
            DataRow dr = WfEnactmentRuntime.AssignmentManager.GetAssignmentData(workItemId);
            if (dr == null)
            {
                return null;
            }
            return new WorkItem(this, dr);
        }

        /// <summary>
        /// 根据业务对象Id和人Id获取任务Id
        /// </summary>
        /// <param name="businessObjId"></param>
        /// <param name="userId"></param>
        /// <param name="operate"></param>
        /// <returns>string</returns>
        public override string GetAssignmentId(string businessObjId, string userId, string operate)
        {
            // Business object id and user id must both be non-empty; operate is passed on
            // unchecked.
            if ((businessObjId == null || businessObjId.Length == 0) ||
                 (userId == null || userId.Length == 0))
            {
                throw new ArgumentException();
            }

            return WfBusinessManager.GetAssignmentId(businessObjId, userId, operate);
        }

        /// <summary>
        /// 获取任务的信息结构
        /// </summary>
        /// <param name="businessObjId">标识表单的唯一键</param>
        /// <param name="userId">工作项所属人的Id</param>
        /// <returns>return assignmentId,answerConsolidated,UnCompleted,</returns>
        public override Hashtable GetAssignmentInfo(string businessObjId, string userId)
        {
            // Returns a table mapping each key of the manager's result to its value's text: keys
            // and values are copied through ToString into parallel arrays and then into a fresh
            // Hashtable.
            string[] properties = null;
            string[] assignmentIds = null;
            Hashtable hashT = new Hashtable();
            hashT = WfBusinessManager.GetAssignmentInfo(businessObjId, userId);

            // Only a non-empty result is converted; an empty table from the manager is returned as
            // it came.
            if (hashT.Count > 0)
            {
                properties = new string[hashT.Count];
                assignmentIds = new string[hashT.Count];
                int i = 0;
                foreach (DictionaryEntry de in hashT)
                {
                    // ToString on both sides means a value such as the integer 7 comes back as the
                    // string "7"; a null value would throw NullReferenceException here.
                    properties[i] = de.Key.ToString();
                    assignmentIds[i] = de.Value.ToString();
                    i++;
                }
            }

            // assignmentIds is non-null only when the manager returned entries, so this rebuild
            // runs exactly when the copy loop above ran.
            if (assignmentIds != null)
            {
                hashT = new Hashtable();
                for (int index = 0; index < assignmentIds.Length; index++)
                {
                    hashT[properties[index]] = assignmentIds[index];
                }
            }

            return hashT;
        }

        public override bool GetWfAssignmentInfo(string businessObjName, 
                                                 string businessObjId, 
                                                 string operate,
                                                 string userId,
                                                 string userName,
                                                 string proInstName,
                                                 ref string assignmentId,
                                                 out string[] properties)
        {
            // Pure pass-through: assignmentId is both read and possibly replaced by the manager,
            // and properties is always set by it.
            return WfBusinessManager.GetWfAssignmentInfo(businessObjName,
                                                         businessObjId,
                                                         operate,
                                                         userId, 
                                                         userName, 
                                                         proInstName,
                                                         ref assignmentId,
                                                         out properties);

        }


        #endregion

    #region 数据

        /// <summary>
        /// 获取任务对象的格式参数列表
        /// </summary>
        /// <param name="assignmentId">任务对象Id</param>
        /// <returns>string[]</returns>
        public override string[] GetAppOutParameters(string assignmentId)
        {
            // Returns the assignment's out formal parameter values as strings, ordered by their
            // numeric keys.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentException("assignmentId");
            }
            string[] outParameters;
            // The assignment found for the id supplies the parameter table.
            Hashtable outParms =
                WfAssignmentManager.GetWfAssignment(assignmentId).OutFormalParameters;
            int[] index = new int[outParms.Count];
            int i = 0;
            foreach (DictionaryEntry dic in outParms)
            {
                // Each key must be the text of an integer; a non-numeric key makes int.Parse throw
                // FormatException.
                index[i] = int.Parse(dic.Key.ToString());
                i++;
            }
            // Sorting the keys orders the output by parameter position: keys 2, 0, 1 become 0, 1,
            // 2, so outParameters[0] holds the value stored under key 0.
            Array.Sort(index);
            outParameters = new string[outParms.Count];
            for (i = 0; i < outParameters.Length; i++)
            {
                // The value is fetched with the parsed int as the key, so the lookup matches
                // entries stored under boxed int keys.
                outParameters[i] = outParms[index[i]].ToString();

            }

            return outParameters;
        }

        #endregion

    #region 过程实例相关

        /// <summary>
        /// 删除过程实例对象
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        public override void DeleteProcessInstance(string procInstId)
        {
            // Empty ids are rejected too, with ArgumentNullException in both cases.
            if ((procInstId == null) || (procInstId.Length == 0))
            {
                throw new ArgumentNullException("procInstId");
            }
            // Each process-instance command below follows the same pattern: load the WfProcess,
            // throw WfException with a localized message and the quoted id if nothing comes back,
            // then call one method on it.
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            if (proc == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            // The WfProcess handles the deletion itself.
            proc.Delete();
        }

        /// <summary>
        /// 开始过程实例对象
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        public override void StartProcessInstance(string procInstId)
        {
            if ((procInstId == null) || (procInstId.Length == 0))
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            if (proc == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            // Starting is left to WfProcess.Start on the loaded instance.
            proc.Start();

        }

        /// <summary>
        /// 挂起过程实例对象
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        public override void SuspendProcessInstance(string procInstId)
        {
            if ((procInstId == null) || (procInstId.Length == 0))
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            if (proc == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            // Suspension is left to WfProcess.Suspend on the loaded instance.
            proc.Suspend();
        }

        /// <summary>
        /// 恢复过程实例对象
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        public override void ResumeProcessInstance(string procInstId)
        {
            if ((procInstId == null) || (procInstId.Length == 0))
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            if (proc == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            // Resuming is left to WfProcess.Resume on the loaded instance.
            proc.Resume();
        }

        /// <summary>
        /// 终止过程实例对象
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        public override void TiminateProcessInstance(string procInstId)
        {
            if ((procInstId == null) || (procInstId.Length == 0))
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            if (proc == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            // Termination is left to WfProcess.Terminate on the loaded instance.
            proc.Terminate();
        }

        /// <summary>
        /// 中止过程实例对象
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        public override void AbortProcessInstance(string procInstId)
        {
            if ((procInstId == null) || (procInstId.Length == 0))
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            if (proc == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            // Aborting is left to WfProcess.Abort on the loaded instance.
            proc.Abort();
        }

        /// <summary>
        /// 改变过程实例对象状态
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        public override void ChangeProcessInstanceState(string procInstId, string state)
        {
            if ((procInstId == null) || (procInstId.Length == 0))
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            if (proc == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }

            // The state string is assigned as given; this method does not check its value.
            proc.State = state;
        }

        /// <summary>
        /// 获取过程对象对应父过程的Id
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <returns>父过程实例Id</returns>
        public override string GetParentProcessId(string procInstId)
        {
            // Returns the id of the process containing the instance's parent activity, or null
            // when the instance is unknown or has no parent activity.
            if ((procInstId == null) || (procInstId.Length == 0))
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess proc = WfFactory.GetWfProcess(procInstId);
            if (proc == null)
            {
                return null;
            }
            WfActivity wfActivity = proc.ParentActivity;
            if (wfActivity == null)
            {
                return null;
            }
            else
            {
                // The parent activity's Container is its WfProcess, whose Key is the id returned.
                return wfActivity.Container.Key;
            }
        }

        /// <summary>
        /// 设置过程的发起人信息
        /// </summary>
        /// <param name="procInstId">过程Id</param>
        /// <param name="initiatorId">发起人Id</param>
        /// <param name="initiatorName">发起人名字</param>
        public override void SetProcessInstanceInitiator(string procInstId,
            string initiatorId, string initiatorName)
        {
            // No argument checks are done here; all three values go to WfFactory unchanged.
            WfFactory.SetWfProcessInitiator(procInstId, initiatorId, initiatorName);
        }

        #endregion

    #region 任务相关

        /// <summary>
        /// 完成作业项对象
        /// </summary>
        /// <param name="assignmentId">作业项Id</param>
        public override void CompleteAssignment(string assignmentId, string[] businessObjId)
        {
            // The businessObjId array is accepted but the work done is the same as in the
            // single-argument overload.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentException("assignmentId");
            }

            // The assignment must exist; an unknown id gives WfException with a localized message
            // formatted around the id.
            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
            if (assignment != null)
            {
                assignment.Complete();
            }
            else
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }
        }

        public override void CompleteAssignment(string assignmentId)
        {
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentException("assignmentId");
            }

            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
            if (assignment != null)
            {
                assignment.Complete();
            }
            else
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }
        }

        /// <summary>
        /// The caller supplies an already loaded assignment, so there is no lookup; a null argument
        /// gives NullReferenceException.
        /// </summary>
        public override void CompleteAssignment(WfAssignment assignment)
        {
            assignment.Complete();
        }

        /// <summary>
        /// 接受作业项对象
        /// </summary>
        /// <param name="assignmentId">作业项Id</param>
        public override void AcceptAssignment(string assignmentId)
        {
            // Same id check and lookup as CompleteAssignment; only the final call differs.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentException("assignmentId");
            }

            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
            if (assignment != null)
            {
                assignment.Accept();
            }
            else
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }
        }

        /// <summary>
        /// 取消作业项对象
        /// </summary>
        /// <param name="assignmentId">作业项Id</param>
        public override void CancelAssignment(string assignmentId)
        {
            // Same id check and lookup as CompleteAssignment; only the final call differs.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentException("assignmentId");
            }

            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
            if (assignment != null)
            {
                assignment.Cancel();
            }
            else
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }
        }


        /// <summary>
        /// 删除作业项对象
        /// </summary>
        /// <param name="assignmentId">作业项Id</param>
        public override void DeleteAssignment(string assignmentId)
        {
            throw new Exception("TODO");
        }

        /// <summary>
        /// 转交工作项对象
        /// </summary>
        /// <param name="assignmentId">旧的作业项Id</param>
        /// <param name="newResourceId">转交的人Id</param>
        /// <returns>string</returns>
        public override string ReassignWorkItem(string assignmentId, string newResourceId)
        {
            // The old assignment id must be non-empty; newResourceId is not checked before the
            // resource lookup.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentException("assignmentId");
            }

            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
            if (assignment != null)
            {
                // The new resource is resolved as an employee resource before reassigning.
                WfResource resource =
                    WfResourceManager.GetEmployeeResourceInternal(newResourceId);
                // Reassign returns a separate assignment, and its id, not the original one, is
                // returned to the caller.
                WfAssignment newAssignment = assignment.Reassign(resource);
                
                return newAssignment.Id;
            }
            else
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }
        }

        /// <summary>
        /// 未实现
        /// </summary>
        /// <param name="workItemId"></param>
        /// <param name="readed"></param>
        public override void SetWorkItemReadedStatus(string workItemId, bool readed)
        {
            throw new Exception("TODO");
        }

        /// <summary>
        /// 设置任务对象的格式参数数据
        /// </summary>
        /// <param name="assignmentId">可以进行处理的作业项Id</param>
        /// <param name="dataFieldValues">格式参数数据列表</param>
        /// <param name="businessObjId">业务对象的主键值</param>
        /// <param name="businessObjName">业务对象的名称</param>
        public override void SetWfDataFieldValues(string assignmentId,
            object[] dataFieldValues, string businessObjId, string businessObjName)
        {
            // Requires a non-empty id and at least one value; the business object id and name are
            // passed on unchecked.
            if (assignmentId == null || assignmentId.Length == 0
                || dataFieldValues == null || dataFieldValues.Length == 0)
            {
                throw new ArgumentException();
            }

            WfAssignment assignment = WfAssignmentManager.GetWfAssignment(assignmentId);
            if (assignment == null)
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }

            // Results are stored on the assignment before it is completed, and the business object
            // link is registered only after Complete returns, so an exception from Complete leaves
            // no link registered.
            assignment.SetResults(dataFieldValues);
            assignment.Complete();

            // 将Workflow结果信息保存至业务对象引用表中,
            // 以便流程完成后如何调用业务系统类正确的方法.
            WfBusinessManager.RegisterRefBusinessObj(businessObjId, businessObjName, assignment.Id, assignment.ProcessInstId);
        }

        /// <summary>
        /// 根据assignmentId获取过程实例状态
        /// </summary>
        /// <param name="assignmentId"></param>
        /// <returns>过程实例状态</returns>
        public override string GetProcessInstanceStatusByAssignmentID(string assignmentId)
        {
            // Joins the runtime object table to the assignment table on the process instance key,
            // so the state read is that of the process owning the assignment.
            string sql = "select FState from T_WF_RunObject " +
                                                   " a inner join T_WF_RunAssignment b on a.FKey=b.FProcessInstID where b.FID=?";
            // The assignment id is bound as a 36-character VarChar parameter; no matching row
            // gives a null scalar and thus a null result.
            object processState = DbUtils.RunScalarCommand(sql, DbUtils.MakeVarCharInParam("id", assignmentId, 36));
            if (processState != null)
            {
                return processState.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A non-empty business object id is required; the answer comes from WfBusinessManager.
        /// </summary>
        public override bool IsProcessBind(string businessObjId)
        {
            if (businessObjId == null || businessObjId.Length == 0)
            {
                throw new ArgumentException();
            }

            return WfBusinessManager.IsProcessBind(businessObjId);
        }

        /// <summary>
        /// A non-empty assignment id is required; the lookup itself is done by WfBusinessManager.
        /// </summary>
        public override string GetOperate(string assignmentId)
        {
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentException();
            }

            return WfBusinessManager.GetOperate(assignmentId);
        }

        /// <summary>
        /// Null and empty both give ArgumentNullException here.
        /// </summary>
        public override string GetBusinessObjectId(string assignmentId)
        {
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentNullException();
            }

            return WfBusinessManager.GetBusinessObjectId(assignmentId);
        }

        #endregion

    #region XPDL相关

        /// <summary>
        /// 装载Xpdl文档
        /// </summary>
        /// <param name="xmlDoc">由过程定义描述的xml文档类型</param>
        /// <returns>过程定义集合</returns>
        public override ProcessDefinitionCollection LoadXpdlDocument(XmlDocument xmlDoc)
        {
            // Stores the XPDL document and returns the process definitions it holds.
            if (xmlDoc == null)
            {
                throw new ArgumentNullException("xmlDoc");
            }

            // The document must be stored first so that the read-back by hash code below finds its
            // definitions.
            DefinitionManager.LoadXpdlDocument(xmlDoc);

            //根据package和package中的processDefinition定义设置实例的基本信息
            Package p = new Package(xmlDoc);
            // The hash code is taken from a Package parsed from the same XmlDocument and is the
            // key used to find the definitions just stored.
            int docHashCode = p.DocumentHashCode;
            DataTable dt = DefinitionManager.GetProcessDefListDataByDocHashCode(docHashCode);
            return new ProcessDefinitionCollection(this, dt);
        }

        /// <summary>
        /// 装载Xpdl文档
        /// </summary>
        /// <param name="xmlDocString">由过程定义描述的xml文档字符串类型</param>
        /// <returns>过程定义集合</returns>
        public override ProcessDefinitionCollection LoadXpdlDocument(string xmlDocString)
        {
            if (xmlDocString == null)
            {
                throw new ArgumentNullException("xmlDocString");
            }
            // LoadXml throws XmlException on malformed text before anything is stored.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlDocString);
            return LoadXpdlDocument(doc);
        }

        /// <summary>
        /// 装载Xpdl文档
        /// </summary>
        /// <param name="xmlDocString"></param>
        /// <param name="errmessage">异常信息</param>
        /// <param name="stackTrace">堆栈信息</param>
        /// <returns></returns>
        public override ProcessDefinitionCollection LoadXpdlDocument(string xmlDocString, out string errmessage, out string stackTrace)
        {
            // A null string still throws, because the check sits outside the try block.
            if (xmlDocString == null)
            {
                throw new ArgumentNullException("xmlDocString");
            }
            // Both out strings start empty, so after a successful load they stay empty.
            errmessage = string.Empty;
            stackTrace = string.Empty;
            ProcessDefinitionCollection collection = null;
            // Any exception from parsing or storing is caught: the method then returns null and
            // reports the message and stack trace through the out parameters.
            try
            {
                collection = LoadXpdlDocument(xmlDocString);
            }
            catch (Exception err)
            {
                errmessage = err.Message;
                stackTrace = err.StackTrace;
            }
            return collection;
        }


        /// <summary>
        /// 卸载Xpdl文档
        /// </summary>
        /// <param name="xmlDocString">由过程定义描述的xml文档字符串类型</param>
        public override void UnloadXpdlDocument(string xmlDocString)
        {
            if (xmlDocString == null)
            {
                throw new ArgumentNullException("xmlDocString");
            }
            throw new Exception("TODO");
        }

        /// <summary>
        /// 卸载Xpdl文档
        /// </summary>
        /// <param name="xmlDoc">由过程定义描述的xml文档类型</param>
        public override void UnloadXpdlDocument(XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
            {
                throw new ArgumentNullException("xmlDoc");
            }
            throw new Exception("TODO");
        }

        /// <summary>
        /// 删除xpdl文档内容
        /// </summary>
        /// <param name="docId">Xpdl文档Id</param>
        /// <param name="errorMsg">错误消息</param>
        /// <returns>是否删除成功</returns>
        public override bool DeleteXpdlDocument(string docId, out string errorMsg)
        {
            if (docId == null)
            {
                throw new ArgumentNullException("docId");
            }
            errorMsg = string.Empty;
            return false;
        }

        /// <summary>
        /// 根据Xpdl文档Id获取对应的xpdl文档过程定义描述
        /// </summary>
        /// <param name="docId">Xpdl文档Id</param>
        /// <returns>xml格式的字符串</returns>
        public override string GetXpdlDocumentContent(string docId)
        {
            // Looks the content up by the document id string.
            return DefinitionManager.GetXpdlDocumentContent(docId);
        }

        /// <summary>
        /// 根据过程实例Id获取对应的xpdl文档内容
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <returns>String</returns>
        public override string GetXpdlDocumentContentByProcInstId(string procInstId)
        {

            // Returns the XPDL text of the document the instance was created from, or null when
            // the instance is not found.
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess process = WfFactory.GetWfProcess(procInstId);

            if (process == null)
            {
                return null;
            }

            // The process keeps the hash code of its XPDL document, which serves as the key for
            // the stored content.
            int docHashCode = process.XpdlDocumentHashCode;

            return DefinitionManager.GetXpdlDocumentContent(docHashCode);
        }

        #endregion

    #region 过程数据相关

        /// <summary>
        /// 设置过程实例上下文的Hashtable实例
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <param name="context">过程实例上下文对象</param>
        public override void SetProcessInstanceContext(string procInstId, Hashtable context)
        {
            // The whole context table is replaced with the one supplied; an unknown instance id
            // gives WfException.
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess wfProcess = WfFactory.GetWfProcess(procInstId);
            if (wfProcess == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            else
            {
                wfProcess.ProcessContext = context;
            }
        }

        /// <summary>
        /// 获取过程实例上下文的Hashtable实例
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <returns>过程实例上下文对象</returns>
        public override Hashtable GetProcessInstanceContext(string procInstId)
        {
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess wfProcess = WfFactory.GetWfProcess(procInstId);
            if (wfProcess == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            else
            {
                // Returns the table the process exposes through ProcessContext.
                return wfProcess.ProcessContext;
            }
        }

        /// <summary>
        /// 从过程对象上下文中获取某项值
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <param name="itemName">过程实例上下文项</param>
        /// <returns>对象</returns>
        public override object GetProcessInstanceContextItemValue(string procInstId, string itemName)
        {
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }
            WfProcess wfProcess = WfFactory.GetWfProcess(procInstId);
            if (wfProcess == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            else
            {
                // The Hashtable indexer returns null for a missing key, so an absent item and an
                // item stored as null look the same to callers.
                Hashtable context = wfProcess.ProcessContext;
                return context[itemName];
            }
        }

        /// <summary>
        /// 设置过程对象上下文中某项值
        /// </summary>
        /// <param name="procInstId">过程实例Id</param>
        /// <param name="itemName">上下文项</param>
        /// <param name="itemValue">上下文项值</param>
        public override void SetProcessInstanceContextItemValue(string procInstId, string itemName, object itemValue)
        {
            // itemName is checked up front because a Hashtable rejects null keys.
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }
            if (itemName == null)
            {
                throw new ArgumentNullException("itemName");
            }
            WfProcess wfProcess = WfFactory.GetWfProcess(procInstId);
            if (wfProcess == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的流程实例Id", "011005024304")
                    + " '" + procInstId + "'");
            }
            else
            {
                // The table is changed and then assigned back through the ProcessContext setter,
                // so the update passes through that setter and not only through the shared table
                // reference.
                Hashtable context = wfProcess.ProcessContext;
                context[itemName] = itemValue;
                wfProcess.ProcessContext = context;
            }
        }

        #endregion

    #region 活动实例相关

        /// <summary>
        /// 改变活动对象执行的状态
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        /// <param name="state">状态</param>
        public override void ChangeActivityInstanceState(string activityInstId, string state)
        {
            // Only a null id is rejected here; an unknown id gives WfException below.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }

            WfActivity proActivity = WfFactory.GetWfActivity(activityInstId);

            if (proActivity == null)
            {
                throw new WfException(WorkflowRuntime.FormatResourceString("不合法的活动实例Id", "011005024305")
                    + " '" + activityInstId + "'");
            }
            // The state string is assigned as given.
            proActivity.State = state;
        }

        /// <summary>
        /// 完成活动实例对象
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        public override void CompleteActivityInstance(string activityInstId)
        {
            // Completion is delegated to the loaded WfActivity.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }
            WfActivity proActivity = WfFactory.GetWfActivity(activityInstId);
            proActivity.Complete();
        }

        /// <summary>
        /// 取消活动实例对象
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        public override void AbortActivityInstance(string activityInstId)
        {
            // The loaded WfActivity carries out the abort itself.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }
            WfActivity proActivity = WfFactory.GetWfActivity(activityInstId);
            proActivity.Abort();
        }

        /// <summary>
        /// 中止活动实例对象
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        public override void TerminateActivityInstance(string activityInstId)
        {
            // The loaded WfActivity carries out the termination itself.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }
            WfActivity proActivity = WfFactory.GetWfActivity(activityInstId);
            proActivity.Terminate();
        }

        /// <summary>
        /// 挂起活动实例对象
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        public override void SuspendActivityInstance(string activityInstId)
        {
            // The loaded WfActivity carries out the suspension itself.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }
            WfActivity proActivity = WfFactory.GetWfActivity(activityInstId);
            proActivity.Suspend();
        }

        /// <summary>
        /// 恢复活动实例对象
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        public override void ResumeActivityInstance(string activityInstId)
        {
            // The loaded WfActivity carries out the resume itself.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }
            WfActivity proActivity = WfFactory.GetWfActivity(activityInstId);
            proActivity.Resume();
        }

        /// <summary>
        /// 分派活动实例对象
        /// </summary>
        /// <param name="activityInstId">活动实例Id</param>
        /// <param name="resourceId">资源Id</param>
        /// <returns>WorkItem</returns>
        public override WorkItem Assign(string activityInstId, string resourceId)
        {
            // Both ids are required before the activity is loaded.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }
            if (resourceId == null)
            {
                throw new ArgumentNullException("resourceId");
            }
            WfActivity proActivity = WfFactory.GetWfActivity(activityInstId);
            // The activity creates the assignment; the result is then re-read through GetWorkItem,
            // so the returned WorkItem is built from the stored assignment row.
            WfAssignment asmt = proActivity.Assign(resourceId, true);
            return GetWorkItem(asmt.Id);
        }

        /// <summary>
        /// 获取当前实例的出发活动
        /// </summary>
        /// <param name="activityInstId">ACTIVITYINSTID</param>
        /// <returns>DataTable</returns>
        public override DataTable GetIncomingActivityInstance(string activityInstId)
        {

            // Lists resources and activity definitions of assignments whose activities are among
            // the ones worked out for this activity instance, within the same process instance.
            WfActivity wfActivity = WfFactory.GetWfActivity(activityInstId);
            WfProcess wfProcess = wfActivity.Container;
            Activity activityDef = wfActivity.Definition;

            string strSQL;
            DataTable dt;

            // The helper returns a comma-terminated list of quoted activity ids, or an empty
            // string when there are none.
            string runActivityId = GetRunIncomingActivityId(wfProcess, activityDef);

            // With no ids the method returns null, not an empty table.
            if (runActivityId == "")
            {
                return null;
            }
            else
            {
                // Trims the trailing comma and wraps the list: "'A','B'," becomes "('A','B')",
                // ready to fill the IN clause.
                if (runActivityId.EndsWith(","))
                {
                    runActivityId = "(" + runActivityId.Remove(runActivityId.Length - 1, 1) + ")";
                }

                // DISTINCT drops repeated resource/activity pairs; only rows with FStatus 2 in
                // this process instance are selected.
                strSQL = @"select DISTINCT FResourceName,FResourceId,FActivityDefName,FActivityDefId
							from t_wf_runassignment
							where FStatus=2 and FProcessInstID=? and FActivityDefId in {0}
							";
                // The id list is written into the SQL text at {0}, while the process instance id
                // is bound as a parameter.
                strSQL = string.Format(strSQL, runActivityId);
                DbUtils.RunSelectCommand(strSQL, out dt, DbUtils.MakeVarCharInParam("pid", wfProcess.ProcessInstId, 36));
            }

            return dt;
        }


        private string GetIncomingActivityId(Activity activity)
        {
            ICollection transitions = activity.IncomingTransitions;

            if (transitions.Count == 0)
            {
                return "";
            }
            string activityId = "";

            foreach (Transition tran in transitions)
            {
                Activity fromActivity = tran.FromActivity;
                if (fromActivity.DefType == "application" || fromActivity.DefType == "router")
                {
                    activityId += GetIncomingActivityId(fromActivity);
                }
                else
                {
                    activityId = activityId + "'" + tran.FromActivity.Id + "',";
                }
            }

            return activityId;
        }

        /// <summary>
        /// Asks the process which activities it would queue next from the given activity with
        /// ApproveResult forced to 0, and returns their ids as "'id1','id2',".
        /// </summary>
        private string GetRunIncomingActivityId(WfProcess wfProcess, Activity activity)
        {
            string activityId = "";
            // The context table is read once and written back through the ProcessContext setter
            // after each change.
            Hashtable table = wfProcess.ProcessContext;

            int result = 0;

            // Whether the key existed and its old value are captured before the change so they can
            // be restored exactly.
            bool hadResult = table.ContainsKey("ApproveResult");
            object oldResult = table["ApproveResult"];

            // Sets ApproveResult to 0 whether or not the key is present, so QueueNextActivity
            // evaluates with that value.
            if (table.ContainsKey("ApproveResult"))
            {
                table["ApproveResult"] = result;
            }
            else
            {
                table.Add("ApproveResult", result);
            }
            wfProcess.ProcessContext = table;

            ArrayList arrAtivity;
            try
            {
                // The finally block undoes the change even when QueueNextActivity throws: an
                // existing value is put back, and a key that was absent is removed again.
                arrAtivity = wfProcess.QueueNextActivity(activity);
            }
            finally
            {
                if (hadResult)
                {
                    table["ApproveResult"] = oldResult;
                }
                else
                {
                    table.Remove("ApproveResult");
                }
                wfProcess.ProcessContext = table;
            }

            // Each activity adds its quoted id followed by a comma; an empty list gives an empty
            // string, which the caller turns into a null result.
            foreach (Activity act in arrAtivity)
            {
                activityId = activityId + "'" + act.Id + "',";
            }

            return activityId;

        }

        #endregion

    #region 审核记录

        /// <summary>
        /// 获取所有的审核记录
        /// </summary>
        /// <returns>DataTable</returns>
        public override DataTable GetEventAuditDataAll()
        {
            // A null argument asks the audit manager for all records.
            return WfEventAuditManager.GetWfEventAuditListData(null);
        }

        /// <summary>
        /// 获取最近的审核记录
        /// </summary>
        /// <returns>DataTable</returns>
        public override DataTable GetEventAuditDataAll(int maxReturn)
        {
            // maxReturn limits how many records come back.
            return WfEventAuditManager.GetWfEventAuditListData(maxReturn);
        }

        /// <summary>
        /// 分页获取所有的审核记录
        /// </summary>
        /// <returns>DataTable</returns>
        public override DataTable GetEventAuditDataAll(int startIndex, int itemCount)
        {
            // Paged audit query with a null filter.
            return WfEventAuditManager.GetWfEventAuditListData(startIndex, itemCount, null);
        }

        /// <summary>
        /// 根据过程Id获取审核记录
        /// </summary>
        /// <param name="procInstId"></param>
        /// <returns></returns>
        public override DataTable GetEventAuditDataByProcInst(string procInstId)
        {
            // Audit rows for one process instance; null is rejected.
            if (procInstId == null)
            {
                throw new ArgumentNullException("procInstId");
            }
            return WfEventAuditManager.GetWfEventAuditListDataByProcInst(procInstId);
        }

        /// <summary>
        /// 根据活动Id到获取审核记录
        /// </summary>
        /// <param name="activityInstId"></param>
        /// <returns></returns>
        public override DataTable GetEventAuditDataByActivityInst(string activityInstId)
        {
            // Audit rows for one activity instance; null is rejected.
            if (activityInstId == null)
            {
                throw new ArgumentNullException("activityInstId");
            }
            return WfEventAuditManager.GetWfEventAuditListDataByActivityInst(activityInstId);
        }

        /// <summary>
        /// 清除记录
        /// </summary>
        public override void ClearEventAudit()
        {
            // Clearing is done by WfFactory, not by the audit manager used for reading.
            WfFactory.ClearEventAudit();
        }

        #endregion

    #region 序列化变量数据

        /// <summary>
        /// 序列化变量数据
        /// </summary>
        /// <param name="data">过程实例变量数据</param>
        public override byte[] SerializedData(object data)
        {
            // Serializes with BinaryFormatter into a MemoryStream; the object graph must be
            // serializable, otherwise Serialize throws SerializationException.
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }


            BinaryFormatter binFormatter = new BinaryFormatter();

            MemoryStream stream = new MemoryStream();

            binFormatter.Serialize(stream, data);

            // ToArray copies the stream contents into a new byte array.
            return stream.ToArray();
        }

        /// <summary>
        /// 反序列化变量数据
        /// </summary>
        /// <param name="value">过程实例内部变量值</param>
        public override object DeserializedData(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // 只还原变量数据所存的类型（见 WfRelevantDataManager.DeserializedData）
            return WfRelevantDataManager.DeserializedData(value);
        }

        #endregion

    #region 自适应相关

        /// <summary>
        /// 按过程启动规则判断该过程能否发起
        /// </summary>
        /// <param name="initiatorId">Id</param>
        /// <param name="processId">过程Id</param>
        /// <returns></returns>
        public override bool ProcessCanRun(string initiatorId, string processId, out string activityName)
        {
            // activityName stays empty unless a specific activity blocks the start.
            activityName = "";
            string sql = "select FProcessXml from T_WF_DefProcess where FProcessID=?";
            DataTable dt;
            // The process XML is read by FProcessID, bound as a 36-character parameter; no row
            // means the process cannot run.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeVarCharInParam("pid", processId, 36));
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }

            // The first column of the first row holds the XML text.
            string xml = dt.Rows[0][0].ToString();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            // Every process in the package is checked, not only the first.
            Package package = new Package(doc);

            //查找所有活动的参与者信息                                                
            foreach (Process process in package.Processes)
            {
                foreach (Activity activity in process.Activities)
                {
                    //排除开始以及结束活动，因为他们没有参与者信息
                    if (activity != process.StartActivity && activity != process.EndActivity)
                    {
                        // For each performer with a role relation referring to the subject, the
                        // adapter is asked which persons stand in that relation to the initiator.
                        ParticipantCollection partc = activity.Performers;

                        foreach (Participant part in partc)
                        {
                            if (part.ParticipantType == ParticipantType.RoleTypeRelation && part.RefercenceType == RelationRefercenceType.Subject)
                            {
                                // The relation type enum is passed by its name.
                                Person[] prsArr = WorkflowRuntime.Adapter.GetRelationTargetPersonList(initiatorId, part.RelationType.ToString());
                                if (prsArr == null || prsArr.Length == 0)
                                {
                                    // The first activity with no matching person is reported and
                                    // stops the check; only when every such performer resolves to
                                    // at least one person is true returned.
                                    activityName = activity.Name;
                                    return false;//只要有一个人不能送就认为不能送
                                }
                            }
                        }
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// 返回过程的活动及活动集合
        /// </summary>
        /// <param name="processId">过程Id</param>
        /// <returns>活动及活动集合</returns>
        public override Process GetProcess(string processId)
        {
            // Same lookup as ProcessCanRun; no row gives null.
            string sql = "select FProcessXml from T_WF_DefProcess where FProcessID=?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeVarCharInParam("pid", processId, 36));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            string xml = dt.Rows[0][0].ToString();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            Package package = new Package(doc);

            // Only the first process of the package is returned.
            return package.Processes[0];
        }

        /// <summary>
        /// 获取活动适应后的活动参与者集合
        /// </summary>
        /// <param name="activityDef">活动定义</param>
        /// <returns>适应后的活动参与者集合</returns>
        public override ParticipantCollection GetParticipant(WfProcess wfprocess, Activity activityDef, ParticipantCollection participantDefListAll)
        {
            // partDefList is the same collection the caller passed in, so participants are removed
            // from the caller's collection itself and that collection is returned.
            ParticipantCollection partDefList = participantDefListAll;
            //遍历所有participant分组
            ArrayList performersGroup = activityDef.PerformersGroup;
            foreach (Hashtable ht in performersGroup)
            {
                // Each group is a Hashtable expected to hold one entry, an expression mapped to
                // its participants; CopyTo into one-element arrays throws ArgumentException if a
                // group has more entries.
                string[] expArray = new string[1];
                ht.Keys.CopyTo(expArray, 0);

                ParticipantCollection[] pcArray = new ParticipantCollection[1];
                ht.Values.CopyTo(pcArray, 0);

                string exp = expArray[0];
                ParticipantCollection pc = pcArray[0];

                //目前仅支持操作员名称的表达式
                bool isValid = false;

                // With no process context the expression is not evaluated and isValid stays false,
                // so every group's participants are removed.
                if (wfprocess.ProcessContext != null)
                {
                    IAdapter adapter = WorkflowRuntime.Adapter;
                    // The adapter evaluates the expression against the process context.
                    isValid = adapter.ExpressionCheck(exp, wfprocess.ProcessContext);
                }

                //若此分组中的表达式的计算未通过则将整个分组中的参与者排除
                //但此分组的表达式计算通过，则继续执行下面的分组参与者表达式
                //的计算
                if (!isValid)
                {
                    // A failed group removes all its participants: for a group of two whose
                    // expression fails, both leave the list, while a passing group leaves its
                    // participants in place.
                    foreach (Participant par in pc)
                    {
                        partDefList.Remove(par);
                    }
                }
            }

            //返回的是优化之后的集合
            return partDefList;
        }

        /// <summary>
        /// 获取定义的活动列表
        /// </summary>
        /// <param name="processId">过程Id</param>
        /// <returns>活动列表</returns>
        public override ArrayList GetActivityList(string processId)
        {
            // Loads the stored definition XML, parses it, and keeps only the first process.
            XmlDocument doc = GetProcessDefXml(processId);
            Package package = new Package(doc);
            Process process = package.Processes[0];
            return GetActivityList(process);
        }

        /// <summary>
        /// 获取定义的活动列表
        /// </summary>
        /// <param name="process">过程</param>
        /// <returns>活动列表</returns>
        public override ArrayList GetActivityList(Process process)
        {
            // Keeps only activities whose DefType is "manpower", compared case-insensitively
            // through ToLower, in enumeration order.
            ArrayList arr = new ArrayList();
            IEnumerator acts = process.Activities.GetEnumerator();
            Activity activity = null;
            while (acts.MoveNext())
            {
                activity = acts.Current as Activity;

                if (activity.DefType.ToLower() == "manpower")
                {
                    arr.Add(activity);
                }
            }
            return arr;
        }

        /// <summary>
        /// 获取过程定义Xml
        /// </summary>
        /// <param name="processDefId">过程定义</param>
        /// <returns>过程定义Xml</returns>
        private XmlDocument GetProcessDefXml(string processDefId)
        {
            // A missing row returns an empty XmlDocument instead of null.
            XmlDocument doc = new XmlDocument();
            string sql = "select FProcessXml from T_WF_DefProcess where FProcessID=?";
            DataTable dt;
            // The definition id is bound as a 36-character VarChar parameter.
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeVarCharInParam("FProcessID", processDefId, 36));
            if (dt == null || dt.Rows.Count == 0)
            {
                return doc;
            }

            string xml = dt.Rows[0][0].ToString();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// 递归获取可以出去的活动
        /// </summary>
        /// <param name="activityList">过程中定义的活动集合</param>
        /// <param name="fromActivityList">起始活动集合</param>
        /// <param name="dataFieldId">分支条件的数据字段</param>
        /// <param name="dataFieldValue">分支条件的数据的值</param>
        private void GetOutgoingActivity(ref ArrayList activityList, ArrayList fromActivityList, string dataFieldId, string dataFieldValue)
        {
            foreach (Activity fromActivity in fromActivityList)
            {
                ArrayList outgoingActivity = new ArrayList();
                ICollection trans = fromActivity.OutgoingTransitions;
                if (trans.Count == 0) return;

                foreach (Transition tran in trans)
                {
                    Activity toActivity = tran.ToActivity;

                    Condition condition = tran.Condition;
                    bool addActivity = false;
                    if (condition != null)
                    {
                        string expression = condition.Xpression;
                        if (expression.IndexOf(dataFieldId + dataFieldValue) != -1)
                        {
                            addActivity = true;
                        }
                        else if (expression.IndexOf(dataFieldId) == -1)
                        {
                            addActivity = true;
                        }
                    }
                    else
                    {
                        addActivity = true;
                    }

                    if (addActivity)
                    {
                        string toType = toActivity.DefType.ToLower();
                        if (toType == "application" || toType == "router" || toType == "end")
                        {
                            ArrayList fromActList = new ArrayList();
                            fromActList.Add(toActivity);
                            GetOutgoingActivity(ref activityList, fromActList, dataFieldId, dataFieldValue);
                        }
                        else if (!activityList.Contains(toActivity))
                        {
                            outgoingActivity.Add(toActivity);
                            activityList.Add(toActivity);
                        }
                    }
                }

                GetOutgoingActivity(ref activityList, outgoingActivity, dataFieldId, dataFieldValue);
            }
        }

        /// <summary>
        /// 获取第一个工具节点的出发模式
        /// </summary>
        /// <param name="processId">过程Id</param>
        /// <param name="activityDef">第一个工具节点</param>
        /// <returns>出发模式</returns>
        public override SplitType GetFirstToolActivityOutMode(string processId, out Activity activityDef)
        {
            // The definition is loaded from the "Global" package, the same package
            // CreateProcessInstance(processId) uses.
            SplitType type;
            Process process = DefinitionManager.GetProcessDefinition("Global", processId);
            activityDef = null;//第一个工具节点Id

            Activity firstActivity = process.StartActivity;//开始活动

            ArrayList ActivityCollection = new ArrayList();//手动活动集合

            //获取组合的手动活动集合
            WfBusinessManager.GetFirstToolActivity(firstActivity, out ActivityCollection);

            if (ActivityCollection.Count > 0)
            {

                activityDef = (Activity)ActivityCollection[0];//获取过程定义的第一个人工活动
            }

            // The split type comes from the activity's transition restriction; without one
            // SplitType.None is returned.
            TransitionRestriction rs = activityDef.TransitionRestriction;
            if (rs != null)
            {
                type = rs.Split;
            }
            else
            {
                //为空时默认为单线程模式
                type = SplitType.None;
            }


            return type;

        }
        #endregion

    #region SmartWeb Remoting用

        
        /// <summary>
        /// 清除任务缓存
        /// </summary>
        /// <param name="assignmentId">任务Id</param>
        public override void ClearAssignmentCache(string assignmentId)
        {
            // Removes the cached assignment for this id through WfAssignmentManager.
            WfAssignmentManager.ClearAssignmentCache(assignmentId);
        }
 
        /// <summary>
        /// 清除节点缓存
        /// </summary>
        /// <param name="activityId">节点Id</param>
        public override void ClearActivityCache(string activityId)
        {
            // Drops the activity from WfFactory's activity cache by its id.
            WfFactory.ActivityCache.Remove(activityId);
        }
 


        #endregion


    }

}
