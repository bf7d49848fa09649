/*
 * On a postback that carries a business object name in the hidden txtName field, fetches that
 * object's field XML through BOSManager's adapter. It then returns the XML in the hidden txtData
 * field. flag becomes true only when the fetch succeeds. On failure the exception goes to
 * ShowException and txtData keeps its posted value.
 */
using System;

using Kingdee.Erp.Base.Workflow.WfAdapter;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
	public class BObjectGetList : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtData;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUrl;
		protected string sXml="";
		protected string sBOName="";
		protected string sMessage = "";
		protected bool flag;

		private void Page_Load(object sender, System.EventArgs e)
		{	    
			sBOName = this.txtName.Value.ToString();
			this.PrepareResources(typeof(BObjectGetList), true); 

			// First requests and postbacks with an empty name skip the lookup, leaving sXml empty
			// and flag false.
			if(IsPostBack && sBOName!="")
			{
				BOSManager bosm = new BOSManager();				
				try
				{
					sXml = bosm.Adapter.GetOCMFieldsXmlStringByName(sBOName);
					this.txtData.Value=sXml;
					flag=true;
				}
				catch (Exception ex)
				{
					this.ShowException(ex);
				}		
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
