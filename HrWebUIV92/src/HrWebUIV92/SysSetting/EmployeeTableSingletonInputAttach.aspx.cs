/*
 * Edits an employee's attached-table record through the singletoninput control, for two specific
 * main tables. Page_Load maps the TableID query value to an attached table ID and tab labels,
 * points the control at the employee given by EmployeeID, and records in ViewState whether the
 * attached information applies. Both save buttons call Save, which saves only when that flag is
 * "True", then queues a modify sync job and sets a Session flag. The buttons then redirect, either
 * back to this page or to the main table page. On the next load of this page the Session flag
 * shows a success alert once and is reset.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;

namespace HrWebUIV92.SysSetting
{
    public class EmployeeTableSingletonInputAttach : KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected System.Web.UI.WebControls.LinkButton lbsaveWithClickTab;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl singletoninput;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Parsed from the TableID query value on every load; a missing or malformed value throws.
        /// </summary>
        protected System.Guid tableid;
        /// <summary>
        /// Read by the markup for tab labels; all three stay empty when TableID matches neither
        /// handled table.
        /// </summary>
        public string tagName = "";
        public string tagName1 = "";
        public string tagName2 = "";

        public EmployeeTableSingletonInputAttach()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(EmployeeTableSingletonInputAttach));
            // The flag holds "true" or "false" as text and is set back to "false", so the alert
            // appears only once after a save.
            if (Session["saved"] != null && Session["saved"].ToString() != string.Empty && bool.Parse(Session["saved"].ToString()))
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 保存成功！ ", "009019027653") + "');";
                Session["saved"] = "false";
            }

            // Reset on every load, postbacks included, before the click handlers read it in Save.
            ViewState["DisplayAddInfo"] = "False";
            ViewState["main"] = "yes";
            tableid = new Guid(Request.QueryString["TableID"]);

            // Only these two table IDs turn saving on; for any other TableID the control's TableID
            // is not set here and Save returns true without saving.
            if (tableid == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F") || tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
            {
                ViewState["DisplayAddInfo"] = "True";
            }

            if (tableid == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"))   /// 基本信息表
            {
                singletoninput.TableID = new Guid("66BB2DD9-05EA-4E0D-9592-11FC78D99F77");   /// 基本信息附表
                tagName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工基本信息", "009019027647");
                tagName1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("基本信息", "009019027648");
                tagName2 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("信息附表", "009019027649");

            }
            else if (tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))/// 任职信息表
            {
                singletoninput.TableID = new Guid("88D5C1CD-43AE-430E-B3A8-720F97D559E4");  /// 任职信息附表
                tagName = Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工任职信息", "009019027650");
                tagName1 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("任职信息", "009019027651");
                tagName2 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("任职附表", "009019027652");
            }

            // The control is keyed by EM_ID with the employee from EmployeeID, which must be a
            // GUID string.
            singletoninput.keyItemName = "EM_ID";
            singletoninput.itemType = 1;
            singletoninput.OID = new Guid(Request.QueryString["EmployeeID"]);
            singletoninput.FirstColWidth = "121px";
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.lbsaveWithClickTab.Click += new System.EventHandler(this.lbsaveWithClickTab_Click);

            this.Load += new System.EventHandler(this.Page_Load);
        }

        private bool Save()
        {
            bool saved = false;
            try
            {
                // saved becomes true only when singletoninput.Save returns without throwing.
                if (ViewState["DisplayAddInfo"].ToString() == "True")
                {
                    singletoninput.Save();
                    saved = true;
                }
            }
            catch (Exception ex)
            {
                // The localized message and the exception text are URL-encoded and joined by "~"
                // in the error page URL.
                string errMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("信息附表保存失败！", "009019027665"));
                string uerr = Server.UrlEncode(ex.Message);
                string url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + uerr;
                string dialog = "<script language='javascript'>MsgWindow(\"" + url + "\",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败", "009019027666") + "');</script>";

                // The error dialog is opened by a startup script; returning false keeps the
                // buttons from redirecting, so the page re-renders with that script.
                this.Page.ClientScript.RegisterStartupScript(typeof(EmployeeTableSingletonInputAttach), "ExceptionOnSave", dialog);
                return false;
            }

            if (ViewState["DisplayAddInfo"].ToString() == "True")
            {
                if (saved)
                {
                    // Read by the next Page_Load of this page to show the success alert.
                    Session["saved"] = "true";
                    // 更新人事对账
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.CreatePaSyncJobForModify(new Guid(Request.QueryString["EmployeeID"]), DateTime.Now);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // With the flag off nothing is saved, no Session flag is set and no sync job is
                // queued, yet true is returned so the buttons still redirect.
                return true;
            }
        }

        private void lbsave_Click(object sender, System.EventArgs e)
        {
            if (Save())
            {
                string displayAll = this.Page.Request.QueryString["DisplayAll"];
                // Reloading this page by GET runs Page_Load fresh and shows the alert; DisplayAll
                // is read from the query string here but through Request.Params in the other
                // handler.
                Response.Redirect("EmployeeTableSingletonInputAttach.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + displayAll);
            }
        }

        private void lbsaveWithClickTab_Click(object sender, System.EventArgs e)
        {
            if (Save())
            {
                // Goes to the main table page with the same employee, table and DisplayAll values.
                Response.Redirect("EmployeeTableSingletonInput.aspx?EmployeeID=" + Request.Params["EmployeeID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + Request.Params["DisplayAll"]);
            }
        }

    }
}
