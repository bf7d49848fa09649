/*
 * Shows the salary category hierarchy as a tree whose nodes open SalaryCategory.aspx for the
 * chosen category in the "frmright" frame. On first load only, Page_Load calls CheckDog("epa") and
 * checks permission, redirecting to an error page if either fails. It then calls InitPage, which
 * fetches all categories once. InitPage creates the level-1 nodes, and AddNodes recursively
 * attaches children by filtering that same in-memory table on code prefix and next level.
 */
using System;
using System.Data;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;

namespace Kingdee.HR_SLWeb.SLSystem
{
    public class SalaryCategoryFrm : KDBasePage
    {
        protected KDTreeView treeview;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(SalaryCategoryFrm));
            MyBanner1.text = HRResource.GetResource("薪酬项目设置", "009024037254");//薪酬项目
            // Nothing is built on postbacks; the checks and the tree setup run only on the first
            // request.
            if (!IsPostBack)
            {
                Guid permissionItemID = new Guid("66dd54d9-7652-4b1d-a9b3-a417a2cded80");
                try
                {
                    // Any exception from this call sends the user to the error page and stops
                    // loading the page.
                    SystemManager.LoginLib.CheckDog("epa");
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                if (!WebUtils.ValidatePermission(permissionItemID))
                {
                    //您没有操作此项功能的权限或者范围，发送到错误页面
                    String strErr = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    strErr += Server.UrlEncode(HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037258"));
                    Response.Redirect(strErr);
                    return;
                }
                InitPage();
            }
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void InitPage()
        {
            // The table is fetched once, and every recursive AddNodes call filters this same table
            // in memory.
            DataTable initCategoryData = ((SalaryItem)SLBF.Instance.GetTypeObject(typeof(SalaryItem))).GetSalaryCategories();
            DataRow[] drs = initCategoryData.Select("FLevel = 1");
            foreach (DataRow dr in drs)
            {
                KDTreeNode tn = new KDTreeNode();
                tn.ID = dr["FID"].ToString();
                tn.Text = dr["FCode"].ToString() + " (" + dr["FName"].ToString() + ")";
                tn.NavigateUrl = "SalaryCategory.aspx?CategoryID=" + dr["FID"].ToString();
                tn.Target = "frmright";
                // Only the top-level nodes are set to expanded.
                tn.Expanded = true;
                tn.NodeData = dr["FRemark"].ToString();
                tn.ImageUrl = "../images/tree-folder.gif";
                // The (int) cast unboxes FLevel, so the column must hold Int32 values or an
                // InvalidCastException is thrown.
                AddNodes(tn, new Guid(dr["FID"].ToString()), (int)dr["FLevel"], dr["FCode"].ToString(), initCategoryData);
                treeview.Nodes.Add(tn);
            }
        }

        private void AddNodes(KDTreeNode treeNode, Guid parentID, int iLevel, string strFCode,DataTable initCategoryData)
        {
            //根据节点树ParentID添加节点树根节点
            KDTreeNode tree;
            //循环从数据库中返回的DataRow，通过iLevel来控制递归
            int tipsCounter = iLevel + 1;
            //取出子节点
            DataTable initCategoryDataA = initCategoryData;
            // Children are rows whose code starts with the parent's code and whose level is one
            // deeper. For example, a parent "01" at level 1 picks "0101" at level 2. The level is
            // passed as a string literal that the filter expression converts for comparison.
            DataRow[] drs = initCategoryDataA.Select("FCode like '" + strFCode + "%' and FLevel = '" + tipsCounter.ToString() + "'");
            foreach (DataRow dr in drs)
            {
                tree = new KDTreeNode();
                tree.ID = dr["FID"].ToString();
                tree.Text = dr["FCode"].ToString() + " (" + dr["FName"].ToString() + ")";
                tree.NavigateUrl = "SalaryCategory.aspx?CategoryID=" + dr["FID"].ToString();
                tree.Target = "frmright";
                tree.NodeData = dr["FRemark"].ToString();
                treeNode.Nodes.Add(tree);
                //每找到一个根节点，就添加一个KDTreeNode，并递归查找此根节点下的子节点。
                AddNodes(tree, new Guid(dr["FID"].ToString()), tipsCounter, dr["FCode"].ToString(),initCategoryData);
            }
        }
    }
}
