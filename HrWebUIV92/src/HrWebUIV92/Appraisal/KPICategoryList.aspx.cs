/*
 * Shows the tree of performance indicator categories, where each node opens that category's detail
 * page in the "frmright" frame. The LoginLib and permission checks run only on first load. On
 * every request that gets past them, Page_Load loads the whole category table. Init_TreeView then
 * adds level-1 rows under a localized root, and AddSubNode recursively attaches each row to the
 * node whose id equals its parentId. The refresh link has an empty handler, so its postback only
 * re-runs Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common.Validation;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ClientData;
using Kingdee.ERP.HRMS.BusinessFacade.Org;
using Kingdee.ERP.HRMS.BusinessFacade.Perm;
using Kingdee.ERP.HRMS.BusinessFacade.Query;
using Kingdee.ERP.HRMS.Common.DataModel;
using Kingdee.ERP.HRMS.Common.DependencyInjection;
using Kingdee.ERP.HRMS.Common.Exceptions;
using Kingdee.ERP.HRMS.Common.QueryModel;
using Kingdee.ERP.HRMS.Entity;
using Kingdee.ERP.HRMS.Entity.Data;
using Kingdee.ERP.HRMS.Entity.Org;
using Kingdee.ERP.HRMS.Entity.Perm;
using Kingdee.ERP.HRMS.Entity.Query;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.KDHRWebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// KPICategoryList 的摘要说明。
    /// </summary>
    public class KPICategoryList : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDTreeView kdtreeview;
        //url
        private string _url = "KPICategoryDetail.aspx?categoryId=";
        protected System.Web.UI.WebControls.LinkButton lbRefresh;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(KPICategoryList));
            MyBanner1.text = HRResource.GetResource("绩效指标类型", "009036042248");
            if (!IsPostBack)
            {
                //检查加密文件
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");
                }
                catch (Exception ex)
                {
                    // Redirects and returns, so neither the permission check nor the tree building
                    // runs.
                    RedirectErrorPage(this, ex);
                    return;
                }

                ValidatePermission(new Guid("68562afd-78b4-4501-8f7a-28decca50e97"));
            }
            // Sits outside the IsPostBack check, so the tree is built again on every request,
            // including postbacks.
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory.DataTableList();
            Init_TreeView(dt);
        }

        /// <summary>
        /// 初始化树控件
        /// </summary>
        /// <param name="dt">指标类型树结构</param>
        private void Init_TreeView(DataTable dt)
        {
            // Only rows with flevel 1 hang directly under the root; all deeper rows are reached
            // through AddSubNode.
            DataRow[] rows = dt.Select(" flevel = 1 ");
            KDTreeNode root = new KDTreeNode();
            root.Text = HRResource.GetResource("绩效指标类型", "009036042278");
            this.kdtreeview.Nodes.Add(root); 
            for (int i = 0; i < rows.Length; i++)
            {
                KDTreeNode node = new KDTreeNode();
                node.ID = rows[i]["id"].ToString();
                node.Text = rows[i]["name"].ToString();
                node.Target = "frmright";
                // Node URLs append the id to _url, e.g. id "abc" gives
                // "KPICategoryDetail.aspx?categoryId=abc".
                node.NavigateUrl = this._url+rows[i]["id"].ToString();
                root.Nodes.Add(node);

                //添加该类型的子类型
                AddSubNode(dt, node, rows[i]["id"].ToString());
            }
        }


        /// <summary>
        /// 添加子类型
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="parentId"></param>
        private void AddSubNode(DataTable dt, KDTreeNode parentNode, string parentId)
        {
            // Quotes the id inside the filter expression and matches rows by parentId text. For
            // example, rows A (level 1), B with parentId A and C with parentId B nest as root, A,
            // B, C.
            DataRow[] rows = dt.Select(" parentId = '" + parentId + "'");
            for (int i = 0; i < rows.Length; i++)
            {
                KDTreeNode node = new KDTreeNode();
                node.ID = rows[i]["id"].ToString();
                node.Text = rows[i]["name"].ToString();
                node.Target = "frmright";
                node.NavigateUrl =  this._url+rows[i]["id"].ToString();
                parentNode.Nodes.Add(node);

                // Recurses once per tree level; a parentId cycle in the data would recurse without
                // end.
                this.AddSubNode(dt, node, rows[i]["id"].ToString());
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Wires lbRefresh and Page_Load before base.OnInit, so both are attached before Load
        /// fires.
        /// </summary>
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
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// 刷新按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
        }

    }
}
