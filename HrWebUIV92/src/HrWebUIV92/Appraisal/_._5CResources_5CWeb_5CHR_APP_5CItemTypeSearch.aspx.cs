/*
 * Fills a tree view with item categories for a search page, and each node opens its detail page in
 * the frame named frmright. Page_Load keeps busiTypeId and objType from the query string in
 * ViewState and finishes the shared _url prefix with them. It then hands the category table to
 * Init_TreeView. Init_TreeView adds one labelled root with the top-level rows under it, and
 * AddSubNode recurses down each branch, so _url must be complete before the tree is built.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;


namespace HrWebUIV92.Appraisal
{
	/// <summary>
	///		itemTypeSearch 的摘要说明。
	/// </summary>
	public class ItemTypeSearch : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        /// <summary>
        /// Base address for every node link. Page_Load appends the query string ending in
        /// "&amp;id=", so each node only has to add its own id.
        /// </summary>
        private string _url = "ItemDetail.aspx";

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(ItemTypeSearch));
            try
            {
                // A missing parameter makes ToString throw on null, and the catch then clears both
                // values, even one that was present.
                this.ViewState["busiTypeId"] = Request.QueryString["busiTypeId"].ToString();
                this.ViewState["objType"] = Request.QueryString["objType"].ToString();
            }
            catch
            {
                this.ViewState["busiTypeId"] = "";
                this.ViewState["objType"] = "";
            }

            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("统计项目类别", "009036041761");      
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ItemType.GetItemTypeList();
            // With busiTypeId A and objType B, this gives
            // "ItemDetail.aspx?pageType=search&busiTypeId=A&objType=B&id=", and a node with id X
            // links to that text followed by X.
            _url = _url + "?pageType=search&busiTypeId=" + this.ViewState["busiTypeId"] +
                "&objType=" + this.ViewState["objType"] + "&id=";
            Init_TreeView(dt);
		}

		private void Init_TreeView(DataTable dt)
		{
			// Top-level rows are those with no ParentID or with the fixed Guid text given in this
			// filter. Every other row is reached only through AddSubNode.
			DataRow[] dr = dt.Select(" ParentID is null or ParentID='00000000-0000-0000-0000-000000000000' ");
            Kingdee.Web.UI.WebControls.KDTreeNode rootNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
            rootNode.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("统计项目类别", "009036041761");
			kdtreeview.Nodes.Add(rootNode);
            // Each top-level row becomes a child of the single root, and its own descendants are
            // added before the loop moves to the next row, so branches keep the order of the
            // table.
            for (int i = 0; i < dr.Length; i++)
			{
                Kingdee.Web.UI.WebControls.KDTreeNode childNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
				childNode.ID = dr[i]["id"].ToString();
				childNode.Text = dr[i]["name"].ToString();
                childNode.Target = "frmright";
                childNode.NavigateUrl = _url + dr[i]["id"].ToString();
                rootNode.Nodes.Add(childNode);
                AddSubNode(dt, childNode, dr[i]["id"].ToString());
			}
		}

        private void AddSubNode(DataTable dt, Kingdee.Web.UI.WebControls.KDTreeNode parentNode, string parentId)
		{
			// Selects the direct children of parentId and recurses into each one. The rows must
			// therefore form a tree without loops, because every child found is searched again.
			DataRow[] dr = dt.Select(" parentId = '" + parentId + "'");
            for (int i = 0; i < dr.Length; i++)
			{
                Kingdee.Web.UI.WebControls.KDTreeNode childNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
				childNode.ID = dr[i]["id"].ToString();
				childNode.Text = dr[i]["name"].ToString();
                childNode.Target = "frmright";
                childNode.NavigateUrl = _url + dr[i]["id"].ToString();
                parentNode.Nodes.Add(childNode);
                AddSubNode(dt, childNode, dr[i]["id"].ToString());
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
