/*
 * Shows statistics for one exam paper instance: candidate counts by status, the total, the paper's
 * full score, the average score, the pass count and rate, and a score band and count for each
 * grade. All values are computed once, on the first load, from the paperinstanceid and paperid
 * query values. Counts come from OnLineExam.GetPaperEmpAmount, called with status 0, 1 or 2, or
 * without a status for the total. The pass figures and grade rows come from ExamPaperInstance.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using WorkflowBF.Base;
using HRMSUIV92.UserControls;



namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// PaperExamFeedback 的摘要说明。
	/// </summary>
	public class PaperExamFeedback : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Label lbNoSubmit;
		protected System.Web.UI.WebControls.Label lbSubmit;
		protected System.Web.UI.WebControls.Label lbAppraise;
		protected System.Web.UI.WebControls.Label lbTotal;
		protected System.Web.UI.WebControls.Label lbPaperScore;
		protected System.Web.UI.WebControls.Label lbPaperAvgScore;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.Label lbEexcellenceUpDownScorce;
		protected System.Web.UI.WebControls.Label lbEexcellenceRecordCount;
		protected System.Web.UI.WebControls.Label lbGoodUpDownScorce;
		protected System.Web.UI.WebControls.Label lbGoodRecordCount;
		protected System.Web.UI.WebControls.Label lbEligibilityUpDownScorce;
		protected System.Web.UI.WebControls.Label lbEligibilityRecordCount;
		protected System.Web.UI.WebControls.Label lbNotEligibilityUpDownScorce;
		protected System.Web.UI.WebControls.Label lbNotEligibilityRecordCount;
		protected System.Web.UI.WebControls.Label lbPassRate;
		protected System.Web.UI.WebControls.Label lbPassNum;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PaperExamFeedback));
			this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考试统计","009039044655");

			if (!IsPostBack)
			{
				string instanceID = Request["paperinstanceid"].ToString();
				string paperID = Request["paperid"];
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Paper paper = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Paper(new Guid(paperID));
			
				// The variable names do not match their labels: the status 0 count goes to
				// lbNoSubmit, status 1 to lbSubmit and status 2 to lbAppraise.
				int submitNum = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.OnLineExam.GetPaperEmpAmount(new Guid(instanceID),0); //未提交考生		
				int appraiseNum = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.OnLineExam.GetPaperEmpAmount(new Guid(instanceID),1); //已提交
				int NoAppraiseNum = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.OnLineExam.GetPaperEmpAmount(new Guid(instanceID),2);  //已评阅

				int total = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.OnLineExam.GetPaperEmpAmount(new Guid(instanceID));			
				decimal paperScore = paper.TotalScore;
				decimal avgscore = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.OnLineExam.GetPaperAverScore(new Guid(instanceID));
			
				this.lbSubmit.Text = appraiseNum.ToString();
				this.lbTotal.Text = total.ToString();
				this.lbNoSubmit.Text = submitNum.ToString();
				this.lbPaperScore.Text =  paperScore.ToString();
				this.lbAppraise.Text = NoAppraiseNum.ToString();
				// The "F" format uses the culture's default number of decimals, e.g. 78.456
				// becomes "78.46" when that default is two.
				this.lbPaperAvgScore.Text = avgscore.ToString("F");

				this.showPassInfor();

				ShowGradeList();
			}
		}

		/// <summary>
		/// Reads only the first row. PassRate is parsed as a decimal and rounded to a whole number
		/// with "%", e.g. 66.67 gives "67%". An empty table leaves both labels unchanged.
		/// </summary>
		private void showPassInfor()
		{
			System.Data.DataTable data;

			data = ExamPaperInstance.GetPassNumAndPassRate( Request["paperinstanceid"]);

			if (data.Rows.Count > 0)
			{
				this.lbPassNum.Text   = data.Rows[0]["PassCount"].ToString();
				this.lbPassRate.Text  = decimal.Parse(data.Rows[0]["PassRate"].ToString()).ToString("0")+"%";
			}
		}

		/// <summary>
		/// Each of the four grade codes fills its label pair, DownUpScore and GradeCount, from the
		/// first matching row. A code with no row leaves its pair unchanged, and rows with any
		/// other code are ignored.
		/// </summary>
		private void ShowGradeList()
		{
			Guid paperinstanceid = new Guid(Request["paperinstanceid"]);
			DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.ExamPaperInstance.GetGradeList(paperinstanceid);

			DataRow[] drs = dt.Select("GradeCode='000'");
			if (drs.Length > 0)
			{
				DataRow row = drs[0];
				lbEexcellenceUpDownScorce.Text = row["DownUpScore"].ToString();
				lbEexcellenceRecordCount.Text = row["GradeCount"].ToString();
			}
			
			
			drs = dt.Select("GradeCode='001'");
			if (drs.Length > 0)
			{
				DataRow row = drs[0];
				this.lbGoodUpDownScorce.Text = row["DownUpScore"].ToString();
				lbGoodRecordCount.Text = row["GradeCount"].ToString();
			}

          
			drs = dt.Select("GradeCode='002'");
			if (drs.Length > 0)
			{
				DataRow row = drs[0];
				this.lbEligibilityUpDownScorce.Text = row["DownUpScore"].ToString();
				lbEligibilityRecordCount.Text = row["GradeCount"].ToString();
			}

			drs = dt.Select("GradeCode='003'");
			if (drs.Length > 0)
			{
				DataRow row = drs[0];
				this.lbNotEligibilityUpDownScorce.Text = row["DownUpScore"].ToString();
				lbNotEligibilityRecordCount.Text = row["GradeCount"].ToString();
			}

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
