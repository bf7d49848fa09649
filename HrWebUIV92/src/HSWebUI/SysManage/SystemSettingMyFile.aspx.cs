/*
 * Shows seven checkboxes, each tied to one system profile key, and writes their states back to
 * that key. On every request Page_Load sets the localized labels and clears the script literal.
 * Only on the first request does it set each box from IsSystemProfileSetTrue, so the user's
 * changes persist through postbacks. The save handler writes "1" or "0" for each box under the
 * same key in the "HRMS" group. It then reports the outcome through an alert script placed in
 * ltscript. The key read for a box in Page_Load and the key written for it in the save handler
 * must stay identical, or a saved setting will not show up again.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HSWebUI.SysManage
{
	/// <summary>
	/// Summary description for SystemSetting.
	/// </summary>
	public class SystemSettingMyFile : Kingdee.HR.Base.KDBasePage
	{
        protected System.Web.UI.WebControls.CheckBox chkAppManage; 
		protected System.Web.UI.WebControls.CheckBox chkATSApply;
		protected System.Web.UI.WebControls.CheckBox chkATSManage;
		protected System.Web.UI.WebControls.CheckBox chkTRManage;
		protected System.Web.UI.WebControls.CheckBox chkRCManage;
		protected System.Web.UI.WebControls.CheckBox chkCommonFiles;
		protected System.Web.UI.WebControls.CheckBox chkSystemInfo;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbnsave;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(SystemSettingMyFile)); 
            // Clearing the literal on every request stops an alert from an earlier save from
            // showing again on the next postback.
            ltscript.Text = "";

			//分类显示内容
			this.chkAppManage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效考核","009019028627"); //绩效考核
			this.chkATSApply.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考勤汇报","009019028631"); //考勤汇报
			this.chkATSManage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("考勤管理","009019028632"); //考勤管理
			this.chkTRManage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训发展","009019028633"); //培训发展
			this.chkRCManage.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("社保福利","009019028634"); //社保福利	
			this.chkCommonFiles.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("常用文档","009019028635"); //常用文档
			this.chkSystemInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("系统信息","009019028636"); //系统信息

			// Checked states are loaded only on the first request; on a postback the posted states
			// are kept, so the save handler stores what the user chose.
			if (!IsPostBack)
				{					
					// The if/else sets Checked both ways, so a key that reads as not true always
					// shows an unchecked box.
					if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsMyFileShowAppManage"))
					{
						chkAppManage.Checked = true;	
					}
					else
					{
						chkAppManage.Checked = false;	
					}
					if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsMyFileShowATSApply"))
					{
						chkATSApply.Checked = true;	
					}
					else
					{
						chkATSApply.Checked = false;	
					}
					if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsMyFileShowATSManage"))
					{
						chkATSManage.Checked = true;	
					}
					else
					{
						chkATSManage.Checked = false;	
					}
					if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsMyFileShowTRManage"))
					{
						chkTRManage.Checked = true;	
					}
					else
					{
						chkTRManage.Checked = false;	
					}
					if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsMyFileShowRCManage"))
					{
						chkRCManage.Checked = true;	
					}
					else
					{
						chkRCManage.Checked = false;	
					}
					if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsMyFileShowCommonFiles"))
					{
						chkCommonFiles.Checked = true;	
					}
					else
					{
						chkCommonFiles.Checked = false;	
					}
					if (Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsMyFileShowSystemInfo"))
					{
						chkSystemInfo.Checked = true;	
					}
					else
					{
						chkSystemInfo.Checked = false;	
					}		
				}					
		}

        private void lbnsave_Click(object sender, System.EventArgs e)
		{
			// The seven writes run in order inside one try. If a write throws, the writes before
			// it have already run, the catch shows the failure alert, and the success alert is
			// skipped.
			try
			{
				if (this.chkAppManage.Checked)
				{
					// Checked is stored as "1" and unchecked as "0", under the same key name that
					// Page_Load reads back.
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowAppManage","1");
				}
				else
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowAppManage","0");
				}
				if (this.chkATSApply.Checked)
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowATSApply","1");
				}
				else
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowATSApply","0");
				}
				if (this.chkATSManage.Checked)
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowATSManage","1");
				}
				else
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowATSManage","0");
				}
				if (this.chkTRManage.Checked)
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowTRManage","1");
				}
				else
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowTRManage","0");
				}
				if (this.chkRCManage.Checked)
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowRCManage","1");
				}
				else
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowRCManage","0");
				}
				if (this.chkCommonFiles.Checked)
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowCommonFiles","1");
				}
				else
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowCommonFiles","0");
				}
				if (this.chkSystemInfo.Checked)
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowSystemInfo","1");
				}
				else
				{
					Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRMS","IsMyFileShowSystemInfo","0");
				}
                
			}
			catch
			{
                // The resource text is placed between single quotes to form a JavaScript alert
                // call that runs when the page renders.
                ltscript.Text = "alert('"+Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败!","009019028625") +"');";
				return;
			}
            // This line is reached only when none of the seven writes threw.
            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功!","009019028624") + "');";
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
            this.lbnsave.Click += new EventHandler(this.lbnsave_Click);
        }
		#endregion
	}
}
