/*
 * Edits the display settings of an organization view: level, name, description, colour scheme and
 * an option to show unit principals. Page_Load localizes the labels and the five colour items on
 * every request. Then, unless this is a postback with an id, it fills the fields from request
 * values and locks level and colour when a level was given. The two buttons are only given their
 * captions here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;




namespace HrWebUIV92.OrganizationalManage
{
	public class OrgViewProp : Kingdee.HR.Base.KDBasePage
	{
      protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
      protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
	  protected System.Web.UI.WebControls.Label Label2;
	  protected System.Web.UI.WebControls.Label Label3;
	  protected System.Web.UI.WebControls.TextBox tbLevel;
	  protected System.Web.UI.WebControls.TextBox tbName;
	  protected System.Web.UI.WebControls.TextBox tbDescription;
	  protected System.Web.UI.WebControls.Label Label4;
	  protected System.Web.UI.WebControls.DropDownList ddlColor;
	  protected System.Web.UI.WebControls.Label Label1;
	  protected System.Web.UI.WebControls.Label lblNumber;
		protected System.Web.UI.WebControls.CheckBox IsShowUnitPrincipalInfo;
		/// <summary>
		/// Holds Request["id"], or an empty string when absent; it decides whether postbacks keep
		/// their posted values.
		/// </summary>
		protected string Id;
		protected System.Web.UI.WebControls.TextBox tbNumber;
		protected string Msg = "";
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(OrgViewProp));
			Id=Request["id"];
            lblNumber.Text = HRResource.GetResource("顺序号", "009019029580");
			Label1.Text = HRResource.GetResource("展现层次", "009019030065");
			Label2.Text = HRResource.GetResource("版本名称", "009019030066");
			Label3.Text = HRResource.GetResource("版本描述", "009019030067");
			Label4.Text = HRResource.GetResource("颜色方案", "009019030068");
			// Items 0 to 4 must already exist in the dropdown, or the indexer throws.
			ddlColor.Items[0].Text = HRResource.GetResource("默认方案", "009019030345");
			ddlColor.Items[1].Text = HRResource.GetResource("紫色橙", "009019030078");
			ddlColor.Items[2].Text = HRResource.GetResource("蓝色氖", "009019030079");
			ddlColor.Items[3].Text = HRResource.GetResource("刀尖蓝", "009019030080");
			ddlColor.Items[4].Text = HRResource.GetResource("金属黄", "009019030081");
			IsShowUnitPrincipalInfo.Text = HRResource.GetResource("显示负责人职位及负责人", "009019030346");
			// Reset on every request, postbacks included, because this runs before the early
			// return.
			IsShowUnitPrincipalInfo.Checked = false;
			if (Id == null)
			{
				Id = "";
			}

			// With an id, a postback returns here so the posted field values are not replaced;
			// without an id, the fields are refilled from the request every time.
			if (IsPostBack && Id != "") 
			{
				return ;
			}

			// Request[] looks in the query string, then form fields, cookies and server variables.
			if (Request["level"] != null)
			{
				tbLevel.Text = Request["level"];
			}
			if (Request["color"] != null)
			{
				// A value that matches none of the dropdown's items makes SelectedValue throw an
				// ArgumentOutOfRangeException.
				ddlColor.SelectedValue = Request["color"];
			}
			if (Request["name"] != null)
			{
				tbName.Text = Request["name"];
			}
			if (Request["description"] != null)
			{
				tbDescription.Text = Request["description"];
			}			

			// Any non-empty level locks both the level and colour controls.
			if (tbLevel.Text != "") 
			{
				tbLevel.Enabled = false;
				ddlColor.Enabled = false;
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
			this.btn_sure_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
			this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
		}
		#endregion
	}
}
