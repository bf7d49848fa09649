/*
 * Builds a navigation tree of importance groups for a frameset. It loads every group and adds one
 * child node per group under a single title root. Each node opens that group's list page in the
 * `right` frame. The group marked as default gets a suffix, and its id is exposed through
 * `SelectedID`.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.WeBFrameWork.Utility;
using HRMSUIV92.UserControls;

using System.Collections.Generic;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using System.Web.UI.WebControls.WebParts;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.AppraisalBase
{
    /// <summary>
    /// 重要性分组树。
    /// </summary>
    public class EssentialityGroupTree : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;

        #region "//定义成员变量"
        /// <summary>
        /// Holds the id of the default group. If several rows are marked default, the last one
        /// wins.
        /// </summary>
        protected string SelectedID = "";
        /// <summary>
        /// The base URL already carries a parameter, so every later value is appended with `&amp;`.
        /// </summary>
        private string _url = "EssentialityList.aspx?a=1";
        #endregion

        #region "//页面载入函数"
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(EssentialityGroupTree));
            if (Request["pageflag"] != null && Request["pageflag"].Length > 0)
                _url = _url + "&pageflag=" + Request["pageflag"];

            // The tree is rebuilt on every request, including postbacks, so a postback shows
            // current group data.
            DataTable dt = EssentialityGroup.List();
            Init_TreeView(dt);
        }
        #endregion

        #region "//初始化分组树"
        /// <summary>
        /// 初始化树结构
        /// </summary>
        private void Init_TreeView(DataTable dt)
        {
            // The root node only carries a title and has no navigation URL.
            KDTreeNode root = new KDTreeNode();
            root.Text = HRResource.GetResource("重要性分组名称", "009036040653");
            kdtreeview.Nodes.Add(root);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                KDTreeNode node = new KDTreeNode();

                node.ID = dt.Rows[i]["id"].ToString();
                // A group is the default when its `IsDefault` column reads `1`.
                if (dt.Rows[i]["IsDefault"].ToString() == "1")
                {
                    SelectedID = dt.Rows[i]["id"].ToString();
                    node.Text = dt.Rows[i]["name"].ToString() + "(" + HRResource.GetResource("默认", "009036040652") + ")";
                }
                else
                    node.Text = dt.Rows[i]["name"].ToString();
                node.Target = "right";
                // For example, with `pageflag=x` the URL becomes
                // `EssentialityList.aspx?a=1&pageflag=x&groupId=<id>`.
                node.NavigateUrl = _url + "&groupId=" + dt.Rows[i]["id"].ToString();
                root.Nodes.Add(node);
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
            base.OnInit(e);
        }
        #endregion

        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// The handler does nothing itself. The postback it triggers runs `Page_Load`, which
        /// rebuilds the tree.
        /// </summary>
        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
        }
    }
}
