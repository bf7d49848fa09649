/*
 * Lists the detail scores that evaluators gave one surveyed employee or organisational unit, with
 * a coloured heading naming that employee and position. On the first request Page_Load reads
 * ExamType and ItemID from the request, picks the column captions for the exam type, keeps ItemID
 * in a hidden input and keeps the heading HTML in ViewState. It then binds the grid. The grid's
 * GetDataSource handler rebuilds the table from the hidden ItemID and the ExamType saved in
 * ViewState. Because of this, postbacks need neither query value.
 */
namespace HrWebUIV92.Appraisal
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.HR.Base;
    using  Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.Common;
	/// <summary>
	/// AppraisalResult_QIndividual_AllSub 的摘要说明。
	/// </summary>
	public class AppraisalResult_QIndividual_AllSub : Kingdee.HR.Base.KDBasePage
	{
  
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        /// <summary>
        /// HTML heading read by the page markup; it is restored from ViewState on every request.
        /// </summary>
        protected string personMessage;

        #region 考核类型【个人或者组织单元】
        /// <summary>
        /// 考核类型【个人或者组织单元】
        /// </summary>
        protected int ExamType
        {
            get
            {
                // When the key was never set, for example if ViewState was lost, the getter
                // returns 0 and does not throw.
                if (ViewState["ExamType"] != null)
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
        #endregion

        #region PageLoad
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalResult_QIndividual_AllSub));
            if (!IsPostBack)
            {
                // ExamType defaults to 0 when the query value is an empty string.
                ExamType = 0;
                if (Request.QueryString["ExamType"].ToString() != "")
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric value such as
                    // "abc", which ends the request.
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                }
                // The captions depend on the raw query string: only the exact text "1" gives the
                // organisational-unit captions, and any other value, including "", gives the
                // evaluator captions.
                if (Request.QueryString["ExamType"].ToString() == "1")
                {
                    dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价组织单元", "009036041380");
                    dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");
                    dgItemList.Columns[3].HeaderText = HRResource.GetResource("评价分", "009036041378");
                    dgItemList.Columns[4].HeaderText = HRResource.GetResource("评价问卷", "009036041379");
                }
                else
                {
                    dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价者", "009036041347");
                    dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036041228");
                    dgItemList.Columns[3].HeaderText = HRResource.GetResource("评价分", "009036041378");
                    dgItemList.Columns[4].HeaderText = HRResource.GetResource("评价问卷", "009036041379");
                }

                // Keeping ItemID in the hidden input lets dgItemList_DataSource read it on
                // postbacks, when this block is skipped; new Guid throws if the value is missing
                // or malformed.
                itemid.Value = Request["ItemID"];
                SurveyEmployee surveyEmployee = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value), ExamType);
                // The heading is built once and saved in ViewState, for example "<font
                // color=blue><b>Name</b></font>(Position)", so that postbacks can show it without
                // reloading the employee.
                this.ViewState["pMsg"] = "<font color=blue><b>" + surveyEmployee.EmployeeName + "</b></font>(" + surveyEmployee.EmployeePosition + ")";
                

                dgItemList.DataBind();
            }

            // Runs on every request; it throws NullReferenceException if "pMsg" is absent from
            // ViewState.
            personMessage = this.ViewState["pMsg"].ToString();
        }
        #endregion 

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <returns></returns>
        protected DataTable dgItemList_DataSource()
        {
            // Uses the overload without ExamType, then passes ExamType to the score query instead,
            // together with the fixed first argument 6.
            SurveyEmployee surveyEmployee = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
            return surveyEmployee.GetDetailScoreForChecker(6,ExamType);
        }
        #endregion 
        #region 绑定数据
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid s = (KDGrid)sender;
            s.DataSource = dgItemList_DataSource();
            // The returned table must contain an "ID" column for the grid's keys.
            s.DataKeyField = "ID";
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Load and GetDataSource handlers, and it must run before
        /// base.OnInit.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
		}
		#endregion
	}
}
