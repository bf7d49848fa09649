/*
 * Shows the scores each checker gave one surveyed employee or organization unit, under a headline
 * naming that subject. On the first request Page_Load reads ExamType and ItemID from the query,
 * picks organization or individual captions, builds the headline HTML into view state and binds.
 * Every later request only copies the headline into personMessage. The ItemID kept in the itemid
 * hidden field and the ExamType kept in view state carry over to postbacks, where
 * dgItemList_DataSource uses them to load the detail scores.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.JobLevelSystem;
using Kingdee.ERP.HRMS.HumanResource.Analyse.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Summary description for AppraisalResult_QIndividual_IndirectTop.
    /// </summary>
    public partial class AppraisalResult_QIndividual_IndirectTop : KDBasePage
    {

        protected KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        /// <summary>
        /// Kept in view state, so rebinding on a postback uses the same exam type. It reads as 0
        /// until set, and the getter casts the stored object directly to int.
        /// </summary>
        protected int ExamType
        {
            set { ViewState["ExamType"] = value; }
            get
            {
                if (ViewState["ExamType"] != null)
                    return (int)ViewState["ExamType"];
                else
                    return 0;
            }
        }

        protected string personMessage;

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AppraisalResult_QIndividual_IndirectTop));

            if (!IsPostBack)
            {
                ExamType = 0;
                // An empty ExamType leaves 0; any other value must parse as an integer.
                if (Request.QueryString["ExamType"].ToString() != "")
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());

                // Only the exact string "1" selects the organization-unit captions. Every other
                // value gets the individual captions, including "01", which still sets ExamType to
                // 1.
                if (Request.QueryString["ExamType"].ToString() == "1")
                {
                    dgItemList.Columns[1].HeaderText =  HRResource.GetResource("评价组织单元", "009036041380");
                    dgItemList.Columns[2].HeaderText =  HRResource.GetResource("组织单元负责人", "009036040835");
                    dgItemList.Columns[3].HeaderText =  HRResource.GetResource("评价分", "009036041378");
                    dgItemList.Columns[4].HeaderText =  HRResource.GetResource("评价问卷", "009036041379");
                }
                else
                {
                    dgItemList.Columns[1].HeaderText =  HRResource.GetResource("评价者", "009036041347");//评价人 
                    dgItemList.Columns[2].HeaderText =  HRResource.GetResource("所任职位", "009036041228");
                    dgItemList.Columns[3].HeaderText =  HRResource.GetResource("评价分", "009036041378");
                    dgItemList.Columns[4].HeaderText =  HRResource.GetResource("评价问卷", "009036041379");
                }

                itemid.Value = Request["ItemID"];
                SurveyEmployee item = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value), ExamType);
                // Name and position are HTML-encoded before being wrapped in blue bold markup, so
                // their text shows literally.
                ViewState["pMsg"] = "<font color=blue><b>" + HttpUtility.HtmlEncode(item.EmployeeName) + "</b></font>(" + HttpUtility.HtmlEncode(item.EmployeePosition) + ")";

                dgItemList.DataBind();
            }

            // Runs on every request and relies on pMsg having been stored during the first
            // request.
            personMessage = this.ViewState["pMsg"].ToString();

        }

        #endregion
        #region dgItemList_DataSource
        protected DataTable dgItemList_DataSource()
        {
            // The employee is loaded here without ExamType. ExamType is passed instead, together
            // with the IdcExHashScore item type, to pick the detail scores.
            SurveyEmployee surveyEmp = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
            DataTable dt = surveyEmp.GetDetailScoreForChecker((int)EvaluateItemType.IdcExHashScore, ExamType);
            return dt;
        }
        #endregion
        #region dgItemList_GetDataSource
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {

            KDGrid ctrl = (KDGrid)sender;
            ctrl.DataSource = dgItemList_DataSource();
            ctrl.DataKeyField = "ID";
        }
        #endregion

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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);

            // 取消
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");

        }
        #endregion
    }
}
