/*
 * Shows in a grid the managers assigned to the workflow process named by the processid request
 * value. On the first request Page_Load stores the current user's range code in ViewState, sets
 * the grid headers and binds. The bind raises the grid's GetDataSource event, whose handler loads
 * the rows through dgItemList_GetDatasource and keys them by ManagerId. That loader also copies
 * every manager id into the hidden field hdAllID, and lbRefresh repeats the bind to reload both
 * the rows and the hidden list.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Grid;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using System.Data;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// CreateProcessManager 的摘要说明。
	/// </summary>
	public class CreateProcessManager : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAllID;
        /// <summary>
        /// Kept in ViewState so it survives postbacks; it returns an empty string until Page_Load
        /// sets it.
        /// </summary>
        protected string RangeCode
        {
            get
            {
                if (ViewState["RangeCode"] != null)
                {
                    return ViewState["RangeCode"].ToString();
                }
                return "";
            }
            set
            {
                ViewState["RangeCode"] = value;
            }
        }
        private void InitialGrid()
        {
            // Headers are set by column index, so the grid's column order must keep the type
            // column at 1 and the manager column at 2.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("类型", "009001024397");
            //管理者
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("管理者", "009001024396");
            dgItemList.RegisteRequireGenerateAttribute("ManagerType", "ManagerType");
            dgItemList.RegisteRequireGenerateAttribute("Manager", "Manager");
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(CreateProcessManager),true);
			MyBanner1.text = HRResource.GetResource("流程管理者","009001024395");
            if (!IsPostBack)
            {
                string userName = WebUtils.GetCurrentUserName();
                RangeCode = SysManager.GetRangeCode(userName);
                InitialGrid();
                this.dgItemList.DataBind();
            }
		}
		private System.Data.DataTable dgItemList_GetDatasource()
		{
            DataTable dt = ServiceDB.GetProcessManagerList(base.ConnectionInfo, Request["processid"]);
            //流程管理者已经选择的项目ID
            string strId="";
            if (dt.Rows.Count>0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each id is lowercased and followed by a comma, so two managers give
                    // "id1,id2," and an empty list gives "".
                    strId += dr["ManagerId"].ToString().ToLower() + ',';
                }
            }
            // Rewritten on every bind, so the hidden list always matches the rows just loaded.
            hdAllID.Value = strId;
            return dt;
		}
		
		private void GetDataSource(object sender, System.EventArgs e)
		{
			this.dgItemList.DataSource = dgItemList_GetDatasource();
			this.dgItemList.DataKeyField = "ManagerId";
		}

		/// <summary>
		/// Rebinding raises GetDataSource again, which reloads both the rows and hdAllID.
		/// </summary>
		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
			this.dgItemList.DataBind();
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
        #endregion
    }
}
