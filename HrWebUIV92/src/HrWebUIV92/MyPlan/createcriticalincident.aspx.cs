/*
 * Lets the current user record a critical incident for an employee chosen from a dropdown of their
 * subordinates. On first load it fills the dropdown, preselects the employeeID from the query
 * string if present, defaults the incident date to today, and enables or disables the inputs.
 * Entry is allowed when the chosen employee is someone else and the user may issue to them, or
 * when the system parameter IsUseCriticalIncidentCheck is "1". ControlOptPemission applies this
 * rule on load and whenever the selection changes. lbSave_click applies it again before saving.
 * Status and CanIssure live in view state as strings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.HR.Linkage.BusinessFacade;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;

using Kingdee.Permission;
using Kingdee.Permission.Business;
using Kingdee.Permission.Webface;
using Kingdee.Permission.Model;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// createcriticalincident 的摘要说明。
	/// </summary>
	public class CreateCriticalIncident : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_save;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ip_TimeGenerated;

        protected System.Web.UI.WebControls.DropDownList ddl_Emp;
		protected System.Web.UI.WebControls.TextBox txt_Content;
		protected System.Web.UI.WebControls.TextBox txt_Type;
		protected System.Web.UI.WebControls.TextBox txt_Score;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.CheckBox checked_flag;
        protected CriticalIncidentCollection _incidentCollection;

        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// 页面状态属性，分他人和自己两种模式状态
        /// </summary>
        protected string Status
        {
            // Returns "" until SetAttribute has run, so comparisons with "self" fail before the
            // first check.
            get
            {
                if (ViewState["Status"] == null)
                {
                    return "";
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
        protected string CanIssure
        {
            // Holds "true" or "false" after CheckIssurePermission. An empty value counts as not
            // allowed, because callers test for != "true".
            get
            {
                if (ViewState["CanIssure"] == null)
                {
                    return "";
                }
                else
                {
                    return ViewState["CanIssure"].ToString();
                }
            }
            set
            {
                ViewState["CanIssure"] = value;
            }
        }

        /// <summary>
        /// Read from the query string on every request, but used only on first load to preselect
        /// the employee.
        /// </summary>
        private string _employeeID;

        #region Event_Handler
        private void Page_Load(object sender, System.EventArgs e)
        {
            //加载多语言资源文件
            this.PrepareResources(typeof(CreateCriticalIncident));
            this.checked_flag.Text = HRResource.GetResource("连续添加", "009036039699");
            // The Literal keeps its Text across postbacks, so clearing it stops a previous alert
            // from running again.
            ltscript.Text = "";
            _employeeID = Request.QueryString["employeeID"];
            //如果是首次加载
            if (!IsPostBack)
            { 
                // The value returned by LogStart is handed to LogEnd, which brackets the
                // first-load work.
                int start = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
                //绑定多层下属
                EmployeeCollection collection = CriticalIncident.GetUnderlingWithoutMe(WebUtils.GetCurrentUserName(),!IsUse());
                ddl_Emp.DataValueField = "ID";
                ddl_Emp.DataTextField = "Name";

                ddl_Emp.DataSource = collection;
                ddl_Emp.DataBind();
                // Starts false and is set to true after any successful save.
                ViewState["flag"] = false;
                // Item values are compared as exact strings, so the query value must match the ID
                // text the dropdown was bound with. If nothing matches, the dropdown keeps its
                // default selection.
                if (_employeeID != null && _employeeID != string.Empty)
                {
                    for (int i = 0; i < ddl_Emp.Items.Count; i++)
                    {
                        if (ddl_Emp.Items[i].Value == _employeeID)
                        {
                            // Clearing first ensures only the matched item ends up selected.
                            ddl_Emp.ClearSelection();
                            ddl_Emp.SelectedIndex = i;
                            break;
                        }
                    }
                }
                // Uses the server culture's short date format. The save handler parses it back
                // with DateTime.Parse, so the posted value must be readable in that culture.
                ip_TimeGenerated.Value = DateTime.Now.ToShortDateString();
                ControlOptPemission();
                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(start, 0);
            }
        }
        /// <summary>
        /// 设置属性：被考核人是否是自己
        /// </summary>
        private void SetAttribute()
        {
            // Needs a selected item, or this throws. ControlOptPemission checks for null first,
            // and lbSave_click calls it inside its try block.
            Employee employee = Employee.GetEmployee(new Guid(ddl_Emp.SelectedItem.Value));
            // The employee counts as "self" only when its userID equals the ID of the logged-in
            // user's account.
            if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).ID == employee.userID)
            {
                Status = "self";
                return;
            }
            else
            {
                Status = "other";
            }
        }
        /// <summary>
        /// 检查下达权限
        /// </summary>
        private void CheckIssurePermission()
        {
            Guid employeeID = new Guid(ddl_Emp.SelectedValue);
            // The issuer is the current connection's employee. ProcessManageExecutor decides
            // whether that employee may issue to the selected one.
            Guid owner = new Guid(ConnectionInfo.EmployeeOrgInfo.EmployeeID);
            if (ProcessManageExecutor.CanIssure(employeeID,owner))
            {
                CanIssure = "true";
                return; 
            }
            else
            {
                CanIssure = "false";
            }
        }
        /// <summary>
        /// 判断关键事件是否启用
        /// </summary>
        /// <returns></returns>
        private bool IsUse()
        {
            bool result = false;
            // Only the first row's FValue is read. A null table, no rows or any value other than
            // "1" leaves the result false.
            DataTable dt = BaseInfo.GetSystemParamValue("HRMS", "IsUseCriticalIncidentCheck");
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["FValue"].ToString() == "1")
                {
                    result = true;
                }
            }
            return result;
        }
        private void ControlOptPemission()
        {
            // An empty dropdown (no subordinates) disables every input and skips the checks below,
            // which would fail with no selection.
            if (ddl_Emp.SelectedItem == null)
            {
                btn_save.Enabled = false;
                txt_Content.Enabled = false;
                txt_Score.Enabled = false;
                txt_Type.Enabled = false;
                return;
            }
            //先计算自己还是他人
            SetAttribute();
            //检查是否有下达权限
            CheckIssurePermission();
            //判断是属于他人
            if (Status == "self" || CanIssure != "true")
            {
                if (!IsUse())
                {
                    btn_save.Enabled = false;
                    txt_Content.Enabled = false;
                    txt_Score.Enabled = false;
                    txt_Type.Enabled = false;
                    return;
                }
            }
            btn_save.Enabled = true;
            txt_Content.Enabled = true;
            txt_Score.Enabled = true;
            txt_Type.Enabled = true;
        }
        private void ddl_Emp_SelectedIndexChanged(object sender, EventArgs e)
        {
            ControlOptPemission();
        }
        private void lbSave_click(object sender, EventArgs e)
        {
            // Only empty text is rejected; whitespace-only content passes.
            if (txt_Content.Text == null || txt_Content.Text == "")
            {
                //内容不可以为空
                ltscript.Text = "alert('" + HRResource.GetResource(" 内容不可以为空，请重新输入！ ", "009036039700") + "');";
                return;
            }
            try
            {
                SetAttribute();
                CheckIssurePermission();
                // Repeats the rule from ControlOptPemission for the current selection. When the
                // rule forbids entry, it returns without saving and without a message.
                if ((Status == "self" || CanIssure != "true") && !IsUse())
                {
                    return;
                }
                Employee tempEmployee = new Employee(new Guid(ddl_Emp.Items[this.ddl_Emp.SelectedIndex].Value));
                string tempContent = this.txt_Content.Text;
                string tempType = this.txt_Type.Text;
                string tempScore = this.txt_Score.Text;
                Guid tempOwnerID;
                string tempOwnerName;
                string tempUserName = WebUtils.GetCurrentUserName();
                // The incident owner is the person linked to the logged-in user's account; GetUser
                // is called once for the ID and once for the name.
                tempOwnerID = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(tempUserName).Owner.ID;
                tempOwnerName = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(tempUserName).Owner.Name;
                // The incident date comes from the hidden field, and the record date is today with
                // its time removed by the ToShortDateString and Parse round trip.
                CriticalIncident tempCritticalIncedt = new CriticalIncident(
                tempEmployee, tempContent, DateTime.Parse(ip_TimeGenerated.Value),
                 DateTime.Parse(DateTime.Now.ToShortDateString()), tempOwnerID, tempOwnerName, tempType, tempScore);

                tempCritticalIncedt.Save();
                ViewState["flag"] = true;
                // With "continuous add" ticked, the inputs are cleared and the window stays open
                // for the next entry. Otherwise the window closes after the alert.
                if (checked_flag.Checked)
                {
                    this.txt_Content.Text = "";
                    this.txt_Score.Text = "";
                    this.txt_Type.Text = "";
                    //保存成功
                    ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！ ", "009036039701") + "');";
                }
                else
                {
                    //保存成功
                    ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！ ", "009036039701") + "');window.close();";
                }
            }
            catch (Exception ex)
            {
                // The exception message is JavaScript-encoded so that quotes or line breaks in it
                // cannot break the quoted alert string.
                ltscript.Text = "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
            }
        }


        #endregion Event_Handler

        #region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers and button captions are set in InitializeComponent before base.OnInit, so they
		/// are in place before Load and postback events.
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
            this.ddl_Emp.SelectedIndexChanged += new System.EventHandler(this.ddl_Emp_SelectedIndexChanged);
            this.lbSave.Click += new System.EventHandler(this.lbSave_click);
            this.btn_save.Text = HRResource.GetResource("保存", "009036039703");
            this.btn_close.Text = HRResource.GetResource("取消", "009036039579");
        }
		#endregion
	}
}
