/*
 * Shows organizational units that match a search key within one framework. The framework ID and
 * key come from the query string on every load, and the grid pulls its rows through the
 * GetDataSource event, which calls dgItemList_GetDatasource. Besides returning the units, that
 * method writes a client script into ltgotopage, chosen by framework, that navigates the parent
 * window to a settings page for the picked row.
 */
using System;
using System.Collections;
using System.Web.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Info;
using Kingdee.ERP.HRMS.Common.BDObject;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// Summary description for SearchUnitResult.
	/// </summary>
	public class SearchUnitResult : KDBasePage
	{
		protected KDGrid KDGrid1;
		protected System.Web.UI.WebControls.Literal ltgotopage;

		protected string m_key;
		protected Guid m_fid;
		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid kdg = (KDGrid)sender;
			kdg.DataSource = dgItemList_GetDatasource();
			// Rows are keyed by the ID field of each returned unit.
			kdg.DataKeyField = "ID";
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(SearchUnitResult));
			KDGrid1.Columns[1].HeaderText = HRResource.GetResource("名称","009019027872"); 
			KDGrid1.Columns[2].HeaderText = HRResource.GetResource("上级","009019030904"); 
			KDGrid1.Columns[3].HeaderText = HRResource.GetResource("创建时间","009019029394"); 
			// These are set before binding so the data source callback sees them; fid must be a
			// valid GUID or the constructor throws.
			m_fid = new Guid(Request.QueryString["fid"]);
			m_key = Request.QueryString["key"];
			if(!IsPostBack)
			{
				KDGrid1.DataBind();
			}
		}

		protected System.Collections.ICollection dgItemList_GetDatasource()
		{
			// Stays null for frameworks other than the base one, so only base-framework searches
			// pass permission ranges.
			string[] ranges = null;
			if(m_fid == Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework.TeamFramework.ID)
			{
				// The script appends selectedid, which is resolved in the browser, not here.
				ltgotopage.Text = "window.parent.navigate('TeamSetting.aspx?unitid='+selectedid);";
			}
			else if(m_fid == Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework.BaseFramework.ID)
			{
				ltgotopage.Text = "window.parent.navigate('../OrganizationalManage/OrgUnitFrameset.aspx?framebasename=orgunit&treeviewname=orgunit&frmrighturl=../Public/WelCome.aspx&SelectType=OrgUnit&ShowType=OrgUnit&ShowLevel=3&FrameworkId=efd9de08-df92-48c9-9ad4-adfdbf66af2b&SelectedID='+selectedid);";
				// A missing session flag counts as true, so the first permission object is used
				// unless the flag holds some other value.
				if(Session["IsFromRenShiGuanLiUnit"] == null || Session["IsFromRenShiGuanLiUnit"].ToString().ToLower() == "true")
				{
					ranges = WebUtils.GetUserPermissionRanges(new Guid("203D5E11-F06B-4EA2-8835-1638C341E534"));
				}
				else
				{
                    ranges = WebUtils.GetUserPermissionRanges(new Guid("7A55A6CB-FCDE-46A4-A98E-E8C53FEC9D33"));
				}
			}
			else
			{
				ltgotopage.Text = "window.parent.navigate('UserDefinedSetting.aspx?fid=" + m_fid.ToString() + "&unitid='+selectedid);";
			}


			OrganizationalUnitCollection units = OrganizationalUnit.GetSearchResult(m_fid,m_key,ranges); 
			return units;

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
		}
		#endregion
	}
}
