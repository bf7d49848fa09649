/*
 * The custom-query page for the report of which appraisal solutions employees belong to. Page_Load
 * loads the user's permission code into view state on every request. On the first load it fills
 * the period-status drop-down and, when a SchemaId is given, restores the controls from that saved
 * filter schema. The saved value is a "|"-separated list of twelve fields, split by InitialControl
 * into hidden id fields and visible name text boxes. The field order matches the indexes the
 * EmployeeSolutions report reads: report type 0, org code 2, solution id 4, period status 6,
 * position/employee type 7, position ids 8, employee ids 10.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.HRWebUI.UserControl;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.BusinessEntities;
using Kingdee.ERP.HRMS.KDHRWebControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessFacade.SecuritySystem;


namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// 绩效考核职员所属方案报表的定制查询页面
	/// </summary>
	public class EmployeeSolutionsAdvance : Kingdee.HR.Base.KDBasePage
	{
        protected System.Web.UI.WebControls.RadioButton RadioButton1;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rbSolution;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rbEmployee;
        /// <summary>
        /// The hidden inputs carry ids and codes, while the text boxes beside them show the
        /// matching names. InitialControl fills the two together.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSolutionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeId;
        protected System.Web.UI.WebControls.TextBox txtOrg;
        protected System.Web.UI.WebControls.TextBox txtSolution;
        protected System.Web.UI.WebControls.DropDownList ddlPeriod;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.WebControls.TextBox txtEmployee;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton chkPosition;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton chkEmployee;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOrgId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdOrgCode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdReportType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriod;
        protected System.Web.UI.WebControls.RadioButton RadioButton2;

        /// <summary>
        /// Kept in ViewState so it survives postbacks. It returns an empty string until Page_Load
        /// sets it.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null) return string.Empty;
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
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

        /// <summary>
        /// 页面初始加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.Appraisal.EmployeeSolutionsAdvance));
            // Recomputed on every request, postbacks included, before the IsPostBack check.
            RangesCode = WebUtils.GetPermissionCode(new Guid[] { new Guid("3d183818-b506-4b70-b468-344b07e0a730") });
            if (!IsPostBack)
            {
                // The item values are the tokens the report understands. "all" adds no condition,
                // and "status=1", "status=2" or "status=3" is appended as-is as a SQL condition on
                // the view.
                ddlPeriod.Items.Add(new ListItem(HRResource.GetResource("所有", "009036042086"), "all"));
                ddlPeriod.Items.Add(new ListItem(HRResource.GetResource("未考核", "009036042087"), "status=1"));
                ddlPeriod.Items.Add(new ListItem(HRResource.GetResource("考核中", "009036042088"),"status=2"));
                ddlPeriod.Items.Add(new ListItem(HRResource.GetResource("考核完成", "009036042089"),"status=3"));
                ddlPeriod.SelectedIndex = 0;

                // Only a non-empty SchemaId restores a saved filter; otherwise the controls keep
                // their defaults and "all" stays selected.
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema schema = new FilterSchema(new Guid(Request["SchemaId"]));
                    InitialControl(schema.HighLevels);
                }
            }
            

        }

        /// <summary>
        /// 初始化显示控件值
        /// </summary>
        /// <param name="values"> 控件值以“|”分隔顺序为：
        /// 报表类型，组织Id，组织编码，组织名称，方案Id，方案名称，考核周期状态，岗位或员工类型，岗位Id，岗位名称，员工Id，员工姓名</param>
        private void InitialControl(string values)
        {
            // An empty string leaves every control at its default.
            if (values == "")
            {
                return;
            }
            else
            {
                string[] low = values.Split('|');
                // Only a value with exactly twelve fields is applied. For example, "a|b|c" splits
                // into three parts and is ignored entirely, with no partial fill.
                if (low.Length==12)
                {
                    // The index order matches the documented sequence: report type, org id, org
                    // code, org name, solution id and name, period status, type, position id and
                    // name, employee id and name.
                    hdReportType.Value = low[0];
                    hdOrgId.Value = low[1];
                    hdOrgCode.Value = low[2];
                    txtOrg.Text = low[3];
                    hdSolutionId.Value = low[4];
                    txtSolution.Text=low[5];
                    hdPeriod.Value = low[6];
                    hdType.Value = low[7];                    
                    hdPositionId.Value = low[8];
                    txtPosition.Text = low[9];
                    hdEmployeeId.Value = low[10];
                    txtEmployee.Text = low[11];
                }
            }
        }
	}
}
