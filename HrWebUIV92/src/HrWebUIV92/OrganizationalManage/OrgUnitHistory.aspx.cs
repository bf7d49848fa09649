/*
 * Lists the recorded history events of one organizational unit in a grid. The unit's ID arrives
 * once in the query string and is kept in ViewState. The grid pulls its rows through the
 * GetDataSource handler, which asks OrgUnitRecoder for that unit's records.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;

using System.Web;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;
using HRMSUIV92.UserControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.UIUtils;

namespace HrWebUIV92.OrganizationalManage
{
    public class OrgUnitHistory : Kingdee.HR.Base.KDBasePage
    {

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #region property
        /// <summary>
        /// Stored in ViewState so later postbacks that rebind the grid still query the same unit.
        /// It is Guid.Empty when the page was opened without an ID.
        /// </summary>
        protected Guid OrgUnitID
        {
            get
            {
                if (ViewState["OrgUnitID"] != null)
                    return (Guid)ViewState["OrgUnitID"];
                return Guid.Empty;
            }
            set { ViewState["OrgUnitID"] = value; }
        }

        #endregion


        #region event

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(OrgUnitHistory));
            // Header texts are set on every request, including postbacks. Column 0 is not
            // relabelled here.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("事件源", "009019029436");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("事件", "009019029437");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("记录时间", "009019029438");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("记录人", "009019029439");
            if (!IsPostBack)
            {
                // A malformed value makes the Guid constructor throw a FormatException, which this
                // method does not catch. An absent or empty value leaves Guid.Empty to be passed
                // to List.
                if ((Request.QueryString["OrgUnitID"] != null) && (Request.QueryString["OrgUnitID"] != ""))
                {
                    this.OrgUnitID = new Guid(Request.QueryString["OrgUnitID"]);
                }
                dgItemList.DataBind();
                dgItemList.DisplayIndexColumn = true;
            }


        }

        /// <summary>
        /// Wired to the grid's GetDataSource event in InitializeComponent. The sender is cast to
        /// KDGrid, so the handler assumes it is only attached to a grid. ID is used as the key
        /// field for each row.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid MyGrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            MyGrid.DataSource = OrgUnitRecoder.List(this.OrgUnitID);
            MyGrid.DataKeyField = "ID";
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }

}
