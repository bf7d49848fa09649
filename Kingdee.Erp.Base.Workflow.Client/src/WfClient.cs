/*
 * Defines the abstract workflow client contract over process and activity definitions, process and
 * activity instances, work items, assignments, XPDL documents, contexts and event audit data, and
 * adds shared connection handling. ConnectionInfo resolves the database connection from the web
 * session first and then from WorkflowRuntime.DbSetting, and its setter replaces that runtime
 * setting. GetClient hands out one lazily created WfAssemblyClient held in a static field.
 * WorkItem and the collection classes keep a WfClient and call back into it for lookups and state
 * changes.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
	using System;

	using Kingdee.Erp.Base.Workflow.Enactment;
	using Kingdee.Erp.Base.Workflow.Common;
	using Kingdee.Erp.Base.Workflow.Model;

	using System.Data;
	using System.Collections;
	using KD = Kingdee.BOS.SystemFramework;

	/// <summary>
	/// Because GetWorkItemInfoInternal is internal abstract, concrete subclasses can only be
	/// written inside this assembly.
	/// </summary>
	public abstract class WfClient : IClient
	{
        #region 单实例方法
        /// <summary>
        /// Filled by GetClient on first request and returned for the Assembly and default invoke
        /// types; being static, every WfClientManager gets the same instance.
        /// </summary>
        private static WfClient _assemblyClient;
        #endregion

        #region 当前实例的数据库连接的信息
        /// <summary>
        /// 获取或设置，当前的数据库连接信息
        /// </summary>
        private Kingdee.BOS.SystemFramework.KDConnectionInfo _connInfo;

        /// <summary>
        /// 获取或设置，当前的数据库连接信息
        /// </summary>
        public Kingdee.BOS.SystemFramework.KDConnectionInfo ConnectionInfo
        {
            // Resolution order: the ConnectionInfo object in the web session, then the runtime
            // DbSetting's own connection info, then a new one built from the DbSetting fields. The
            // session value is read on every call; the first non-null result from the runtime
            // settings is kept for this instance's lifetime.
            get
            {
                System.Web.HttpContext current = System.Web.HttpContext.Current;
                if (current != null && current.Session != null)
                {
                    // The cast throws InvalidCastException if the session key holds some other
                    // type.
                    Kingdee.BOS.SystemFramework.KDConnectionInfo sessionConnInfo = (Kingdee.BOS.SystemFramework.KDConnectionInfo)current.Session["ConnectionInfo"];
                    if (sessionConnInfo != null)
                    {
                        return sessionConnInfo;
                    }
                }

                if (this._connInfo == null)
                {
                    // Only a DefaultDbSetting exposes a ready KDConnectionInfo; with any other
                    // IDbSetting the field stays null and the build below runs.
                    if (Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.DbSetting is Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting)
                    {
                        this._connInfo = ((Kingdee.Erp.Base.Workflow.Common.DefaultDbSetting)Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.DbSetting).KDConnectionInfo;
                    }

                    // Also reached when the DefaultDbSetting carries a null KDConnectionInfo.
                    if (this._connInfo == null)
                    {
                        this._connInfo = new Kingdee.BOS.SystemFramework.KDConnectionInfo();
                        this._connInfo.CurrentCultureInfo = Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.DbSetting.CultureInfo;
                        this._connInfo.ConnectionString = Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.DbSetting.ConnectionString;
                        // ConvertDBType throws for server types it does not map, so an unmapped
                        // DbServerType surfaces here as an exception from the getter.
                        this._connInfo.DataBaseType = ConvertDBType(Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.DbSetting.DbServerType);

                        // The repository connection gets its own string from RepositoryConnString
                        // but reuses the main connection's culture and database type.
                        this._connInfo.RepositoryConnInfo = new Kingdee.BOS.SystemFramework.KDConnectionInfo();
                        this._connInfo.RepositoryConnInfo.ConnectionString = Kingdee.Erp.Base.Workflow.Common.WorkflowRuntime.DbSetting.RepositoryConnString;
                        this._connInfo.RepositoryConnInfo.CurrentCultureInfo = this._connInfo.CurrentCultureInfo;
                        this._connInfo.RepositoryConnInfo.DataBaseType = this._connInfo.DataBaseType;
                    }
                }

                return this._connInfo;
            }
            // Replaces the runtime-wide DbSetting with a DefaultDbSetting wrapping value; other
            // WfClient instances that already cached a connection keep theirs, and a
            // ConnectionInfo stored in the web session still wins in the getter.
            set
            {
                this._connInfo = value;
                WorkflowRuntime.DbSetting = new DefaultDbSetting(value);
            }
        }
        #endregion

        #region DbType转换为BOS中的Db
        /// <summary>
        /// DbType转换为BOS中的Db（因为PC中的DbServerType，与BOS在2008R2出现差异）
        /// </summary>
        /// <param name="serverType">PC小结数据库类型</param>
        /// <returns>BOS小结数据库类型</returns>
        private static KD.DB ConvertDBType(DbServerType serverType)
        {
            KD.DB _retDB;
            // Maps the four known DbServerType values one to one, for example DbServerType.Oracle
            // becomes KD.DB.Oracle10G; any other value throws a plain Exception.
            switch (serverType)
            {
                case DbServerType.MSSQL2000: //MSSQL 2000
                    _retDB = KD.DB.MSSQL2000; break;
                case DbServerType.MSSQL2005: //MSSQL 2005
                    _retDB = KD.DB.MSSQL2005; break;
                case DbServerType.Oracle: //Oracle 10G
                    _retDB = KD.DB.Oracle10G; break;
                case DbServerType.MySQL5: //MySQL 5.x
                    _retDB = KD.DB.MySQL5; break;
                default:
                    throw new Exception();
            }
            return _retDB;
        }
        #endregion
        #region WfClient子类都要实现共有的方法(抽象方法)
        #region 流程定义选取操作(ProcDef)
        /// <summary>
        /// The process definition lookups either take a package id with a process definition id or
        /// a single unique id.
        /// </summary>
        public abstract ProcessDefinition GetProcessDefinition(string packageId, string processDefId);
		public abstract ProcessDefinition GetProcessDefinition(string processDefUniqueId);
		/// <summary>
		/// Paged overloads take startIndex and itemCount; each has a Count counterpart taking the
		/// same filter or definitionModeType argument.
		/// </summary>
		public abstract ProcessDefinitionCollection GetProcessDefinitionsList(int startIndex, int itemCount);
		public abstract ProcessDefinitionCollection GetProcessDefinitionsListByFilter(int startIndex, int itemCount, string filter);
		/// <summary>
		/// Unlike the paged filter overload, this one returns raw rows as a DataTable instead of a
		/// ProcessDefinitionCollection.
		/// </summary>
		public abstract DataTable GetProcessDefinitionsListByFilter(string filter);
		public abstract int GetProcessDefinitionsListCount();
		public abstract int GetProcessDefinitionsListCountByFilter(string filter);
		public abstract ProcessDefinitionCollection GetProcessDefinitionsList(string definitionModeType, int startIndex, int itemCount);
		public abstract int GetProcessDefinitionsListCount(string definitionModeType);
		public abstract ProcessDefinitionCollection GetProcessDefinitionsList();
		public abstract ProcessDefinitionCollection GetProcessDefinitionsList(string definitionModeType);
        #endregion

        #region 流程实例选取操作（ProcInst）
        /// <summary>
        /// Instance lists come back as untyped ArrayLists, so callers must cast each element.
        /// </summary>
        public abstract ArrayList GetProcessInstancesList();
        public abstract ArrayList GetProcessInstancesListByFilter(string filter);
        public abstract int GetProcessInstancesListCount();
        public abstract int GetProcessInstancesListCountByFilter(string filter);
        public abstract ArrayList GetProcessInstancesListByFilter(int startIndex, int itemCount, string filter);
        public abstract ArrayList GetProcessInstancesList(int startIndex, int itemCount);
        public abstract ArrayList GetProcessInstancesList(string definitionModeType);
        public abstract int GetProcessInstancesListCount(string definitionModeType);
        public abstract ArrayList GetProcessInstancesList(string definitionModeType, int startIndex, int itemCount);
        /// <summary>
        /// Takes a docHashCode integer with a process definition id, the same pair used by one
        /// CreateProcessInstance overload and one GetActivityDefinitionsList overload.
        /// </summary>
        public abstract ArrayList GetProcessInstancesListByProcDefInfo(int docHashCode,string processDefId);
        public abstract ProcessInstance GetProcessInstance(string processInstId);
        public abstract ProcessInstance GetProcessInstanceByParentActivityId(string parentActivityId);
        #endregion

        #region 实例化流程操作(ProcInst Instantiate)
        public abstract ProcessInstance CreateProcessInstance(string packageId, string processId);
        public abstract ProcessInstance CreateProcessInstance(int docHashCode, string processId);
        public abstract ProcessInstance CreateProcessInstance(string processId);
        /// <summary>
        /// The resulting assignment id is returned only through the out parameter.
        /// </summary>
        public abstract void CreateAndStartWfProcess(string packageId, string processDefId, string userId, string userName, string BOName, string BOID, string proInstName, out string assignmentId);

        #endregion

        #region 流程节点定义选取(ActivityDef Select)
        /// <summary>
        /// The ActivityDefinitionCollection returned here keys items by Id, so two definitions with
        /// one Id cannot both be added.
        /// </summary>
        public abstract ActivityDefinitionCollection GetActivityDefinitionsList(int docHashCode, string processDefId);
        public abstract ActivityDefinitionCollection GetActivityDefinitionsList(string processDefUniqueId);
		public abstract ActivityDefinition GetActivityDefinition(string procDefUniqueId, string actDefId);
        /// <summary>
        /// 装载所有的流程节点定义的状态
        /// </summary>
        /// <param name="procInstId"></param>
        /// <returns></returns>
        public abstract ActivityDefState[] GetActivityDefArray(string procInstId);
        #endregion

        #region 流程动态节点选取（ActivityInst-ToolActivity Select）
        /// <summary>
        /// ActivityInstanceCollection keeps the order items were added in and allows duplicates,
        /// unlike ActivityDefinitionCollection.
        /// </summary>
        public abstract ActivityInstanceCollection GetActivityInstancesList(string procInstId);
		public abstract ActivityInstanceCollection GetActivityInstancesList();
		public abstract int GetActivityInstancesListCount();
		public abstract int GetActivityInstancesListCountByFilter(string filter);
		public abstract ActivityInstanceCollection GetActivityInstancesList(int startIndex, int itemCount);
		public abstract ActivityInstanceCollection GetActivityInstancesListByFilter(int startIndex, int itemCount, string filter);
		public abstract DataTable GetActivityInstancesListByFilter(string filter);
		public abstract ActivityInstanceCollection GetActivityInstancesListInState(string procInstId, string state);
		public abstract DataTable GetActivityInstancesListData();
		public abstract DataTable GetActivityInstancesListData(string procInstId);
		/// <summary>
		/// WorkItem.ActivityInstance calls this on every read, so the work item never caches the
		/// result.
		/// </summary>
		public abstract ActivityInstance GetActivityInstance(string activityInstId);
		public abstract DataTable GetActivityActor(string activityInstId);
        #endregion

        #region 工作项选取操作（WorkItem Select）
		/// <summary>
		/// The overload taking an AssignmentStatus narrows by the same enum that WorkItem.Status
		/// reports as text.
		/// </summary>
		public abstract WorkItem[] GetWorkItemListByResources(string[] resourceIds, DateTime time);
		public abstract WorkItem[] GetWorkItemListByResource(string resourceId);
		public abstract WorkItem[] GetWorkItemListByResource(string resourceId, AssignmentStatus status);
		public abstract WorkItem[] GetWorkItemListByResourceName(string resourceName);
		public abstract WorkItem[] GetWorkItemListByProcInst(string procInstId);
		public abstract WorkItem[] GetWorkItemListByActivityInst(string activityInstId);
		public abstract WorkItem[] GetWorkItemList();
		public abstract WorkItem[] GetWorkItemListByFilter(string filter);
		/// <summary>
		/// Returns raw rows as a DataTable, unlike GetWorkItemListByFilter, which returns WorkItem
		/// objects.
		/// </summary>
		public abstract DataTable GetAllWorkItemListByFilter(string filter);
		public abstract WorkItem[] GetWorkItemList(int startIndex, int itemCount);
		public abstract WorkItem[] GetWorkItemListByFilter(int startIndex, int itemCount, string filter);
		public abstract int GetWorkItemListCount();
		public abstract int GetWorkItemListCountByFilter(string filter);
		public abstract WorkItem[] GetWorkItemList(string procInstId, string resourceId);
		/// <summary>
		/// WorkItem.Reassign calls this with the id returned by ReassignWorkItem to build the new
		/// item.
		/// </summary>
		public abstract WorkItem GetWorkItem(string workItemId);
		/// <summary>
		/// WorkItem.Reassign calls this to reload its own WorkItemInfo after ReassignWorkItem
		/// returns.
		/// </summary>
		internal abstract WorkItemInfo GetWorkItemInfoInternal(string workItemId);
        #endregion

        #region BOS集成应用相关(BOS Adapter Impl)
        /// <summary>
        /// 得到分配流程ID的，传入的值为业务单据的强类型类名加强类型的业务单据ID
        /// </summary>
        /// <param name="businessObjId">代表业务单据的强类型类名加强类型的业务单据ID</param>
        /// <returns>如果业务单据和具体流程绑定则返回分配流程ID（AssignmentId）,否则返回assignment.Empty</returns>
        public abstract string GetAssignmentId(string businessObjId, string userId, string operate);

        /// <summary>
        /// 得到流程分配相关信息
        /// </summary>
        /// <param name="businessObjId">代表业务单据的强类型类名加强类型的业务单据ID</param>
        /// <returns></returns>
        public abstract Hashtable GetAssignmentInfo(string businessObjId, string userId);

        /// <summary>
        /// 得到流程分配相关信息
        /// </summary>
        /// <param name="businessObjName">代表业务单据的强类型类名</param>
        /// <returns></returns>
        public abstract bool GetWfAssignmentInfo(string businessObjName, string businessObjId, string operate, string userId, string userName, string proInstName, ref string assignmentId, out string[] properties);

        /// <summary>
        /// 在流程运行后得到用户对流程的选择后的输出参数
        /// </summary>
        /// <param name="assignmentId">工作项分配ID</param>
        /// <returns></returns>
        public abstract string[] GetAppOutParameters(string assignmentId);
        #endregion

        #region 流程实例运转控制(ProcInst Running/Timinate/Suspend/Resume/Abort...)
        /// <summary>
        /// Each control method targets one process instance by id; ChangeProcessInstanceState takes
        /// the target state as a string instead of an enum.
        /// </summary>
        public abstract void DeleteProcessInstance(string procInstId);
		public abstract void StartProcessInstance(string processInstId);
		public abstract void SuspendProcessInstance(string processInstId);
		public abstract void ResumeProcessInstance(string processInstId);
		public abstract void TiminateProcessInstance(string processInstId);
		public abstract void AbortProcessInstance(string processInstId);
		public abstract void ChangeProcessInstanceState(string processInstanceId, string state);

		public abstract string GetParentProcessId(string processId);
		public abstract void SetProcessInstanceInitiator(string procInstId, string initiatorId, string initiatorName);

		/// <summary>
		/// 获得当前进程实例的状态
		/// </summary>
		/// <param name="assignmentId">工作项分配ID</param>
		/// <returns>实例状态</returns>
		public abstract string GetProcessInstanceStatusByAssignmentID(string assignmentId);
		#endregion

		#region 工作项分配任务完成操作、接受操作、终止操作(Assignment)
		/// <summary>
		/// 完成一个assignmentID的工作项的任务，同时绑定业务单据与对应的分配
		/// </summary>
		/// <param name="assignmentId">出发该实例继续运转的工作项分配ID</param>
		/// <param name="businessObjId">代表业务单据的强类型类名加强类型的业务单据ID</param>
		public abstract void CompleteAssignment(string assignmentId, string[] businessObjId);
		/// <summary>
		/// WorkItem.Complete calls this overload with the work item's Id.
		/// </summary>
		public abstract void CompleteAssignment(string assignmentId);
		public abstract void CompleteAssignment(WfAssignment assignment); 
		/// <summary>
		/// WorkItem.Accept passes the work item's Id here.
		/// </summary>
		public abstract void AcceptAssignment(string assignmentId);
		public abstract void CancelAssignment(string assignmentId);
		public abstract void DeleteAssignment(string assignmentId);
		/// <summary>
		/// WorkItem.Reject reaches this after null-checking its resourceId argument, which it does
		/// not forward.
		/// </summary>
		public abstract void RejectAssignment(string assignmentId);
		/// <summary>
		/// Returns an id that WorkItem.Reassign treats as the new work item's id and loads with
		/// GetWorkItem.
		/// </summary>
		public abstract string ReassignWorkItem(string workItemId, string newResourceId);
		/// <summary>
		/// Backs the WorkItem.Readed setter.
		/// </summary>
		public abstract void SetWorkItemReadedStatus(string workItemId, bool readed);
		public abstract void SetWfDataFieldValues(string assignmentId, object[] dataFieldValues,string businessObjId, string businessObjName);
		public abstract bool IsProcessBind(string businessObjId);
		public abstract string GetOperate(string assignmentId);
		public abstract string GetBusinessObjectId(string assignmentId);
        #endregion

        #region XPDL操作,包括加载,读取内容并反序列化为对象(XPDL Select)

        public abstract ProcessDefinitionCollection LoadXpdlDocument(System.Xml.XmlDocument xmlDoc);
		public abstract ProcessDefinitionCollection LoadXpdlDocument(string xmlDocString);
		
        /// <summary>
        /// 把XML字符串解析为XPDL包对象,并添加到RepositoryTemp库中,用于有错误产生的解析XML操作
        /// </summary>
        /// <param name="xmlDocString"></param>
        /// <param name="errmessage">若加载XML时出错,返回具体错误信息</param>
        /// <returns></returns>
        public abstract ProcessDefinitionCollection LoadXpdlDocument(string xmlDocString, out string errmessage, out string stackTrace);

        public abstract void UnloadXpdlDocument(string xmlDocString);
		public abstract void UnloadXpdlDocument(System.Xml.XmlDocument xmlDoc);
		public abstract bool DeleteXpdlDocument(string docId, out string errorMsg);
		public abstract string GetXpdlDocumentContent(string docId);
		public abstract string GetXpdlDocumentContentByProcInstId(string procInstId);
        #endregion

        #region 流程上下文操作(ProcInst Context )
        /// <summary>
        /// The context is an untyped Hashtable; the item-level getter and setter below address one
        /// entry by itemName.
        /// </summary>
        public abstract void SetProcessInstanceContext(string procInstId, Hashtable context);
		public abstract Hashtable GetProcessInstanceContext(string procInstId);
		public abstract object GetProcessInstanceContextItemValue(string procInstId, string itemName);
		public abstract void SetProcessInstanceContextItemValue(string procInstId, string itemName, object itemValue);
        #endregion

        #region 节点实例运转控制(ActivityInst-ToolActivity Running/Timinate/Suspend/Resume/Abort...)
        /// <summary>
        /// Takes the target state as a string, matching ChangeProcessInstanceState.
        /// </summary>
        public abstract void ChangeActivityInstanceState(string activityInstId, string state);
		public abstract void CompleteActivityInstance(string activityInstId);
		public abstract void AbortActivityInstance(string activityInstId);
		public abstract void TerminateActivityInstance(string activityInstId);
		public abstract void SuspendActivityInstance(string activityInstId);
		public abstract void ResumeActivityInstance(string activityInstId);
        #endregion

        #region 节点分配Assign(ActivtyInst Assign )
        /// <summary>
        /// 将active节点下分配给resourceId处理
        /// </summary>
        /// <param name="activityInstId">流程节点ID</param>
        /// <param name="resourceId">处理ID</param>
        /// <returns>返回该流程的WorkItem对象</returns>
        public abstract WorkItem Assign(string activityInstId, string resourceId);
        #endregion

        #region Event Audit Select
        public abstract DataTable GetIncomingActivityInstance(string activityInstId);
		public abstract DataTable GetEventAuditDataAll();
		/// <summary>
		/// One overload caps the number of rows with maxReturn, the other pages with startIndex and
		/// itemCount.
		/// </summary>
		public abstract DataTable GetEventAuditDataAll(int maxReturn);
		public abstract DataTable GetEventAuditDataAll(int startIndex, int itemCount);
		public abstract DataTable GetEventAuditDataByProcInst(string procInstId);
		public abstract DataTable GetEventAuditDataByActivityInst(string activityId);
		public abstract void ClearEventAudit(); 
        #endregion

        #region 内部数据的序列化与反序列化
        /// <summary>
        /// Paired conversions between an object and a byte array; the format is left to the
        /// subclass.
        /// </summary>
        public abstract byte[] SerializedData(object data);
		public abstract object DeserializedData(byte[] value);
        #endregion

        #region 判断流程是否可以启动
        /// <summary>
        /// 判断流程是否可以启动
        /// </summary>
        /// <param name="initiatorId">流程发起者ID</param>
        /// <param name="processId">流程定义唯一ID</param>
        /// <param name="activityName">出错返回活动名称</param>
        /// <returns></returns>
        public abstract bool ProcessCanRun(string initiatorId, string processId, out string activityName); 
        #endregion
        #endregion

        #region WFClient类中的实现私有方法
        #region WFClient根据指定的获取方式得到Client
        /// <summary>
        /// 根据指定的获取方式得到Client
        /// </summary>
        /// <param name="invokeType"></param>
        /// <returns></returns>
        public static WfClient GetClient(InvokeType invokeType)
        {
            // Assembly and any value not listed share the static _assemblyClient, created on the
            // first such request; Remoting and WebService throw each time.
            switch (invokeType)
            {
                case InvokeType.Assembly:
                    if (_assemblyClient == null)
                    {
                        _assemblyClient = new WfAssemblyClient();
                    }
                    return _assemblyClient;

                case InvokeType.Remoting:
                    throw new Exception("NOT SUPPORT");

                case InvokeType.WebService:
                    throw new Exception("NOT SUPPORT");

                default:
                    if (_assemblyClient == null)
                    {
                        _assemblyClient = new WfAssemblyClient();
                    }
                    return _assemblyClient;
            }
        } 
        #endregion
        #endregion

        #region 流程模版中，需要特别注意的方法
        
        /// <summary>
        /// 通过流程ID得到流程对象数据
        /// </summary>
        /// <param name="processId">流程ID</param>
        /// <returns>流程对象</returns>
        public abstract Kingdee.Erp.Base.Workflow.Model.Process GetProcess(string processId);


        /// <summary>
        /// 得到所有可分配给用户的节点（通过调用节点对应的角色，再得到角色下的所有用户）
        /// </summary>
        /// <param name="wfprocess">流程实例</param>
        /// <param name="activityDef">具体节点定义</param>
        /// <param name="participantDefListAll">此流程定义下所有的人员信息</param>
        /// <returns>返回的所有用户部分属性</returns>
        public abstract Kingdee.Erp.Base.Workflow.Model.ParticipantCollection GetParticipant(Kingdee.Erp.Base.Workflow.Enactment.WfProcess wfprocess
           , Kingdee.Erp.Base.Workflow.Model.Activity activityDef, Kingdee.Erp.Base.Workflow.Model.ParticipantCollection participantDefListAll);


        /// <summary>
        /// 通过流程ID得到流程所有节点的集合
        /// </summary>
        /// <param name="processId">流程ID</param>
        /// <returns>流程对象的所有节点集合</returns>
        public abstract ArrayList GetActivityList(string processId);


        /// <summary>
        /// 通过流程对象得到流程所有节点的集合
        /// </summary>
        /// <param name="process">流程对象</param>
        /// <returns>流程对象的所有节点集合</returns>
        public abstract ArrayList GetActivityList(Kingdee.Erp.Base.Workflow.Model.Process process);


        /// <summary>
        /// 根据流程ID得到流程发起后，出发的第一个可以操作的节点类型
        /// </summary>
        /// <param name="processId"></param>
        /// <param name="activityDef"></param>
        /// <returns></returns>
        public abstract Kingdee.Erp.Base.Workflow.Model.SplitType GetFirstToolActivityOutMode(string processId, out Kingdee.Erp.Base.Workflow.Model.Activity activityDef);

        #endregion

        #region 清除客户端的缓存方法

        #region 清除指定流程的缓存
        /// <summary>
        /// 清除指定ID流程的缓存，调用场景为流程定义在服务端更改
        /// </summary>
        /// <param name="assignmentId"></param>
        public abstract void ClearAssignmentCache(string assignmentId); 
        #endregion

        #region 清除流程指定节点的缓存
        /// <summary>
        /// 清除流程指定节点的缓存，调用场景为流程运行期间，客户端更改服务端的流程节点定义时
        /// </summary>
        /// <param name="activityId"></param>
        public abstract void ClearActivityCache(string activityId); 
        #endregion
        #endregion
    }
}
