/*
 * Runs a dialog page that collects a date range and a three-way filter choice for an employee. On
 * first load it fills the dropdown with the options all, yes and no (values 2, 1 and 0) and sets
 * the hidden dates to the month ending today. On postback the confirm link emits a script that
 * sets m_dictReturn to the begin date, end date, filter value and EM_ID joined by commas, then
 * closes the window. A non-empty QueryVocation hides the dropdown, but its selected value is still
 * included in the result.
 */
using System;
using System.Resources;
using Kingdee.HR.Base ;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebControls;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.ParameterService;
using Kingdee.ERP.HRMS.BusinessFacade.HRHomePage;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;


namespace HrWebUIV92.Attendance
{
    /// <summary>
    /// PersonalRecordQuery 的摘要说明。
    /// </summary>
    public class PersonalRecordQuery : KDBasePage
    {

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSubmit;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.DropDownList drpEmp;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        /// <summary>
        /// Read again from the query string on every request, so the confirm postback sees the same
        /// value the page was opened with.
        /// </summary>
        protected string EM_ID = "";
        protected string QueryVocation = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PersonalRecordQuery));
            
            this.EM_ID = Request.QueryString["EM_ID"];
            this.QueryVocation = Request.QueryString["QueryVocation"];
            // This check runs before the IsPostBack test, so it applies on postbacks too; the
            // items are still added on first load even when the list is hidden.
            if ( QueryVocation != null && QueryVocation != string.Empty)
            {
                this.drpEmp.Visible = false;
            }
            if (!IsPostBack)
            {

                // The all option (value 2) starts selected, so when the dropdown is hidden the
                // returned filter is 2.
                ListItem item = new ListItem(HRResource.GetResource("全部", "009019028109"),"2");
                item.Selected = true;
                drpEmp.Items.Add(item);
                item = new ListItem(HRResource.GetResource("是", "009019028241"), "1");
                drpEmp.Items.Add(item);
                item = new ListItem(HRResource.GetResource("否", "009019028242"), "0");
                drpEmp.Items.Add(item);
                // The default range ends today and begins one month earlier.
                this.hdEndDate.Value = DateTime.Now.ToShortDateString();
                this.hdBeginDate.Value = DateTime.Now.AddMonths(-1).ToShortDateString();
                this.hdIsSubmit.Value = "false";
            }
        }

        private void lbSure_Click(object sender, System.EventArgs e)
        {
            this.hdIsSubmit.Value = "false";
            // The filter value is one of the fixed codes 2, 1 or 0 and is appended as it is, while
            // the dates and EM_ID pass through JavaScriptStringEncode for the single-quoted
            // literal.
            this.ltscript.Text = "m_dictReturn = '" + HttpUtility.JavaScriptStringEncode(this.hdBeginDate.Value) + "," + HttpUtility.JavaScriptStringEncode(this.hdEndDate.Value)
                + "," + this.drpEmp.SelectedItem.Value + "," + HttpUtility.JavaScriptStringEncode(this.EM_ID) + "'; " + "window.close();";
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btnOK.Text = HRResource.GetResource("确定", "009019028956");
            imgCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion
    }
}
