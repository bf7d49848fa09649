using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUIHelper;
using Kingdee.ERP.HRMS.BusinessFacade.Workflow;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.Web.UI.WebControls;
using Base.Workflow.Client.UserControls;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// 业务对象转换页面
	/// </summary>
	public class BObject : KDBasePage
    {
        protected KDDropDownList ddlObj;
        protected string sObjName;
        protected System.Web.UI.WebControls.Label lblObj;
        protected string sObjText;
        #region App Generated Code

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(BObject),true);
            // Missing query values become empty strings, so neither field is ever null past this
            // point.
            sObjName = Request["ObjName"] == null ? "" : Request["ObjName"].ToString();
            sObjText = Request["ObjText"] == null ? "" : Request["ObjText"].ToString();
            // This test is always true, so an item is added even when both values are empty.
            if (sObjName != null && sObjText != null)
            {
                // The item shows ObjText and carries ObjName as its value.
                ddlObj.Items.Add(sObjText, sObjName);
            }
        }
	
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the label text and Load handler exist
		/// early.
		/// </summary>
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
            lblObj.Text = HRResource.GetResource("业务对象:", "009001024341");
		}
		#endregion
	}
}
