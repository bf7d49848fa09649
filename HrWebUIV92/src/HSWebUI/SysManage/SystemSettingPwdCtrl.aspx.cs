/*
 * Edits the system-wide password security settings of the HR web application on a single page. On
 * the first request, Page_Load fills the unit drop-downs. It then reads each on/off flag with
 * IsSystemProfileSetTrue and each number or unit with GetSysParamValue into the controls. On every
 * request it re-applies the hidden-field state that decides whether the mail-password checkbox is
 * forced on. The save button runs CheckParams, which stops at the first invalid entry and puts an
 * alert into ltscript; only if that passes does lbsave_Click write the settings back one
 * SaveSysParamSetting call at a time.
 */
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.Common;
using Microsoft.Web.UI.WebControls;
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using BaseSystem = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using RecruitSystem = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;

namespace HSWebUI.SysManage
{
    /// <summary>
    /// 系统设置－密码安全
    /// </summary>
    public class SystemSettingPwdCtrl : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Receives the alert(...) text built by validation and saving; it holds at most one
        /// message per response.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.CheckBox ckSecurityCtrl;
        protected System.Web.UI.WebControls.TextBox txtSecurityCtrl;
        protected System.Web.UI.WebControls.CheckBox ckPasswordPeriod;
        protected System.Web.UI.WebControls.TextBox txtPwdPeriod;
        protected System.Web.UI.WebControls.DropDownList dropDownFrency;
        /// <summary>
        /// Radio pair used under chkPWDRandom: GenPWDMethod_1 corresponds to stored GenPWDMethod 1,
        /// and GenPWDMethod_2 to 2, which uses the password typed in txtPassword and saved as
        /// AppointedPWD.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton GenPWDMethod_1;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton GenPWDMethod_2;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkMailPassword;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkMustEditWhenFirstLogin;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkLockWhenHack;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkResumeByTime;
        protected System.Web.UI.HtmlControls.HtmlInputText txtPassword;
        protected System.Web.UI.HtmlControls.HtmlInputText txtLockCondition;
        protected System.Web.UI.WebControls.DropDownList ddlLockCondition;
        protected System.Web.UI.HtmlControls.HtmlInputText txtLockErrorCount;
        protected System.Web.UI.HtmlControls.HtmlInputText txtResumeCondition;
        protected System.Web.UI.WebControls.DropDownList ddlResumeCondition;
        /// <summary>
        /// Carries the mail-password choice as "1" or "0" across postbacks; lbsave_Click stores
        /// MailPWD from this field, and Page_Load re-checks chkMailPassword from it when the box is
        /// not forced.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden stateMailPassword;
        /// <summary>
        /// "1" forces chkMailPassword checked and disabled on every load, and "0" enables it and
        /// restores it from stateMailPassword; Page_Load sets "1" on the first load when
        /// GenPWDMethod is 1.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden forceMailPassword;
        /// <summary>
        /// Together with chkPWDRandom this encodes two settings: both checked stores AllowManualPWD
        /// 1, and chkPWDNormal alone stores GenPWDMethod 0.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkPWDNormal;
        protected System.Web.UI.WebControls.CheckBox chkPWDRandom;
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkEnablePWDExpiry;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkPWDExpiryAlertNum;
        /// <summary>
        /// Works inverted: it is checked when IsAllowLoginAfterExpired is not set true, and
        /// checking it stores "0", so loading and saving without a change keeps the stored value.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkIsAllowLoginAfterExpired;
        /// <summary>
        /// Values "1" to "4" mean day, month, quarter and year; the value is stored as
        /// PWDExpiryPeriodUnit and drives the date range test in CheckParams.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlPWDExpiryPeriodUnit;
        protected System.Web.UI.HtmlControls.HtmlInputText txtPWDExpiryAlertNum;
        protected System.Web.UI.HtmlControls.HtmlInputText txtPWDExpiryNum;

        /// <summary>
        /// The first request fills the lists and loads the stored settings; every request,
        /// postbacks included, then applies the forced or restored mail-password state.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SystemSettingPwdCtrl));
            // Cleared on each request so that an alert set on one postback is not shown again on
            // the next one.
            this.ltscript.Text = "";
            if (!IsPostBack)
            {
                ckSecurityCtrl.Text = HRResource.GetResource("使用", "009019028679");
                ckPasswordPeriod.Text = HRResource.GetResource("设置密码不重复周期", "009019028680");
                // 密码不重复周期下拉框
                dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("日", "009019028683"), "1"));
                dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("月", "009019028684"), "2"));
                dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("年", "009019028685"), "3"));

                // 自动解锁后继续输错下拉框
                ddlLockCondition.Items.Add(new ListItem(HRResource.GetResource("分钟", "009019028701"), (0).ToString()));
                ddlLockCondition.Items.Add(new ListItem(HRResource.GetResource("小时", "009019028702"), (1).ToString()));
                ddlLockCondition.Items.Add(new ListItem(HRResource.GetResource("日", "009019028703"), (2).ToString()));

                // 锁定后间隔多长时间可以继续登录下拉框
                ddlResumeCondition.Items.Add(new ListItem(HRResource.GetResource("分钟", "009019028701"), (0).ToString()));
                ddlResumeCondition.Items.Add(new ListItem(HRResource.GetResource("小时", "009019028702"), (1).ToString()));
                ddlResumeCondition.Items.Add(new ListItem(HRResource.GetResource("日", "009019028703"), (2).ToString()));

                // 密码到期提醒下拉框
                ddlPWDExpiryPeriodUnit.Items.Add(new ListItem(HRResource.GetResource("日", "009019028683"), "1"));
                ddlPWDExpiryPeriodUnit.Items.Add(new ListItem(HRResource.GetResource("月", "009019028684"), "2"));
                ddlPWDExpiryPeriodUnit.Items.Add(new ListItem(HRResource.GetResource("季度", "009019029040"), "3"));
                ddlPWDExpiryPeriodUnit.Items.Add(new ListItem(HRResource.GetResource("年", "009019029041"), "4"));

                // 生成初始密码
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("GenPWDMethod", (0).ToString())
                    || BaseSystem.BaseInfo.IsSystemProfileSetTrue("AllowManualPWD", "1"))
                {
                    // Also checked when AllowManualPWD is 1, so a random method with manual
                    // passwords allowed shows both boxes checked, which is the combination
                    // lbsave_Click saves as AllowManualPWD 1.
                    chkPWDNormal.Checked = true;
                }
                // Only methods 1 and 2 check a radio; for method 0 this code checks neither.
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("GenPWDMethod", (1).ToString()))
                {
                    chkPWDRandom.Checked = true;
                    GenPWDMethod_1.Checked = true;
                    // Marks mail-password as forced; the code after the IsPostBack branch then
                    // checks and disables chkMailPassword on this load and on later loads while
                    // the hidden value stays "1".
                    forceMailPassword.Value = "1";
                }
                else if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("GenPWDMethod", (2).ToString()))
                {
                    chkPWDRandom.Checked = true;
                    GenPWDMethod_2.Checked = true;
                }
                // AppointedPWD is loaded whatever the method, so the box shows the last saved
                // fixed password. Like the other GetSysParamValue reads here, it takes Rows[0], so
                // the parameter is expected to have a row.
                txtPassword.Value = BaseSystem.BaseInfo.GetSysParamValue("AppointedPWD")
                    .Rows[0]["FValue"].ToString().Trim();
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword"))
                {
                    this.ckSecurityCtrl.Checked = true;
                    DataTable dt = BaseSystem.BaseInfo.GetSysParamValue("UseSafePasswordMinLength");
                    DataRow dr = dt.Rows[0];
                    this.txtSecurityCtrl.Text = dr["FValue"].ToString().Trim();
                }
                else
                {
                    this.ckSecurityCtrl.Checked = false;
                    // Default shown when the feature is off: length 2, the lowest value
                    // CheckParams accepts.
                    this.txtSecurityCtrl.Text = "2";
                }
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsPasswordNotRepetitionPeriod"))
                {
                    this.ckPasswordPeriod.Checked = true;
                    DataTable periodNumTable = BaseSystem.BaseInfo.GetSysParamValue("PsdNotRepetitionPeriodNum");
                    DataRow periodNumRow = periodNumTable.Rows[0];
                    DataTable periodUnitTable = BaseSystem.BaseInfo.GetSysParamValue("PsdNotRepetitionPeriodUnit");
                    DataRow periodUnitRow = periodUnitTable.Rows[0];
                    this.txtPwdPeriod.Text = periodNumRow["FValue"].ToString().Trim();
                    // A stored word other than day, month or year selects no item explicitly,
                    // which leaves the list showing its first item.
                    if (periodUnitRow["FValue"].ToString().Trim() == "day")
                    {
                        this.dropDownFrency.Items[0].Selected = true;
                    }
                    if (periodUnitRow["FValue"].ToString().Trim() == "month")
                    {
                        this.dropDownFrency.Items[1].Selected = true;
                    }
                    if (periodUnitRow["FValue"].ToString().Trim() == "year")
                    {
                        this.dropDownFrency.Items[2].Selected = true;
                    }
                }
                else
                {
                    this.ckPasswordPeriod.Checked = false;
                    // Defaults shown when the feature is off: a period of one day.
                    this.txtPwdPeriod.Text = "1";
                    this.dropDownFrency.Items[0].Selected = true;
                }
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("MailPWD"))
                {
                    this.chkMailPassword.Checked = true;
                    // Mirrors the stored flag so the code after the IsPostBack branch can restore
                    // the box when it is not forced.
                    this.stateMailPassword.Value = "1";
                }
                else
                {
                    this.chkMailPassword.Checked = false;
                    this.stateMailPassword.Value = "0";
                }
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("MustEditWhenFirstLogin"))
                {
                    this.chkMustEditWhenFirstLogin.Checked = true;
                }
                else
                {
                    this.chkMustEditWhenFirstLogin.Checked = false;
                }
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("LockWhenHack"))
                {
                    this.chkLockWhenHack.Checked = true;
                }
                else
                {
                    this.chkLockWhenHack.Checked = false;
                }
                // Lock and resume values are loaded even when their flags are off, because saving
                // with a flag off leaves them unchanged in storage.
                this.txtLockCondition.Value = BaseSystem.BaseInfo.GetSysParamValue("LockTestTime")
                    .Rows[0]["FValue"].ToString().Trim();
                string values = BaseSystem.BaseInfo.GetSysParamValue("LockTestSymbol")
                    .Rows[0]["FValue"].ToString().Trim();
                // Expects the stored LockTestSymbol to be one of the values 0 to 2 added above.
                this.ddlLockCondition.Items.FindByValue(values).Selected = true;
                this.txtLockErrorCount.Value = BaseSystem.BaseInfo.GetSysParamValue("LockErrorCount")
                    .Rows[0]["FValue"].ToString().Trim();
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("ResumeByTime"))
                {
                    this.chkResumeByTime.Checked = true;
                }
                else
                {
                    this.chkResumeByTime.Checked = false;
                }
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("EnablePWDExpiry"))
                {
                    this.chkEnablePWDExpiry.Checked = true;
                }
                else
                {
                    this.chkEnablePWDExpiry.Checked = false;
                }
                this.txtPWDExpiryNum.Value = BaseSystem.BaseInfo.GetSysParamValue("PWDExpiryNum")
                    .Rows[0]["FValue"].ToString().Trim();
                values = BaseSystem.BaseInfo.GetSysParamValue("PWDExpiryPeriodUnit")
                    .Rows[0]["FValue"].ToString().Trim();
                // Expects the stored PWDExpiryPeriodUnit to be one of the values 1 to 4 added
                // above.
                this.ddlPWDExpiryPeriodUnit.Items.FindByValue(values).Selected = true;
                if (BaseSystem.BaseInfo.IsSystemProfileSetTrue("EnablePWDExpiryAlertNum"))
                {
                    this.chkPWDExpiryAlertNum.Checked = true;
                }
                else
                {
                    this.chkPWDExpiryAlertNum.Checked = false;
                }
                this.txtPWDExpiryAlertNum.Value = BaseSystem.BaseInfo.GetSysParamValue("PWDExpiryAlertNum")
                    .Rows[0]["FValue"].ToString().Trim();
                // Inverted mapping: a profile value that is not true shows as checked, matching
                // the "0" that lbsave_Click writes when the box is checked.
                if (!BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsAllowLoginAfterExpired"))
                {
                    this.chkIsAllowLoginAfterExpired.Checked = true;
                }
                else
                {
                    this.chkIsAllowLoginAfterExpired.Checked = false;
                }
                this.txtResumeCondition.Value = BaseSystem.BaseInfo.GetSysParamValue("ResumeTestTime")
                    .Rows[0]["FValue"].ToString().Trim();
                values = BaseSystem.BaseInfo.GetSysParamValue("ResumeTestSymbol")
                    .Rows[0]["FValue"].ToString().Trim();
                this.ddlResumeCondition.Items.FindByValue(values).Selected = true;
            }
            // Runs after the first-load block, so on first load it sees the value just set there,
            // and on postbacks it sees the posted hidden value; any value other than "0" or "1"
            // leaves the checkbox as it is.
            if (this.forceMailPassword.Value == "0")
            {
                this.chkMailPassword.Disabled = false;
                this.chkMailPassword.Checked = this.stateMailPassword.Value == "1" ? true : false;
            }
            else if (this.forceMailPassword.Value == "1")
            {
                this.chkMailPassword.Checked = true;
                this.chkMailPassword.Disabled = true;
            }
        }
        /// <summary>
        /// 1、安全密码2位~15位
        /// 2、密码不重复周期、错误鉴定时间间隔、自动解锁时间间隔至少为1，错误次数至少为2
        /// 3、指定的初始密码必须符合安全控制要求的位数
        /// </summary>
        /// <returns></returns>
        private bool CheckParams()
        {
            // Checks run in a fixed order, and the first failure sets one alert and returns false,
            // so the user sees one problem per save. Page_Load runs before this, so a forced
            // mail-password box already reads as checked here and the admin e-mail test applies to
            // it.
            if (this.chkMailPassword.Checked)
            {
                if ((RecruitSystem.NoticeSettings.AdminEmail == string.Empty) ||
                    (RecruitSystem.NoticeSettings.AdminEmail == null))
                {
                    this.ltscript.Text = "alert('"
                        + HRResource.GetResource("系统管理员邮箱未填写，无法保存！", "009019028716") + "');";
                    return false;
                }
            }
            if (this.ckSecurityCtrl.Checked == true)
            {
                try
                {
                    // Convert.ToInt32 throws on empty or non-numeric text and on values beyond the
                    // int range, and the catch gives these the same message. For example, "8"
                    // passes, "16" fails the range test and "abc" fails in the catch.
                    if (Convert.ToInt32(this.txtSecurityCtrl.Text.Trim()) < 2 ||
                        Convert.ToInt32(this.txtSecurityCtrl.Text.Trim()) > 15)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("安全密码设置必须输入2至15之间的整数,请重新设置.", "009019028711") + "');";
                        this.txtSecurityCtrl.Focus();
                        return false;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("安全密码设置必须输入2至15之间的整数,请重新设置.", "009019028711") + "');";
                    this.txtSecurityCtrl.Focus();
                    return false;
                }
            }
            if (this.ckPasswordPeriod.Checked == true)
            {
                try
                {
                    // Only a lower bound applies: "0" fails the test and "" fails in the catch.
                    if (Convert.ToInt32(this.txtPwdPeriod.Text.Trim()) < 1)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("密码不重复周期必须输入1及以上的整数,请重新设置.", "009019028712") + "');";
                        return false;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("密码不重复周期必须输入1及以上的整数,请重新设置.", "009019028712") + "');";
                    return false;
                }
            }
            // These checks depend only on the GenPWDMethod_2 radio, not on chkPWDRandom.
            if (this.GenPWDMethod_2.Checked)
            {
                string pattern = string.Empty;
                // A space anywhere in the raw value is rejected before trimming; the Trim below
                // still removes other leading or trailing whitespace, such as tabs.
                if (this.txtPassword.Value.IndexOf(' ') != -1)
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("密码中包含空格，不能保存。", "009019028717") + "');";
                    return false;
                }
                string passWord = this.txtPassword.Value.Trim().Replace(" ", "");
                // Written back so lbsave_Click saves and hashes the cleaned value.
                this.txtPassword.Value = passWord;
                if (this.ckSecurityCtrl.Checked)
                {
                    int securityNum = 0;
                    // This parse succeeds here because the ckSecurityCtrl check above has already
                    // returned false unless the text is an integer from 2 to 15.
                    securityNum = Convert.ToInt32(this.txtSecurityCtrl.Text.Trim());
                    // The pattern requires exactly securityNum characters drawn from letters,
                    // digits and underscore, and the next two tests require at least one letter or
                    // underscore and one digit. With 6: "abc123" passes, "abcdef" fails for
                    // lacking a digit, "abc12" fails on length, and "_12345" passes because
                    // underscore is in the letter class.
                    pattern = "^([A-Z_a-z_0-9]){" + securityNum + "}$";
                    if ((!Regex.IsMatch(passWord, pattern)) ||
                        (!Regex.IsMatch(passWord, @"[A-Z_a-z]+")) ||
                        (!Regex.IsMatch(passWord, @"[0-9]+")))
                    {
                        this.ltscript.Text = "alert('" + string.Format(HRResource.GetResource("系统要求使用{0}位的数字加字母型密码,请重新输入！", "009019050324"), securityNum.ToString()) + "');";
                        return false;
                    }
                }
            }
            if (this.chkLockWhenHack.Checked)
            {
                try
                {
                    // The interval must be at least 1 and the error count at least 2; the unit
                    // needs no check because it comes from the fixed list.
                    if (Convert.ToInt32(this.txtLockCondition.Value.Trim()) < 1)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("频繁登录密码输入错误鉴定时间间隔必须输入1及以上的整数,请重新设置.", "009019028713") + "');";
                        return false;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("频繁登录密码输入错误鉴定时间间隔必须输入1及以上的整数,请重新设置.", "009019028713") + "');";
                    return false;
                }
                try
                {
                    if (Convert.ToInt32(this.txtLockErrorCount.Value.Trim()) < 2)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("频繁登录密码输入错误次数必须输入2及以上的整数,请重新设置.", "009019028714") + "');";
                        return false;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("频繁登录密码输入错误次数必须输入2及以上的整数,请重新设置.", "009019028714") + "');";
                    return false;
                }
            }
            if (this.chkResumeByTime.Checked)
            {
                try
                {
                    if (Convert.ToInt32(this.txtResumeCondition.Value.Trim()) < 1)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("自动解锁时间间隔必须输入1及以上的整数,请重新设置.", "009019028715") + "');";
                        return false;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("自动解锁时间间隔必须输入1及以上的整数,请重新设置.", "009019028715") + "');";
                    return false;
                }
            }
            // 密码过期相关参数验证
            if (this.chkEnablePWDExpiry.Checked)
            {
                // An empty value gets its own message before any numeric parsing.
                if (this.txtPWDExpiryNum.Value.Trim() == string.Empty)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("密码有效期长度不能为空，请重新设置！", "009019054797") + "');";
                        return false;
                    }
                try
                {
                    // Accepts 1 to 999999; larger values that still fit in an int get the
                    // out-of-range message.
                    if (Convert.ToInt32(this.txtPWDExpiryNum.Value.Trim()) < 1)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("密码有效期长度必须输入1及以上的整数,请重新设置！", "009019054833") + "');";
                        return false;
                    }
                    else if (Convert.ToInt32(this.txtPWDExpiryNum.Value.Trim()) > 999999)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("密码有效期设置超出系统能够接受的范围，请予以调整！", "009019029066") + "');";
                        return false;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("密码有效期长度必须输入1及以上的整数,请重新设置！", "009019054833") + "');";
                    return false;
                }

                try
                {
                    // The period is added to the current time only as a test: AddDays, AddMonths
                    // and AddYears throw ArgumentOutOfRangeException when the argument or the
                    // result falls outside their range, and the catch reports that. With 999999,
                    // days give about 2,700 years and pass, while months, quarters (2,999,997
                    // months) and years all throw.
                    DateTime dt = DateTime.Now;
                    int expiryNum = Convert.ToInt32(this.txtPWDExpiryNum.Value.Trim());
                    // SelectedValue is one of "1" to "4" from the list; case 3 treats a quarter as
                    // three months.
                    int expiryUnit = Convert.ToInt32(this.ddlPWDExpiryPeriodUnit.SelectedValue);

                    switch (expiryUnit)
                    {
                        case 1:
                            dt.AddDays(expiryNum);
                            break;
                        case 2:
                            dt.AddMonths(expiryNum);
                            break;
                        case 3:
                            dt.AddMonths(expiryNum*3);
                            break;
                        case 4:
                            dt.AddYears(expiryNum);
                            break;
                        default:
                            break;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("密码有效期设置超出系统能够接受的范围，请予以调整！", "009019029066") + "');";
                    return false;
                }
            }

            // These checks run even when chkEnablePWDExpiry is off; an empty value has its own
            // message, and other text must parse to 1 or more.
            if (this.chkPWDExpiryAlertNum.Checked)
                {
                    if (this.txtPWDExpiryAlertNum.Value.Trim() == string.Empty)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("密码到期提醒至少应提前1日，请重新设置！", "009019054834") + "');";
                        return false;
                    }
                    try
                    {
                        if (Convert.ToInt32(this.txtPWDExpiryAlertNum.Value.Trim()) < 1)
                        {
                            this.ltscript.Text = "alert('" + HRResource.GetResource("密码到期提醒必须输入1及以上的整数,请重新设置！", "009019054835") + "');";
                            return false;
                        }
                    }
                    catch
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("密码到期提醒必须输入1及以上的整数,请重新设置！", "009019054835") + "');";
                        return false;
                    }
                }
            

            return true;
        }
        /// <summary>
        /// Saves only after CheckParams passes. Each setting is a separate SaveSysParamSetting
        /// call, so a return partway through leaves the settings already written in place and the
        /// later ones unchanged.
        /// </summary>
        private void lbsave_Click(object sender, System.EventArgs e)
        {
            if (!CheckParams())
            {
                return;
            }
            // 允许用户自定义密码
            if (this.chkPWDRandom.Checked && this.chkPWDNormal.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("AllowManualPWD", "1");
            }
            else
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("AllowManualPWD", "0");
            }
            // 生成初始密码方法
            if (!this.chkPWDRandom.Checked && this.chkPWDNormal.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("GenPWDMethod", "0");
            }
            else if (this.chkPWDRandom.Checked && this.GenPWDMethod_1.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("GenPWDMethod", "1");
            }
            else if (this.chkPWDRandom.Checked && this.GenPWDMethod_2.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("GenPWDMethod", "2");
                // AppointedPWD and its hash are written only for method 2; other methods keep the
                // earlier stored values, which Page_Load still shows in txtPassword.
                BaseSystem.BaseInfo.SaveSysParamSetting("AppointedPWD", this.txtPassword.Value);
                // The hash bytes become uppercase hex with a 0x prefix: BitConverter.ToString
                // gives "AB-01" for the bytes 0xAB and 0x01, and removing the dashes yields
                // "0xAB01".
                BaseSystem.BaseInfo.SaveSysParamSetting("AppointedPWDMD5", "0x" + BitConverter.ToString(
                    Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue(this.txtPassword.Value)).Replace("-", ""));
            }
            else
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("GenPWDMethod", "0");
            }
            // 密码安全
            if (this.ckSecurityCtrl.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("IsUseSafePassword", "1");
                try
                {
                    // Repeats the 2 to 15 check. On failure it stores the fallback length 2,
                    // clears the box and returns, so the settings after this block are not saved
                    // on this click.
                    if (int.Parse(this.txtSecurityCtrl.Text.ToString().Trim()) >= 2 &&
                        int.Parse(this.txtSecurityCtrl.Text.ToString().Trim()) <= 15)
                    {
                        BaseSystem.BaseInfo.SaveSysParamSetting("UseSafePasswordMinLength", this.txtSecurityCtrl.Text.ToString().Trim());
                    }
                    else
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("安全密码设置必须输入2至15之间的整数,请重新设置.否则系统将自动设置为2位.", "009019028688") + "');";
                        BaseSystem.BaseInfo.SaveSysParamSetting("UseSafePasswordMinLength", "2");
                        this.txtSecurityCtrl.Text = "";
                        this.txtSecurityCtrl.Focus();
                        return;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("安全密码设置必须输入2至15之间的整数,请重新设置.否则系统将自动设置为2位.", "009019028688") + "');";
                    BaseSystem.BaseInfo.SaveSysParamSetting("UseSafePasswordMinLength", "2");
                    this.txtSecurityCtrl.Text = "";
                    this.txtSecurityCtrl.Focus();
                    return;
                }
            }
            else
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("IsUseSafePassword", "0");
            }
            // 密码不重复周期
            if (this.ckPasswordPeriod.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("IsPasswordNotRepetitionPeriod", "1");
                try
                {
                    // Repeats the period check. On failure it stores the fallback 1 and returns
                    // before the unit and later settings are saved.
                    if (int.Parse(this.txtPwdPeriod.Text.ToString().Trim()) >= 1)
                    {
                        BaseSystem.BaseInfo.SaveSysParamSetting("PsdNotRepetitionPeriodNum", this.txtPwdPeriod.Text.ToString().Trim());
                    }
                    else
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("密码不重复周期必须输入1及以上的整数,请重新设置.否则系统将自动设置为1.", "009019028689") + "');";
                        BaseSystem.BaseInfo.SaveSysParamSetting("PsdNotRepetitionPeriodNum", "1");
                        this.txtPwdPeriod.Text = "";
                        return;
                    }
                }
                catch
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("密码不重复周期必须输入1及以上的整数,请重新设置.否则系统将自动设置为1.", "009019028689") + "');";
                    BaseSystem.BaseInfo.SaveSysParamSetting("PsdNotRepetitionPeriodNum", "1");
                    this.txtPwdPeriod.Text = "";
                    return;
                }
                // Maps the list position back to the stored word, mirroring the mapping in
                // Page_Load.
                if (this.dropDownFrency.Items[0].Selected)
                {
                    BaseSystem.BaseInfo.SaveSysParamSetting("PsdNotRepetitionPeriodUnit", "day");
                }
                else if (this.dropDownFrency.Items[1].Selected)
                {
                    BaseSystem.BaseInfo.SaveSysParamSetting("PsdNotRepetitionPeriodUnit", "month");
                }
                else if (this.dropDownFrency.Items[2].Selected)
                {
                    BaseSystem.BaseInfo.SaveSysParamSetting("PsdNotRepetitionPeriodUnit", "year");
                }
            }
            else
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("IsPasswordNotRepetitionPeriod", "0");
            }
            // 密码通过电子邮件发送
            if (this.stateMailPassword.Value == "1")
            {
                // MailPWD is taken from the hidden stateMailPassword value rather than from
                // chkMailPassword.
                BaseSystem.BaseInfo.SaveSysParamSetting("MailPWD", "1");
            }
            else
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("MailPWD", "0");
            }
            // 首次登陆系统强制修改自己的初始密码
            if (this.chkMustEditWhenFirstLogin.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("MustEditWhenFirstLogin", "1");
            }
            else
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("MustEditWhenFirstLogin", "0");
            }
            // 频繁输入错误密码锁定帐户
            if (this.chkLockWhenHack.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("LockWhenHack", "1");
                BaseSystem.BaseInfo.SaveSysParamSetting("LockTestTime", this.txtLockCondition.Value.Trim());
                BaseSystem.BaseInfo.SaveSysParamSetting("LockTestSymbol", this.ddlLockCondition.SelectedValue);
                BaseSystem.BaseInfo.SaveSysParamSetting("LockErrorCount", this.txtLockErrorCount.Value.Trim());
            }
            else
            {
                // Only the flag is cleared; LockTestTime, LockTestSymbol and LockErrorCount keep
                // their stored values and reappear on the next load.
                BaseSystem.BaseInfo.SaveSysParamSetting("LockWhenHack", "0");
            }
            // 自动解锁
            if (this.chkResumeByTime.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("ResumeByTime", "1");
                BaseSystem.BaseInfo.SaveSysParamSetting("ResumeTestTime", this.txtResumeCondition.Value.Trim());
                BaseSystem.BaseInfo.SaveSysParamSetting("ResumeTestSymbol", this.ddlResumeCondition.SelectedValue);
            }
            else
            {
                // Only the flag is cleared; ResumeTestTime and ResumeTestSymbol keep their stored
                // values.
                BaseSystem.BaseInfo.SaveSysParamSetting("ResumeByTime", "0");
            }
            // 启用密码过期功能
            if (this.chkEnablePWDExpiry.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("EnablePWDExpiry", "1");
                BaseSystem.BaseInfo.SaveSysParamSetting("PWDExpiryNum", this.txtPWDExpiryNum.Value.Trim());
                BaseSystem.BaseInfo.SaveSysParamSetting("PWDExpiryPeriodUnit", this.ddlPWDExpiryPeriodUnit.SelectedValue);
            }
            else
            {
                // Only the flag is cleared; PWDExpiryNum and PWDExpiryPeriodUnit keep their stored
                // values.
                BaseSystem.BaseInfo.SaveSysParamSetting("EnablePWDExpiry", "0");
            }
            // 启用密码到期提醒功能
            if (this.chkPWDExpiryAlertNum.Checked)
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("EnablePWDExpiryAlertNum", "1");
                BaseSystem.BaseInfo.SaveSysParamSetting("PWDExpiryAlertNum", this.txtPWDExpiryAlertNum.Value.Trim());
            }
            else
            {
                // Only the flag is cleared; PWDExpiryAlertNum keeps its stored value.
                BaseSystem.BaseInfo.SaveSysParamSetting("EnablePWDExpiryAlertNum", "0");
            }
            // 密码过期后允许继续登录，强制要求更改密码
            if (this.chkIsAllowLoginAfterExpired.Checked)
            {
                // Inverted storage: a checked box stores "0" and an unchecked box stores "1",
                // matching how Page_Load reads the flag.
                BaseSystem.BaseInfo.SaveSysParamSetting("IsAllowLoginAfterExpired", "0");
            }
            else
            {
                BaseSystem.BaseInfo.SaveSysParamSetting("IsAllowLoginAfterExpired", "1");
            }

            // Reached only when no return above has fired, so this message means every setting was
            // written.
            this.ltscript.Text = "alert('" + HRResource.GetResource("保存成功!", "009019028575") + "');";
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to Load and lbsave_Click to the save button
        /// before base.OnInit, so on a save postback Page_Load, including the mail-password
        /// forcing, runs before lbsave_Click.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
