/*
 * Upgrades stored workflow data to a newer model. On first load the page tests, in a fixed order,
 * for old workflow definitions, unpublished built-in processes and stale document hash codes, and
 * either shows a confirm prompt, recording the finding in ViewState, or transfers to a notice
 * page. The confirm link runs lbSure_Click, which rewrites and republishes old definitions and
 * publishes built-in processes. It then either only renumbers hash codes or copies old process and
 * activity instances, assignments, message links and form fields into the newer tables. Most SQL
 * steps skip rows already migrated, so reruns touch only what remains.
 */
using System;
using System.Web.UI;
using Kingdee.HR.Base;
using System.Collections;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Data;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using System.Web.UI.WebControls;
using System.Xml;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Workflow
{
    public class ProcessUpgrade : KDBasePage
    {
        /// <summary>
        /// The three KDErpButton controls only receive localized captions in InitializeComponent;
        /// no handler in this class is attached to any of them.
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnClose;
        /// <summary>
        /// lbShowText carries the confirm question chosen by Page_Load; it is left empty when
        /// Page_Load transfers to the notice page instead.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbShowText;
        protected System.Web.UI.WebControls.Label lbMsg;
        /// <summary>
        /// lbSure is the confirm link; its Click event runs the whole upgrade in lbSure_Click.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbSure;
        /// <summary>
        /// ltscript is reset to empty text on every load, so script placed in it by one request is
        /// not sent again with the next.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Status reads as "load" while nothing is stored in ViewState and becomes "upgrading" once
        /// lbSure_Click starts. It round-trips through ViewState, so it belongs to one page
        /// instance and is not shared between users.
        /// </summary>
        protected String Status
        {
            get
            {
                if (ViewState["Status"] == null)
                {
                    return "load";
                }
                else
                {
                    return ViewState["Status"].ToString();
                }
            }
            set
            {
                ViewState["Status"] = value;
            }
        }
        /// <summary>
        /// Set on first load only when no old definition needs upgrading but built-in processes
        /// still need publishing. On the confirm postback the full path still runs, but this flag
        /// keeps SetTaskDealed from marking old messages as handled. A missing ViewState entry
        /// reads as false.
        /// </summary>
        protected bool IsOnlyPublishOneStep
        {
            set { ViewState["IsOnlyPublishOneStep"] = value; }
            get
            {
                if (ViewState["IsOnlyPublishOneStep"] == null)
                {
                    return false;
                }
                return (bool)ViewState["IsOnlyPublishOneStep"];
            }
        }

        /// <summary>
        /// Set on first load only when the hash-code check is the first one that applies. When
        /// true, lbSure_Click skips every definition, publish and instance step and runs only the
        /// version-driven hash and ATS updates. A missing ViewState entry reads as false.
        /// </summary>
        protected bool IsOnlyUpdateHashCode
        {
            set { ViewState["IsOnlyUpdateHashCode"] = value; }
            get
            {
                if (ViewState["IsOnlyUpdateHashCode"] == null)
                {
                    return false;
                }
                return (bool)ViewState["IsOnlyUpdateHashCode"];
            }
        }

        #region 页面初始化
        //页面初始化
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ProcessUpgrade));
            // 在此处放置用户代码以初始化页面
            ltscript.Text = "";
            
           
            // The checks run only on the first request; on the confirm postback the flags set here
            // are read back from ViewState instead of being computed again.
            if (!IsPostBack)
            {
                // The three checks are ordered and the first that applies sets the prompt and
                // returns, so at most one flag is set. This first branch sets neither flag, which
                // makes the postback run the full upgrade path with SetTaskDealed included.
                if (Kingdee.Erp.Base.Workflow.Process.IsNeedUpgradeOldWorkflow(ConnectionInfo))
                {
                    lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("存在未完成升级的工作流，你确认现在要升级所有这些工作流吗？", "009001024653");
                    return;
                }
                // Reached only when no old definition needs upgrading; the flag still lets the
                // postback run the full path but with SetTaskDealed left out.
                if (Kingdee.Erp.Base.Workflow.Process.IsNeedPublishOneStep(ConnectionInfo))
                {
                    IsOnlyPublishOneStep = true;
                    lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("存在未发布的内置人事事务流程，你确认现在要发布这些流程吗？", "009001024663");
                    return;
                }
                // Reached only when neither earlier check applies; the flag restricts the postback
                // to the hash-code and ATS steps.
                if (Kingdee.Erp.Base.Workflow.Process.IsNeedUpdateDocumentHashCode(ConnectionInfo))
                {
                    IsOnlyUpdateHashCode = true;
                    lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("存在未完成升级的工作流，你确认现在要升级所有这些工作流吗？", "009001024653");
                    return;
                }
                //当工作流已经升级完毕之后显示
                String message = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，没有可升级的工作流！", "009001024654"));
                String url = "../ErrHandle/HumanSystemSuccess.aspx?msg=" + message;
                
                // Server.Transfer hands the request to the notice page on the server, so this
                // page's confirm prompt is never rendered.
                Server.Transfer(url);
               
            }
            


        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so that the Load and Click handlers are
        /// attached before the page raises those events.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //

            InitializeComponent();

            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            //
            //修改多语言文本
            //
            imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009001024329");
            imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009001024330");
            imgBtnClose.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("关闭", "009001024393");
        }
        #endregion  

        #region 升级方法
        /// <summary>
        /// 获得升级前的旧的工作流
        /// </summary>
        /// <returns></returns>
        private DataTable GetNeedUpgradeProcess()
        {
            // The LIKE has no wildcards, so only processes whose stored XML is exactly the text
            // oldData are returned. After a successful upgrade the XML is replaced, and after a
            // failed one it becomes upgradefailed, so either way the process drops out of later
            // runs.
            string sqlStr = @"SELECT FProcessID,FPublishStatus,FServiceID,FName FROM t_Wf_DefProcess WHERE FProcessXml like 'oldData'";
            DataTable processTable;
            // The table comes back through the out parameter; lbSure_Click stops without writing
            // any script when it is null.
            DbUtils.RunSelectCommand(sqlStr, out processTable);
            return processTable;
        }
        /// <summary>
        /// 获得流程的定义文件的Hash值
        /// </summary>
        /// <param name="processDefId">流程定义Id</param>
        /// <returns></returns>
        private int GetHashCode(Guid processDefId)
        {
            // Looks up the run-time copy of a definition, whose document hash SaveInstance writes
            // into FDocHashCode of each copied instance. This is an overload taking a Guid, not an
            // override of object.GetHashCode.
            string sqlStr = "select FDocumentHashCode from T_WF_RunProcessDef where FProcessId=?";
            DataTable hashCodeTable;
            DbUtils.RunSelectCommand(sqlStr, out hashCodeTable, DbUtils.MakeGuidInParam("FProcessId", processDefId));
            // Returns the first row's hash, or -1 when the definition has no run-time row;
            // SaveInstance treats -1 as the signal to count the instance as ignored instead of
            // inserting it.
            if (hashCodeTable.Rows.Count > 0)
                return (int)hashCodeTable.Rows[0]["FDocumentHashCode"];
            else
                return -1;
        }

        /// <summary>
        /// Reads FUniqueId for a definition id passed as a 36-character string. It indexes Rows[0]
        /// directly, so an id with no run-time row throws; SaveInstance calls it only after
        /// GetHashCode found a row for the same definition, and any throw lands in SaveInstance's
        /// catch.
        /// </summary>
        private string GetProcessUniqueId(string processId)
        {
            string sqlStr = "select FUniqueId from T_WF_RunProcessDef where FProcessId=?";
            DataTable uniqueIdTable;
            DbUtils.RunSelectCommand(sqlStr, out uniqueIdTable, DbUtils.MakeVarCharInParam("FProcessId", processId, 36));
            return DbUtils.GetStringValue(uniqueIdTable.Rows[0]["FUniqueId"], "00000000-0000-0000-0000-000000000000");
        }

        /// <summary>
        /// 保存流程实例
        /// </summary>
        /// <param name="ignoreProInstCount">忽略流程实例个数</param>
        /// <param name="ignoreActivityInstCount">忽略活动实例个数</param>
        private string SaveInstance(out int ignoreProInstCount, out int ignoreActivityInstCount)
        {
            // Two error logs are kept, one for process instances and one for activity instances;
            // the return value joins them with a tilde.
            string strErr = "";
            string strErrActInst = "";
            //获得数据内容
            Hashtable contextData = new Hashtable();
            // A one-entry Hashtable is serialized once with BinaryFormatter, and the same bytes
            // are written as both FContextData and FResultData of every row inserted by both
            // loops.
            contextData.Add("myKey","myValue");
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, contextData);
            byte[] contextDataBytes = ms.ToArray();
            ms.Close();

            //获得流程实例
            string sqlStr = @"SELECT A.Id AS FKey,NULL AS FDescription,1 AS FPriority,B.Name AS FName,
								FState =(CASE WHEN A.State=4 THEN 'closed.terminated' WHEN A.State=5 THEN 'closed.completed' END),
								A.CreationTime AS FLastStateTime,'WfProcess' AS FObjectType,A.CreationTime AS FCreationTime,
								'Global' AS FPackageId,A.DefinitionId AS FProcessDefId,NULL AS FProcessUniqueId,0 AS FDocHashCode,
								A.Id AS FProcessInstId,NULL AS FCompleteDateTime,NULL AS FParentActivityKey,
								NULL AS FActivityDefId,NULL AS FLimit,NULL AS FDurationUnit,0 AS FIsAutoCreate,B.Name AS FProcessDefName,
								NULL AS FActivityDefName,'' AS FPackageName,NULL AS FPageUrl,
								CASE WHEN A.InitiatorEmId IS NULL THEN '00000000-0000-0000-0000-000000000000' ELSE U.ID END AS FInitiatorId,
								C.Name AS FInitiatorName,'Wf' AS FProcessDefType,NULL AS FTransitionId,B.Name AS FProcessInstName
							FROM Wf_ProcessInstances A,Wf_Processes B,hm_employees C
                                INNER JOIN HRMS_Users U ON U.FEmpID = C.EM_ID 
							WHERE A.DefinitionId = B.Id
							    AND C.EM_ID=A.InitiatorEmId 
							    AND (A.State=4 OR A.State=5)
							    AND A.Id Not In(SELECT FKey FROM T_WF_RunObject)";
            // Selects old process instances in state 4 or 5, mapped to closed.terminated and
            // closed.completed, that have no T_WF_RunObject row yet, so a rerun copies only what
            // is left. The inner joins to hm_employees and HRMS_Users keep only instances whose
            // initiator maps to a user, whose ID becomes FInitiatorId.
            DataTable instanceTable;
            DbUtils.RunSelectCommand(sqlStr, out instanceTable);
            // One INSERT with 30 positional placeholders serves both loops. Parameters bind by
            // position, so the order of the Make*InParam calls below must follow the column list;
            // the names passed to them do not decide the binding.
            string insertSql = @"INSERT INTO T_WF_RunObject(FKey,FDescription,FPriority,FName,FContextData,FState,FLastStateTime,
							FObjectType,FCreationTime,FPackageId,FProcessDefId,FProcessUniqueId,FDocHashCode,FResultData,
							FProcessInstId,FCompleteDateTime,FParentActivityKey,FActivityDefId,FLimit,FDurationUnit,
							FIsAutoCreate,FProcessDefName,FActivityDefName,FPackageName,FPageUrl,FInitiatorId,
							FInitiatorName,FProcessDefType,FTransitionId,FProcessInstName)
							VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
            // Counts instances skipped because their definition has no run-time row; rows that
            // throw are logged in strErr and not counted here.
            ignoreProInstCount = 0;
            DataTable dt;
            DateTime completeDateTime;
            // strUnique keeps the last looked-up unique id; in this loop it is set again before
            // each insert.
            string strUnique = "00000000-0000-0000-0000-000000000000";
            foreach (DataRow instanceRow in instanceTable.Rows)
            {
                try
                {                    
                    //获得流程定义文件的HashCode
                    Guid processDefId = (Guid)instanceRow["FProcessDefId"];                    
                    // A result of -1 means T_WF_RunProcessDef has no row for this definition; such
                    // an instance is skipped and only counted.
                    int hashCode = this.GetHashCode(processDefId);
                    if (-1 == hashCode)
                    {
                        //忽略掉找不到流程定义的流程实例
                        ignoreProInstCount++;
                        continue;
                    }
                    strUnique = this.GetProcessUniqueId(processDefId.ToString());
                    // The newest activity by OperationTime supplies the completion time: no
                    // activity row, or a NULL OperationTime, gives DateTime.MinValue.
                    sqlStr = @"select TOP 1 * from Wf_ActivityInstances WHERE ProcessInstId=? ORDER BY OperationTime Desc";
                    // FKey is the old Id; it is turned into text and parsed back into a Guid for
                    // the parameter.
                    DbUtils.RunSelectCommand(sqlStr, out dt, DbUtils.MakeGuidInParam("ProcessInstId", new Guid(instanceRow["FKey"].ToString())));
                    if (dt.Rows.Count == 0)
                    {
                        completeDateTime = DateTime.MinValue;
                    }
                    else if (DBNull.Value == dt.Rows[0]["OperationTime"])
                    {
                        completeDateTime = DateTime.MinValue;
                    }
                    else
                    {
                        completeDateTime = (DateTime)dt.Rows[0]["OperationTime"];
                    }
                    // Nullable columns are mapped explicitly from DBNull to null strings or 0.
                    // Columns such as FState, FProcessDefName and FInitiatorName call ToString
                    // directly, so a DBNull there becomes an empty string.
                    DbUtils.RunCommand(insertSql, DbUtils.MakeVarCharInParam("FKey", instanceRow["FKey"].ToString(),36),
                        DbUtils.MakeNVarCharInParam("FDescription", instanceRow["FDescription"] == DBNull.Value ? null : instanceRow["FDescription"].ToString(), 1000),
                        DbUtils.MakeInt32InParam("FPriority", int.Parse(instanceRow["FPriority"].ToString())),
                        DbUtils.MakeNVarCharInParam("FName", instanceRow["FName"] == DBNull.Value ? null : instanceRow["FName"].ToString(),100),
                        DbUtils.MakeBinaryInParam("FContextData", contextDataBytes),
                        DbUtils.MakeNVarCharInParam("FState",instanceRow["FState"].ToString(),100),
                        DbUtils.MakeDateTimeInParam("FLastStateTime",(DateTime)instanceRow["FLastStateTime"]),
                        DbUtils.MakeNVarCharInParam("FObjectType",instanceRow["FObjectType"].ToString(),100),
                        DbUtils.MakeDateTimeInParam("FCreationTime",(DateTime)instanceRow["FCreationTime"]),
                        DbUtils.MakeVarCharInParam("FPackageId",instanceRow["FPackageId"].ToString(),36),
                        DbUtils.MakeVarCharInParam("FProcessDefId",instanceRow["FProcessDefId"].ToString(),36),
                        DbUtils.MakeVarCharInParam("FProcessUniqueId",strUnique,36),
                        DbUtils.MakeInt32InParam("FDocHashCode",hashCode),
                        DbUtils.MakeBinaryInParam("FResultData", contextDataBytes),
                        DbUtils.MakeVarCharInParam("FProcessInstId",instanceRow["FProcessInstId"].ToString(),36),
                        DbUtils.MakeDateTimeInParam("FCompleteDateTime",completeDateTime),
                        DbUtils.MakeVarCharInParam("FParentActivityKey",instanceRow["FParentActivityKey"] == DBNull.Value ? null : instanceRow["FParentActivityKey"].ToString(),36),
                        DbUtils.MakeVarCharInParam("FActivityDefId", instanceRow["FActivityDefId"] == DBNull.Value ? null : instanceRow["FActivityDefId"].ToString(), 36),
                        DbUtils.MakeInt32InParam("FLimit",instanceRow["FLimit"]==DBNull.Value?0:int.Parse(instanceRow["FLimit"].ToString())),
                        DbUtils.MakeNVarCharInParam("FDurationUnit",instanceRow["FDurationUnit"]==DBNull.Value?null:instanceRow["FDurationUnit"].ToString(),20),
                        DbUtils.MakeInt32InParam("FIsAutoCreate",int.Parse(instanceRow["FIsAutoCreate"].ToString())),
                        DbUtils.MakeNVarCharInParam("FProcessDefName",instanceRow["FProcessDefName"].ToString(),100),
                        DbUtils.MakeNVarCharInParam("FActivityDefName",null,100),
                        DbUtils.MakeNVarCharInParam("FPackageName",instanceRow["FPackageName"].ToString(),100),
                        DbUtils.MakeNVarCharInParam("FPageUrl",(string)null,1000),
                        DbUtils.MakeVarCharInParam("FInitiatorId",instanceRow["FInitiatorId"].ToString(),36),
                        DbUtils.MakeNVarCharInParam("FInitiatorName",instanceRow["FInitiatorName"].ToString(),100),
                        DbUtils.MakeNVarCharInParam("FProcessDefType",instanceRow["FProcessDefType"].ToString(),100),
                        DbUtils.MakeNVarCharInParam("FTransitionId",instanceRow["FTransitionId"] == DBNull.Value ? null : instanceRow["FTransitionId"].ToString(),1440),
                        DbUtils.MakeNVarCharInParam("FProcessInstName",instanceRow["FProcessInstName"].ToString(),200)
                        );
                }
                catch (Exception ex)
                {
                    // Each failure is appended as key&name&message, separated by semicolons; two
                    // failures give "k1&n1&m1;k2&n2&m2". The loop then carries on with the next
                    // instance.
                    if ("" != strErr)
                    {
                        strErr += ";";
                    }
                    strErr += instanceRow["FKey"].ToString() + "&" + instanceRow["FName"].ToString() + "&" + ex.Message;
                    continue;
                }
            }
            //获得节点实例
            sqlStr = @"SELECT A.Id AS FKey,NULL AS FDescription,1 AS FPriority,B.Name AS FName,
							'closed.completed' AS FState,A.CreationTime AS FLastStateTime,'WfActivity' AS FObjectType,
							A.CreationTime AS FCreationTime,'Global' AS FPackageId,B.ProcessId AS FProcessDefId,
							NULL AS FProcessUniqueId,0 AS FDocHashCode,A.ProcessInstId AS FProcessInstId,
							NULL AS FCompleteDateTime,NULL AS FParentActivityKey,A.DefinitionId AS FActivityDefId,
							NULL AS FLimit,NULL AS FDurationUnit,0 AS FIsAutoCreate,C.Name AS FProcessDefName,
							B.Name AS FActivityDefName,'' AS FPackageName,NULL AS FPageUrl,NULL AS FInitiatorId,NULL AS FInitiatorName,
							'Wf' AS FProcessDefType,NULL AS FTransitionId,C.Name AS FProcessInstName
							FROM Wf_ActivityInstances A,Wf_Activities B,Wf_Processes C,Wf_ProcessInstances D 
							WHERE A.DefinitionId = B.Id AND A.ProcessInstId = D.Id
							AND B.ProcessId = C.Id
							AND A.State=3
							AND (D.State=4 OR D.State=5)
							AND A.Id Not In(SELECT FKey FROM T_WF_RunObject)
							ORDER BY A.ProcessInstId";
            // Activity instances in state 3 whose process instance is in state 4 or 5 and which
            // are not yet copied. ORDER BY ProcessInstId groups them so the per-instance checks
            // below run once per group. FCompleteDateTime is selected as NULL, so every activity
            // row gets DateTime.MinValue.
            DbUtils.RunSelectCommand(sqlStr, out instanceTable);
            string curProcessInstId;
            string lastProcessInstId;
            Guid curDefIdGuid ;
            int nowHashCode;
            //命令没问题所以可以处理是否需要保存这个数据
            bool canSave = true ;
            lastProcessInstId = "";
            canSave=true;
            ignoreActivityInstCount = 0;
            // This loop depends on the first one having run: an activity is copied only if its
            // process instance already has a T_WF_RunObject row.
            foreach (DataRow instanceRow in instanceTable.Rows)
            {
                try
                {                    
                    //获得流程定义文件的HashCode
                    curDefIdGuid = (Guid)instanceRow["FProcessDefId"];
                    nowHashCode = this.GetHashCode(curDefIdGuid);                    
                    // This skip happens before lastProcessInstId is updated, so the next row of
                    // the same instance repeats the group lookup.
                    if (-1 == nowHashCode)
                    {
                        //忽略掉找不到流程定义的流程实例
                        ignoreActivityInstCount++;
                        continue;
                    }
                    curProcessInstId = instanceRow["FProcessInstId"].ToString();
                    // Rows for instances P1, P1, P2 cause two lookups, one at the first P1 row and
                    // one at the P2 row.
                    if (lastProcessInstId != curProcessInstId)
                    {
                        canSave = IsExistFKey(curProcessInstId);
                        //获得唯一值
                        strUnique = this.GetProcessUniqueId(curDefIdGuid.ToString());
                        lastProcessInstId = curProcessInstId;
                    }
                    // Activities of an instance that was not copied, for example because its
                    // definition lacked a run-time row or its insert failed, are counted as
                    // ignored.
                    if (!canSave)
                    {
                        ignoreActivityInstCount++;
                        continue;
                    }
                    // Same column order as the first insert; the initiator columns are null for
                    // activity rows and FActivityDefName comes from the activity definition.
                    DbUtils.RunCommand(insertSql, DbUtils.MakeVarCharInParam("FKey", instanceRow["FKey"].ToString(), 36),
                        DbUtils.MakeNVarCharInParam("FDescription", instanceRow["FDescription"] == DBNull.Value ? null : instanceRow["FDescription"].ToString(), 1000),
                        DbUtils.MakeInt32InParam("FPriority", int.Parse(instanceRow["FPriority"].ToString())),
                        DbUtils.MakeNVarCharInParam("FName", instanceRow["FName"] == DBNull.Value ? null : instanceRow["FName"].ToString(),100),
                        DbUtils.MakeBinaryInParam("FContextData", contextDataBytes),
                        DbUtils.MakeNVarCharInParam("FState",instanceRow["FState"].ToString(),100),
                        DbUtils.MakeDateTimeInParam("FLastStateTime",(DateTime)instanceRow["FLastStateTime"]),
                        DbUtils.MakeNVarCharInParam("FObjectType",instanceRow["FObjectType"].ToString(),100),
                        DbUtils.MakeDateTimeInParam("FCreationTime",(DateTime)instanceRow["FCreationTime"]),
                        DbUtils.MakeVarCharInParam("FPackageId",instanceRow["FPackageId"].ToString(),36),
                        DbUtils.MakeVarCharInParam("FProcessDefId",instanceRow["FProcessDefId"].ToString(),36),
                        DbUtils.MakeVarCharInParam("FProcessUniqueId",strUnique,36),
                        DbUtils.MakeInt32InParam("FDocHashCode",nowHashCode),
                        DbUtils.MakeBinaryInParam("FResultData", contextDataBytes),
                        DbUtils.MakeVarCharInParam("FProcessInstId",curProcessInstId,36),
                        DbUtils.MakeDateTimeInParam("FCompleteDateTime",instanceRow["FCompleteDateTime"]==DBNull.Value?DateTime.MinValue:(DateTime)instanceRow["FCompleteDateTime"]),
                        DbUtils.MakeVarCharInParam("FParentActivityKey",instanceRow["FParentActivityKey"] == DBNull.Value ? null : instanceRow["FParentActivityKey"].ToString(), 36),
                        DbUtils.MakeVarCharInParam("FActivityDefId", instanceRow["FActivityDefId"] == DBNull.Value ? null : instanceRow["FActivityDefId"].ToString(), 36),
                        DbUtils.MakeInt32InParam("FLimit",instanceRow["FLimit"]==DBNull.Value?0:int.Parse(instanceRow["FLimit"].ToString())),
                        DbUtils.MakeNVarCharInParam("FDurationUnit",instanceRow["FDurationUnit"]==DBNull.Value?null:instanceRow["FDurationUnit"].ToString(),20),
                        DbUtils.MakeInt32InParam("FIsAutoCreate",int.Parse(instanceRow["FIsAutoCreate"].ToString())),
                        DbUtils.MakeNVarCharInParam("FProcessDefName",instanceRow["FProcessDefName"].ToString(),100),
                        DbUtils.MakeNVarCharInParam("FActivityDefName",instanceRow["FActivityDefName"].ToString(),100),
                        DbUtils.MakeNVarCharInParam("FPackageName",instanceRow["FPackageName"].ToString(),100),
                        DbUtils.MakeNVarCharInParam("FPageUrl",(string)null,1000),
                        DbUtils.MakeVarCharInParam("FInitiatorId",(string)null,36),
                        DbUtils.MakeNVarCharInParam("FInitiatorName",(string)null,100),
                        DbUtils.MakeNVarCharInParam("FProcessDefType",instanceRow["FProcessDefType"].ToString(),100),
                        DbUtils.MakeNVarCharInParam("FTransitionId",instanceRow["FTransitionId"] == DBNull.Value ? null : instanceRow["FTransitionId"].ToString(),1440),
                        DbUtils.MakeNVarCharInParam("FProcessInstName",instanceRow["FProcessInstName"].ToString(),200)
                        );
                }
                catch (Exception ex)
                {
                    // Activity failures go to their own log in the same key&name&message format.
                    if ("" != strErrActInst)
                    {
                        strErrActInst += ";";
                    }
                    strErrActInst += instanceRow["FKey"].ToString() + "&" + instanceRow["FName"].ToString() + "&" + ex.Message;
                    continue;
                }
            }
            // An empty string means neither loop logged a failure; otherwise the result is
            // processErrors~activityErrors, e.g. "k1&n1&m1~" when only a process instance failed.
            // Ignored counts leave only through the out parameters and are not part of this
            // string.
            if (strErr == "" && strErrActInst == "")
                return "";
            return strErr + "~" + strErrActInst;
        }
        /// <summary>
        /// 105版以前没有安排活动实例，此方法是用来安排以前的流程实例的任务的
        /// </summary>
        private void SaveRunAssignment()
        {
            // One INSERT…SELECT creates an assignment for each actor of each state-3 activity
            // instance that has no assignment yet and whose process instance is already in
            // T_WF_RunObject, so it must run after SaveInstance. Actors reach employees through
            // hrms_users, and every row gets status '2' and operation 'Approve'.
            string sqlStr = @"INSERT INTO T_WF_RunAssignment(FID,FNodeInstID,FProcessInstID,FResourceId,FresourceName,FProcessDefId,
						FProcessDefName,FActivityDefId,FActivityDefName,FPackageId,FPackageName,FDocHashCode,FCreationDateTime,
						FFromDateTime,FCompleteDateTime,FStatus,FSubject,Furl,FPriority,FSenderName,FSenderId,FReaded,
						FOperate,FBOName,FDescription,FResourcePositionId) 
						SELECT NEWID() AS FID,C.Id AS FNodeInstID,C.ProcessInstId,D.Em_ID AS FResourceId,D.Name As EmpName,
						B.ProcessId,E.Name As FProcessDefName,B.Id AS FActivityDefId,B.Name AS FActivityDefName,
						'Global' AS FPackageId,'' AS FPackageName,0 AS FDocHashCode,C.CreationTime,C.CreationTime,
						NULL AS FCompleteDateTime,'2' AS FStatus,NULL AS FSubject,NULL AS Furl,1 AS FPriority,NULL AS FSenderName,
						NULL AS FSenderId,0 AS FReaded,'Approve' AS FOperate,NULL AS FBOName,NULL AS FDescription,NULL AS FResourcePositionId
						FROM Wf_ActivityInstanceActors A
                        inner join Wf_ActivityInstances C on A.ActivityInstId = C.Id AND  C.State=3 AND  C.Id Not In(SELECT FNodeInstID FROM T_WF_RunAssignment)
                        inner join Wf_Activities B on B.Id = C.DefinitionId 
                        inner join hrms_users u on u.id = A.ActorId
                        inner join HM_Employees D on D.EM_ID =u.FEmpID
                        INNER JOIN Wf_Processes E ON B.ProcessId = E.Id 
                        INNER JOIN T_WF_RunObject F ON C.ProcessInstId = F.FKey";
            // Any error here reaches the empty catch around the call in lbSure_Click.
            DbUtils.RunCommand(sqlStr);
        }
        /// <summary>
        /// 判断是否存在Fkey
        /// </summary>
        /// <param name="processInstId"></param>
        /// <returns></returns>
        private bool IsExistFKey(string processInstId)
        {
            DataTable dt;
            // SaveInstance uses this to test whether a process instance was copied before copying
            // its activities; a count of 0 gives false, anything else true.
            string sqlStr = "Select Count(FKey) From t_wf_RunObject Where FKey=?";
            DbUtils.RunSelectCommand(sqlStr, out dt,DbUtils.MakeVarCharInParam("FKey",processInstId,36));
            int count = DbUtils.GetInt32Value(dt.Rows[0][0]);
            if (count == 0)
                return false;
            else
                return true;
        }
        // 升级流程
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // Status records only that the upgrade began; the rest of this method reads
            // IsOnlyUpdateHashCode and IsOnlyPublishOneStep as restored from ViewState.
            Status = "upgrading";
            //1. 读取未升级至102的BOS工作流
            DataTable processTable;
            //工作流升级是否都成功的标记
            bool isSucUpgradeProcessDef = true;
            //工作流发布是否都成功的标记
            bool isSucUpgradeProcessPublish = true;
            int serviceNameSpace;
            // curProcessPublish lives outside the loop because the outer catch uses it to mark the
            // definition as upgradefailed.
            Guid curProcessPublish = Guid.Empty;

            // manager and processManage are created once and reused for every definition released
            // below.
            WfClientManager manager = new WfClientManager();
            ProcessManage processManage = new ProcessManage();
            string errorMsg = "";
            string errorPublishMsg = "";
            string descMsg = "";
            int ignoreProInstCount;
            int ignoreActivityInstCount;
            XmlNode tempNode ;
            string sqlStr;
            // strJs starts with the public.js include; every exit that reports a result appends a
            // ShowMsgCloseWindow script and writes it with Response.Write.
            string strJs = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
            ProcessInfo processInfo = new ProcessInfo();
            // The initial 1 is overwritten by GetDataBaseWorkFlowVersionNO before any comparison
            // uses it.
            int iVersionNO = 1;
            // With IsOnlyUpdateHashCode set, this whole block is skipped and only the
            // version-based steps after it run.
            if (!IsOnlyUpdateHashCode)
            {
                //先升级一下数据库
                try
                {
                    // Registers business objects and New operations for custom services; a failure
                    // is ignored so the definition upgrade still runs.
                    UpgradNewApplication();
                }
                catch
                { }
                //升级工作流的准备工作：
                //Step 1 :如果是服务工作流升级,则取得需要升级的流程               
                processTable = GetNeedUpgradeProcess();
                // A null table ends the click without writing any script, so the page shows no
                // result message.
                if (processTable == null)
                {
                    return;
                }
                foreach (DataRow processDefRow in processTable.Rows)
                {
                    try
                    {
                        // Each old definition is upgraded on its own; a failure in one is logged
                        // and marked upgradefailed without stopping the others.
                        curProcessPublish = new Guid(processDefRow["FProcessID"].ToString());
                        Kingdee.ERP.HRMS.Base.Workflow.Process curProcess = Kingdee.ERP.HRMS.Base.Workflow.Process.GetProcess(curProcessPublish);
                        // A definition that GetProcess cannot load, or that has no service id, is
                        // skipped and keeps its oldData text, so the next run picks it up again.
                        if (curProcess == null)
                        {
                            continue;
                        }
                        XmlDocument tempDoc = new XmlDocument();
                        // The service id picks the argument for UpgradeToV102Xml: the one listed
                        // id gives 1 and every other non-null id gives 2. The stored id is
                        // upper-cased first, so its letter case does not matter.
                        if (processDefRow["FServiceID"] == DBNull.Value)
                            continue;
                        else if ("5FBFC1CB-980B-4EEE-895F-EA403EB8EA51" == processDefRow["FServiceID"].ToString().ToUpper())
                        {
                            //兼职升级
                            serviceNameSpace = 1;
                        }
                        else
                        {
                            serviceNameSpace = 2;
                        }
                        //升级
                        tempDoc = curProcess.UpgradeToV102Xml( serviceNameSpace);

                        sqlStr = "Update t_wf_defprocess set fprocessxml =? where fprocessid =?";
                        // Writing the upgraded XML over the oldData text is what removes the
                        // definition from GetNeedUpgradeProcess on later runs.
                        DbUtils.RunCommand(sqlStr, DbUtils.MakeTextInParam("fprocessxml", tempDoc.OuterXml), DbUtils.MakeGuidInParam("Id", curProcessPublish));

                        //如果原来有发布的则发布
                        if ((int)processDefRow["FPublishStatus"] == 1)
                        {
                            try
                            {
                                // When the upgraded XML holds an Application whose Id is
                                // Guid.Empty, the definition is not released; it is set to
                                // unpublished and the loop moves on.
                                tempNode = tempDoc.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/Applications/Application[@Id='" + Guid.Empty.ToString() + "']");
                                if (tempNode != null)
                                {
                                    SetPublishStatus(curProcessPublish);
                                    continue;
                                }
                                // The upgraded document is loaded into the workflow client and
                                // then released under the same definition id.
                                manager.Client.LoadXpdlDocument(tempDoc);
                                processManage.Release(ConnectionInfo, curProcessPublish.ToString(), true);
                            }
                            catch (Exception ex)
                            {
                                // A publish failure is logged as id&name&message, keeps the
                                // upgraded XML and sets the definition to unpublished; it clears
                                // the publish flag but not the definition flag.
                                if ("" != errorPublishMsg)
                                {
                                    errorPublishMsg += ";";
                                }
                                errorPublishMsg += curProcessPublish.ToString() + "&" + processDefRow["FName"].ToString() + "&" + ex.Message;
                                isSucUpgradeProcessPublish = false;
                                //为了予以区别是否已经发布
                                SetPublishStatus(curProcessPublish);
                                continue;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if ("" != errorMsg)
                        {
                            errorMsg += ";";
                        }
                        // Definition failures are logged as name&message, without the id.
                        errorMsg +=  processDefRow["FName"].ToString() + "&" + ex.Message;
                        isSucUpgradeProcessDef = false;

                        //升级失败的记下来，下次重复进来就不会在循环中升级了
                        sqlStr = "Update t_wf_defprocess set fprocessxml =? where fprocessid =?";
                        // Writing upgradefailed in place of the XML keeps this definition out of
                        // GetNeedUpgradeProcess, so a rerun does not try it again.
                        DbUtils.RunCommand(sqlStr, DbUtils.MakeTextInParam("fprocessxml", "upgradefailed"), DbUtils.MakeGuidInParam("Id", curProcessPublish));
                    }

                }
                //发布内置的人事事务处理流程，因为当升级的时候数据库可能会还没有发布
                DataTable oneStepTable = GetOneStepProcess();

                // Built-in processes still unpublished are released here; one that
                // GetPublishStatus reports as published is skipped, and any error is ignored so
                // the remaining processes are still tried.
                if (oneStepTable != null)
                {
                    foreach (DataRow tempDefRow in oneStepTable.Rows)
                    {
                        try
                        {
                            string curProcessId = tempDefRow["FProcessId"].ToString();
                            if (processManage.GetPublishStatus(this.ConnectionInfo,curProcessId))
                                continue;
                            processManage.ProceDefRelease(ConnectionInfo,curProcessId);
                            // After the release, the service bound to the process defines its key
                            // data for that process.
                            Kingdee.ERP.HRMS.Human.Service curHumanService = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetServiceByProcessId(curProcessId);
                            curHumanService.BizInfoHandler.DefineKeyData(curProcessId,curHumanService);
                        }
                        catch
                        {
                        }
                    }
                }

                // A database without the Wf_Activities user table holds no old instance data, so
                // only hash codes and the ATS definitions are updated before the success notice.
                if (IsNewDataBase())
                {
                    //新数据库才进行DocumentHashCode进行升级
                    UpdateDocumentHashCode();
                    iVersionNO = processInfo.GetDataBaseWorkFlowVersionNO(ConnectionInfo);
                    if (iVersionNO < 3) UpdateATSBatchApplication();
                    // This branch shows the success notice without reading isSucUpgradeProcessDef
                    // or isSucUpgradeProcessPublish, so the error summary at the end is never
                    // built for such a database.
                    strJs = strJs + ShowMessage.ShowMsgCloseWindow("notice", Kingdee.ERP.HRMS.Common.HRResource.GetResource("工作流已经升级成功！", "009001024655"), "");

                    Response.Write(strJs);
                    // Response.End stops the request by throwing ThreadAbortException, so the
                    // return after it is not reached in a normal run.
                    Response.End();
                    return;
                }
                else
                {
                    //Step 3 :工作流定义的升级已经完成： 开始进行工作流实例的升级。

                    descMsg = SaveInstance(out ignoreProInstCount,out ignoreActivityInstCount);

                    try
                    {
                        // Assignments are created only for process instances that SaveInstance
                        // copied, so these two calls must keep this order; a failure here is
                        // ignored.
                        this.SaveRunAssignment();
                    }
                    catch
                    { }
                    //Step 4:将消息URL进行升级
                    this.UpgradeMessageUrl();

                    try
                    {
                        // UpgradeMessageUrl, called just before, is not inside a try, so an
                        // exception there leaves the click before the remaining steps and the
                        // summary.
                        this.UpgradeRefBusinessObject();
                    }
                    catch
                    { }
                    //处理掉已经处理的任务
                    if(!IsOnlyPublishOneStep)
                    {
                       // Skipped when first load found only built-in processes to publish;
                       // otherwise old workflow and appraisal messages are marked handled.
                       SetTaskDealed();
                    } 
                    
                    // The four form upgrades each add missing fields to the forms of one service;
                    // none is inside a try, so an exception stops the click.
                    UpgradeFormDataRedeploy();//配备
                    UpgradeFormDataDimission();//辞职
                    UpgradeFormDataRetire();//离退休
                    UpgradeFormDataFire();//辞退
                }
            }
            //升级为NewHashCode时，只对以前存在的工作流修正HashCode值
            iVersionNO = processInfo.GetDataBaseWorkFlowVersionNO(ConnectionInfo);
            // iVersionNO is read once here. With 1, both steps run, first the hash renumbering
            // that records version 2, then the ATS update that records 3; with 2, only the ATS
            // update runs; with 3 or more, neither.
            if (iVersionNO < 2)
            {
                this.UpdateDocumentHashCode();
            }
            if (iVersionNO < 3) UpdateATSBatchApplication();
            //Step 5 : 出错信息提示
            if (isSucUpgradeProcessDef)
            {
                // Success needs no definition failure, no publish failure and an empty
                // SaveInstance result; ignored instance counts do not affect it.
                if (isSucUpgradeProcessPublish && descMsg == "")
                {
                    strJs = strJs + ShowMessage.ShowMsgCloseWindow("notice", Kingdee.ERP.HRMS.Common.HRResource.GetResource("工作流已经升级成功！", "009001024655"), "");
                    Response.Write(strJs);
                    Response.End();
                    return;
                }
            }
            // Otherwise the notice lists each failed area on its own line with its log in
            // brackets, e.g. a label line followed by "[name&message]".
            String message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("升级工作已完成，但还存在一些不能完全成功升级的问题！", "009001024656");

            String description = Kingdee.ERP.HRMS.Common.HRResource.GetResource("不能被完全升级的有：", "009001024657");

            if (!isSucUpgradeProcessDef)
            {
                description = description + "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("工作流定义升级", "009001024658") + "\n[" + errorMsg + "]";
            }
            if (!isSucUpgradeProcessPublish)
            {
                description = description + "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程发布", "009001024659") + "\n[" + errorPublishMsg + "]";
            }
            if ("" != descMsg)
            {
                description = description + "\n" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("流程实例数据升级", "009001024660") + "\n[" + descMsg + "]";
            }
            strJs = strJs + ShowMessage.ShowMsgCloseWindow("notice", message, description);
            Response.Write(strJs);
            Response.End();
        }

        /// <summary>
        /// 升级以下2个单据签核
        /// 1) 加班单
        /// 2) 差勤排班单
        /// </summary>
        private void UpdateATSBatchApplication()
        {
            #region 初始化

            // One XmlDocument is reused; LoadXml replaces its content for each row.
            XmlDocument xd = new XmlDocument();
            ProcessManage processManage = new ProcessManage();

            DataTable _dt = new DataTable();
            // Returns one row per operate of the business object tied to each of the three listed
            // services, with the primary-key field's names and, through the left join, the
            // FOperator field's names when that field exists.
            string _UpgradeSql = @"
Select t_wf_operate.FName OperateName,t_wf_operate.FAlias OperateAlias,t_wf_operate.FTargetUrl,
  FPublishStatus,FProcessID,FProcessXml,BusinessName=t_wf_businessobject.FName,
  t_wf_businessobject.FName BusinessName,
  t_wf_businessobject.FAlias BusinessAlias,HRMS_Fields.Name field_name_Desc,
  HRMS_Fields.Name_En field_name_En_Desc,
  HRMS_Fields.Name_CHT field_name_CHT_Desc,HRMS_Fields.sys_field_name_,
  OperFieldName=OperateField.Name,OperFieldEnName = OperateField.Name_En,
  OperFieldCHTName=OperateField.Name_CHT,OperFieldSysName=OperateField.sys_field_name_
From t_Wf_DefProcess
Inner Join HRMS_Services On HRMS_Services.ID = t_Wf_DefProcess.FServiceID
Inner Join t_wf_businessobject ON t_wf_businessobject.frelativetable = HRMS_Services.TableID
Inner Join HRMS_Tables On HRMS_Tables.ID = HRMS_Services.TableID 
Inner Join HRMS_Fields On HRMS_Fields.TableID = HRMS_Services.TableID And HRMS_Fields.ID = HRMS_Tables.PrimaryKeyID
Inner Join t_wf_operate On t_wf_operate.FBusinessobjectid = t_wf_businessobject.FID
Left Join HRMS_Fields OperateField On OperateField.TableID = HRMS_Services.TableID And OperateField.sys_field_name_='FOperator' 
Where HRMS_Services.ID = '51B0029C-391B-43C1-BAB9-141BA9EA9DB9'
OR HRMS_Services.ID = 'EFBC1D1D-8B93-494F-8D29-354D885996BC' 
OR HRMS_Services.ID = '29C816CC-658A-4E89-B19D-2B212FA7280D'
";

            #endregion

            // Read with ReadUnCommitted isolation, so the select takes no shared locks while the
            // definitions are rewritten.
            DbUtils.RunSelectCommand(_UpgradeSql,Isolation.ReadUnCommitted, out _dt);

            // _dt is read once, so a process with several operates appears in several rows; each
            // iteration starts again from the XML in its own row, and the last update written for
            // that process is the one that stays.
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                string _operateTitle = _dt.Rows[i]["OperateAlias"].ToString();
                string _processDefId = _dt.Rows[i]["FProcessID"].ToString();
                int _fPublishStatus = Convert.ToInt32(_dt.Rows[i]["FPublishStatus"].ToString());
                string _boName = _dt.Rows[i]["BusinessName"].ToString();
                // _boPro joins the business object name and the primary-key system field, e.g.
                // business X and field FID give X_FID; it becomes the new parameter Id.
                string _boPro = _boName + "_" + _dt.Rows[i]["sys_field_name_"].ToString();
                string _boProJs = _dt.Rows[i]["sys_field_name_"].ToString();
                string _boNameAlias = _dt.Rows[i]["BusinessAlias"].ToString();
                string _boProAlias = "";
                string _boOperJsName = "";

                // The culture picks which localized labels are used; any culture other than the
                // three listed leaves both labels empty.
                switch (this.CultureName)
                {
                    case "zh-chs":
                        {
                            _boProAlias = _dt.Rows[i]["field_name_Desc"].ToString();
                            _boOperJsName = _dt.Rows[i]["OperFieldName"].ToString();
                            break;
                        }
                    case "zh-cht":
                        {
                            _boProAlias = _dt.Rows[i]["field_name_CHT_Desc"].ToString();
                            _boOperJsName = _dt.Rows[i]["OperFieldCHTName"].ToString();
                            break;
                        }
                    case "en":
                        {
                            _boProAlias = _dt.Rows[i]["field_name_En_Desc"].ToString();
                            _boOperJsName = _dt.Rows[i]["OperFieldEnName"].ToString();
                            break;
                        }
                }

                // _pp is the Application id searched for in the XML; this literal is kept unless
                // the definition has a first tool activity holding at least one tool.
                string _pp = "94b471c1-fcb3-4abc-9b2d-fed0a6dbc6ba";

                xd.LoadXml(_dt.Rows[i]["FProcessXml"].ToString());

                Kingdee.Erp.Base.Workflow.Model.Process _process =
                    Kingdee.Erp.Base.Workflow.Enactment.DefinitionManager.GetProcessDefinition(_processDefId);

                ArrayList _toolsManner = new ArrayList();

                if (_process != null)
                {
                    // GetFirstToolActivity fills _toolsManner starting from the start activity;
                    // only the first activity and its first tool are used, the break stopping
                    // after one tool.
                    Kingdee.Erp.Base.Workflow.Enactment.WfBusinessManager.GetFirstToolActivity(_process.StartActivity, out _toolsManner);
                    if (_toolsManner != null && _toolsManner.Count > 0)
                    {
                        Kingdee.Erp.Base.Workflow.Model.ToolCollection _tcManner = ((Kingdee.Erp.Base.Workflow.Model.AtomicActivity)(Kingdee.Erp.Base.Workflow.Model.Activity)_toolsManner[0]).Tools;

                        foreach (Kingdee.Erp.Base.Workflow.Model.Tool _tool in _tcManner)
                        {
                            _pp = _tool.Id;
                            break;
                        }
                    }
                }


                // If no Application matches, the XML is still written back unchanged and, when
                // published, released again.
                XmlNode _toolNode = xd.SelectSingleNode("/Package/WorkflowProcesses/WorkflowProcess/Applications/Application[@Id='" + _pp + "']");
                if (_toolNode != null)
                {
                    // The Application is renamed to the operate alias, and its business-object
                    // attributes are pointed at the service's business object.
                    _toolNode.Attributes["Name"].Value = _operateTitle;


                    XmlNode _boNode = _toolNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name='BusinessObjectName']");
                    if (_boNode != null)
                    {
                        _boNode.InnerText = _boName;
                    }

                    XmlNode _boAliasNode = _toolNode.SelectSingleNode("ExtendedAttributes/ExtendedAttribute[@Name='BusinessObjectAlias']");
                    if (_boAliasNode != null)
                    {
                        _boAliasNode.InnerText = _boNameAlias;
                    }

                    XmlNodeList _fNodeList = _toolNode.SelectNodes("FormalParameters/FormalParameter");
                    if (_fNodeList != null && _fNodeList.Count > 0)
                    {
                        foreach (XmlNode _xn in _fNodeList)
                        {
                            // Parameter ids are compared upper-cased, so the match ignores case;
                            // only the two listed ids are rewritten and all others stay as they
                            // are.
                            string _sAttributeValue = _xn.Attributes["Id"].Value.ToUpper();
                            if (_sAttributeValue == "HR_ATS_OVERTIMEINFO_FBILLID")
                            {
                                // The bill id parameter is rebound to the primary key: Id becomes
                                // _boPro, and RefObj, RefObjProperty and the two display names
                                // follow the business object.
                                _xn.Attributes["Id"].Value = _boPro;
                                _xn.Attributes["RefObj"].Value = _boName;
                                _xn.Attributes["RefObjProperty"].Value = _boProJs;
                                _xn.Attributes["RefObjName"].Value = _boNameAlias;
                                _xn.Attributes["RefObjPropertyName"].Value = _boProAlias;
                            }
                            else if (_sAttributeValue == "HR_ATS_OVERTIMEINFO_FUSERID")
                            {
                                // The user id parameter is rebound to the FOperator field, e.g.
                                // business X gives the Id X_FOperator.
                                _xn.Attributes["Id"].Value = _boName + "_FOperator";
                                _xn.Attributes["RefObj"].Value = _boName;
                                _xn.Attributes["RefObjProperty"].Value = "FOperator";
                                _xn.Attributes["RefObjName"].Value = _boNameAlias;
                                _xn.Attributes["RefObjPropertyName"].Value = _boOperJsName;
                            }

                        }
                    }
                }


                string _updateSql = @"
                                Update t_Wf_DefProcess Set FProcessXml = ? Where FProcessID=?
                                ";
                // The XML goes in as text and the definition id as a 36-character string.
                DbUtils.RunCommand(
                    _updateSql,
                    DbUtils.MakeTextInParam("FProcessXml",xd.OuterXml),
                    DbUtils.MakeVarCharInParam("processID",_processDefId,36));


                // A published definition is fetched, loaded with the edited XML and released
                // again.
                if (_fPublishStatus == 1)
                {
                    WfClientManager wpMC = new WfClientManager();
                    wpMC.Client.GetProcess(_processDefId);
                    wpMC.Client.LoadXpdlDocument(xd);
                    processManage.Release(this.ConnectionInfo, _processDefId, true);
                }
            }

            // Version 3 is recorded only after all rows, so an exception in any row leaves the
            // version below 3 and the next run repeats this method.
            UpdateWorkFlowVersionNo(3);

        }

        /// <summary>
        /// Order matters: new codes are computed first, child tables are remapped while
        /// T_WF_RunXpdlDocument still holds the old codes to join on, and only then is the main
        /// table's key replaced. Version 2 is recorded and the definition and activity caches are
        /// cleared so later reads use the new codes.
        /// </summary>
        private void UpdateDocumentHashCode()
        {
            //修改旧数据里的Hash
            this.MakeNewCode();
            this.UpdateChildTableHashCode();            
            this.UpdateMainTableHashCode();
            //修改流程版本
            this.UpdateWorkFlowVersionNo(2);
            DefinitionManager.ClearCache();
            WfFactory.ActivityCache.Clear();
        }


        //修改流程版本
        private void UpdateWorkFlowVersionNo(int version)
        {
            // Stored as the WorkFlowVersionNO system parameter under HRMS; lbSure_Click reads it
            // back to decide which steps still run.
            Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS", "WorkFlowVersionNO", version.ToString());
        }

        //在表RunXpdlDocument中给每个流程实例数据的Hash建一份新代码
        //规则:
        //如果该实例的Hash为内置流程的Hash或1,2,3,4,5,NewHash为1,2,3,4,5
        //否则采用Content的HashCode作为新Hash
        private void MakeNewCode()
        {
            // Every XPDL document gets an FNewHashCode: each of five listed fixed hashes, or a
            // code already from 1 to 5, maps to 1 to 5; any other document takes the hash of its
            // FContent text.
            DataTable table = GetXpdlDocumentData();
            foreach (DataRow row in table.Rows)
            {
                int createHashCode = (int)row["FHashCode"];
                // FHashCode 3 stays 3, and a document with FHashCode 987 gets its FContent text's
                // GetHashCode.
                if (createHashCode == (-1561730698) || createHashCode == 1)
                {
                    row["FNewHashCode"] = 1;
                }
                else if (createHashCode == -271307238 || createHashCode == 2)
                {
                    row["FNewHashCode"] = 2;
                }
                else if (createHashCode == -815863042 || createHashCode == 3)
                {
                    row["FNewHashCode"] = 3;
                }
                else if (createHashCode == -1310408109 || createHashCode == 4)
                {
                    row["FNewHashCode"] = 4;
                } 
                //解决自核准人流程 hash为5问题
                else if (createHashCode == 46758911 || createHashCode == 5)
                {
                    row["FNewHashCode"] = 5;
                }
                else
                {
                    string content = row["FContent"].ToString();
                    // string.GetHashCode of the content becomes the new code, so documents with
                    // equal content get equal codes.
                    row["FNewHashCode"] = content.GetHashCode();
                }
                // The update is keyed by the old FHashCode, one statement per row; the DataRow
                // change only carries the value into the parameter.
                string sqlUpdataRunXpdlDocument = @"UPDATE T_WF_RunXpdlDocument SET FNewHashCode = ? WHERE FHashCode=?";
                DbUtils.RunCommand(sqlUpdataRunXpdlDocument,
                    DbUtils.MakeInt32InParam("", (int)row["FNewHashCode"]),
                    DbUtils.MakeInt32InParam("", (int)row["FHashCode"]));
            }
        }
        /// <summary>
        /// 为兼容早期升级后hash错误情况
        /// 删除所有实例数据残留脏
        /// </summary>
        private void DeleteWrongWorkflowData()
        {
            // Removes rows of five run-time tables tied to documents whose FHashCode equals
            // FNewHashCode outside 1 to 5, then those documents; the child tables come first so no
            // row is left pointing at a removed document.
            string ZangData = @"DELETE T_WF_RunActivityDef
                            FROM T_WF_RunActivityDef A
                            INNER join T_WF_RunXpdlDocument B ON A.FDocumentHashCode=B.FHashCode
                            WHERE B.FHashCode=B.FNewHashCode AND B.FHashCode not in (1,2,3,4,5)

                            DELETE T_WF_RunAssignment
                            FROM T_WF_RunAssignment A
                            INNER join T_WF_RunXpdlDocument B ON A.FDocHashCode=B.FHashCode
                            WHERE B.FHashCode=B.FNewHashCode AND B.FHashCode not in (1,2,3,4,5)

                            DELETE T_WF_RunEventHanlder
                            FROM T_WF_RunEventHanlder A
                            INNER join T_WF_RunXpdlDocument B ON A.FProcessDefHashCode=B.FHashCode
                            WHERE B.FHashCode=B.FNewHashCode AND B.FHashCode not in (1,2,3,4,5)

                            DELETE T_WF_RunObject
                            FROM T_WF_RunObject A
                            INNER join T_WF_RunXpdlDocument B ON A.FDocHashCode=B.FHashCode
                            WHERE B.FHashCode=B.FNewHashCode AND B.FHashCode not in (1,2,3,4,5)

                            DELETE T_WF_RunProcessDef
                            FROM T_WF_RunProcessDef A
                            INNER join T_WF_RunXpdlDocument B ON A.FDocumentHashCode=B.FHashCode
                            WHERE B.FHashCode=B.FNewHashCode AND B.FHashCode not in (1,2,3,4,5)

                            delete T_WF_RunXpdlDocument where FHashCode=FNewHashCode";

            // All six statements go to the database as one command batch.
            DbUtils.RunCommand(ZangData);
        }
        //更新子表的HashCode
        private void UpdateChildTableHashCode()
        {            
            //删除外键约束
            //修改子表中关联外键的Hash
            string sqlUpdateHash = @"IF EXISTS (SELECT 1 FROM sysobjects WHERE id = object_id(N'[FK_WfRObj_XDoc]') )
                         ALTER TABLE [T_WF_RunObject] DROP CONSTRAINT [FK_WfRObj_XDoc]

                        IF EXISTS (SELECT 1 FROM sysobjects WHERE id = object_id(N'[FK_WfRActDef_Doc]') )
                         ALTER TABLE [T_Wf_RunActivityDef] DROP CONSTRAINT [FK_WfRActDef_Doc]

                        IF EXISTS (SELECT 1 FROM sysobjects WHERE id = object_id(N'[FK_WfRProcDef_XDoc]') )
                         ALTER TABLE [T_WF_RunProcessDef] DROP CONSTRAINT [FK_WfRProcDef_XDoc]

                        update T_WF_RunActivityDef set FDocumentHashCode = T_WF_RunXpdlDocument.fnewhashcode 
                        from T_WF_RunActivityDef,T_WF_RunXpdlDocument
                        where T_WF_RunActivityDef.FDocumentHashCode = T_WF_RunXpdlDocument.FHashCode

                        update T_WF_RunAssignment set FDocHashCode = T_WF_RunXpdlDocument.fnewhashcode 
                        from T_WF_RunAssignment,T_WF_RunXpdlDocument
                        where T_WF_RunAssignment.FDocHashCode = T_WF_RunXpdlDocument.FHashCode

                        update T_WF_RunEventHanlder set FProcessDefHashCode = T_WF_RunXpdlDocument.fnewhashcode 
                        from T_WF_RunEventHanlder,T_WF_RunXpdlDocument
                        where T_WF_RunEventHanlder.FProcessDefHashCode = T_WF_RunXpdlDocument.FHashCode

                        update T_WF_RunObject set FDocHashCode = T_WF_RunXpdlDocument.fnewhashcode 
                        from T_WF_RunObject,T_WF_RunXpdlDocument
                        where T_WF_RunObject.FDocHashCode = T_WF_RunXpdlDocument.FHashCode

                        update T_WF_RunProcessDef set FDocumentHashCode = T_WF_RunXpdlDocument.fnewhashcode 
                        from T_WF_RunProcessDef,T_WF_RunXpdlDocument
                        where T_WF_RunProcessDef.FDocumentHashCode = T_WF_RunXpdlDocument.FHashCode";
            // The three foreign keys to T_WF_RunXpdlDocument are dropped when present, because the
            // child rows receive codes the main table does not hold yet. Each of the five
            // update…from statements joins on the old FHashCode. The constraints are not added
            // back in this class.
            DbUtils.RunCommand(sqlUpdateHash);
        }

        //更新主表RunXpdlDocument表
        private void UpdateMainTableHashCode()
        {
            //产生新的Hash对应的Content
            string sqlUpdateContent = @"
IF EXISTS (SELECT 1 FROM sysobjects WHERE id = object_id(N'[PKWfDefDocs]') )
 ALTER TABLE [T_WF_RunXpdlDocument] DROP CONSTRAINT [PKWfDefDocs]

update T_WF_RunXpdlDocument set FHashCode = FNewHashCode

IF NOT EXISTS (SELECT 1 FROM sysobjects WHERE id = object_id(N'[PKWfDefDocs]') )
ALTER TABLE T_WF_RunXpdlDocument ADD CONSTRAINT [PKWfDefDocs] PRIMARY KEY  CLUSTERED 
	(
		[FHashCode]
	)  ON [PRIMARY]
";
            // The primary key is dropped, every FHashCode is replaced by FNewHashCode, and the
            // clustered primary key is added back; adding it needs the new codes to be distinct
            // across rows.
            DbUtils.RunCommand(sqlUpdateContent);
        }

        private DataTable GetXpdlDocumentData()
        {
            DataTable table;
            string sqlSelectRunXpdlDocument = "SELECT * FROM T_WF_RunXpdlDocument";
            // Returns every column, including FContent, which MakeNewCode hashes.
            DbUtils.RunSelectCommand(sqlSelectRunXpdlDocument, out table);
            return table;
        }

        /// <summary>
        /// 以区别是否已经发布过了
        /// </summary>
        /// <param name="processId"></param>
        private void SetPublishStatus(Guid processId)
        {
            // Sets fpublishstatus to 0, so these definitions read as unpublished and stand apart
            // from those released successfully.
            string sqlUpdate = @"update t_wf_defprocess set fpublishstatus=0 where fprocessid=?";
            DbUtils.RunCommand(sqlUpdate, DbUtils.MakeGuidInParam("fprocessid", processId));
        }


        /// <summary>
        /// 将以前MessageUrl的格式进行修改
        /// </summary>
        private void UpgradeMessageUrl()
        {
            // Only messages whose urlpath still has the old WorkflowForm.aspx?ActivityInstanceId
            // form are read; a rewritten URL no longer matches, so reruns skip it.
            string sqlText = @"select * from ms_message where urlpath like '%../MessageCenter/WorkflowForm.aspx?ActivityInstanceId%'";
            DataTable messageTable;
            DbUtils.RunSelectCommand(sqlText,out messageTable);
            string strParameter;
            string newParameter;
            int iIndexPos;
            string dataIdStr;
            string processInstanceId;
            string fProcessDefId;
            string serviceId;
            DataTable dt;
            foreach (DataRow messageInfo in messageTable.Rows)
            {
               
                //以=进行分割
                if (DBNull.Value != messageInfo["urlPath"])
                {
                    strParameter = messageInfo["urlPath"].ToString();
                    // Everything after the first '=' is taken as the key, e.g.
                    // ../MessageCenter/WorkflowForm.aspx?ActivityInstanceId=abc gives abc, looked
                    // up as FKey in T_WF_RunObject; so this must run after SaveInstance.
                    iIndexPos = strParameter.IndexOf("=");
                    dataIdStr = strParameter.Substring(iIndexPos + 1);
                    //获得流程参数
                    sqlText = @"select FProcessInstId,FProcessDefId from T_WF_RunObject where FKey=?";
                    DbUtils.RunSelectCommand(sqlText,out dt,DbUtils.MakeVarCharInParam("FKey",dataIdStr,36));
                    // A message whose key has no run object, or whose definition has no
                    // t_Wf_DefProcess row, keeps its old URL.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    processInstanceId = dt.Rows[0]["FProcessInstId"].ToString();
                    fProcessDefId = dt.Rows[0]["FProcessDefId"].ToString();
                    //获得流程类型和服务Id
                    sqlText = @"SELECT FServiceID FROM t_Wf_DefProcess WHERE FProcessID = ?";
                    DbUtils.RunSelectCommand(sqlText,out dt,DbUtils.MakeVarCharInParam("FProcessID",fProcessDefId,36));
                    if(dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    serviceId = dt.Rows[0]["FServiceID"].ToString();
                    //升级URL
                    newParameter = "workflow/multiapprove/multiapprove.aspx"
                        + "?BOT=MultiApprove&amp;ShowBill=true"
                        + "&BillUrl=MessageCenter%2fWorkflowForm.aspx%3fServiceID%3d" + serviceId
                        + "%26ProcessInstanceId%3d" + processInstanceId
                        + "&Operation=Approve"
                        +"&wfprocessid="+fProcessDefId;
                    
                    // The new URL opens multiapprove.aspx with the form URL encoded inside
                    // BillUrl, carrying the service id and process instance id, plus wfprocessid
                    // set to the definition id; it is bound as VarChar of up to 2000.
                    sqlText = "update ms_message set urlpath = ? where id=?";
                    DbUtils.RunCommand(sqlText,DbUtils.MakeVarCharInParam("urlpath",newParameter,2000),DbUtils.MakeGuidInParam("id",new Guid(messageInfo["Id"].ToString())));                        
                }
            }
        }
        /// <summary>
        /// 补全业务对象与流程实例的关联
        /// </summary>
        private void UpgradeRefBusinessObject()
        {
            // Adds a link row for each HRMS_ServiceDatas_Main DataId not yet in
            // t_wf_RefBusinessObject, with FBOName set to the literal 'BOName'; reruns add only
            // new DataIds.
            string sqlText = @"INSERT INTO t_wf_RefBusinessObject(FBOID,FBOName,FAssignmentId,FProcInstId)
							SELECT DataId,'BOName','00000000-0000-0000-0000-000000000000',ProcInstId FROM HRMS_ServiceDatas_Main 
							WHERE DataId NOT IN(SELECT FBOID FROM t_wf_RefBusinessObject)";
            DbUtils.RunCommand(sqlText);
        }
        /// <summary>
        /// 处理掉已经办理的数据
        /// </summary>
        private void SetTaskDealed()
        {
            // Old-style workflow messages still unhandled are set to IsDeal = 1 one by one; a
            // failing row is ignored and the rest continue.
            string sqlText = @"select * from ms_message where urlpath like '%../MessageCenter/WorkflowForm.aspx?ActivityInstanceId%' and IsDeal=0";
            DataTable messageTable;
            DbUtils.RunSelectCommand(sqlText,out messageTable);
            sqlText = "update ms_message set IsDeal = 1 where id=?";
            foreach (DataRow dr in messageTable.Rows)
            {
                try
                {
                    DbUtils.RunCommand(sqlText, DbUtils.MakeGuidInParam("id", new Guid(dr["Id"].ToString())));  
                }
                catch
                { } 
            }
            //考核相关的未处理消息也置为已处理
            sqlText = @"select * from ms_message where (urlpath like '%/Appraisal/BatchAppraise.aspx%' or 
					urlpath like '%/Appraisal/ObjectiveAppraisalForm.aspx%') and IsDeal=0";
            // The same is done for unhandled messages that point at either listed appraisal page.
            DbUtils.RunSelectCommand(sqlText,out messageTable);
            sqlText = "update ms_message set IsDeal = 1 where id=?";
            foreach (DataRow dr in messageTable.Rows)
            {
                try
                {
                    DbUtils.RunCommand(sqlText, DbUtils.MakeGuidInParam("id", new Guid(dr["Id"].ToString())));
                }
                catch
                {

                }
 
            }
        }
        /// <summary>
        /// 升级为当前版本的基础数据
        /// </summary>
        private void UpgradNewApplication()
        {
            // Registers a business object for each HRMS table behind a service with FTopClassID
            // 40, HandlerID 0 and IsBuildIn 0 that has none yet; the NOT IN makes reruns add only
            // missing ones.
            string fUpdateApp = @"insert into t_wf_businessobject(FID,FNumber,FName,FAlias,FBusinessTypeID,FRelativeTable,FAssemblyName,FFullClassName,FIsSysData)
					select newid(),B.Name,B.Name,B.Name,'083f00f6-8b2c-485c-a01e-cbbf74e807dd',B.ID,'','',0
					from hrms_services A
					INNER JOIN HRMS_Tables B ON A.TableID = B.ID
					where A.FTopClassID=40 and HandlerID=0 and IsBuildIn=0 and b.id not in (select FRelativeTable from t_wf_businessobject)";
            DbUtils.RunCommand(fUpdateApp);
            // Each such business object without any operation then gets a New operation whose
            // alias is the localized text with single quotes doubled, because it is placed inside
            // an SQL string literal.
            fUpdateApp = @"insert into T_WF_Operate(FID,FName,FOperateType,FDescription,FBusinessObjectID,FAlias,FTargetUrl,FBOMethodID,FSequence)
					select newid(),'New',0,'',c.fid,'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建申请", "009001024662").Replace("'", "''") + @"','','00000000-0000-0000-0000-000000000000',0
					from t_wf_businessobject c 
					inner join hrms_services A on a.tableid=c.FRelativeTable
					INNER JOIN HRMS_Tables B ON A.TableID = B.ID
					where A.FTopClassID=40 and HandlerID=0 and IsBuildIn=0 and c.fid not in (select FBusinessObjectID from T_WF_Operate)";
            DbUtils.RunCommand(fUpdateApp); 
        }

        private bool IsNewDataBase()
        {
            // Looks for a user table named Wf_Activities.
            string sqlStr = "select * from sysobjects where id = object_id(N'[Wf_Activities]') and OBJECTPROPERTY(id,N'IsUserTable') = 1";
            DataTable dt;
            DbUtils.RunSelectCommand(sqlStr, out dt);
            // True when the table is absent, which lbSure_Click treats as a database without old
            // instance data.
            return dt.Rows.Count == 0;
        }

        /// <summary>
        /// 获取还没有发布过的内置流程
        /// </summary>
        private DataTable GetOneStepProcess()
        {
            // Built-in processes with FPublishStatus 0; lbSure_Click releases them one by one.
            string sqlText = "select FProcessId from t_wf_defprocess where BuiltIn =1 And FPublishStatus=0";
            DataTable processTable;
            DbUtils.RunSelectCommand(sqlText, out processTable);
            return processTable;
        }
        #region 升级员工单据表单
        //升级配备
        void UpgradeFormDataRedeploy()
        {
            DataTable t;
            // Picks the form-backed definitions of one listed service, leaving out one listed
            // process; for each, a labelled date field is added when the process variant exists
            // but no form item is bound to it.
            string sqlStr = @"SELECT A.FProcessID As DefProcessID,A.FormID FROM t_Wf_DefProcess A
							Inner Join Frm_Forms B On A.FormId=B.ID 
							Where A.FServiceID='B313C077-9F2E-4229-A385-88F26E8A8383' And A.FProcessID <> '8412217E-BE71-4060-8CBA-3E7C3ECC54F3'";
            DbUtils.RunSelectCommand(sqlStr, out t);

            for (int i = 0; i < t.Rows.Count; i++)
            {
                // newItemId is generated for each row even when nothing is inserted for it.
                Guid newItemId = Guid.NewGuid();
                Guid fromId = new Guid(t.Rows[i]["FormID"].ToString());
                Guid defProcessId = new Guid(t.Rows[i]["DefProcessID"].ToString());

                // The left join gives a NULL FormItemId when the variant has no bound item; only
                // the first row is examined.
                sqlStr = @"SELECT A.ID,B.ID As FormItemId FROM Wf_ProcesseVariants A
							Left Join Frm_FormItems B On B.KeyDataID=A.ID 
							Where A.Name='入部门日期' And Processid=?";

                DataTable table;
                DbUtils.RunSelectCommand(sqlStr, out table, DbUtils.MakeGuidInParam("",defProcessId));
                // Nothing is added when the variant is absent from this process or already has an
                // item.
                if (table.Rows.Count > 0)
                {
                    if (table.Rows[0]["FormItemId"] == DBNull.Value)
                    {
                        Guid keyDataId = new Guid(table.Rows[0]["ID"].ToString());
                        // New items go under the ParentId holding the most items on the form; an
                        // empty result gives Guid.Empty and nothing is added.
                        sqlStr = @"SELECT Top 1 ParentId FROM Frm_FormItems Where FormID=?
							Group by ParentId Order by Count(*) Desc";
                        Guid parentId = DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)));
                        if (parentId != Guid.Empty)
                        {
                            sqlStr = @"SELECT Max(Sequence) FROM Frm_FormItems Where FormID=?";
                            // Sequence and item number continue after the highest existing ones, a
                            // NULL maximum counting as 0. Max Sequence 12 and highest name item8
                            // give a label item9 at 13 and an input item10 at 14. The cast needs
                            // every item name on the form to be item followed by digits.
                            int sequence = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)),0) + 1;
                            sqlStr = @"SELECT Top 1 ItemName = Cast(Replace(Name,'item','') as int) FROM Frm_FormItems Where FormID=? Order by ItemName Desc";
                            int itemNameIndex = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)),0) + 1;
                            string itemName = "item" + itemNameIndex;
                            //插入Fieldset和标签
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name, Layout, Description)
				VALUES (?, ?, 7, ?,?,?, '','')";
                            // The label is a type-7 item whose text is stored in Frm_Literals
                            // under the same id.
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence), DbUtils.MakeNVarCharInParam("", itemName, 50));
                            sqlStr = @"INSERT INTO Frm_Literals (Id, Text)
				VALUES (?, '入部门日期:')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId));
                            Guid formItemId = Guid.NewGuid();
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name,Layout, Description,
							DataSourceType,AllowNull,InputDataType,KeyDataID,InputMode,IsAllowModify)
						VALUES (?, ?, 19, ?, ?, ?, '','',1,1,2,?,0,0)";
                            // The input is a type-19 item bound to the variant through KeyDataID,
                            // followed by its HtmlControl, input and text rows, all sharing
                            // formItemId.
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence + 1),
                                DbUtils.MakeNVarCharInParam("","item"+(itemNameIndex+1),50),DbUtils.MakeGuidInParam("",keyDataId));
                            sqlStr= @"INSERT INTO Frm_HtmlControls (Id,Disabled,Style,TagName) VALUES (?, 1, Null, 'input')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputControls (Id,InputType,InputValue,InputName) VALUES (?, 'text', Null, 'depart1')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputTexts	(Id,MaxLength,ControlSize,InputValue )	VALUES (?,Null,20, Null)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            //关联所有出现该Key的流程节点范围项
                            Kingdee.Erp.Base.Workflow.Client.WfClientManager wpMC = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
                            // The field gets read and edit rights on every activity except the
                            // start, the end and manually started ones.
                            Kingdee.Erp.Base.Workflow.Model.Process process = wpMC.Client.GetProcess(defProcessId.ToString());
                            foreach (Kingdee.Erp.Base.Workflow.Model.Activity a in process.Activities)
                            {
                                if (a != process.StartActivity && a != process.EndActivity && a.StartMode != Kingdee.Erp.Base.Workflow.Model.AutomationMode.Manual)
                                {
                                    sqlStr = @"INSERT INTO Frm_FormItemActivities(FormItemId,ActivityId,AllowRead,AllowEdit)Values(?,?,1,1)";
                                    DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", new Guid(a.Id)));
                                }
                            }
                        }
                    }
                }
            }

            #region 增加入司日期字段
            // The same steps then run for a second variant on the same forms, with fresh ids and
            // with sequence and item numbers read again, so they follow the items just added.
            for (int i = 0; i < t.Rows.Count; i++)
            {
                Guid newItemId = Guid.NewGuid();
                Guid fromId = new Guid(t.Rows[i]["FormID"].ToString());
                Guid defProcessId = new Guid(t.Rows[i]["DefProcessID"].ToString());

                sqlStr = @"SELECT A.ID,B.ID As FormItemId FROM Wf_ProcesseVariants A
							Left Join Frm_FormItems B On B.KeyDataID=A.ID 
							Where A.Name='入司日期' And Processid=?";

                DataTable table;
                DbUtils.RunSelectCommand(sqlStr, out table, DbUtils.MakeGuidInParam("",defProcessId));
                if (table.Rows.Count > 0)
                {
                    if (table.Rows[0]["FormItemId"] == DBNull.Value)
                    {
                        Guid keyDataId = new Guid(table.Rows[0]["ID"].ToString());
                        sqlStr = @"SELECT Top 1 ParentId FROM Frm_FormItems Where FormID=?
							Group by ParentId Order by Count(*) Desc";
                        Guid parentId = DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)));
                        if (parentId != Guid.Empty)
                        {
                            sqlStr = @"SELECT Max(Sequence) FROM Frm_FormItems Where FormID=?";
                            int sequence = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)),0) + 1;
                            sqlStr = @"SELECT Top 1 ItemName = Cast(Replace(Name,'item','') as int) FROM Frm_FormItems Where FormID=? Order by ItemName Desc";
                            int itemNameIndex = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)),0) + 1;
                            string itemName = "item" + itemNameIndex;
                            //插入Fieldset和标签
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name, Layout, Description)
				VALUES (?, ?, 7, ?,?,?, '','')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence), DbUtils.MakeNVarCharInParam("", itemName, 50));
                            sqlStr = @"INSERT INTO Frm_Literals (Id, Text)
				VALUES (?, '入司日期:')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId));
                            Guid formItemId = Guid.NewGuid();
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name,Layout, Description,
							DataSourceType,AllowNull,InputDataType,KeyDataID,InputMode,IsAllowModify)
						VALUES (?, ?, 19, ?, ?, ?, '','',1,1,2,?,0,0)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence + 1),
                                DbUtils.MakeNVarCharInParam("","item"+(itemNameIndex+1),50),DbUtils.MakeGuidInParam("",keyDataId));
                            sqlStr= @"INSERT INTO Frm_HtmlControls (Id,Disabled,Style,TagName) VALUES (?, 1, Null, 'input')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputControls (Id,InputType,InputValue,InputName) VALUES (?, 'text', Null, 'depart1')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputTexts	(Id,MaxLength,ControlSize,InputValue )	VALUES (?,Null,20, Null)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            //关联所有出现该Key的流程节点范围项
                            Kingdee.Erp.Base.Workflow.Client.WfClientManager wpMC = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
                            Kingdee.Erp.Base.Workflow.Model.Process process = wpMC.Client.GetProcess(defProcessId.ToString());
                            foreach (Kingdee.Erp.Base.Workflow.Model.Activity a in process.Activities)
                            {
                                if (a != process.StartActivity && a != process.EndActivity && a.StartMode != Kingdee.Erp.Base.Workflow.Model.AutomationMode.Manual)
                                {
                                    sqlStr = @"INSERT INTO Frm_FormItemActivities(FormItemId,ActivityId,AllowRead,AllowEdit)Values(?,?,1,1)";
                                    DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", new Guid(a.Id)));
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// 升级辞职
        /// </summary>
        void UpgradeFormDataDimission()
        {
            DataTable t;
            // Same steps as UpgradeFormDataRedeploy for one variant of another service, except
            // that the input item is inserted with InputDataType 0 and InputMode 1.
            string sqlStr = @"SELECT A.FProcessID As DefProcessID,A.FormID FROM t_Wf_DefProcess A
							Inner Join Frm_Forms B On A.FormId=B.ID 
							Where A.FServiceID='859816B9-5CB7-4B6D-9D06-63E61AF0F06D' And A.FProcessID <> '8422B345-52AF-4269-ADA9-60CABEBCAC4F'";
            DbUtils.RunSelectCommand(sqlStr, out t);

            for (int i = 0; i < t.Rows.Count; i++)
            {
                Guid newItemId = Guid.NewGuid();
                Guid fromId = new Guid(t.Rows[i]["FormID"].ToString());
                Guid defProcessId = new Guid(t.Rows[i]["DefProcessID"].ToString());

                sqlStr = @"SELECT A.ID,B.ID As FormItemId FROM Wf_ProcesseVariants A
							Left Join Frm_FormItems B On B.KeyDataID=A.ID 
							Where A.Name='辞职后管理部门' And Processid=?";

                DataTable table;
                DbUtils.RunSelectCommand(sqlStr, out table, DbUtils.MakeGuidInParam("",defProcessId));
                if (table.Rows.Count > 0)
                {
                    if (table.Rows[0]["FormItemId"] == DBNull.Value)
                    {
                        // The variant id becomes KeyDataID of the input item, which is what later
                        // runs test to find the variant already bound.
                        Guid keyDataId = new Guid(table.Rows[0]["ID"].ToString());
                        sqlStr = @"SELECT Top 1 ParentId FROM Frm_FormItems Where FormID=?
							Group by ParentId Order by Count(*) Desc";
                        Guid parentId = DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)));
                        if (parentId != Guid.Empty)
                        {
                            sqlStr = @"SELECT Max(Sequence) FROM Frm_FormItems Where FormID=?";
                            int sequence = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)),0) + 1;
                            sqlStr = @"SELECT Top 1 ItemName = Cast(Replace(Name,'item','') as int) FROM Frm_FormItems Where FormID=? Order by ItemName Desc";
                            int itemNameIndex = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)),0) + 1;
                            string itemName = "item" + itemNameIndex;
                            //插入Fieldset和标签
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name, Layout, Description)
				VALUES (?, ?, 7, ?,?,?, '','')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence), DbUtils.MakeNVarCharInParam("", itemName, 50));
                            sqlStr = @"INSERT INTO Frm_Literals (Id, Text)
				VALUES (?, '辞职后管理部门:')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId));
                            Guid formItemId = Guid.NewGuid();
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name,Layout, Description,
							DataSourceType,AllowNull,InputDataType,KeyDataID,InputMode,IsAllowModify)
						VALUES (?, ?, 19, ?, ?, ?, '','',1,1,0,?,1,0)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence + 1),
                                DbUtils.MakeNVarCharInParam("","item"+(itemNameIndex+1),50),DbUtils.MakeGuidInParam("",keyDataId));
                            sqlStr= @"INSERT INTO Frm_HtmlControls (Id,Disabled,Style,TagName) VALUES (?, 1, Null, 'input')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputControls (Id,InputType,InputValue,InputName) VALUES (?, 'text', Null, 'depart1')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputTexts	(Id,MaxLength,ControlSize,InputValue )	VALUES (?,Null,20, Null)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            //关联所有出现该Key的流程节点范围项
                            Kingdee.Erp.Base.Workflow.Client.WfClientManager wpMC = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
                            Kingdee.Erp.Base.Workflow.Model.Process process = wpMC.Client.GetProcess(defProcessId.ToString());
                            foreach (Kingdee.Erp.Base.Workflow.Model.Activity a in process.Activities)
                            {
                                if (a != process.StartActivity && a != process.EndActivity && a.StartMode != Kingdee.Erp.Base.Workflow.Model.AutomationMode.Manual)
                                {
                                    sqlStr = @"INSERT INTO Frm_FormItemActivities(FormItemId,ActivityId,AllowRead,AllowEdit)Values(?,?,1,1)";
                                    DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", new Guid(a.Id)));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 升级离退休
        /// </summary>
        void UpgradeFormDataRetire()
        {
            DataTable t;
            // Same pattern for another listed service and its variant, again with InputDataType 0
            // and InputMode 1.
            string sqlStr = @"SELECT A.FProcessID As DefProcessID,A.FormID FROM t_Wf_DefProcess A
							Inner Join Frm_Forms B On A.FormId=B.ID 
							Where A.FServiceID='01BE7EE3-81FA-4542-BB1C-82C2477F428C' And A.FProcessID <> '1D01AB7B-A7CE-4C7E-909C-F72F3987660C'";
            DbUtils.RunSelectCommand(sqlStr, out t);

            for (int i = 0; i < t.Rows.Count; i++)
            {
                Guid newItemId = Guid.NewGuid();
                Guid fromId = new Guid(t.Rows[i]["FormID"].ToString());
                Guid defProcessId = new Guid(t.Rows[i]["DefProcessID"].ToString());

                sqlStr = @"SELECT A.ID,B.ID As FormItemId FROM Wf_ProcesseVariants A
							Left Join Frm_FormItems B On B.KeyDataID=A.ID 
							Where A.Name='离退休后管理部门' And Processid=?";

                DataTable table;
                DbUtils.RunSelectCommand(sqlStr, out table, DbUtils.MakeGuidInParam("",defProcessId));
                if (table.Rows.Count > 0)
                {
                    if (table.Rows[0]["FormItemId"] == DBNull.Value)
                    {
                        Guid keyDataId = new Guid(table.Rows[0]["ID"].ToString());
                        sqlStr = @"SELECT Top 1 ParentId FROM Frm_FormItems Where FormID=?
							Group by ParentId Order by Count(*) Desc";
                        Guid parentId = DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)));
                        if (parentId != Guid.Empty)
                        {
                            sqlStr = @"SELECT Max(Sequence) FROM Frm_FormItems Where FormID=?";
                            // A form with no items yet gives sequence 1 and item number 1, so the
                            // label is item1 at 1 and the input item2 at 2.
                            int sequence = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr, DbUtils.MakeGuidInParam("", fromId)),0) + 1;
                            sqlStr = @"SELECT Top 1 ItemName = Cast(Replace(Name,'item','') as int) FROM Frm_FormItems Where FormID=? Order by ItemName Desc";
                            int itemNameIndex = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr, DbUtils.MakeGuidInParam("", fromId)), 0) + 1;
                            string itemName = "item" + itemNameIndex;
                            //插入Fieldset和标签
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name, Layout, Description)
				VALUES (?, ?, 7, ?,?,?, '','')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence), DbUtils.MakeNVarCharInParam("", itemName, 50));
                            sqlStr = @"INSERT INTO Frm_Literals (Id, Text)
				VALUES (?, '离退休后管理部门:')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId));
                            Guid formItemId = Guid.NewGuid();
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name,Layout, Description,
							DataSourceType,AllowNull,InputDataType,KeyDataID,InputMode,IsAllowModify)
						VALUES (?, ?, 19, ?, ?, ?, '','',1,1,0,?,1,0)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence + 1),
                                DbUtils.MakeNVarCharInParam("", "item" + (itemNameIndex + 1), 50), DbUtils.MakeGuidInParam("", keyDataId));
                            sqlStr = @"INSERT INTO Frm_HtmlControls (Id,Disabled,Style,TagName) VALUES (?, 1, Null, 'input')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputControls (Id,InputType,InputValue,InputName) VALUES (?, 'text', Null, 'depart1')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputTexts	(Id,MaxLength,ControlSize,InputValue )	VALUES (?,Null,20, Null)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            //关联所有出现该Key的流程节点范围项
                            Kingdee.Erp.Base.Workflow.Client.WfClientManager wpMC = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
                            Kingdee.Erp.Base.Workflow.Model.Process process = wpMC.Client.GetProcess(defProcessId.ToString());
                            foreach (Kingdee.Erp.Base.Workflow.Model.Activity a in process.Activities)
                            {
                                if (a != process.StartActivity && a != process.EndActivity && a.StartMode != Kingdee.Erp.Base.Workflow.Model.AutomationMode.Manual)
                                {
                                    sqlStr = @"INSERT INTO Frm_FormItemActivities(FormItemId,ActivityId,AllowRead,AllowEdit)Values(?,?,1,1)";
                                    DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", new Guid(a.Id)));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 升级辞退
        /// </summary>
        void UpgradeFormDataFire()
        {
            DataTable t;
            // Same pattern once more for another listed service and its variant, also with
            // InputDataType 0 and InputMode 1.
            string sqlStr = @"SELECT A.FProcessID As DefProcessID,A.FormID FROM t_Wf_DefProcess A
							Inner Join Frm_Forms B On A.FormId=B.ID 
							Where A.FServiceID='E0C8A753-D8E6-4224-AF80-9751D09A2120' And A.FProcessID <> '3A533EBB-AAB7-4246-A6C8-120A0FA2F434'";
            DbUtils.RunSelectCommand(sqlStr, out t);

            for (int i = 0; i < t.Rows.Count; i++)
            {
                Guid newItemId = Guid.NewGuid();
                Guid fromId = new Guid(t.Rows[i]["FormID"].ToString());
                Guid defProcessId = new Guid(t.Rows[i]["DefProcessID"].ToString());

                sqlStr = @"SELECT A.ID,B.ID As FormItemId FROM Wf_ProcesseVariants A
							Left Join Frm_FormItems B On B.KeyDataID=A.ID 
							Where A.Name='辞退后管理部门' And Processid=?";

                DataTable table;
                DbUtils.RunSelectCommand(sqlStr, out table, DbUtils.MakeGuidInParam("",defProcessId));
                if (table.Rows.Count > 0)
                {
                    if (table.Rows[0]["FormItemId"] == DBNull.Value)
                    {
                        Guid keyDataId = new Guid(table.Rows[0]["ID"].ToString());
                        sqlStr = @"SELECT Top 1 ParentId FROM Frm_FormItems Where FormID=?
							Group by ParentId Order by Count(*) Desc";
                        Guid parentId = DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)));
                        if (parentId != Guid.Empty)
                        {
                            sqlStr = @"SELECT Max(Sequence) FROM Frm_FormItems Where FormID=?";
                            int sequence = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)),0) + 1;
                            sqlStr = @"SELECT Top 1 ItemName = Cast(Replace(Name,'item','') as int) FROM Frm_FormItems Where FormID=? Order by ItemName Desc";
                            int itemNameIndex = DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sqlStr,DbUtils.MakeGuidInParam("",fromId)),0) + 1;
                            string itemName = "item" + itemNameIndex;
                            //插入Fieldset和标签
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name, Layout, Description)
				VALUES (?, ?, 7, ?,?,?, '','')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence), DbUtils.MakeNVarCharInParam("", itemName, 50));
                            sqlStr = @"INSERT INTO Frm_Literals (Id, Text)
				VALUES (?, '辞退后管理部门:')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", newItemId));
                            Guid formItemId = Guid.NewGuid();
                            sqlStr = @"INSERT INTO Frm_FormItems (Id, FormId, Type_, ParentId, Sequence, Name,Layout, Description,
							DataSourceType,AllowNull,InputDataType,KeyDataID,InputMode,IsAllowModify)
						VALUES (?, ?, 19, ?, ?, ?, '','',1,1,0,?,1,0)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", fromId),
                                DbUtils.MakeGuidInParam("", parentId), DbUtils.MakeInt32InParam("", sequence + 1),
                                DbUtils.MakeNVarCharInParam("","item"+(itemNameIndex+1),50),DbUtils.MakeGuidInParam("",keyDataId));
                            sqlStr = @"INSERT INTO Frm_HtmlControls (Id,Disabled,Style,TagName) VALUES (?, 1, Null, 'input')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputControls (Id,InputType,InputValue,InputName) VALUES (?, 'text', Null, 'depart1')";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            sqlStr = @"INSERT INTO Frm_HtmlInputTexts	(Id,MaxLength,ControlSize,InputValue )	VALUES (?,Null,20, Null)";
                            DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId));
                            //关联所有出现该Key的流程节点范围项
                            Kingdee.Erp.Base.Workflow.Client.WfClientManager wpMC = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
                            // The definition is loaded through the workflow client to list its
                            // activities, so each form item is linked to activity ids of that
                            // definition.
                            Kingdee.Erp.Base.Workflow.Model.Process process = wpMC.Client.GetProcess(defProcessId.ToString());
                            foreach (Kingdee.Erp.Base.Workflow.Model.Activity a in process.Activities)
                            {
                                if (a != process.StartActivity && a != process.EndActivity && a.StartMode != Kingdee.Erp.Base.Workflow.Model.AutomationMode.Manual)
                                {
                                    sqlStr = @"INSERT INTO Frm_FormItemActivities(FormItemId,ActivityId,AllowRead,AllowEdit)Values(?,?,1,1)";
                                    DbUtils.RunCommand(sqlStr, DbUtils.MakeGuidInParam("", formItemId), DbUtils.MakeGuidInParam("", new Guid(a.Id)));
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

    }
}
