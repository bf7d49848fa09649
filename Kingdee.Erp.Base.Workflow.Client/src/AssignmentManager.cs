/*
 * Connects business objects to a workflow engine through static methods. It finds the current
 * employee's task on a business object, submits or completes that task, starts process instances
 * from a definition, and previews the next activities and their resolved handlers. All methods
 * share static state: the adapter in WorkflowRuntime.Adapter reads properties and field values
 * from business objects, and the _wfClient field runs task lookups and engine calls. Routing hints
 * arrive as "value|count" strings and are written into the process context under "@" keys before
 * the engine runs. They are removed again afterwards. For each output parameter of the current
 * task, the matching business-object field is read by position and handed back to the engine
 * before the process moves on.
 */
using System;
using System.Collections;
using System.Web;

using Kingdee.BOS.SystemFramework;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.WfAdapter;




namespace Kingdee.Erp.Base.Workflow.Client
{
    /// <summary>
    /// Has only static members, so the adapter and client configured by one caller are used by
    /// every later call in the same application domain, including calls from other threads.
    /// </summary>
    public class AssignmentManager
    {

        /// <summary>
        /// Supplies the adapter that is published through WorkflowRuntime.Adapter; the static
        /// constructor and SetInvokeType both create one, and SetInvokeType replaces it.
        /// </summary>
        static BOSManager _bosManager;
        /// <summary>
        /// Owns the shared client below; the client is taken from it once and is not rebuilt when
        /// SetInvokeType is called.
        /// </summary>
        static WfClientManager _wfClientManager;
        /// <summary>
        /// Backs every private lookup wrapper and several public methods; its ConnectionInfo is
        /// mutated by SetConnectionInfo and by the two-argument GetAssignmentStatus, so the last
        /// connection set wins for all callers.
        /// </summary>
        static WfClient _wfClient;


        /// <summary>
        /// Runs once, before the first access to any member; an adapter already placed in
        /// WorkflowRuntime.Adapter by other code is kept, and a new one is created only when none
        /// exists.
        /// </summary>
        static AssignmentManager()
        {
            if (WorkflowRuntime.Adapter == null)
            {
                _bosManager = new BOSManager();
                WorkflowRuntime.Adapter = _bosManager.Adapter;
            }

            if (_wfClient == null)
            {
                _wfClientManager = new WfClientManager();
                _wfClient = _wfClientManager.Client;
            }
        }

        /// <summary>
        /// 设置调用方式
        /// </summary>
        /// <param name="invokeType">2：应用服务器 其他：本地进程</param>
        public static void SetInvokeType(string invokeType)
        {
            // Replaces the global adapter for all later calls, including calls already in progress
            // on other threads; per the parameter note, "2" selects the application server and any
            // other value runs in process.
            _bosManager = new BOSManager(invokeType);
            WorkflowRuntime.Adapter = _bosManager.Adapter;
        }

        /// <summary>
        /// 设置数据库连接信息
        /// </summary>
        /// <param name="conn">用于连接记录流程数据的数据库连接信息</param>
        public static void SetConnectionInfo(KDConnectionInfo conn)
        {
            // Mutates the single shared client, so every later lookup through _wfClient uses this
            // connection until another call replaces it.
            _wfClient.ConnectionInfo = conn;
        }

        /// <summary>
        /// 检查当前是否带有任务上下文
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="businessObjId">业务对象ID</param>
        /// <param name="operation">操作名</param>
        /// <param name="assignmentId">任务ID</param>
        /// <returns>true：存在任务上下文，false：不存在任务上下文</returns>
        public static bool CheckAssignmentInfo(KDConnectionInfo connInfo, string businessObjId, ref string operation, ref string assignmentId)
        {
            //Bos业务对象ID，不能为null
            if (businessObjId == null || businessObjId.Length == 0)
            {
                // An empty business object ID is treated as "no task context" before any lookup,
                // so no client call is made.
                return false;
            }

            //判断当前是否带有任务信息上下文
            //当前用户身份在工作流中的所有任务，找到相应的operation和assignmentId
            if ((operation != null && operation.Length > 0) && (assignmentId != null && assignmentId.Length > 0))
            {
                // When the caller already has both an operation and a task ID, they are trusted as
                // they are and the binding check is skipped entirely.
                return true;
            }

            // The employee ID from the connection, not the login user ID, is what the task table
            // is queried with; the returned table maps operation name to task ID.
            Hashtable varList = GetAssignmentInfo(businessObjId, connInfo.EmployeeOrgInfo.EmployeeID);

            // Only the first enumerated entry is copied out. Hashtable order is unspecified, so
            // when the employee has several tasks on the object, which one is chosen is not
            // defined. Example: {"Approve":"T1"} sets operation to "Approve" and assignmentId to
            // "T1"; an empty table leaves both ref values as the caller passed them.
            foreach (DictionaryEntry de in varList)
            {
                operation = de.Key.ToString();
                assignmentId = de.Value.ToString();
                break;
            }

            //判断是否已绑定本地流程
            if (IsProcessBind(businessObjId))
            {
                // The result depends only on whether the object is bound to a process, so true can
                // be returned even when no task entry was found and the ref values were left
                // unchanged.
                return true;
            }
            // An unbound object returns false even if a task entry was copied into operation and
            // assignmentId above; callers should check the return value, not just the outputs.
            return false;
        }
        /// <summary>
        /// 检查当前是否带有任务上下文
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="businessObjects">业务对象集合</param>
        /// <param name="operation">操作名</param>
        /// <param name="assignmentId">任务ID</param>
        /// <returns>true：存在任务上下文，false：不存在任务上下文</returns>
        public static bool CheckAssignmentInfo(KDConnectionInfo connInfo, Hashtable businessObjects, ref string operation, ref string assignmentId)
        {
            // A null or empty collection means there is no object to inspect, so the method
            // returns false before the shortcut check.
            if (businessObjects == null || businessObjects.Count == 0)
            {
                return false;
            }

            //判断当前是否带有任务信息上下文
            //当前用户身份在工作流中的所有任务，找到相应的operation和assignmentId
            if ((operation != null && operation.Length > 0) && (assignmentId != null && assignmentId.Length > 0))
            {
                // Same shortcut as the string overload: both values present means an existing
                // context, and no lookup is done.
                return true;
            }

            // Only the first enumerated value is inspected, and Hashtable enumeration order is
            // unspecified, so with several business objects the one used is not defined.
            object businessObject = null;
            foreach (DictionaryEntry de in businessObjects)
            {
                businessObject = de.Value;
                break;
            }
            if (businessObject == null)
            {
                // A first entry whose value is null is treated as "no object" rather than moving
                // on to the next entry.
                return false;
            }

            // The ID is read through the shared adapter and converted to text; the rest of the
            // check is delegated to the string overload.
            string businessObjId = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ID").ToString();
            return CheckAssignmentInfo(connInfo, businessObjId, ref operation, ref assignmentId);
        }

        /// <summary>
        /// 检查当前用户是否对于当前指定Activity具有权限
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="isWfBingding"></param>
        /// <param name="businessObjId"></param>
        /// <param name="operation"></param>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        public static bool CheckAssignmentPermission(KDConnectionInfo connInfo, bool isWfBingding, string businessObjId, ref string operation, ref string assignmentId)
        {
            //非工作流过程中对应的单据，返回true
            if (!isWfBingding)
            {
                // Documents not tied to a workflow always pass. The method never returns false;
                // its only negative signal is the exception below.
                return true;
            }

            // This branch runs exactly when binding is set. A task ID already in hand is accepted
            // without any further lookup.
            if (isWfBingding)
            {
                //检查权限时，如果assignmentId为空，说明非工作流过程中的单据或者工作流中的业务对象无权限处理或不应该在具有处理权限。
                //此时需要判断当前是否为收发人，若为收发人，给出提示消息。
                if (assignmentId == null || assignmentId.Length == 0)
                {
                    // Without a task ID, any task the employee holds on the object is enough to
                    // pass. The found values are not copied into the ref parameters.
                    Hashtable varList = GetAssignmentInfo(businessObjId, connInfo.EmployeeOrgInfo.EmployeeID);
                    if (varList.Count == 0)
                    {
                        // An empty task table for a bound object raises a localized exception
                        // instead of returning false, so callers must catch it to show the
                        // message.
                        throw new Exception(WorkflowRuntime.FormatResourceString("你没有权限处理此任务", "011005024303"));
                    }
                }
            }
            return true;
        }
         
        /// <summary>
        /// 检查当前是否带有任务上下文
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="businessObject">业务对象</param>
        /// <param name="operation">操作名</param>
        /// <param name="assignmentId">任务ID</param>
        /// <returns>true：存在任务上下文，false：不存在任务上下文</returns>
        public static bool CheckAssignmentInfo(KDConnectionInfo connInfo, object businessObject, ref string operation, ref string assignmentId)
        {
            //判断是否有相应的业务对象
            if (businessObject == null)
            {
                // A null object yields false without touching the adapter.
                return false;
            }

            // Reads the "ID" property through the adapter and reuses the string overload, so the
            // shortcut and binding rules there apply unchanged.
            string businessObjId = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ID").ToString();
            return CheckAssignmentInfo(connInfo, businessObjId, ref operation, ref assignmentId);
        }

        /// <summary>
        /// 根据当前的业务对象ID和登陆用户ID，从任务表中找到相应的任务ID
        /// </summary>
        /// <param name="businessObjId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        private static string GetAssignmentId(string businessObjId, string userId, string operation)
        {
            // Thin pass-through to the shared client; used by SubmitAssignment when the caller
            // supplies no task ID.
            return _wfClient.GetAssignmentId(businessObjId, userId, operation);
        }

        /// <summary>
        /// 根据当前的业务对象ID和登陆用户ID，从任务表中找到相应的任务的操作类型和任务ID
        /// </summary>
        /// <param name="businessObjId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        private static Hashtable GetAssignmentInfo(string businessObjId, string userId)
        {
            // Returns a table keyed by operation name with task IDs as values, as consumed by the
            // CheckAssignmentInfo and CheckAssignmentPermission methods.
            return _wfClient.GetAssignmentInfo(businessObjId, userId);
        }

        /// <summary>
        /// 判断当前的业务对象是否已经绑定本地流程
        /// </summary>
        /// <param name="businessObjId">业务对象ID</param>
        /// <returns>bool Yes表示已经绑定本地流程</returns>
        private static bool IsProcessBind(string businessObjId)
        {
            // Pass-through that decides the final result of the string CheckAssignmentInfo
            // overload.
            return _wfClient.IsProcessBind(businessObjId);
        }

        /// <summary>
        /// 根据任务ID、取得操作类型
        /// </summary>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        private static string GetOperate(string assignmentId)
        {
            // Pass-through to the shared client that resolves an operation name from a task ID.
            return _wfClient.GetOperate(assignmentId);
        }

        /// <summary>
        /// 根据不同的流程类型，提交工作任务。
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="businessObject">业务对象</param>
        /// <param name="operation">操作</param>
        /// <param name="assignmentId">任务ID</param>
        /// <param name="backActivityIds">打回环节</param>
        /// <param name="nextActivityIds">指定后续环节</param>
        /// <param name="empIds">指定处理人</param>
        /// <returns></returns>
        public static bool SubmitAssignment(KDConnectionInfo connInfo, Hashtable businessObjects, string operation, string assignmentId, string backActivityIds, string nextActivityIds, string empIds)
        {
            // A null or empty collection returns false before any lookup.
            if (businessObjects == null || businessObjects.Count == 0)
            {
                return false;
            }

            // Picks the first enumerated value, with the same unspecified Hashtable order as
            // CheckAssignmentInfo; a null first value returns false.
            object businessObject = null;
            foreach (DictionaryEntry de in businessObjects)
            {
                businessObject = de.Value;
                break;
            }
            if (businessObject == null)
            {
                return false;
            }

            // Delegates to the single-object overload, which adds the operation and employee
            // checks.
            return SubmitAssignment(connInfo, businessObject, operation, assignmentId, backActivityIds, nextActivityIds, empIds);
        }
        /// <summary>
        /// 根据不同的流程类型，提交工作任务。
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="businessObject"></param>
        /// <param name="operation"></param>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        public static bool SubmitAssignment(KDConnectionInfo connInfo,  object businessObject, string operation, string assignmentId, string backActivityIds, string nextActivityIds, string empIds)
        {
            //获取操作类型，判断用户做出的操作，是提交还是审核
            if (operation == null || operation.Length == 0)
            {
                // An empty operation means there is nothing to submit; false is returned before
                // the employee check, so no exception is raised in that case.
                return false;
            }

            if (connInfo.EmployeeOrgInfo.EmployeeID == null || connInfo.EmployeeOrgInfo.EmployeeID.Length == 0)
            {
                // A missing employee ID on the connection raises ArgumentNullException; its text
                // names assignmentId, but the value checked is the employee ID.
                throw new ArgumentNullException("assignmentId is null");
            }

            // Supplies the employee ID as the user ID and the connection's UserName as the user
            // name, so tasks are matched by employee rather than login account.
            return SubmitAssignment(connInfo, businessObject, connInfo.EmployeeOrgInfo.EmployeeID, connInfo.UserName, operation, assignmentId, backActivityIds, nextActivityIds, empIds);
        }

        /// <summary>
        /// 根据不同的流程类型，提交工作任务。
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="businessObject"></param>
        /// <param name="operation"></param>
        /// <param name="assignmentId"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool SubmitAssignment(KDConnectionInfo connInfo, object businessObject, string userId, string userName, string operation, string assignmentId, string backActivityIds, string nextActivityIds, string empIds)
        {
            string businessObjId = "";
            string businessObjName = "";

            //获取业务对象Id和业务对象名
            businessObjId = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ID").ToString();
            // Both the ID and the object name are read through the adapter and passed on as
            // strings; the name later selects which business object type field values are read
            // from.
            businessObjName = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ObjectName").ToString();

            return SubmitAssignment(connInfo, businessObject, userId, userName, operation, assignmentId, businessObjId, businessObjName, backActivityIds, nextActivityIds, empIds);
        }

        /// <summary>
        /// 根据不同的流程类型，提交工作任务。
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="businessObject"></param>
        /// <param name="operation"></param>
        /// <param name="assignmentId"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool SubmitAssignment(KDConnectionInfo connInfo, object businessObject, string userId, string userName, string operation, string assignmentId, string businessObjId, string businessObjName, string backActivityIds, string nextActivityIds, string empIds)
        {
            //获取操作类型，判断用户做出的操作，是提交还是审核
            if (operation == null || operation.Length == 0)
            {
                // Repeats the operation check because this overload is public and can be called
                // directly; an empty operation returns false without loading the task.
                return false;
            }

            if (userId == null || userId.Length == 0 || userName == null || userName.Length == 0)
            {
                // Both user ID and user name are required; either one missing raises
                // ArgumentNullException before any task lookup.
                throw new ArgumentNullException("User is null");
            }

            string[] workflowDataFields;
            // With no task ID, the task is looked up by object, user and operation; the result
            // replaces the local parameter and is used for the rest of the method.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                assignmentId = GetAssignmentId(businessObjId, userId, operation);
            }
            //获取任务实体
            WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);
            // An unknown task returns false before any hint is written, so the process context
            // stays untouched.
            if (assign == null)
            {
                return false;
            }
            // Edits below go into this table and are stored back on the process before the client
            // call, so the engine can see the hints while it routes.
            Hashtable processContext = assign.Process.ProcessContext;

            //在ProcessContext中保存下一环节Id和下一环节的参与者ID
            if (backActivityIds != null && backActivityIds != "")
            {
                // The back-activity hint must split into exactly two parts, target and count.
                // Example: "ACT1|2" stores "ACT1" under "@BackActivityIds" and 2 under
                // "@BackActivityIdCount". "A|B|2" has three parts and is ignored, and a
                // non-numeric count makes int.Parse throw FormatException.
                string[] actvityTmp = backActivityIds.Split('|');
                if (actvityTmp.Length == 2)
                {
                    if (processContext.ContainsKey("@BackActivityIds"))
                    {
                        processContext["@BackActivityIds"] = actvityTmp[0];
                    }
                    else
                    {
                        processContext.Add("@BackActivityIds", actvityTmp[0]);
                    }

                    if (processContext.ContainsKey("@BackActivityIdCount"))
                    {
                        processContext["@BackActivityIdCount"] = int.Parse(actvityTmp[1]);
                    }
                    else
                    {
                        processContext.Add("@BackActivityIdCount", int.Parse(actvityTmp[1]));
                    }
                }
            }

            if (nextActivityIds != null && nextActivityIds != "")
            {
                // For the next-activity hint only the part before the bar is stored; the count
                // part is checked for presence but not saved. Example: "ACT2|1" stores "ACT2".
                string[] actvityTmp = nextActivityIds.Split('|');
                if (actvityTmp.Length == 2)
                {
                    if (processContext.ContainsKey("@NextActivityIds"))
                    {
                        processContext["@NextActivityIds"] = actvityTmp[0];
                    }
                    else
                    {
                        processContext.Add("@NextActivityIds", actvityTmp[0]);
                    }
                }
            }

            // empIds is trimmed without a null check, so callers must pass at least an empty
            // string; a null value throws NullReferenceException here.
            if (empIds.Trim() != string.Empty)
            {
                // Only a two-part value is accepted. Example: "E1|1" stores "E1" under
                // "@NextActivityParticipantIds", while "E1|E2|2" splits into three parts and
                // stores nothing.
                string[] empIdsTmp = empIds.Split('|');
                if (empIdsTmp.Length == 2)
                {
                    if (processContext.ContainsKey("@NextActivityParticipantIds"))
                    {
                        processContext["@NextActivityParticipantIds"] = empIdsTmp[0];
                    }
                    else
                    {
                        processContext.Add("@NextActivityParticipantIds", empIdsTmp[0]);
                    }
                }
            }

            //如果用户的操作类型是审核，则将审核意见保存到流程过程变量
            if (operation == "Approve")
            {
                // The adapter's ApproveOpinion value is unboxed straight to int, so it must be a
                // boxed int; a null or a value of another type throws.
                int temp = (int)WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ApproveOpinion");
                if (temp == 0)//审核为打回时，给发起者的消息发送的主题增加原因
                {
                    // The rejection subject is added only when "@TaskSubject1" exists and
                    // "@TaskSubject2" does not yet exist. A subject built by an earlier rejection
                    // is therefore kept as it is. The new subject wraps the first subject in two
                    // localized fragments.
                    if (processContext.ContainsKey("@TaskSubject1") && !processContext.ContainsKey("@TaskSubject2"))
                    {
                        processContext.Add("@TaskSubject2", WorkflowRuntime.FormatResourceString("您提交的工作流任务【", "011005024306") + (string)processContext["@TaskSubject1"] + WorkflowRuntime.FormatResourceString("】被打回，请重新处理", "011005024307"));
                    }
                }

                // Stores the opinion on every approval, so a later reader of "@ApproveOpinion"
                // sees the latest value, whether it is 0 or another integer.
                if (processContext.ContainsKey("@ApproveOpinion"))
                {
                    processContext["@ApproveOpinion"] = temp;
                }
                else
                {
                    processContext.Add("@ApproveOpinion", temp);
                }
            }
            else
            {
                // For any other operation, an opinion left over from an earlier approval is
                // overwritten with -1; if the key is absent, nothing is added.
                if (processContext.ContainsKey("@ApproveOpinion"))
                {
                    processContext["@ApproveOpinion"] = -1;
                }
            }
            // Stores the edited table back on the process before the client call below.
            assign.Process.ProcessContext = processContext;

            // Tracks whether the cleanup helpers removed keys, so the process context is
            // reassigned only when it actually changed. GetWfAssignmentInfo below may replace
            // assignmentId through its ref argument, and it returns the names of the
            // business-object fields the task needs.
            bool changed = false;
            //获取额外参数
            if (!_wfClient.GetWfAssignmentInfo(businessObjName, businessObjId, operation, userId, userName, "", ref assignmentId, out workflowDataFields))
            {
                //后续环节不存在，提前结束时，后续环节的对应键值应该清空
                if (nextActivityIds != null && nextActivityIds != "")
                {
                    // processContext is non-null here, so the helper removes the key from the
                    // table edited above instead of reloading it.
                    RemoveNextActivityInfo(nextActivityIds, assign, ref processContext, ref changed);
                }
                // empIds is trimmed again without a null check; the same non-null requirement as
                // above applies.
                if (empIds.Trim() != string.Empty)
                {
                    RemoveNextActivityParticipantInfo(empIds, assign, ref processContext, ref changed);
                }

                if (changed)
                {
                    // Writes the table back only when a key was removed; back-activity keys are
                    // not cleared on this failure path.
                    assign.Process.ProcessContext = processContext;
                }

                // A false result from the client is reported as a failed submit after the
                // next-activity hints have been cleared.
                return false;
            }

            // No output parameters means there are no values to send, so the hints are cleared and
            // success is returned without calling SetWfDataFieldValues.
            if (workflowDataFields == null || workflowDataFields.Length == 0)
            {
                if (nextActivityIds != null && nextActivityIds != "")
                {
                    RemoveNextActivityInfo(nextActivityIds, assign, ref processContext, ref changed);
                }
                if (empIds.Trim() != string.Empty)
                {
                    RemoveNextActivityParticipantInfo(empIds, assign, ref processContext, ref changed);
                }

                if (changed)
                {
                    assign.Process.ProcessContext = processContext;
                }

                // Success here means the client accepted the task but no business data had to be
                // synchronized.
                return true;
            }

            //从当前环节中获取工作流的数据参数信息，并且存储到输出流程数据参数集中
            object[] workflowDataFieldValues = new object[workflowDataFields.Length];

            // The field names are copied one by one into the request object the adapter expects;
            // the adapter's own object ID and user ID outputs are ignored.
            InvokedBussinessObjectInfo adapterInvokedBussinessObjectInfo = new InvokedBussinessObjectInfo();
            adapterInvokedBussinessObjectInfo.InvokedFieldNames = new string[workflowDataFields.Length];
            for (int i = 0; i < workflowDataFields.Length; i++)
            {
                adapterInvokedBussinessObjectInfo.InvokedFieldNames[i] = workflowDataFields[i];
            }

            string outBusinessObjId, outUserId;
            workflowDataFieldValues = WorkflowRuntime.Adapter.GetBusinessObjFieldValue(adapterInvokedBussinessObjectInfo, businessObjName, businessObjId,
                                                    out outBusinessObjId, out outUserId);

            // Values are matched to field names by position, so their counts must agree. Example:
            // fields {"Amount","Dept"} must come back as exactly two values, or a localized
            // exception is thrown before anything reaches the engine.
            if (workflowDataFieldValues.Length != workflowDataFields.Length)
            {
                throw new Exception(KDResource.GetResource(connInfo.CurrentCultureInfo, "Can't get workflow out datafield", typeof(AssignmentManager)));
            }

            //开始执行工作流后续环节
            SetWfDataFieldValues(assignmentId, workflowDataFieldValues, businessObjId, businessObjName);

            // Setting the local table to null makes the back-activity block and the helpers reload
            // the process context after SetWfDataFieldValues, rather than reusing the table edited
            // before the engine ran.
            processContext = null;
            //后续环节不存在，提前结束时，后续环节的对应键值应该清空
            if (backActivityIds != null && backActivityIds != "")
            {
                // Loads the context lazily, only when there is a back-activity hint to clean up.
                if (processContext == null)
                    processContext = assign.Process.ProcessContext;

                // Only the target key is removed; "@BackActivityIdCount" stays in the context.
                if (processContext.ContainsKey("@BackActivityIds"))
                {
                    processContext.Remove("@BackActivityIds");
                    changed = true;
                }

                if (processContext.ContainsKey("@AllAssignmentID"))
                {
                    // "@AllAssignmentID" must hold a string; the messages named by it are deleted
                    // through the adapter before the key itself is removed.
                    WorkflowRuntime.Adapter.DeleteMessages((string)processContext["@AllAssignmentID"]);
                    processContext.Remove("@AllAssignmentID");
                    changed = true;
                }
            }
            // When no back hint was given, processContext is still null, and the helper loads it
            // from the task's process before removing the key.
            if (nextActivityIds != null && nextActivityIds != "")
            {
                RemoveNextActivityInfo(nextActivityIds, assign, ref processContext, ref changed);
            }
            if (empIds.Trim() != string.Empty)
            {
                // The participant helper receives the table loaded, or left null, by the steps
                // above and loads it itself when needed.
                RemoveNextActivityParticipantInfo(empIds, assign, ref processContext, ref changed);
            }
            if (changed)
            {
                // The cleaned table is written back only when a key was actually removed.
                assign.Process.ProcessContext = processContext;
            }

            // Reaching this point means the field values were handed to the engine and the
            // temporary routing keys were cleaned up.
            return true;
        }

        /// <summary>
        /// 提交工作任务
        /// </summary>
        /// <param name="assignmentId">任务ID号</param>
        /// <param name="result">审核按钮的结果：0为打回，1为通过</param>
        /// <param name="backActivityIds">打回时的驳回环节</param>
        /// <returns>收发人未处理的环节名称</returns>
        public static bool SubmitAssignment(string assignmentId, int result, string backActivityIds, out ArrayList acitivityInstanceInforList, out bool allFollowed, out string noHandlerAcitivitys)
        {
            // The outputs are set first, so a not-accepted task returns with allFollowed true, no
            // handler text and an empty list.
            allFollowed = true;
            noHandlerAcitivitys = null;
            acitivityInstanceInforList = new ArrayList();

            // Only a task the engine reports as accepted can be completed; otherwise false is
            // returned, which is the same value as "next handlers exist".
            if (!WfBusinessManager.IsAcceptedAssignment(assignmentId))
            {
                return false;
            }
            // Becomes true only when the engine leaves a bool in the exchange slot instead of the
            // list, which the existing comment below reads as "no next handler".
            bool bNoNextActivityInstance = false;
            WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);

            WfProcess process = assign.Process;
            Hashtable processContext;
            object tmp; 
            try
            {
                // The list passed out to the caller is also the exchange slot: during completion
                // the engine can fill it or replace it. In a web request it lives in Session,
                // otherwise in the process context, and the finally block reads it back from the
                // same place.
                processContext = ((WfExecutionObject)process).ProcessContext;

                //将创建下环环节所需要的对象加入到流程过程变量
                if (HttpContext.Current != null)
                {
                    HttpContext.Current.Session["workflowacitivityassignment"] = acitivityInstanceInforList;
                }
                else
                {
                    if (processContext.ContainsKey("workflowacitivityassignment"))
                        processContext["workflowacitivityassignment"] = acitivityInstanceInforList;
                    else
                        processContext.Add("workflowacitivityassignment", acitivityInstanceInforList);
                }
                //在ProcessContext中保存操作结果
                if (processContext.ContainsKey("ApproveResult"))
                {
                    // Stored under a key without the "@" prefix; per the parameter note, 0 means
                    // rejected and 1 means passed.
                    processContext["ApproveResult"] = result;
                }
                else
                {
                    processContext.Add("ApproveResult", result);
                }

                if (backActivityIds != null && backActivityIds != "")
                {
                    // Same "target|count" rule as in the business-object SubmitAssignment: exactly
                    // two parts, otherwise ignored, and a non-numeric count throws
                    // FormatException.
                    string[] actvityTmp = backActivityIds.Split('|');
                    if (actvityTmp.Length == 2)
                    {
                        if (processContext.ContainsKey("@BackActivityIds"))
                        {
                            processContext["@BackActivityIds"] = actvityTmp[0];
                        }
                        else
                        {
                            processContext.Add("@BackActivityIds", actvityTmp[0]);
                        }

                        if (processContext.ContainsKey("@BackActivityIdCount"))
                        {
                            processContext["@BackActivityIdCount"] = int.Parse(actvityTmp[1]);
                        }
                        else
                        {
                            processContext.Add("@BackActivityIdCount", int.Parse(actvityTmp[1]));
                        }
                    }
                }

                // The edited context must be stored back on the process before Complete, so the
                // engine sees the result and any back target.
                process.ProcessContext = processContext;

                // Completion runs the engine step. If it throws, the finally block still clears
                // the exchange slot and the back target, and the exception then reaches the
                // caller.
                assign.Complete();
            }
            finally
            {
                //获取所有需要创建的活动实例信息
                if (HttpContext.Current != null)
                {
                    // The Session slot is read and cleared together, so a later request in the
                    // same session cannot pick up this list.
                    tmp = HttpContext.Current.Session["workflowacitivityassignment"];
                    HttpContext.Current.Session["workflowacitivityassignment"] = null;
                }
                else
                {
                    // Without a web context, the value comes from the process context, and the key
                    // is removed so it does not stay among the process variables.
                    tmp = process.ProcessContext["workflowacitivityassignment"];
                    process.ProcessContext.Remove("workflowacitivityassignment");
                }
                
                //这种情况下 不存在下一个环节的任务处理人
                if (tmp is bool)
                {
                    // A bool in the slot marks the no-next-handler case; the list output then
                    // keeps the empty list created at the start.
                    bNoNextActivityInstance = true;
                }
                else
                {
                    // Any other value is cast to ArrayList. A null slot therefore makes the list
                    // output null, and a value of another type throws InvalidCastException.
                    acitivityInstanceInforList = (ArrayList)tmp;
                }

                // Rereads the context after completion, because the engine may have changed it.
                processContext = ((WfExecutionObject)assign.Process).ProcessContext;
                //后续环节不存在，提前结束时，后续环节的对应键值应该清空
                if (backActivityIds != null && backActivityIds != "")
                {
                    // Only "@BackActivityIds" is removed, and the context is written back only
                    // when that key was present.
                    if (processContext.ContainsKey("@BackActivityIds"))
                    {
                        processContext.Remove("@BackActivityIds");
                        ((WfExecutionObject)assign.Process).ProcessContext = processContext;
                    }
                }
                //检查并发分支是否已经全部完成
                if (processContext.ContainsKey("@AllFollowed"))
                {
                    // "@AllFollowed" must hold a bool; when the key is absent, allFollowed keeps
                    // its initial true.
                    allFollowed = (bool)processContext["@AllFollowed"];
                }

                if (HttpContext.Current != null)
                {
                    // The names of activities without handlers are only available in a web
                    // request; outside one, noHandlerAcitivitys stays null.
                    noHandlerAcitivitys = (string)HttpContext.Current.Session["workflowacitivitynohandler"];
                    HttpContext.Current.Session["workflowacitivitynohandler"] = null;
                }
            }

            return bNoNextActivityInstance;
        }

        /// <summary>
        /// 开始一个工作流程
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="bizObjId">业务对象Id</param>
        /// <param name="processId">流程Id</param>
        /// <param name="procInstName">流程名称</param>
        public static bool StartProcess(KDConnectionInfo connInfo, string processId, string bizObjId, string bizNameId, string procInstName, string url, string title ,out string processInstId)
        {
            // Sets the global DbSetting from this connection for all later engine calls, then
            // starts with customBill true; the three ID-based public overloads behave this way.
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);
            return StartProcess(connInfo, processId, bizObjId, bizNameId, procInstName, url, title, true, out processInstId);
        }

        /// <summary>
        /// 开始一个工作流程
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="bizObjId">业务对象Id</param>
        /// <param name="processId">流程Id</param>
        /// <param name="procInstName">流程名称</param>
        /// <param name="assignmentId">任务Id</param>
        public static bool StartProcess(KDConnectionInfo connInfo, string processId, string bizObjId, string bizNameId, string procInstName, string url, string title, out string processInstId, out string assignmentId, out ArrayList nextActivityInfo)
        {
            // Same as the overload above, but it also returns the first task ID and the list of
            // activities that follow the start.
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);
            return StartProcess(connInfo, processId, bizObjId, bizNameId, procInstName, url, title, true, out processInstId, out assignmentId, out nextActivityInfo);
        }

        /// <summary>
        /// 开始一个工作流程
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="bizObjId">业务对象Id</param>
        /// <param name="processId">流程Id</param>
        /// <param name="procInstName">流程名称</param>
        /// <param name="assignmentId">任务Id</param>
        public static bool StartProcess(KDConnectionInfo connInfo, string processId, string bizObjId, string bizNameId, string procInstName, string url, string title, out string processInstId, out string assignmentId, out Hashtable htNextActivityInfo)
        {
            // Variant that returns each following activity together with the resources resolved
            // for it.
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);
            return StartProcess(connInfo, processId, bizObjId, bizNameId, procInstName, url, title, true, out processInstId, out assignmentId, out htNextActivityInfo);
        }

        /// <summary>
        /// 开始一个工作流程
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="businessObject">业务对象</param>
        /// <param name="processId">流程Id</param>
        /// <param name="procInstName">流程名称</param>
        /// <param name="assignmentId">任务Id</param>
        public static bool StartProcess(KDConnectionInfo connInfo, string processId, object businessObject, string procInstName, string url, string title, out string processInstId, out string assignmentId, out ArrayList nextActivityInfo)
        {
            //获取业务对象Id和业务对象名
            string businessObjId = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ID").ToString();
            // The object-based overloads read ID and ObjectName through the adapter and pass
            // customBill false; they do not set DbSetting, so a DbSetting set by an earlier call
            // stays in effect.
            string businessObjName = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ObjectName").ToString();

            return StartProcess(connInfo, processId, businessObjId, businessObjName, procInstName, url, title, false, out processInstId, out assignmentId, out nextActivityInfo);
        }

        /// <summary>
        /// 开始一个工作流程
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="businessObject">业务对象</param>
        /// <param name="processId">流程Id</param>
        /// <param name="procInstName">流程名称</param>
        /// <param name="assignmentId">任务Id</param>
        public static bool StartProcess(KDConnectionInfo connInfo, string processId, object businessObject, string procInstName, string url, string title, out string processInstId, out string assignmentId, out Hashtable htNextActivityInfo)
        {
            //获取业务对象Id和业务对象名
            string businessObjId = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ID").ToString();
            // Same as the overload above, but returns next activities mapped to their resources.
            string businessObjName = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ObjectName").ToString();

            return StartProcess(connInfo, processId, businessObjId, businessObjName, procInstName, url, title, false, out processInstId, out assignmentId, out htNextActivityInfo);
        }

        /// <summary>
        /// 开始一个工作流程
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="businessObject">业务对象</param>
        /// <param name="processId">流程Id</param>
        /// <param name="procInstName">流程名称</param>
        public static bool StartProcess(KDConnectionInfo connInfo, string processId, object businessObject, string procInstName, string url, string title, out string processInstId)
        {
            //获取业务对象Id和业务对象名
            string businessObjId = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ID").ToString();
            // Returns only the instance ID; data synchronization and completion follow the private
            // overload's rules.
            string businessObjName = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ObjectName").ToString();

            return StartProcess(connInfo, processId, businessObjId, businessObjName, procInstName, url, title, false, out processInstId);
        }

        /// <summary>
        /// 开始一个工作流程
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="businessObject">业务对象</param>
        /// <param name="processId">流程Id</param>
        /// <param name="procInstName">流程名称</param>
        private static bool StartProcess(KDConnectionInfo connInfo, string processId, string businessObjId, string businessObjName,
                                     string procInstName, string url, string title, bool customBill ,out string processInstId)
        {
            //获取流程定义
            Process procDef = DefinitionManager.GetProcessDefinition("Global", processId.ToLower());
            // The definition is looked up in the "Global" package with a lowercased process ID, so
            // IDs differing only in case find the same definition.
            if (null == procDef)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("未找到匹配的流程，启动失败！", "011005024308"));
            }

            //获取流程的启用日期和禁用日期，并判断是否启用

            DateTime validFrom = procDef.Header.ValidFrom;
            DateTime validTo = procDef.Header.ValidTo;
            DateTime toDay = DateTime.Today;
            // Built-in definitions skip the validity window. The window is inclusive of both ends.
            // Example: with today 10 and ValidTo 10, the check validTo < today is false and the
            // process starts; with ValidFrom 11, it fails as not yet effective.
            if (!DefinitionManager.IsBuildInProcessDefinition(processId.ToLower()))
            {
                if (validFrom > toDay)
                {
                    throw new Exception(WorkflowRuntime.FormatResourceString("流程生效期未到，启动失败！", "011005024311"));
                }
                if (validTo < toDay)
                {
                    throw new Exception(WorkflowRuntime.FormatResourceString("流程有效期已过，启动失败！", "011005024309"));
                }
            }

            //获取流程的起始活动
            Activity toolActivity = null;
            Activity start = procDef.StartActivity;

            ArrayList activityList = new ArrayList();
            // The first activity found from the start node is the one the instance begins at; an
            // empty result leads to the exception below.
            WfBusinessManager.GetFirstToolActivity(start, out activityList);
            if (activityList.Count > 0)
            {
                toolActivity = (Activity)activityList[0];
            }
            if (null == toolActivity)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("找到相应的流程，但未找到可启动的活动，启动失败！", "011005024310"));
            }

            //创建并启动流程
            string assignmentId;
            // Creates and starts the instance as the login user, not the employee, and returns the
            // first task's ID. The extra arguments are positional: customBill, url, title.
            processInstId = WfBusinessManager.CreateAndStartWfProcess(procDef.Package.Id, procDef.Id, toolActivity,
                                                connInfo.UserID, connInfo.UserName, businessObjName, businessObjId, procInstName,
                                                out assignmentId, new object[]{customBill, url, title});

            //获取需要同步给业务对象的工作流数据参数
            string[] workflowDataFields;
            // Asks which business-object fields the first task outputs; with none, there is
            // nothing to synchronize.
            WfBusinessManager.GetAppOutParameters(assignmentId, out workflowDataFields);
            if (null == workflowDataFields || workflowDataFields.Length == 0)
            {
                WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);
                //提前完结任务
                assign.Complete();
                return true;
            }

            object[] workflowDataFieldValues = new object[workflowDataFields.Length];
            InvokedBussinessObjectInfo adapterInvokedBussinessObjectInfo = new InvokedBussinessObjectInfo();
            adapterInvokedBussinessObjectInfo.InvokedFieldNames = new string[workflowDataFields.Length];
            for (int i = 0; i < workflowDataFields.Length; i++)
            {
                adapterInvokedBussinessObjectInfo.InvokedFieldNames[i] = workflowDataFields[i];
            }

            string outBusinessObjId, outUserId;
            workflowDataFieldValues = WorkflowRuntime.Adapter.GetBusinessObjFieldValue(adapterInvokedBussinessObjectInfo, businessObjName, businessObjId,
                                                    out outBusinessObjId, out outUserId);
            // Positional match between names and values, as in SubmitAssignment; a count mismatch
            // throws before the engine receives anything.
            if (workflowDataFieldValues.Length != workflowDataFields.Length)
            {
                throw new Exception(KDResource.GetResource(connInfo.CurrentCultureInfo, "Can't get workflow out datafield", typeof(AssignmentManager)));
            }

            //开始执行工作流后续环节
            SetWfDataFieldValues(assignmentId, workflowDataFieldValues, businessObjId, businessObjName);
            // The values are sent through SetWfDataFieldValues; unlike the no-field branch, the
            // task is not completed directly here.
            return true;
        }

        /// <summary>
        /// Needs an active web request whose Session holds a KDConnectionInfo under
        /// "ConnectionInfo"; outside a request, HttpContext.Current is null and the method throws.
        /// </summary>
        public static void StartProcess(string processId, string businessObjId, string resourceId, string userId,
                                    string resourceName, string resoucePosId, out string processInstId, out ArrayList acitivityInstanceInforList)
        {
            acitivityInstanceInforList = new ArrayList();
            processInstId = null;

            //获取流程定义
            Process procDef = DefinitionManager.GetProcessDefinition("Global", processId);
            if (null == procDef)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("未找到匹配的流程，启动失败！", "011005024308"));
            }

            WfResourceCollection resources = new WfResourceCollection();

            //获取流程的起始活动
            Activity toolActivity = null;
            Activity start = procDef.StartActivity;

            ArrayList activityList = new ArrayList();
            WfBusinessManager.GetFirstToolActivity(start, out activityList);
            if (activityList.Count > 0)
            {
                toolActivity = (Activity)activityList[0];
            }

            // The registering user comes from the session connection, while the initiator set
            // below comes from the userId and resourceName arguments.
            KDConnectionInfo userInfo = (KDConnectionInfo)HttpContext.Current.Session["ConnectionInfo"];

            if (null == toolActivity)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("找到相应的流程，但未找到可启动的活动，启动失败！", "011005024310"));
            }

            // Each call generates a new GUID string as the instance ID, so repeated calls create
            // separate instances.
            processInstId = Guid.NewGuid().ToString();

            WfProcess newProc = WfFactory.CreateWfProcess(procDef.Package.Id, procDef.Id, processInstId, "");
            // Records the start with the literal "Apprival" and the business object ID before the
            // initiator is set.
            WfBusinessManager.RegisterProcessStartInfo(processInstId, userInfo.UserID, userInfo.UserName, "Apprival", businessObjId);
            WfFactory.SetWfProcessInitiator(processInstId, userId, resourceName);

            ((WfExecutionObject)newProc).State = "open.running";
            WfActivity actInst = WfFactory.CreateWfActivity(toolActivity, newProc, "");


            try
            {
                // The performer position and the exchange list are placed in Session only for the
                // duration of Activate; the finally block clears both keys even when Activate
                // throws.
                HttpContext.Current.Session["workflowperformerpositionid"] = resoucePosId;
                HttpContext.Current.Session["workflowacitivityassignment"] = acitivityInstanceInforList;

                ArrayList resourceList = new ArrayList();
                // Activate receives a new, separate empty list; the activity data comes back
                // through the Session slot instead.
                actInst.Activate(resourceList);
            }
            finally
            {

                //获取所有需要创建的活动实例信息
                object tmp = HttpContext.Current.Session["workflowacitivityassignment"];
                HttpContext.Current.Session["workflowacitivityassignment"] = null;
                HttpContext.Current.Session["workflowperformerpositionid"] = null;
                // A bool in the slot keeps the empty list; anything else, including null, replaces
                // the output by cast.
                if (!(tmp is bool))
                {
                    acitivityInstanceInforList = (ArrayList)tmp;
                }
            }
        }

        public static void StartProcess(KDConnectionInfo connInfo, string processId, string businessObjId, string resourceId, string userId,
                                    string resourceName, string resoucePosId, out string processInstId, out ArrayList acitivityInstanceInforList)
        {
            // Sets the global DbSetting from the given connection; unlike the overload above, it
            // needs no web context and passes data through the process context.
            WorkflowRuntime.DbSetting = new DefaultDbSetting(connInfo);

            acitivityInstanceInforList = new ArrayList();
            processInstId = null;

            //获取流程定义
            Process procDef = DefinitionManager.GetProcessDefinition("Global", processId);
            if (null == procDef)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("未找到匹配的流程，启动失败！", "011005024308"));
            }

            WfResourceCollection resources = new WfResourceCollection();

            //获取流程的起始活动
            Activity toolActivity = null;
            Activity start = procDef.StartActivity;

            ArrayList activityList = new ArrayList();
            WfBusinessManager.GetFirstToolActivity(start, out activityList);
            if (activityList.Count > 0)
            {
                toolActivity = (Activity)activityList[0];
            }

            if (null == toolActivity)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("找到相应的流程，但未找到可启动的活动，启动失败！", "011005024310"));
            }

            processInstId = Guid.NewGuid().ToString();

            WfProcess newProc = WfFactory.CreateWfProcess(procDef.Package.Id, procDef.Id, processInstId, "");
            WfBusinessManager.RegisterProcessStartInfo(processInstId, connInfo.UserID, connInfo.UserName, "Apprival", businessObjId);
            WfFactory.SetWfProcessInitiator(processInstId, userId, resourceName);

            ((WfExecutionObject)newProc).State = "open.running";
            WfActivity actInst = WfFactory.CreateWfActivity(toolActivity, newProc, "");


            // The exchange keys are placed in the process's own context before activation, and
            // both are removed in the finally block.
            Hashtable processContext = ((WfExecutionObject)newProc).ProcessContext;
            try
            {
                if (processContext.ContainsKey("workflowperformerpositionid"))
                    processContext["workflowperformerpositionid"] = resoucePosId;
                else
                    processContext.Add("workflowperformerpositionid", resoucePosId);

                // The slot starts as false rather than a list, and the activity data is collected
                // through the list passed to Activate.
                if (processContext.Contains("workflowacitivityassignment"))
                    processContext["workflowacitivityassignment"] = false;
                else
                    processContext.Add("workflowacitivityassignment", false);

                ((WfExecutionObject)newProc).ProcessContext = processContext;
                // Activate fills the output list directly, so the caller gets it even if the
                // context slot is never changed.
                actInst.Activate(acitivityInstanceInforList);

            }
            finally
            {
                ((WfExecutionObject)newProc).ProcessContext.Remove("workflowperformerpositionid");
                ((WfExecutionObject)newProc).ProcessContext.Remove("workflowacitivityassignment");
            }
        }

        /// <summary>
        /// 开始一个工作流程
        /// </summary>
        /// <param name="connInfo">数据库连接信息</param>
        /// <param name="bizObjId">业务对象Id</param>
        /// <param name="processId">流程Id</param>
        /// <param name="procInstName">流程名称</param>
        /// <param name="assignmentId">任务Id</param>
        private static bool StartProcess(KDConnectionInfo connInfo, string processId, string businessObjId, string businessObjName,
                                         string procInstName, string url, string title, bool customBill, out string processInstId, out string assignmentId, out ArrayList nextActivityInfo)
        {
            // Starts an instance like the private overload above, but never completes the first
            // task; it only reports which activities follow.
            nextActivityInfo = new ArrayList();

            //获取流程定义
            Process procDef = DefinitionManager.GetProcessDefinition("Global", processId.ToLower());
            if (null == procDef)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("未找到匹配的流程，启动失败！", "011005024308"));
            }

            //获取流程的启用日期和禁用日期，并判断是否启用

            DateTime validFrom = procDef.Header.ValidFrom;
            DateTime validTo = procDef.Header.ValidTo;
            DateTime toDay = DateTime.Today;

            // Same inclusive validity window as the other private overload, with built-in
            // definitions exempt.
            if (!DefinitionManager.IsBuildInProcessDefinition(processId.ToLower()))
            {
                if (validFrom > toDay)
                {
                    throw new Exception(WorkflowRuntime.FormatResourceString("流程生效期未到，启动失败！", "011005024311"));
                }
                if (validTo < toDay)
                {
                    throw new Exception(WorkflowRuntime.FormatResourceString("流程有效期已过，启动失败！", "011005024309"));
                }
            }

            //获取流程的起始活动
            Activity toolActivity = null;
            Activity start = procDef.StartActivity;

            ArrayList activityList = new ArrayList();
            WfBusinessManager.GetFirstToolActivity(start, out activityList);
            if (activityList.Count > 0)
            {
                toolActivity = (Activity)activityList[0];
            }
            if (null == toolActivity)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("找到相应的流程，但未找到可启动的活动，启动失败！", "011005024310"));
            }

            //创建并启动流程
            processInstId = WfBusinessManager.CreateAndStartWfProcess(procDef.Package.Id, procDef.Id, toolActivity,
                                                connInfo.UserID, connInfo.UserName, businessObjName, businessObjId, procInstName,
                                                out assignmentId, new object[] { customBill, url, title });

            //获取需要同步给业务对象的工作流数据参数
            string[] workflowDataFields;
            WfBusinessManager.GetAppOutParameters(assignmentId, out workflowDataFields);
            if (null == workflowDataFields || workflowDataFields.Length == 0)
            {
                WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);

                if (assign == null)
                {
                    // A missing first task is reported with its ID in the localized message
                    // instead of failing on a null reference.
                    throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
                }

                //获取后续环节
                nextActivityInfo = assign.Process.QueueNextActivity(assign.Activity.Definition);
                return true;
            }

            object[] workflowDataFieldValues = new object[workflowDataFields.Length];
            InvokedBussinessObjectInfo adapterInvokedBussinessObjectInfo = new InvokedBussinessObjectInfo();
            adapterInvokedBussinessObjectInfo.InvokedFieldNames = new string[workflowDataFields.Length];
            for (int i = 0; i < workflowDataFields.Length; i++)
            {
                adapterInvokedBussinessObjectInfo.InvokedFieldNames[i] = workflowDataFields[i];
            }

            string outBusinessObjId, outUserId;
            workflowDataFieldValues = WorkflowRuntime.Adapter.GetBusinessObjFieldValue(adapterInvokedBussinessObjectInfo, businessObjName, businessObjId,
                                                    out outBusinessObjId, out outUserId);

            if (workflowDataFieldValues.Length != workflowDataFields.Length)
            {
                throw new Exception(KDResource.GetResource(connInfo.CurrentCultureInfo, "Can't get workflow out datafield", typeof(AssignmentManager)));
            }

            // The task is loaded again after the field values have been read, and it must exist
            // before results are set.
            WfAssignment assign1 = WfAssignmentManager.GetWfAssignment(assignmentId);

            if (assign1 == null)
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }

            // The values are stored as the task's results before the next activities are computed,
            // so conditions that read them can pick the route.
            assign1.SetResults(workflowDataFieldValues);


            // Unlike the first private overload, this path does not call SetWfDataFieldValues.
            nextActivityInfo = assign1.Process.QueueNextActivity(assign1.Activity.Definition);
 
            return true;
        }

        private static bool StartProcess(KDConnectionInfo connInfo, string processId, string businessObjId, string businessObjName,
                                         string procInstName, string url, string title,
                                         bool customBill, out string processInstId, out string assignmentId, out Hashtable htActivityInstInfo)
        {
            // Maps each following activity definition to the resources that could handle it; the
            // map starts empty and stays empty if nothing follows.
            htActivityInstInfo = new Hashtable();

            //获取流程定义
            Process procDef = DefinitionManager.GetProcessDefinition("Global", processId.ToLower());
            if (null == procDef)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("未找到匹配的流程，启动失败！", "011005024308"));
            }

            //获取流程的启用日期和禁用日期，并判断是否启用

            DateTime validFrom = procDef.Header.ValidFrom;
            DateTime validTo = procDef.Header.ValidTo;
            DateTime toDay = DateTime.Today;
            if (!DefinitionManager.IsBuildInProcessDefinition(processId.ToLower()))
            {
                if (validFrom > toDay)
                {
                    throw new Exception(WorkflowRuntime.FormatResourceString("流程生效期未到，启动失败！", "011005024311"));
                }
                if (validTo < toDay)
                {
                    throw new Exception(WorkflowRuntime.FormatResourceString("流程有效期已过，启动失败！", "011005024309"));
                }
            }

            //获取流程的起始活动
            Activity toolActivity = null;
            Activity start = procDef.StartActivity;

            ArrayList activityList = new ArrayList();
            WfBusinessManager.GetFirstToolActivity(start, out activityList);
            if (activityList.Count > 0)
            {
                toolActivity = (Activity)activityList[0];
            }
            if (null == toolActivity)
            {
                throw new Exception(WorkflowRuntime.FormatResourceString("找到相应的流程，但未找到可启动的活动，启动失败！", "011005024310"));
            }

            //创建并启动流程
            processInstId = WfBusinessManager.CreateAndStartWfProcess(procDef.Package.Id, procDef.Id, toolActivity,
                                                connInfo.UserID, connInfo.UserName, businessObjName, businessObjId, procInstName,
                                                out assignmentId, new object[] { customBill, url, title });

            //获取需要同步给业务对象的工作流数据参数
            string[] workflowDataFields;
            WfBusinessManager.GetAppOutParameters(assignmentId, out workflowDataFields);
            if (null == workflowDataFields || workflowDataFields.Length == 0)
            {
                WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);

                if (assign == null)
                {
                    throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
                }


                //获取后续环节及其处理人
                ArrayList nextActivityInfo = assign.Process.QueueNextActivity(assign.Activity.Definition);

                WfProcess assignProcess = assign.Process;

                // For each next activity, its performers are resolved to participants, and each
                // participant to resources; null resource results are skipped. Example: activity A
                // with two participants, each resolving to one resource, maps A to two resources.
                foreach (Activity actDef in nextActivityInfo)
                {
                    WfResourceCollection resources = new WfResourceCollection();
                    ParticipantCollection participants = _wfClient.GetParticipant(assignProcess, actDef, actDef.Performers);
                    foreach (Participant participant in participants)
                    {
                        WfResourceCollection resource = WfResourceManager.GetResource(participant, assignProcess);
                        if (resource != null)
                        {
                            resources.AddRange(resource);
                        }
                    }

                    // A definition already present keeps its first entry, so a duplicate in the
                    // queue is not added twice.
                    if (!htActivityInstInfo.Contains(actDef))
                    {
                        htActivityInstInfo.Add(actDef, resources);
                    }
                }
                return true;
            }

            object[] workflowDataFieldValues = new object[workflowDataFields.Length];
            InvokedBussinessObjectInfo adapterInvokedBussinessObjectInfo = new InvokedBussinessObjectInfo();
            adapterInvokedBussinessObjectInfo.InvokedFieldNames = new string[workflowDataFields.Length];
            for (int i = 0; i < workflowDataFields.Length; i++)
            {
                adapterInvokedBussinessObjectInfo.InvokedFieldNames[i] = workflowDataFields[i];
            }

            string outBusinessObjId, outUserId;
            workflowDataFieldValues = WorkflowRuntime.Adapter.GetBusinessObjFieldValue(adapterInvokedBussinessObjectInfo, businessObjName, businessObjId,
                                                    out outBusinessObjId, out outUserId);

            if (workflowDataFieldValues.Length != workflowDataFields.Length)
            {
                throw new Exception(KDResource.GetResource(connInfo.CurrentCultureInfo, "Can't get workflow out datafield", typeof(AssignmentManager)));
            }

            WfAssignment assign1 = WfAssignmentManager.GetWfAssignment(assignmentId);

            if (assign1 == null)
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }

            // Results are set before the next activities are queued, as in the ArrayList variant,
            // so routing can depend on the business values.
            assign1.SetResults(workflowDataFieldValues);


            ArrayList arrayNextActInfo = assign1.Process.QueueNextActivity(assign1.Activity.Definition);

            WfProcess assignProcess1 = assign1.Process;

            // Builds the same activity-to-resources map as the no-field branch, from the queued
            // activities of the updated task.
            foreach (Activity actDef in arrayNextActInfo)
            {

                WfResourceCollection resources = new WfResourceCollection();
                ParticipantCollection participants = _wfClient.GetParticipant(assignProcess1, actDef, actDef.Performers);
                foreach (Participant participant in participants)
                {
                    WfResourceCollection resource = WfResourceManager.GetResource(participant, assignProcess1);
                    if (resource != null)
                    {
                        resources.AddRange(resource);
                    }
                }

                if (!htActivityInstInfo.Contains(actDef))
                {
                    htActivityInstInfo.Add(actDef, resources);
                }

            }

            return true;
        }

        /// <summary>
        /// 获取需要同步业务对象的数据参数
        /// </summary>
        /// <param name="assignmentId">任务ID</param>
        /// <returns>流程数据参数名称集合</returns>
        private static string[] GetOutParameters(string assignmentId)
        {
            // Pass-through to the shared client; it returns the output field names for a task.
            return _wfClient.GetAppOutParameters(assignmentId);
        }

        /// <summary>
        /// 同步处理工作流和业务对象之间的数据
        /// </summary>
        /// <param name="assignmentId">任务ID</param>
        /// <param name="dataFieldValues">需要同步的业务对象</param>
        private static void SetWfDataFieldValues(string assignmentId, object[] dataFieldValues, string businessObjId, string businessObjName)
        {
            // An empty task ID is ignored silently, so nothing is sent to the engine.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                return;
            }
            _wfClient.SetWfDataFieldValues(assignmentId, dataFieldValues, businessObjId, businessObjName);
        }

        /// <summary>
        /// 提交工作任务
        /// </summary>
        /// <param name="assignmentId">任务ID号</param>
        private static void CompleteAssignment(string assignmentId, string[] businessObjId)
        {
            // Ignores an empty task ID; otherwise it forwards the ID and the business object IDs
            // to the client.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                return;
            }
            _wfClient.CompleteAssignment(assignmentId, businessObjId);
        }

        /// <summary>
        /// 完结工作任务
        /// </summary>
        /// <param name="assignmentId">任务Id</param>
        /// <param name="businessObjId">业务对象Id</param>
        /// <param name="businessObjName">业务对象名称</param>
        /// <param name="nextActivityIds">下一个环节Id，格式：ID1|IDCount</param>
        /// <param name="nextParticipantIds">下一个环节参与者Id，格式：ID1|ID2……|IDCount</param>
        public static void CompleteAssignment(string assignmentId, string businessObjId, string businessObjName, string nextActivityIds, string nextParticipantIds)
        {
            // Unlike SubmitAssignment, an empty task ID is an error here; an unknown ID raises a
            // WfException with the ID in the message.
            if (assignmentId == null || assignmentId.Length == 0)
            {
                throw new ArgumentException("assignmentId");
            }

            //获取任务实体
            WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);

            if (assign == null)
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }

            // Only the next-activity and participant hints are set here; there is no back target
            // and no approval opinion.
            Hashtable processContext = ((WfExecutionObject)assign.Process).ProcessContext;

            //在ProcessContext中保存下一环节Id和下一环节的参与者ID
            if (nextActivityIds != null && nextActivityIds != "")
            {
                // Same two-part rule: "ACT2|1" stores "ACT2", and any other number of parts stores
                // nothing.
                string[] actvityTmp = nextActivityIds.Split('|');
                if (actvityTmp.Length == 2)
                {
                    if (processContext.ContainsKey("@NextActivityIds"))
                    {
                        processContext["@NextActivityIds"] = actvityTmp[0];
                    }
                    else
                    {
                        processContext.Add("@NextActivityIds", actvityTmp[0]);
                    }
                }
            }
            // nextParticipantIds is trimmed without a null check, so callers must pass at least an
            // empty string.
            if (nextParticipantIds.Trim() != string.Empty)
            {
                string[] empIdsTmp = nextParticipantIds.Split('|');
                if (empIdsTmp.Length == 2)
                {
                    if (processContext.ContainsKey("@NextActivityParticipantIds"))
                    {
                        processContext["@NextActivityParticipantIds"] = empIdsTmp[0];
                    }
                    else
                    {
                        processContext.Add("@NextActivityParticipantIds", empIdsTmp[0]);
                    }
                }
            }
            ((WfExecutionObject)assign.Process).ProcessContext = processContext;

            // The hints must be stored on the process before this call, so the engine sees them
            // while creating the next activities.
            _wfClient.CompleteAssignment(assign);

            // Links the business object to the completed task and its process instance, only after
            // completion succeeded.
            WfBusinessManager.RegisterRefBusinessObj(businessObjId, businessObjName, assign.Id, assign.ProcessInstId);

            // Rereads the context after completion, so the cleanup removes keys from the current
            // table rather than the one edited before.
            processContext = ((WfExecutionObject)assign.Process).ProcessContext;

            bool changed = false;
            //后续环节不存在，提前结束时，后续环节的对应键值应该清空
            if (nextActivityIds != null && nextActivityIds != "")
            {
                RemoveNextActivityInfo(nextActivityIds, assign, ref processContext, ref changed);
            }
            if (nextParticipantIds.Trim() != string.Empty)
            {
                RemoveNextActivityParticipantInfo(nextParticipantIds, assign, ref processContext, ref changed);
            }

            // The context is written back only when one of the helpers removed a key.
            if (changed)
            {
                ((WfExecutionObject)assign.Process).ProcessContext = processContext;
            }
        }

        /// <summary>
        /// 移除流程过程变量中的下一环节信息
        /// </summary>
        /// <param name="nextActivityIds"></param>
        /// <param name="assignment"></param>
        /// <param name="processContext"></param>
        /// <param name="needSave"></param>
        private static void RemoveNextActivityInfo(string nextActivityIds, WfAssignment assignment, ref Hashtable processContext, ref bool needSave)
        {
            // Loads the context from the task's process only when the caller has none. The
            // reloaded table is returned through the ref parameter, so later helpers reuse it.
            if (processContext == null)
                processContext = ((WfExecutionObject)assignment.Process).ProcessContext;
            if (processContext.ContainsKey("@NextActivityIds"))
            {
                processContext.Remove("@NextActivityIds");
                // The flag is only ever set to true, never reset, so across several helper calls
                // it reports whether any of them removed a key.
                needSave = true;
            }

        }
        /// <summary>
        /// 移除流程过程变量中的下一环节处理人信息
        /// </summary>
        /// <param name="nextActivityIds"></param>
        /// <param name="assignment"></param>
        /// <param name="processContext"></param>
        /// <param name="needSave"></param>
        private static void RemoveNextActivityParticipantInfo(string nextParticipantIds, WfAssignment assignment, ref Hashtable processContext, ref bool needSave)
        {
            // Same lazy load and ref hand-back as RemoveNextActivityInfo, for the participant key.
            if (processContext == null)
                processContext = ((WfExecutionObject)assignment.Process).ProcessContext;

            if (processContext.ContainsKey("@NextActivityParticipantIds"))
            {
                processContext.Remove("@NextActivityParticipantIds");
                // Also only raises the shared flag, so callers can chain both helpers and write
                // back once.
                needSave = true;
            }
        }

        /// <summary>
        /// 解析业务对象信息
        /// </summary>
        /// <param name="objInfo">业务对象类型</param>
        /// <param name="type">aname：业务对象英文名，prop业务对象属性</param>
        /// <returns></returns>
        private static string ParseBusinessObjInfo(string objInfo, string type)
        {
            // Null or empty input yields an empty string before any split.
            if (objInfo == null || objInfo.Length == 0)
            {
                return string.Empty;
            }
            // Splits on dots and counts segments from the end. Example: "Ns.Bill.Amount" gives
            // "Bill" for "name" and "Amount" for "prop".
            char[] splitUp = { '.' };
            string[] arr = objInfo.Split(splitUp);

            switch (type.ToLower())
            {
                case "name":
                    return arr[arr.Length - 2];
                case "prop":
                    return arr[arr.Length - 1];

                // Any other type string behaves like "name". A value with no dot has one segment,
                // so those cases index before the array start and throw IndexOutOfRangeException.
                default:
                    return arr[arr.Length - 2];
            }
        }

        private static string GetBusinessObjectId(string assignmentId)
        {
            // Pass-through to the shared client; it returns the business object ID recorded for a
            // task.
            return _wfClient.GetBusinessObjectId(assignmentId);
        }

        private static WorkItem GetWorkItem(string assignmentId)
        {
            // Pass-through that returns the work item; GetBillId reads its Url.
            return _wfClient.GetWorkItem(assignmentId);
        }

        /// <summary>
        /// 由任务ID取得单据ID
        /// </summary>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        private static string GetBillId(string assignmentId)
        {
            // The work item must exist; an empty or missing Url yields an empty string.
            WorkItem item = GetWorkItem(assignmentId);
            if (null == item.Url || item.Url.Length == 0)
            {
                return string.Empty;
            }
            // Takes the 36 characters after "BillId=", the length of a hyphenated GUID. Example:
            // in "Edit.aspx?BillId=…" the key starts at index 10, so reading starts at 17. A
            // shorter remainder makes Substring throw.
            return item.Url.Substring(item.Url.IndexOf("BillId=") + 7, 36);
        }

        /// <summary>
        /// 获取任务当前的处理状态
        /// </summary>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        public static string GetAssignmentStatus(string assignmentId)
        {
            // An unknown task gives an empty string rather than null.
            WorkItem item = _wfClient.GetWorkItem(assignmentId);
            if (item != null)
            {
                return item.Status;
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取任务当前的处理状态
        /// </summary>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        public static string GetAssignmentStatus(KDConnectionInfo conn, string assignmentId)
        {
            // Changes the connection of the shared client for every later caller, not only for
            // this lookup.
            _wfClient.ConnectionInfo = conn;
            WorkItem item = _wfClient.GetWorkItem(assignmentId);
            if (item != null)
            {
                return item.Status;
            }
            return string.Empty;
        }
        /// <summary>
        /// 获取后续环节
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="businessObject"></param>
        /// <param name="operation"></param>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        public static ArrayList GetNextActivity(KDConnectionInfo connInfo, object businessObject, string operation, string assignmentId)
        {
            //获取操作类型，判断用户做出的操作，是提交还是审核
            if (operation == null || operation.Length == 0)
            {
                // An empty operation gives an empty list, and no employee check is made in that
                // case.
                return new ArrayList();
            }

            if (connInfo.EmployeeOrgInfo.EmployeeID == null || connInfo.EmployeeOrgInfo.EmployeeID.Length == 0)
            {
                // A missing employee ID throws, with the same message wording as in
                // SubmitAssignment.
                throw new ArgumentNullException("assignmentId is null");
            }

            string businessObjId = "";
            string businessObjName = "";

            //获取业务对象Id和业务对象名
            businessObjId = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ID").ToString();
            businessObjName = WorkflowRuntime.Adapter.GetBusinessObjProperty(businessObject, "ObjectName").ToString();

            // Passes the employee ID as the user ID, matching the identity that SubmitAssignment
            // uses.
            return GetNextActivity(connInfo,
                connInfo.EmployeeOrgInfo.EmployeeID,
                connInfo.UserName,
                operation,
                assignmentId,
                businessObjId,
                businessObjName);
        }

        /// <summary>
        /// 获取后续环节
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="businessObject"></param>
        /// <param name="operation"></param>
        /// <param name="assignmentId"></param>
        /// <returns></returns>
        public static ArrayList GetNextActivity(KDConnectionInfo connInfo, string operation, string assignmentId, string businessObjId, string businessObjName)
        {
            //获取操作类型，判断用户做出的操作，是提交还是审核
            if (operation == null || operation.Length == 0)
            {
                // Same checks as the object overload, for callers that already have the ID and
                // name.
                return new ArrayList();
            }

            if (connInfo.EmployeeOrgInfo.EmployeeID == null || connInfo.EmployeeOrgInfo.EmployeeID.Length == 0)
            {
                throw new ArgumentNullException("assignmentId is null");
            }

            return GetNextActivity(connInfo, connInfo.EmployeeOrgInfo.EmployeeID,
                connInfo.UserName,
                operation,
                assignmentId,
                businessObjId,
                businessObjName);
        }

        private static ArrayList GetNextActivity(KDConnectionInfo connInfo, string userId, string userName, string operation, string assignmentId,
                string businessObjId, string businessObjName)
        {
            // An empty task ID returns an empty list without touching the engine.
            ArrayList data = new ArrayList();

            //判断任务ID是否为空
            if ((assignmentId == null) || (assignmentId.Length == 0))
            {
                return data;
            }

            //获取额外参数
            string[] workflowDataFields;
            WfBusinessManager.GetAppOutParameters(assignmentId, out workflowDataFields);
            if ((workflowDataFields == null) || (workflowDataFields.Length == 0))
            {
                WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);
                if (assign == null)
                {
                    throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
                }
                // Without output fields, the following activities are computed from the task's
                // definition with the results it already has.
                data = assign.Process.QueueNextActivity(assign.Activity.Definition);

                return data;
            }


            //从当前环节中获取工作流的数据参数信息，并且存储到输出流程数据参数集中
            object[] workflowDataFieldValues = new object[workflowDataFields.Length];

            InvokedBussinessObjectInfo adapterInvokedBussinessObjectInfo = new InvokedBussinessObjectInfo();
            adapterInvokedBussinessObjectInfo.InvokedFieldNames = new string[workflowDataFields.Length];
            for (int i = 0; i < workflowDataFields.Length; i++)
            {
                adapterInvokedBussinessObjectInfo.InvokedFieldNames[i] = workflowDataFields[i];
            }

            // The adapter's out values overwrite the local businessObjId and userId parameters;
            // nothing later in this method reads them.
            workflowDataFieldValues = WorkflowRuntime.Adapter.GetBusinessObjFieldValue(
                adapterInvokedBussinessObjectInfo,
                businessObjName,
                businessObjId,
                out businessObjId,
                out userId);

            // Names and values must match one to one, as in the submit and start paths.
            if (workflowDataFieldValues.Length != workflowDataFields.Length)
            {
                throw new Exception(KDResource.GetResource(
                    connInfo.CurrentCultureInfo,
                    "Can't get workflow out datafield",
                    typeof(AssignmentManager)));
            }

            if ((assignmentId == null) || (assignmentId.Length == 0) || (workflowDataFieldValues == null) || (workflowDataFieldValues.Length == 0))
            {
                throw new ArgumentException();
            }

            WfAssignment assign1 = WfAssignmentManager.GetWfAssignment(assignmentId);

            if (assign1 == null)
            {
                throw new WfException(string.Format(WorkflowRuntime.FormatResourceString("无效的任务ID：[{0}]", "011005053768"), assignmentId));
            }

            // Previewing sets the read values as the task's results, so the task keeps them even
            // though it is not completed here.
            assign1.SetResults(workflowDataFieldValues);
            data = assign1.Process.QueueNextActivity(assign1.Activity.Definition);


            return data;
        }

        public static Hashtable GetNextHandlerInfo(KDConnectionInfo connInfo, object businessObject, string operation, string assignmentId)
        {
            // Reuses GetNextActivity, so an empty operation or task ID gives an empty activity
            // list and the returned map is empty.
            ArrayList nextActivityInfo = GetNextActivity(connInfo, businessObject, operation, assignmentId);
            // The task is loaded separately to get its process; participants are resolved against
            // that process.
            WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);
            WfProcess assignProcess = assign.Process;

            Hashtable htActivityInstInfo1 = new Hashtable();
            foreach (Activity actDef in nextActivityInfo)
            {
                WfResourceCollection resources = new WfResourceCollection();
                ParticipantCollection participants = _wfClient.GetParticipant(assignProcess, actDef, actDef.Performers);
                foreach (Participant participant in participants)
                {
                    WfResourceCollection resource = WfResourceManager.GetResource(participant, assignProcess);
                    if (resource != null)
                    {
                        resources.AddRange(resource);
                    }
                }

                // Keeps the first entry for a repeated activity definition, like the start variant
                // that returns a map.
                if (!htActivityInstInfo1.Contains(actDef))
                {
                    htActivityInstInfo1.Add(actDef, resources);
                }
            }

            return htActivityInstInfo1;
        }

        public static Hashtable GetNextHandlerInfo(KDConnectionInfo connInfo, string operation, string assignmentId, string businessObjId, string businessObjName)
        {
            // Same activity-to-resources mapping for callers that pass the object ID and name as
            // strings.
            ArrayList nextActivityInfo = GetNextActivity(connInfo, operation, assignmentId, businessObjId, businessObjName);
            WfAssignment assign = WfAssignmentManager.GetWfAssignment(assignmentId);
            WfProcess assignProcess = assign.Process;

            Hashtable htActivityInstInfo1 = new Hashtable();
            foreach (Activity actDef in nextActivityInfo)
            {
                WfResourceCollection resources = new WfResourceCollection();
                ParticipantCollection participants = _wfClient.GetParticipant(assignProcess, actDef, actDef.Performers);
                foreach (Participant participant in participants)
                {
                    WfResourceCollection resource = WfResourceManager.GetResource(participant, assignProcess);
                    if (resource != null)
                    {
                        resources.AddRange(resource);
                    }
                }

                // Each activity maps to all non-null resources from all its participants; an
                // activity whose participants resolve to nothing maps to an empty collection.
                if (!htActivityInstInfo1.Contains(actDef))
                {
                    htActivityInstInfo1.Add(actDef, resources);
                }
            }

            return htActivityInstInfo1;
        }
    }
}
