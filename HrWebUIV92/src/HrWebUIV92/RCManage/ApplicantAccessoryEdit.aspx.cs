/*
 * Shows and edits the attachments of one applicant through an OrganizationalMultiInputShowControl
 * bound to a fixed table ID and the ApplicantID request value. Page options live in
 * ViewState-backed properties and a hidden "flag" field, so they survive postbacks. The link
 * buttons do three things: drop the attachment whose ID the client puts in PageRtnValue, delete
 * the control's selected rows, or reload the page in edit mode with file upload switched on.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.HR;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// AccessoryEdit 的摘要说明。
	/// </summary>
	public class ApplicantAccessoryEdit : KDBasePage
	{
		#region Web控件
		protected System.Web.UI.WebControls.Table tbInfo;
		
		protected System.Web.UI.WebControls.LinkButton lbAdd;
		protected System.Web.UI.WebControls.LinkButton lbDelete;
		protected System.Web.UI.WebControls.LinkButton lbModify;
		
		protected Kingdee.ERP.HRMS.WebControls.OrganizationalMultiInputShowControl MultiViewerControl;
		protected System.Web.UI.WebControls.Literal ltscript;

		protected System.Web.UI.HtmlControls.HtmlInputHidden PageRtnValue;
		protected System.Web.UI.HtmlControls.HtmlInputHidden flag;
		#endregion
		
		#region 变量
		#region Property

		/// <summary>
		/// 本页面是否创建行
		/// </summary>
		public bool CreatRows
		{
			// Returns true only when a value is stored and parses as true, so an unset value reads
			// as false.
			get
			{
				if(ViewState["CreatRows"] != null && bool.Parse(ViewState["CreatRows"].ToString()))
					return true;
				else
					return false;
			}
			set
			{
				ViewState["CreatRows"] = value;
			}
		}
        ///<summary>
        ///是否显示附件上传功能
        ///</summary>
		public bool InputFile
		{
			get
			{
				if(ViewState["InputFile"] != null && bool.Parse(ViewState["InputFile"].ToString()))
					return true;
				else
					return false;
			}
			set
			{
				ViewState["InputFile"] = value;
			}
		}
		
		/// <summary>
		/// 本页面是否可编辑
		/// </summary>
		public string AllowEdit
		{
			get
			{
				// Read straight from the request on every access, so it is null when
				// DisplayCheckBox is absent.
				return Request["DisplayCheckBox"];
			}
		}
        #endregion
        #endregion

		#region Method
		#region Constructor
		public ApplicantAccessoryEdit()
		{
			// Page refers to this instance, so the designer wiring in Page_Init runs during this
			// page's own Init.
			Page.Init +=new EventHandler(Page_Init);
		}
		#endregion
		#region Document_OnLoad
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(ApplicantAccessoryEdit),true);

			if(!IsPostBack)
			{
			    // Copied only on the first request. Afterwards the hidden field carries the value
			    // across postbacks.
			    flag.Value = Request["flag"];
			}
			if(Request["InputFile"] != null && Request["InputFile"] != string.Empty)
			{
				// Only ever switched on here. Once set, the ViewState value keeps it on for later
				// postbacks even without the request value.
				InputFile = true;
			}
          
			this.MultiViewerControl.TableID = new Guid("9B262E37-B055-4C74-8665-BA570919B5A9");
            // Runs on every request before the click handlers, so the control is configured when
            // they act. A missing or malformed ApplicantID makes the Guid constructor throw.
            this.MultiViewerControl.OID = new Guid(Request.Params["ApplicantID"]);
			this.MultiViewerControl.keyItemName = "ApplicantID";
			this.MultiViewerControl.itemType = 4;
		}
		#endregion
		#endregion


		#region Web控件事件
		#region lbAdd_Click
		private void lbAdd_Click(object sender, System.EventArgs e)
		{
			// Clearing the field after the drop keeps a later postback from dropping the same ID
			// again.
			if(PageRtnValue.Value != null && PageRtnValue.Value != string.Empty)
			{
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Accessory.Drop(new Guid(PageRtnValue.Value));
				PageRtnValue.Value = "";
			}
		}
		#endregion

		#region lbDelete_Click
		private void lbDelete_Click(object sender, System.EventArgs e)
		{
			MultiViewerControl.DeleteSelected();
		}
		#endregion
		#region lbModify_Click
		private void lbModify_Click(object sender, System.EventArgs e)
		{
			string displaytemp = Request.QueryString["DisplayAll"];
            // The TableID in the URL matches the one assigned in Page_Load. DisplayAll and
            // InputFile are forced to true, while ApplicantID, flag and IsApplicant are carried
            // over.
            Response.Redirect("ApplicantAccessoryEdit.aspx?ApplicantID=" + Request.Params["ApplicantID"] + "&TableID=9B262E37-B055-4C74-8665-BA570919B5A9" + "&DisplayAll=true&flag=" + flag.Value.ToString() + "&IsApplicant=" + Request.QueryString["IsApplicant"] + "&InputFile=true");
		}
		#endregion
		#endregion


		#region Web 窗体设计器生成的代码
		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}
		#endregion
		#region 初始化设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbAdd.Click += new System.EventHandler(this.lbAdd_Click);

			this.lbModify.Click += new System.EventHandler(this.lbModify_Click);
			this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
