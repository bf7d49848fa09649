/*
 * Shows one user's permission entries as an indented tree in a grid, with the user's account and
 * name in two labels; the user is chosen by the SelectedID request value. Page_Load fills the
 * labels and binds the grid on the first request only. Binding makes the grid raise GetDataSource,
 * which loads the rights table for the same ID again. It rewrites each row's name for the current
 * culture and tree level, then hands a copy to the grid keyed by ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using Microsoft.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.Web;
using Kingdee.Web.UI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

namespace HSWebUI.SysManage
{
    /// <summary>
    /// 员工查看权限视图
    /// </summary>
    public class CCUserAccountFunctionList : KDBasePage
    {
        protected KDGrid dgItemList;
        protected System.Web.UI.WebControls.Label lblCCUserAccount;
        protected System.Web.UI.WebControls.Label lblCCUserName;

        private void Page_Load(object sender, System.EventArgs e)
        {

            PrepareResources(typeof(CCUserAccountFunctionList));
            // Only the first request loads the user and binds the grid; postbacks skip this whole
            // block.
            if (!IsPostBack)
            {
                int _logIndex = SystemManager.K3Log.LogStart(this);
                // SelectedID must be a GUID string, since the Guid constructor throws on anything
                // else.
                User user = UserFactory.Instance.GetUser(new Guid(Request["SelectedID"]));

                lblCCUserAccount.Text = user.Account;
                lblCCUserName.Text = user.UserName; ;

                InitialGrid();
                dgItemList.DataBind();
                SystemManager.K3Log.LogEnd(_logIndex,0);
            }
        }

        private void InitialGrid()
        {
            // Only the header of column 1 is localized here; the other columns keep their existing
            // headers.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("权限名称", "009019027828");
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            dg.DataSource = GetDataSource();
            dg.DataKeyField = "ID";
        }


        private System.Data.DataTable GetDataSource()
        {
            DataTable dt = Right.GetCCUserRightsDataTable(new Guid(Request["SelectedID"]));

            DataTable newSource = dt.Clone();
            DataRow row;
            string colName = "";
            foreach (DataRow dr in dt.Rows)
            {
                string treeName = dr["name"].ToString();
                // The displayed name is taken from name_cht for culture zh-cht and from name_en
                // for en, and stays name otherwise. The chosen text is written back into the
                // source row before it is copied.
                if (Resources.Culture.Name.ToLower() == "zh-cht")
                {
                    treeName = dr["name_cht"].ToString();
                }
                else if (Resources.Culture.Name.ToLower() == "en")
                {
                    treeName = dr["name_en"].ToString();
                }
                dr["name"] = treeName;
                int levelIndex = (int)dr["treelevel"];
                
                // Levels 2 and 3 get four and six non-breaking spaces, so the flat grid reads as a
                // tree. For example, a level-3 entry "Query" becomes six &nbsp; entities followed
                // by "Query"; other levels are not indented.
                if (levelIndex == 2)
                {

                    dr["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;" + treeName;
                }
                else if (levelIndex == 3)
                {
                    dr["name"] = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + treeName;
                }
                
                // Each row is copied column by column into the clone, which shares dt's schema, so
                // the returned table has the same columns holding the rewritten names.
                row = newSource.NewRow();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    colName = dt.Columns[i].ColumnName;
                    row[colName] = dr[colName];
                }
                newSource.Rows.Add(row);
            }
            return newSource;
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
        }
        #endregion
    }
}
