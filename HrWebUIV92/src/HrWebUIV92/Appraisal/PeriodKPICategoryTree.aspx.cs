/*
 * Builds a tree of the performance indicator categories in one group for an appraisal period. Each
 * node opens the KPI creation page in the frmright frame, with the period, group and category ids
 * in the link. The first request must carry periodId and groupid. Otherwise, or when the group has
 * no categories, a script in ltscript shows an alert and closes the window. The tree is built on
 * every request that gets past these checks, postbacks included, because building sits outside the
 * IsPostBack block and uses PeriodId from ViewState.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// PeriodKPICategoryTree 的摘要说明。
    /// </summary>
    public class PeriodKPICategoryTree : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        /// <summary>
        /// Reads ViewState with no null check, so it needs the first request to have stored the
        /// period.
        /// </summary>
        protected Guid PeriodId
        {
            get
            {

                return new Guid(this.ViewState["PeriodId"].ToString());
            }
            set
            {
                this.ViewState["PeriodId"] = value;
            }
        }

        /// <summary>
        /// Read from the request each time rather than from ViewState; Guid.Empty when groupid is
        /// missing or empty.
        /// </summary>
        protected Guid GroupId
        {
            get
            {
                if (Request["groupid"] != null && Request["groupid"].Length > 0)
                {
                    return new Guid(Request["groupid"]);
                }
                return Guid.Empty;
            }
        }
        /// <summary>
        /// Replaced by the KPI creation link before any node is built.
        /// </summary>
        private string _url = "PeriodKPICategoryCreate.aspx?categoryId=";

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PeriodKPICategoryTree));

            if (!IsPostBack)
            {
                if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != string.Empty && GroupId != Guid.Empty)
                {
                    this.PeriodId = new Guid(Request.QueryString["periodId"]);
                }
                else
                {
                    // On missing parameters the method returns before any tree is built, and the
                    // script closes the window.
                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 未传入合适的参数! ", "009036043063") + "');window.close();";
                    return;
                }
            }
            // Each node link is this prefix plus a category id, e.g.
            // "...&groupId=<group>&categoryId=<category>".
            _url = "PeriodKPICreate.aspx?from=periodRefTree&periodID=" + this.PeriodId + "&groupId=" + GroupId + "&categoryId=";

            // 取出所有的绩效指标类别
            DataTable dt = PeriodKPICategory.DataTableListInGroup(GroupId);
            // An empty group leaves nothing to pick, so the user is told to bring in indicator
            // types first and the window closes.
            if (dt == null || dt.Rows.Count < 1)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 请先引入指标类型再添加绩效目标! ", "009036043082") + "');window.close();";
                return;
            }
            Init_TreeView(dt);
        }

        private void Init_TreeView(DataTable dt)
        {
            // Top-level categories are those with flevel 1; they hang under a fixed root node that
            // has no link.
            DataRow[] rootRows = dt.Select(" flevel = 1 ");

            KDTreeNode rootNode = new KDTreeNode();
            rootNode.Text = HRResource.GetResource("绩效指标类型", "009036042248");
            this.kdtreeview.Nodes.Add(rootNode);

            for (int i = 0; i < rootRows.Length; i++)
            {
                KDTreeNode node = new KDTreeNode();
                node.ID = rootRows[i]["id"].ToString();
                node.Text = rootRows[i]["name"].ToString();
                // Only top-level nodes get NodeData, "1" when the category has children by a
                // separate KPICategory lookup and "0" otherwise, while the children shown come
                // from dt itself.
                if (KPICategory.IsExistChildCategory(new Guid(rootRows[i]["id"].ToString())))
                {
                    node.NodeData = "1";
                }
                else
                {
                    node.NodeData = "0";
                }

                node.Target = "frmright";
                node.NavigateUrl = _url + rootRows[i]["id"].ToString();
                rootNode.Nodes.Add(node);

                AddSubNode(dt, node, rootRows[i]["id"].ToString());
            }
        }

        private void AddSubNode(DataTable dt, KDTreeNode parentNode, string parentId)
        {
            // Depth-first: each child of parentId is added, then its own children, until a
            // category has none.
            DataRow[] subRows = dt.Select(" parentId = '" + parentId + "'");
            for (int i = 0; i < subRows.Length; i++)
            {
                KDTreeNode node = new KDTreeNode();
                node.ID = subRows[i]["id"].ToString();
                node.Text = subRows[i]["name"].ToString();
                node.Target = "frmright";
                node.NavigateUrl = _url + subRows[i]["id"].ToString();
                parentNode.Nodes.Add(node);

                AddSubNode(dt, node, subRows[i]["id"].ToString());
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are wired by InitializeComponent before base.OnInit, so Page_Load is
            // attached before Load fires.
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
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion



        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
        }
    }
}
