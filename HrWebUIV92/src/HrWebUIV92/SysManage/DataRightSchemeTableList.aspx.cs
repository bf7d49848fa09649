/*
 * Shows, in a grid, the employee information tables of one data-right scheme, with category, name,
 * query right and edit right columns. On every request, postbacks included, Page_Load reads the
 * scheme ID from the id query string, sets the four column headers and binds the grid. Binding
 * raises GetDataSource, which takes its table from GetSchemeDataRight and keys the rows by ID.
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
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.SysManage
{
    public class DataRightSchemeTableList : KDBasePage
    {
        protected KDGrid dgItemList;
        private System.Data.DataTable _tableList;

        private string schemeID="";

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(DataRightSchemeTableList));
            schemeID = "";
            // A missing or empty id leaves schemeID empty, and an empty ID still goes through the
            // scheme lookup below.
            if (Request.QueryString["id"] != null && Request.QueryString["id"] != string.Empty)
            {
                schemeID = Request.QueryString["id"];
            }
            InitialGrid();
            dgItemList.DataBind();
            
        }

        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员信息表类别", "009019027891");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职员信息表名称", "009019027892");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("查询权", "009019027893");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("修改权", "009019027894");
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            dg.DataSource = GetSchemeDataRight();
            dg.DataKeyField = "ID";
        }

        protected override void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// 获得指定授权方案的授权信息数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetSchemeDataRight()
        {
            try
            {
                // The fixed ID compared here and a scheme with no tables both produce an empty
                // DataTable; otherwise the list comes from GetSchemeTableList. Any exception also
                // yields an empty table, so the grid shows no rows instead of an error page.
                if (schemeID != "00000000-0000-0000-0000-000000000000")
                {
                    DataRightScheme drs = new DataRightScheme();
                    if (drs.GetSchemeTables(schemeID).Rows.Count > 0)
                    {
                        _tableList = drs.GetSchemeTableList(schemeID);
                    }
                    else
                    {
                        _tableList = new DataTable();
                    }
                }
                else
                {
                    _tableList = new DataTable();
                }

                return _tableList;
            }
            catch
            {
                return new DataTable();
            }
        }
    }
}
