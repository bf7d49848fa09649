/*
 * Fetches the permission range codes for one fixed access-control type on every load and offers
 * them to the page as a single comma-joined string.
 */
using System;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
namespace HrWebUIV92.Appraisal
{
	public class SolutionCreate_Step3:KDBasePage
	{
		protected string[] rangeCodes;
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SolutionCreate_Step3));
			//权限
			//管理工具
			rangeCodes = WebUtils.GetPermissionCode(new Guid("47B90E99-1A51-4541-8F15-779BFB5CF6E1"));
		}
	     
		/// <summary>
		/// Joins rangeCodes with commas and no trailing separator, e.g. {"A","B","C"} gives
		/// "A,B,C", and an empty array gives an empty string. It must be called after Page_Load has
		/// filled the array.
		/// </summary>
		protected string GetRangeCodesString()
		{
   			string rangeCodesString = string.Empty;
   			for(int i = 0 ;i < rangeCodes.Length; i++)
			{
				if (i != 0)
				{
					rangeCodesString += ",";
				}
				rangeCodesString += rangeCodes[i];
			}
			return rangeCodesString;
		}
		
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
