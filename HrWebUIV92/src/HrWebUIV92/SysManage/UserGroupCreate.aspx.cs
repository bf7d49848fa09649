/*
 * Dialog that creates a permission group, or copies an existing one when an id is in the query
 * string. The name must be unique, and a taken name redirects to an error page that carries the
 * name. A new group is created with SetGroup and gets an admin event-log entry; a copy is made
 * with CopyGroup. Both paths write an operation log through LogProxy and then close the window
 * through ltscript.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CommonLibrary;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;

namespace HrWebUIV92.SysManage
{
	public class UserGroupCreate : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.TextBox txtGroupName;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.DropDownList ddlClass;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

		/// <summary>
		/// Group being copied, kept in view state across the postback. Guid.Empty means a new group
		/// is created.
		/// </summary>
		protected Guid OldGroupID
		{
			get
			{
				if (ViewState["oldGroupID"] != null)
				{
					return new Guid(ViewState["oldGroupID"].ToString());
				}
				return Guid.Empty;
			}
			set
			{
				ViewState["oldGroupID"] = value;
			}
		}

		public UserGroupCreate()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(UserGroupCreate));
			if(!IsPostBack)
			{
				RequiredFieldValidator1.Text = HRResource.GetResource("权限组名不能为空！","009019028959"); //      权限组名不能为空！
			    if(Request.QueryString["id"] != null)
				{
					OldGroupID = new Guid(Request.QueryString["id"]);
				}

				// Prefills the name when the page is opened with a GroupName parameter.
				string groupName = Request.QueryString["GroupName"];
				if(groupName != null)
				{
					txtGroupName.Text = groupName;
				}
				Init_DDL();
			}
		}

        private void Init_DDL()
        { 
            // Item positions equal their values 0, 1 and 2, so the index set below matches the
            // class number.
            ddlClass.Items.Add(new ListItem("","0"));
            ddlClass.Items.Add(new ListItem(HRResource.GetResource("经理人平台用户组","009019028968"),"1"));        //	经理人平台用户组
            ddlClass.Items.Add(new ListItem(HRResource.GetResource("CEO平台用户组","009019028969"),"2"));            //CEO平台用户组
            if (this.OldGroupID != Guid.Empty)
            {
                RightGroup rg = new RightGroup(this.OldGroupID);
                // A copy keeps the source group's class: the list is set to that class and locked.
                int n = (int)rg.GroupClass;
                ddlClass.SelectedIndex = n;
                ddlClass.Enabled = false;
            }
        }	
		
		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		#region 事件处理
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			Guid id;
			string Name = this.txtGroupName.Text.Trim();
			string description = this.txtDescription.Text.Trim ();
			string errorUrl;
            // The selected value is the class number 0, 1 or 2 that is passed to CopyGroup or
            // SetGroup.
            int iClass = Int32.Parse(ddlClass.SelectedItem.Value);  
			// The name check runs for both copy and create, so a copy also needs a name not
			// already in use.
			if(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.RightGroup.ExistName(Name))
			{
				errorUrl = "UserGroupCreateExistErr.aspx" + "?GroupName=" + HttpUtility.UrlEncode(Name);
				Response.Redirect(errorUrl);
			}
			else
			{
				if(this.OldGroupID != Guid.Empty)
				{
					//复制权限组
					id = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.RightGroup.CopyGroup(this.OldGroupID,Name,description, iClass);
					// Guid.Empty from either call is treated as failure and raised as an
					// exception, so nothing is logged and the window stays open.
					if (id == Guid.Empty)
					{
						throw new Exception(HRResource.GetResource("复制权限组出错！","009019028963"));  //      复制权限组出错
					}
				}
				else
				{
					id = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.RightGroup.SetGroup(Name,description, iClass);
					if(id == Guid.Empty)
					{
						throw new Exception(HRResource.GetResource("添加权限组出错！","009019028964"));     //  添加权限组出错
					}
					// The group is reloaded by its new ID so that the event log records the stored
					// name.
					RightGroup rg = new RightGroup(id);

					LogApp log = new LogApp(LogType.Admin);
					log.UserAccount = HttpContext.Current.User.Identity.Name;
					log.Source = HRResource.GetResource("权限组管理－新建","009019028965");        //权限组管理－新建
					log.Message = HRResource.GetResource("新建权限组：","009019028966")  + rg.Name;  //新建权限组：
					log.MessageType = EventLogEntryType.Information;
					log.WriteEventLog();
				}
				//记录操作日志
				Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00077",
					string.Format(HRResource.GetResource("新建权限组：{0}","009019054866"),Name));

				// Runs after either a copy or a new group, setting m_dictReturn and closing the
				// dialog.
				WindowClose();
			}
		}
		#endregion

		private void WindowClose()
		{
			ltscript.Text = "m_dictReturn = true;window.close();";
		}
	}
}
