/*
 * Shows the owners of one workflow process in a grid. On every request the query string decides
 * whether the owner-status column appears and whether range viewing is allowed. On the first
 * request the current user's range code is saved in view state, the grid columns are set up and
 * the grid is bound. Binding raises the grid's GetDataSource event, which loads the owner rows for
 * the requested process and fills hdAllID with their ids. The refresh link binds the grid again.
 */
#region using ...
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
#endregion

namespace Kingdee.Erp.Base.Workflow
{
	public class CreateProcessOwner : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAllID;

		/// <summary>
		/// Kept in view state so the value read on the first request is still there on postbacks;
		/// it is an empty string until it is set.
		/// </summary>
		protected string RangeCode
		{
			get
			{
				if (ViewState["RangeCode"] != null)
					return ViewState["RangeCode"].ToString();
				return "";
			}
			set
			{
				ViewState["RangeCode"] = value;
			}
		}

        protected bool IsCanViewRange = true;
        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("类型", "009001024397");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("拥有者", "009001024409");
            // Column 3 is hidden in every case.
            this.dgItemList.Columns[3].Visible = false;
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("权限状态", "009001024418");

            // When only one owner is allowed, the status column is hidden and the owner column is
            // widened to 75 percent to fill the space.
            if (IsCanOwnMore)
            {
                dgItemList.Columns[4].Visible = true;
            }
            else
            {
                dgItemList.Columns[4].Visible = false;
                dgItemList.Columns[2].ItemStyle.Width = Unit.Percentage(75);
            }

            this.dgItemList.RegisteRequireGenerateAttribute("OwnerType", "OwnerType");
            this.dgItemList.RegisteRequireGenerateAttribute("Owner", "Owner");
            this.dgItemList.RegisteRequireGenerateAttribute("OwnerTypeNum", "OwnerTypeNum");
            this.dgItemList.RegisteRequireGenerateAttribute("Status", "Status");
        }
        protected bool IsCanOwnMore = false;
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(CreateProcessOwner), true);
            MyBanner1.text = HRResource.GetResource("流程拥有者", "009001024408");
            string d = Request.QueryString["CanOwnMore"];
            // Only the exact value "1" turns this on; a missing or different value turns it off.
            if (d == "1")
            {
                IsCanOwnMore = true;
            }
            else
            {
                IsCanOwnMore = false;
            }
            string serviceID = Request.QueryString["serviceid"].ToUpper();
            // The id is upper-cased first, so a lower-case id in the query string still matches
            // these four values.
            if (serviceID == "29C816CC-658A-4E89-B19D-2B212FA7280D" || serviceID == "EFBC1D1D-8B93-494F-8D29-354D885996BC"
                || serviceID == "51B0029C-391B-43C1-BAB9-141BA9EA9DB9" || serviceID == "D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F")
            {
                this.IsCanViewRange = false;
            }

			// Columns are set up and the grid is bound only on the first request; after that, only
			// the refresh link binds it again.
			if(!IsPostBack)
			{
				string CurrentUserName = WebUtils.GetCurrentUserName();
				RangeCode = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetRangeCode(CurrentUserName);
				
				InitialGrid();
				dgItemList.DataBind();
			}
		}
		
		#region 数据绑定
        private System.Data.DataTable dgItemList_GetDatasource()
        {
            string processid = Request["processid"];
            DataTable dtable = ServiceDB.GetProcessOwnerList(ConnectionInfo, processid);
            // For owners with ids "A1" and "B2" this builds "a1,b2,", with a trailing comma; with
            // no rows it stays empty.
            string allid = "";
            if (dtable.Rows.Count > 0)
            {
                foreach(DataRow drQuery in dtable.Rows)
                {
                    allid += drQuery["OwnerId"].ToString().ToLower() + ",";
                }
            }
            hdAllID.Value = allid;
            return dtable;
		}
		/// <summary>
		/// Runs during each DataBind call; it sets OwnerId as the data key so grid rows are keyed
		/// by owner.
		/// </summary>
		private void GetDataSource(System.Object sender, System.EventArgs e)
		{
            dgItemList.DataSource = dgItemList_GetDatasource();
			dgItemList.DataKeyField = "OwnerId";
            
		}
        #endregion
		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
			dgItemList.DataBind();
		}
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and grid handlers are attached
		/// before those events can fire.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{			
			InitializeComponent();
			base.OnInit(e);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改，
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.dgItemList.GetDataSource += new System.EventHandler(GetDataSource);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
