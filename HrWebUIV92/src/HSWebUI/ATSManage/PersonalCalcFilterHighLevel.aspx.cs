/*
 * Drives a filter dialog's advanced-condition fields: a begin/end date pair kept in hidden inputs
 * and a set of check boxes for late, early, absent, overtime, missing-card and normal records. On
 * the first request the dates default to a one-month range ending today. If the request names a
 * SchemaId, the matching FilterSchema is loaded and its comma-separated HighLevels string
 * overwrites those defaults, unless the scheme is of type 个人. Postbacks only refresh EM_ID and
 * leave the control values to view state.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using HRMSUIV92.Controls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HSWebUI.ATSManage
{
    public class PersonalCalcFilterHighLevel : KDBasePage
    {
        #region Web 窗体设计器生成的代码

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSchemeId;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkLate;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkEarly;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkAbsentHour;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkOverTime;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkNoCard;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkNormal;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkSelectSchema;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSubmit;
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Holds the EM_ID query-string value for the current request; it starts empty and becomes
        /// null when the key is absent.
        /// </summary>
        protected string EM_ID = "";

        #endregion


        /// <summary>
        /// EM_ID is re-read on every request, including postbacks. The form fields are filled only
        /// on the first request. InitControls must run before GetSchemeFilter so that scheme values
        /// replace the defaults rather than the other way round.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PersonalCalcFilterHighLevel));        
            EM_ID =Request.QueryString["EM_ID"];        
            if (!IsPostBack)
            {
                InitControls();
                GetSchemeFilter();
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitControls()
        {
            hdEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
            // The begin date is one calendar month before the end date, and both are formatted as
            // yyyy-MM-dd to match the hyphen-joined form built in GetSchemeFilter.
            hdBeginDate.Value = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            // The flag is stored as the string "false", not a boolean, because hidden inputs carry
            // text.
            hdIsSubmit.Value = "false";
        }



        private void GetSchemeFilter()
        {
            // Request[...] searches the query string, form, cookies and server variables in turn.
            // An empty value is treated like a missing one. A value that is not a valid Guid makes
            // the Guid constructor throw.
            if (Request["SchemaId"] != null && Request["SchemaId"] != "")
            {
                FilterSchema filter = new FilterSchema(new Guid(Request["SchemaId"]));
                string highlevels = filter.HighLevels;
                // The split parts are read by position: 0 to 2 are the begin year, month and day,
                // 3 to 5 are the end date, and 6 to 11 are the six check-box flags. A HighLevels
                // string with fewer than 12 parts throws IndexOutOfRangeException below.
                string[] highs = highlevels.Split(new char[] { ',' });
                hdSchemeId.Value=Request["SchemaId"];
                //如果不是个人方案安全级别
                if (filter.SchemeType != FilterSchemeType.个人)
                {
                    // A blank first part clears the begin date entirely. Otherwise parts Y, M and
                    // D become "Y-M-D" exactly as stored, with no padding or validation. The end
                    // date at parts 3 to 5 follows the same rule.
                    if (highs[0].Trim() == "")
                        hdBeginDate.Value = "";
                    else
                        hdBeginDate.Value = highs[0] + "-" + highs[1] + "-" + highs[2];
                    if (highs[3].Trim() == "")
                        hdEndDate.Value = "";
                    else
                        hdEndDate.Value = highs[3] + "-" + highs[4] + "-" + highs[5];
                    // Only the exact lowercase text "true" checks a box, so "True" or " true"
                    // leaves it unchecked.
                    chkLate.Checked = (highs[6] == "true" ? true : false);
                    chkEarly.Checked = (highs[7] == "true" ? true : false);
                    chkAbsentHour.Checked = (highs[8] == "true" ? true : false);
                    chkOverTime.Checked = (highs[9] == "true" ? true : false);
                    chkNoCard.Checked = (highs[10] == "true" ? true : false);
                    chkNormal.Checked = (highs[11] == "true" ? true : false);
                    // Among the scheme types that reach this point, only 重用个人 checks
                    // chkSelectSchema; every other type clears it.
                    if (filter.SchemeType == FilterSchemeType.重用个人)
                    {
                        chkSelectSchema.Checked = true;
                    }
                    else
                    {
                        chkSelectSchema.Checked = false;
                    }
                }
            }
        }

        private void lbSure_Click(object sender, EventArgs e)
        {
         
        }


        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches the Load and Click handlers before base.OnInit runs, so
        /// they are in place when the page raises those events later in the lifecycle.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
        }
        #endregion
    }
}
