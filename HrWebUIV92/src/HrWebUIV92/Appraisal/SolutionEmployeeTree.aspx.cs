/*
 * For the appraisal solution whose id is in the request, the page shows the employees it covers as
 * a tree grouped by position, with a checkbox on each employee. On the first request, InitTreeView
 * runs two queries that share the same joins and filters. GetPositionList returns the distinct
 * positions, and GetEmployeeList returns the employees tagged with their position id. Both queries
 * keep employees with status 1 on their primary position in positions that are not deleted and are
 * listed as performers of the solution. Anyone on the solution's exclusion list is dropped. Each
 * position node then receives the employee rows whose PID matches it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

using Kingdee.Web.UI.WebControls;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow.Util;
using Kingdee.Erp.Base.Workflow.Resource;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 考核方案--员工树
    /// </summary>
    public class SolutionEmployeeTree : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUserSelectedItems;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSeletedItems;
        protected KDTreeView treeView;

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs 对象。</param>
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
            this.btn_sure.Text = HRResource.GetResource("确定", "009036040171");
            this.btn_cancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SolutionEmployeeTree));

            // The tree is built only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                InitTreeView();
            }
        }

        private void InitTreeView()
        {
            // Clearing first keeps nodes from the markup or an earlier build from being
            // duplicated.
            treeView.Nodes.Clear();

            KDTreeNode rootNode = new KDTreeNode();
            rootNode.Expanded = true;
            rootNode.Text = HRResource.GetResource("人员列表", "009036043698");
            rootNode.ImageUrl = "../images/red-folder.gif";

            KDTreeNode tnPos;
            KDTreeNode tnEmployee;

            DataTable dtPosition = this.GetPositionList();
            DataTable dtEmployee = GetEmployeeList();
            for (int i = 0; i < dtPosition.Rows.Count; i++)
            {
                DataRow row = dtPosition.Rows[i];
                tnPos = new KDTreeNode();
                tnPos.Expanded = true;
                tnPos.Text = row["PName"].ToString();

                DataRow[] Emrow;
                // Employees are matched to the position by comparing PID as text in a DataTable
                // filter. Since both queries share joins and filters, each listed position
                // normally has matching rows.
                Emrow = dtEmployee.Select("PID='" + (row["PID"].ToString()) + "'");
                foreach (DataRow employeeRow in Emrow)
                {
                    tnEmployee = new KDTreeNode();
                    // Both ID and NodeData hold the employee id, and only employee nodes get
                    // checkboxes. The root and position nodes are plain grouping nodes.
                    tnEmployee.ID = employeeRow["EmID"].ToString();
                    tnEmployee.NodeData = employeeRow["EmID"].ToString();
                    tnEmployee.Text = employeeRow["EmName"].ToString();
                    tnEmployee.CheckBox = true;
                    tnEmployee.ImageUrl = "../images/icon-contact-dl.gif";

                    tnPos.Nodes.Add(tnEmployee);
                }
                rootNode.Nodes.Add(tnPos);
            }
            this.treeView.Nodes.Add(rootNode);
            // Three levels cover the root, position and employee nodes.
            this.treeView.ExpandLevel = 3;
        }

        /// <summary>
        /// 获取员工的信息
        /// </summary>
        /// <returns></returns>
        private DataTable GetEmployeeList()
        {
            string sql;
            DataTable dtReturn;
            // id must be a Guid. It is passed twice because the query has two ? placeholders, one
            // in the exclusion subquery and one in the F.Id filter, and these are bound by
            // position.
            Guid solution_Id = new Guid(this.Request["id"]);
            // Rows come ordered by position code. The tree groups them by PID, so this order only
            // decides the order of employees within one position.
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
							And F.Id = ? 
							Order by D.Code";

            DbUtils.RunSelectCommand(sql, out dtReturn, DbUtils.MakeGuidInParam("", solution_Id), DbUtils.MakeGuidInParam("", solution_Id));
            return dtReturn;
        }


        /// <summary>
        /// 获取考核方案中参与的组织单元
        /// </summary>
        /// <returns></returns>
        private DataTable GetPositionList()
        {
            string sql;
            DataTable dtReturn;
            Guid solution_Id = new Guid(this.Request["id"]);
            // Same joins and filters as GetEmployeeList, reduced to distinct positions. The order
            // of position nodes in the tree follows D.ID, then D.Name.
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
							And F.Id = ? 
							Order by D.ID, D.Name";

            DbUtils.RunSelectCommand(sql, out dtReturn, DbUtils.MakeGuidInParam("", solution_Id), DbUtils.MakeGuidInParam("", solution_Id));
            return dtReturn;
        }
    }
}
