using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Base.Workflow.Client.UserControls;
using Base.Workflow.Common;
using Base.Workflow.Model;
using Base.Workflow.WfAdapter;
using Base.Workflow.Enactment;
using Microsoft.Data.Odbc;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Workflow;
using Kingdee.ERP.Web.UI.WebControls;




namespace HRWebUI.Workflow	
{
	/// <summary>
	/// Summary description for Welcome.
	/// </summary>
	public class Welcome : KDBasePage
	{
		protected System.String DownloadPath;

		#region App Generated Code
		
		/// <summary>
		/// DownloadPath picks the download folder by culture: "zh-cht" gives CHT, "en" gives EN,
		/// and every other culture falls back to CHS.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(Welcome),true);
			// The comparison is on the lowered name, so any casing of the culture name matches.
			if (base.CultureName.ToLower() == "zh-cht")
			{
				DownloadPath = "CHT";
				return;
			}
			if (base.CultureName.ToLower() == "en")
			{
				DownloadPath = "EN";
				return;
			}
			DownloadPath = "CHS";

		}

		

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
	}
}
