/*
 * Lets an administrator create one user account, or edit one or several existing accounts, from a
 * pop-up page. On the first request Page_Load reads isNew, Flag and the user ID list from the
 * request, stores them in ViewState, and sets the controls from the first selected user's saved
 * state. After that, the CheckedChanged handlers keep the stop, password-lock, validity-period and
 * login-mode controls consistent. imgBtnSave_Click either calls CreateUser or loops over every
 * selected ID. For each ID it sets the stop flag, the password rules or an SMS query password, and
 * writes security logs. Results go back to the browser as JavaScript placed in ltscript or
 * registered as script blocks.
 */
#region 引用

using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Security;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.HR.Base;
using Kingdee.K3.HR.Common.Log;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUtils;
using System.Security;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using EnumGenPWDMode = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GenPWDMethod;
#endregion

namespace HrWebUIV92.SysManage
{
  /// <summary>
  /// UserModify 的摘要说明。
  /// </summary>
  public class UserModify : Kingdee.HR.Base.KDBasePage
  {
    protected System.Web.UI.WebControls.TextBox txtUser;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.TextBox txtDescription;
    protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSave;
    protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
    /// <summary>
    /// Checkbox1 maps to setPasswordUneditable on save, so checking it locks the password from
    /// being changed.
    /// </summary>
    protected System.Web.UI.WebControls.CheckBox Checkbox1;
    /// <summary>
    /// Checkbox2 turns on a password validity period, whose length comes from txFrenquencyValue and
    /// whose unit comes from dropDownFrency.
    /// </summary>
    protected System.Web.UI.WebControls.CheckBox Checkbox2;
    protected System.Web.UI.WebControls.TextBox txFrenquencyValue;
    protected System.Web.UI.WebControls.DropDownList dropDownFrency;
    protected System.Web.UI.WebControls.TextBox txtupwd;
    protected System.Web.UI.WebControls.RangeValidator Rangevalidator1;
    /// <summary>
    /// Checkbox3 maps to setAccountStop; when it is checked, the password options are disabled.
    /// </summary>
    protected System.Web.UI.WebControls.CheckBox Checkbox3;
    /// <summary>
    /// Receives raw JavaScript for the response; Page_Load empties it on every request so a script
    /// from an earlier response does not run again.
    /// </summary>
    protected System.Web.UI.WebControls.Literal ltscript;
    protected System.Web.UI.WebControls.RadioButton rdbAccountLogin;
    protected System.Web.UI.WebControls.RadioButton rdbMobileLogin;
    protected System.Web.UI.WebControls.Label lblPassword;
    protected System.Web.UI.WebControls.Label lblPasswordConfirm;
    /// <summary>
    /// A CSS display value written into the markup; it becomes "none" in batch mode to hide the
    /// per-user fields.
    /// </summary>
    protected string trIsDisplay;
    protected System.Web.UI.WebControls.TextBox txtPassWord;
    protected System.Web.UI.WebControls.TextBox txtPasswordConfirm;
    protected System.Web.UI.WebControls.CheckBox chkContinue;
    protected System.Web.UI.WebControls.CompareValidator vcpPwd;
    protected System.Web.UI.WebControls.CompareValidator vcpPwdReq;
    protected System.Web.UI.WebControls.CheckBox chkIsAllowLoginAfterExpired;

    /// <summary>
    /// A comma-separated list of user GUID strings, taken on first load from the UserIDs query
    /// value or the posted hdParam field; ViewState keeps the same selection across postbacks.
    /// </summary>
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

    /// <summary>
    /// Callers read this only inside an if (CurrentFlag) block, so the cast below always finds a
    /// cached value.
    /// </summary>
    private StatesView CurrentView
    {
      get
      {
        // Classifies the batch selection once and caches the result. The start value is
        // AllImportStop. The first Normal user sets ContainNormal and ends the scan. Any user in
        // neither Normal nor UnableChange sets AllStop. Users that cannot be loaded are ignored.
        // Example: states UnableChange, Stop, Normal give AllImportStop, then AllStop, then
        // ContainNormal.
        if (ViewState["CurrentView"] == null && CurrentFlag)
        {
          ViewState["CurrentView"] = StatesView.AllImportStop;
          foreach (string id in SelectUsers.Split(','))
          {
            User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(id));
            if (user == null) continue;
            if (user.IsStop == (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.Normal)
            {
              ViewState["CurrentView"] = StatesView.ContainNormal;
              break;
            }
            if (user.IsStop != (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.UnableChange)
            {
              ViewState["CurrentView"] = StatesView.AllStop;
            }
          }
        }
        return (StatesView)ViewState["CurrentView"];
      }
    }

    /// <summary>
    /// Batch mode is on only when the query value Flag is exactly "1"; the value from the first
    /// request is cached for all later postbacks.
    /// </summary>
    private bool CurrentFlag
    {
      get
      {
        if (ViewState["CurrentFlag"] == null)
        {
          ViewState["CurrentFlag"] = false;
          if (Page.Request.QueryString["Flag"] != null)
          {
            ViewState["CurrentFlag"] = Page.Request.QueryString["Flag"].ToString() == "1";
          }
        }
        return (bool)ViewState["CurrentFlag"]; ;
      }
    }

    /// <summary>
    /// 获取或设置 登录时修改密码标识
    /// </summary>
    private bool IsLoginMustEdit
    {
      get
      {
        // Taken from the first ID in SelectUsers only, then cached in ViewState.
        if (ViewState["IsLoginMustEdit"] == null)
        {
          string strUserIDList = SelectUsers;
          string[] strUserIDs = strUserIDList.Split(',');  //当前的UserID是以用逗号分开的。
          string strUserID = strUserIDs[0];
          Guid userID = new Guid(strUserID);

          User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userID);
          ViewState["IsLoginMustEdit"] = (user.LoginMustEditPWD == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.LoginMustEditPWDType.Yes) ? true : false;
        }
        return (bool)ViewState["IsLoginMustEdit"];
      }
    }

    /// <summary>
    /// 获取或设置当前页面是否处于新增 状态
    /// </summary>
    protected bool IsNewStatus
    {
      // Reads as false until Page_Load has set it.
      get { return ViewState["IsNewStatus"] != null && (bool)ViewState["IsNewStatus"]; }
      set { ViewState["IsNewStatus"] = value; }
    }

    /// <summary>
    /// 前后台共用当前是否自动生成密码的界面状态（解决后台设置引起的不同步问题）。
    /// </summary>
    protected bool IsAutoGenPWD
    {
      // Stored so that postback handlers and CreateUser use the mode read on first load rather
      // than reading the system profile again.
      get { return ViewState["IsAutoGenPWD"] != null && (bool)ViewState["IsAutoGenPWD"]; }
      set { ViewState["IsAutoGenPWD"] = value; }
    }

    /// <summary>
    /// 初始显示 修改密码?
    /// </summary>
    protected string IsShowPassword = "inline";

    /// <summary>
    /// Hooking Init here lets InitializeComponent wire the Load, click and CheckedChanged handlers
    /// before those events fire.
    /// </summary>
    public UserModify()
    {
      Page.Init += new EventHandler(Page_Init);
    }

    /// <summary>
    /// Most setup runs only on the first request; later postbacks rely on ViewState and on the
    /// CheckedChanged handlers. The display flags at the end are recomputed on every request.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
      //通过资源文件获得界面控件的具体资源；
      PrepareResources(typeof(UserModify));

      this.ltscript.Text = "";
      // Writes the posted text into the value attribute so the box shows what was typed after a
      // postback, even in a mode where the Text property is not rendered.
      txtPassWord.Attributes.Add("value", txtPassWord.Text);
      txtPasswordConfirm.Attributes.Add("value", txtPasswordConfirm.Text);
      if (!IsPostBack)
      {
        //日期和数字输入出错时的提示信息。
        Rangevalidator1.ErrorMessage = HRResource.GetResource("有效期必须为大于零的整形值", "009019029037");
        RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("用户不可以为空！", "009019029029");
        vcpPwd.ErrorMessage = HRResource.GetResource("密码不一致", "009019029062");
        vcpPwdReq.ErrorMessage = HRResource.GetResource("需要填写确认密码", "009019029063");

        // IsSecurityCtrl and PasswordLength are plain fields set only here, so on postbacks they
        // hold false and 0. Int32.Parse throws if the first FValue row is not numeric.
        this.IsSecurityCtrl = BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword");
        if (this.IsSecurityCtrl)
        {
          DataTable dtPasswordMinLength = BaseInfo.GetSysParamValue("UseSafePasswordMinLength");
          this.PasswordLength = Int32.Parse(dtPasswordMinLength.Rows[0]["FValue"].ToString());
        }

        // Only the exact string "true" selects create mode; anything else, including a missing
        // value, means edit.
        if (Request["isNew"] != null && Request["isNew"] == "true")
        {
          this.IsNewStatus = true;
        }
        else
        {
          this.IsNewStatus = false;
        }
        // The ID list can come either in the query string or in a posted hidden field; the query
        // string wins when both exist.
        string ids = Page.Request.QueryString["UserIDs"];
        if (ids == null)
        {
          ids = Request.Form["hdParam"];
        }
        this.SelectUsers = ids;

        //本标识表示当前采取的是 密码自动生成 还是 手工输入
        if (BaseInfo.IsSystemProfileSetTrue("GenPWDMethod", ((int)EnumGenPWDMode.GenByManual).ToString()))
        {
          this.IsAutoGenPWD = false;
        }
        else
        {
          this.IsAutoGenPWD = true;
        }

        // Item order matters: Page_Load selects items by index 0 to 3 and expects day, month,
        // quarter, year.
        this.Init_DDL();

        if (!this.IsNewStatus)
        {
          #region  编辑用户
          // Only the first selected user fills in the account name and description; in batch mode
          // those rows are hidden by trIsDisplay.
          string selectID = SelectUsers;
          string[] ids_ = selectID.Split(',');  //因为现在界面提供了批量用户修改的功能，所以这里读取的方式应该改变。
          string userIDStr = ids_[0];
          Guid userID;

          // A malformed ID turns on page tracing and is rethrown with the raw string as the
          // message.
          try
          {
            userID = new Guid(userIDStr);
          }
          catch
          {
            this.Trace.IsEnabled = true;
            throw new Exception(userIDStr);
          }

          User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userID);
          txtUser.Text = user.Account;
          txtDescription.Text = user.Description;

          // In batch mode Checkbox3 follows the group classification; for a single user it follows
          // that user's own state.
          if (CurrentFlag)
          {
            switch (CurrentView)
            {
              // Some users are still active, so the box starts cleared and can be checked to stop
              // them.
              case StatesView.ContainNormal:
                this.Checkbox3.Checked = false;
                this.Checkbox3.Enabled = true;
                break;
              case StatesView.AllStop:
                this.Checkbox3.Checked = true;
                this.Checkbox3.Enabled = true;
                break;
              // Every user is UnableChange, so the box is shown checked and locked.
              case StatesView.AllImportStop:
                this.Checkbox3.Checked = true;
                this.Checkbox3.Enabled = false;
                break;
            }
          }
          else
          {
            // Any state other than Normal, whether Stop or UnableChange, shows as stopped; only
            // UnableChange locks the box.
            if (user.IsStop == (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.Normal)
            {
              this.Checkbox3.Checked = false;
            }
            else
            {
              this.Checkbox3.Checked = true;
            }

            if (user.IsStop == (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.UnableChange)
            {
              this.Checkbox3.Enabled = false;
            }
            else
            {
              this.Checkbox3.Enabled = true;
            }
          }

          // Same effect as checking Checkbox3 in Checkbox3_CheckedChanged: a stopped account shows
          // no password options.
          if (this.Checkbox3.Checked)
          {
            Checkbox1.Checked = false;
            Checkbox1.Enabled = false;
            Checkbox2.Checked = false;
            Checkbox2.Enabled = false;
            txFrenquencyValue.Enabled = false;
            dropDownFrency.Enabled = false;
            this.chkIsAllowLoginAfterExpired.Checked = false;
            this.chkIsAllowLoginAfterExpired.Enabled = false;
          }

          // Account-login users get the password options below; mobile-query users get them all
          // disabled.
          if (user.EntryType == Kingdee.ERP.HRMS.BusinessFacade.UserSystem.EntryTypeEnum.etK3)
          {
            this.rdbAccountLogin.Checked = true;

            //永不过期的用户可以由服务器直接得到密码状态，通过设置界面返回服务器时也保留了上次的设置值，所以可以不需要判断密码有效期的设置。
            if (!user.isPasswordEditable())
            {
              Checkbox1.Checked = true;
            }

            #region 设置密码有效期
            // A -1 in either Frequency or FrequencyValue, or a FrequencyValue of 0, means no
            // validity period. Codes 1 to 4 select dropdown indexes 0 to 3. Example: Frequency 3
            // with FrequencyValue 2 shows 2 with the quarter item selected.
            if (user.Frequency != -1 && user.FrequencyValue != -1)
            {
              if (user.FrequencyValue == 0)
              {
                Checkbox2.Checked = false;
                txFrenquencyValue.Enabled = false;
                dropDownFrency.Enabled = false;
                this.chkIsAllowLoginAfterExpired.Checked = false;
                this.chkIsAllowLoginAfterExpired.Enabled = false;
              }
              else
              {
                Checkbox2.Checked = true;
                txFrenquencyValue.Text = user.FrequencyValue.ToString();
                if (user.Frequency == 1)
                {
                  dropDownFrency.Items[0].Selected = true;
                }
                else if (user.Frequency == 2)
                {
                  dropDownFrency.Items[1].Selected = true;
                }
                else if (user.Frequency == 3)
                {
                  dropDownFrency.Items[2].Selected = true;
                }
                else if (user.Frequency == 4)
                {
                  dropDownFrency.Items[3].Selected = true;
                }

                // A stored 0 shows the box checked; saving passes the inverse of Checked to
                // SetFrequency, so the box and the stored flag have opposite meanings.
                if (user.FisAllowLoginExpired == 0)
                {
                  this.chkIsAllowLoginAfterExpired.Checked = true;
                }
              }
            }
            else
            {
              Checkbox2.Checked = false;
              txFrenquencyValue.Enabled = false;
              dropDownFrency.Enabled = false;
              this.chkIsAllowLoginAfterExpired.Checked = false;
              this.chkIsAllowLoginAfterExpired.Enabled = false;
            }
            #endregion

            // This check runs after the settings above, so it overrides them. The match ignores
            // case and locks every option for the account named administrator.
            if (user.Account.ToLower() == "administrator")
            {
              txFrenquencyValue.Enabled = false;
              Checkbox1.Enabled = false;
              Checkbox2.Enabled = false;
              Checkbox3.Enabled = false; //系统管理员不允许被调整为停用。
              dropDownFrency.Enabled = false;
              this.chkIsAllowLoginAfterExpired.Checked = false;
              this.chkIsAllowLoginAfterExpired.Enabled = false;
            }
          }
          else
          {
            this.rdbMobileLogin.Checked = true;
            Checkbox1.Checked = false;
            Checkbox1.Enabled = false;
            Checkbox2.Checked = false;
            Checkbox2.Enabled = false;
            txFrenquencyValue.Enabled = false;
            dropDownFrency.Enabled = false;
            this.chkIsAllowLoginAfterExpired.Checked = false;
            this.chkIsAllowLoginAfterExpired.Enabled = false;
          }
          #endregion
        }
        else
        {
          // A new user starts with account login and no validity period. In automatic mode the
          // password boxes are greyed out and disabled because CreateUser generates the password.
          this.rdbAccountLogin.Checked = true;
          txFrenquencyValue.Enabled = false;
          dropDownFrency.Enabled = false;
          this.chkIsAllowLoginAfterExpired.Checked = false;
          this.chkIsAllowLoginAfterExpired.Enabled = false;
          if (this.IsAutoGenPWD)
          {
            this.lblPassword.ForeColor = System.Drawing.Color.Gray;
            this.lblPasswordConfirm.ForeColor = System.Drawing.Color.Gray;
            this.txtPassWord.Enabled = false;
            this.txtPasswordConfirm.Enabled = false;
          }
        }
      }

      //在修改界面隐藏修改密码?控件。
      if (!IsNewStatus)
      {
        // Set on every request because IsShowPassword is a plain field that returns to "inline" on
        // each new page instance.
        this.IsShowPassword = "none";
      }

      // Also recomputed on every request from the CurrentFlag value cached in ViewState.
      if (this.CurrentFlag)
      {
        //批量修改则不显示备注等信息
        trIsDisplay = "none";
      }
      else
      {
        trIsDisplay = "inline";
      }
    }

    /// <summary>
    /// The item values "1" to "4" are the frequency codes that SetFrequency stores and that
    /// Page_Load maps back to indexes 0 to 3.
    /// </summary>
    private void Init_DDL()
    {
      dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("日", "009019028683"), "1"));
      dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("月", "009019028684"), "2"));
      dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("季度", "009019029040"), "3"));
      dropDownFrency.Items.Add(new ListItem(HRResource.GetResource("年", "009019029041"), "4"));
    }

    /// <summary>
    /// Runs InitializeComponent so event wiring and button captions are in place before Load.
    /// </summary>
    private void Page_Init(object sender, System.EventArgs e)
    {
      InitializeComponent();
    }

    #region Web 窗体设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容
    /// </summary>
    private void InitializeComponent()
    {
      this.Checkbox1.CheckedChanged += new System.EventHandler(this.Checkbox1_CheckedChanged);
      this.Checkbox2.CheckedChanged += new System.EventHandler(this.Checkbox2_CheckedChanged);
      this.Checkbox3.CheckedChanged += new System.EventHandler(this.Checkbox3_CheckedChanged);
      this.imgBtnSave.Click += new System.EventHandler(this.imgBtnSave_Click);
      this.rdbAccountLogin.CheckedChanged += new System.EventHandler(this.rdbAccountLogin_CheckedChanged);
      this.rdbMobileLogin.CheckedChanged += new System.EventHandler(this.rdbMobileLogin_CheckedChanged);
      this.Load += new System.EventHandler(this.Page_Load);
      imgBtnSave.Text = HRResource.GetResource("保存", "009019027658");
      imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
    }

    #endregion

    #region 关闭窗口

    /// <summary>
    /// Sets the client variable m_dictReturn to true and then closes the browser window.
    /// </summary>
    private void WindowClose()
    {
      this.ltscript.Text = "m_dictReturn = true;window.close();";
    }

    #endregion

    /// <summary>
    /// 新建用户
    /// </summary>
    private void CreateUser()
    {
      //从 SystemProfile 里获取当前系统的生成密码方式参数
      BaseInfo.GenPWDMethod genPWDMethod;
      // The trimmed typed password is used unless automatic mode replaces it below.
      string tempPW = txtPassWord.Text.Trim();
      if (this.IsAutoGenPWD)
      {
        // Reads the generation mode again from the system parameter. A value that is neither
        // random nor appointed leaves tempPW as the typed text.
        genPWDMethod = (BaseInfo.GenPWDMethod)Convert.ToInt32(BaseInfo.GetSysParamValue("GenPWDMethod").Rows[0]["FValue"].ToString());
        if (genPWDMethod == BaseInfo.GenPWDMethod.genByRandom) //随机生成
        {
          tempPW = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetRandomPassword();
        }
        else if (genPWDMethod == BaseInfo.GenPWDMethod.genByAppointed)
        {
          tempPW = BaseInfo.GetSysParamValue("AppointedPWD").Rows[0]["FValue"].ToString();
        }
      }

      // Any exception from here on reaches the catch in imgBtnSave_Click, which shows a
      // creation-failure message.
      User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.CreateUser(txtUser.Text, tempPW);

      //设置帐号 停用/启用。
      if (this.Checkbox3.Checked == true)
      {
        user.setAccountStop(true);
      }
      else
      {
        user.setAccountStop(false);
      }

      // Only account login stores a password, the lock flag, the validity period and a password
      // log; mobile-query users get an empty password.
      if (this.rdbAccountLogin.Checked == true)
      {
        string tempValue = this.txFrenquencyValue.Text.Trim();
        string tempFrency = this.dropDownFrency.SelectedItem.Value;
        bool isAllowLoginAfterExpired = !chkIsAllowLoginAfterExpired.Checked;

        // 只有K3模式登录的才有密码
        user.SetK3Password(tempPW);
        // The else-if tests the only other value, so one of the two setters always runs.
        if (Checkbox1.Checked == true)
        {
          user.setPasswordUneditable(true);
        }
        else if (Checkbox1.Checked == false)
        {
          user.setPasswordUneditable(false);
        }

        // Example: code "3" with a value of 2 set now gives loginTime six months ahead. int.Parse
        // throws on non-numeric text, and imgBtnSave_Click has already rejected empty text.
        if (Checkbox2.Checked == true)
        {
          int frency = -1;
          int frencyValue = int.Parse(tempValue);
          DateTime setTime = System.DateTime.Now;
          // If the dropdown value matches no code, frency stays -1 and loginTime stays at the
          // default DateTime.
          DateTime loginTime = new System.DateTime();

          if (tempFrency.Equals("1"))
          {
            frency = 1;
            loginTime = setTime.AddDays(frencyValue);
          }
          else if (tempFrency.Equals("2"))
          {
            frency = 2;
            loginTime = setTime.AddMonths(frencyValue);
          }
          else if (tempFrency.Equals("3"))
          {
            frency = 3;
            loginTime = setTime.AddMonths(frencyValue * 3);
          }
          else if (tempFrency.Equals("4"))
          {
            frency = 4;
            loginTime = setTime.AddYears(frencyValue);
          }
          // The first argument 1 marks the period as on; the 0, -1, -1 form below is what
          // Page_Load reads back as no period.
          user.SetFrequency(1, frency, frencyValue, setTime, loginTime, isAllowLoginAfterExpired);
        }
        else
        {
          user.SetFrequency(0, -1, -1, System.DateTime.Now, System.DateTime.Now, isAllowLoginAfterExpired);
        }

        user.SetDescription(this.txtDescription.Text);
        user.SetEntryType(EntryTypeEnum.etK3);
        // The log records the logged-in actor and a hash of the password, not the password text.
        User currentUser = Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentUser;
        PasswordLog log = new PasswordLog();
        log.FID = Guid.NewGuid();
        log.FUserID = user.ID;
        log.FActorId = currentUser.ID;
        log.FPWDUpdateTime = DateTime.Now;
        log.FPasswordHashValue = Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue(tempPW);
        log.Save();
      }
      else
      {
        user.SetDescription(this.txtDescription.Text);
        user.SetK3Password(""); //手机查询认证方式用户于 K3 认证方式无效。
        user.SetEntryType(EntryTypeEnum.etMobileQuery);
      }

      // A security event is written for both login modes, named after the request's authenticated
      // identity.
      LogApp log1 = new LogApp(LogType.Security);
      log1.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
      log1.Source = HRResource.GetResource("用户管理-新建用户", "009019029056");
      log1.Message = HRResource.GetResource("新建用户：", "009019029057") + txtUser.Text;
      log1.MessageType = EventLogEntryType.pass;
      log1.WriteEventLog();
    }

    /// <summary>
    /// 点击保存按钮时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void imgBtnSave_Click(object sender, System.EventArgs e)
    {
      // Collects per-user SMS problems across the loop; when it is not empty, a message is shown
      // at the end instead of closing the window.
      StringBuilder sbError = new StringBuilder();

      // Validation order: a blank account name first, then an empty period length while Checkbox2
      // is checked. Each failure shows an alert and stops.
      if (txtUser.Text.Trim() == "")
      {
        ltscript.Text = "alert('" + HRResource.GetResource(" 用户名不能为空！ ", "009019028362") + "');";
        return;
      }

      if (Checkbox2.Checked && this.txFrenquencyValue.Text.Trim() == string.Empty)
      {
        ltscript.Text = "alert('" + HRResource.GetResource("密码有效期长度不能为空，请重新设置！", "009019054797") + "');";
        return;
      }
      if (IsNewStatus)
      {
        // Duplicate names are checked here only for new users; the edit path checks only when the
        // name changes.
        if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(txtUser.Text))
        {
          ltscript.Text = "alert('" + HRResource.GetResource("该用户名已经存在，请重新输入!", "009019029054") + "');";
          txtUser.Focus();
          return;
        }

        try
        {
          CreateUser();
          // With chkContinue checked, the name and password boxes are cleared and the window stays
          // open for another entry.
          if (this.chkContinue.Checked)
          {
            this.txtUser.Text = "";
            txtPassWord.Attributes.Add("value", "");
            txtPasswordConfirm.Attributes.Add("value", "");
            ltscript.Text = "m_dictReturn = true;alert('" + HRResource.GetResource("保存成功!", "009019028624") + "');";  //前段JS代码中 m_dictReturn = true;是关键字，无法动态资源化处理;
            this.txtUser.Focus();
          }
          else
          {
            WindowClose();
          }
        }
        catch (Exception ex)
        {
          // Shows the failure with the exception text. A fresh GUID key keeps this script block
          // from colliding with any other registered block.
          this.ClientScript.RegisterClientScriptBlock(base.GetType(), System.Guid.NewGuid().ToString(), ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("创建用户失败!", "009019029055"), ex.Message));
        }
      }
      else
      {
        bool needWriteLog = false;
        // Every selected ID is processed in turn; a user that cannot be loaded is skipped.
        string[] ids = SelectUsers.Split(',');
        foreach (string id in ids)
        {
          Guid uid;
          try
          {
            uid = new Guid(id);
          }
          catch
          {
            this.Trace.IsEnabled = true;
            throw new Exception(id);
          }

          User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(uid);
          if (user == null) continue;

          string strOldAccount = user.Account;
          int nOldAccountStatus = user.IsStop;

          // A rename check that applies to single edits only; it stops before anything is saved.
          if (!CurrentFlag && strOldAccount != txtUser.Text && Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.Exists(txtUser.Text))
          {
            ltscript.Text = "alert('" + HRResource.GetResource("该用户名已经存在，请重新输入!", "009019029054") + "');";
            txtUser.Focus();
            return;
          }

          // In batch mode, skip controls only the password settings for account login. The stop
          // flag and the mobile-query branch still run. ContainNormal skips non-Normal users,
          // AllStop skips UnableChange users, and AllImportStop skips everyone.
          bool skip = false;
          if (CurrentFlag)
          {
            switch (CurrentView)
            {
              case StatesView.ContainNormal:
                if (user.IsStop != (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.Normal)
                {
                  skip = true;
                }
                break;
              case StatesView.AllStop:
                if (user.IsStop == (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.UnableChange)
                {
                  skip = true;
                }
                break;
              case StatesView.AllImportStop:
                skip = true;
                break;
            }
          }

          try
          {
            //先改变帐号 "停用/启用" 标记。
            if (user.IsStop != (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.UnableChange)
            {
              if (this.Checkbox3.Checked == true)
              {
                if (user.IsStop == (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.Normal)
                {
                  user.setAccountStop(true);
                }
              }
              else if (this.Checkbox3.Checked == false)
              {
                user.setAccountStop(false);
              }
            }
            // Account login applies the lock and validity period unless skip is set; mobile login
            // sets up SMS query access instead.
            if (this.rdbAccountLogin.Checked == true)
            {
              if (!skip)
              {
                string tempValue = this.txFrenquencyValue.Text;
                string tempFrency = this.dropDownFrency.SelectedItem.Value;
                bool _isAllowLoginAfterExpired = !chkIsAllowLoginAfterExpired.Checked;

                //密码编辑标志设置
                if (Checkbox1.Checked == true)
                {
                  user.setPasswordUneditable(true);
                }
                else if (Checkbox1.Checked == false)
                {
                  user.setPasswordUneditable(false);
                }

                //密码有效期设置 
                if (Checkbox2.Checked == true)
                {
                  int frency = -1;
                  int frencyValue = int.Parse(tempValue);
                  DateTime setTime = System.DateTime.Now;
                  DateTime loginTime = new System.DateTime();

                  // AddMonths or AddYears with a huge count throws; the alert then returns, and
                  // any remaining users are left unprocessed. A non-numeric value fails in
                  // int.Parse above, outside this try, and goes to the outer catch.
                  try
                  {
                    if (tempFrency.Equals("1"))
                    {
                      frency = 1;
                      loginTime = setTime.AddDays(frencyValue);
                    }
                    else if (tempFrency.Equals("2"))
                    {
                      frency = 2;
                      loginTime = setTime.AddMonths(frencyValue);
                    }
                    else if (tempFrency.Equals("3"))
                    {
                      frency = 3;
                      loginTime = setTime.AddMonths(frencyValue * 3);
                    }
                    else if (tempFrency.Equals("4"))
                    {
                      frency = 4;
                      loginTime = setTime.AddYears(frencyValue);
                    }
                    user.SetFrequency(1, frency, frencyValue, setTime, loginTime, _isAllowLoginAfterExpired);
                  }
                  catch (Exception eFrency)
                  {
                    ltscript.Text = "alert('" + HRResource.GetResource("密码有效期设置超出系统能够接受的范围，请予以调整！", "009019029066") + "');";
                    txFrenquencyValue.Focus();
                    return;
                  }
                }
                else
                {
                  user.SetFrequency(0, -1, -1, System.DateTime.Now, System.DateTime.Now, _isAllowLoginAfterExpired);
                }

                user.SetEntryType(EntryTypeEnum.etK3);
                needWriteLog = true;
              }
            }
            else
            {
              // Mobile query needs an owner with a mobile number. Otherwise a message is added,
              // naming the account when in batch mode.
              user.SetEntryType(EntryTypeEnum.etMobileQuery);
              needWriteLog = true;

              if (user.Owner == null)
              {
                if (CurrentFlag)
                {
                  //批量修改的时候 提示“NNNNN用户，没有关联到职员，无法将手机查询密码发送到手机中。”
                  sbError.Append(String.Format(HRResource.GetResource("用户{0}没有关联到职员，无法将手机查询密码发送到手机中！", "009019029060") + "\n", user.Account));
                }
                else
                {
                  sbError.Append(HRResource.GetResource("用户未与职员关联,无法将手机查询密码发送到手机中！", "009019029061"));
                }
              }
              else
              {
                //用户关联了职员
                string strMobile = user.Owner.Mobile;
                if (strMobile == null || strMobile.Trim() == "")
                {
                  if (CurrentFlag)
                  {
                    //批量修改的时候 提示“NNNNN用户关联的职员CCC 无手机号码，所以无法将手机查询密码发送到手机中”
                    sbError.Append(String.Format(HRResource.GetResource("{0}用户，关联职员{1}无手机号码，无法将查询密码发送到手机中", "009019029044") + "\n", user.Account, user.Owner.Name));
                  }
                  else
                  {
                    //提示“ 与用户关联的职员未设置手机号码,无法将手机查询密码发送到手机中！”
                    sbError.Append(HRResource.GetResource("与用户关联的职员未设置手机号码,无法将手机查询密码发送到手机中！", "009019029064"));
                  }
                }
                else
                {
                  // Builds a six-digit code from four random bytes read as an unsigned integer
                  // modulo 1,000,000, padded with zeros. Example: 1234567890 gives "567890", and
                  // 42 gives "000042".
                  byte[] randomBytes = new byte[4];
                  using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                  {
                    rng.GetBytes(randomBytes);
                  }
                  string strTemp = (BitConverter.ToUInt32(randomBytes, 0) % 1000000).ToString("D6");
                  // The code is saved on the user before the SMS containing it is sent.
                  user.SetMobileQueryPassword(strTemp);

                  String strContent2Send = string.Format(HRResource.GetResource("您好,您的手机查询密码为{0},请妥善保管,下次登录人力资源系统请先发送:DL#查询密码,以获取登录密码!", "009019028902"), strTemp);
                  //使用队列来发送
                  SynSendToSmsTask task = new SynSendToSmsTask(strMobile, strContent2Send,true);
                  task.SendSms();
                }
              }
            }

            // Only a single edit saves the edited name and description through Update; batch mode
            // writes an info entry per user instead.
            if (!CurrentFlag)
            {
              user.Update(this.txtUser.Text.Trim(), this.txtDescription.Text.Trim());
            }
            else
            {
              //修改用户：{0}
              LogProxy.Info("HRC00076", String.Format(HRResource.GetResource("修改用户：{0}", "009004054862"), user.Account));
            }

            #region 系统级日志
            // The old status logs as stopped only for the Stop state, so UnableChange logs as
            // enabled. The new status comes from Checkbox3 even when the flag was not changed.
            if (needWriteLog)
            {
              LogApp log = new LogApp(LogType.Security);
              log.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
              if (CurrentFlag)
              {
                log.Source = HRResource.GetResource("用户管理-批量用户控制", "009019029058");
                //批量用户控制。用户名：{0}；修改前状态：{1}；修改后状态：{2}
                log.Message = String.Format(HRResource.GetResource("批量用户控制。用户名：{0}；修改前状态：{1}；修改后状态：{2}", "009019029059"), strOldAccount, (nOldAccountStatus == (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.Stop ? HRResource.GetResource("停用", "009019029021") : HRResource.GetResource("启用", "009019029020")), (Checkbox3.Checked ? HRResource.GetResource("停用", "009019029021") : HRResource.GetResource("启用", "009019029020")));
              }
              else
              {
                log.Source = HRResource.GetResource("用户管理－修改用户", "009019028364");
                //修改用户属性。修改前用户名：{0}；修改后用户名：{1}；修改前状态：{2}；修改后状态：{3}；职员姓名：{4}
                log.Message = String.Format(HRResource.GetResource("修改用户属性。修改前用户名：{0}；修改后用户名：{1}；修改前状态：{2}；修改后状态：{3}；职员姓名：{4}", "009019029031"), strOldAccount, txtUser.Text, nOldAccountStatus == (int)Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.AccountState.Stop ? HRResource.GetResource("停用", "009019029021") : HRResource.GetResource("启用", "009019029020"), (Checkbox3.Checked ? HRResource.GetResource("停用", "009019029021") : HRResource.GetResource("启用", "009019029020")), user.Owner == null ? "" : user.Owner.Name);
              }
              log.MessageType = EventLogEntryType.pass;
              log.WriteEventLog();
            }
            #endregion
          }
          catch
          {
            //发生异常时，将上传的参数保存下来，重新定向到出错界面的.aspx
            string newQueryString = "UserInfoModifyErr.aspx";
            // On any failure the page redirects to UserInfoModifyErr.aspx with the same query keys
            // and values. Example: ?UserIDs=a,b&Flag=1 is rebuilt as is. Values are appended
            // without re-encoding, and a null value gives "key=".
            for (int i = 0; i < Request.QueryString.Count; i++)
            {
              if (i == 0)
              {
                newQueryString = newQueryString + "?";
              }
              else
              {
                newQueryString = newQueryString + "&";
              }
              newQueryString = newQueryString + Request.QueryString.AllKeys[i];
              newQueryString = newQueryString + "=";

              if (Request.QueryString[i] != null)
              {
                newQueryString = newQueryString + Request.QueryString[i];
              }
            }
            Response.Redirect(newQueryString);
          }
        }

        // Any collected SMS problems are shown with m_dictReturn set. Batch mode gives a summary
        // plus the details; a single edit shows the message text itself. Otherwise the window
        // simply closes.
        if (sbError.ToString().Length != 0)
        {
          ltscript.Text = "m_dictReturn = true;"; //这里的m_dictReturn关键字不能标准化
          if (CurrentFlag)
          {
            //“本次操作部分未成功，请查看高级信息！”
            this.ClientScript.RegisterClientScriptBlock(base.GetType(), System.Guid.NewGuid().ToString(), ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("本次操作部分未成功，请查看高级信息", "009019029065"), sbError.ToString()));
          }
          else
          {
            this.ClientScript.RegisterClientScriptBlock(base.GetType(), System.Guid.NewGuid().ToString(), ShowMessage.ShowMsgCloseWindow("notice", sbError.ToString(), ""));
          }
        }
        else
        {
          WindowClose();
        }
      }
    }

    /// <summary>
    /// ASP.NET raises CheckedChanged before the save click, so these handlers settle the control
    /// states before imgBtnSave_Click reads them.
    /// </summary>
    private void Checkbox3_CheckedChanged(object sender, System.EventArgs e)
    {
      // Mobile login is also treated as having no password options.
      if (Checkbox3.Checked || this.rdbMobileLogin.Checked)   //注意，是CheckedChanged事件用于触发改变，而并非是只是指 Checked() = True;
      {
        //如果是 停用的帐号，那么密码编辑状态 密码有效期--就无效了。
        Checkbox1.Checked = false;
        Checkbox1.Enabled = false;
        Checkbox2.Checked = false;
        Checkbox2.Enabled = false;
        txFrenquencyValue.Enabled = false;
        dropDownFrency.Enabled = false;
        this.chkIsAllowLoginAfterExpired.Checked = false;
        this.chkIsAllowLoginAfterExpired.Enabled = false;
      }
      else
      {
        // Only the two checkboxes are re-enabled; the period inputs stay as they are until
        // Checkbox2 is checked.
        Checkbox1.Enabled = true;
        Checkbox2.Enabled = true;
      }
    }

    /// <summary>
    /// Keeps "password locked" and "validity period" exclusive: checking Checkbox1 clears and
    /// disables every period control.
    /// </summary>
    private void Checkbox1_CheckedChanged(object sender, System.EventArgs e)
    {
      if (Checkbox1.Checked)
      {
        //如果密码永不过期
        Checkbox2.Checked = false;
        Checkbox2.Enabled = false;
        txFrenquencyValue.Enabled = false;
        dropDownFrency.Enabled = false;
        this.chkIsAllowLoginAfterExpired.Checked = false;
        this.chkIsAllowLoginAfterExpired.Enabled = false;
      }
      else
      {
        Checkbox2.Enabled = true;
      }
    }

    /// <summary>
    /// Checking enables the period inputs and disables Checkbox1; clearing reverses this and also
    /// clears the allow-after-expiry box.
    /// </summary>
    private void Checkbox2_CheckedChanged(object sender, System.EventArgs e)
    {
      if (Checkbox2.Checked)
      {
        Checkbox1.Checked = false;
        Checkbox1.Enabled = false;
        txFrenquencyValue.Enabled = true;
        dropDownFrency.Enabled = true;
        this.chkIsAllowLoginAfterExpired.Enabled = true;
      }
      else
      {
        Checkbox1.Enabled = true;
        txFrenquencyValue.Enabled = false;
        dropDownFrency.Enabled = false;
        this.chkIsAllowLoginAfterExpired.Checked = false;
        this.chkIsAllowLoginAfterExpired.Enabled = false;
      }
    }

    /// <summary>
    /// Re-enables the password options only when the account is not stopped; the password boxes
    /// follow the automatic-generation mode read on first load.
    /// </summary>
    private void rdbAccountLogin_CheckedChanged(object sender, EventArgs e)
    {
      if (Checkbox3.Checked == false)
      {
        Checkbox1.Enabled = true;
        Checkbox2.Enabled = true;
      }
      if (this.IsAutoGenPWD == false)
      {
        this.txtPassWord.Enabled = true;
        this.txtPasswordConfirm.Enabled = true;
      }
      else
      {
        this.txtPassWord.Enabled = false;
        this.txtPasswordConfirm.Enabled = false;
      }
    }

    /// <summary>
    /// Mobile-query login has no passwords here, so every password control is cleared and disabled.
    /// </summary>
    private void rdbMobileLogin_CheckedChanged(object sender, EventArgs e)
    {
      this.Checkbox1.Checked = false;
      Checkbox1.Enabled = false;
      Checkbox2.Checked = false;
      Checkbox2.Enabled = false;
      txFrenquencyValue.Enabled = false;
      dropDownFrency.Enabled = false;
      this.chkIsAllowLoginAfterExpired.Checked = false;
      this.chkIsAllowLoginAfterExpired.Enabled = false;
      this.txtPassWord.Enabled = false;
      this.txtPasswordConfirm.Enabled = false;
    }

    /// <summary>
    /// Set only on the first request in Page_Load; since they are not kept in ViewState, postbacks
    /// see false and 0.
    /// </summary>
    protected bool IsSecurityCtrl;
    protected int PasswordLength;
    /// <summary>
    /// The batch-selection classes that CurrentView computes and that both Page_Load and
    /// imgBtnSave_Click act on.
    /// </summary>
    private enum StatesView
    {
      /// <summary>
      /// At least one selected user is Normal.
      /// </summary>
      ContainNormal,
      /// <summary>
      /// No user is Normal, and at least one is neither Normal nor UnableChange.
      /// </summary>
      AllStop,
      /// <summary>
      /// Every loaded user is UnableChange, or none could be loaded.
      /// </summary>
      AllImportStop
    }
  }
}
