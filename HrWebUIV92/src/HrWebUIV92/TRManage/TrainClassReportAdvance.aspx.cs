/*
 * Sets up the advanced filter page for the training-class report. On the first request it calls
 * CheckDog. If the query string names a saved filter schema, it splits that schema's HighLevels
 * text on '~' and fills the name, type and competency fields from it. Postbacks only load
 * resources.
 */
using System;
using System.Resources;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.FormatSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.OrgStructure;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

 
namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainClassReportAdvance 的摘要说明。
	/// </summary>
	public class TrainClassReportAdvance : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdTypeIds;
		protected System.Web.UI.WebControls.TextBox txtCompetencyName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompetencyIds;



		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置页面初始化代码
			PrepareResources(typeof(TrainClassReportAdvance));

			#region Check Dog
			if(!IsPostBack)
			{
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("cx");
				}
				catch(Exception ex)
				{
					// A failed check sends the user to the error page and returns before any
					// schema is read.
					RedirectErrorPage(this,ex);
					return;
				}

				if(Request["SchemaId"]!=null && Request["SchemaId"]!="")
				{
					FilterSchema schema=new FilterSchema(new Guid(Request["SchemaId"]));
					string highLevels=schema.HighLevels;
					//在幻灯页面保存过滤条件名称+"~"+职类+"~"+职类ID+~"T能力+"~"+"能力字典ID； 下取
					string[] strValues = highLevels.Split('~');
					// Exactly five segments are required. For example, "N~T~t1~C~c1" puts N in
					// txtName, T and t1 in the type text and IDs, and C and c1 in the competency
					// text and IDs; any other count leaves the fields as they are.
					if(strValues.Length==5)
					{
						this.txtName.Text=strValues[0];
						this.txtType.Text=strValues[1];
						this.hdTypeIds.Value=strValues[2];
						this.txtCompetencyName.Text=strValues[3];
						this.hdCompetencyIds.Value=strValues[4];
					}
				}
			}
			#endregion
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
