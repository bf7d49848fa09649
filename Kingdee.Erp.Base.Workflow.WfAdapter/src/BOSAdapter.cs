/*
 * Defines the contract that the workflow engine uses to reach the business platform. It covers
 * invoking business-object methods and reading their fields, and it fetches package and operation
 * XML. It resolves people by id, relation, position, organisation or job, and it handles pushing,
 * sending and deleting messages. It also covers assignment and process-completion callbacks and
 * expression evaluation. Callers get a concrete instance through GetAdapter, which lazily creates
 * one BOSAssemblyAdapter and hands that same object to every caller. The two employee-lookup
 * methods are virtual and return empty strings unless a subclass overrides them; every other
 * operation is abstract.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow.Common;


namespace Kingdee.Erp.Base.Workflow.WfAdapter
{
    /// <summary>
    ///  工作流连接BOS的适配器
    /// </summary>
    public abstract class BOSAdapter : IAdapter
    {
        #region Fields

        /// <summary>
        /// Holds the single adapter that GetAdapter returns. It is only assigned while null, so the
        /// first instance created is kept and shared from then on.
        /// </summary>
        private static BOSAdapter _assemblyAdapter;

        private KDConnectionInfo _connInfo;
        #endregion

        #region Constructors

        protected BOSAdapter()
        {
        }

        #endregion

        #region Methods

        public abstract object[] InvokeBusinessObjMethod(InvokedBussinessObjectInfo businessInfo);
        public abstract object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo);
        public abstract string GetOCMFieldsXmlStringByName(string objectName);
        public abstract object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo, object businessObject);
        /// <summary>
        /// This overload looks up a business object by name and id. Besides the field values, it
        /// reports the table name and primary id through out parameters, which every implementation
        /// must assign.
        /// </summary>
        public abstract object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo, string bizObjName, string bizObjId, out string tabName, out string primaryId);
        public abstract FieldInfo[] GetBusinessObjFieldListById(string objectId);

        public abstract FieldInfo[] GetBusinessObjFieldListByName(string objectName, string cultureName);

        public abstract string GetPackagesXmlString(bool bCache);

        public abstract string GetOperateXmlStringById(string operateId, bool bCache);

        public abstract object GetBusinessObjProperty(object businessObject, string propName);


        public abstract Person GetPerson(string resourceId);

        public abstract Person[] GetRelationTargetPersonList(string refEmployeeId, string relationType);
        public abstract Person[] GetRelationTargetPersonListByPos(string refPosId, string relationType);

        public abstract Person[] GetPositionHolders(string positionId);

        public abstract Person[] GetOrgMembers(string orgUnitId, bool includeSubMember);

        public abstract Person[] GetOrgPrincipal(string orgUnitId);

        public abstract string GetOrgIdOfEmployee(string employeeId);

        public abstract string GetOrgNameOfEmployee(string employeeId);

        public abstract Person[] GetPersonByJob(String jobId);

        /// <summary>
        /// Default for adapters that cannot resolve a handler. C# requires out parameters to be
        /// assigned before returning, so both are set to empty strings and an empty id is returned;
        /// subclasses override this to supply real data.
        /// </summary>
        public virtual string GetHandlerEmployee(String processId, String bizObjId, out string employeeUnitName, out string employeePositionName)
        {
            employeeUnitName = "";
            employeePositionName = "";

            return "";
        }

        /// <summary>
        /// Default that only satisfies the out-parameter rule: employee, unit and position names
        /// all come back empty unless a subclass overrides the method.
        /// </summary>
        public virtual void GetEmployeeInfo(string userId, out string employeeName, out string orgUnitName, out string positionName)
        {
            employeeName = "";
            orgUnitName = "";
            positionName = "";
        }


        /// <summary>
        /// Maps each of the four supported server types one-to-one onto the DB enumeration. Any
        /// other value throws a plain Exception with no message, so there is no fallback database
        /// type.
        /// </summary>
        private static DB ConvertDBType(DbServerType serverType)
        {
            switch (serverType)
            {
                case DbServerType.MsSql:
                    return DB.Mssql;
                case DbServerType.MySql:
                    return DB.Mysql;
                case DbServerType.Oracle:
                    return DB.Oracle;
                case DbServerType.Postgresql:
                    return DB.Pgsql;
                default:
                    throw new Exception();
            }
        }

        public abstract void PushMessage(String messageId, String senderId, string receiverId, int priority, string subject,
                                         string url, string desc, int sourceStatus, DateTime receiveDate);
        public abstract void DeleteMessages(string sourceIds);
        public abstract void SendMessage(String receiverId, string subject, string content, int priority);

        public abstract void OnChangeAssignmentStatus(String assignmentId, int assignmentStatus);

        public abstract void HandleServiceData(String processId, string bizObjId, bool bPassed, string initiatorId);

        public abstract void HandleServiceDataOnTerminate(String processId, string bizObjId, string initiatorId);

        public abstract bool ExpressionCheck(string sExpression, Hashtable listParams);

        public abstract object Eval(string expression, Hashtable context);

        #endregion


        /// <summary>
        /// Every InvokeType, Assembly or otherwise, resolves to the same lazily created
        /// BOSAssemblyAdapter. For example, GetAdapter(InvokeType.Assembly) followed by a call with
        /// any other value returns the identical object, so any state it holds is shared by all
        /// callers.
        /// </summary>
        public static BOSAdapter GetAdapter(InvokeType invokeType)
        {
            switch (invokeType)
            {
                case InvokeType.Assembly:
                    if (_assemblyAdapter == null)
                    {
                        _assemblyAdapter = new BOSAssemblyAdapter();
                    }
                    return _assemblyAdapter;
                default:
                    if (_assemblyAdapter == null)
                    {
                        _assemblyAdapter = new BOSAssemblyAdapter();
                    }
                    return _assemblyAdapter;
            }
        }

        /// <summary>
        /// Each read builds a new connection info through WorkflowRuntime.MakeKDConnectionInfo
        /// instead of returning a cached object, so consecutive reads can yield different
        /// instances.
        /// </summary>
        public KDConnectionInfo ConnectionInfo
        {
            get
            {
                return WorkflowRuntime.MakeKDConnectionInfo();
            }
            set
            {
                _connInfo = value;
            }
        }
        /// <summary>
        /// 检查在某个环节办理的某人对某单据是否发消息
        /// </summary>
        /// <param name="processInstId">流程ID</param>
        /// <param name="activityDefId">环节ID</param>
        /// <param name="recieverID">信息接受者的工作流用户ID</param>
        /// <param name="assignmentID">工作项ID,可能为空</param>
        /// <returns>true表发过，false表没发过</returns>
        public abstract bool HasSentMessageForOneBizObject(string processInstId, string activityDefId, string recieverID, string assignmentID);

        /// <summary>
        /// 获取与信息关联的，人工处理的工作流活动实例ID
        /// </summary>
        /// <param name="msgID">信息包ID</param>
        /// <returns>人工处理的工作流活动实例ID</returns>
        public abstract DataTable GetAssignmentForOneBizObject(string msgID);
        public abstract string GetUserID(string empID);
    }
}
