/*
 * Builds a tree of scheme types from a flat table whose hierarchy is encoded in dotted codes. The
 * first row becomes the root, and each node's children are rows whose code is the parent code plus
 * "." plus four more characters. Recursion continues for as many levels as the codes have. Every
 * node's NodeData packs ID, Name and Code joined by "~". The tree is built only on first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HrWebUIV92.SysManage
{
    /// <summary>
    /// Summary description for SystemSettingScheme.
    /// </summary>
    public class SystemSettingScheme : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.SysManage.SystemSettingScheme));

            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                Init_TreeView();
                kdtreeview.ExpandLevel = 11;
            }
        }

        private void Init_TreeView()
        {
            DataTable dt = SchemeTypeTree.GetSchemeTypeTreeDataTable();
            KDTreeNode rootnode = new KDTreeNode();
            // Row 0 is taken as the root, so an empty table makes Rows[0] throw.
            rootnode.ID = dt.Rows[0]["ID"].ToString();

            string code = dt.Rows[0]["Code"].ToString();
            // A root coded "0001" shows a localized caption; any other root shows its stored name.
            if (code == "0001")
            {
                rootnode.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("报表统一分类", "009019028780");
            }
            else
            {
                rootnode.Text = dt.Rows[0]["Name"].ToString();
            }

            rootnode.NodeData = dt.Rows[0]["ID"].ToString() + "~" + dt.Rows[0]["Name"].ToString()
                + "~" + dt.Rows[0]["Code"].ToString();
            this.kdtreeview.Nodes.Add(rootnode);
            AddSubNode(rootnode, dt.Rows[0]["Code"].ToString(), dt);
        }

        private void AddSubNode(KDTreeNode parentNode, string parentCode, DataTable dt)
        {
            // The LIKE filter matches every descendant, not just direct children. The length check
            // below keeps only direct children, and deeper rows are picked up by the recursive
            // calls.
            DataRow[] arrayRows = dt.Select("Code like '" + parentCode + ".%'");
            // The extra 5 is the "." plus one four-character segment. For parent "0001", itemLen
            // is 9: "0001.0002" is added here, while "0001.0002.0003" (14 characters) is skipped
            // and later added under "0001.0002".
            int itemLen = parentCode.Length + 5;

            foreach (DataRow drow in arrayRows)
            {
                KDTreeNode childNode = new KDTreeNode();
                if (drow["Code"].ToString().Length == itemLen)
                {                    
                    childNode.ID = drow["ID"].ToString();
                    childNode.Text = drow["Name"].ToString();
                    childNode.NodeData = drow["ID"].ToString() + "~" + drow["Name"].ToString() + "~" + drow["Code"].ToString();
                    parentNode.Nodes.Add(childNode);
                    AddSubNode(childNode, drow["Code"].ToString(), dt);
                }
            }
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
