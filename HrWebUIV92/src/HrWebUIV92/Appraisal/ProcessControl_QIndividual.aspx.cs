/*
 * Shows, for one 360-degree survey subject, a grid of evaluation types with total and submitted
 * counts. The first load resolves the survey either from ItemID or from an employee and period
 * pair, with ExamType 1 treating the subject as an org unit. It stores the survey id in a hidden
 * field and the ExamType in ViewState. Whenever the KDGrid asks for data, dgItemList_DataSource
 * reloads the survey from those two values and returns its completion table, so the grid works on
 * postbacks without repeating the lookup.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using System.Web.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.OrgUnit;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.Web.UI.WebControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;



namespace HrWebUIV92.Appraisal
{
    public class ProcessControl_QIndividual : KDBasePage
    {
        protected KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStutas;
        protected KDErpButton CancleBtn;
        protected Literal ltscript;

        #region Initial
        /// <summary>
        /// Only the headers of columns 1 to 3 are localized; column 0 is left untouched.
        /// </summary>
        private void InitialGrid()
        {
       
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价类型", "009036043282");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("总人数", "009036043283");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交人数", "009036043284");
            

        }
        #endregion
        #region page loading

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ProcessControl_QIndividual));

            if (!IsPostBack)
            {
              
                // The raw query value is kept so dgItemList_DataSource can recompute examType on
                // later requests. An empty value means type 0.
                this.ViewState["ExamType"] = Request.QueryString["ExamType"];
                int examType = 0;
                if (Request.QueryString["ExamType"].ToString() != "")
                {
                    examType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                }
                this.hdStutas.Value = Request["status"];



                string employeeId = "";
                string periodId = "";
                SurveyEmployee survey;
                // A non-empty ItemID identifies the survey directly. Otherwise EmployeeId and
                // PeriodId must both be present.
                if (Request["ItemID"] != null&&Request["ItemID"]!="")
                {
                    survey = SurveyEmployee.GetSurveyEmployee(new Guid(Request["ItemID"]), examType);
                }
                else
                {
                    employeeId = Request["EmployeeId"].ToString();
                    periodId = Request["PeriodId"].ToString();
                    // For ExamType 1, the employee id is replaced by the OrgUnitID from the first
                    // row of the survey unit table looked up by the Id query value.
                    if (examType == 1)
                    {
                        DataTable dtSurveyUnit = SurveyEmployee.GetSurveyUnit(new Guid(Request["Id"]));
                        employeeId = dtSurveyUnit.Rows[0]["OrgUnitID"].ToString(); ;
                    }
                    survey = SurveyEmployee.GetSurveyEmployee(new Guid(employeeId), new Guid(periodId), examType);
                }

                // When no survey is found, the emitted script alerts, sets m_dictReturn to null
                // and closes the window. The early return leaves itemid empty and the grid
                // unbound.
                if (survey == null)
                {
                    if (examType == 1)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("该组织单元没有参加360度考核，不能进行此操作！", "009036041302") + "');m_dictReturn=null;window.close();";
                    }
                    else
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该员工没有参加360度考核，不能进行此操作！ ", "009036043285") + "');m_dictReturn=null;window.close();";
                    return;
                }
               
                // The hidden itemid is the only link dgItemList_DataSource has to the survey.
                this.itemid.Value = survey.Id.ToString();
                string employee = survey.EmployeeName;
                string position = survey.EmployeePosition;
                // The name is shown in blue bold, followed by the position in parentheses, with
                // the full position repeated as a tooltip.
                this.ViewState["pMsg"] = "<font color=blue><b>" + employee + "</b></font>(<span title='" + position + "'>" + position + "</span>)";             

                InitialGrid();

                this.dgItemList.DataBind();
            }

        }

        protected DataTable dgItemList_DataSource()
        {
            int examType = 0;
            if (this.ViewState["ExamType"].ToString() != "")
            {
                examType = Convert.ToInt32(this.ViewState["ExamType"].ToString());
            }
            // The survey is fetched again on each data request rather than being cached.
            SurveyEmployee s = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
            return s.GetCompletedStatusTable(examType);
            }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = dgItemList_DataSource();
            // The completion table must contain an ID column, because it becomes the grid's key
            // field.
            grid.DataKeyField = "ID";
        }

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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

            this.CancleBtn.Text = HRResource.GetResource("关闭", "009036040859");

        }

        #endregion
    }
}
