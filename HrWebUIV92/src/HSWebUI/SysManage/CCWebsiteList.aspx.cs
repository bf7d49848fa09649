/*
 * Lists the configured query websites in a grid and deletes a chosen site only when no user
 * account has been granted access to it. The grid gets its rows through its GetDataSource event,
 * which loads every site and keys each row by FID. Page_Load binds the grid on the first request,
 * and the delete handler binds it again after a deletion. The site to delete arrives as a Guid
 * string in the hidden field hdSiteID, which the client fills in. Granted accounts are checked
 * before anything is removed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;


namespace HSWebUI.SysManage
{
	public class CCWebSiteList : Kingdee.HR.Base.KDBasePage
	{

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected LinkButton lbDelete;
        /// <summary>
        /// Holds the ID of the selected site as a Guid string. When it is empty, the delete handler
        /// skips both the grant lookup and the deletion and only rebinds the grid.
        /// </summary>
        protected HtmlInputHidden hdSiteID;
        protected Literal ltscript;

        #region InitialGrid

        /// <summary>
        /// 初始化GRID（自定义项目数据绑定和特定的列控制）
        /// </summary>
        private void InitialGrid()
        {
            ((DataGrid)this.dgItemList).Columns[1].HeaderText = HRResource.GetResource("编码", "009019027856");
            ((DataGrid)this.dgItemList).Columns[2].HeaderText = HRResource.GetResource("组织机构名称", "009019027857");
            ((DataGrid)this.dgItemList).Columns[3].HeaderText = HRResource.GetResource("链接地址", "009019027858");
            ((DataGrid)this.dgItemList).Columns[4].HeaderText = HRResource.GetResource("组织机构账套", "009019027859");
            ((DataGrid)this.dgItemList).Columns[5].HeaderText = HRResource.GetResource("备注", "009019027767");

        }
        #endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(CCWebSiteList));

             // Cleared on every request so that script text kept in view state from an earlier
             // response is not sent again.
             ltscript.Text = "";
			if (!this.IsPostBack)
            {
                // LogStart returns a key, and the matching LogEnd call must receive that key to
                // close the same log entry.
                int logKey = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
                this.InitialGrid();

                this.dgItemList.RegisteRequireGenerateAttribute("website", "FURL");

                // Binding raises GetDataSource, and that handler supplies the table.
                this.dgItemList.DataBind();
                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(logKey, 0);
            }
		}
        protected DataTable GetDatasource()
        {
            return CCWebSite.GetWebSiteListAll();
        }

        /// <summary>
        /// The grid calls this handler whenever it needs data. FID is set as the key field so each
        /// row is identified by its site ID.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid grd = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            grd.DataSource = this.GetDatasource();
            grd.DataKeyField = "FID";
        }
        #region Web 窗体设计器生成的代码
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
            this.lbDelete.Click +=new EventHandler(lbDelete_Click);
            this.dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
		}
		#endregion

        private void lbDelete_Click(object sender, EventArgs e)
        {
            CCWebSite site = new CCWebSite();
            string siteID = hdSiteID.Value.Trim();
            //判断是否已被授权
            DataTable dt = new DataTable();
            CCAccoutRight right = new CCAccoutRight();
            if (siteID != "")
            {
                // With an empty siteID this lookup never runs, so dt stays an empty table with no
                // rows and the grant check below passes.
                dt = right.GetGrantedAccount(new Guid(siteID));
            }
            if (dt.Rows.Count > 0)
            {
                System.Text.StringBuilder msg = new System.Text.StringBuilder();
                // Builds one line per granted account. The verbatim @"\n" is a backslash followed
                // by n, which the client-side script string turns into a line break.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    msg.Append(dt.Rows[i]["FAccount"].ToString().Trim());
                    msg.Append(HRResource.GetResource("已被授权！", "009019027853") + @"\n");
                }
                Page.RegisterClientScriptBlock(
                    Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg(
                    "warn",
                            HRResource.GetResource("查询站点维护", "009019027805"),
                            HRResource.GetResource("所选站点已被授权给用户使用。只有在‘集团用户’页签中删除授权后，才可以删除此站点数据！", "009019027869"),
                        msg.ToString()));
                // Returns without deleting and without rebinding the grid, so the site stays
                // listed.
                return;
            }

            if (siteID != "")
            {
                // The ID must be set before Delete so the right record is removed; a siteID that
                // is not a Guid makes this constructor throw.
                site.ID = new Guid(siteID);
                site.Delete();
            }
            // Rebinding fetches the list again, so the deleted site disappears from the grid.
            dgItemList.DataBind();
        }
	}
}
