/*
 * Edits the member list of the unit named by the UnknowUnitid query value, using one list box for
 * current members and one for candidates. Candidates are drawn from whichever unit id the client
 * puts in the hdunitid hidden field; when that value changes, its ServerChange event reloads them
 * on the next postback. Each of the four arrow buttons collects ids from one list box, passes them
 * to the unit's AddMembers or DeleteMembers, and then rebuilds both lists.
 */
namespace HrWebUIV92.OrganizationalManage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.BusinessFacade.CompensationSystem;
	using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.ERP.HRMS.WebUI;
	using Kingdee.ERP.HRMS.WebControls;

	/// <summary>
	///		UserDefinedUnitMembers 的摘要说明。
	/// </summary>
    public class UserDefinedUnitMembers : KDBasePage
	{
		/// <summary>
		/// Page_Init runs InitializeComponent, which wires the four button clicks, the hidden-field
		/// change handler and Page_Load.
		/// </summary>
		public UserDefinedUnitMembers() 
		{
			Page.Init += new System.EventHandler(Page_Init);
		}
		#region 代码生成的字段
		/// <summary>
		/// lbUnknowUnitName 控件。
		/// </summary>
		protected System.Web.UI.WebControls.Label lbUnknowUnitName;
        /// <summary>
        /// txtunit 控件。
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtunit;


		/// <summary>
		/// txtUnit 控件。
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtUnit;

		/// <summary>
		/// hdunitid 控件。
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdunitid;

        /// <summary>
        /// lbcanadd 控件。
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lbcanadd;

		/// <summary>
		/// lbhavemembers 控件。
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lbhavemembers;

		/// <summary>
		/// LinkButton1 控件。
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		#endregion


		/// <summary>
		/// Parsed from the query string on every load and again in initcanadd; the click handlers
		/// parse the query value again on their own rather than reading this field.
		/// </summary>
		protected System.Guid m_unknowunitid;

		/// <summary>
		/// addMember 控件。
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton addMember;

		/// <summary>
		/// deleteMember 控件。
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton deleteMember;

		/// <summary>
		/// addAllMember 控件。
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton addAllMember;

		/// <summary>
		/// deleteAllMember 控件。
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton deleteAllMember;

		/// <summary>
		/// Name of the unit being edited, refreshed on every request; it is read through the
		/// OrganizationalUnit cast.
		/// </summary>
		protected string m_orgname = "";

		
		/// <summary>
		/// Builds the arrow images' paths from the current image pack. It runs only on the first
		/// request, because ImageUrl is kept in view state across postbacks.
		/// </summary>
		private void InitialServerImg(){
			this.addMember.ImageUrl		= "../" + this.ImagePackURL + "/btn_right_1.gif";
			this.deleteMember.ImageUrl	= "../" + this.ImagePackURL + "/btn_left_1.gif";
			this.addAllMember.ImageUrl	= "../" + this.ImagePackURL + "/btn_allright_1.gif";
			this.deleteAllMember.ImageUrl	= "../" + this.ImagePackURL + "/btn_allleft_1.gif";
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(UserDefinedUnitMembers));

			// A missing or malformed UnknowUnitid makes new Guid throw, on postbacks as well as on
			// the first request.
			this.m_unknowunitid = new Guid(Request.QueryString["UnknowUnitid"]);

			UnknowUnit uunit = new UnknowUnit(m_unknowunitid);

			m_orgname = ((OrganizationalUnit)uunit).Name;


			if(!IsPostBack)
			{
				InitialServerImg();

				// The candidate list starts empty and is filled only after hdunitid changes.
				inlbhavem();	
			}
		}

		/// <summary>
		/// Rebinds the current members with Name as the visible text and ID as the value that the
		/// delete handlers parse back into Guids.
		/// </summary>
		private void inlbhavem()
		{
			UnknowUnit all = new UnknowUnit(m_unknowunitid);

			lbhavemembers.DataSource = ((OrganizationalUnit)all).Members;
			lbhavemembers.DataTextField = "Name";
			lbhavemembers.DataValueField="ID";
			lbhavemembers.DataBind();
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}

		

		private void initcanadd()
		{
			// Returns early while no source unit has been chosen, leaving lbcanadd as it was.
			if(this.hdunitid.Value=="" || this.hdunitid.Value==null)
				return;
			Guid curunit = new Guid(hdunitid.Value);

			m_unknowunitid = new Guid(Request.QueryString["UnknowUnitid"]);
			
			UnknowUnit uunit = new UnknowUnit(m_unknowunitid); 

			lbcanadd.DataSource = uunit.GetCanBeAddMembers(curunit);
			lbcanadd.DataTextField="Name";
			lbcanadd.DataValueField= "ID";
			lbcanadd.DataBind();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>		


		private void InitializeComponent()
		{
		    this.addMember.Click+=new System.Web.UI.ImageClickEventHandler(this.addMember_Click);
			this.deleteMember.Click+=new System.Web.UI.ImageClickEventHandler(this.deleteMember_Click);
			this.addAllMember.Click+=new System.Web.UI.ImageClickEventHandler(this.addAllMember_Click);
			this.deleteAllMember.Click+=new System.Web.UI.ImageClickEventHandler(this.deleteAllMember_Click);
			this.hdunitid.ServerChange +=new EventHandler(this.hdem_change);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void hdem_change(object sender, EventArgs e)
		{
			this.initcanadd();
		}

		private void addMember_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// temp is sized for every item but filled only with the selected ones, then copied to
			// an exact-length array; 5 items with 2 selected give len 2 and a two-element
			// selectedtarget. With nothing selected the handler returns before touching the unit.
			Guid[] temp = new Guid[lbcanadd.Items.Count];

			int len = 0;
			foreach(ListItem lb in lbcanadd.Items)
			{
				if(lb.Selected)
				{
					temp[len++] = new Guid(lb.Value);
				}
			}
			if(len==0)
				return;

			Guid[] selectedtarget = new Guid[len];
			System.Array.Copy(temp, selectedtarget, len);			

			UnknowUnit uunit =new UnknowUnit(new Guid(Request.QueryString["UnknowUnitid"]));

			uunit.AddMembers(selectedtarget);
			
			// Both lists are reloaded so each shows the unit's state after the change.
			inlbhavem();
			initcanadd();
		}

		private void deleteMember_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Guid[] temp = new Guid[lbhavemembers.Items.Count];

			int len=0;
			foreach(ListItem lb in lbhavemembers.Items)
			{
				if(lb.Selected)
				{
					temp[len++] = new Guid(lb.Value);
				}
			}
			if(len==0)
				return;

			Guid[] selectedtarget = new Guid[len];
			System.Array.Copy(temp, selectedtarget, len);

			UnknowUnit uunit =new UnknowUnit(new Guid(Request.QueryString["UnknowUnitid"]));

			uunit.DeleteMembers(selectedtarget);

			inlbhavem();
			initcanadd();
		}

		/// <summary>
		/// Takes every candidate whether selected or not, so len is 0 only when the candidate list
		/// is empty.
		/// </summary>
		private void addAllMember_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Guid[] temp = new Guid[lbcanadd.Items.Count];

			int len = 0;
			foreach(ListItem lb in lbcanadd.Items)
			{
				temp[len++] = new Guid(lb.Value);
			}
			if(len==0)
				return;

			Guid[] selectedtarget = new Guid[len];
			System.Array.Copy(temp, selectedtarget, len);

			UnknowUnit uunit =new UnknowUnit(new Guid(Request.QueryString["UnknowUnitid"]));

			uunit.AddMembers(selectedtarget);

			inlbhavem();
			initcanadd();
		}

		/// <summary>
		/// Removes every listed member regardless of selection; nothing happens when the member
		/// list is empty.
		/// </summary>
		private void deleteAllMember_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Guid[] temp = new Guid[lbhavemembers.Items.Count];

			int len = 0;
			foreach(ListItem lb in lbhavemembers.Items)
			{
				temp[len++] = new Guid(lb.Value);
			}
			if(len==0)
				return;

			Guid[] selectedtarget = new Guid[len];
			System.Array.Copy(temp, selectedtarget, len);

			UnknowUnit uunit =new UnknowUnit(new Guid(Request.QueryString["UnknowUnitid"]));

			uunit.DeleteMembers(selectedtarget);

			inlbhavem();
			initcanadd();
		}
	}
}
