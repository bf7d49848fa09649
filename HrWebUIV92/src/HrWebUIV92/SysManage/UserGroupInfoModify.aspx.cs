/*
 * Two pages for right groups. UserGroupInfoModify edits the name and description of the group
 * named by the first GUID in the "ItemID" request parameter. On first load it fills the fields,
 * disables the name for fixed groups and shows the group class read-only. On save it reloads the
 * group, checks for duplicate names, writes an event-log entry and an info log, and emits a script
 * that sets m_dictReturn and closes the window. UserGroupCopy reads a single group GUID from the
 * "ItemID" query string and exposes that ID and the group's name to its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.K3.HR.Common.Log;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// Summary description for UserGroupInfoModify.
	/// </summary>
	public class UserGroupInfoModify : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtName;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSave;
		protected System.Web.UI.WebControls.DropDownList ddlClass;
		protected System.Web.UI.WebControls.Literal ltscript;

		public UserGroupInfoModify()
		{
			// Wired in the constructor instead of an OnInit override. InitializeComponent
			// therefore runs during Init, before Load, so the Load and Click handlers are attached
			// in time.
			this.Page.Init += new EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{			

			PrepareResources(typeof(HrWebUIV92.SysManage.UserGroupInfoModify));

			if(!IsPostBack)
			{
				RequiredFieldValidator1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权限组名称不可以为空！", "009019028980");
				string itemId = Request.Params["ItemID"] ; 
				// Only the first of a comma-separated list is used; for example, "g1,g2" edits g1.
				// A missing ItemID makes Split throw on a null string.
				string[] arrIds = itemId.Split(',');
				string id = arrIds[0];

				Guid groupId ;
				try
				{
					groupId = new Guid(id);
				}
				catch
				{
					// For an ID that is not a GUID, tracing is switched on and the raw ID becomes
					// the exception message.
					Trace.IsEnabled = true;
					throw new Exception(id);
				}

				// A fixed group keeps its name locked, but its description stays editable.
				if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.RightGroup.GetFixedType(groupId))
				{
					txtName.Enabled = false;
				}

				RightGroup group = new RightGroup(groupId);

				txtName.Text = group.Name;
				txtDescription.Text = group.Description;
				Init_DDL(group);
			}
		}

		private void Init_DDL(RightGroup group)
		{
			// The items with values "0", "1" and "2" sit at indices 0 to 2. SelectedIndex is taken
			// from GroupClass cast to int, so class 2 selects the third item, and a value outside
			// 0 to 2 makes the setter throw.
			ddlClass.Items.Add(new ListItem("", "0"));			
			ddlClass.Items.Add(new ListItem(
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("经理人平台用户组", "009019028968"), 
                "1"));
            ddlClass.Items.Add(new ListItem(
                Kingdee.ERP.HRMS.Common.HRResource.GetResource("CEO平台用户组", "009019028982"), 
                "2"));

			ddlClass.SelectedIndex = (int)group.GroupClass;
			ddlClass.Enabled = false;
		}
		#region Web 窗体设计器生成的代码
		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.imgBtnSave.Click += new System.EventHandler(this.imgBtnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSave.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存", "009019027658");
		}

		#endregion

		private void imgBtnSave_Click(object sender, System.EventArgs e)
		{
			// The ID is parsed again because nothing from Page_Load's first request is kept for
			// the postback.
			string itemId = Request.Params["ItemID"] ; 
			string[] arrIds = itemId.Split(',');
			string id = arrIds[0];
			Guid groupId ;
			try
			{
				groupId = new Guid(id);
			}
			catch
			{
				Trace.IsEnabled = true;
				throw new Exception(id);
			}
			RightGroup group = new RightGroup(groupId);
			// For a fixed group only the trimmed description is taken from the form, and the name
			// is left as stored.
			if (group.Type == RightGroupType.Fixed)
			{
				group.Description = txtDescription.Text.Trim();
			}
			else
			{
				string name = txtName.Text.Trim();
				// The group's own ID is passed along with the trimmed name.
				if (RightGroup.ExistName(name, groupId))
				{
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该用户组名称已经存在", "009019028973") + "');";
					return;
				}
				group.Name = name;
				group.Description = txtDescription.Text.Trim();
			}

            // Two log records follow: an event-log entry of Settings type, recording the signed-in
            // identity name and a message built from resources plus the group name, and an info
            // entry under code "HRC00077" naming the group.
            LogApp logapp = new LogApp(LogType.Settings);
            logapp.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            logapp.Source = Kingdee.ERP.HRMS.Common.HRResource.GetResource("CEO平台用户组", "009019028982");
            logapp.Message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权限组名不能超过50个字符。", "009019028983") + group.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("权限组描述不能超过1000个字符。", "009019028984");
            logapp.MessageType = EventLogEntryType.Settings;
            logapp.WriteEventLog();
            LogProxy.Info("HRC00077",
                string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("修改权限组：{0}", "009019054784"), group.Name));

			WindowClose();
		}

		private void WindowClose()
		{
			// m_dictReturn = true is the success signal read by the opening page.
			this.ltscript.Text = "m_dictReturn = true;window.close();";
		}
	}
	/// <summary>
	/// Summary description for UserGroupCopy.
	/// </summary>
	public class UserGroupCopy : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
		/// <summary>
		/// Both are protected so the page markup can read them after Page_Load sets them.
		/// </summary>
		protected string m_groupName;
		protected string m_groupId;
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrWebUIV92.SysManage.UserGroupCopy));
			// 在此处放置用户代码以初始化页面
			if (this.Request.QueryString["ItemID"] != null && this.Request.QueryString["ItemID"] != string.Empty)
			{
				m_groupId = this.Request.QueryString["ItemID"] ; 
				RightGroup group = new RightGroup(new Guid(m_groupId));
				m_groupName = group.Name;
			}
			else
			{
				throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("ItemID 为空！", "009019028955"));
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
			this.Load += new System.EventHandler(this.Page_Load);
            this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019028956");
            this.imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
		}
		#endregion
	}
}
