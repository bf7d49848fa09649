using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using base_Workflow=Base.Workflow;
using Base.Workflow.Client.UserControls;
using Base.Workflow.Common;
using Base.Workflow.Model;
using Base.Workflow.WfAdapter;
using Base.Workflow.Enactment;
using Microsoft.Data.Odbc;
using Base.CSharpShell;
using HRWebUI.Workflow;


namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// Summary description for WfProcDefToolBar.
	/// </summary>
	public class WfProcDefToolBar : KDBasePage
	{
		/// <summary>
		/// XmlWfProcDef is declared for the markup; no code here sets its content.
		/// </summary>
		protected System.Web.UI.WebControls.Xml XmlWfProcDef;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Page_Init calls InitializeComponent, which only attaches Page_Load.
		/// </summary>
		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}	
		#region App Generated Code
		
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
