/*
 * Restores the advanced filter of an employee survey report from a saved filter schema and keeps
 * the current user's permission range codes across postbacks. On first load Page_Load localizes
 * the checkbox, stores the range codes through RangesCode and, when the request names a SchemaId,
 * passes that schema's HighLevels string to InitialControl. InitialControl splits that string on
 * '|' into id and text pairs.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
	public class EmpSurveyReport_Advance : Kingdee.HR.Base.KDBasePage
	{
		#region Web控件

        protected System.Web.UI.WebControls.TextBox txtOrg;
		
		/// <summary>
		/// Each HtmlInputHidden holds the ids whose names the matching TextBox shows;
		/// InitialControl fills both members of a pair from one schema string.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEmp;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdOrgId;
		protected System.Web.UI.WebControls.LinkButton lbtPeriodSelected;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRole;
		protected System.Web.UI.WebControls.TextBox txtRole;
		protected System.Web.UI.WebControls.TextBox txtPeriod;
		//考核对象范围
		protected string RangesCode
		{
			// Returns an empty string until a value has been stored, so callers never see null.
			get
			{
				//判断是否有缓存，如果有返回缓存里的值，如果没有返回空值
				if (this.ViewState["RangesCode"] == null)
					return string.Empty;
				else
					return this.ViewState["RangesCode"].ToString();
			}
			set
			{
				this.ViewState["RangesCode"] = value;
			}
		}
		protected System.Web.UI.WebControls.CheckBox chkOnlyShowTotal;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdOnlyShowTotal;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;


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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region
		#region 页面载入
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(EmpSurveyReport_Advance));

			// Controls keep their values through view state on postback, so setup and the schema
			// restore happen only once.
			if(!IsPostBack)
			{
				chkOnlyShowTotal.Text = HRResource.GetResource("只显示评价总分", "009036042120");


				Guid[] operts     = new Guid[1]{new Guid("3d183818-b506-4b70-b468-344b07e0a730")};
				RangesCode           = WebUtils.GetPermissionCode(operts);
				if(Request["SchemaId"]!=null && Request["SchemaId"]!="")
				{
					FilterSchema filterschema = new FilterSchema(new Guid(Request["SchemaId"]));
					InitialControl(filterschema.HighLevels);
				}
			}
		}

		#endregion


		#region 初始化页面
		private void InitialControl(string values)
		{
			if(values =="")
			{
				return;
			}

			string[] mystr = values.Split('|');
			// Only a nine-field string is applied, for example
			// 'orgId|OrgName|periodId|PeriodName|empIds|EmpNames|roleIds|RoleNames|true'; any
			// other field count leaves every control unchanged.
			if(mystr.Length == 9)
			{
				hdOrgId.Value = mystr[0];
				txtOrg.Text	  = mystr[1];
				hdPeriodId.Value = mystr[2];
				txtPeriod.Text	 = mystr[3];
                hdEmpId.Value = mystr[4];
				txtEmp.Text		= mystr[5];
				hdRole.Value	= mystr[6];
				txtRole.Text	= mystr[7];
				// Only the exact lowercase 'true' checks the box; 'True' or any other text
				// unchecks it.
				if(mystr[8] == "true")
				{
					this.chkOnlyShowTotal.Checked = true;
				}
				else
				{
					this.chkOnlyShowTotal.Checked = false;
				}
			}

		}
		#endregion
		#endregion
	}
}
