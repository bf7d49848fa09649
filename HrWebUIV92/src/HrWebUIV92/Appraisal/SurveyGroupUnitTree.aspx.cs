/*
 * Lists the performers of a survey solution in one of two grids, chosen by the ExamType request
 * value. A value of "1" shows organization units in dgItemList; any other value shows employees
 * with their unit and position in dgItemList1. First load stores ExamType and the solution id in
 * ViewState, sets grid headers and sort columns, and binds the matching grid. Each grid fills
 * itself through its GetDataSource handler, which loads the rows for SolutionId and turns the
 * typed search keyword into a row filter.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.Web.JS;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public class SurveyGroupUnitTree : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectItemIds;
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        protected System.Web.UI.WebControls.Literal ltscript;

        protected EmployeeCollection _excludeEmployees;

        //调查方案ID
        protected Guid SolutionId
        {
            // Guid.Empty until Page_Load stores a solutionId from the request; the Guid is stored
            // in ViewState and parsed back from its string form.
            get
            {
                if (ViewState["SolutionID"] != null)
                    return new Guid(ViewState["SolutionID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["SolutionID"] = value;
            }
        }

        protected Solution solution;
        /// <summary>
        /// Both grids get sorting and a search box, but only the grid matching ExamType gets
        /// localized headers and sort expressions. It reads ViewState["ExamType"], so it must run
        /// after Page_Load stores that value.
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.AutoSort = true;
            dgItemList.ShowSearchTextBox = true;

            dgItemList1.AutoSort = true;
            dgItemList1.ShowSearchTextBox = true;

            if (ViewState["ExamType"].ToString() == "1")
            {
                ((DataGrid)dgItemList).Columns[1].HeaderText = HRResource.GetResource("组织单元名称","009036040833");
               
                ((DataGrid)dgItemList).Columns[1].SortExpression = "FullName";
            }
            else
            {
                ((DataGrid)dgItemList1).Columns[1].HeaderText = HRResource.GetResource("组织单元","009036041493");
                ((DataGrid)dgItemList1).Columns[2].HeaderText = HRResource.GetResource("职位","009036041705");
                ((DataGrid)dgItemList1).Columns[3].HeaderText = HRResource.GetResource("职员姓名","009036043043");

                ((DataGrid)dgItemList1).Columns[1].SortExpression = "UName";
                ((DataGrid)dgItemList1).Columns[2].SortExpression = "PName";
                ((DataGrid)dgItemList1).Columns[3].SortExpression = "EName";
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            //绑定资源
            #region 绑定资源
            PrepareResources(typeof(SurveyGroupUnitTree));
            #endregion

            // Cleared on every request so a script from an earlier postback is not run again.
            this.ltscript.Text = "";

            if (!IsPostBack)
            {
                // Stored first because InitialGrid and the bind choice below read it from
                // ViewState.
                ViewState["ExamType"] = Request["ExamType"].Trim();

                  InitialGrid();

                // Without a solutionId the grid binds with SolutionId as Guid.Empty.
                if (Request["solutionId"] != null && Request["solutionId"].ToString() != string.Empty)
                {
                    this.SolutionId = new Guid(Request["solutionId"].ToString());
                }
                if (ViewState["ExamType"].ToString() == "1")
                {
                    dgItemList.DataBind();
                }
                else 
                {
                    dgItemList1.DataBind();
                }
            }
        }


        /// <summary>
        /// Loads the solution by SolutionId, sets the static Solution.ExamFalg to 1 and returns
        /// that solution's performer list.
        /// </summary>
        protected System.Collections.ArrayList GetDatasource()
        {
            Solution solution = Solution.GetSolution(this.SolutionId);
            Solution.ExamFalg = 1;
            return solution.PerformersList;
        }

        #region 方案examtype=1的情况下
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            string sqlWhere;

            DataTable dt = SurveyGroupEmployee.GetUnitSolutionPerformersList(SolutionId);

            KDGrid dg = (KDGrid)sender;
            // Single quotes are doubled and the keyword is wrapped as a FullName like pattern. For
            // example O'Neil becomes FullName like'%O''Neil%'.
            sqlWhere = dgItemList.SearchKeyword.Length == 0 ? "" : dgItemList.SearchKeyword.Replace("'", "''");
            sqlWhere = sqlWhere == "" ? "" : "FullName like'%" + sqlWhere + "%'";

            // The filter is kept only when rows exist; with no rows the keyword is reset to empty.
            if (dt != null && dt.Rows.Count > 0)
            {
                dgItemList.SearchKeyword = sqlWhere;
            }
            else
            {
                dgItemList.SearchKeyword = "";
            }
            dg.DataSource = dt;
            // Unit rows are keyed by UnitID.
            dg.DataKeyField = "UnitID";
        }
        #endregion

        #region 方案examtype=0的情况下
        private void dgItemList1_GetDataSource(object sender, System.EventArgs e)
        {
            string sqlWhere;

            DataTable dt = SurveyGroupEmployee.GetEmployeeBySolutionId(SolutionId);
            KDGrid dg = (KDGrid)sender;
            sqlWhere = dgItemList1.SearchKeyword.Length == 0 ? "" : dgItemList1.SearchKeyword.Replace("'", "''");
            // The same keyword is matched against employee, position and unit names joined with
            // or. For example li gives EName like'%li%' or PName like'%li%' or UName like'%li%'.
            sqlWhere = sqlWhere == "" ? "" : "EName like'%" + sqlWhere + "%' or PName like'%" + sqlWhere + "%' or UName like'%" + sqlWhere + "%'";
            if (dt != null && dt.Rows.Count > 0)
            {
                dgItemList1.SearchKeyword = sqlWhere;
            }
            else
            {
                dgItemList1.SearchKeyword = "";
            }
            dg.DataSource = dt;
            // Employee rows are keyed by the column named First.
            dg.DataKeyField = "First";
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches both GetDataSource handlers before base.OnInit, so they are
        /// in place before any grid binds.
        /// </summary>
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
            this.dgItemList1.GetDataSource += new System.EventHandler(this.dgItemList1_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

    }

}
