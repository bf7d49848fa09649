using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow.Common;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

// The workflow runtime keeps its adapter and database setting in static fields: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Workflow.Tests
{
    /// <summary>
    /// Points the workflow runtime at the PostgreSQL database that scripts/test.sh starts
    /// (scripts/db.sh, HR_DB_CONNECTION), and hands it the organisation of the tests' processes.
    /// The engine tests hand in this adapter (a fixed organisation); BusinessFormProcessTests run with
    /// the HR adapter (BOSAssemblyAdapter, part 004) that WfClientManager hands in.
    /// </summary>
    internal static class WorkflowDatabase
    {
        public static TestAdapter Connect()
        {
            WorkflowRuntime.DbSetting = new DefaultDbSetting(ConnectionString(), DbServerType.SqlServer);
            TestAdapter adapter = new TestAdapter();
            WorkflowRuntime.Adapter = adapter;
            return adapter;
        }

        /// <summary>
        /// The session's connection of the given user, as the pages run: the facade's DbUtils reads the connection from the
        /// thread's slot (as WebDbSetting does) and the runtime gets the connection; WfClientManager hands in the HR adapter.
        /// </summary>
        public static KDConnectionInfo ConnectAs(string userId, string userName)
        {
            string cs = ConnectionString();
            System.Threading.Thread.SetData(System.Threading.Thread.GetNamedDataSlot("ConnectionString"), cs);
            KDConnectionInfo connInfo = new KDConnectionInfo
            {
                ConnectionString = cs, UserID = userId, UserName = userName,
                RepositoryConnInfo = new KDConnectionInfo { ConnectionString = cs }
            };
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);
            return connInfo;
        }

        /// <summary>An employee in a post of his own (the HR adapter resolves an employee participant by it).</summary>
        public static Guid AddEmployee(string name)
        {
            Guid emp = Guid.NewGuid();
            DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Code, Name, Status) VALUES (?, ?, ?, 1)",
                DbUtils.MakeGuidInParam("EM_ID", emp), DbUtils.MakeNVarCharInParam("Code", emp.ToString().Substring(0, 8), 50),
                DbUtils.MakeNVarCharInParam("Name", name, 50));
            DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (EmID, PositionID, IsPrimary) VALUES (?, ?, 1)",
                DbUtils.MakeGuidInParam("EmID", emp), DbUtils.MakeGuidInParam("PositionID", Guid.NewGuid()));
            return emp;
        }

        /// <summary>The employee's user account: the participant that his work items name.</summary>
        public static void AddUser(Guid userId, Guid employee)
        {
            DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, FEmpID) VALUES (?, ?, ?)", DbUtils.MakeGuidInParam("ID", userId),
                DbUtils.MakeNVarCharInParam("Account", employee.ToString().Substring(0, 8), 50), DbUtils.MakeGuidInParam("FEmpID", employee));
        }

        private static string ConnectionString()
        {
            string cs = Environment.GetEnvironmentVariable("HR_DB_CONNECTION");
            if (string.IsNullOrEmpty(cs))
                throw new InvalidOperationException("HR_DB_CONNECTION is not set: run the tests with scripts/test.sh, which starts the database.");
            return cs;
        }
    }

    /// <summary>The people of the tests' organisation; messages are kept to be looked at.</summary>
    internal class TestAdapter : IAdapter
    {
        public readonly Dictionary<string, string> People = new Dictionary<string, string>
        {
            { "emp-clerk", "Clerk" }, { "emp-manager", "Manager" }, { "emp-director", "Director" }
        };

        public readonly List<string> PushedTo = new List<string>();

        /// <summary>The receivers of the messages sent (SendMessage), e.g. when a process ends.</summary>
        public readonly List<string> SentTo = new List<string>();

        public Person GetPerson(string resourceId)
        {
            string name;
            return People.TryGetValue(resourceId, out name) ? new Person(resourceId, name, null, null, null) : null;
        }

        public void PushMessage(string messageId, string senderId, string receiverId, int priority, string subject, string url, string desc, int sourceStatus, DateTime receiveDate)
        {
            PushedTo.Add(receiverId);
        }

        public void SendMessage(string receiverId, string subject, string content, int priority) { SentTo.Add(receiverId); }
        public void OnChangeAssignmentStatus(string assignmentId, int assignmentStatus) { }
        public void DeleteMessages(string sourceIds) { }

        public object[] InvokeBusinessObjMethod(InvokedBussinessObjectInfo businessInfo) { throw new NotSupportedException(); }
        public object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo) { throw new NotSupportedException(); }
        public object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo, object businessObject) { throw new NotSupportedException(); }
        public object[] GetBusinessObjFieldValue(InvokedBussinessObjectInfo businessInfo, string bizObjName, string bizObjId, out string tabName, out string primaryId) { throw new NotSupportedException(); }
        public FieldInfo[] GetBusinessObjFieldListById(string objectId) { throw new NotSupportedException(); }
        public FieldInfo[] GetBusinessObjFieldListByName(string objectName, string cultureName) { throw new NotSupportedException(); }
        public string GetOCMFieldsXmlStringByName(string objectName) { throw new NotSupportedException(); }
        public string GetPackagesXmlString(bool bCache) { throw new NotSupportedException(); }
        public string GetOperateXmlStringById(string operateId, bool bCache) { throw new NotSupportedException(); }
        public object GetBusinessObjProperty(object businessObject, string propName) { throw new NotSupportedException(); }
        public Person[] GetRelationTargetPersonList(string refEmployeeId, string relationType) { throw new NotSupportedException(); }
        public Person[] GetRelationTargetPersonListByPos(string refPosId, string relationType) { throw new NotSupportedException(); }
        public Person[] GetPersonByJob(string jobId) { throw new NotSupportedException(); }
        public Person[] GetPositionHolders(string positionId) { throw new NotSupportedException(); }
        public Person[] GetOrgMembers(string orgUnitId, bool includeSubMember) { throw new NotSupportedException(); }
        public Person[] GetOrgPrincipal(string orgUnitId) { throw new NotSupportedException(); }
        public string GetOrgIdOfEmployee(string employeeId) { throw new NotSupportedException(); }
        public string GetOrgNameOfEmployee(string employeeId) { throw new NotSupportedException(); }
        public void HandleServiceData(string processId, string bizObjId, bool bPassed, string initiatorId) { }
        public void HandleServiceDataOnTerminate(string processId, string bizObjId, string initiatorId) { }
        public string GetHandlerEmployee(string processId, string bizObjId, out string employeeUnitName, out string employeePositionName) { employeeUnitName = employeePositionName = ""; return ""; }
        public bool ExpressionCheck(string sExpression, Hashtable listParams) { throw new NotSupportedException(); }
        public object Eval(string expression, Hashtable context) { throw new NotSupportedException(); }
        public void GetEmployeeInfo(string userId, out string employeeName, out string orgUnitName, out string positionName) { employeeName = orgUnitName = positionName = ""; }
        public bool HasSentMessageForOneBizObject(string processInstId, string activityDefId, string recieverID, string assignmentID) { throw new NotSupportedException(); }
        public string GetUserID(string empID) { throw new NotSupportedException(); }
    }
}
