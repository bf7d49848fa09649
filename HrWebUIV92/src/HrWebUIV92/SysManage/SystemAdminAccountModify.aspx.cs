/*
 * Edits an administrator account in a dialog: name, description, permission range, stopped state
 * and password expiry. The first load takes the user id from the query string, stores it in
 * ViewState, and fills the fields from SysManager and User. It refuses the super administrator or
 * the signed-in user's own account with an alert that closes the window. The checkbox handlers
 * enable the expiry controls only while expiry is on and the account is not stopped. Saving
 * repeats the refusals, checks the name, updates user, range, stopped flag and expiry in that
 * order, logs and closes.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Microsoft.Win32;
using Base.Security;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.HR.Base;
using Kingdee.Web.HR;


namespace HrWebUIV92.SysManage
{
    public class SystemAdminAccountModify : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtUser;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.TextBox txtRange;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRangeID;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.HtmlControls.HtmlImage selectRange;
        protected System.Web.UI.WebControls.CheckBox chkIsStop;
        protected System.Web.UI.WebControls.CheckBox chkFrenquency;
        protected System.Web.UI.WebControls.TextBox txtFrenquencyValue;
        protected System.Web.UI.WebControls.DropDownList dropDownFrency;
        protected System.Web.UI.WebControls.CheckBox chkIsAllowLoginAfterExpired;
        protected System.Web.UI.WebControls.RangeValidator rvFrenquencyValue;

        /// <summary>
        /// Called only on first load; sets the messages shown by the required-name, required-range
        /// and expiry-range validators.
        /// </summary>
        private void InitialServerImg()
        {
            RequiredFieldValidator1.Text = HRResource.GetResource("用户名不可以为空！", "009019028541");
            RequiredFieldValidator2.Text = HRResource.GetResource("用户的权限范围不可以为空！", "009019028543");
            rvFrenquencyValue.ErrorMessage = HRResource.GetResource("有效期必须为大于零的整形值", "009019029037");
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SystemAdminAccountModify));
            if (!IsPostBack)
            {
                // Item values 1 to 4 are the Frequency codes saved for the user. Their order
                // matters, because the load code selects items by index 0 to 3 for codes 1 to 4.
                dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("日", "009019028683"), "1"));
                dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("月", "009019028684"), "2"));
                dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("季度", "009019029040"), "3"));
                dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("年", "009019029041"), "4"));

                InitialServerImg();

                Guid userID;

                // A missing or empty id throws a localized exception; a value that is not a GUID
                // makes the Guid constructor throw.
                if((Request.QueryString["id"]!=null)&&(Request.QueryString["id"]!="")){userID=new System.Guid(Request.QueryString["id"]);}
                else{ throw new Exception(HRResource.GetResource("id 为空！", "009019028566"));}
                
                // imgBtnSure_Click reads this back after the postback, by way of ToString and a
                // new Guid.
                this.ViewState["ID"]=userID;

                SysManager sysManager=new SysManager(userID);

                txtUser.Text=sysManager.Account;
                txtDescription.Text=sysManager.Description;
                txtRange.Text=sysManager.UnitName;

                // The super-administrator check uses only the account; the owner check below
                // compares it with the signed-in identity name. Either refusal returns before the
                // checkboxes are set.
                SysManagerType type=SysManager.GetAdminType(sysManager.Account);
                if(type==SysManagerType.SUPER)
                {
                    ltscript.Text= "alert('"+HRResource.GetResource(" 不可以修改超级管理员的信息！  ", "009019028567")+"'); window.close();";
                    return;
                }
                type=SysManager.GetAdminType(sysManager.Account,System.Web.HttpContext.Current.User.Identity.Name);
                if(type==SysManagerType.OWNER)
                {
                    ltscript.Text= "alert('"+HRResource.GetResource(" 不可以修改自己的信息！ ", "009019028568") +"'); window.close();";
                    return;
                }

                User user=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userID);
                // IsStop 0 leaves the box unchecked, and any other value checks it. The value 2
                // also locks the box, so the stopped state cannot be changed here.
                if(user.IsStop == 0)
                {
                    chkIsStop.Checked = false;
                }
                else
                {
                    chkIsStop.Checked = true;
                }
                if(user.IsStop == 2)
                {
                    chkIsStop.Enabled = false;
                }
                else
                {
                    chkIsStop.Enabled = true;
                }

                // A -1 in either Frequency or FrequencyValue means no expiry is set. A
                // FrequencyValue of 0 is handled the same way: the box is cleared and the inputs
                // are disabled.
                if((user.Frequency!=-1)&&(user.FrequencyValue!=-1))
                {                   
                    if(user.FrequencyValue==0)
                    {
                        chkFrenquency.Checked=false;
                        txtFrenquencyValue.Enabled=false;
                        dropDownFrency.Enabled=false;
                        chkIsAllowLoginAfterExpired.Checked=false;
                        chkIsAllowLoginAfterExpired.Enabled=false;
                    }
                    else
                    {
                        chkFrenquency.Checked=true;
                        txtFrenquencyValue.Text=user.FrequencyValue.ToString();

                        // A Frequency outside 1 to 4 selects nothing, so the list falls back to
                        // its first item, days.
                        if(user.Frequency==1)
                        {
                            dropDownFrency.Items[0].Selected=true;
                        }
                        else if(user.Frequency==2)
                        {
                            dropDownFrency.Items[1].Selected=true;
                        }
                        else if(user.Frequency==3)
                        {
                            dropDownFrency.Items[2].Selected=true;
                        }
                        else if(user.Frequency==4)
                        {
                            dropDownFrency.Items[3].Selected=true;
                        }

                        // The stored flag runs opposite to the box: a stored 0 checks it, and the
                        // save passes false for a checked box.
                        if(user.FisAllowLoginExpired==0)
                        {
                            chkIsAllowLoginAfterExpired.Checked=true;
                        }
                    }
                }
                else
                {
                    chkFrenquency.Checked=false;
                    txtFrenquencyValue.Enabled=false;
                    dropDownFrency.Enabled=false;
                    chkIsAllowLoginAfterExpired.Checked=false;
                    chkIsAllowLoginAfterExpired.Enabled=false;
                }
                // A stopped account overrides whatever expiry settings were loaded above: every
                // expiry control is cleared and disabled.
                if(chkIsStop.Checked==true)
                {
                    chkFrenquency.Checked=false;
                    chkFrenquency.Enabled=false;
                    txtFrenquencyValue.Enabled=false;
                    dropDownFrency.Enabled=false;
                    chkIsAllowLoginAfterExpired.Checked=false;
                    chkIsAllowLoginAfterExpired.Enabled=false;
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Button captions are set on every request, since this runs from OnInit.
        /// </summary>
        private void InitializeComponent()
        {    
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.chkIsStop.CheckedChanged += new System.EventHandler(this.chkIsStop_CheckedChanged);
            this.chkFrenquency.CheckedChanged += new System.EventHandler(this.chkFrenquency_CheckedChanged);
            this.imgBtnCancel.Text=HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text=HRResource.GetResource("确定", "009019027594"); 
        }

        /// <summary>
        /// Turning expiry off also clears the allow-login box. The length and period keep their
        /// values but are disabled.
        /// </summary>
        private void chkFrenquency_CheckedChanged(object sender, System.EventArgs e)
        {
            if(chkFrenquency.Checked==true)
            {
                txtFrenquencyValue.Enabled=true;
                dropDownFrency.Enabled=true;
                chkIsAllowLoginAfterExpired.Enabled=true;
            }
            else
            {
                txtFrenquencyValue.Enabled=false;
                dropDownFrency.Enabled=false;
                chkIsAllowLoginAfterExpired.Checked=false;
                chkIsAllowLoginAfterExpired.Enabled=false;
            }
        }

        /// <summary>
        /// Stopping the account clears expiry. Un-stopping re-enables only the expiry checkbox,
        /// plus the allow-login box if expiry is still checked. Because stopping cleared expiry,
        /// the user must check it again, and that handler then enables the length and period
        /// inputs.
        /// </summary>
        private void chkIsStop_CheckedChanged(object sender, System.EventArgs e)
        {
            if(chkIsStop.Checked==true)
            {
                chkFrenquency.Checked=false;
                chkFrenquency.Enabled=false;
                txtFrenquencyValue.Enabled=false;
                dropDownFrency.Enabled=false;
                chkIsAllowLoginAfterExpired.Checked=false;
                chkIsAllowLoginAfterExpired.Enabled=false;
            }
            else
            {
                chkFrenquency.Enabled=true;
                if(chkFrenquency.Checked==true)
                {
                    chkIsAllowLoginAfterExpired.Enabled=true;
                }
            }
        }

        private void WindowClose()
        {
            ltscript.Text="m_dictReturn = true;window.close();";
        }
        /// <summary>
        /// The first-load refusals are repeated here against the stored id, so a posted save never
        /// changes the super administrator or the signed-in account.
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            string user=txtUser.Text;
			string description=txtDescription.Text;
			
			Guid adminID;
			Guid id = new Guid(this.ViewState["ID"].ToString());

            SysManager targetManager=new SysManager(id);
            if(SysManager.GetAdminType(targetManager.Account)==SysManagerType.SUPER)
            {
                this.ltscript.Text="alert('"+HRResource.GetResource(" 不可以修改超级管理员的信息！  ", "009019028567")+"'); window.close();";
                return;
            }
            if(SysManager.GetAdminType(targetManager.Account,System.Web.HttpContext.Current.User.Identity.Name)==SysManagerType.OWNER)
            {
                this.ltscript.Text="alert('"+HRResource.GetResource(" 不可以修改自己的信息！ ", "009019028568")+"'); window.close();";
                return;
            }

            // If User.Exists returns true for the entered name and this id, the save stops with an
            // alert before anything is written.
            if(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(user,id))
			{
				this.ltscript.Text="alert('"+HRResource.GetResource("对不起，您修改的用户在系统内已经存在！", "009019028570") + "');";
				return;
			}

            // An empty length is rejected only while expiry is checked; with expiry off, the
            // length text is never used.
            if( chkFrenquency.Checked == true && txtFrenquencyValue.Text.Trim() == string.Empty)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("密码有效期长度不能为空，请重新设置！", "009019054797") + "');";
                return;
            }


            User usr=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(id);
			// Name and description are written first, so they stay saved even when a later step,
			// such as the expiry dates, fails and returns.
			usr.Update(txtUser.Text,txtDescription.Text);
			
			// An empty hidden range leaves the range as it is. A non-empty one must be a GUID and
			// is applied only while txtRange is enabled.
			if(hdRangeID.Value!="")
			{
				adminID  = new Guid(hdRangeID.Value);

                if (this.txtRange.Enabled)
                {
                    SysManager manager = new SysManager(id);
                    manager.SetRange(adminID);
                }
			}


            if(chkIsStop.Checked==true)
            {
                usr.setAccountStop(true);
            }
            else
            {
                usr.setAccountStop(false);
            }


            // tyxq holds the expiry length text, and fbzq holds the selected period code from 1 to
            // 4.
            string tyxq=this.txtFrenquencyValue.Text;
            string fbzq=this.dropDownFrency.SelectedItem.Value;
            bool syyh;

            // syyh is the inverse of the allow-login box, matching the load code that checks the
            // box for a stored 0.
            if(chkIsAllowLoginAfterExpired.Checked==true)
            {
                syyh=false;
            }
            else
            {
                syyh=true;
            }

            

            // The expiry date counts from now. For example, length 2 with period 3 (quarter) gives
            // AddMonths(6), six months ahead. A date beyond the DateTime range, or any failure in
            // SetFrequency, ends in the out-of-range alert with focus on the length box.
            if(chkFrenquency.Checked)
            {
                int Frequency=-1;
                int FrequencyValue=int.Parse(tyxq);
                DateTime LastModifyPasswordDate=DateTime.Now;
                // If no period branch matches, the default date and Frequency -1 are passed on.
                DateTime LastDisableDate=default(DateTime);
                try
                {
                    if(fbzq.Equals("1"))
                    {
                        Frequency=1;
                        LastDisableDate = LastModifyPasswordDate.AddDays(FrequencyValue);
                    }
                    else if(fbzq.Equals("2"))
                    {
                        Frequency=2;
                        LastDisableDate = LastModifyPasswordDate.AddMonths(FrequencyValue);
                    }
                    else if(fbzq.Equals("3"))
                    {
                        Frequency=3;
                        LastDisableDate = LastModifyPasswordDate.AddMonths(FrequencyValue*3);
                    }
                    else if(fbzq.Equals("4"))
                    {
                        Frequency=4;
                        LastDisableDate = LastModifyPasswordDate.AddYears(FrequencyValue);
                    }

                    usr.SetFrequency(1,Frequency,FrequencyValue,LastModifyPasswordDate,LastDisableDate,syyh);
                }
                catch
                {
                    this.ltscript.Text="alert('"+HRResource.GetResource("密码有效期设置超出系统能够接受的范围，请予以调整！", "009019029066") + "');";
                    this.txtFrenquencyValue.Focus();
                    return;
                }
            }
            else
            {
                // Expiry off is saved as 0, with -1 for Frequency and FrequencyValue, which the
                // first load reads back as no expiry.
                usr.SetFrequency(0,-1,-1,DateTime.Now,DateTime.Now,syyh);
            }


            // One information entry goes to the system event log, recorded under the signed-in
            // identity and naming the entered account.
            Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp EventLog= new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.SYSTEM);
			EventLog.UserAccount=System.Web.HttpContext.Current.User.Identity.Name;
			EventLog.Source=HRResource.GetResource("用户管理－添加用户", "009019028551");
			EventLog.Message=HRResource.GetResource("添加用户：", "009019028569")+user;
			EventLog.MessageType=Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.INFORMATION;
			EventLog.WriteEventLog();

			// Reached only when every step above succeeded.
			WindowClose() ;
		}
		
    }
}
