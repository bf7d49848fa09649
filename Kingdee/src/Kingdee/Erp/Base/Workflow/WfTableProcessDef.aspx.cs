/*
 * Lists workflow process definitions in a grid and, when the request asks for it, starts an
 * instance of one of them. Page_Load runs the steps in a fixed order: message texts are loaded
 * first, then request parameters are read and the filter is built, then the grid is bound with
 * that filter, and last the requested action runs. The action step needs the process ID and the
 * message texts set by the earlier steps.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.WfAdapter;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfTableProcessDef 的摘要说明。业务单元对应流程
	/// </summary>
	public class WfTableProcessDef : Kingdee.HR.Base.KDBasePage
	{
        /// <summary>
        /// The protected message fields are set by InitializeMultiLanguageResource on every load.
        /// </summary>
        protected string sDelMsg ="";
        protected string sObjName = "WfTableProcessDef";
        protected string sErrUrlLink = "";
        protected string sCtnTitle = "";
        protected string DialogTitle;
        protected string ProcessStartupSuccess;
        protected string msgWarnRightNotAccess;
        protected string EmployeeIsEmpty;
        protected string ErrorNoProcessInstanceID;
        protected string rightProcessStart = "False";
        protected string QueryFilterCondition = "";
        /// <summary>
        /// These three are read from the query string by GetTransferParameter. They are null when
        /// the parameter is absent.
        /// </summary>
        private string OperateAction;
        private string ProcessID;
        private string PackageID;

        //流程定义
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
	    private void Page_Load(object sender, System.EventArgs e)
		{
            InitializeMultiLanguageResource();
            GetTransferParameter();
            InitializeInterface();
            //对URL发过来的操作进行分发处理
            DealWithAction(OperateAction);
		}

        /// <summary>
        /// Only "StartupProcess" triggers work. A null or unknown action does nothing, so a plain
        /// page visit just shows the list.
        /// </summary>
        private void DealWithAction(string action)
	    {
	        switch(action)
	        {
	            case "StartupProcess":
	                StartupWorkFlow(ProcessID, PackageID);
                    break;
	        }
	    }
        /// <summary>
        /// 启动流程
        /// </summary>
        /// <param name="procDefId">流程定义ID</param>
        /// <param name="packageId">包ID</param>
        private void StartupWorkFlow(string procDefId, string packageId)
	    {
            // Without a definition ID nothing can be created, so a warning is shown and the method
            // returns.
            if (PublicFunction.CheckStringIsEmpty(procDefId))
            {
                this.ShowMsg("../../pub/", "warn", sCtnTitle, ErrorNoProcessInstanceID);
                return;
            }
            String curEmployeeID=EmployeeID.Trim();
            // The trimmed employee ID is compared with the text of the empty Guid. A match leads
            // to the warning that a non-employee cannot start the process.
            if (curEmployeeID == System.Guid.Empty.ToString())
            {
                this.ShowMsg("../../pub/", "warn", sCtnTitle, EmployeeIsEmpty);
                return;
            }
            try
            {
                // The database setting is replaced on every start. The shared adapter is created
                // only when it is still null, so later requests reuse it.
                WorkflowRuntime.DbSetting = new DefaultDbSetting(this.ConnectionInfo);
                if (WorkflowRuntime.Adapter == null)
                {
                    WorkflowRuntime.Adapter = new BOSManager().Adapter;
                }
                WfClientManager myClientService = new WfClientManager();
                WfClient client = myClientService.Client;
                Kingdee.Erp.Base.Workflow.Client.ProcessDefinition processDefinition = client.GetProcessDefinition(packageId, procDefId);
                // The instance is created from the definition's document hash code and ID. The
                // initiator must then be recorded before Start is called.
                Kingdee.Erp.Base.Workflow.Client.ProcessInstance processInstance = client.CreateProcessInstance(processDefinition.DocumentHashCode, processDefinition.Id);
                client.SetProcessInstanceInitiator(processInstance.Id, EmployeeID, WebUtils.CurrentUser.Name);
                processInstance.Start();
                ShowMsg("../../pub/", "warn",DialogTitle, ProcessStartupSuccess);
            }
            catch (Exception ex)
            {
                this.ShowException(ex);
            }
		}

        protected void InitializeMultiLanguageResource()
        {
            PrepareResources(typeof(Kingdee.Erp.Base.Workflow.WfTableProcessDef), true);
            DialogTitle = HRResource.GetResource("系统提示", "009001025221");
            ProcessStartupSuccess = HRResource.GetResource("流程启动成功！", "009001025222");
            sErrUrlLink=HRResource.GetResource("Web服务连接不正确！请设置正确的Web服务地址！", "009001025218");
            sCtnTitle=HRResource.GetResource("流程定义列表", "009001025217");
            sDelMsg = HRResource.GetResource("确定要删除吗？", "009001025219");
            msgWarnRightNotAccess=HRResource.GetResource("没有处理的权限！", "009001025220");
            EmployeeIsEmpty=HRResource.GetResource("当前流程是业务功能非员工不能启动！", "009001025223");
            ErrorNoProcessInstanceID=HRResource.GetResource("流程为空，请重新选择！", "009001025224");
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        protected void InitializeInterface()
        {
            WfClientManager myClientService = new WfClientManager();
            if (QueryFilterCondition == null)
            {
                QueryFilterCondition = "";
            }

            // The filter text is the one built in GetTransferParameter and is passed to the engine
            // as is.
            System.Data.DataTable dtProcessDefinitions = myClientService.Client.GetProcessDefinitionsListByFilter(QueryFilterCondition);

            myLedger.DataSource = dtProcessDefinitions;
            // The header, field and width lists match by position: eight columns each. The ID and
            // hashcode columns get width 0.
            myLedger.HideColsCount = 1;
            myLedger.ShowOrder = true;
            myLedger.HeaderText = "ID|流程名称|说明|版本号|实例数量|创建人|创建时间|hashcode|";
            myLedger.FieldText = "FProcessId|FProcessName|FProcessVerDesc|FProcessVersion|FInstCount|FAuthor|FCreationDate|FDocumentHashCode";
            myLedger.ItemWidthText = "0|150|150|50|50|100|100|0";
        }

        protected void GetTransferParameter()
        {
            // 过滤页交来所填的各项，条件在此组成（引擎只收条件文本：值在引号内，其中的引号加倍）
            string[] names = { "ProcessName", "ProcessDesc", "CreationDateStart", "CreationDateEnd" };
            // Each template pairs by index with the request parameter in names.
            string[] conditions = { "FProcessName like N'%{0}%'", "FProcessVerDesc like N'%{0}%'", "FCreationDate >= '{0}'", "FCreationDate <= '{0}'" };
            QueryFilterCondition = "";
            for (int i = 0; i < names.Length; i++)
            {
                if (!PublicFunction.CheckStringIsEmpty(Request[names[i]]))
                {
                    // Quotes are doubled before formatting, and non-empty conditions are joined
                    // with " and ". For example, ProcessName=O'Neil alone gives FProcessName like
                    // N'%O''Neil%'.
                    QueryFilterCondition += (QueryFilterCondition == "" ? "" : " and ") + string.Format(conditions[i], Request[names[i]].Replace("'", "''"));
                }
            }

            if (PublicFunction.CheckStringIsEmpty(QueryFilterCondition))
            {
                // The type condition is used only when no search field was filled, so a filtered
                // search does not include it.
                QueryFilterCondition = "((FProcessType=N'Wf') or (FProcessType=N'Default'))";
            }

            OperateAction = Request["Action"];
            ProcessID = Request["procDefId"];
            PackageID = Request["packageId"];
        }
        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load handler is attached before
            // the base class continues initialisation.
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
