/*
 * Builds a tree of KPI categories to pick from, on every load including postbacks, out of the flat
 * table that KPICategory.DataTableList returns. A fixed root node holds the level-1 categories.
 * AddSubNode attaches each row under the node whose id equals the row's parentId and recurses down
 * the hierarchy. Each node carries the category id as its ID and the leaf flag and code as
 * NodeData, so client code can tell leaves from branches and read the code.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.Web.Utils;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public class ObjectiveRefCategoryTree : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.Literal ltscript;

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
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定","009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消","009036039579");
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ObjectiveRefCategoryTree));
            DataTable dt = KPICategory.DataTableList();
            Init_TreeView(dt);
        }
        /// <summary>
        /// 初始化树
        /// </summary>
        /// <param name="dt"></param>
        private void Init_TreeView(DataTable dt)
        {
            // Only rows with flevel 1 hang directly under the root; deeper rows are reached
            // through parentId, so a row whose parent is absent from the table never appears.
            DataRow[] dr = dt.Select(" flevel = 1 ");
            // The root has no ID or NodeData and only shows the translated label.
            KDTreeNode newNode = new KDTreeNode();
            newNode.Text = HRResource.GetResource("绩效指标类型", "009036042248");
            this.kdtreeview.Nodes.Add(newNode);
            for (int i = 0; i < dr.Length; i++)
            {
                KDTreeNode newSubNode = new KDTreeNode();
                newSubNode.ID = dr[i]["id"].ToString();
                newSubNode.Text = dr[i]["name"].ToString();
                // The leaf flag and code are joined with "~" into one string, in that order.
                newSubNode.NodeData = dr[i]["leafFlag"].ToString()+"~"+dr[i]["Code"].ToString();
                                newNode.Nodes.Add(newSubNode);
                AddSubNode(dt, newSubNode, dr[i]["id"].ToString());
            }
        }
        private void AddSubNode(DataTable dt, KDTreeNode parentNode, string parentId)
        {
            // Selects the direct children of parentId, quoted as a string in the DataTable filter.
            // Each child is added and then expanded depth-first before its next sibling.
            DataRow[] dr = dt.Select(" parentId = '" + parentId + "'");
            for (int i = 0; i < dr.Length; i++)
            {
                KDTreeNode newSubNode = new KDTreeNode();
                newSubNode.ID = dr[i]["id"].ToString();
                newSubNode.Text = dr[i]["name"].ToString();
                newSubNode.NodeData = dr[i]["leafFlag"].ToString() + "~" + dr[i]["Code"].ToString();
                parentNode.Nodes.Add(newSubNode);
                AddSubNode(dt, newSubNode, dr[i]["id"].ToString());
            }
        }

        /// <summary>
        /// 刷新树前的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbRefresh_Click(object sender, System.EventArgs e)
        {

        }

    }
}
