/*
 * Lists the workflow process owners whose ids are stored comma-separated in session. The grid
 * requests its rows through its GetDataSource event. The handler for that event builds an OR
 * filter from the ids and queries ServiceDB. Column headers are localized and the grid is bound
 * only on the first request.
 */
using System;

using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
	public class ProcessOwnerDispose : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected global::Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(ProcessOwnerDispose), true); 
			this.MyBanner1.text = HRResource.GetResource("流程拥有者","009001024408");
			
			if(!this.IsPostBack)
			{
				this.InitialGrid();
				this.dgItemList.DataBind();
			}
		}
		private void InitialGrid()
		{
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("类型","009001024397");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("拥有者","009001024409");
		}
		/// <summary>
		/// With session value "A,B," the filter becomes "(a.OwnerId='A' or a.OwnerId='B' or  1=2)
		/// ". Empty segments are skipped, apostrophes are doubled, and the closing 1=2 ends the
		/// last "or", so a list of only commas matches no rows. With no session value, an empty
		/// table is returned.
		/// </summary>
		System.Data.DataTable dgItemList_GetDatasource()
		{
			string owner = (string)(Session["Kingdee.Erp.Base.Workflow.Process.Owner"]);
			
			if(owner != null)
			{
				string[] owners = owner.Split(',');
				owner = "(";
				foreach(string str in owners)
				{
					if(str != "")
					{
						owner += "a.OwnerId='" + str.Replace("'", "''") + "' or ";
					}
				}
				owner += " 1=2) ";
				return ServiceDB.GetProcessOwnerListByFilter(this.ConnectionInfo,owner);
			}
			return new System.Data.DataTable(); 
		}
		private void GetDataSource(object sender, System.EventArgs e)
		{
			this.dgItemList.DataSource = this.dgItemList_GetDatasource();
			// OwnerId must be a column of the returned table, because the grid uses it as each
			// row's key.
			this.dgItemList.DataKeyField = "OwnerId";
		}

		#region Web 窗体设计器生成的代码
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource); 
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
