/*
 * Shows a fixed list of work results in a Repeater, each row holding a name, an empty comment and
 * a point value. Page_Load calls InitPage only on the first request. InitPage binds the Repeater,
 * and that bind builds an in-memory DataTable through dgItemList_GetDataSource. On postbacks
 * nothing is rebound, so the Repeater keeps whatever its own view state restores.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using System.Data.SqlClient;

namespace HRWebUI.WorkflowExcute
{
	/// <summary>
	/// 工作成果
	/// </summary>
	public class AppraiseProcessForm_Score : KDBasePage
	{
		/// <summary>
		/// Receives the in-memory table from dgItemList_DataBind.
		/// </summary>
		protected System.Web.UI.WebControls.Repeater dgItemList;

		/// <summary>
		/// 窗口加载
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(AppraiseProcessForm_Score));
			if (!IsPostBack)
			{
				InitPage();
			}
		}

		/// <summary>
		/// 初始化页面控件的值
		/// </summary>
		private void InitPage()
		{
			dgItemList_DataBind();
		}

		/// <summary>
		/// 绑定内容列表
		/// </summary>
		private void dgItemList_DataBind()
		{
			this.dgItemList.DataSource=dgItemList_GetDataSource();
            this.dgItemList.DataBind();
		}

		/// <summary>
		/// Builds the rows in code rather than loading them. Columns added by name alone are string
		/// columns, so a value such as 10 is stored as the text "10".
		/// </summary>
		private DataTable dgItemList_GetDataSource()
		{
			DataTable dt =new DataTable();
			dt.Columns.Add("Name");
			dt.Columns.Add("Comment_");
            dt.Columns.Add("Point");

			System.Data.DataRow dr;
			dr = dt.NewRow();
			// Only the first three names go through HRResource.GetResource. The "v9.2开发" rows are
			// written as literal text.
			dr[0] =Kingdee.ERP.HRMS.Common.HRResource.GetResource("招聘3人","009036041513");
			dr[1] = "";
			dr[2]=10;
			dt.Rows.Add(dr);

			dr = dt.NewRow();
			dr[0] =Kingdee.ERP.HRMS.Common.HRResource.GetResource("蛇口实施","009036041514");
			dr[1] = "";
			dr[2]=30;
			dt.Rows.Add(dr);

			dr = dt.NewRow();
			dr[0] =Kingdee.ERP.HRMS.Common.HRResource.GetResource("公司实施","009036041515");
			dr[1] = "";
			dr[2]=30;
			dt.Rows.Add(dr);

			dr = dt.NewRow();
			dr[0] = "v9.2开发";
			dr[1] = "";
			dr[2]=30;
			dt.Rows.Add(dr);

			dr = dt.NewRow();
			dr[0] =Kingdee.ERP.HRMS.Common.HRResource.GetResource("公司实施","009036041515");
			dr[1] = "";
			dr[2]=30;
			dt.Rows.Add(dr);

			dr = dt.NewRow();			
			dr[0] = "v9.2开发";
			dr[1] = "";
			dr[2]=30;
			dt.Rows.Add(dr);

			return dt;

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
