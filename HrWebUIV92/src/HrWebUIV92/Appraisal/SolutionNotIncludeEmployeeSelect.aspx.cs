/*
 * Builds a tree of employees who can be excluded from an appraisal solution. Two queries share the
 * same joins and filters: active employees in primary positions that are performer positions of
 * the solution given by the "id" request value, minus anyone already on its exclusion list. An
 * optional filter compares the end of probation (enter date plus probation months) with a date,
 * using the operator in ddlCompare and the date in restric_from. InitTreeView puts position nodes
 * under a root and each position's employees under them. It runs on first load and again when
 * lbSelect is clicked, so filter changes take effect on the rebuild.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Microsoft.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// SolutionNotIncludeEmployeeSelect 的摘要说明。
    /// </summary>
    public class SolutionNotIncludeEmployeeSelect : KDBasePage
    {
        protected KDErpButton imgBtnSelect;
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUserSelectedItems;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSeletedItems;
        protected Kingdee.Web.UI.WebControls.KDTreeView treeView;
        protected System.Web.UI.WebControls.DropDownList ddlCompare;
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        protected System.Web.UI.HtmlControls.HtmlInputHidden restric_from;
        protected Solution solution;
  

        #region 页面变量
        #endregion

        #region 页面属性
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SolutionNotIncludeEmployeeSelect));

            if (!IsPostBack)
            {
                // An empty date fails to parse, so the first build runs without the date filter.
                restric_from.Value = "";

                Init_DDLCompare();                  //初始化比较下拉框

                InitTreeView();    //初始化组织机构树,此方法中绑定列表
            }
        }

        /// <summary>
        /// 初始化比较下拉框
        /// </summary>
        private void Init_DDLCompare()
        {
            ddlCompare.Items.Clear();
            // The blank first item at index 0 means "no filter"; both queries add the condition
            // only when SelectedIndex is above 0.
            ddlCompare.Items.Add(new System.Web.UI.WebControls.ListItem(""));
            ddlCompare.Items.Add(new System.Web.UI.WebControls.ListItem("<="));
            ddlCompare.Items.Add(new System.Web.UI.WebControls.ListItem("<"));
            ddlCompare.Items.Add(new System.Web.UI.WebControls.ListItem(">="));
            ddlCompare.Items.Add(new System.Web.UI.WebControls.ListItem(">"));
            ddlCompare.Items.Add(new System.Web.UI.WebControls.ListItem("="));
            ddlCompare.SelectedIndex = 0;
        }

        /// <summary>
        /// 初始化组织机构树
        /// </summary>
        private void InitTreeView()
        {
            // The tree is cleared first because lbSelect rebuilds it on postback, which would
            // otherwise duplicate nodes.
            treeView.Nodes.Clear();

            // 1. 创建根节点（人员列表）
            KDTreeNode rootNode = new KDTreeNode();
            rootNode.Expanded = true;
            rootNode.Text = HRResource.GetResource("人员列表", "009036043698");
            rootNode.ImageUrl = "../images/red-folder.gif";

            // 2. 创建职位节点
            KDTreeNode posiNode;

            // 3. 获取当前考核方案下的所有职位列表
            DataTable dtPosition = GetPositionList();

            // 4. 获取不在当前考核方案中的职位人员列表
            DataTable dtEmployee = GetEmployeeList();

            // 5. 循环创建职位节点
            DataRow dr;
            DataRow[] drs;
            KDTreeNode empNode;
            // Both queries share the same joins and filters, so every position returned has at
            // least one employee row to hang under it.
            for (int i = 0; i < dtPosition.Rows.Count; i++)
            {
                dr = dtPosition.Rows[i];
                posiNode = new KDTreeNode();
                posiNode.Expanded = true;
                posiNode.Text = dr["PName"].ToString();
                // Filters the employee table in memory by the position's PID.
                drs = dtEmployee.Select("PID='" + dr["PID"].ToString() + "'");
                foreach (DataRow d in drs)
                {
                    empNode = new KDTreeNode();
                    // The employee ID goes into both ID and NodeData of each checkable leaf.
                    empNode.ID = d["EmID"].ToString();
                    empNode.NodeData = d["EmID"].ToString();
                    empNode.Text = d["EmName"].ToString();
                    empNode.CheckBox = true;
                    empNode.ImageUrl = "../images/icon-contact-dl.gif";
                    posiNode.Nodes.Add(empNode);
                }
                rootNode.Nodes.Add(posiNode);
            }
            treeView.Nodes.Add(rootNode);
            // Expands three levels: root, positions and employees.
            treeView.ExpandLevel = 3;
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
            this.lbSelect.Click += new System.EventHandler(this.lbSelect_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSelect.Text = HRResource.GetResource("确定", "009036040171");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");

        }
        #endregion

        #region 练习部分1 界面事件
        #endregion

        #region 按钮事件
        private void lbSelect_Click(object sender, System.EventArgs e)
        {
            // Rebuilding runs both queries again with the current operator and date.
            InitTreeView();                             //info:重新绑定组织机构树
        }
        #endregion

        #region 练习部分2 获取数据

        private DataTable GetEmployeeList()
        {
            string sql;
            DataTable table;
            // A missing or malformed "id" request value makes the Guid constructor throw.
            Guid solutionId = new Guid(Request["id"]);
            String condition;
            DateTime restricDate;
            // The filter applies only when an operator is chosen and the text parses as a date;
            // for ">=" it adds "And DateADD(Month,A.ProbationTerm,A.EnterDate) >= '<date as
            // yyyyMMdd HH:mm:ss>'".
            if (ddlCompare.SelectedIndex > 0 && DateTime.TryParse(restric_from.Value, out restricDate))
            {
                condition = "And DateADD(Month,A.ProbationTerm,A.EnterDate) " + ddlCompare.SelectedItem.Value + "'" + restricDate.ToString("yyyyMMdd HH:mm:ss") + "' ";
            }
            else
            {
                condition = " ";
            }
                     // The left join plus "G.employee_id IS NULL" keeps only employees not yet on
                     // the exclusion list; results are ordered by position code.
                     sql = @"Select B.EM_ID AS EmID, B.Name AS EmName, D.ID AS PID, D.Name AS PName 
							From HM_Em_WorkInfo A 
							Inner Join HM_Employees B On B.Em_ID = A.EM_ID
							Inner Join ORG_Position_Employee C On C.EmID = B.EM_ID
							Inner Join ORG_Position D On D.ID = C.PositionID
							Inner Join AP_Solution_Performers E On E.position_id = D.ID
							Inner Join AP_Solutions F On F.ID = E.solution_id
							Left outer Join (Select employee_id From AP_Solution_NotIncludeEmpList Where solution_id = ? ) G On G.employee_id = B.EM_ID
							Where B.Status = 1
							And C.IsPrimary = 1
							And D.IsDelete = 0
							And G.employee_id IS NULL
							And F.Id = ? " + condition +
                            @"Order by D.Code";

             // Parameters bind by position: the first fills the exclusion subquery's solution_id
             // and the second F.Id, both with the same solution.
             DbUtils.RunSelectCommand(sql, out table,
                    DbUtils.MakeGuidInParam("", solutionId),
                    DbUtils.MakeGuidInParam("", solutionId));
            return table;
        }

        private DataTable GetPositionList()
        {
            string sql;
            DataTable table;
            Guid solutionId = new Guid(Request["id"]);
            string condition;
            DateTime restricDate;
            if (ddlCompare.SelectedIndex > 0 && DateTime.TryParse(restric_from.Value, out restricDate))
            {
                condition = "And DateADD(Month,A.ProbationTerm,A.EnterDate) " + ddlCompare.SelectedItem.Value + "'" + restricDate.ToString("yyyyMMdd HH:mm:ss") + "' ";
            }
            else
            {
                condition = " ";
            }
            // DISTINCT leaves one row per position; unlike the employee query, this one orders by
            // position ID.
            sql = @"Select Distinct D.ID AS PID, D.Name AS PName 
							From HM_Em_WorkInfo A 
							Inner Join HM_Employees B On B.Em_ID = A.EM_ID
							Inner Join ORG_Position_Employee C On C.EmID = B.EM_ID
							Inner Join ORG_Position D On D.ID = C.PositionID
							Inner Join AP_Solution_Performers E On E.position_id = D.ID
							Inner Join AP_Solutions F On F.ID = E.solution_id
							Left outer Join (Select employee_id From AP_Solution_NotIncludeEmpList Where solution_id = ? ) G On G.employee_id = B.EM_ID
							Where B.Status = 1
							And C.IsPrimary = 1
							And D.IsDelete = 0
							And G.employee_id IS NULL
							And F.Id = ? " + condition +
                            @"Order by D.ID, D.Name";

            // Same two positional parameters as the employee query, both bound to the solution ID.
            DbUtils.RunSelectCommand(sql, out table,
                   DbUtils.MakeGuidInParam("", solutionId),
                   DbUtils.MakeGuidInParam("", solutionId));
            return table;
        }
        #endregion

        #region 练习部分3 辅助方法
        #endregion
    }
}
