/*
 * Renders and saves one table of a single employee's record through an organizational singleton
 * input control. Page_Load reads TableID and EmployeeID from the query string, configures the
 * control and picks tab captions, and lbsave_Click saves, logs and redirects back to this same
 * page. Session["saved"] carries a successful save across that redirect so the next load shows an
 * alert once. MyMessageFlag rides along in the redirect query string. Page_Init must wire the load
 * and click handlers before either can fire.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.WebControls;

namespace HrWebUIV92.SysSetting
{
    public class EmployeeTableSingletonInput : Kingdee.HR.Base.KDBasePage
    {
        protected LinkButton lbsave;
        protected OrganizationalSingletonInputControl singletoninput;
        protected OrganizationalSingletonInputControl Employeesingletoninputcontrol1;
        protected Literal ltscript;
        protected HtmlInputHidden hdSalarySyn;
        public string tagName = "";
        public string tagName1 = "";
        public string tagName2 = "";
        protected Guid tableid;

        public EmployeeTableSingletonInput()
        {
            // Init is hooked in the constructor because InitializeComponent, which attaches Load
            // and the save click, runs from Page_Init.
            Page.Init += new System.EventHandler(Page_Init);
        }

        /// <summary>
        /// Returns an empty string when the view state entry is missing or empty, so callers never
        /// get null.
        /// </summary>
        protected string MyMessageFlag
        {
            get
            {
                if (ViewState["MyMessageFlag"] != null
                    && ViewState["MyMessageFlag"].ToString() != string.Empty)
                {
                    return ViewState["MyMessageFlag"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set { ViewState["MyMessageFlag"] = value; }
        }
        protected bool IsSMTPAuthen;//是否需要授权
        /// <summary>
        /// 页面装载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(EmployeeTableSingletonInput));
            try
            {
                // If reading the setting throws, the exception is ignored and IsSMTPAuthen keeps
                // its default of false.
                IsSMTPAuthen = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.NoticeSettings.SMTP_AuthenType;
            }
            catch
            {

            }
            // lbsave_Click sets this to "true" just before its redirect, and resetting it to
            // "false" below makes the success alert appear only on the first load after a save.
            if (Session["saved"] != null && Session["saved"].ToString() != string.Empty && bool.Parse(Session["saved"].ToString()))
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 保存成功！ ", "009019027653") + "');";
                if(this.Page.Request["PayInfo"] != null && this.Page.Request["PayInfo"].ToString() != String.Empty)
                {
                    // PayInfo is JavaScript-string encoded so quotes in it cannot end the alert
                    // literal.
                    this.ltscript.Text += "alert('" + HttpUtility.JavaScriptStringEncode(this.Page.Request["PayInfo"].ToString()) + "');";
                }
                Session["saved"] = "false";
            }
            // These view state values are rewritten on every load, including postbacks, and only
            // the two tables tested below switch DisplayAddInfo to True.
            ViewState["DisplayAddInfo"] = "False";
            ViewState["main"] = "yes";

            // TableID must be present and a valid GUID, or the Guid constructor throws and the
            // page fails.
            tableid = new Guid(Request.QueryString["TableID"]);
            if (tableid == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F") || tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
            {
                ViewState["DisplayAddInfo"] = "True";
            }
            if (tableid == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"))  //基本信息调整
            {
                tagName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工基本信息", "009019027647");
                tagName1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("基本信息", "009019027648");
                tagName2 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("信息附表", "009019027649");
            }
            else
            {
                if (tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))       //任职信息
                {
                    tagName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工任职信息", "009019027654");
                    tagName1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("任职信息", "009019027655");
                    tagName2 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("任职附表", "009019027652");

                }
                else
                {
                    // Only tables other than the two named ones pass their ID to the control, and
                    // for those two TableID is not assigned here.
                    singletoninput.TableID = tableid;
                }
            }
            singletoninput.keyItemName = "EM_ID";
            singletoninput.itemType = 1;
            // EmployeeID must also be a valid GUID, and it becomes the OID the control is given.
            singletoninput.OID = new Guid(Request.QueryString["EmployeeID"]);
            singletoninput.FirstColWidth = "121px";
              // MyMessageFlag is read from the query string only on the first request; on
              // postbacks it comes back from view state, and lbsave_Click forwards it in its
              // redirect.
              if (!IsPostBack && Request.QueryString["MyMessageFlag"] != null)
                    {
                    MyMessageFlag = Request.QueryString["MyMessageFlag"].ToString().Trim();
                    }
            // The salary sync value is consumed once: it is copied to the hidden field and
            // cleared, so a later load leaves the field empty.
            if (Session["EmpTableSingleInputSalarySyn"]!=null && Session["EmpTableSingleInputSalarySyn"].ToString() != string.Empty)
            {
                hdSalarySyn.Value = Session["EmpTableSingleInputSalarySyn"].ToString();
                Session["EmpTableSingleInputSalarySyn"] = null;
            }
            else
            {
                hdSalarySyn.Value = "";
            }

        }

        #region Web 窗体设计器生成的代码
        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// 点击保存事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbsave_Click(object sender, System.EventArgs e)
        {
            bool isSave = false;
            try
            {
                // The log entry is written only when EmployeeID is supplied, and the employee's
                // name and code fill the message's two placeholders.
                if (Request["EmployeeID"] != null)
                {
                    Guid gu = new Guid(Request["EmployeeID"]);
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee empBution = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(gu);
                    Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00007",
                        string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改职员：{0}({1})", "009019054752"), empBution.Name, empBution.Code));
                }
                singletoninput.Save();
                isSave = true;
            }
            catch (Exception f)
            {
                // The caption and the exception message are each URL-encoded, then joined with a
                // tilde into ErrMsg for the error dialog page.
                string val = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("我的档案保存失败！", "009019027656"));
                string msg = Server.UrlEncode(f.Message);
                string returnUrl = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + val + "~" + msg;
                ltscript.Text = "MsgWindow(\"" + returnUrl + "\",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败", "009019027657") + "');";

                // Returning here skips the redirect, so the page re-renders with the MsgWindow
                // script.
                return;
            }
            if (isSave)
            {
                //如果保存成功，则提交请求到待处理安排操作项
                Session["saved"] = "true";
                // This runs only after Save returned without throwing, and the job is stamped with
                // the current time.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.CreatePaSyncJobForModify(
                    new Guid( Request.QueryString["EmployeeID"]), DateTime.Now);
            }
            string displayAll = this.Page.Request.QueryString["DisplayAll"];
            // The redirect turns the postback into a fresh GET, so Page_Load sees Session["saved"]
            // and shows the success alert. DisplayAll and MyMessageFlag are carried through
            // unchanged.
            Response.Redirect("EmployeeTableSingletonInput.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + displayAll + "&MyMessageFlag=" + MyMessageFlag);
        }
    }
}
