/*
 * Confirms and deletes the administrator accounts whose IDs arrive comma-separated in
 * DeleteItemsID. The first load stores the IDs in view state and lists their encoded account
 * names. It stops with an alert and closes the window if it reaches the super administrator or the
 * signed-in account. The sure button re-reads the IDs and skips any that fail to load, the super
 * administrator and the current user. It deletes those without business data, logging each
 * deletion, and collects the rest. If any were kept, a message listing them is registered;
 * otherwise the window closes with m_dictReturn set to true.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	///	SystemAdminAccountDrop 的摘要说明.
	/// </summary>
	public class SystemAdminAccountDrop : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltQueryInfo;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;

		#region 属性
		/// <summary>
		/// Returns an empty string when nothing is stored. It is set only on first load, so the
		/// click handler relies on view state to carry it across the postback.
		/// </summary>
		protected string DeleteItemsID
		{
			get
			{
				if(this.ViewState["DeleteItemsID"]!=null)
					return this.ViewState["DeleteItemsID"].ToString();
				else
					return "";
			}

			set
			{
				this.ViewState["DeleteItemsID"] = value;
			}
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SystemAdminAccountDrop));

            if(!this.IsPostBack)
			{						
				this.ltQueryInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("你真的要删除管理员用户吗？","009019028558");    
		
				if(this.Request.Params["DeleteItemsID"]!=null&&this.Request.Params["DeleteItemsID"]!=string.Empty)
				{
					this.DeleteItemsID = this.Request.Params["DeleteItemsID"];
				}
				else
					throw new Exception("DeleteItemsID 为空！");
				
				// Each entry must be a GUID; a malformed one makes new Guid throw and stops the
				// page.
				string[]IDs = DeleteItemsID.Split(',');
                foreach (string  temp in IDs)
                {
                    SysManager sysman = new SysManager(new Guid(temp));

                    if (sysman != null)
                    {
                        //判断是否是超级管理员，如果是则不允许删除
                        SysManagerType type = SysManager.GetAdminType(sysman.Account);
                        if (type == SysManagerType.SuperAdmin)
                        {
                            this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 不可以删除超级管理员的信息！  ", "009019028559") + "'); window.close();";
                            // break ends the listing, so accounts after this one are not shown,
                            // although DeleteItemsID still holds every ID.
                            break;
                        }

                        //判断是否是当前登录管理员，如果是则不允许删除
                        type = SysManager.GetAdminType(sysman.Account, System.Web.HttpContext.Current.User.Identity.Name);
                        if (type == SysManagerType.CurrentSysmanger)
                        {
                            this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 不可以删除自己的信息！ ", "009019028560") + "'); window.close();";
                            break;
                        }

                        //在显示页面上的管理员帐号后增加逗号
                        if (ltDeleteItemInfo.Text != "")
                        {
                            // Commas go only between names, e.g. "a" becomes "a,b".
                            ltDeleteItemInfo.Text += ",";
                        }
                        ltDeleteItemInfo.Text += HttpUtility.HtmlEncode(sysman.Account);
                    }
                    else
                    {
                        if (ltDeleteItemInfo.Text != "")
                        {
                            ltDeleteItemInfo.Text += ",";
                        }
                        ltDeleteItemInfo.Text += sysman.Account + Kingdee.ERP.HRMS.Common.HRResource.GetResource("选择的管理员不存在！", "009019028564");
                        imgBtnSure.Enabled = false;
                    }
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级&gt;&gt;", "009019028400");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
            //删除管理员
            string[] DelIds = DeleteItemsID.Split(',');
            string SysmanAcct = string.Empty;
            //记录有业务数据的用户
            System.Text.StringBuilder noDel = new System.Text.StringBuilder();

            //记日志
            LogApp log = new LogApp(LogType.About);
            log.UserAccount = HttpContext.Current.User.Identity.Name;
            log.MessageType = EventLogEntryType.OperationalEvent;
            log.Source =  Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户管理－删除用户", "009019028562");           
            
            foreach (string DelId in DelIds)
            {
                SysManager sysman = null;
                SysmanAcct = string.Empty;
                // A bad GUID or a failed load leaves SysmanAcct empty, which skips this ID in the
                // check below.
                try
                {
                    sysman = new SysManager(new Guid(DelId));
                    SysmanAcct = sysman.Account;
                }
                catch
                {}

                // The super-administrator and current-user rules are checked again here, because
                // the IDs come from view state and not from the list shown on first load.
                if(SysmanAcct != string.Empty
                    && SysManager.GetAdminType(SysmanAcct) != SysManagerType.SuperAdmin
                    && SysManager.GetAdminType(SysmanAcct, HttpContext.Current.User.Identity.Name) != SysManagerType.CurrentSysmanger)
                {
                    // Accounts that have business data are not deleted; they are collected one per
                    // line for the message.
                    if (!Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.IsExistBusinessDataByUser(sysman.ID))
                    {
                        sysman.DeleteAdministrator();

                        //记日志
                        log.Message =  Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除用户：", "009019028563") + SysmanAcct;
                        //写日志
                        log.WriteEventLog();
                    }
                    //如果存在有业务数据的用户
                    else
                    {
                        noDel.Append(sysman.Account + "\n");
                    }
                }
            }

            //如果存在有业务数据的用户
            if (noDel.ToString().Length != 0)
            {
                // m_dictReturn is set without closing the window; the script built by
                // ShowMsgCloseWindow carries the summary, with the kept accounts as its detail.
                ltscript.Text = "m_dictReturn = true;";
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "DeleteUser",
                                ShowMessage.ShowMsgCloseWindow("notice", Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除用户操作完成，详细请查看高级信息！", "009019028554"),
                                Kingdee.ERP.HRMS.Common.HRResource.GetResource("以下用户因发生业务数据，不能删除：", "009019028555") + "\n" + noDel.ToString()));
            }
            else
            {
                WindowClose();
            }
		}

		//统一窗口关闭代码
		private void WindowClose()
		{
			// Rendered through the ltscript literal, so the browser runs it when the response
			// loads.
			ltscript.Text = "m_dictReturn = true;window.close();" ;
		}

	}
}
