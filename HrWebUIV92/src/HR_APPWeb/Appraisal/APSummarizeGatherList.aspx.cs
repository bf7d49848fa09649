/*
 * Lists the work-plan summaries of one employee, picked from a drop-down that holds the current
 * employee and the people returned by Objective.GetEmpPerformer. On the first request only,
 * Page_Load runs the LoginLib.CheckDog check and a permission check, then fills the drop-down,
 * sets the grid headers and binds the grid. The grid gets its rows through its GetDataSource
 * event, which reads the drop-down's current selection. Changing the selection rebinds the grid
 * and stores in view state whether the chosen entry matches the current user's owner.
 */
using System;
using System.Data;
using System.Web;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Utility;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.WriteLog;

namespace HR_APPWeb.Appraisal
{
	public class APSummarizeGatherList : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.DropDownList ddlPerformers;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(APSummarizeGatherList));
            MyBanner1.text = HRResource.GetResource("个人绩效总结", "009036041588");
			if(!IsPostBack)
			{
                #region 加上加密狗验证

                // "gr" is the group type used when the session holds none.
                string userGroupType = "gr";
                if (this.Session["UserGroupType"] != null)
                {
                    userGroupType = this.Session["UserGroupType"].ToString();
                }
                try
                {
                    LoginLib.CheckDog(userGroupType);
                }
                catch (Exception ex)
                {
                    // Any exception from CheckDog sends the user to the error page, and the return
                    // skips the permission check and all data loading.
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
                    return;
                }
                #endregion
                ValidatePermission(new Guid("642e0f05-f648-475f-bb65-8eccd12fa5f2"));//绩效界面查询权限
				InitialddlPerformers();
				InitialGrid();
				dgItemList.DataBind();
			}
		}

		/// <summary>
		/// 是否为自己查询当前考核周期的总结
		/// </summary>
		protected bool IsSelf
		{
			get
			{
				// Reads as true when view state has no entry yet.
				bool _isSelf = true;
				if(ViewState["IsSelf"] != null)
					_isSelf =(bool)ViewState["IsSelf"];
				return _isSelf;
			}
			set
			{
				ViewState["IsSelf"] = value;
			}
		}

		/// <summary>
		/// 初始化执行者出来列表
		/// </summary>
		private void InitialddlPerformers()
		{
			Employee currentEmployee = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee;
			Position currentPosition = currentEmployee.PrimaryPosition;
			// The current employee is always added first, with the text "Name(Position)" and the
			// employee ID as the value, so on first load the selected index is 0 and the grid
			// shows the user's own summaries.
			ddlPerformers.Items.Add(new System.Web.UI.WebControls.ListItem(currentEmployee.Name + "(" + currentPosition.Name + ")",currentEmployee.ID.ToString()));
			IsSelf = true;
			DataTable pers = Objective.GetEmpPerformer(currentEmployee.ID.ToString());
			// Leaves out the current employee's own row so the same person is not listed twice;
			// EID is compared as a quoted string.
			DataRow[] dr = pers.Select("EID <> '" + currentEmployee.ID.ToString() + "'");
			for(int i = 0; i<dr.Length; i++)
			{
				ddlPerformers.Items.Add(new System.Web.UI.WebControls.ListItem(dr[i]["EName"].ToString() + "(" + dr[i]["PName"].ToString() + ")",dr[i]["EID"].ToString()));
			}
		}

		/// <summary>
		/// 初始化Grid列表
		/// </summary>
		private void InitialGrid()
		{
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("考核周期名称","009036041589");
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("开始日期", "009036039977");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("截止日期", "009036041590");
		}

		/// <summary>
		/// dgItemList的数据源
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = dgItemList_DataSource();
			dgItemList.DataKeyField ="FID";
		}

		/// <summary>
		/// dgItemList的数据源
		/// </summary>
		private DataTable dgItemList_DataSource()
		{
			// Can only be -1 when the list has no items; an empty DataTable then gives an empty
			// grid instead of a failed Guid parse.
			if(ddlPerformers.SelectedIndex == -1)
			{
				return new DataTable();
			}
			else
			{
				// The value is the employee ID string set when the list was filled; new Guid
				// throws if it is not in Guid format.
				Guid emp_ID = new Guid(ddlPerformers.SelectedValue);
				DataTable dt= WorkPlanSummary.GetWorkPlanSummaryInfo(emp_ID);
				return dt;
			}
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.ddlPerformers.SelectedIndexChanged += new System.EventHandler(this.ddlPerformers_SelectedIndexChanged);

		}
		#endregion

		private void ddlPerformers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgItemList.DataBind();
			User currentUser = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser;
			// Compares the selection with the ID of currentUser.Owner, not with CurrentEmployee.ID
			// used when the list was filled; IsSelf is true only when they match.
			if(ddlPerformers.SelectedValue != currentUser.Owner.ID.ToString())
			{
				IsSelf = false;
			}
			else
			{
				IsSelf = true;
			}
		}
	}
}
