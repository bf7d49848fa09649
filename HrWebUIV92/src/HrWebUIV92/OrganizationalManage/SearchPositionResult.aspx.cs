/*
 * Lists positions matching a search key in a KDGrid. The constructor hooks Init, whose handler
 * wires the grid's GetDataSource event and Load. Page_Load sets the column headers and reads key
 * on every request. The grid's rows come from GetDataSource, which queries positions by key within
 * the user's permission ranges.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
    public class SearchPositionResult : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Literal ltwinload;
        /// <summary>
        /// Read from the query string on every request, so data requests on postbacks use the
        /// current key.
        /// </summary>
        protected string m_key;
        protected Guid m_fid;
        public SearchPositionResult()
        {
            this.Init += new EventHandler(Page_Init);
        }
        private void Page_Load(Object sender, EventArgs e)
        {
            this.PrepareResources(typeof(SearchPositionResult));

            // Columns 1 to 4 get resource headers, so the grid needs at least five columns; column
            // 0 is left as is.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("序号", "009019027994");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("名称", "009019027872");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("上级", "009019030904");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("编制", "009019030596");
            m_key = Request.QueryString["key"];
            if (!IsPostBack)
            {
                dgItemList.DataBind();
            }
        }
        protected System.Collections.ICollection dgItemList_GetDatasource()
        {
            string[] strRanges = null;
            // A missing flag counts as true; any other text picks the second permission
            // identifier.
            if (Session["IsFromRenShiGuanLiPosition"] == null ||
                        Session["IsFromRenShiGuanLiPosition"].ToString().ToLower() == "true")
            {
                strRanges = WebUtils.GetUserPermissionRanges(new Guid("CE990C5C-0939-4C44-9942-1BC7BFBC6F70"));
            }
            else
            {
                strRanges = WebUtils.GetUserPermissionRanges(new Guid("5456CD48-9639-453E-8DBD-EDC7BAE00294"));
            }
            PositionCollection dt = Position.GetSearchResult(m_key, strRanges);
            return dt;
        }
        private void Page_Init(object sender, EventArgs e)
        {
            InitializeComponent();
        }

        private void GetDataSource(object sender, System.EventArgs e)
        {
            System.Collections.ICollection c;
            Kingdee.Web.UI.WebControls.KDGrid ctrl = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            // The index column is hidden, and rows are keyed by the position ID field.
            ctrl.DisplayIndexColumn = false;
            c = dgItemList_GetDatasource();
            ctrl.DataSource = c;
            ctrl.DataKeyField = "ID";
        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
