/*
 * Shows the holiday periods in a grid, with add, refresh and delete buttons. On the first request
 * it runs the LoginLib check. If that check throws, it redirects to an error page; otherwise it
 * sets localized column headers and binds the grid. The grid never gets its rows directly: each
 * DataBind raises GetDataSource, whose handler loads VocationPeriod.VocationPeriodList() and keys
 * the rows by "ID". All three buttons only rebind, so each click reloads the current list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;

namespace HrWebUIV92.Attendance
{
	/// <summary>
	/// 假期期间管理
	/// </summary>
	public class VocationPeriodSetList : Kingdee.HR.Base.KDBasePage
	{
		#region 控件声明
		protected HRMSUIV92.UserControls.framebase MyBanner1;

        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbAdd;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected System.Web.UI.WebControls.LinkButton lbDelete;
		
		#endregion		

		#region Web Page 自动生成
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.lbAdd.Click +=new System.EventHandler(this.lbAdd_Click);
			this.lbRefresh.Click +=new System.EventHandler(this.lbRefresh_Click);
			this.lbDelete.Click +=new System.EventHandler(this.lbDelete_Click);

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 按钮单击事件
		/// <summary>
		/// 添加
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbAdd_Click(object sender, System.EventArgs e)
		{
            // Only rebinds the grid; the GetDataSource handler reloads the period list, so the
            // grid shows what is stored now.
            this.dgItemList.DataBind();
		}

		/// <summary>
		/// 刷新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
            // The two nested ifs clear the session flag only when its text is "true" in any letter
            // case; any other non-null value stays in session. The rebind below runs in every
            // case.
            if (Session["DeleteVocationPeriod"] != null)
            if (Session["DeleteVocationPeriod"].ToString().ToLower() == "true") 
            {
                Session["DeleteVocationPeriod"] = null;
            }
            this.dgItemList.DataBind();
		}

		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbDelete_Click(object sender, System.EventArgs e)
		{
            // Like add, this only rebinds, so the grid reloads the stored list.
            dgItemList.DataBind();
        }
		#endregion 

		#region 页面装入

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Resources are prepared on every request, postbacks included, before the banner text
            // is looked up.
            PrepareResources(typeof(Attendance.VocationPeriodSetList));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("假期期间管理", "009019033183");
            // The check, the header set-up and the first bind run only on the first request; on
            // postbacks the grid is rebound only by the button handlers.
            if (!this.IsPostBack)
            {
                //检查加密
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception Err)
                {
                    // The return leaves the grid without headers or data once the error page
                    // redirect has been issued.
                    HrWebUIV92.Attendance.VocationPeriodSetList.RedirectErrorPage(this, Err);
                    return;
                }

                init_Grid();
                dgItemList.DataBind();
            }
		}

		/// <summary>
		/// 设置列头Caption
		/// </summary>
		private void init_Grid()
		{
            // Columns 1 to 4 must exist in the page markup; column 0 keeps whatever header the
            // markup gives it.
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("期间名称", "009019033088");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开始时间", "009019031410");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("结束时间", "009019031411");
            dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("备注", "009019031159");	
		}

		private DataTable dgItemList_DataSource()
		{
			return VocationPeriod.VocationPeriodList();
		}

		/// <summary>
		/// The sender is cast to KDGrid, so this handler may only be attached to a grid of that
		/// type.
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{	
			KDGrid gridList = (KDGrid)sender;

			DataTable DT;
			DT = dgItemList_DataSource();
			// When the list comes back null, the grid's previous DataSource is kept, but the key
			// field below is still set.
			if (DT != null)
			{
				try
				{
					gridList.DataSource = DT;
				}
				catch(Exception)
				{
					throw new Exception("dgItemList_GetDataSource is error!");
				}
			}

			// The row keys come from the table's "ID" column, so every returned table must have
			// that column.
			gridList.DataKeyField = "ID";

		}
		#endregion
	}
}
