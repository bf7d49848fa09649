/*
 * Declares the operations a workflow client offers: loading XPDL documents into process
 * definitions, looking up definitions, creating and driving process instances and their context
 * data, listing activity instances and work items, completing assignments and reading the event
 * audit. Definitions, process instances, activity instances and work items each come in an
 * unfiltered listing, a listing paged by start index and item count, and a separate count method.
 * Objects are addressed by string ids, and definitions also by a document hash code with a process
 * id.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Xml;

    public interface IClient
    {
        ProcessDefinitionCollection LoadXpdlDocument(XmlDocument xmlDoc);
        ProcessDefinitionCollection LoadXpdlDocument(string xmlDocString);
        /// <summary>
        /// This overload also hands back an error message and a stack trace through out parameters.
        /// </summary>
        ProcessDefinitionCollection LoadXpdlDocument(string xmlDocString, out string errmessage, out string stackTrace);
        void UnloadXpdlDocument(XmlDocument xmlDoc);
        void UnloadXpdlDocument(string xmlDocString);
        /// <summary>
        /// Reports success as a bool, with any error text in errorMsg.
        /// </summary>
        bool DeleteXpdlDocument(string docId, out string errorMsg);

        /// <summary>
        /// A definition is found either by package id plus process id or by one unique id.
        /// </summary>
        ProcessDefinition GetProcessDefinition(string packageId, string processDefId);
        ProcessDefinition GetProcessDefinition(string processDefUniqueId);
        ProcessDefinitionCollection GetProcessDefinitionsList(int startIndex, int itemCount);
        int GetProcessDefinitionsListCount();
        ProcessDefinitionCollection GetProcessDefinitionsList();
        string GetXpdlDocumentContent(string docId);
        string GetXpdlDocumentContentByProcInstId(string procInstId);
        ArrayList GetProcessInstancesList();
        /// <summary>
        /// Identifies the definition by document hash code plus process definition id rather than
        /// by package.
        /// </summary>
        ArrayList GetProcessInstancesListByProcDefInfo(int docHashCode, string processDefId);
        int GetProcessInstancesListCount();
        ArrayList GetProcessInstancesList(int startIndex, int itemCount);
        ProcessInstance GetProcessInstance(string processInstId);
        ProcessInstance GetProcessInstanceByParentActivityId(string parentActivityId);
        /// <summary>
        /// The process to instantiate can be named by package id, by document hash code, or by
        /// process id alone.
        /// </summary>
        ProcessInstance CreateProcessInstance(string packageId, string processId);
        ProcessInstance CreateProcessInstance(int docHashCode, string processId);
        ProcessInstance CreateProcessInstance(string processId);
        string GetParentProcessId(string processId);
        void SetProcessInstanceInitiator(string procInstId, string initiatorId, string initiatorName);
        string GetProcessInstanceStatusByAssignmentID(string assignmentId);
        /// <summary>
        /// Context is a Hashtable keyed by item name; it can be set or read whole, or one item at a
        /// time as object values.
        /// </summary>
        void SetProcessInstanceContext(string procInstId, Hashtable context);
        Hashtable GetProcessInstanceContext(string procInstId);
        object GetProcessInstanceContextItemValue(string procInstId, string itemName);
        void SetProcessInstanceContextItemValue(string procInstId, string itemName, object itemValue);

        ActivityDefinitionCollection GetActivityDefinitionsList(int docHashCode, string processDefId);
        ActivityDefinitionCollection GetActivityDefinitionsList(string processDefUniqueId);
        ActivityDefState[] GetActivityDefArray(string procInstId);
        ActivityInstance GetActivityInstance(string activityInstId);
        ActivityInstanceCollection GetActivityInstancesList(string procInstId);
        ActivityInstanceCollection GetActivityInstancesList();
        int GetActivityInstancesListCount();
        ActivityInstanceCollection GetActivityInstancesList(int startIndex, int itemCount);
        ActivityInstanceCollection GetActivityInstancesListInState(string procInstId, string state);
        /// <summary>
        /// These return instance listings as a DataTable rather than a typed collection.
        /// </summary>
        DataTable GetActivityInstancesListData();
        DataTable GetActivityInstancesListData(string procInstId);

        WorkItem GetWorkItem(string workItemId);
        WorkItem[] GetWorkItemListByResources(string[] resourceIds, DateTime time);
        WorkItem[] GetWorkItemListByResource(string resourceId);
        /// <summary>
        /// Narrows a resource's work items to one AssignmentStatus.
        /// </summary>
        WorkItem[] GetWorkItemListByResource(string resourceId, AssignmentStatus status);
        WorkItem[] GetWorkItemListByResourceName(string resourceName);
        WorkItem[] GetWorkItemListByProcInst(string procInstId);
        WorkItem[] GetWorkItemListByActivityInst(string activityInstId);
        WorkItem[] GetWorkItemList();
        WorkItem[] GetWorkItemList(int startIndex, int itemCount);
        int GetWorkItemListCount();
        WorkItem[] GetWorkItemList(string procInstId, string resourceId);

        /// <summary>
        /// Lifecycle operations take the instance id; the ChangeState methods take the target state
        /// as a string, not an enum.
        /// </summary>
        void DeleteProcessInstance(string procInstId);
        void StartProcessInstance(string processInstId);
        void SuspendProcessInstance(string processInstId);
        void TiminateProcessInstance(string processInstId);
        void AbortProcessInstance(string processInstId);
        void ChangeProcessInstanceState(string processInstanceId, string state);
        void ChangeActivityInstanceState(string activityInstId, string state);
        void CompleteActivityInstance(string activityInstId);

        /// <summary>
        /// Completion may carry an array of business object ids.
        /// </summary>
        void CompleteAssignment(string assignmentId, string[] businessObjId);
        void CompleteAssignment(string assignmentId);
        string ReassignWorkItem(string workItemId, string newResourceId);
        void SetWorkItemReadedStatus(string workItemId, bool readed);
        /// <summary>
        /// Field values are passed positionally as an object array, together with the business
        /// object's id and name.
        /// </summary>
        void SetWfDataFieldValues(string assignmentId, object[] dataFieldValues, string businessObjId, string businessObjName);

        DataTable GetEventAuditDataAll();
        /// <summary>
        /// Audit rows can be read all at once, capped by maxReturn, or paged.
        /// </summary>
        DataTable GetEventAuditDataAll(int maxReturn);
        DataTable GetEventAuditDataAll(int startIndex, int itemCount);
        DataTable GetEventAuditDataByProcInst(string procInstId);
        DataTable GetEventAuditDataByActivityInst(string activityId);
        void ClearEventAudit();

        bool IsProcessBind(string businessObjId);
        /// <summary>
        /// Converts between an object and a byte array; the two methods are counterparts.
        /// </summary>
        byte[] SerializedData(object data);
        object DeserializedData(byte[] value);
    }
}
