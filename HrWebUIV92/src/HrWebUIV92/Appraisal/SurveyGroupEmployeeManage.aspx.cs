/*
 * Manages the members of one survey sample group: it lists them, adds picked ids and deletes
 * selected rows. The ExamType query value, kept in ViewState, chooses the mode on every request:
 * "1" uses dgItemList1 with organization units, and anything else uses dgItemList with employees.
 * SolutionId, ProcessId and SurveyGroupId also come from the query string and are carried in
 * ViewState. Both grids share one GetDataSource handler, which reads the active grid's search
 * keyword and queries SurveyGroupEmployee by SurveyGroupId. The add and delete handlers change the
 * group and then rebind the active grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.Appraisal
{
    public class SurveyGroupEmployeeManage : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectItemIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmployeeIds;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbAddEmployee;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected EmployeeCollection _excludeEmployees;

        /// <summary>
        /// Stored as a Guid in ViewState and read back by parsing its string form; it is Guid.Empty
        /// when never set. ProcessId and SurveyGroupId follow the same pattern.
        /// </summary>
        protected Guid SolutionId
        {
            get { return (ViewState["SolutionID"] != null ? new Guid(ViewState["SolutionID"].ToString()) : Guid.Empty); }
            set { ViewState["SolutionID"] = value; }
        }

        protected Guid ProcessId
        {
            get { return (ViewState["ProcessId"] != null ? new Guid(ViewState["ProcessId"].ToString()) : Guid.Empty); }
            set { ViewState["ProcessId"] = value; }
        }

        //抽样群体id
        protected Guid SurveyGroupId
        {
            // Every data call here uses this id, so a page opened without groupId works against
            // Guid.Empty.
            get { return (ViewState["SurveyGroupId"] != null ? new Guid(ViewState["SurveyGroupId"].ToString()) : Guid.Empty); }
            set { ViewState["SurveyGroupId"] = value; }
        }

        /// <summary>
        /// 初始化Grid列的属性
        /// </summary>
        private void InitialGrid()
        {
            this.dgItemList.AutoSort = true;
            this.dgItemList.ShowSearchTextBox = true;
            this.dgItemList1.AutoSort = true;
            this.dgItemList1.ShowSearchTextBox = true;
            // ExamType is read without a null check, so InitialGrid must run after Page_Load has
            // stored it.
            if (ViewState["ExamType"].ToString() == "1")
            {
                this.dgItemList1.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040833");
                this.dgItemList1.Columns[1].SortExpression = "UName";
            }
            else
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009036039570");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039567");
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("职员姓名", "009036042036");
                this.dgItemList.Columns[1].SortExpression = "UName";
                this.dgItemList.Columns[2].SortExpression = "PName";
                this.dgItemList.Columns[3].SortExpression = "EName";
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // A missing ExamType parameter makes Trim throw. After the first request the value
                // survives only through ViewState.
                this.ViewState["ExamType"] = Request["ExamType"].Trim();
                InitialGrid();
                // Each id parameter is optional: an absent or empty one leaves Guid.Empty, and
                // text that is not a Guid throws.
                if (Request["solutionId"] != null && Request["solutionId"] != string.Empty)
                {
                    SolutionId = new Guid(Request["solutionId"]);
                }
                if (Request["processId"] != null && Request["processId"] != string.Empty)
                {
                    ProcessId = new Guid(Request["processId"]);
                }

                if (Request["groupId"] != null && Request["groupId"] != string.Empty)
                {
                    SurveyGroupId = new Guid(Request["groupId"]);
                }
                if (ViewState["ExamType"].ToString() == "1")
                {
                    dgItemList1.DataBind();
                }
                else
                {
                    dgItemList.DataBind();
                }
                
            }
        }

        protected DataTable GetDatasource(string keyword)
        {
            DataTable dt;
            if (ViewState["ExamType"].ToString() == "1")
            { //绩效 
                dt = SurveyGroupEmployee.GetUnitBySolutionSurveyGroup(SurveyGroupId, keyword);
            }
            else
            { //评价
                dt = SurveyGroupEmployee.GetEmployeeBySolutionSurveyGroup(SurveyGroupId, keyword);
            }
            return dt;
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            string keyword;
            if (ViewState["ExamType"].ToString() == "1")
            {
                // Single quotes are doubled, so a'b becomes a''b, before the keyword reaches the
                // query methods. An empty keyword passes through as an empty string.
                keyword = this.dgItemList1.SearchKeyword.Length == 0 ? "" : this.dgItemList1.SearchKeyword.Replace("'", "''");
                this.dgItemList1.DataSource = this.GetDatasource(keyword);
                // Both modes key rows on the Id column.
                this.dgItemList1.DataKeyField = "Id";
            }
            else
            {
                keyword = this.dgItemList.SearchKeyword.Length == 0 ? "" : this.dgItemList.SearchKeyword.Replace("'", "''");
                this.dgItemList.DataSource = this.GetDatasource(keyword);
                this.dgItemList.DataKeyField = "Id";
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
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbAddEmployee.Click += new System.EventHandler(this.lbAddEmployee_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.dgItemList1.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// 添加抽样群体员工
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbAddEmployee_Click(object sender, System.EventArgs e)
        {
            // Any exception, including one from a malformed id, ends the handler silently in the
            // empty catch. Ids added before the failure stay added, and the grid is not rebound.
            try
            {
                string empids = hdEmployeeIds.Value;

                string[] ids = empids.Split(new char[] { ',' });
                // The loop stops before the last piece, so hdEmployeeIds is read as a
                // comma-terminated list. For example, "x,y," splits into x, y and an empty piece,
                // and only x and y are added.
                for (int i = 0; i < ids.Length-1; i++)
                {
                    string id = ids[i].Trim();
                    if (id != "")
                    {
                        // ExamType is converted to an int for each added id and stored with the
                        // group id.
                        SurveyGroupEmployee.AddSurveyGroupEmployee(SurveyGroupId, new Guid(id), Convert.ToInt32(ViewState["ExamType"].ToString()));

                    }
                }
                if (ViewState["ExamType"].ToString() == "1")
                {
                    dgItemList1.DataBind();
                }
                else
                {
                    dgItemList.DataBind();
                }
            }
            catch { }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbDelete_Click(object sender, System.EventArgs e)
        {
            string selectedIds = hdSelectItemIds.Value;

            // Unlike the add handler, every piece is used. An empty value, or a trailing comma,
            // yields an empty piece, and new Guid then throws; nothing catches that here.
            string[] ids = selectedIds.Split(new char[] { ',' });
            for (int i = 0; i < ids.Length; i++)
            {
                SurveyGroupEmployee.DelSurveyGroupEmployee(SurveyGroupId, new Guid(ids[i]));
            }
            // Only the grid for the current mode is rebound.
            if (ViewState["ExamType"].ToString() == "1")
            {
                dgItemList1.DataBind();
            }
            else
            {
                dgItemList.DataBind();
            }
        }

    }
}
