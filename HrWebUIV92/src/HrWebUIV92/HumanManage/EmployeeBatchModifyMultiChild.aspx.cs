/*
 * Serves a child page of employee batch editing that shows one employee's multi-record table in a
 * multi-input control and lets the user delete, modify or add rows. Page_Load sets up the control
 * from session state: the fields to show, a batch filter SQL used only when the requested table is
 * the one selected for the batch, and the user's permission ranges joined into one list. Delete
 * and modify act on the selected rows, queue an attendance sync job, write a log entry, then
 * redirect back here with the same EmployeeID and TableID. Add only redirects with a flag asking
 * for a new row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.K3.HR.Common.Log;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// EmployeeBatchModifyMultiChild.aspx：员工批量修改多记录子界面
    /// </summary>
    public class EmployeeBatchModifyMultiChild : KDBasePage
    {


        protected Kingdee.ERP.HRMS.WebControls.OrganizationalMultiInputControl multiviewer;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbModify;
        protected System.Web.UI.WebControls.LinkButton lbAdd;
        /// <summary>
        /// Copied from the control at the end of Page_Load, so it is only filled after the load has
        /// run.
        /// </summary>
        public string MultiTableClientID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
        /// <summary>
        /// Comma-joined permission ranges, or empty when the user has none returned; passed to the
        /// control as its F7Range.
        /// </summary>
        protected string RangesCode; //权限范围不为空的字段
        #region 事件
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            // Rows are removed before the sync job and log entry, so those record the state after
            // the deletion.
            multiviewer.DeleteSelected();

            //### start 更新人事考勤对接任务
            string errmsg = string.Empty;
            // A failure to create the sync job is caught here, so the log entry and redirect still
            // happen; EmployeeID must still be a valid GUID for the lookup after this block.
            try
            {
                Employee.CreatePaSyncJobForModify(new Guid(Request["EmployeeID"]), DateTime.Now); 
            }
            catch (Exception ex) 
            {
                string strmsg = ex.Message.ToString();
            }
            //### finish 更新人事考勤对接任务

            Employee emp = Employee.GetEmployee(new Guid(Request["EmployeeID"]));
            Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00007", String.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752")/*修改职员：{0}({1})*/, emp.Name, emp.Code));

            // Redirecting to this page with displayall=true reloads the table after the change;
            // Response.Redirect ends the current response here.
            Response.Redirect("EmployeeBatchModifyMultiChild.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"] + "&displayall=true");
        }

        private void lbModify_Click(object sender, System.EventArgs e)
        {
            multiviewer.ModifySelected();

            //### start 更新人事考勤对接任务
            string errmsg = string.Empty;
            try
            {
                Employee.CreatePaSyncJobForModify(new Guid(Request["EmployeeID"]), DateTime.Now); 
            }
            catch (Exception ex)
            {
                string strmsg = ex.Message.ToString();
            }
            //### finish 更新人事考勤对接任务

            Employee emp = Employee.GetEmployee(new Guid(Request["EmployeeID"]));
            Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00007", String.Format(HRResource.GetResource("修改职员：{0}({1})", "009019054752")/*修改职员：{0}({1})*/, emp.Name, emp.Code));

            Response.Redirect("EmployeeBatchModifyMultiChild.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"] + "&displayall=true");
        }

        private void lbAdd_Click(object sender, System.EventArgs e)
        {
            // Nothing is changed on the server; creatRow=true is the only difference from the
            // delete and modify redirects.
            Response.Redirect("EmployeeBatchModifyMultiChild.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"] + "&displayall=true&creatRow=true");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired during Init, so they are attached before Load and the postback click
        /// events run.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbModify.Click += new System.EventHandler(this.lbModify_Click);
            this.lbAdd.Click += new System.EventHandler(this.lbAdd_Click);
        }
        #endregion


        #endregion

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(EmployeeBatchModifyMultiChild));

            //多字段显示，而不只是有看的权限的字段         
            multiviewer.MultiFields = true;
            hdSalarySyn.Value = "";
            // The session value is read once and then cleared, so the hidden field carries it on
            // one response only and is empty on later loads.
            if (Session["EmpBatchMultiChildSyn"] != null && Session["EmpBatchMultiChildSyn"].ToString() != string.Empty)
            {
                hdSalarySyn.Value = Session["EmpBatchMultiChildSyn"].ToString();
                Session["EmpBatchMultiChildSyn"] = null;
            }

            string[] strRanges;
            string DataPermissionType = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";  //HRM -人事仓权限ID号

            //DataPermissionType为员工的权限项  
            multiviewer.FilterFieldCollection = (TableFieldCollection)(System.Web.HttpContext.Current.Session["MultiFields"]);
            //以授权的多记录级处理后的字段


            multiviewer.FilterFieldCollection = (TableFieldCollection)(System.Web.HttpContext.Current.Session["MultiFields"]);

            if (Session["BatchSelectedMultiTable"] != null && Session["BatchSelectedMultiTable"].ToString() != string.Empty)
            {
                // TableID and the session table are compared trimmed and case-insensitively, so
                // "abc " matches "ABC". On a match with no stored SQL, ConditionSQL is left
                // unchanged rather than cleared.
                if (Request.Params["TableID"] != null && Request.Params["TableID"].ToString().ToUpper().Trim() == Session["BatchSelectedMultiTable"].ToString().ToUpper().Trim())
                {
                    if (Session["BatchAdvanceSql"] != null && Session["BatchAdvanceSql"].ToString() != string.Empty)
                    {
                        // Marks the data as coming from the batch selection so the control applies
                        // the stored batch filter.
                        multiviewer.SourceFrom = "InEmployeeBatch";
                        multiviewer.ConditionSQL = Session["BatchAdvanceSql"].ToString();
                    }
                }
                else
                {
                    multiviewer.ConditionSQL = string.Empty;
                }
            }
            else
            {
                multiviewer.ConditionSQL = string.Empty;
            }

            strRanges = WebUtils.GetUserPermissionRanges(new Guid(DataPermissionType));           //返回值
            if (strRanges != null && strRanges.Length > 0)
            {
                string sRange = string.Empty;
                // Joins ranges with commas and no trailing separator, e.g. ["A","B"] gives "A,B"
                // and a single ["A"] gives "A".
                foreach (string range in strRanges)
                {
                    if (sRange != string.Empty)
                    {
                        sRange += ",";
                    }
                    sRange += range;
                }
                RangesCode = sRange;  //得到权限范围
            }
            else
            {
                RangesCode = "";      //得到全部权限范围
            }
            multiviewer.F7Range = RangesCode;


            // Reads the client ID after the control is fully configured.
            MultiTableClientID = multiviewer.MultiTableClientID;
        }
    }
}
