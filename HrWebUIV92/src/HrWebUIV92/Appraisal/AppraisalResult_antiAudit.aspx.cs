/*
 * Confirmation page for reversing the audit of appraisal results, for employees or, when examType
 * is 1, for organisation units. Every request, including the postback from the confirm link, runs
 * InitPage. InitPage parses the comma-separated record GUIDs, checks each record, fills the
 * message with the names that can be processed or with those that block the action, and sets
 * HasReference and HasAudit. Because Page_Load runs before the click handler, lbSure_Click sees
 * flags computed for the same records and calls DoAntiAudit only when neither is set. The result
 * is passed back through a script that sets pageReturnValue and closes the window.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserLog;
using Kingdee.ERP.HRMS.BusinessFacade.HR;
using Kingdee.ERP.HRMS.BusinessFacade.MyWork;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessModel;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public partial class AppraisalResult_antiAudit : KDBasePage
    {
        #region Properties

        /// <summary>
        /// Comma-separated record GUIDs kept in view state, so a request without an IDs query value
        /// keeps the last non-empty list. It is empty when never set.
        /// </summary>
        protected string RecordIds
        {
            get
            {
                if (this.ViewState["recordids"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["recordids"].ToString();
                }
            }
            set
            {
                this.ViewState["recordids"] = value;
            }
        }

        #endregion
        protected global::System.Web.UI.WebControls.LinkButton lbSure;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btnHightLevel;
        protected global::System.Web.UI.WebControls.Literal ltscript;
        protected global::System.Web.UI.WebControls.Label message;
        protected global::System.Web.UI.WebControls.Literal title;

        private User CurrentUser; 
        /// <summary>
        /// InitPage recomputes these flags on every request; they are not kept between requests.
        /// </summary>
        protected bool HasAudit=false;
        protected bool HasReference = false;


        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AppraisalResult_antiAudit));

            // examType "1" switches the wording, and the names listed below, from employees to
            // organisation units.
            if (Request["examType"] != null && Request["examType"] == "1")
            {
                title.Text =HRResource.GetResource("请确认是否对以下组织单元的绩效考核结果进行反审核操作：", "009036041321");
            }
            else
            {
                title.Text = HRResource.GetResource("请确认是否对以下员工的绩效考核结果进行反审核操作：", "009036041317");
            }
            InitPage();

        }
        private void InitPage()
        {
            string ids =Request.QueryString["IDs"];
            int examType = 0;
            if (Request["examType"] != null && Request["examType"] == "1")
            {
                examType = 1;
            }
            if (ids != null && ids!=string.Empty)
            {
                RecordIds = ids;
            }

            if (ids != null && ids!=string.Empty)
            {
                RecordIds= ids;
            }

            #region Component IDs resolving

            System.Guid[] cids = null;
            string mystr = RecordIds;
            string[] cs = null;
            // An empty list leaves cids null, so the checks below are skipped and the message is
            // not changed.
            if (mystr != string.Empty)
                cs = mystr.Split(',');

            if (cs != null && cs.Length > 0)
            {
                cids = new System.Guid[cs.Length];
                // Each part must be GUID text; a malformed part makes new Guid throw.
                for (int i = 0; i < cs.Length; i++)
                    cids[i] = new System.Guid(cs[i]);
            }

            #endregion


            string tempAntiAuditResult="";
            string tempRefeenceResult = "";
            if (cids != null)
            {
                message.Text = "";
                // Referenced records take precedence: once one is found, unaudited records are no
                // longer collected, and valid names stop being appended once either flag is set.
                // Example: for IDs A (audited), B (IsAuditing 0) and C (referenced), A is appended
                // to the message, B sets HasAudit and C sets HasReference. The final step then
                // replaces the message with C's name alone.
                foreach (Guid id in cids)
                {
                    // Each record is loaded by its GUID to read its reference and audit state and
                    // the names to list.
                    AppraisalResultManage am = new AppraisalResultManage(id);
                    if (am.IsReference)
                    {
                        title.Text = HRResource.GetResource("所选考核结果记录中有已引用的记录，不能反审核，请重新选择", "009036041318");
                        if (examType == 1)
                        {
                            // Names are HTML-encoded because the label renders the text, with its
                            // <br> separators, as markup.
                            tempRefeenceResult = tempRefeenceResult + HttpUtility.HtmlEncode(am.UnitName) + "[" + HttpUtility.HtmlEncode(am.PeriodName) + "];<br>";
                        }
                        else
                        {
                            tempRefeenceResult = tempRefeenceResult + HttpUtility.HtmlEncode(am.EmployeeName) + "[" + HttpUtility.HtmlEncode(am.PeriodName) + "];<br>";
                        }

                        HasReference = true;
                    }
                    else if (!HasReference)
                    {
                        if (am.IsAuditing == 0)
                        {
                            title.Text = HRResource.GetResource("所选考核结果记录中有未审核的记录，请重新选择", "009036041319");
                            if (examType == 1)
                            {
                                tempAntiAuditResult = tempAntiAuditResult + HttpUtility.HtmlEncode(am.UnitName) + "[" + HttpUtility.HtmlEncode(am.PeriodName) + "];<br>";
                            }
                            else
                            {
                                tempAntiAuditResult = tempAntiAuditResult + HttpUtility.HtmlEncode(am.EmployeeName) + "[" + HttpUtility.HtmlEncode(am.PeriodName) + "];<br>";
                            }


                            HasAudit = true;
                        }
                        else if (!HasAudit)
                        {
                            if(examType == 1)
                            {
                                message.Text = message.Text + HttpUtility.HtmlEncode(am.UnitName) + "[" + HttpUtility.HtmlEncode(am.PeriodName) + "];<br>";
                            }
                            else
                            {
                                message.Text = message.Text + HttpUtility.HtmlEncode(am.EmployeeName) + "[" + HttpUtility.HtmlEncode(am.PeriodName) + "];<br>";
                            }

                        }
                    }

                }
            }
            // A blocking list replaces the message built from valid records, with referenced
            // records taking priority over unaudited ones.
            if (HasReference)
            {
                message.Text = tempRefeenceResult;
            }
            else if (HasAudit)
            {
                message.Text = tempAntiAuditResult;
            }
        }
        /// <summary>
        /// Parses RecordIds again and calls AntiAudit on each record in turn. A failure on one
        /// record only sets the title to the failure text, and the loop continues with the rest.
        /// </summary>
        private void DoAntiAudit()
        {
            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
            Guid ownerID = CurrentUser.Owner.ID;

            #region Component IDs resolving

            System.Guid[] cids = null;
            string mystr = RecordIds;
            string[] cs = null;
            if (mystr != string.Empty)
                cs = mystr.Split(',');

            if (cs != null && cs.Length > 0)
            {
                cids = new System.Guid[cs.Length];
                for (int i = 0; i < cs.Length; i++)
                {
                    cids[i] = new System.Guid(cs[i]);
                    AppraisalResultManage am = new AppraisalResultManage(cids[i]);
                    try
                    {
                        am.AntiAudit();
                    }
                    catch
                    {
                        title.Text = HRResource.GetResource("考核结果反审核失败","009036041320");
                    }
                }
            }

            #endregion



            // Written after the loop in every case, closing the dialog with pageReturnValue true.
            ltscript.Text = "pageReturnValue=true;window.close();";
        }
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // The flags come from InitPage in this same request's Page_Load. If any record is
            // referenced or unaudited, the dialog closes with false and nothing is changed.
            if(!HasReference && !HasAudit)
            {
                DoAntiAudit();
            }
            else
            {
                ltscript.Text = "pageReturnValue=false;window.close();";
            }

        }



        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.btnHightLevel.Text = HRResource.GetResource("高级", "009036040665");
        }
        #endregion
    }
}
