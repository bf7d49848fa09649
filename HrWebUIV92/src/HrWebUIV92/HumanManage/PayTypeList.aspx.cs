/*
 * Lists classification rows for the current user in a grid whose column headers are localized on
 * every request. On the first request Page_Load binds the grid. The GetDataSource handler wired in
 * InitializeComponent supplies the table from PAItem.GetClsData and keys the rows by FClsID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI.WebControls.Bcm;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;


namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// PayTypeList 的摘要说明。
	/// </summary>
	public partial class PayTypeList : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
		protected System.Web.UI.WebControls.ImageButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		#region 函数
		/// <summary>
		/// Columns 1 to 6 get header text from resources, and column 0 keeps its markup header, so
		/// these indices must follow the grid's column order.
		/// </summary>
		private void initDgItemList ()
		{
			dgItemList.Columns[1].HeaderText=HRResource.GetResource("名称","009019032576");   						
			dgItemList.Columns[2].HeaderText=HRResource.GetResource("机构名","009019032577");   							
			dgItemList.Columns[3].HeaderText=HRResource.GetResource("年度","009019032578");   							
			dgItemList.Columns[4].HeaderText=HRResource.GetResource("期间","009019032579");   							
			dgItemList.Columns[5].HeaderText=HRResource.GetResource("次数","009019032580");   							
			dgItemList.Columns[6].HeaderText=HRResource.GetResource("多类别","009019032581");   		

		}

		#endregion

		#region 页面事件

		/// <summary>
		/// Headers are set again on postbacks, but the grid is bound only on the first request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PayTypeList));
			initDgItemList();
			
			if (!IsPostBack)
			{
				dgItemList.DataBind();

			}
						
		}

	
		protected System.Data.DataTable GetDatasource()
		{
			// This is always passed as 0, so only the user name varies between requests.
			int lDeptID = 0;
			string username = WebUtils.GetCurrentUserName();;
			
			DataTable myDt = new DataTable();
		
			// The empty table created above is replaced by whatever this call returns.
			myDt = PAItem.GetClsData(lDeptID, username);
			return myDt;
		
		}


		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{		
			Kingdee.Web.UI.WebControls.KDGrid senderGrid=(Kingdee.Web.UI.WebControls.KDGrid)sender;			
			senderGrid.DataSource = GetDatasource();
			// Rows are keyed by the FClsID column, so the returned table has to contain it.
			senderGrid.DataKeyField = "FClsID";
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
			this.dgItemList.GetDataSource += new System.EventHandler(dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion



	}
}
