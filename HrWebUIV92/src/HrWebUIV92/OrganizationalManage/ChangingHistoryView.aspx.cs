/*
 * Shows the change history of one organizational unit in a grid. Page_Load reads the unit ID from
 * the query string into view state on the first request, records whether the signed-in user is a
 * system administrator, and binds the grid. The grid's GetDataSource handler then lists the
 * history records for the stored unit ID and keys rows by their ID column. Both values live in
 * view state, so they survive postbacks without the query string being read again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Summary description for ChangingHistoryView.
    /// </summary>
    public class ChangingHistoryView : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #region 属性

        /// <summary>
        /// 组织单元的ID
        /// </summary>
        protected System.Guid OrgUnitID
        {
            // Returns Guid.Empty until a value has been stored, so a page opened without an
            // OrgUnitID parameter lists history for the empty ID.
            get
            {
                if (ViewState["OrgUnitID"] != null)
                    return (System.Guid)ViewState["OrgUnitID"];
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                ViewState["OrgUnitID"] = value;
            }
        }
        /// <summary>
        /// 是否是管理员管理的公司
        /// 考虑到权限的较灵活性——任何保存和更新有权限的功能操作暂定为此公司权限的管理员权限。
        /// </summary>
        protected string IsAdmin
        {
            // Holds the text "true" or "false" as set in Page_Load; a missing or empty view-state
            // entry reads as an empty string rather than as either value.
            get
            {
                if ((ViewState["IsAdmin"] != null)&&(ViewState["IsAdmin"].ToString()!=""))
                {
                    return ViewState["IsAdmin"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["IsAdmin"] = value;
            }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ChangingHistoryView));

            if (!Page.IsPostBack)
            {
                // A missing or empty parameter leaves OrgUnitID at Guid.Empty; a non-empty value
                // that is not a GUID makes the Guid constructor throw a FormatException.
                if (this.Request.QueryString["OrgUnitID"] != null && this.Request.QueryString["OrgUnitID"] != "")
                {
                    OrgUnitID = new System.Guid(this.Request.QueryString["OrgUnitID"]);
                }
                //查看现在的登录用户是否是管理员
                string userName = WebUtils.GetCurrentUserName();
                // Only the SysAdminUser type counts; any other value returned for the user stores
                // "false".
                if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdminType(userName) == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManagerType.SysAdminUser)
                {
                    IsAdmin = "true";
                }
                else
                {
                    IsAdmin = "false";
                }
                this.dgItemList.DataBind();
                // Set after binding because the data-source handler sets this flag to false; when
                // that handler runs during DataBind, this later assignment leaves the index column
                // shown.
                dgItemList.DisplayIndexColumn = true;
            }
        }

        private System.Data.DataTable CreateData()
        {
            System.Data.DataTable history = new System.Data.DataTable();
            history.Columns.Add(new System.Data.DataColumn("id", Type.GetType("System.String")));
            history.Columns.Add(new System.Data.DataColumn("eventsource", Type.GetType("System.String")));
            history.Columns.Add(new System.Data.DataColumn("event", Type.GetType("System.String")));
            history.Columns.Add(new System.Data.DataColumn("notetime", Type.GetType("System.DateTime")));
            history.Columns.Add(new System.Data.DataColumn("noteperson", Type.GetType("System.String")));
            System.Data.DataRow dataRow;
            for (int i = 1; i <= 10; i++)
            {
                dataRow = history.NewRow();
                dataRow[0] = i.ToString();
                dataRow[1] = HRResource.GetResource("新天地集团\\软件公司\\人力资源部", "009019029440");
                System.DateTime today = System.DateTime.Parse(System.DateTime.Now.ToShortDateString());
                dataRow[2] = HRResource.GetResource("删除： 新天地集团\\软件公司\\人力资源部", "009019029441");
                dataRow[3] = today;
                dataRow[4] = "administrator";
                history.Rows.Add(dataRow);
            }
            return history;
        }
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid gridView = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            gridView.DisplayIndexColumn = false;
            // Reads OrgUnitID from view state, so on postbacks the list stays scoped to the unit
            // given on the first request.
            gridView.DataSource = Kingdee.ERP.HRMS.BusinessFacade.HistorySystem.OrgUnitRecoder.List(OrgUnitID);
            gridView.DataKeyField = "ID";
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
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
        #endregion
    }
}
