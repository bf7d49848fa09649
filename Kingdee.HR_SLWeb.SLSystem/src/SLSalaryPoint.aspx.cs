/*
 * Renders the list of salary point items. The first request calls LoginLib.CheckDog with "epa" and
 * then checks the menu permission for guidNodeID, redirecting to an error page if either fails. On
 * every request, postbacks included, InitData fetches the items through the SLBF object for
 * SalaryPointItem. It then writes them straight into the response with LedgerDataDispose.Parking.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BudgetSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;		//UserManager
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;		//UserManager
using HRMSUIV92.UserControls;
using Kingdee.HR_SLBF;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.SystemFrameworks.Encrypt;

namespace Kingdee.HR_SLWeb.SLSystem
{
	public class SLSalaryPoint : KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;
		protected framebase MyBanner1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SLSalaryPoint));
			this.MyBanner1.text = HRResource.GetResource("薪点项目维护", "009024037644");

			Guid guidNodeID = new Guid("DDD5E41A-B006-4041-B940-93C5E77119F2");  //菜单权限分配ID
			if (!this.IsPostBack == true)
			{
				try
				{
					// A failed check throws; RedirectErrorPage handles it and the return skips the
					// permission test.
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("epa");
				}
				catch (Exception exc)
				{
					RedirectErrorPage(this, exc);
					return;
				}
				if (!WebUtils.ValidatePermission(guidNodeID))
				{
					string strUrl = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
					strUrl += Server.UrlEncode(HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037615"));
					Response.Redirect(strUrl);
					return;
				}
			}
			// This call sits outside the IsPostBack block, so the list is written again on every
			// postback.
			this.InitData();
		}

		private void InitData()
		{
			DataTable dtResult = null;
			string strResult = "";
			Kingdee.ERP.HRMS.Common.DataDispose.LedgerDataDispose objData = new Kingdee.ERP.HRMS.Common.DataDispose.LedgerDataDispose();
            ISLBFObject objSLBF = SLBF.Instance.GetTypeObject(typeof(SalaryPointItem));
			try
			{
				dtResult = objSLBF.GetList("");

				// Headings and widths are pipe-delimited with a trailing pipe. Both hold eleven
				// entries whose positions must stay aligned, so adding a column means adding to
				// both strings.
				objData.ColHead = HRResource.GetResource("ID|代码|名称|繁体名称|英文名称|类型|创建时间|薪点定级表表名|薪酬标准表字段名|备注|type|", "009024037646");
				objData.ColWidth = "10|80|120|120|120|120|100|10|10|150|10|";
				// With no rows nothing is written to the response.
				if (dtResult.Rows.Count > 0)
				{
					strResult = objData.Parking(dtResult);
					this.Response.Write(strResult);
				}
			}
			catch (Exception exc)
			{
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("取数失败", "009024037262"));
				// Both parts are URL-encoded so the tilde-joined ErrMsg survives inside the nested
				// DialogURL query value.
				string strSysErr = Server.UrlEncode(exc.Message);
				string strDlgUrl = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strSysErr;
                // The error is reported by a MsgWindow script placed in ltscript rather than by a
                // redirect.
                this.ltscript.Text = "MsgWindow(\"" + strDlgUrl + "\",'" + HRResource.GetResource("取数失败", "009024037262") + "');";
			}
			finally
			{
				dtResult = null;
				objData = null;
			}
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
