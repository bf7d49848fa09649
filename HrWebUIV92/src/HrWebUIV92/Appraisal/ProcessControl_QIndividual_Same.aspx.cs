/*
 * Shows, for one survey item, each evaluator's submission status in a grid and lets the user
 * cancel the evaluation right of selected evaluators. The first load reads status, ExamType and
 * ItemID from the request into hidden fields and ViewState, loads the survey employee, flags a
 * completed period, builds the header markup, sets column captions and binds the grid. The grid
 * pulls its rows through the GetDataSource event. The cancel action first checks the period
 * deadline, then passes the selected ids to CancelRight and rebinds.
 */
using System ;
using System.Data ;
using System.Web ;
using System.Web.UI ;
using System.Web.UI.HtmlControls ;
using System.Web.UI.WebControls;
using Kingdee.HR.Base.Appraisal;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.Organization;
using Kingdee.ERP.HRMS.BusinessFacade.Base;
namespace HrWebUIV92.Appraisal
{
	/// <summary>
	///		控制流程控制过程页面 - 多个人评价一个人(评价者和被考核者为同一对象)
	/// </summary>
	public class ProcessControl_QIndividual_Same : KDBasePage
	{

		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbCancelRight;
		/// <summary>
		/// Hidden inputs keep their values across postbacks; selectedIds is only read here and is
		/// expected as a comma-separated list.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden itemid,hdStutas, selectedIds;
		/// <summary>
		/// Rebuilt on every request from ViewState so the markup can print it after postbacks too.
		/// </summary>
		protected string personMessage; // 添加人员信息
		protected System.Web.UI.WebControls.Literal ltscript;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancelRightBtn;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancleBtn;
	
        /// <summary>
        /// 判断当前考核计划是否已经完成
        /// </summary>
        protected string PeriodIsCompleted
        {
            get
            {
                // Only the first load ever sets this to "true"; until then it reads as "false".
                if (this.ViewState["PeriodIsCompleted"] != null)
                {
                    return this.ViewState["PeriodIsCompleted"].ToString();
                }
                return "false";
            }
            set
            {
                this.ViewState["PeriodIsCompleted"] = value;
            }

        }

        protected int ExamType
        {
            get
            {
                if (this.ViewState["ExamType"] != null)
                {
                    // The unboxing cast needs an int in ViewState, which the setter guarantees;
                    // unset reads as 0.
                    return (int)(this.ViewState["ExamType"]);
                }
                return 0;
            }
            set
            {
                this.ViewState["ExamType"] = value;
            }
        }


        #region InitialGrid       
        private void InitialGrid()
        {
            // ExamType must be in the query string, or ToString throws; "1" labels the columns for
            // org units and their heads, anything else for evaluators and their positions.
            if (Request.QueryString["ExamType"].ToString() == "1")//评组织
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价组织单元", "009036041380");//评价组织单元
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");//组织单元负责人
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交情况", "009036043277");//提交情况
            }
            else
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价者", "009036041347");//"评价者";
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036043290");//"所任职位";
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交情况", "009036043277");//"提交情况";
            }

        }
        #endregion

        #region Load

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ProcessControl_QIndividual_Same));
            if (!this.IsPostBack)
            {
                this.hdStutas.Value = Request["status"];
                this.ExamType = 0;
                // An empty value keeps ExamType at 0; a non-numeric value makes Convert.ToInt32
                // throw.
                if (Request.QueryString["ExamType"].ToString() != "")
                {
                    this.ExamType =Convert.ToInt32(  Request.QueryString["ExamType"].ToString());
                }
                this.itemid.Value = Request["ItemID"];
                // ItemID must be a valid GUID string, otherwise the Guid constructor throws.
                SurveyEmployee surveyEmployee = SurveyEmployee.GetSurveyEmployee(new Guid(this.itemid.Value), this.ExamType);
                if (surveyEmployee.Period.Status == PeriodStatus.Completed)
                {
                    PeriodIsCompleted = "true";                    
                }

                // The name is shown bold in blue, and the position is shown both as text and as a
                // tooltip; it is stored once so postbacks skip the lookup.
                this.ViewState["pMsg"] = "<font color=blue><b>" + surveyEmployee.EmployeeName + "</b></font>(<span title='" + surveyEmployee.EmployeePosition + "'>" + surveyEmployee.EmployeePosition + "</span>)";

                this.InitialGrid();
                this.dgItemList.DataBind();
            }
            this.personMessage = this.ViewState["pMsg"].ToString();
        }

        #endregion

        #region DataSource

        protected DataTable dgItemList_DataSource()
        {
            SurveyEmployee sE = SurveyEmployee.GetSurveyEmployee(new Guid(this.itemid.Value));
            // Uses the same constant 2 that the cancel action passes to CancelRight.
            return sE.GetDetailStatusForChecker(2, this.ExamType);
        }

        #endregion
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dgsender = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dgsender.DataSource = this.dgItemList_DataSource();
            // Rows are keyed by their ID column, so the returned table must contain it.
            dgsender.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
        
		override protected void OnInit(EventArgs e)
		{
			
			// Wires the handlers, including Load, before the base initialisation runs.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.lbCancelRight.Click += new System.EventHandler(this.lbCancelRight_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.CancelRightBtn.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消资格", "009036043293"); //取消资格
            this.CancleBtn.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("关闭", "009036039599");//关闭
			
		}
		#endregion
        
        #region CancelRight 取消考核资格
        
		private void lbCancelRight_Click(object sender, EventArgs e)
		{
			// Single quotes in the item id are doubled so the value stays one string literal.
			string perSql="Select B.operate_to From AP_Survey_EmpMain A Inner Join AP_Periods B On B.ID = A.PeriodID Where A.ID='" + this.itemid.Value.Replace("'", "''") + "'";

			// The check compares dates only, so a deadline of today still allows the action, and
			// only an earlier date blocks it.
			if(DbUtils.GetDateTimeValue(DbUtils.RunScalarCommand(perSql), DateTime.Now).Date < DateTime.Today)
			{
                // Shows the message, closes the window and skips the cancel step.
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核截至时间已到，不能进行此项操作！", "009036043292") + "');window.close();";
				return;
			}

            // An empty selection does nothing and does not rebind.
            if (selectedIds.Value != "")
            {
                // For example, "a,b" becomes two ids that are passed unchanged.
                string[] id = this.selectedIds.Value.Split(',');
                SurveyEmployee se = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
                se.CancelRight(2, id);
                // Rebinds so the grid shows the updated rights.
                this.dgItemList.DataBind();
            }
        }
		#endregion
	}
}
