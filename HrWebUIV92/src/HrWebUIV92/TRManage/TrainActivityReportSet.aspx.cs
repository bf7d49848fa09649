/*
 * Dialog code-behind for editing a training activity's print codes and print date. First load
 * reads the activity named by the ActivityID query string and picks label captions by the flag
 * parameter. It prefills each code box with the stored code or, when that is blank, the activity's
 * own code. OK runs save through RunInTransaction. save reloads the activity, writes back both
 * codes and the date with the same fallbacks, saves it, and emits a script that sets a return flag
 * and closes the window. Errors appear as a warning block carrying the exception message.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 培训活动报表设置，如套打编号等
    /// </summary>
    public class TrainActivityReportSet : KDBasePage
    {
		
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdApprivalDate;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

		/// <summary>
		/// Keeps the activity's own code from first load. save uses it in place of any code box
		/// left blank.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdActivityCode;
		protected System.Web.UI.WebControls.Panel pnSubmit;
		protected System.Web.UI.WebControls.Panel plExecute;
		protected System.Web.UI.WebControls.TextBox apprivalCode;
		protected System.Web.UI.WebControls.TextBox executeCode;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Label lblApprivalCode;
		protected System.Web.UI.WebControls.Label lblApprivalDate;
	
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
			base.PrepareResources(typeof(TrainActivityReportSet));	
            btnOk.Text = HRResource.GetResource("确定", "009039045151");
            btnCancel.Text = HRResource.GetResource("取消", "009039044262");
			if(!this.Page.IsPostBack)
			{
				// ActivityID is required: a missing key throws on ToString, and a value that is
				// not a GUID throws in the Guid constructor.
				System.Guid ActivityID = new Guid(Request.QueryString["ActivityID"].ToString());
				TrainActivity theActivity = new TrainActivity(ActivityID);
				// Only the exact value "set" hides the execute panel and shows the
				// comprehensive-evaluation captions. Any other flag, or none, keeps plExecute as
				// the markup defines it and shows the course-assessment captions.
				if (Request["flag"] == "set")
				{
					lblApprivalCode.Text = HRResource.GetResource("综合评价套打编号：", "009039045304");
					lblApprivalDate.Text = HRResource.GetResource("综合评价套打日期：", "009039045305");
					plExecute.Visible=false;
				}
				else
				{
					lblApprivalCode.Text = HRResource.GetResource("课程考核套打编号：", "009039045301");
					lblApprivalDate.Text = HRResource.GetResource("课程考核套打日期：", "009039045302");
				}
				hdActivityCode.Value = theActivity.Code;
				DateTime theDate = theActivity.ApprivalDate;
				// An unset approval date comes back as DateTime.MinValue, and then today's date is
				// offered instead. For MinValue the ToString/Parse round trip yields MinValue
				// again.
				if (System.DateTime.Parse(theDate.ToString()) == System.DateTime.MinValue)
				{
					hdApprivalDate.Value = System.DateTime.Now.Date.ToShortDateString();
				}
				else
				{
					hdApprivalDate.Value = theActivity.ApprivalDate.ToShortDateString();
				}
				// Null and empty codes are treated alike. For example, an activity coded T01 with
				// no ApprivalCode shows T01 in the box.
				if (theActivity.ApprivalCode == null || theActivity.ApprivalCode.ToString()=="")
				{
					apprivalCode.Text = theActivity.Code;
				}
				else
				{
					apprivalCode.Text = theActivity.ApprivalCode;
				}
				if (theActivity.ExecuteCode == null || theActivity.ExecuteCode.ToString()=="")
				{
					executeCode.Text = theActivity.Code;
				}
				else
				{
					executeCode.Text = theActivity.ExecuteCode;
				}
			}
        }

        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            RunInTransaction transaction = new RunInTransaction();
            RunInTransactionDelegate method = new RunInTransactionDelegate(save);
            try
            {
                transaction.Run(method);
            }
            catch (Exception ex)
            {
                // A fresh GUID as the key keeps each registered warning block distinct.
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message));
            }
        }
		
		/// <summary>
		/// 保存编号
		/// </summary>
		private void save()
		{
			// The activity is loaded again from the query string, so the form values are written
			// over the currently stored record.
			Guid ActivityID = new Guid(Request.QueryString["ActivityID"].ToString());
			TrainActivity theActivity = new TrainActivity(ActivityID);
			// Clearing a box does not clear the stored code; the activity code kept in
			// hdActivityCode is saved instead.
			if (apprivalCode.Text == "")
			{
				theActivity.ApprivalCode = hdActivityCode.Value;
			}
			else 
			{
				theActivity.ApprivalCode = apprivalCode.Text;
			}
			if (executeCode.Text == "")
			{
				theActivity.ExecuteCode = hdActivityCode.Value;
			}
			else
			{
				theActivity.ExecuteCode = executeCode.Text;
			}
			// An empty date field saves the current time, time of day included, whereas first load
			// shows only the date.
			if (hdApprivalDate.Value != "")
			{
				theActivity.ApprivalDate = System.DateTime.Parse(hdApprivalDate.Value);
			}
			else
			{
				theActivity.ApprivalDate = System.DateTime.Now;
			}
			theActivity.Save();
			// This is reached only after Save returns, so the window closes only when saving
			// succeeded.
			ltscript.Text = "m_dictReturn = true; window.close();";
		}
	}
}
