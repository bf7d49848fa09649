/*
 * On first request it uses VerType to pick the banner text and one of two permission ids, loads
 * the user's permission ranges for that id, and runs the "epa" dog check and the permission check.
 * Either check failing sends the user to an error page before any data is written. On postback the
 * checks are skipped and only the ranges are reloaded, using the VerType kept in view state. In
 * both cases InitData passes the ranges to SalaryVersion.GetListTbl2 and writes the table rendered
 * by LedgerDataDispose.Parking straight into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HrSystem;
using Kingdee.ERP.HRMS.BusinessFacade.PermissionSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR_SLBF;
using Kingdee.HR;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common.DataDispose;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// SLVersionManage 的摘要说明。
    /// </summary>
    public class SLVersionManage : KDBasePage
    {

        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Kept in view state so a postback reuses the choice made from the "verSel" query value;
        /// empty when never set.
        /// </summary>
        public string VerType
        {
            get
            {
                if (ViewState["VerType"] != null)
                {
                    return ViewState["VerType"].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["VerType"] = value;
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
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
        }
        #endregion
            
        /// <summary>
        /// Rebuilt on every request and never stored in view state, so both branches of Page_Load
        /// must assign it before InitData runs.
        /// </summary>
        protected string[] rangs;
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SLVersionManage));
            int loginfo = K3Log.LogStart(this);
            if (!IsPostBack)
            {
                if (Request["verSel"] != null)
                {
                    VerType = Request["verSel"].ToString();
                }
                Guid RangPermission;
                // Only "1" selects the first banner and permission id; any other value, including
                // an empty one, selects the second pair.
                if (VerType=="1")
                {
                    MyBanner1.text = HRResource.GetResource("薪酬方案", "009024037765");
                    RangPermission = new Guid("4bf3439f-4f8f-4444-9063-a953a3cce382");
                }
                else
                {
                    MyBanner1.text = HRResource.GetResource("定级定薪版本", "009024037783");
                    RangPermission = new Guid("cc6fe37f-c842-442b-8892-039653634d01");
                }
                //分配权限
                rangs = WebUtils.GetUserPermissionRanges(RangPermission);
                // The dog check runs before the permission check, so a failure here redirects and
                // returns before any data is fetched.
                try
                {
                    LoginLib.CheckDog("epa");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                // Response.Redirect(string) ends the response, so InitData is not reached when the
                // permission check fails.
                if (!WebUtils.ValidatePermission(RangPermission))
                {
                    string URL = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    URL += Server.UrlEncode(HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037157"));
                    Response.Redirect(URL);
                    return;
                }
            }
            else
            {
                // Uses the same two permission ids as the first request, chosen by the stored
                // VerType.
                rangs = WebUtils.GetUserPermissionRanges(VerType == "1" ? new Guid("4bf3439f-4f8f-4444-9063-a953a3cce382") : new Guid("cc6fe37f-c842-442b-8892-039653634d01"));
            }
            InitData(rangs);
            K3Log.LogEnd(loginfo, 0);
        }

        #region 部分1

        #region 唯一branch
        /// <summary>
        /// The column headings, widths and alignments come from the same SalaryVersion instance
        /// that returned the table. The returned flag is never set to true here, and Page_Load
        /// ignores it.
        /// </summary>
        private bool InitData(string[] rang)
        {
            bool FindData = false;
            string ls_doc = "";

            LedgerDataDispose locLedgerDataDispose = new LedgerDataDispose();
            SalaryVersion locSalaryVersion = (SalaryVersion)SLBF.Instance.GetTypeObject(typeof(SalaryVersion));
            DataTable dt;
            try
            {
                dt = locSalaryVersion.GetListTbl2(VerType, rang);

                locLedgerDataDispose.ColHead = locSalaryVersion.Heads;
                locLedgerDataDispose.ColWidth = locSalaryVersion.Widths;
                locLedgerDataDispose.ColAlign = locSalaryVersion.Aligns;

                ls_doc = locLedgerDataDispose.Parking(dt);
            }
            catch (Exception ex)
            {
                string ErrorType = Server.UrlEncode(HRResource.GetResource("取数失败！", "009024037320"));
                string ErrorMessage = Server.UrlEncode(ex.Message);
                // The error type and message are each URL-encoded and joined with "~" into one
                // ErrMsg value for the dialog page.
                string URL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrorType + "~" + ErrorMessage;

                // On failure no markup is produced; instead ltscript gets a client call that opens
                // the error dialog.
                ltscript.Text = "MsgWindow(\"" + URL + "\",'" + HRResource.GetResource("取数失败！", "009024037320") + "');";
            }
            finally
            {
                dt = null;
                locLedgerDataDispose = null;
                locSalaryVersion = null;
            }
            // Runs on failure too, and then writes an empty string.
            Response.Write(ls_doc);
            return FindData;
        }
        #endregion


        #endregion
    }
}
