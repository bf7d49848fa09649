/*
 * Wraps workflow process definitions, process instances, activity definitions, activity instances
 * and transitions as client-side objects, plus a few plain info classes whose public fields carry
 * the same data. Each wrapper copies its descriptive fields once at construction, from an info
 * object, a DataRow with F-prefixed column names, or an Enactment.WfProcess, and its getters
 * return that snapshot. Any operation or related-object lookup is passed on to the owning WfClient
 * or IClient with the stored key, so nothing fetched that way is cached. The wrappers link to one
 * another only by ids: an activity instance finds its process instance through ProcessInstanceId,
 * and a process instance finds its definition through package id and process definition id. The
 * wrappers' constructors are internal, except TransitionDefinition's, so other callers get them
 * from the client.
 */
using System;
using System.Data;
using System.Collections;



using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.Client
{
    /// <summary>
    /// Plain field bag for one transition; TransitionDefinition keeps a reference to it and reads
    /// TransitionId and Name from it on each access.
    /// </summary>
    public class TransitionDefInfo
    {
        public string TransitionId;//键
        public string Name;//名称
        public string ParentProcessId;//父流程ID
        public string Desciption;//描述
        public string FromActivityId;//发起活动
        public string ToActivityId;//到达活动
        public ConditionInfo Condition;
    }
    /// <summary>
    /// Plain field bag that the ProcessInstance(WfClient, ProcessInstInfo) constructor copies field
    /// by field into its snapshot.
    /// </summary>
    public class ProcessInstInfo
    {
        public string Key;//流程实例键，全局唯一
        public string Name;//流程实例名
        public string State;//当前状态
        public DateTime LastStateTime;
        public DateTime CreationTime;//流程实例创建时间
        public string ProcessDefId;//流程键，例如approval
        public string ProcessDefName;//流程名，例如 "会签" 一个package中定义的流程名应该是唯一的
        public string PackageId;//包键，例如oa.email.sample一个system下不应有相同的包键
        public string PackageName;//包名,例如"费用报销"在所有包中不应有相同的名称（但数据库中没有建此约束）
        /// <summary>
        /// A null or empty value here becomes a ProcessInstance whose ParentActivityInstance
        /// returns null.
        /// </summary>
        public string ParentActivityKey;
        public string InitiatorId;//发起人Id
        public string InitiatorName;//发起人姓名
    }
    /// <summary>
    /// Snapshot of one activity instance, built from an ActivityInstInfo or a DataRow. Read-only
    /// properties return the values copied at construction. Actions and related-object properties
    /// call the WfClient with _id.
    /// </summary>
    public class ActivityInstance
    {
        /// <summary>
        /// Required by both constructors; every action and lookup goes through it via the WfClient
        /// property.
        /// </summary>
        private WfClient _client;

        #region Infomation
        private string _id;
        private string _name;
        private string _activityDefinitionId;
        private string _activityDefinitionName;
        private string _processInstanceId;
        private string _processDefinitionId;
        private string _processDefinitionName;
        private string _processDefinitionInnerVersion;
        private string _processInstanceInitiatorId;
        private string _processInstanceInitiatorName;
        private DateTime _processInstanceCreationTime;
        private string _packageId;
        private string _packageName;
        private string _state;
        private DateTime _completedTime;
        private DateTime _creationTime;
        private DateTime _lastStateTime;
        private string _pageUrl;
        #endregion

        /// <summary>
        /// Copies each ActivityInstInfo field into the matching private field; client and info must
        /// both be non-null or ArgumentNullException is thrown before anything is assigned.
        /// </summary>
        internal ActivityInstance(WfClient client, ActivityInstInfo info)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            _client = client;
            _id = info.Key;
            _name = info.Name;

            _activityDefinitionId = info.ActivityDefId;
            _activityDefinitionName = info.ActivityDefName;
            _creationTime = info.CreationTime;
            _lastStateTime = info.LastStateTime;
            _packageId = info.PackageId;
            _packageName = info.PackageName;
            _pageUrl = info.PageUrl;
            _processDefinitionId = info.ProcessDefId;
            _processDefinitionInnerVersion = info.ProcessDefInnerVersion;
            _processDefinitionName = info.ProcessDefName;
            _processInstanceCreationTime = info.ProcessCreationTime;
            _processInstanceId = info.ProcessInstId;
            _processInstanceInitiatorId = info.ProcessInitiatorId;
            _processInstanceInitiatorName = info.ProcessInitiatorName;
            _state = info.State;
        }

        /// <summary>
        /// Reads each field from a DataRow column by name, for example FKey into _id and
        /// FProcessVersion into _processDefinitionInnerVersion; the null checks come first so a
        /// missing row fails with ArgumentNullException rather than inside DbUtils.
        /// </summary>
        internal ActivityInstance(WfClient client, DataRow data)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            _client = client;

            DbUtils.GetValue(data, "FKey", out _id);
            DbUtils.GetValue(data, "FName", out _name);
            DbUtils.GetValue(data, "FState", out _state);
            DbUtils.GetValue(data, "FLastStateTime", out _lastStateTime);
            DbUtils.GetValue(data, "FProcessInstId", out _processInstanceId);
            DbUtils.GetValue(data, "FActivityDefId", out _activityDefinitionId);
            DbUtils.GetValue(data, "FProcessDefId", out _processDefinitionId);
            DbUtils.GetValue(data, "FPackageId", out _packageId);
            DbUtils.GetValue(data, "FProcessDefName", out _processDefinitionName);
            DbUtils.GetValue(data, "FActivityDefName", out _activityDefinitionName);
            DbUtils.GetValue(data, "FPackageName", out _packageName);
            DbUtils.GetValue(data, "FPageUrl", out _pageUrl);
            DbUtils.GetValue(data, "FCreationTime", out _creationTime);
            DbUtils.GetValue(data, "FProcessVersion", out _processDefinitionInnerVersion);
            DbUtils.GetValue(data, "FInitiatorId", out _processInstanceInitiatorId);
            DbUtils.GetValue(data, "FInitiatorName", out _processInstanceInitiatorName);
            DbUtils.GetValue(data, "FProcessCreationTime", out _processInstanceCreationTime);
            // FCompleteDateTime is read only on this DataRow path; the ActivityInstInfo
            // constructor does not assign _completedTime.
            DbUtils.GetValue(data, "FCompleteDateTime", out _completedTime);
        }

        #region
        /// <summary>
        /// The instance key passed to every WfClient call made by this class.
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                throw new Exception("TODO");
            }
        }

        public string ActivityDefinitionId
        {
            get
            {
                return _activityDefinitionId;
            }
        }

        public string ActivityDefinitionName
        {
            get
            {
                return _activityDefinitionName;
            }
        }

        public string ProcessInstanceId
        {
            get
            {
                return _processInstanceId;
            }
        }

        public string ProcessDefinitionId
        {
            get
            {
                return _processDefinitionId;
            }
        }

        public string ProcessDefinitionName
        {
            get
            {
                return _processDefinitionName;
            }
        }

        public string ProcessDefinitionInnerVersion
        {
            get
            {
                return _processDefinitionInnerVersion;
            }
        }

        public string ProcessInstanceInitiatorId
        {
            get
            {
                return _processInstanceInitiatorId;
            }
        }

        public string ProcessInstanceInitiatorName
        {
            get
            {
                return _processInstanceInitiatorName;
            }
        }

        public DateTime ProcessInstanceCreationTime
        {
            get
            {
                return _processInstanceCreationTime;
            }
        }

        public string PackageId
        {
            get
            {
                return _packageId;
            }
        }

        public string PackageName
        {
            get
            {
                return _packageName;
            }
        }

        /// <summary>
        /// Setting calls WfClient.ChangeActivityInstanceState with the new value and only then
        /// updates the cached _state, so if that call throws, the getter keeps returning the old
        /// state.
        /// </summary>
        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                WfClient.ChangeActivityInstanceState(_id, value);
                _state = value;
            }
        }

        public DateTime CreationTime
        {
            get
            {
                return _creationTime;
            }
        }

        public DateTime CompletedTime
        {
            get
            {
                return _completedTime;
            }
        }

        /// <summary>
        /// Maps the cached state string to a display label; matching goes through ToLower, so
        /// "Open.Running" and "open.running" both reach the running case.
        /// </summary>
        public string StateName
        {
            get
            {
                string result = "";
                switch (_state.ToLower())
                {
                    case "open.not_running.not_started":
                        // Each case passes a fixed Chinese label and a resource key to
                        // WorkflowRuntime.FormatResourceString and returns what it gives back.
                        result = WorkflowRuntime.FormatResourceString("未启动", "011002024233");
                        break;
                    case "open.not_running.suspended":
                        result = WorkflowRuntime.FormatResourceString("已挂起", "011002024234");
                        break;
                    case "open.running":
                        result = WorkflowRuntime.FormatResourceString("运行中", "011002024235");
                        break;
                    case "closed.completed":
                        result = WorkflowRuntime.FormatResourceString("已完成", "011002024236");
                        break;
                    case "closed.aborted":
                        result = WorkflowRuntime.FormatResourceString("已结束", "011002024237");
                        break;
                    case "closed.terminated":
                        result = WorkflowRuntime.FormatResourceString("已终止", "011002024238");
                        break;
                    // Any state outside the six listed ones, including one with a typo or an extra
                    // segment, yields the literal text "error state" instead of throwing.
                    default:
                        result = "error state";
                        break;
                }
                return result;
            }
        }

        public DateTime LastStateTime
        {
            get
            {
                return _lastStateTime;
            }
            set
            {
                throw new Exception("TODO");

            }
        }

        public string PageUrl
        {
            get
            {
                return _pageUrl;
            }
        }

        #endregion

        public WfClient WfClient
        {
            get
            {
                return _client;
            }
        }

        /// <summary>
        /// Calls WfClient.GetActivityDefinition with the stored process and activity definition ids
        /// on every read; nothing is cached.
        /// </summary>
        public ActivityDefinition Definition
        {
            get
            {
                return WfClient.GetActivityDefinition(_processDefinitionId, _activityDefinitionId);
            }
        }

        /// <summary>
        /// Looked up afresh by _processInstanceId on each access, so repeated reads may return
        /// different objects.
        /// </summary>
        public ProcessInstance ProcessInstance
        {
            get
            {
                return WfClient.GetProcessInstance(_processInstanceId);
            }
        }

        /// <summary>
        /// Complete, Abort, Terminate, Suspend and Resume only forward _id to WfClient; none of
        /// them touches _state, so State and StateName on this object keep the earlier value until
        /// a new ActivityInstance is fetched.
        /// </summary>
        public void Complete()
        {
            WfClient.CompleteActivityInstance(_id);
        }
        public void Abort()
        {
            WfClient.AbortActivityInstance(_id);
        }
        public void Terminate()
        {
            WfClient.TerminateActivityInstance(_id);
        }
        public void Suspend()
        {
            WfClient.SuspendActivityInstance(_id);
        }
        public void Resume()
        {
            WfClient.ResumeActivityInstance(_id);
        }

        /// <summary>
        /// Asks WfClient to assign this activity instance to the given resource id and returns the
        /// WorkItem it creates.
        /// </summary>
        public WorkItem Assign(string resourceId)
        {
            return WfClient.Assign(_id, resourceId);
        }

        /// <summary>
        /// Fetched from WfClient by activity instance id on every read.
        /// </summary>
        public WorkItem[] WorkItems
        {
            get { return WfClient.GetWorkItemListByActivityInst(_id); }
        }

        /// <summary>
        /// Finds the process instance whose parent activity key equals this instance's id; the
        /// counterpart of ProcessInstance.ParentActivityInstance.
        /// </summary>
        public ProcessInstance SubflowInstance
        {
            get
            {
                return WfClient.GetProcessInstanceByParentActivityId(_id);
            }
        }
    }

    /// <summary>
    /// Snapshot of one process instance, built from a DataRow, a live Enactment.WfProcess, or a
    /// ProcessInstInfo. Control operations, activities and context are passed to WfClient by Id.
    /// </summary>
    public class ProcessInstance
    {
        private WfClient _client;

        #region Information
        private string _key;
        private string _name;
        private string _state;
        private DateTime _lastStateTime;
        private DateTime _creationTime;
        private string _processDefId;
        private string _processDefName;
        private string _packageId;
        private string _packageName;
        private string _parentActivityKey;
        private string _initiatorId;
        private string _initiatorName;
        private DateTime _completedTime;
        #endregion
        /// <summary>
        /// Reads each field by F-prefixed column name, for example FKey into _key and
        /// FParentActivityKey into _parentActivityKey.
        /// </summary>
        internal ProcessInstance(WfClient client, DataRow data)
        {
            if (client == null)
                throw new ArgumentNullException("client");
            _client = client;
            DbUtils.GetValue(data, "FKey", out _key);
            DbUtils.GetValue(data, "FName", out _name);
            DbUtils.GetValue(data, "FState", out _state);
            DbUtils.GetValue(data, "FLastStateTime", out _lastStateTime);
            DbUtils.GetValue(data, "FCreationTime", out _creationTime);
            DbUtils.GetValue(data, "FProcessDefId", out _processDefId);
            DbUtils.GetValue(data, "FProcessDefName", out _processDefName);
            DbUtils.GetValue(data, "FPackageId", out _packageId);
            DbUtils.GetValue(data, "FPackageName", out _packageName);
            DbUtils.GetValue(data, "FParentActivityKey", out _parentActivityKey);
            DbUtils.GetValue(data, "FInitiatorId", out _initiatorId);
            DbUtils.GetValue(data, "FInitiatorName", out _initiatorName);
            DbUtils.GetValue(data, "FCompleteDateTime", out _completedTime);
        }

        /// <summary>
        /// Copies from a running WfProcess object; this path dereferences process.Definition and
        /// its Package, so both must be set.
        /// </summary>
        internal ProcessInstance(WfClient client, Enactment.WfProcess process)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            _client = client;
            _key = process.Key;
            _name = process.Name;
            _state = process.State;
            _lastStateTime = process.LastStateTime;
            _creationTime = process.CreationTime;
            _processDefId = process.Definition.Id;
            _processDefName = process.Definition.Name;
            _packageId = process.Definition.Package.Id;
            _packageName = process.Definition.Package.Name;
            // A top-level process has no ParentActivity, leaving _parentActivityKey null, which
            // ParentActivityInstance treats as no parent.
            if (process.ParentActivity != null)
                _parentActivityKey = process.ParentActivity.Key;
            _initiatorId = process.InitiatorId;
            _initiatorName = process.InitiatorName;
            _completedTime = process.CompletedTime;
        }

        /// <summary>
        /// Copies every ProcessInstInfo field; _completedTime is not among them and keeps its
        /// default DateTime value.
        /// </summary>
        internal ProcessInstance(WfClient client, ProcessInstInfo procInstInfo)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            if (procInstInfo == null)
            {
                throw new ArgumentNullException("procInstInfo");
            }

            _client = client;
            _key = procInstInfo.Key;
            _name = procInstInfo.Name;
            _state = procInstInfo.State;
            _lastStateTime = procInstInfo.LastStateTime;
            _creationTime = procInstInfo.CreationTime;
            _processDefId = procInstInfo.ProcessDefId;
            _processDefName = procInstInfo.ProcessDefName;
            _packageId = procInstInfo.PackageId;
            _packageName = procInstInfo.PackageName;
            _parentActivityKey = procInstInfo.ParentActivityKey;
            _initiatorId = procInstInfo.InitiatorId;
            _initiatorName = procInstInfo.InitiatorName;
        }

        #region
        /// <summary>
        /// Returns _key, the value every WfClient call in this class uses to identify the instance.
        /// </summary>
        public string Id
        {
            get
            {
                return _key;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string ProcessDefinitionId
        {
            get
            {
                return _processDefId;
            }
        }

        public string ProcessDefinitionName
        {
            get
            {
                return _processDefName;
            }
        }

        public WfClient WfClient
        {
            get
            {
                return _client;
            }
        }

        /// <summary>
        /// Resolved by package id plus process definition id on each read, unlike
        /// ActivityDefinition.ProcessDefinition, which uses a unique id.
        /// </summary>
        public ProcessDefinition ProcessDefinition
        {
            get
            {
                return WfClient.GetProcessDefinition(_packageId, _processDefId);
            }
        }

        /// <summary>
        /// Read-only here; state changes go through Start, Suspend, Resume, Terminate or Abort,
        /// none of which refreshes _state.
        /// </summary>
        public string State
        {
            get { return _state; }
        }

        /// <summary>
        /// Same mapping as ActivityInstance.StateName: the lowercased state picks one of six
        /// resource labels, and anything else gives "error state".
        /// </summary>
        public string StateName
        {
            get
            {
                string result = "";
                switch (_state.ToLower())
                {
                    case "open.not_running.not_started":
                        result = WorkflowRuntime.FormatResourceString("未启动", "011002024233");
                        break;
                    case "open.not_running.suspended":
                        result = WorkflowRuntime.FormatResourceString("已挂起", "011002024234");
                        break;
                    case "open.running":
                        result = WorkflowRuntime.FormatResourceString("运行中", "011002024235");
                        break;
                    case "closed.completed":
                        result = WorkflowRuntime.FormatResourceString("已完成", "011002024236");
                        break;
                    case "closed.aborted":
                        result = WorkflowRuntime.FormatResourceString("已结束", "011002024237");
                        break;
                    case "closed.terminated":
                        result = WorkflowRuntime.FormatResourceString("已终止", "011002024238");
                        break;
                    default:
                        result = "error state";
                        break;
                }
                return result;
            }
        }

        public DateTime CreationTime
        {
            get
            {
                return _creationTime;
            }
        }

        public DateTime CompletedTime
        {
            get
            {
                return _completedTime;
            }
        }

        public DateTime LastStateTime
        {
            get { return _lastStateTime; }
        }
        #endregion

        /// <summary>
        /// Asks WfClient to start the instance by Id; a ProcessDefinition.CreateInstance result is
        /// started through this call.
        /// </summary>
        public void Start()
        {
            WfClient.StartProcessInstance(Id);
        }

        public void Suspend()
        {
            WfClient.SuspendProcessInstance(Id);
        }

        public void Resume()
        {
            WfClient.ResumeProcessInstance(Id);
        }

        /// <summary>
        /// Forwards to WfClient.TiminateProcessInstance, the client method this wrapper uses to
        /// terminate.
        /// </summary>
        public void Terminate()
        {
            WfClient.TiminateProcessInstance(Id);
        }

        public void Abort()
        {
            WfClient.AbortProcessInstance(Id);
        }

        /// <summary>
        /// Fetched from WfClient on each read, so the collection reflects the client's view at that
        /// moment, not this snapshot's.
        /// </summary>
        public ActivityInstanceCollection Activities
        {
            get
            {
                return WfClient.GetActivityInstancesList(Id);
            }
        }

        /// <summary>
        /// The state string is passed to WfClient unchanged; no lowercasing is done here, unlike
        /// StateName.
        /// </summary>
        public ActivityInstanceCollection GetActivityInState(string state)
        {
            return WfClient.GetActivityInstancesListInState(Id, state);
        }

        /// <summary>
        /// Both accessors call WfClient by Id; to store a changed context, assign a Hashtable to
        /// this property so the setter reaches SetProcessInstanceContext.
        /// </summary>
        public Hashtable Context
        {
            get
            {
                return WfClient.GetProcessInstanceContext(Id);
            }
            set
            {
                WfClient.SetProcessInstanceContext(Id, value);
            }
        }

        public ActivityInstance ParentActivityInstance
        {
            get
            {
                // Both null and empty keys mean no parent and return null without calling the
                // client; any other value is looked up as an activity instance key.
                if (_parentActivityKey != null && _parentActivityKey.Length != 0)
                    return WfClient.GetActivityInstance(_parentActivityKey);
                return null;
            }
        }

        public string InitiatorId
        {
            get
            {
                return _initiatorId;
            }
        }

        public string InitiatorName
        {
            get
            {
                return _initiatorName;
            }
        }

        /// <summary>
        /// Sends the new initiator to the client by _key but leaves _initiatorId and _initiatorName
        /// unchanged, so InitiatorId and InitiatorName show the old values on this object.
        /// </summary>
        public void SetInitiator(string initiatorId, string initiatorName)
        {
            _client.SetProcessInstanceInitiator(_key, initiatorId, initiatorName);
        }
    }
    /// <summary>
    /// Carries a work item's ids, display names, sender, timestamps, priority, URL, read flag and
    /// AssignmentStatus as public fields with no behavior of its own.
    /// </summary>
    public class WorkItemInfo
    {
        public string Id;
        public string ActivityInstId;
        public string ProcessInstId;
        public string ProcessDefId;
        public string ActivityDefId;
        public string ActivityDefName;
        public string ProcessDefName;
        public string ResourceId;
        public string ResoucreName;
        public string Subject;
        public string SenderId;
        public string SenderName;
        public DateTime CreateDateTime;
        public DateTime FromDateTime;
        public DateTime CompleteDateTime;
        public int priority;
        public string Url;
        public bool Readed;
        public string BusinessObjectName;
        public string ShortDesc;
        public AssignmentStatus Status;
    }
    /// <summary>
    /// Snapshot of one activity definition inside a process definition, built from an
    /// ActivityDefInfo or a DataRow; its only lookup goes through an IClient rather than a
    /// WfClient.
    /// </summary>
    public class ActivityDefinition
    {
        /// <summary>
        /// Used only by the ProcessDefinition property; both constructors reject a null client.
        /// </summary>
        private IClient _client;
        public string _documentId;
        public int _documentHashCode;
        public string _activityUniqueId;

        public string _activityDefId;
        public string _activityDefName;
        public string _packageId;
        public string _packageName;
        /// <summary>
        /// The process definition's unique id, the key ProcessDefinition passes to the client.
        /// </summary>
        public string _parentProcessDefUniqueId;
        public string _parentProcessDefId;
        public string _parentProcessName;
        public int _parentProcessDefVersion;
        public string _subProcessDefId;
        public string _activityDefType;// Manual|Routine|Sub_Flow

        public string _description;

        /// <summary>
        /// Copies each ActivityDefInfo field; client and info are checked for null first.
        /// </summary>
        internal ActivityDefinition(IClient client, ActivityDefInfo info)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            _client = client;
            _activityDefId = info.ActivityDefId;
            _activityDefName = info.ActivityDefName;
            _activityDefType = info.ActivityDefType;
            _activityUniqueId = info.ActivityUniqueId;
            _description = info.Description;
            _documentHashCode = info.DocumentHashCode;
            _documentId = info.DocumentId;
            _packageId = info.PackageId;
            _packageName = info.PackageName;
            _parentProcessDefId = info.ParentProcessDefId;
            _parentProcessDefUniqueId = info.ParentProcessDefUniqueId;
            _parentProcessDefVersion = info.ParentProcessDefVersion;
            _parentProcessName = info.ParentProcessName;
            _subProcessDefId = info.SubProcessDefId;
        }

        /// <summary>
        /// Column names differ from field names in places: FActivityName fills _activityDefName,
        /// FProcDefUniqueId fills _parentProcessDefUniqueId, FProcessId fills _parentProcessDefId
        /// and FSubProcessId fills _subProcessDefId.
        /// </summary>
        internal ActivityDefinition(IClient client, DataRow dataRow)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            if (dataRow == null)
            {
                throw new ArgumentNullException("dataRow");
            }

            _client = client;
            DbUtils.GetValue(dataRow, "FUniqueID", out _activityUniqueId);
            DbUtils.GetValue(dataRow, "FActivityDefId", out _activityDefId);
            DbUtils.GetValue(dataRow, "FActivityName", out _activityDefName);
            DbUtils.GetValue(dataRow, "FActivityDesc", out _description);
            DbUtils.GetValue(dataRow, "FProcDefUniqueId", out _parentProcessDefUniqueId);
            DbUtils.GetValue(dataRow, "FDocumentId", out _documentId);
            // Read through the int overload of DbUtils.GetValue, since _documentHashCode is an int
            // field.
            DbUtils.GetValue(dataRow, "FDocumentHashCode", out _documentHashCode);
            DbUtils.GetValue(dataRow, "FPackageId", out _packageId);
            DbUtils.GetValue(dataRow, "FPackageName", out _packageName);
            DbUtils.GetValue(dataRow, "FProcessId", out _parentProcessDefId);
            DbUtils.GetValue(dataRow, "FProcessVersion", out _parentProcessDefVersion);
            DbUtils.GetValue(dataRow, "FProcessName", out _parentProcessName);
            DbUtils.GetValue(dataRow, "FSubProcessId", out _subProcessDefId);
            DbUtils.GetValue(dataRow, "FActivityDefType", out _activityDefType);

        }
        public string Id
        {
            get
            {
                return _activityDefId;
            }
        }

        public string Name
        {
            get
            {
                return _activityDefName;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public string PackageId
        {
            get
            {
                return _packageId;
            }
        }

        public string PackageName
        {
            get
            {
                return _packageName;
            }
        }

        public string ProcessUniqueId
        {
            get
            {
                return _parentProcessDefUniqueId;
            }
        }

        public string ProcessId
        {
            get
            {
                return _parentProcessDefId;
            }
        }

        public string ProcessName
        {
            get
            {
                return _parentProcessName;
            }
        }

        public int DocumentHashCode
        {
            get
            {
                return _documentHashCode;
            }
        }

        /// <summary>
        /// Resolved through IClient by the parent process's unique id on each read, not by package
        /// and process id.
        /// </summary>
        public ProcessDefinition ProcessDefinition
        {
            get
            {
                return _client.GetProcessDefinition(_parentProcessDefUniqueId);
            }
        }

        /// <summary>
        /// Returns the raw definition type string exactly as stored, with no mapping or validation.
        /// </summary>
        public string Type
        {
            get
            {
                return _activityDefType;
            }
        }
    }
    /// <summary>
    /// Thin wrapper over a TransitionDefInfo that exposes its id and name and the client it was
    /// created with.
    /// </summary>
    public class TransitionDefinition
    {
        private WfClient _client;
        private TransitionDefInfo _info;

        /// <summary>
        /// Stores both arguments as given; the info object is kept by reference, so later writes to
        /// its fields show through Id and Name.
        /// </summary>
        public TransitionDefinition(WfClient client, TransitionDefInfo info)
        {
            _client = client;
            _info = info;
        }

        #region
        public string Id
        {
            get
            {
                return _info.TransitionId;
            }
        }

        public string Name
        {
            get
            {
                return _info.Name;
            }
        }

        public WfClient WfClient
        {
            get
            {
                return _client;
            }
        }
        #endregion
    }

    /// <summary>
    /// Snapshot of one version of a process definition, including counts, author and publication
    /// status. Activity lookups and instance creation go through WfClient.
    /// </summary>
    public class ProcessDefinition
    {
        private WfClient _client;

        #region Information
        private string _id;
        private string _name;
        private string _description;
        private string _packageId;
        private string _packageName;
        private int _instanceCount;
        private int _transitionCount;
        private int _activityCount;
        private int _innerVersion;
        private DateTime _creationDateTime;
        private string _author;
        private PublicationStatus _publicationStatus;
        private int _documentHashCode;
        private string _documentId;
        private string _versionDesc;
        #endregion

        /// <summary>
        /// Copies the ProcessDefInfo fields; _versionDesc is not among them, so VersionDescription
        /// returns null for definitions built this way.
        /// </summary>
        internal ProcessDefinition(WfClient client, ProcessDefInfo processDefInfo)
        {
            _client = client;
            _id = processDefInfo.ProcessId;
            _name = processDefInfo.ProcessName;
            _description = processDefInfo.Description;
            _packageId = processDefInfo.PackageId;
            _packageName = processDefInfo.PackageName;
            _instanceCount = processDefInfo.InstanceCount;
            _transitionCount = processDefInfo.TransitionCount;
            _activityCount = processDefInfo.ActivityCount;
            _innerVersion = processDefInfo.InnerVersion;
            _creationDateTime = processDefInfo.CreationDate;
            _author = processDefInfo.Author;
            _publicationStatus = processDefInfo.PublicationStatus;
            _documentHashCode = processDefInfo.DocumentHashCode;
            _documentId = processDefInfo.DocumentId;
        }

        /// <summary>
        /// FDocumentHashCode and FPubStatus are read through DbUtils.GetInt32Value on the indexed
        /// column; the other fields use the typed GetValue overloads by column name.
        /// </summary>
        internal ProcessDefinition(WfClient client, DataRow data)
        {
            _client = client;
            _documentHashCode = DbUtils.GetInt32Value(data["FDocumentHashCode"]);
            DbUtils.GetValue(data, "FDocumentId", out _documentId);
            DbUtils.GetValue(data, "FProcessId", out _id);
            DbUtils.GetValue(data, "FProcessName", out _name);
            DbUtils.GetValue(data, "FPackageId", out _packageId);
            DbUtils.GetValue(data, "FPackageName", out _packageName);
            DbUtils.GetValue(data, "FInstCount", out _instanceCount);
            DbUtils.GetValue(data, "FProcessVersion", out _innerVersion);
            // The stored integer is cast straight to PublicationStatus, so the column must hold
            // the enum's numeric value.
            _publicationStatus = (PublicationStatus)DbUtils.GetInt32Value(data["FPubStatus"]);
            DbUtils.GetValue(data, "FCreationDate", out _creationDateTime);
            DbUtils.GetValue(data, "FProcessDesc", out _description);
            DbUtils.GetValue(data, "FAuthor", out _author);
            DbUtils.GetValue(data, "FTransitionCount", out _transitionCount);
            DbUtils.GetValue(data, "FActivityCount", out _activityCount);
            DbUtils.GetValue(data, "FProcessVerDesc", out _versionDesc);
        }

        #region
        public string Id
        {
            get
            {
                return _id;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Description
        {
            get { return _description; }
        }

        public string PackageId
        {
            get
            {
                return _packageId;
            }
        }

        public string PackageName
        {
            get
            {
                return _packageName;
            }
        }

        /// <summary>
        /// Count copied at construction from FInstCount or InstanceCount; it does not change when
        /// CreateInstance adds instances.
        /// </summary>
        public int InstanceCount
        {
            get
            {
                return _instanceCount;
            }
        }

        public int TransitionCount
        {
            get { return _transitionCount; }
        }

        public int ActivityCount
        {
            get
            {
                return _activityCount;
            }
        }

        public int InnerVersion
        {
            get
            {
                return _innerVersion;
            }
        }

        public DateTime CreationDateTime
        {
            get
            {
                return _creationDateTime;
            }
        }

        public string Author
        {
            get
            {
                return _author;
            }
        }

        public PublicationStatus PublicationStatus
        {
            get
            {
                return _publicationStatus;
            }
        }

        public WfClient WfClient
        {
            get
            {
                return _client;
            }
        }

        /// <summary>
        /// Passes both the document hash code and the process id to WfClient, so activities are
        /// looked up for this exact document version and not just by process id.
        /// </summary>
        public ActivityDefinitionCollection Activities
        {
            get
            {
                return WfClient.GetActivityDefinitionsList(DocumentHashCode, Id);
            }
        }

        public int DocumentHashCode
        {
            get
            {
                return _documentHashCode;
            }
        }

        public string DocumentId
        {
            get
            {
                return _documentId;
            }
        }

        public string VersionDescription
        {
            get
            {
                return _versionDesc;
            }
        }
        #endregion

        /// <summary>
        /// Asks WfClient for a new instance of this definition by package id and process id.
        /// </summary>
        public ProcessInstance CreateInstance()
        {
            return WfClient.CreateProcessInstance(this.PackageId, this.Id);
        }
    }
}
