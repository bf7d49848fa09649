/*
 * Lets an administrator choose which pay account is linked to a user. The user id arrives once in
 * the query string and is then kept in ViewState, so postbacks do not need it again. On first load
 * the drop-down is filled from User.GetPayUsers, with a blank first entry, and the user's current
 * link is preselected. Confirm saves the chosen id through User.Update and writes a script that
 * closes the window; if the blank entry is chosen, nothing happens.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.SysManage
{
	public class SystemAdminAccountPay : KDBasePage
	{		
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton  imgBtnCancel;		
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton  imgBtnSure;
		protected System.Web.UI.WebControls.DropDownList ddlLinkPayUser;
		protected System.Web.UI.WebControls.Literal  ltscript;
		/// <summary>
		/// Kept in ViewState so the id survives postbacks; reads return Guid.Empty until a value
		/// has been stored.
		/// </summary>
		protected Guid UserID
		{
			get
			{
				if(ViewState["UserID"] != null)
				{
				// The Guid is rebuilt from its string form, so a stored value must always be a
				// valid Guid.
				return new Guid(ViewState["UserID"].ToString());
				}
				else
				{
				return System.Guid.Empty;
				}
			}
			set
			{
				ViewState["UserID"] = value;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页面的用户代码
			if (!IsPostBack)
			{
				if((Request.QueryString["UserID"] != null) && (Request.QueryString["UserID"]!=String.Empty))
				{
					this.UserID = new Guid(Request.QueryString["UserID"]);
				}
				else
				{
					// Throws when UserID is absent or empty, so this page cannot render without
					// it.
					throw new ArgumentNullException();
				}
				init_PayUser();
			}
		}
		/// <summary>
		/// 初始化支付账户
		/// </summary>
		private void init_PayUser()
		{
			ddlLinkPayUser.Items.Clear();
			// Index 0 is a blank entry with value "0"; imgBtnSure_Click only acts when the index
			// is above 0, so choosing the blank entry saves nothing.
			ddlLinkPayUser.Items.Add(new ListItem("","0"));
			string [] users = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetPayUsers();
			// A linked id of 0 means no pay user is linked; in that case the else loop adds the
			// same items but preselects none.
			int linkPayUserID = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(UserID).GetLinkedPayUserID();
			if(linkPayUserID != 0)
			{
		     	for(int i= 0;i<users.Length;i++)
				{
					// Each entry is split as "id~name"; for example "12~Payroll" becomes an item
					// with text Payroll and value 12. An entry with no '~' makes index 1 throw.
					string [] idandnameTemp =users[i].Split('~');							
					ListItem item = new ListItem(idandnameTemp[1],idandnameTemp[0]);
					if(idandnameTemp[0]==linkPayUserID.ToString())
					{
						item.Selected = true;

					}
					ddlLinkPayUser.Items.Add(item);
				}
			}
			else
			{
			for(int i= 0;i<users.Length;i++)
			{
				string [] idandnameTemp =users[i].Split('~');							
				ListItem item = new ListItem(idandnameTemp[1],idandnameTemp[0]);
				ddlLinkPayUser.Items.Add(item);
			}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnCancel.Text=HRResource.GetResource("取消","009019027595");
			this.imgBtnSure.Text=HRResource.GetResource("确定","009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			if(this.ddlLinkPayUser.SelectedIndex>0)
			{
				// Only "id~name" values reach here, so the value is parsed as the int pay user id.
				int setPayUserID = int.Parse(this.ddlLinkPayUser.SelectedItem.Value);
				User u = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(UserID);
				// The user's current Name and Description are passed back unchanged, together with
				// the newly chosen pay user id.
				u.Update(u.Name,u.Description,setPayUserID);
				WindowClose();
			}

		}
		private void WindowClose()
		{
			ltscript.Text="m_dictReturn = true;window.close();";
		}
		}
}
