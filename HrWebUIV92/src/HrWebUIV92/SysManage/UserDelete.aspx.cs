/*
 * Confirmation dialog that deletes user accounts. The comma-separated GUID list arrives as the
 * DeleteUsersID parameter or, when that is absent, in the posted hdParam field. That field is kept
 * in view state through SelectUsers so the confirm postback can recover it. The first request
 * lists the accounts. Confirming deletes every user that has no linked employee and no business
 * data, logs each deletion, and then either closes the window or shows which accounts were
 * skipped. ltscript sets m_dictReturn for the page script.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CommonLibrary;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.SysManage
{
	public class UserDelete : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// Page_Init is hooked here so that InitializeComponent wires the events and sets the
		/// button captions.
		/// </summary>
		public UserDelete()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		protected string SelectUsers
		{
			get
			{
				return ViewState["selectuser"] as string;
			}
			set
			{
				ViewState["selectuser"] = value;
			}
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				string id = Request.Params["DeleteUsersID"];
				
				if(id == null)
				{
					id=Request.Form["hdParam"];//,如果页面传的值过大，则用其他方式
					SelectUsers = id;
				}

				// Each entry must be a GUID string, since new Guid throws on anything else.
				string[] ids = id.Split(',');
			
				foreach (string i in ids)
				{
					User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(i));

					if(user != null)
					{
						if(ltDeleteItemInfo.Text != "")
						{
							ltDeleteItemInfo.Text += ",";
						}
						// Account names are HTML-encoded before they go into the literal.
						ltDeleteItemInfo.Text += HttpUtility.HtmlEncode(user.Account);
					}
					else
					{
						if(ltDeleteItemInfo.Text != "") 
						{
							ltDeleteItemInfo.Text += ",";
						}
						ltDeleteItemInfo.Text += i + HRResource.GetResource("选择的用户不存在！","009019028940");  //		选择的用户不存在！
						// A single missing user disables the confirm button for the whole list.
						imgBtnSure.Enabled = false;
					}
				}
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

            imgHightLevel.Text = HRResource.GetResource("高级>>","009019028938");  //高级>>
            imgBtnSure.Text = HRResource.GetResource("确定","009019027594");
		}
		#endregion

		#region 事件处理


		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string id;
			string[] ids;
			string strResult;
			StringBuilder strMessage = new StringBuilder();
			StringBuilder strBuFail = new StringBuilder();
			StringBuilder strEmpFail = new StringBuilder();
			string UserList;
			LogApp log = new LogApp (LogType.Admin );
			log.UserAccount = HttpContext.Current.User.Identity.Name;
            // "common" in any letter case calls Delete; any other value calls Drop.
            string type = Request["UserType"];

            id = Request.Params["DeleteUsersID"];
            if(id == null)
            {
                id=SelectUsers;
            }
            ids = id.Split(',');
			
			foreach (string i in ids)
			{
				User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(i));
				if (user != null)
				{
					try
					{
						UserList = user.Account;
						// Users with an owner (a linked employee) or with business data are
						// collected for the message and skipped, not deleted.
						if(user.Owner != null)
						{	
							strEmpFail.Append (user.Account + "  " + user.Owner.Name + "\n");
							continue;
						}
						if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.IsExistBusinessDataByUser(user.ID))
						{
							strBuFail.Append(user.Account + "\n");
							continue;
						}

                        if (type.ToLower() == "common")
						{
                            user.Delete();
						}
						else
						{
                            user.Drop();
						}

						log.Source = HRResource.GetResource("用户管理－删除用户","009019028936");     //用户管理－删除用户
						log.Message = HRResource.GetResource("删除用户：","009019028937")  + UserList;    //删除用户：
						log.MessageType = EventLogEntryType.Information;
						log.WriteEventLog();
					}
					catch
					{
						// Response.Redirect ends the response, so the remaining users are not
						// processed, while those already handled stay deleted. IsRefresh is "true"
						// only for lists of more than one user.
						string IsRefr = "false";
						if (ids.Length > 1)
							IsRefr = "true";
						Response.Redirect ("../ErrHandle/DropUserErr.aspx?UserID=" + i + "&IsRefresh=" + IsRefr );
						break;
					}
				}
			}

			// Employee-linked accounts are listed first, then those with business data. With
			// neither, the window simply closes.
			if (strEmpFail.ToString ().Length!=0)
			{
				strResult = HRResource.GetResource("以下用户已经关联职员，不能删除：","009019028941") + "\n" + strEmpFail.ToString();      //   以下用户已经关联职员，不能删除：
				if (strBuFail.ToString ().Length!=0)
				{
					strResult += "\n";
					strResult += HRResource.GetResource("以下用户因发生业务数据，不能删除：","009019028555")+ "\n" + strBuFail.ToString();  //  以下用户因发生业务数据，不能删除：
				}
			}
			else if (strBuFail.ToString ().Length!=0)
			{
				strResult = HRResource.GetResource("以下用户因发生业务数据，不能删除：","009019028555")+ "\n" + strBuFail.ToString();   //    以下用户因发生业务数据，不能删除：
			}
			else
			{
				WindowClose();
				return;
			}


			// Tells the opener that something changed even when some users were skipped.
			ltscript.Text = "m_dictReturn = true;";
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "DeleteUser", ShowMessage.ShowMsgCloseWindow("notice",HRResource.GetResource("删除用户操作完成，详细请查看高级信息！","009019028554"),strResult)); //    删除用户操作完成，详细请查看高级信息！
		}
		#endregion

		private void WindowClose()
		{
			ltscript.Text = "m_dictReturn = true;window.close();";
		}
	}
}
