/*
 * Popup that lists, for one survey employee, the evaluators (or organizational units when ExamType
 * is 1) together with their submission status. It lets the user cancel the qualification of the
 * selected rows. First load reads status, ExamType and ItemID, checks whether the appraisal period
 * is completed, and keeps an HTML-encoded name and position banner in ViewState. It then sets the
 * grid headers and binds. The grid pulls its rows through the GetDataSource event on each bind.
 * Cancel first checks the period's operate_to deadline, then calls CancelRight and rebinds.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// ProcessControl_QIndividual_Sub 的摘要说明。
	/// </summary>
	public class ProcessControl_QIndividual_Sub : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.LinkButton lbCancelRight;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStutas;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedIds;
		protected string personMessage;
		protected System.Web.UI.WebControls.Literal ltscript;

		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancelRightBtn;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancleBtn;		
		/// <summary>
		/// 评价计划是否结束
		/// </summary>
		protected string PeriodIsCompleted
		{
			get
			{
				if(ViewState["PeriodIsCompleted"]!=null)
				{
					return ViewState["PeriodIsCompleted"].ToString();
				}
				else
				{
					return "false";
				}
			}
			set
			{
				ViewState["PeriodIsCompleted"] = value;
			}
		}
		/// <summary>
		/// Persisted in ViewState so later binds after postbacks pass the same type to
		/// GetDetailStatusForChecker; reads 0 when unset.
		/// </summary>
		protected int ExamType
		{
			get
			{
				if(ViewState["ExamType"] != null)
				{
					return (int)ViewState["ExamType"];
				}
				return 0;
			}
			set
			{
				ViewState["ExamType"] = value;
			}
		}
		private void InitialGrid()
		{
            // Reads the query string directly, not the ExamType property; a missing ExamType
            // parameter throws here.
            if (Request.QueryString["ExamType"].ToString() == "1")
			{
                // Only columns 1 to 3 are relabelled; column 0 keeps its markup header.
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价组织单元","009036041380");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元负责人","009036040835");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交情况","009036043277");
			} 
            else
			{
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价者","009036041347");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位","009036043290");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交情况","009036043277");
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(HrWebUIV92.Appraisal.ProcessControl_QIndividual_Sub));
            if(!IsPostBack) 
			{	
				hdStutas.Value=Request["status"];
				ExamType = 0;
				// An empty value leaves ExamType at 0, and a non-numeric one throws in
				// Convert.ToInt32.
				if(Request.QueryString["ExamType"].ToString()!="")
				{
					ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
				}

				itemid.Value = Request["ItemID"];
				
				// 判断评价计划的状态
				SurveyEmployee se = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value),ExamType);
				// Only ever sets "true"; any other period status leaves the default "false".
				if(se.Period.Status == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodStatus.Completed)
				{
					PeriodIsCompleted = "true";
				}
				// Name and position are encoded before being placed in markup; the position
				// appears both as the tooltip and as the visible text.
				ViewState["pMsg"] = "<font color=blue><b>"+System.Web.HttpUtility.HtmlEncode(se.EmployeeName)+"</b></font>(<span title='"+System.Web.HttpUtility.HtmlEncode(se.EmployeePosition)+"'>"+System.Web.HttpUtility.HtmlEncode(se.EmployeePosition)+"</span>)";


				InitialGrid();
				dgItemList.DataBind();
			}

			// Runs on every request and relies on the banner stored in ViewState during the first
			// load.
			personMessage = ViewState["pMsg"].ToString();
		}

		protected DataTable dgItemList_DataSource()
		{
			// Unlike Page_Load, this loads the survey employee without ExamType; the type is
			// passed to GetDetailStatusForChecker instead.
			SurveyEmployee se = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value)); 
				
			return se.GetDetailStatusForChecker(3,ExamType);
		}

		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			// Grid的数据源赋值
			Kingdee.Web.UI.WebControls.KDGrid dg=(Kingdee.Web.UI.WebControls.KDGrid)sender;
			dg.DataSource=dgItemList_DataSource();

			// 设置DataKeys数据源
			 dg.DataKeyField=	"ID";
		}

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            lbCancelRight.Click += new System.EventHandler(this.lbCancelRight_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            CancelRightBtn.Text =  HRResource.GetResource("取消资格","009036043293");
            CancleBtn.Text =HRResource.GetResource("关闭","009036040859"); 
		}

		/// <summary>
		/// 取消资格
		/// </summary>
		private void lbCancelRight_Click(object sender, System.EventArgs e)
		{
			Guid surveyId;
			// An unparsable itemid leaves surveyId as Guid.Empty instead of throwing.
			Guid.TryParse(itemid.Value, out surveyId);
			string sql = "Select B.operate_to From AP_Survey_EmpMain A Inner Join AP_Periods B On B.ID = A.PeriodID Where A.ID=?";
			// Compares dates only. If operate_to is the 10th, the action is still allowed on the
			// 10th and blocked from the 11th. A value GetDateTimeValue cannot read falls back to
			// now, which never blocks.
			if (Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(sql, Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("", surveyId)), DateTime.Now).Date < DateTime.Today)
			{
				ltscript.Text = "alert('"+HRResource.GetResource("考核截至时间已到，不能进行此项操作！","009036043292")+"');window.close();";
				return;
			}
			// selectedIds holds a comma-separated list; when it is empty nothing is cancelled and
			// the grid is not rebound.
			if(selectedIds.Value != "")
			{
				string[] selectedArray = selectedIds.Value.Split(',');
				// Unlike the TryParse above, a malformed itemid throws here.
				SurveyEmployee se = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
				se.CancelRight(3,selectedArray);
                dgItemList.DataBind();
			}


		}
	}
}
