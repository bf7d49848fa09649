/*
 * Creates an administrator account tied to a chosen unit. Each request reads whether safe
 * passwords are required and what their minimum length is. The first request fills the
 * validity-period dropdown and disables the period controls, and the two checkbox handlers keep
 * the stop-account, period and allow-after-expiry controls consistent with each other. On confirm,
 * the handler checks the range, the period text, the uniqueness of the user name, whether the unit
 * already belongs to an administrator listed for the current user, and the password rule. If all
 * checks pass, it adds the administrator, sets the stop flag and the validity period, writes two
 * logs, and closes the window. Any failed check puts an alert into ltscript and returns.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// Create 的摘要说明。
	/// </summary>
	public class SystemAdminAccountCreate : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.TextBox txtUser;
		protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.TextBox txtpwd;
		protected System.Web.UI.WebControls.TextBox txtcpwd;
		protected System.Web.UI.WebControls.TextBox txtRange;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdRangeID;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFlag;
		protected System.Web.UI.WebControls.CheckBox chkIsStop;
		protected System.Web.UI.WebControls.CheckBox chkFrenquency;
		protected System.Web.UI.WebControls.TextBox txtFrenquencyValue;
		protected System.Web.UI.WebControls.DropDownList dropDownFrency;
		protected System.Web.UI.WebControls.CheckBox chkIsAllowLoginAfterExpired;
		protected System.Web.UI.WebControls.RangeValidator rvFrenquencyValue;
		
		protected bool _isSecurityCtrl;
		protected string _passwordLength;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(SystemAdminAccountCreate)); 
			// The posted text is copied into the rendered value attribute, so both password fields
			// show their contents again after a postback.
			this.txtpwd.Attributes.Add("value",txtpwd.Text);
			this.txtcpwd.Attributes.Add("value",this.txtcpwd.Text);

			// These values are read on every request because the confirm handler uses them. The
			// table must contain at least one row, and FValue is kept as trimmed text until it is
			// parsed.
			_isSecurityCtrl = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword");
			System.Data.DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSysParamValue("UseSafePasswordMinLength");
			System.Data.DataRow dr = dt.Rows[0];
			_passwordLength = dr["FValue"].ToString().Trim();


			if (!IsPostBack)
			{
				// The values "1" to "4" are matched in the confirm handler to choose day, month,
				// quarter or year arithmetic.
				dropDownFrency.Items.Add( new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("日","009019028683"),"1"));
				dropDownFrency.Items.Add( new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("月","009019028684"),"2"));
				dropDownFrency.Items.Add( new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("季度","009019029040"),"3"));
				dropDownFrency.Items.Add( new ListItem(Kingdee.ERP.HRMS.Common.HRResource.GetResource("年","009019029041"),"4"));

				RequiredFieldValidator2.ErrorMessage=Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户的权限范围不可以为空！","009019028543");
				RequiredFieldValidator1.ErrorMessage=Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户名不可以为空！","009019028541");				
				CompareValidator1.ErrorMessage=Kingdee.ERP.HRMS.Common.HRResource.GetResource("密码不一致！","009019028542");
				this.rvFrenquencyValue.ErrorMessage=Kingdee.ERP.HRMS.Common.HRResource.GetResource("有效期必须为大于零的整形值","009019029037");
				// The period inputs start disabled to match the unchecked period checkbox;
				// chkFrenquency_CheckedChanged changes them.
				txtFrenquencyValue.Enabled=false;
				dropDownFrency.Enabled=false;
				chkIsAllowLoginAfterExpired.Checked = false;   
				chkIsAllowLoginAfterExpired.Enabled = false;
			}
			// Clearing the literal on every request stops an earlier alert or close script from
			// running again.
			ltscript.Text = "";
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
			this.chkIsStop.CheckedChanged += new System.EventHandler(this.chkIsStop_CheckedChanged);
			this.chkFrenquency.CheckedChanged += new System.EventHandler(this.chkFrenquency_CheckedChanged);
			
			this.imgBtnCancel.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009019027595");			
			this.imgBtnSure.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009019027594");

		}
		#endregion

		/// <summary>
		/// The period value, the period unit and the allow-after-expiry box are enabled only while
		/// a period is chosen. Turning the period off also unchecks allow-after-expiry, so no
		/// earlier choice is carried into the save.
		/// </summary>
		private void chkFrenquency_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chkFrenquency.Checked)
			{
				txtFrenquencyValue.Enabled=true;
				dropDownFrency.Enabled=true;
				chkIsAllowLoginAfterExpired.Enabled = true;
			}
			else
			{
				txtFrenquencyValue.Enabled=false;
				dropDownFrency.Enabled=false;
				chkIsAllowLoginAfterExpired.Checked = false;
				chkIsAllowLoginAfterExpired.Enabled = false;
			}
		}

		/// <summary>
		/// Marking the account stopped turns the period off and disables every period control.
		/// Unchecking it re-enables only the period checkbox; the controls that depend on it wait
		/// until it is checked again.
		/// </summary>
		private void chkIsStop_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chkIsStop.Checked)
			{
				this.chkFrenquency.Checked=false;
				chkFrenquency.Enabled=false;
				txtFrenquencyValue.Enabled=false;
				dropDownFrency.Enabled=false;
				chkIsAllowLoginAfterExpired.Checked = false;   
				chkIsAllowLoginAfterExpired.Enabled = false;
			}
			else
			{
				this.chkFrenquency.Enabled=true;
			}
		}

		private void WindowClose()
		{
			this.ltscript.Text="m_dictReturn = true;window.close();";
		}

		private static string JsEncode(string value)
		{
			if (value == null)
				return string.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c < 0x20 || c == 0x2028 || c == 0x2029 || "<>&'\"\\".IndexOf(c) >= 0)
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string strUserName = this.txtUser.Text;
			string strUserPwd = this.txtpwd.Text;
			
			Guid unitID;
			// An empty range stops with an alert before any other check runs; a value that is not
			// a GUID throws from new Guid.
			if (this.hdRangeID.Value!=null && this.hdRangeID.Value !="")
				unitID = new Guid(this.hdRangeID.Value);
			else
			{
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 范围为空！ ","009019028545") + "');";
				return;
			}
			// This check makes sure the text passed to int.Parse further down is not empty
			// whenever a period is chosen.
			if (chkFrenquency.Checked && this.txtFrenquencyValue.Text.Trim()==string.Empty)
			{
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("密码有效期长度不能为空，请重新设置！","009019054797") + "');";
				return;
			}

			string description = this.txtDescription.Text;
			// When the name is already taken, the user box is cleared so that a different name
			// must be entered.
			if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(strUserName))
			{
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该用户已经存在，请重新创建！ ","009019028546") + "');";
				this.txtUser.Text="";
				return;
			}		
			// Every path below that returns normally replaces this text with an alert or with the
			// close script.
			ltscript.Text = "ok";
			// 权限范围限制
			Guid resultID;
			// A unit already held by any administrator returned for the current account is
			// rejected. The unit and account names come from stored data, so they pass through
			// JsEncode before going into the alert.
			ArrayList list = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdministrators(HttpContext.Current.User.Identity.Name);
			foreach(SysManager manager in list)
			{
				if (manager.UnitID == unitID)
				{
					txtRange.Text = "";
					hdRangeID.Value = "";
                    ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该范围“","009019028547") + JsEncode(manager.UnitName) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("”已经分配给“","009019028548") + JsEncode(manager.Account) + Kingdee.ERP.HRMS.Common.HRResource.GetResource("”，请重新选择范围！ ","009019028549") + "');";
          
					return;
				}
			}

			//启用安全密码时，在服务器端校验密码：至少minLength位的字母和数字组合
			int minLength;
			// TryParse leaves minLength at 0 when the text is not a number. The password rule is
			// applied only when safe passwords are enabled.
			int.TryParse(_passwordLength, out minLength);
			if (_isSecurityCtrl && !Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.IsSafePassword(strUserPwd, minLength))
			{
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("密码设置不符合系统要求，请确认新密码是否符合使用安全密码的系统条件.","009019028553") + "');";
				this.txtpwd.Text="";
				this.txtcpwd.Text="";
				return;
			}


            // Guid.Empty means the add failed and causes a throw, so the stop flag, the period and
            // the logs are all skipped.
            resultID = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.AddAdministrator(strUserName, strUserPwd, unitID, description);
            if (resultID == Guid.Empty)
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("添加用户出错！","009019028550"));
			
			//***************
			//设置为离职账号
			//***************
			User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(resultID);
			if	(chkIsStop.Checked)
			{
				user.setAccountStop(true);
			}
			else
			{
				user.setAccountStop(false);
			}
			//**************
			//设置帐户有效期
			//**************
			string frenquency = txtFrenquencyValue.Text;
			string frencyType = dropDownFrency.SelectedItem.Value;
			// This value is the inverse of the checkbox: checking "allow login after expired"
			// passes false.
			bool blAllowLogin = !(this.chkIsAllowLoginAfterExpired.Checked);

			if(chkFrenquency.Checked)
			{
				int loopType     = -1;
				// The value is parsed before the try, so only failures from the date arithmetic or
				// from SetFrequency lead to the range alert below. For example, a value of 2 with
				// type "3" gives loopType 3 and an end date six months from now.
				int loopIntValue = int.Parse(frenquency);
				DateTime startDate = DateTime.Now;
				DateTime endDate = new DateTime();
				try
				{
					if(frencyType.Equals("1"))
					{
						loopType = 1;
						endDate = startDate.AddDays((double)loopIntValue);
					}
					else if(frencyType.Equals("2"))
					{
						loopType = 2;
						endDate = startDate.AddMonths(loopIntValue);
					}
					else if(frencyType.Equals("3"))
					{
						loopType = 3;
						endDate = startDate.AddMonths(loopIntValue*3);
					}
					else if(frencyType.Equals("4"))
					{
						loopType = 4;
						endDate = startDate.AddYears(loopIntValue);
					}
					// The first argument is 1 when a period is set and 0 when it is not.
					user.SetFrequency(1,loopType,loopIntValue,startDate,endDate,blAllowLogin);
				}
				catch
				{
					// By this point the account has already been created; returning here skips
					// both logs and leaves the window open.
					ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("密码有效期设置超出系统能够接受的范围，请予以调整！","009019029066") + "');";
					txtFrenquencyValue.Focus();
					return;
				}
			}
			else
			{
				// With no period, -1 placeholders are passed and both dates are set to the current
				// time.
				user.SetFrequency(0,-1,-1,DateTime.Now,DateTime.Now,blAllowLogin);
			}

			//*************
			//增加日志
			//*************
			LogApp aLog = new LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.UserManage);
			aLog.UserAccount = HttpContext.Current.User.Identity.Name;
			aLog.Source=Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户管理－添加用户","009019028551");
            aLog.Message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("添加用户：","009019028552")+strUserName;
			aLog.MessageType=Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;

			// A second log entry is written through LogProxy under its own code, alongside the
			// event log entry written next.
			Kingdee.K3.HR.Common.Log.LogProxy.Info("HRC00076",string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新增用户：{0}","009004054860"),strUserName));

			aLog.WriteEventLog();

			this.WindowClose();
		}
	}
}
