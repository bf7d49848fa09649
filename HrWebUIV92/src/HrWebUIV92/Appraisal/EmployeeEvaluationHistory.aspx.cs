/*
 * Shows the appraisal history of one employee, or of one organizational unit when examtype is "1",
 * in a printable ledger. The ID in the EmployeeID query parameter is required. It selects both the
 * heading data, shown in one of two panels, and the evaluation list. Every request reloads that
 * list and binds it to the ledger. It also stores the employee and period IDs of its rows in
 * session as comma-wrapped lists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 员工历次考核记录
    /// </summary>
    #region  员工历次考核记录
    public class EmployeeEvaluationHistory : Kingdee.HR.Base.KDBasePage
    {
        #region 变量
        protected string empname;
        protected string unitname;
        protected string positionname;
        protected string unitName;// 记录部门名称
        protected Panel lblUnit;
        protected Panel lblEmp;
        protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
        #endregion

        #region 属性
        protected Guid EmployeeID
        {
            // Unboxes the Guid stored by Page_Load; reading it before it is set throws.
            get { return (Guid)ViewState["EmployeeID"]; }
            set { ViewState["EmployeeID"] = value; }
        }
        /// <summary>
        /// True only when WebUtils.CurrentEmployee is not null.
        /// </summary>
        protected bool IsExistEmployee
        {
            get
            {
                if (WebUtils.CurrentEmployee == null)
                {
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region INI
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(EmployeeEvaluationHistory));
            this.empname = "";
            this.unitname = "";
            this.positionname = "";
            // No IsPostBack check, so the heading and the ledger data are rebuilt on every
            // request.
            if (Request.QueryString["EmployeeID"] != null && Request.QueryString["EmployeeID"] != string.Empty)
            {
                this.EmployeeID = new Guid(Request.QueryString["EmployeeID"]);
                // In unit mode the same ID is read as an organizational unit ID and only the unit
                // panel and unitName are filled; otherwise the employee name, unit and primary
                // position are filled.
                if (Request["examtype"] == "1")
                {
                    lblUnit.Visible = true;
                    OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(this.EmployeeID);
                    unitName = unit.Name;
                }
                else
                {
                    lblEmp.Visible = true;
                    Employee emp = new Employee(this.EmployeeID);            // 员工类
                    this.empname = emp.Name;                             //  Name属性
                    this.unitname = emp.OrgUnitName;
                    this.positionname = emp.PrimaryPosition.Name;
                }
            }
            else
            {
                throw new ArgumentNullException("EmployeeID 参数不应该为空!");
            }
            //初始化PrintTable
            this.IniPrint();
        }

        /// <summary>
        /// 初始加myLedger
        /// </summary>
        private void IniPrint()
        {
            Kingdee.ERP.HRMS.KDHRWebControls.HRPrint HRPrint1 = this.myLedger;
            DataTable dt = this.GetDataSource();                                      // 获取myLedger数据源
            // Session lists are written before binding, from the same table the ledger shows.
            this.SetSession(dt);
            HRPrint1.DataSource = dt;
            if (Request["examtype"] == "1")
            {
                // Unit mode uses 9 and employee mode 10 as the ledger's HideColsCount; the first
                // nine fields below are the technical ID and status fields.
                HRPrint1.HideColsCount = 9;// 显示但不可修改列数 
            }
            else
            {
                HRPrint1.HideColsCount = 10;
            }
            HRPrint1.ShowOrder = true;
            HRPrint1.Tag = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核结果", "009036041226");

            // HeaderText, FieldText and ItemWidthText are parallel "|"-separated lists of 22
            // entries, matched by position; a "|" is appended after the resource text for the
            // headers.
            HRPrint1.HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("PeriodID|EmpID|SolutionID|SolutionStatus|IsAuditStatus|PeriodFrom|DoState|UnitManagerId|IsUseKPICategory|考核方案|考核周期|组织单元负责人|目标评估总分|360度反馈评价总分|总分|周期修订总分|绩效等级|绩效排名|审核状态|审核人|审核日期|是否引用", "009036042071") + "|";
            HRPrint1.FieldText = "PeriodID|EmpID|SolutionID|SolutionStatus|IsAuditStatus|PeriodFrom|DoState|UnitManagerId|IsUseKPICategory|SolutionName|PeriodName|PrincipalName|ObjectiveScore|QuestionaryScore|TotalScore|TotalEditScore|ConvertResult|FSortSequence|IsAuditing|AuditorName|AuditingDate|IsReference";
            HRPrint1.ItemWidthText = "50|50|50|50|50|50|50|50|50|100|100|110|115|140|70|130|70|70|70|70|70|70";
            
        }
        #endregion

        /// <summary>
        /// 获取数据源
        /// </summary>
        /// <returns></returns>
        protected DataTable GetDataSource()
        {
            if (Request["examtype"] == "1")
            {
                // The third argument is 1 for unit mode and 0 for employee mode; the second is
                // true in both cases.
                return SurveyEmployee.GetEmployeeEvaluationList(EmployeeID, true, 1); // UnitId为单位ID
            
            }
            return SurveyEmployee.GetEmployeeEvaluationList(EmployeeID, true,0); // UnitId为单位ID
            
        }

        private void SetSession(System.Data.DataTable dt)
        {
            string tempS = ",";
            string tempP = ",";
            // Each ID is followed by a comma after a leading comma, e.g. rows with EmpID a and b
            // give ",a,b,"; with no rows both lists are just ",".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                tempS += dt.Rows[i]["EmpID"].ToString();
                tempS += ",";
                tempP += dt.Rows[i]["PeriodID"].ToString();
                tempP += ",";
            }
            Session["ResultEmployeeLists"] = "";
            Session["ResultPeriodLists"] = "";
            if (tempS != "")
            {
                Session["ResultEmployeeLists"] = tempS;
            }
            if (tempP != "")
            {
                Session["ResultPeriodLists"] = tempP;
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
    #endregion
}
