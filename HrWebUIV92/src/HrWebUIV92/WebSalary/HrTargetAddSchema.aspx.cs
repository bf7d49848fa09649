/*
 * Builds a three-level tree for one category. The root node is "all target types", there is one
 * node per TargetType, and under each type sit its targets. Only target leaves link to
 * HrTargetAllocatedSchemaRightList.aspx in the "ifrmright" frame, passing Target_ID and
 * Category_ID. The root and type nodes open a welcome page. The tree is built only on the first
 * request and only when the request carries a non-empty Category_ID.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
namespace HrWebUIV92.WebSalary
{
    public class HrTargetAddSchema : KDBasePage
    {
        /// <summary>
        /// Base link for target leaves. The target id is appended right after "Target_ID=".
        /// </summary>
        string _url = "HrTargetAllocatedSchemaRightList.aspx?Target_ID=";
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnAdd;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnClose;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;

        /// <summary>
        /// Category id kept in view state. It reads as Guid.Empty when nothing was stored.
        /// </summary>
        public Guid Category_ID
        {
            get
            {
                if (this.ViewState["Category_ID"] != null)
                {
                    return new Guid(this.ViewState["Category_ID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                this.ViewState["Category_ID"] = value;
            }
        }

        #region 事件处理

        private void Page_Load(object sender, System.EventArgs e)
        {
            //对资源进行准备
            PrepareResources(typeof(HrTargetAddSchema));
            if (!IsPostBack)
            {
                // If Category_ID is missing or empty, the tree is left empty.
                if (Request["Category_ID"] != null && Request["Category_ID"] != string.Empty)
                {
                    // Stored before InitTree because every leaf link embeds it.
                    Category_ID = new Guid(Request["Category_ID"]);
                    InitTree();
                }

            }

        }

        #endregion

        #region 方法处理

        private void InitTree()
        {
            ArrayList theTypes = TargetType.GetAllTargetType();

            //用来获取根目录
            Kingdee.Web.UI.WebControls.KDTreeNode rootNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
            rootNode.Text = HRResource.GetResource("所有指标类型", "009019028101");
            rootNode.Target = "ifrmright";
            rootNode.NavigateUrl = "../Public/EmpWelcome.aspx";
            rootNode.NodeData = "NonTargetNode";
            kdtreeview.Nodes.Add(rootNode);

            // For each type, AddTypeNode runs first, because LoadSubNode attaches the type's
            // targets under the node it returns.
            for (int i = 0; i < theTypes.Count; i++)
            {
                TargetType theType = (TargetType)theTypes[i];

                Kingdee.Web.UI.WebControls.KDTreeNode thisNode = AddTypeNode(rootNode, theType);

                LoadSubNode(thisNode, theType);

            }
        }

        /// <summary>
        /// Adds one leaf per row of type.GetTargetsBelongTo. A type with no rows keeps an empty
        /// branch.
        /// </summary>
        private void LoadSubNode(Kingdee.Web.UI.WebControls.KDTreeNode parentNode, TargetType type)
        {
            DataTable theAllTargetsAdd = type.GetTargetsBelongTo();
            //用来显示指定额度类型的指标列表

            for (int i = 0; i < theAllTargetsAdd.Rows.Count; i++)
            {
                // Each target is built from its DataRow so that its id and name can be read.
                Target theTarget = new Target(theAllTargetsAdd.Rows[i]);
                Kingdee.Web.UI.WebControls.KDTreeNode childNode = new Kingdee.Web.UI.WebControls.KDTreeNode();

                childNode.ID = theTarget.Target_ID.ToString();
                childNode.Text = theTarget.Name;
                childNode.Target = "ifrmright";
                childNode.NodeData = "TargetNode";
                // Example: target T in category C links to
                // "HrTargetAllocatedSchemaRightList.aspx?Target_ID=T&Category_ID=C".
                childNode.NavigateUrl = this._url + theTarget.Target_ID.ToString() + "&Category_ID=" + this.Category_ID;
                parentNode.Nodes.Add(childNode);
            }
        }

        /// <summary>
        /// Type nodes get the same "NonTargetNode" tag and welcome-page link as the root. Only
        /// leaves are tagged "TargetNode".
        /// </summary>
        private Kingdee.Web.UI.WebControls.KDTreeNode AddTypeNode(Kingdee.Web.UI.WebControls.KDTreeNode root, TargetType type)
        {
            Kingdee.Web.UI.WebControls.KDTreeNode subRoot = new Kingdee.Web.UI.WebControls.KDTreeNode();

            subRoot.ID = type.Type_ID.ToString();
            subRoot.Text = type.TypeName;
            subRoot.Target = "ifrmright";
            subRoot.NodeData = "NonTargetNode";
            subRoot.NavigateUrl = "../Public/EmpWelcome.aspx";
            root.Nodes.Add(subRoot);

            return subRoot;
        }

        #endregion


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires Load and sets the localized button text before the base Init
        /// runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #region 代码隐藏生成的代码
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存", "009019027658");
            this.btnClose.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("关闭", "009019027624");
        }
        #endregion
    }
    #endregion
}
