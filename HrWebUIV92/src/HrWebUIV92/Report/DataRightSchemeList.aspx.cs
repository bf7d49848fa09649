/*
 * Lists data-right schemes in a KDGrid whose rows come from DataRightScheme.GetSchemeList through
 * the GetDataSource handler, with FID as each row's key. On first load the page stops with an
 * alert if the session holds no connection string. Otherwise it registers FName as the grid's name
 * attribute and localizes the column headers. The grid is bound again on every request.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.Report
{
	/// <summary>
	/// 数据权限列表页面
	/// </summary>
	public class DataRightSchemeList : Kingdee.HR.Base.KDBasePage
	{
		#region "Assistant Function"
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;

		private void InitialGrid()
		{
			// Only columns 1 to 3 get headers here; column 0 keeps whatever the markup defines.
			KDGrid1.Columns[1].HeaderText =HRResource.GetResource("编号", "009019027871");
			KDGrid1.Columns[2].HeaderText =HRResource.GetResource("名称", "009019027872");
			KDGrid1.Columns[3].HeaderText =HRResource.GetResource("备注", "009019027873");
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{


			PrepareResources(typeof(DataRightSchemeList));

			if(!this.Page.IsPostBack)
			{
				if( Session.Contents["ConnectionString"]==null)
				{//数据库连接已断开
					string jspstr="<script>alert('"+HRResource.GetResource("数据库连接已断开，请重新连接！", "009019027874")+"');</script>";
					Response.Write(jspstr);
					// Response.End ends the request here, so the grid setup and the DataBind below
					// never run when there is no connection string.
					Response.End();
				}
				KDGrid1.RegisteRequireGenerateAttribute("name", "FName");
				InitialGrid();

			}
            
			// Runs on postbacks too, so the grid is rebound on every request; the rows come from
			// the GetDataSource handler wired in InitializeComponent.
			KDGrid1.DataBind();
		}

		private void GetDataSource(object sender, EventArgs e)
		{
			DataRightScheme dataRightScheme=new DataRightScheme();
			this.KDGrid1.DataSource = dataRightScheme.GetSchemeList();
			this.KDGrid1.DataKeyField = "FID";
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
			this.KDGrid1.GetDataSource += new System.EventHandler(this.GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
