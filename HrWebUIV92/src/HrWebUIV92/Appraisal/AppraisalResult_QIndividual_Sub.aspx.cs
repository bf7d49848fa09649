/*
 * Shows, for one surveyed employee, the score each evaluator gave, in a KDGrid. On the first
 * request, Page_Load reads ExamType and ItemID from the request and picks the column headers for
 * ExamType "1" or for all other values. It also stores the employee's name and position as HTML in
 * ViewState and binds the grid. The GetDataSource handler reloads rows from the hidden itemid
 * field and the ExamType held in ViewState, so both must be set before any bind. personMessage is
 * refreshed from ViewState on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 重调查结果页面
    /// </summary>
    public class AppraisalResult_QIndividual_Sub : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        /// <summary>
        /// Kept in ViewState so postbacks reuse the value read on the first request. Returns 0 when
        /// nothing has been stored.
        /// </summary>
        protected int ExamType
        {
            get
            {
                if (this.ViewState["ExamType"] != null)
                {
                    return (int)this.ViewState["ExamType"];
                }
                return 0;
            }
            set
            {
                this.ViewState["ExamType"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalResult_QIndividual_Sub));
            if (!IsPostBack)
            {
                // An empty ExamType leaves 0. A non-numeric value makes Convert.ToInt32 throw.
                ExamType = 0;
                if (Request.QueryString["ExamType"].ToString() != "")
                {
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                }
                // Headers follow the raw query text: "1" gives the organization-unit labels, and
                // every other value, including empty, gives the evaluator labels. Columns 3 and 4
                // get the same headers in both cases.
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

                // Held in a hidden input so the data handler can read the item ID on postbacks.
                // The value must parse as a Guid.
                itemid.Value = Request["ItemID"];
                SurveyEmployee sem = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value), ExamType);

                // Name and position are HTML-encoded before being wrapped in markup, so any tags
                // in them are displayed as text.
                ViewState["pMsg"] = "<font color=blue><b>" + HttpUtility.HtmlEncode(sem.EmployeeName) + "</b></font>(" + HttpUtility.HtmlEncode(sem.EmployeePosition) + ")";

                dgItemList.DataBind();
            }
            // Runs on postbacks too and depends on pMsg having been stored by the first request.
            personMessage = ViewState["pMsg"].ToString();
        }
        /// <summary>
        /// Reloads the employee with the one-argument GetSurveyEmployee, then requests detail
        /// scores passing 3 and the current ExamType.
        /// </summary>
        protected DataTable dgItemList_DataSource()
        {
            SurveyEmployee empl = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
            return empl.GetDetailScoreForChecker(3, ExamType);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid datagrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            datagrid.DataSource = dgItemList_DataSource();
            // Rows are keyed by their ID column.
            datagrid.DataKeyField = "ID";
        }



        /// <summary>
        /// Holds the encoded name and position markup built in Page_Load.
        /// </summary>
        protected string personMessage;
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
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion

    }
}
