/*
 * Shows every indicator allocation scheme as a child node under one root node, and lets the user
 * delete a scheme or change its release status. Page_Load fills the tree only on the first
 * request. The delete and release buttons act on the scheme whose Guid the client has put in
 * txtCategoryID, and the release button also reads txtReleaseStatus. Both handlers change the data
 * first and then rebuild the whole tree.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.HR.Base;
using Kingdee.HR.Base.Service;
using Kingdee.BOS;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.WebSalary
{
    /// <summary>
    /// Left-hand tree of indicator allocation schemes; clicking a node opens its detail in the
    /// "frmright" frame.
    /// </summary>
    public class HrTargetAssLeftTree : KDBasePage
    {
        #region Member

        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected System.Web.UI.WebControls.LinkButton lbDeleteCategory;
        protected System.Web.UI.WebControls.LinkButton lbReleaseStatus;
        /// <summary>
        /// Holds the selected scheme's Guid as text. Both handlers parse it with new Guid, so an
        /// empty or malformed value throws before anything is deleted or saved.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCategoryID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtReleaseStatus;

        /// <summary>
        /// Each node's ID is appended to this prefix to build its detail URL.
        /// </summary>
        private string _url = "HrTargetInfo.aspx?Category_ID=";

        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrTargetAssLeftTree));
            // On postbacks the tree is not rebuilt here. The event handlers rebuild it themselves
            // after changing the data.
            if (!IsPostBack)
                LoadKDTree();  
        }

        #region load
        private void LoadKDTree()
        {


            // A null list leaves a tree that holds only the root node.
            ArrayList categoryList = TargetCategory.GetAllCategory();

            // Clearing first stops each rebuild after a delete or release change from adding
            // duplicate nodes.
            kdtreeview.Nodes.Clear();

            // 初始化节点
            KDTreeNode rootNode = new KDTreeNode();
            rootNode.Text = HRResource.GetResource("所有指标项分配方案","009019028123");
            rootNode.Target = "frmright";
            rootNode.NavigateUrl = "../Public/EmpWelcome.aspx";

            // 添加一个ND数据标记
            rootNode.NodeData = "NonCategoryNode";
            kdtreeview.Nodes.Add(rootNode);


            // 添加节点
            if (categoryList != null)
            {
                for (int i = 0; i < categoryList.Count; i++)
                {

                    // Each element is cast to TargetCategory, so an element of any other type
                    // throws InvalidCastException.
                    TargetCategory category = (TargetCategory)categoryList[i];
                    KDTreeNode node = new KDTreeNode();


                    node.ID = category.Category_ID.ToString();
                    node.Target = "frmright";
                    // Example: a scheme whose ID is a Guid g navigates to
                    // "HrTargetInfo.aspx?Category_ID=" followed by g.
                    node.NavigateUrl = _url + node.ID;


                    // 添加一个CD数据标记
                    node.NodeData = "CategoryNode";
                   
                    node.Text = category.CategoryName;

                   

                    // Schemes are added flat under the root, in list order, with no deeper
                    // nesting.
                    rootNode.Nodes.Add(node);
                }

            }

        }
        #endregion




        #region Event

        /// <summary>
        /// Deletes the scheme named in txtCategoryID, then reloads the tree so the removed node
        /// disappears.
        /// </summary>
        private void DeleteCategory(object sender, System.EventArgs e)
        {


            //删除方案
            TargetCategory.DeleteCategory(new Guid(txtCategoryID.Value.ToString()));

            //重新绑定树
            LoadKDTree();

        }



        private void ChangeReleaseStatus(object sender, System.EventArgs e)
        {



            TargetCategory vTargetCategory = new TargetCategory(new Guid(txtCategoryID.Value));
            // Only "1" releases; any other integer unreleases, and a non-numeric value throws.
            if (int.Parse(txtReleaseStatus.Value) == 1)
            {

                vTargetCategory.Release();

            }
            else
            {
                vTargetCategory.UnRelease();

            }

            // Release and UnRelease only change the object, so Save is what stores the new status.
            vTargetCategory.Save();


            //重新绑定树
            LoadKDTree();

        }

        #endregion






        #region Web 窗体设计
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
            this.lbDeleteCategory.Click += new System.EventHandler(this.DeleteCategory);
            this.lbReleaseStatus.Click += new System.EventHandler(this.ChangeReleaseStatus);
        }
        #endregion
    }
}
