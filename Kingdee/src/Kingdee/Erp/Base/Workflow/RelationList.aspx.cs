/*
 * Shows a one-level relation tree. ParticipantUtils.GetRelationList returns a table for the
 * "examtype" query value, and each row becomes a child under a single expanded root. Each node
 * carries the row's Value in NodeData and a name chosen by the page culture. The OK and Cancel
 * captions come from resources during OnInit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.KeySetting;
using Kingdee.ERP.HRMS.BusinessFacade.HInter;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 关系列表
    /// </summary>
    public class RelationList : KDBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUserSelectedItems;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSeletedItems;
        protected Microsoft.Web.UI.WebControls.TreeView treeView;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        #region Events

        /// <summary>
        /// 页面载入并绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(RelationList),true);
            if (!IsPostBack)
            {
                InitTreeView();
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// 绑定树形视图
        /// </summary>
        private void InitTreeView()
        {
            // A missing or empty "examtype" means 0. Any other value goes through int.Parse, so a
            // non-numeric value throws. The using block disposes the table once the tree is built.
            using (DataTable dt = ParticipantUtils.GetRelationList(Request["examtype"] != null && "" != Request["examtype"] ? int.Parse(Request["examtype"]) : 0))
            {
                Microsoft.Web.UI.WebControls.TreeNode rootNode = new Microsoft.Web.UI.WebControls.TreeNode();
                rootNode.Expanded = true;
                rootNode.Text = HRResource.GetResource("关系列表", "009001024676");
                rootNode.ImageUrl = "../images/red-folder.gif";
                rootNode.SelectedImageUrl = "../images/red-folderopen.gif";

                Microsoft.Web.UI.WebControls.TreeNode node;

                //填充treeiew列表
                foreach (DataRow dr in dt.Rows)
                {
                    node = new Microsoft.Web.UI.WebControls.TreeNode();
                    // NodeData keeps the row's Value column as text, separate from the display
                    // name in Text.
                    node.NodeData = dr["Value"].ToString();

                    // Only "zh-chs", "zh-cht" and "en" pick a name column (Name, Name_CHT,
                    // Name_EN); for any other culture the node text stays unset. The string casts
                    // throw if the chosen column holds DBNull.
                    switch (CultureName)
                    {
                        case "zh-chs":
                            node.Text = (string)dr["Name"];
                            break;
                        case "zh-cht":
                            node.Text = (string)dr["Name_CHT"];
                            break;
                        case "en":
                            node.Text = (string) dr["Name_EN"];
                            break;
                    }

                    node.ImageUrl = "../images/icon-contact-dl.gif";
                    rootNode.Nodes.Add(node);
                }

                // The root is added only after all rows, so an empty table still shows a root with
                // no children.
                treeView.Nodes.Add(rootNode);
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent sets the button captions and the Load handler before base.OnInit
            // runs.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009001024677");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009001024330");
        }
        #endregion
    }
}
