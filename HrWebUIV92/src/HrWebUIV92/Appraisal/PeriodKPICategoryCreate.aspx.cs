/*
 * Popup page that builds a checkbox tree of KPI categories and requires a groupId in the query
 * string. Page_Load validates groupId, loads the whole category table in one call and passes it to
 * Init_TreeView. Init_TreeView places a fixed root above every level-1 category and descends
 * through AddSubNode, which attaches children by matching parentId. Any category that has children
 * is disabled, so only leaf categories stay enabled. There is no IsPostBack check, so the tree is
 * rebuilt on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 绩效指类型选择
    /// </summary>
    public class PeriodKPICategoryCreate : KDBasePage
    {

        protected KDTreeView kdtreeview;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        private System.Guid _groupId;
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodKPICategoryCreate));
            // An empty value or the literal text "null" is rejected: the script literal raises an
            // alert, closes the window, and the tree is never built. A value that is not a Guid
            // throws FormatException.
            if (Request.QueryString["groupId"] != "null" && Request.QueryString["groupId"] != "")
            {
                this._groupId = new Guid(Request.QueryString["groupId"]);
            }
            else
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 未传入合适的参数! ", "009036043063") + "');window.close();";
                return;
            }

            // Returns all categories at once. The tree builder then filters this table in memory
            // on its flevel and parentId columns.
            DataTable dt = KPICategory.DataTableList();

            Init_TreeView(dt);

        }

        /// <summary>
        /// 初始化树
        /// </summary>
        /// <param name="dt"></param>
        private void Init_TreeView(DataTable dt)
        {
            //一级
            DataRow[] rows = dt.Select(" flevel = 1 ");
            // The root has no ID and no checkbox; it only groups the level-1 categories.
            KDTreeNode tn1 = new KDTreeNode();
            tn1.Text = HRResource.GetResource("绩效指标类型", "009036042248");
            this.kdtreeview.Nodes.Add(tn1);
            for (int i = 0; i < rows.Length; i++)
            {
                KDTreeNode tn2 = new KDTreeNode();
                tn2.ID = rows[i]["id"].ToString();
                tn2.Text = rows[i]["name"].ToString();
                tn2.CheckBox = true;
                tn1.Nodes.Add(tn2);

                // Each level-1 category is expanded depth-first, and recursion stops at a category
                // with no rows naming it as parent.
                AddSubNode(dt, tn2, rows[i]["id"].ToString());
            }
        }

        private void AddSubNode(DataTable dt, KDTreeNode parentNode, string parentId)
        {
            // parentId is compared as quoted text inside the filter expression, so both columns
            // must hold ids in the same string form.
            DataRow[] rows = dt.Select(" parentId = '" + parentId + "'");
            if (rows.Length > 0)
            {
                // A category with children becomes a disabled node, so only leaves remain
                // selectable. For example, if A has children B and C, A is greyed out while B and
                // C can be checked.
                parentNode.Enabled = false;
            }

            for (int i = 0; i < rows.Length; i++)
            {
                KDTreeNode tn = new KDTreeNode();
                tn.ID = rows[i]["id"].ToString();
                tn.Text = rows[i]["name"].ToString();
                tn.CheckBox = true;
                parentNode.Nodes.Add(tn);

                AddSubNode(dt, tn, rows[i]["id"].ToString());
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs 对象。</param>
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
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036040171");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
        }


    }
}
