/*
 * Lists workflow work items on a page, filtered by values sent with the request. Page_Load builds
 * a filter text from up to four request values and passes it to the workflow client, which returns
 * the matching work items. For each work item it fetches the activity instances of that item's
 * process instance and adds one row to a thirteen-column string table. That table is then bound to
 * the HRPrint ledger. GetStatus and GetRoleState turn engine state codes into Chinese display
 * labels. OnInit attaches Page_Load to the Load event before base initialisation runs.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.Erp.Base.Workflow.WfAdapter;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessEntity;
using Kingdee.HR.BusinessFacade;
using Kingdee.Erp.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Common;
using System.Collections.Generic;

using Kingdee.Base.Workflow.Common;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 任务记录表审核
    /// </summary>
    public class WfTableRole : KDBasePage
    {
        /// <summary>
        /// Ledger control that Page_Load fills with the work item table, its headers, field
        /// bindings and column widths.
        /// </summary>
        protected HRPrint myLedger;
        protected string _sCtnTitle = "";
        protected string sDelMsg = "";
        protected string sErrUrlLink = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            Kingdee.Erp.Base.Workflow.Client.WfClientManager BOSLCR = new Kingdee.Erp.Base.Workflow.Client.WfClientManager();
            // 过滤页交来所填的各项，条件在此组成（引擎只收条件文本：值在引号内，其中的引号加倍）
            string[] names = { "Resource", "ActivityDef", "ProcessDef", "Status" };
            // Each condition pairs by index with the entry in names, and {0} takes the request
            // value. For example, Resource=O'Neil becomes FResourceName like N'%O''Neil%'. Status
            // is matched exactly, while the other three are substring matches.
            string[] conditions = { "FResourceName like N'%{0}%'", "FActivityDefName like N'%{0}%'", "FProcessDefName like N'%{0}%'", "FStatus = '{0}'" };
            string param = "";
            for (int i = 0; i < names.Length; i++)
            {
                if (!string.IsNullOrEmpty(Request[names[i]]))
                {
                    // Conditions are joined with " and " only after the first one. For example,
                    // Resource=a with Status=2 gives "FResourceName like N'%a%' and FStatus =
                    // '2'". Empty or absent values add nothing.
                    param += (param == "" ? "" : " and ") + string.Format(conditions[i], Request[names[i]].Replace("'", "''"));
                }
            }

            IList WorkItemList = BOSLCR.Client.GetWorkItemListByFilter(param);
            DataTable tArTaskSheet = new DataTable();

            tArTaskSheet.Columns.Add(new DataColumn("ID", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("Name", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("Version", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("Creator", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("CreatTime", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("ActiveName", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("ActiveStatus", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("Sender", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("Title", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("Handle", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("begTime", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("endTime", Type.GetType("System.String")));
            tArTaskSheet.Columns.Add(new DataColumn("TaskStatus", Type.GetType("System.String")));
            foreach (Kingdee.Erp.Base.Workflow.Client.WorkItem wi in WorkItemList)
            {
                //获得当前流程实例的活动实例
                Kingdee.Erp.Base.Workflow.Client.ActivityInstanceCollection AllActive = BOSLCR.Client.GetActivityInstancesList(wi.ProcessInstanceId.ToString());
                // The first activity instance is treated as the current one. It supplies the
                // version, initiator, creation time, activity state and completed time for the
                // row.
                Kingdee.Erp.Base.Workflow.Client.ActivityInstance curActive = AllActive[0];

                // Values go in the same order as the columns added above and the FieldText list.
                // The activity state and the work item status are translated to labels before they
                // are stored.
                tArTaskSheet.Rows.Add(new object[] { wi.ProcessDefinitionId.ToString(), wi.ProcessDefinitionName.ToString(), curActive.ProcessDefinitionInnerVersion.ToString(), curActive.ProcessInstanceInitiatorName.ToString(), curActive.ProcessInstanceCreationTime.ToString(), wi.ActivityDefinitionName.ToString(), GetStatus(curActive.State.ToString()), wi.SenderName.ToString(), wi.Subject.ToString(), wi.ResourceName.ToString(), wi.FromDateTime.ToString(), curActive.CompletedTime.ToString(), GetRoleState(wi.Status.ToString()) });
            }
            myLedger.DataSource = tArTaskSheet;
            // The ID column is also given zero width in ItemWidthText, so only the twelve columns
            // after it carry visible widths.
            myLedger.HideColsCount = 1;
            myLedger.ShowOrder = true;
            // HeaderText, FieldText and ItemWidthText are pipe-separated lists that line up by
            // position with the thirteen table columns. HeaderText ends with an extra pipe.
            myLedger.HeaderText = "ID|流程名称|版本号|流程发起人|实例创建时间|活动名称|活动状态|任务发送者|任务标题|任务处理者|任务下达时间|任务完成时间|任务状态|";
            myLedger.FieldText = "ID|Name|Version|Creator|CreatTime|ActiveName|ActiveStatus|Sender|Title|Handle|begTime|endTime|TaskStatus";
            myLedger.ItemWidthText = "0|100|50|70|120|80|70|70|80|70|120|120|80";
        }

        /// <summary>
        /// Maps the engine's dotted activity state codes to Chinese labels. Any code not listed
        /// returns an empty string, which leaves the activity status cell blank.
        /// </summary>
        private string GetStatus(string sStateOld)
        {
            string state = "";
            switch (sStateOld)
            {
                case "open.not_running.not_started":
                    state = "未启动";
                    break;
                case "open.not_running.suspended":
                    state = "已挂起";
                    break;
                case "open.running":
                    state = "运行中";
                    break;
                case "closed.completed":
                    state = "完成";
                    break;
                case "closed.aborted":
                    state = "已结束";
                    break;
                case "closed.terminated":
                    state = "已终止";
                    break;
            }
            return state;
        }

        /// <summary>
        /// Translates the Accepted, Completed and Assigned work item statuses. Any other status
        /// text is returned unchanged and shown as it is.
        /// </summary>
        private string GetRoleState(string sState)
        {
            switch (sState)
            {
                case "Accepted":
                    return "已接受";
                case "Completed":
                    return "已完成";
                case "Assigned":
                    return "已分配";
            }
            return sState;
        }

        /// <summary>
        /// Turns "True" and "False" into the Chinese yes and no labels. Any other text is returned
        /// as given.
        /// </summary>
        private string GetTrueOrFalse(string s)
        {
            switch (s)
            {
                case "True":
                    return "是";
                case "False":
                    return "否";
            }
            return s;
        }

        #region 此处的代码是Web 窗体设计器所必需的。
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs first so that the Load handler is attached before base
            // initialisation and the page lifecycle continue.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
