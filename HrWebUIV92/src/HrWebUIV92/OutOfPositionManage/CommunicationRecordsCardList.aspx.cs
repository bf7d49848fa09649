/*
 * Lists an employee's communication records through an OrganizationalMultiInputShowControl and
 * handles deleting and modifying them. The constructor hooks Page_Init, which wires the buttons
 * and Page_Load. The first load saves the current user's owner ID and the IsFromWorkFlow request
 * flag. Every load then points the control at a fixed table GUID and at the EmployeeID from the
 * request. Delete and modify both end by redirecting to this same page with the same employee and
 * workflow flag.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Microsoft.Win32;
using Base.Security;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.HR;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebControls;

namespace HrWebUIV92.OutOfPositionManage
{
    public class CommunicationRecordsCardList : KDPoxyPage
    {
        protected System.Web.UI.WebControls.Table tbInfo;
        protected System.Web.UI.WebControls.LinkButton lbAdd;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbModify;
        protected OrganizationalMultiInputShowControl MultiViewerControl;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden PageRtnValue;
        public CommunicationRecordsCardList()
        {
            // OnInit is not overridden here, so the handlers are wired by subscribing to Init in
            // the constructor.
            Page.Init += new EventHandler(Page_Init);
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(CommunicationRecordsCardList));
            if (!IsPostBack)
            {
                User user = this.CurrentEmployee.User;

                // With no owner, the ViewState entry is never set and CurrnetUserEM_ID reads as an
                // empty string.
                if (user.Owner != null)
                {
                    CurrnetUserEM_ID = user.Owner.ID.ToString();
                }
                if (this.Request["IsFromWorkFlow"] != null && this.Request["IsFromWorkFlow"] != string.Empty)
                {
                    // The hidden field carries the flag across postbacks, so the redirects after
                    // delete or modify can pass it on.
                    isFromWorkFlow.Value = this.Request["IsFromWorkFlow"];
                }
            }
            this.MultiViewerControl.TableID = new Guid("E013AE15-5ED6-404E-A862-FF1E9230434F");
            // Configured on every request, postbacks included, so the control is ready before the
            // click handlers run. A missing or malformed EmployeeID makes the Guid constructor
            // throw.
            this.MultiViewerControl.OID = new Guid(Request.Params["EmployeeID"]);
            this.MultiViewerControl.keyItemName = "EM_ID";
            this.MultiViewerControl.itemType = 1;
        }
        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }
        public bool CreatRows
        {
            get
            {
                // Reads false when nothing is stored.
                return ViewState["CreatRows"] != null && bool.Parse(ViewState["CreatRows"].ToString());
            }
            set
            {
                ViewState["CreatRows"] = value;
            }
        }
        protected System.Web.UI.HtmlControls.HtmlInputHidden trainnoteflag;
        protected System.Web.UI.HtmlControls.HtmlInputHidden isFromWorkFlow;
        public string CurrnetUserEM_ID
        {
            get
            {
                if (ViewState["CurrnetUserEM_ID"] != null)
                {
                    return ViewState["CurrnetUserEM_ID"].ToString();
                }
                return string.Empty;
            }
            set
            {
                ViewState["CurrnetUserEM_ID"] = value;
            }
        }
        private void InitializeComponent()
        {
            lbAdd.Click += new System.EventHandler(this.lbAdd_Click);
            lbModify.Click += new System.EventHandler(this.lbModify_Click);
            lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        private void lbAdd_Click(object sender, System.EventArgs e)
        {
        }
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            this.MultiViewerControl.DeleteSelected();
            // The redirect reloads the list as a fresh request, showing the state after deletion.
            Response.Redirect("CommunicationRecordsCardList.aspx?EmployeeID=" + Request.Params["EmployeeID"] +
                     "&TableID=E013AE15-5ED6-404E-A862-FF1E9230434F&DisplayAll=true&MultiInput=true&IsFromWorkFlow="+isFromWorkFlow.Value);
        }
        private void lbModify_Click(object sender, System.EventArgs e)
        {
            // Only a non-empty stored value is reset to "false"; a missing or empty value is left
            // as it is.
            if (Session["continued"] != null && Session["continued"].ToString() != string.Empty)
            {
                this.Session["continued"] = "false";
            }
            Response.Redirect("CommunicationRecordsCardList.aspx?EmployeeID=" + Request.Params["EmployeeID"] +
                     "&TableID=E013AE15-5ED6-404E-A862-FF1E9230434F&DisplayAll=true&MultiInput=true&IsFromWorkFlow="+isFromWorkFlow.Value);
        }
    }
}
