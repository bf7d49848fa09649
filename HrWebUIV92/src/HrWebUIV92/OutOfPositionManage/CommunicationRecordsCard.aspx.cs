/*
 * Hosts an entry card that saves one record for an employee through an organizational singleton
 * input control, bound to a fixed table and keyed by EM_ID. Every load points the control at the
 * employee from the query string and at the permitted range. When the card is opened from a
 * workflow, the owner is filled in and locked. Saving writes through the control and emits script
 * that sets m_dictReturn and closes the window, or redirects to the error page on failure. A
 * session flag set by continue-adding makes later loads show a success message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Common = Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OutOfPositionManage
{
    public class CommunicationRecordsCard : KDPoxyPage
    {
        
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl
            singletoninput;
        protected System.Web.UI.WebControls.CheckBox continueflag;
        protected System.Guid tableid;
        protected bool showContinueflag;
        protected System.Web.UI.WebControls.Label SuccessMsg;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        /// <summary>
        /// Session-backed, so the flag outlives this page instance and is seen by later loads. It
        /// reads "false" when unset or empty, and nothing in this class sets it back to false.
        /// </summary>
        protected string continued
        {
            get 
            {
                if (Session["continued"] != null && Session["continued"].ToString() != string.Empty)
                {
                    return Session["continued"].ToString();
                }
                else
                {
                    return "false";
                }
            }
            set { Session["continued"] = value; }
        }
        /// <summary>
        /// Fetched once on first load by GetRight and kept in ViewState for postbacks.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        public string tagName = "";
        /// <summary>
        /// Owner name and ID live in ViewState, so a workflow owner set on one request is still
        /// shown after postbacks.
        /// </summary>
        protected string OwnerName
        {
            get
            {
                if (this.ViewState["OwnerName"] == null)
                    return string.Empty;
                else
                    return this.ViewState["OwnerName"].ToString();
            }
            set
            {
                this.ViewState["OwnerName"] = value;
            }
        }
        protected string OwnerID
        {
            get
            {
                if (this.ViewState["OwnerID"] == null)
                    return string.Empty;
                else
                    return this.ViewState["OwnerID"].ToString();
            }
            set
            {
                this.ViewState["OwnerID"] = value;
            }
        }

        protected string submit = "false";
        public CommunicationRecordsCard()
        {
            // Hooking Init in the constructor makes InitializeComponent wire Load and the save
            // click before Load is raised.
            Page.Init += new EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(CommunicationRecordsCard));         
            // EmployeeID must be a GUID in the query string, otherwise the Guid constructor throws
            // before anything else runs.
            Guid EmployeeID = new Guid(Request.QueryString["EmployeeID"]);
            Guid tableid = new Guid("E013AE15-5ED6-404E-A862-FF1E9230434F");
            this.continueflag.Text = Common.HRResource.GetResource("连续添加", "009019027590");            
            // Shows the saved message once an earlier save chose continue-adding.
            if (bool.Parse(continued))
                this.SuccessMsg.Text = Common.HRResource.GetResource("保存成功！", "009019027592");
            if (!IsPostBack)
            {
                this.GetRight();
            }
            // These settings are assigned on every request, postbacks included, so they are in
            // place before the save click handler runs.
            this.singletoninput.TableID = tableid;
            this.singletoninput.keyItemName = "EM_ID";
            this.singletoninput.itemType = 1;
            this.singletoninput.OID = EmployeeID;
            this.singletoninput.F7Range = this.RangesCode;
            this.singletoninput.F7Type = "employee";

            if (Request["IsFromWorkFlow"] != null && Request["IsFromWorkFlow"] != string.Empty)
            {
                // bool.Parse accepts only "true" or "false" in any case; other text throws.
                bool isfromWorkFlow = bool.Parse(Request["IsFromWorkFlow"]);
                if (isfromWorkFlow)
                {
                    if (Request["OwnerID"] != null && Request["OwnerID"] != string.Empty)
                    {
                        this.OwnerID = Request["OwnerID"];
                        this.OwnerName = Employee.GetNameByEmployeeID(new Guid(this.OwnerID));
                    }                    
                    this.singletoninput.F7ReadOnly = true;
                }
            }
            // Outside a workflow OwnerName and OwnerID are empty, so the picker starts blank.
            this.singletoninput.F7ShowText = this.OwnerName;
            this.singletoninput.F7InputHiddenValue = this.OwnerID;

            // When a RowId is supplied, the continue-adding option is hidden.
            if (Request["RowId"]!= null && Request["RowId"].ToString() != string.Empty)
            {
                this.HideContinueFlag();
            }
            this.singletoninput.FirstColWidth = "121px";
            this.btn_sure.Text = Common.HRResource.GetResource("确定", "009019027594");
            this.btn_cancel.Text = Common.HRResource.GetResource("取消", "009019027595");
        }
        private void HideContinueFlag()
        {
            this.continueflag.Visible = false;
        }


        private void GetRight()
        {
            string rangeCode = "736FC811-3103-4A42-9392-4A7205DA60A6"; //离职分析权限
            this.RangesCode = this.GetPemissionCodeString(new Guid(rangeCode));
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }
        
        private void InitializeComponent()
        {
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        private void lbsave_Click(object sender, System.EventArgs e)
        {
            string msg = string.Empty;
            this.submit = "true";
            try
            {
                this.singletoninput.Save();
                // The script sets m_dictReturn to 'true' for a plain save, or to 'continue'
                // together with the session flag, then closes the window.
                if (!this.continueflag.Checked)
                {
                    ltscript.Text = "m_dictReturn ='true';window.close();";
                }
                else
                {
                    ltscript.Text = "m_dictReturn='continue';window.close();";
                    this.continued = "true";
                }                
            }
            catch (Exception ex)
            {
                msg = Server.UrlEncode(Common.HRResource.GetResource("保存失败！", "009019027593"));
                string errMsg = Server.UrlEncode(ex.Message);
                // Both message parts are URL-encoded and joined with '~' into the single ErrMsg
                // parameter, as ErrMsg=<failure text>~<exception text>.
                string urlstr = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + msg + "~" + errMsg;
                Response.Redirect(urlstr);

                if (this.continued == "true")
                {
                    this.ltscript.Text = "m_dictReturn=true;";
                }
            }            
        }
    }    
}
