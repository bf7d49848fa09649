/*
 * Shows the change records of one organizational unit in a grid. The unit ID arrives in the query
 * string on first load and is kept in view state, so the grid's GetDataSource handler can fetch
 * OrgUnitRecoder.List for it on any later request; without an ID, the grid gets an empty list.
 * Column headers are localized on every request, and the admin flag is worked out once from the
 * current user name. ConvertDate formats date values and turns anything missing or unparseable
 * into a dash.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;



namespace HrWebUIV92.OrganizationalManage
{
	public class OrgUnitChangingHistory2 : Kingdee.HR.Base.KDBasePage
	{
        //把子公司Id放在ViewState中
        protected Guid OrgUnitID
        {
            // Returns Guid.Empty when nothing was stored, which GetData treats as no unit.
            get
            {
                if (ViewState["OrgUnitID"] != null)
                    return (Guid)ViewState["OrgUnitID"];
                return Guid.Empty;
            }
            set
            {
                ViewState["OrgUnitID"] = value;
            }
        }
        /// <summary>
        /// 是否管理员
        /// </summary>
        protected string IsAdmin
        {
            // Holds "true" or "false" as text once the first load has run, and an empty string
            // before that.
            get
            {
                if (ViewState["IsAdmin"] != null && ViewState["IsAdmin"].ToString() != "")
                    return ViewState["IsAdmin"].ToString();
                return "";
            }
            set
            {
                ViewState["IsAdmin"] = value;
            }
        }
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        #region 事件处理函数
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(OrgUnitChangingHistory2));
            // Headers are set on every request, postbacks included; columns 1 to 4 must exist in
            // the grid or these lines throw.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("变更对象", "009019030245");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("事件", "009019029437");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("记录时间", "009019029438");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("记录人", "009019029439");
            if (!Page.IsPostBack)
            {
                // An absent or empty OrgUnitID leaves the stored ID at Guid.Empty; a non-Guid
                // value throws.
                if (Request.QueryString["OrgUnitID"] != null && Request.QueryString["OrgUnitID"] != "")
                {
                    this.OrgUnitID = new Guid(Request.QueryString["OrgUnitID"]);
                }
                //判断当前登录是否是管理员
                string cUserName = WebUtils.GetCurrentUserName();
                // Only the names administrator and admin, compared case-insensitively, set the
                // flag to "true".
                if (cUserName.ToLower() == "administrator" || cUserName.ToLower() == "admin")
                    this.IsAdmin = "true";
                else
                    this.IsAdmin = "false";

                // DisplayIndexColumn is switched on after binding, and only on the first load.
                dgItemList.DataBind();
                dgItemList.DisplayIndexColumn = true;
            }
        }

        #region 定义DataGrid的GetDataSource方法，取得匹配的数据集合赋给DataGrid
        ArrayList GetData()
        {
            if (OrgUnitID == Guid.Empty)
                return new ArrayList();
            return OrgUnitRecoder.List(OrgUnitID);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid so = (Kingdee.Web.UI.WebControls.KDGrid)sender;

            // Supplies a fresh list on each call; rows are keyed by their ID property.
            so.DataSource = GetData();
            so.DataKeyField = "ID";

        }
        #endregion

        /// <summary>
        /// 转日期
        /// </summary>
        protected string ConvertDate(object inputDate)
        {

            // Null, empty or unparseable input gives "-". Anything DateTime.Parse accepts under
            // the current culture is cut to yyyy-MM-dd, dropping any time of day.
            if (inputDate == null || inputDate.ToString() == string.Empty)
            {
                return "-";
            }

            string date = "-";
            try
            {
                date = DateTime.Parse(inputDate.ToString()).ToString("yyyy-MM-dd");
            }
            catch
            {
                return "-";
            }

            return date;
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
