/*
 * Prepares the filter page for the salary point grade report on its first request. It reads the
 * user's permission codes for one menu node and stops with an alert when there are none. It then
 * fixes the unit code, either from a saved filter schema or from the user's own organisational
 * unit. Finally the permission codes are joined into RangesCode, which is kept in ViewState for
 * later requests.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using HRWebUI = Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using System.Web.UI.WebControls;
using System.Data.OleDb;

namespace Kingdee.HR_SLWeb.SLSystem
{
	public class SLSalaryReportAdvance : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtGradeVerName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden unitcode;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.HtmlControls.HtmlInputHidden schemeid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden jobid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden GradeVerGUID;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SLSalaryReportAdvance));
			// Cleared on every request so a script from an earlier response is not emitted again.
			ltscript.Text = string.Empty;
			if (!IsPostBack)
			{
				this.schemeid.Value=Request["SchemaId"];
				string[] aryPermissionCode = WebUtils.GetPermissionCode(new Guid("6353972c-486f-4500-a608-6b2ae94e271f"));
				if (aryPermissionCode.Length == 0)
				{
					// The script shows an alert and sends the parent frame back to the report
					// list; Response.End then stops the page.
					string strMsg = @"<script>alert('" + HRResource.GetResource("您的权限不够，请与管理员联系！", "009024037414") + @"');parent.self.location = '../Report/WebReport_Main.aspx?ReportType=91';</script>";
					Response.Write(strMsg);
					Response.End();
					return;
				}

				//往分析字段范围加数据
				ReportRefData objReportRefData = new ReportRefData("SalaryPointGradeFilter");
				DataTable dtTable = objReportRefData.MultiTableInfo;
				for (int i = 0; i < dtTable.Rows.Count; i++)
				{
					ListItem newItem = new ListItem();
					// CurrentLanguage must be present in the session. "zh-cht" and "en" pick the
					// traditional Chinese and English names; any other value picks the default
					// name.
					switch (this.Session["CurrentLanguage"].ToString().ToLower())
					{
						case "zh-cht":
							newItem.Text = dtTable.Rows[i]["TableChtName"].ToString();
							break;
						case "en":
							newItem.Text = dtTable.Rows[i]["TableEnName"].ToString();
							break;
						default:
							newItem.Text = dtTable.Rows[i]["TableName"].ToString();
							break;
					}
					newItem.Value = dtTable.Rows[i]["TableID"].ToString();
				}
				Guid orgUnitId = BaseFramework.ID;
				User objUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(System.Web.HttpContext.Current.User.Identity.Name);
				Employee employee = objUser.Owner;
				string strOrgUnitCode;
				// The user's unit code comes from their department first, then their company. Only
				// when both are null does it come from GetOrganizationalUnit with the current
				// framework ID.
				if (employee.Department != null)
				{
					strOrgUnitCode = employee.Department.Code;
					string strOrgUnitName = employee.Department.Name;
				}
				else if (employee.Company != null)
				{
					strOrgUnitCode = employee.Company.Code;
					string strOrgUnitName = employee.Company.Name;
				}
				else
				{
					OrganizationalUnit objOrg = OrganizationalUnit.GetOrganizationalUnit(orgUnitId, "KD01");
					strOrgUnitCode = objOrg.Code;
					string strOrgUnitName = objOrg.Name;
				}
				if (Request["SchemaId"] != null && Request["SchemaId"] != "")
				{
					FilterSchema objFilterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
					string strGradeFilter = objFilterSchema.HighLevels;
					// HighLevels must hold at least three tilde-separated parts, in the order unit
					// code, grade version GUID, grade version name; for "U1~G1~V1" the three
					// fields get "U1", "G1" and "V1".
					string[] strFilters = strGradeFilter.Split('~');
					unitcode.Value = strFilters[0];
					GradeVerGUID.Value = strFilters[1];
					txtGradeVerName.Text = strFilters[2];
				}
				else
				{
					bool isCodeInOrgsCode = false;
					// This is a case-insensitive substring test. With permission codes "01.02" and
					// "03" and a user code "01.02.005", the first code is found and the user's own
					// code is used; otherwise the first permission code becomes the unit code.
					foreach (string strTemp in aryPermissionCode)
					{
						if (strOrgUnitCode.ToUpper().IndexOf(strTemp.ToUpper()) != -1)
						{
							isCodeInOrgsCode = true;
							break;
						}
					}
					if (isCodeInOrgsCode)
					{
						unitcode.Value = strOrgUnitCode;
					}
					else
					{
						OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(orgUnitId, aryPermissionCode[0]);
						unitcode.Value = aryPermissionCode[0];
					}
				}

				//保存权限范围
				string strRangesCode = string.Empty;
				// Joins the codes with commas and no spaces: "01.02" and "03" give "01.02,03".
				foreach (string strTemp in aryPermissionCode)
				{
					if (strRangesCode != string.Empty)
						strRangesCode += ",";
					strRangesCode += strTemp;
				}
				RangesCode = strRangesCode;
			}
		}

		/// <summary>
		/// Returns an empty string until set, so reading it before the first load completes yields
		/// no ranges.
		/// </summary>
		protected string  RangesCode
		{
			get
			{
				if (this.ViewState["RangesCode"] != null)
					return ((string)(this.ViewState["RangesCode"]));
				return string.Empty;
			}

			set
			{
				this.ViewState["RangesCode"] = value;
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			this.InitializeComponent();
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
