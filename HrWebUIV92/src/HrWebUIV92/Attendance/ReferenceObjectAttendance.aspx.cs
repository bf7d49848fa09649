/*
 * Lets the user browse either attendance periods or vacation periods in two grids, chosen with a
 * category dropdown. First load fills the category list and the column headers, then binds the
 * period-type dropdown and the attendance grid. The GetDataSource handlers wired to the grids each
 * show their own panel, hide the other and supply data. The attendance grid gets the periods of
 * the selected type with status other than 0, sorted by period number; the vacation grid gets the
 * full vacation period list. Changing the period type rebinds the attendance grid, and choosing
 * the vacation category hides the period-type dropdown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;


using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Microsoft.Web.UI.WebControls;
namespace HrWebUIV92.Attendance
{
	/// <summary>
	/// Summary description for ReferenceObjectAttendance.
	/// </summary>
	public class ReferenceObjectAttendance : KDBasePage
	{
		#region Web Form Designer generated code

		protected Kingdee.Web.UI.WebControls.KDGrid dgAttendanceList;
		protected Kingdee.Web.UI.WebControls.KDGrid dgVocationList;
		/// <summary>
		/// Its values "attendance" and "vacation" decide which panel and grid are shown.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlCategory;

		/// <summary>
		/// Lists period types with ID as the value; the selected ID is later parsed as a Guid.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Label lblSelectText;

		protected System.Web.UI.WebControls.Panel PanelVocationList;
		protected System.Web.UI.WebControls.Panel PanelAttendanceList;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_confirm;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlCategory.SelectedIndexChanged += new System.EventHandler(this.ddlCategory_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.dgAttendanceList.GetDataSource += new System.EventHandler(this.dgAttendanceList_GetDataSource);
			this.dgVocationList.GetDataSource += new System.EventHandler(this.dgVocationList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			btn_confirm.Text = HRResource.GetResource("确定","009019027594");
			btn_cancel.Text = HRResource.GetResource("取消","009019027595");
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            PrepareResources(typeof(ReferenceObjectAttendance));

			if(!IsPostBack)
			{
				this.lblSelectText.Text=HRResource.GetResource("请选择类别：","009019033089");
				this.ddlCategory.Items.Add(new ListItem(HRResource.GetResource("考勤周期","009019032836"),"attendance"));
				this.ddlCategory.Items.Add(new ListItem(HRResource.GetResource("假期期间","009019033197"),"vacation"));
				// Headers are set by position, so indexes 1 to 4 here must line up with the grid's
				// declared columns.
				this.dgAttendanceList.Columns[1].HeaderText=HRResource.GetResource("周期编号","009019032893");
				this.dgAttendanceList.Columns[2].HeaderText=HRResource.GetResource("开始日期","009019032718");
				this.dgAttendanceList.Columns[3].HeaderText=HRResource.GetResource("结束日期","009019033087");
				this.dgAttendanceList.Columns[4].HeaderText=HRResource.GetResource("状态","009019031893");
				this.dgVocationList.Columns[1].HeaderText=HRResource.GetResource("期间名称","009019033088");
				this.dgVocationList.Columns[2].HeaderText=HRResource.GetResource("开始时间","009019031410");
				this.dgVocationList.Columns[3].HeaderText=HRResource.GetResource("结束时间","009019031411");
				IniPage();
			}
		}
		
		private void IniPage()
		{
			// After the period types are bound, the grid is bound again only if a type is
			// selected; with no types SelectedValue is empty.
			this.BindAttendancePeriod();            
			
			string type = this.ddlPeriod.SelectedValue;

			if (type.Length > 0)
			{
				this.dgAttendanceList.DataBind();
			}
            
		
		}

        /// <summary>
        /// Called on first load and when the attendance category is chosen; it also shows ddlPeriod
        /// again after the vacation branch has hidden it.
        /// </summary>
        private void BindAttendancePeriod() 
        {
            this.ddlPeriod.Visible = true;
            DataTable dt = AttBizPeriodType.GetList();
            this.ddlPeriod.DataSource = dt;
            this.ddlPeriod.DataTextField = "Name";
            this.ddlPeriod.DataValueField = "ID";
            this.ddlPeriod.DataBind();
            // An empty list of period types skips binding the grid.
            if (dt.Rows.Count > 0)
            {
                this.dgAttendanceList.DataBind();
            }
        }
		

		protected DataView GetAttendanceDatasource()
		{
			DataView dataSource;

			// An empty selection yields an empty view rather than an error from the Guid
			// constructor; a non-empty value that is not a GUID makes it throw.
			string type = this.ddlPeriod.SelectedValue.Trim().ToLower();

			if (type.Length > 0)
			{
				AttBizPeriodCollection attPeriods=new AttBizPeriodCollection();
				DataTable dt = attPeriods.GetListByTypeID(new Guid(type));

				dataSource = new DataView();
				dataSource.Table = dt;
				// Rows whose status is 0 are left out of the view.
				dataSource.RowFilter = "status <> 0";
                
                //按照周期编号排序--如：201001M201002Q201003S201004Y
                dataSource.Sort = "PERIODNO";  
			}
			else
			{
				// A DataView with no table gives the grid no rows.
				dataSource = new DataView();
			}

			return dataSource;
		}

		protected DataTable GetVocationDatasource()
		{
			return VocationPeriod.VocationPeriodList();
		}
        
		private void dgVocationList_GetDataSource(object sender, EventArgs e)
		{
			// Each data handler swaps the panels, so the grid that supplies data is the one that
			// is visible.
			this.PanelAttendanceList.Visible = false;
			this.PanelVocationList.Visible = true;

			this.dgVocationList.DataSource = this.GetVocationDatasource();
			this.dgVocationList.DataKeyField = "ID";
		}
        
		private void dgAttendanceList_GetDataSource(object sender, EventArgs e)
		{
			this.PanelAttendanceList.Visible = true;
			this.PanelVocationList.Visible = false;

			this.dgAttendanceList.DataSource = this.GetAttendanceDatasource();
			this.dgAttendanceList.DataKeyField = "ID";
		}

		private void ddlPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only emptiness matters here, so the value is trimmed but not lowercased.
			string type = this.ddlPeriod.SelectedValue.Trim();

			if (type.Length > 0)
			{
				this.dgAttendanceList.DataBind();
			}
		}

		private void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any non-empty value other than "attendance" takes the vacation branch.
			string type=this.ddlCategory.SelectedValue.Trim().ToLower();
			if(type.Length>0)
			{
				if(type == "attendance")
				{
					this.PanelVocationList.Visible = false;
					this.PanelAttendanceList.Visible = true;
					this.BindAttendancePeriod();
					
				}
				else
				{
					// Period types apply only to attendance, so the dropdown is hidden;
					// BindAttendancePeriod makes it visible again.
					this.ddlPeriod.Visible = false;
					this.PanelVocationList.Visible = true;
					this.PanelAttendanceList.Visible = false;
					this.dgVocationList.DataBind();
				}
			}
		}

		protected string GetStatus(object obj)
		{
			string status = "";
			// obj must render as an integer; for example 2 returns the localized text for key
			// 009019027624, and values other than 0, 1 and 2 return an empty string.
			int number = int.Parse(obj.ToString());
			switch(number)
			{   
				case 0 :status= HRResource.GetResource("未启用","009019033090");break;
				case 1 :status= HRResource.GetResource("启用","009019033091");break;
				case 2 :status= HRResource.GetResource("关闭","009019027624");break;
			}
			return status;
		}

	}
}
