/*
 * Maintains attached-table data for an organizational unit or a position through two input
 * controls. Every load reads TableID, the unit or position ID and flags from the query string. It
 * decides whether the table is single-record or multi-record, then points both controls at the
 * same key column and item type. Mode flags are kept in ViewState. Save, delete and refresh each
 * end by redirecting to this page with rebuilt query parameters, so the next request sets the
 * controls up again from the URL.
 */
using System;
using System.Web.UI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Info;
using Kingdee.ERP.HRMS.Common.BDObject;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// PropOrganizationalAttach 的摘要说明。
	/// </summary>
	public class PropOrganizationalAttach : KDBasePage
	{

		#region Private Property

		/// <summary>
		/// 操作实体的标志是不是单例,yes表示是单例，no表示不是单例
		/// </summary>
		protected string singleton 
		{
			// Holds "yes" or "no" as set by Page_Load, and is empty until then.
			get
			{
				if(ViewState["singleton"] != null)
					return ViewState["singleton"].ToString();
				else
					return string.Empty;

			}
			set
			{
				ViewState["singleton"] = value;
			}
		
		}

		/// <summary>
		/// apply是否用于单元，是则为true,不是为false。这样方便了人员职务共用此页面信息定义
		/// </summary>
		protected string isUnit 
		{
			// Holds the lowercased IsUnit parameter; only the value "false" switches the page to
			// positions, and anything else, including empty, means units.
			get
			{
				if(ViewState["isUnit"] != null)
					return ViewState["isUnit"].ToString();
				else
					return string.Empty;

			}
			set
			{
				ViewState["isUnit"] = value;
			}
		
		}

		/// <summary>
		/// 新增下的第一行为true，非新增为false
		/// </summary>
		public bool CreatRows
		{
			// Any stored value is read back through bool.Parse; nothing stored means false.
			get
			{
				if(ViewState["CreatRows"] != null )
					return bool.Parse(ViewState["CreatRows"].ToString());
				else
					return false;
			}
			set
			{
				ViewState["CreatRows"] = value;
			}
		}

		#endregion Private Property

		protected HRMSUIV92.UserControls.framebase MyBanner1;
		//保存
		protected System.Web.UI.WebControls.LinkButton lbsave;
		//添加
		protected System.Web.UI.WebControls.LinkButton lbAdd;
		//删除
		protected System.Web.UI.WebControls.LinkButton lbDelete;
		//刷新
		protected System.Web.UI.WebControls.LinkButton lbModify;
		//可以将与单例相关的信息维护放在此页面中
		protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl singletoninput;
		//可以将所有相关的单元或者人员职务的指定附表信息放在此这页面。
		protected Kingdee.ERP.HRMS.WebControls.OrganizationalMultiInputShowControl MultiViewerControl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(PropOrganizationalAttach));
			MyBanner1.text=HRResource.GetResource("附表信息维护","009019030860"); 

			// This runs on postbacks too, so TableID must be present and a valid GUID on every
			// request or the Guid constructor throws.
			int tableType = TableFactory.GetTableType(new Guid(Request.QueryString["TableID"]));

			// Type 2 is the only multi-record case; 1 and any other value are treated as
			// single-record.
			switch(tableType)
			{
				case 1:
					singleton = "yes";
					break;
				case 2:
					singleton = "no";
					break;
				default:
					singleton = "yes";
					break;
			}

			if(Request.Params["IsUnit"]!= null && Request.Params["IsUnit"].ToString() != string.Empty )
				isUnit = Request.Params["IsUnit"].ToString().ToLower();

			// creatRow must be "true" or "false" in any letter case, since bool.Parse throws on
			// other text.
			if(Page.Request.Params["creatRow"] != null && Page.Request.Params["creatRow"].ToString() != string.Empty)
				CreatRows = bool.Parse(Page.Request.Params["creatRow"]);

			// In multi-record mode only the grid control gets a TableID and an OID; the
			// single-record control receives just its key name and item type.
			if(singleton == "no")//如果是实体操作附表类型不是单例型，则只在多录页面中显示
			{
				MultiViewerControl.TableID = new Guid(Request.Params["TableID"]);
				if(isUnit != string.Empty && isUnit == "false")  //如果isUnit是False，则附表信息维护都是人员职务的
				{
					// Position mode uses item type 3 with key PositionID, and unit mode uses item
					// type 2 with key UnitID; the matching ID parameter must be a valid GUID.
					MultiViewerControl.OID = new Guid(Request.Params["PositionID"]);
					MultiViewerControl.keyItemName = "PositionID";
					MultiViewerControl.itemType = 3;
					singletoninput.keyItemName = "PositionID";
					singletoninput.itemType = 3;
				}
				else
				{
					MultiViewerControl.OID = new Guid(Request.Params["UnitID"]);
					MultiViewerControl.keyItemName = "UnitID";
					MultiViewerControl.itemType = 2;
					singletoninput.keyItemName = "UnitID";
					singletoninput.itemType = 2;
				}
			}
			else 
			{
				// In single-record mode both controls are bound to the same record ID.
				if(isUnit != string.Empty && isUnit == "false")  //如果isUnit是False，则附表信息维护都是人员职务的
				{
					MultiViewerControl.OID = new Guid(Request.Params["PositionID"]);
					MultiViewerControl.keyItemName = "PositionID";
					MultiViewerControl.itemType = 3;
					singletoninput.OID = new Guid(Request.Params["PositionID"]);
					singletoninput.keyItemName = "PositionID";
					singletoninput.itemType = 3;

				}
				else
				{
					MultiViewerControl.OID = new Guid(Request.Params["UnitID"]);
					MultiViewerControl.keyItemName = "UnitID";
					MultiViewerControl.itemType = 2;
					singletoninput.OID = new Guid(Request.Params["UnitID"]);
					singletoninput.keyItemName = "UnitID";
					singletoninput.itemType = 2;
				}
			}
		}


		/// <summary>
		///   保存按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbsave_Click(object sender, System.EventArgs e)
		{
			// After saving, the redirect reloads the page so both controls are set up again from
			// the query string. Only the position form carries IsUnit; without it a later load
			// falls back to unit mode.
			singletoninput.Save();
			string disPlayAll = Page.Request.QueryString["DisplayAll"];
			if(isUnit != string.Empty && isUnit =="false")
				Response.Redirect("PropOrganizationalAttach.aspx?PositionID="+Request.Params["PositionID"]+"&TableID="+Request.Params["TableID"]+"&DisplayAll="+disPlayAll+"&IsUnit="+isUnit+"");
			else
				Response.Redirect("PropOrganizationalAttach.aspx?UnitID="+Request.Params["UnitID"]+"&TableID="+Request.Params["TableID"]+"&DisplayAll="+disPlayAll+"");
		}
		/// <summary>
		/// 添加按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbAdd_Click(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// 删除按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbDelete_Click(object sender, System.EventArgs e)
		{
			// Deletes the rows chosen in the grid, then reloads with the same redirect as save.
			MultiViewerControl.DeleteSelected();
			string disPlayAll = Page.Request.QueryString["DisplayAll"];
			if(isUnit != string.Empty && isUnit =="false")
				Response.Redirect("PropOrganizationalAttach.aspx?PositionID="+Request.Params["PositionID"]+"&TableID="+Request.Params["TableID"]+"&DisplayAll="+disPlayAll+"&IsUnit="+isUnit+"");
			else
				Response.Redirect("PropOrganizationalAttach.aspx?UnitID="+Request.Params["UnitID"]+"&TableID="+Request.Params["TableID"]+"&DisplayAll="+disPlayAll+"");
		}
		/// <summary>
		/// 刷新按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbModify_Click(object sender, System.EventArgs e)
		{

			// Refresh saves nothing and only reloads the page with the current parameters.
			string disPlayAll = Page.Request.QueryString["DisplayAll"];
			if(isUnit != string.Empty && isUnit =="false")
				Response.Redirect("PropOrganizationalAttach.aspx?PositionID="+Request.Params["PositionID"]+"&TableID="+Request.Params["TableID"]+"&DisplayAll="+disPlayAll+"&IsUnit="+isUnit+"");
			else
				Response.Redirect("PropOrganizationalAttach.aspx?UnitID="+Request.Params["UnitID"]+"&TableID="+Request.Params["TableID"]+"&DisplayAll="+disPlayAll+"");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			lbsave.Click +=new EventHandler(lbsave_Click) ;
			lbAdd.Click +=new EventHandler(lbAdd_Click) ;
			lbModify.Click +=new EventHandler(lbModify_Click) ;
			lbDelete.Click +=new EventHandler(lbDelete_Click) ;
		}
		#endregion
	}
}
