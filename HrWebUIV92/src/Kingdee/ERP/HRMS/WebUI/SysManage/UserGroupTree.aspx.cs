/*
 * Shows all user groups as a one-level tree under a single expanded root node, with button
 * captions localized at initialization. The tree is built only on the first request. Each child
 * node stores its group's ID in NodeData and shows the group name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
namespace Kingdee.ERP.HRMS.WebUI.SysManage
{
	/// <summary>
    /// Summary description for UserGroupTree.
	/// </summary>
    public class UserGroupTree : KDBasePage
	{

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Microsoft.Web.UI.WebControls.TreeView treeView;
    
        #region 事件方法
        private void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
            {
                InitTreeView();
            }
        }
        #endregion

        #region 一般方法
        private void InitTreeView()
        {
            // Root node with a fixed caption and folder icons; it carries no NodeData.
            Microsoft.Web.UI.WebControls.TreeNode TreeNode1 = new Microsoft.Web.UI.WebControls.TreeNode();
            TreeNode1.Expanded = true;
            TreeNode1.Text = "用户组列表";
            TreeNode1.ImageUrl = "../images/red-folder.gif";
            TreeNode1.SelectedImageUrl = "../images/red-folderopen.gif";

            //得到用户组列表
            UserGroupCollection UserGroupCollection = UserGroup.GetUserGroupList();
            foreach (UserGroup po in UserGroupCollection)
            {
                Microsoft.Web.UI.WebControls.TreeNode TreeNode2 = new Microsoft.Web.UI.WebControls.TreeNode();
                // NodeData holds the group ID in string form, while Text shows the group name.
                TreeNode2.NodeData = po.ID.ToString();
                TreeNode2.Text = po.Name;
                TreeNode2.ImageUrl = "../images/tool-newcntc.gif";
                TreeNode1.Nodes.Add(TreeNode2);
            }

            // The root is added after all children are attached, so the tree gets one top node
            // with every group beneath it.
            treeView.Nodes.Add(TreeNode1);
        }
        #endregion
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Button captions are set inside InitializeComponent, so they are localized on every
        /// request, postbacks included.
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
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
		#endregion
	}
}
