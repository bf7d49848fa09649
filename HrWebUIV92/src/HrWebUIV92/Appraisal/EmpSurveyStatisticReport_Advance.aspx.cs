/*
 * Advanced filter page for the employee survey statistics report. It fills the organization,
 * period, employee and questionnaire conditions from a saved filter schema. On the first request,
 * Page_Load stores the permission range code for a fixed menu ID in ViewState. When SchemaId is
 * given, it loads that FilterSchema and hands its HighLevels string to InitialControl. Each
 * condition is a hidden ID field paired with a visible text box, and InitialControl fills both.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 员工调查统计报表
    /// </summary>
    public class EmpSurveyStatisticReport_Advance : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtOrg;
        protected System.Web.UI.WebControls.TextBox txtEmp;
        protected System.Web.UI.WebControls.TextBox txtQuestionary;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOrgId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdQuestionaryId;
        protected System.Web.UI.WebControls.TextBox txtPeriod;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;

        /// <summary>
        /// Kept in ViewState so it survives postbacks. Empty until Page_Load sets it.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmpSurveyStatisticReport_Advance));
            if (!IsPostBack)
            {
                // Looked up once, on the first request, for a single fixed menu Guid.
                System.Guid menuID = new System.Guid("3d183818-b506-4b70-b468-344b07e0a730");
                RangesCode = WebUtils.GetPermissionCode(new System.Guid[] { menuID });
                // SchemaId must parse as a Guid. A missing or empty value skips loading, so the
                // controls keep their markup values.
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {

                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    InitialControl(schema.HighLevels);

                }
            }
        }

        //初始化高级默认条件
        private void InitialControl(string values)
        {
            // An empty HighLevels string means no saved conditions, and the controls are left
            // unchanged.
            if (values == "")
            {
                return;
            }
            string s = values;
            // Parts alternate ID and display text. For example, "o1|Org|p1|Per|e1|Emp|q1|Que" puts
            // o1 in hdOrgId and Org in txtOrg, and so on for period, employee and questionnaire.
            string[] values_group = s.Split('|');

            // Any other part count, such as a display text that itself contains "|", leaves all
            // eight controls unchanged.
            if (values_group.Length == 8)
            {
                hdOrgId.Value = values_group[0];
                txtOrg.Text = values_group[1];
                hdPeriodId.Value = values_group[2];
                txtPeriod.Text = values_group[3];
                hdEmpId.Value = values_group[4];
                txtEmp.Text = values_group[5];
                hdQuestionaryId.Value = values_group[6];
                txtQuestionary.Text = values_group[7];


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
