/*
 * Reads the query-string settings for a position selection frameset page on every load. The frame
 * base name, tree view name and right-frame URL are kept in ViewState so they survive postbacks.
 * The remaining selection options are reread into plain fields on each request. After that,
 * Page_Load calls LoginLib.CheckDog and sends the user to the shared error page if the call
 * throws.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.HR.Base;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	/// CMPPositionFrameset类。
	/// </summary>
	public class CMPPositionFrameset : Kingdee.HR.Base.KDBasePage
	{
		/// <summary>
		/// Each pram field is overwritten on every load with the raw query-string value, so it is
		/// null when that parameter is absent from the URL.
		/// </summary>
		protected string pramShowType;
		protected string pramFrameworkId;
		protected string pramAllowMultiSelect;
		protected string pramShowLevel;
		protected string pramSelectType;
		protected string pramCustomRootItem;
		protected string pramCustomRootItemDataType;
		protected string pramCustomRootItemData;
		protected string pramSelectedID;
		protected Literal ltscript;


		protected string FramebaseName
		{set
		 {this.ViewState["framebasename"]=value;}
		 get
		 {
			 if(this.ViewState["framebasename"]!=null&&this.ViewState["framebasename"].ToString()!="")
				 return this.ViewState["framebasename"].ToString();
			 else
				 return "";
		 }
		}

		protected string TreeviewName
		{set
		 {this.ViewState["treeviewname"]=value;}
		 get
		 {
			 if(this.ViewState["treeviewname"]!=null&&this.ViewState["treeviewname"].ToString()!="")
				 return this.ViewState["treeviewname"].ToString();
			 else
				 return "";
		 }
		}

		/// <summary>
		/// Falls back to Welcome.aspx when nothing non-empty is stored, whereas FramebaseName and
		/// TreeviewName fall back to an empty string.
		/// </summary>
		protected string FrmrightUrl
		{set
		 {this.ViewState["frmrighturl"]=value;}
		 get
		 {
			 if(this.ViewState["frmrighturl"]!=null&&this.ViewState["frmrighturl"].ToString()!="")
				 return this.ViewState["frmrighturl"].ToString();
			 else
				 return "Welcome.aspx";
		 }
		}

		/// <summary>
		/// Has no default: reading it before a non-empty value is stored throws, and Page_Load
		/// never assigns it.
		/// </summary>
		protected string TreeUrl
		{set
			{this.ViewState["treeurl"]=value;}
		 get
		 {
			 if(this.ViewState["treeurl"]!=null&&this.ViewState["treeurl"].ToString()!="")
				 return this.ViewState["treeurl"].ToString();
			 else
				 throw new Exception("treeurl 不可以为空！");

		 }
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(CMPPositionFrameset)); 
			// Only a non-empty parameter replaces the stored value, so a value kept in ViewState
			// from an earlier request survives a postback whose URL omits it.
			if(Request.QueryString["framebasename"]!=null && Request.QueryString["framebasename"] !="")
				this.FramebaseName=Request.QueryString["framebasename"].ToString();
			if(Request.QueryString["treeviewname"]!=null && Request.QueryString["treeviewname"] !="")
				this.TreeviewName=Request.QueryString["treeviewname"].ToString();
			if(Request.QueryString["frmrighturl"]!=null && Request.QueryString["frmrighturl"] !="")
				this.FrmrightUrl=Request.QueryString["frmrighturl"].ToString();
			this.pramShowType = Request.QueryString["ShowType"];
			this.pramFrameworkId = Request.QueryString["FrameworkId"];
			this.pramAllowMultiSelect = Request.QueryString["AllowMultiSelect"];
            this.pramShowLevel = Request.QueryString["ShowLevel"];
            this.pramSelectType = Request.QueryString["SelectType"];
            this.pramCustomRootItem = Request.QueryString["CustomRootItem"];
            this.pramCustomRootItemDataType = Request.QueryString["CustomRootItemDataType"];
            this.pramCustomRootItemData = Request.QueryString["CustomRootItemData"];
			this.pramSelectedID = Request.QueryString["SelectedID"];
			

		// Runs after the parameters are captured; any exception it raises goes to
		// RedirectErrorPage instead of escaping Page_Load.
		try 
		{
			LoginLib.CheckDog("sz");
		}
		catch(Exception ex)
		{
			Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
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
