/*
 * Builds the server side of a form that creates a new employee and places them in a position,
 * including rehiring a former employee and hiring from an applicant's interview. Page_Load reads
 * password and mail settings on every request and then calls Init_Page. On the first request only,
 * Init_Page fills captions, computes the user's permission ranges, draws the configurable field
 * rows through GenerateDynamicItems, and prefills the form from query-string values. Data that
 * must survive postbacks is kept in ViewState-backed properties and hidden inputs. hd_emid is
 * filled before the rows are drawn so that rehire values can be put into them. imgsure_Click saves
 * the form through Employee.Create.
 */
using System;

using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
using Kingdee.ERP.HRMS.WebControls;
using KFO;
using System.Drawing;
using Kingdee.ERP.HRMS.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DropDownList = System.Web.UI.WebControls.DropDownList;
using TableRow = System.Web.UI.WebControls.TableRow;

using LanguageType = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.HrLanguageEnum;
namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// NewEmployee 的摘要说明。
	/// </summary>
	public class NewEmployee : Kingdee.HR.Base.KDBasePage
	{
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtIDName;
        protected System.Web.UI.WebControls.TextBox txtPassportNum;
        protected System.Web.UI.WebControls.TextBox txtAccount;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.TextBox txtPasswordConfirm;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.WebControls.TextBox txtEmpType;
        protected System.Web.UI.WebControls.TextBox txtOrg;
        protected System.Web.UI.WebControls.TextBox txtjob;
        protected System.Web.UI.WebControls.TextBox txtMessage;
        protected System.Web.UI.WebControls.TextBox TxtEmail;
        /// <summary>
        /// These hidden inputs carry dates as text. Init_Page blanks them on the first request, and
        /// imgsure_Click parses each one, turning a blank value into DateTime.MinValue.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdInPostDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEnterDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEnterGroupDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEnterDeptDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPaDate;
        protected System.Web.UI.WebControls.Table DynamicItems;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton cancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgsure;
        /// <summary>
        /// Holds the chosen position's ID as text. imgsure_Click saves nothing while it is empty,
        /// and Init_PositionInfo clears it when the position refuses new employees.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpTypeID;
        protected System.Web.UI.WebControls.TextBox txtEmpCategory;
        /// <summary>
        /// Parsed as an int for Employee.Create, where a blank value becomes 1.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdtype;
        /// <summary>
        /// InitialControl unchecks and disables both check boxes for the applicant path. On a
        /// normal first request Init_Page ticks savePos.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox continueflag;
        protected System.Web.UI.WebControls.CheckBox savePos;
        /// <summary>
        /// Decide the unique certificate class: imgsure_Click passes 3 when rbPassport is checked
        /// and 1 otherwise. A rehire checks rbIDName only when the stored class is 1.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rbIDName;
        protected System.Web.UI.WebControls.RadioButton rbPassport;
        /// <summary>
        /// Holds the ID of the employee being rehired, copied from the ReInPosEmpID query value on
        /// every request. When it is non-empty, GenerateDynamicItems prefills old values and
        /// imgsure_Click returns without saving.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hd_emid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
        /// <summary>
        /// Receives the ID that Employee.Create returns, so it reaches the browser after a
        /// successful save.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdNewEmpIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRepUserAccount;
        /// <summary>
        /// Set to "true" only on the rehire path.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hd_isReInPos;
        /// <summary>
        /// Starts as "0" and takes the RehireType query value when one is present.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRehireType;
        /// <summary>
        /// Holds the third '~'-separated part of the accoutinfo query value when the version flag
        /// is on, and an empty string otherwise.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdKingdeeVersionUserID;
        /// <summary>
        /// When non-empty, Init_PositionInfo asks Position.IsEnableToAddEmp whether the position
        /// still accepts this category.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpCategoryID;
        protected TextBox txtK3Number;
        /// <summary>
        /// Shows the staffing line that Init_PositionInfo builds: headcount, number already in
        /// post, and vacancies.
        /// </summary>
        protected Label PositionInfo;
        protected Guid m_positionid;
        /// <summary>
        /// Script text written into the page, used for the save alert and for the alert-and-close
        /// on a duplicate applicant.
        /// </summary>
        protected Literal ltScript;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator Requiredfieldvalidator2;
        protected RequiredFieldValidator Requiredfieldvalidator3;
        protected RequiredFieldValidator Requiredfieldvalidator4;
        protected RequiredFieldValidator txtNameNotNull;
        protected RequiredFieldValidator txtCodeNotNull;
        protected CompareValidator ComparevalidatorFirst;
        protected CompareValidator ComparevalidatorSecond;

        /// <summary>
        /// Gets today's short date on a rehire request and stays blank otherwise, and is passed to
        /// Employee.Create as one of the dates.
        /// </summary>
        protected HtmlInputHidden hdReEnterGroupDate;

        /// <summary>
        /// gradeID's text is the control ID that Init_PositionInfo looks up with FindControl to
        /// fill a drop-down with job levels. ptID's text is also one of the field IDs that
        /// BuildLabel gives a month unit.
        /// </summary>
        protected Guid gradeID = new Guid("BA67FADA-E67A-46AF-9E02-CB5D0CD13281");
        protected Guid ptID = new Guid("A47C6742-C819-4F83-8AF6-E59A7BF34BD9");
        protected Guid typeID = new Guid("46AADBBE-A802-481F-8CBA-9230D4C64F16");

        /// <summary>
        /// GenerateDynamicItems draws no row for the field with this ID. When the field is among
        /// the settings, it sets hdHasRequiredEmail to "1" instead.
        /// </summary>
        readonly Guid emailFieldID = new Guid("CA0EBD54-318F-4F71-BC4E-E3A726BD2A1D");

        protected Label defaultNull;
        /// <summary>
        /// Holds the password method read on every Page_Load: 0 means the password boxes stay
        /// editable, 1 and 2 disable them.
        /// </summary>
        protected HtmlInputHidden hdGenPWDMethod;
        /// <summary>
        /// Reset to "0" on every Page_Load and raised to "1" only when the field settings contain
        /// emailFieldID.
        /// </summary>
        protected HtmlInputHidden hdHasRequiredEmail;

        /// <summary>
        /// These fields are not kept in ViewState, so Page_Load recomputes them on every request
        /// from system parameters and the session.
        /// </summary>
        protected bool _isSecurityCtrl;
        protected string _passwordLength;
        protected bool _sendPassword;
        protected int _currentLanguage;

        /// <summary>
        /// False for method 0, true for methods 1 and 2, and left at its default false for any
        /// other value.
        /// </summary>
        protected bool _LoginMustEditPWD;
        
        #region 页面属性

        //保留一份员工要调入的组织节点上显示的职位编码，以区分有几个组织节点上显示这种该职位
        protected string ShowPosition
        {
            // Returns an empty string until a value has been stored in ViewState.
            get
            {
                if (this.ViewState["ShowPosition"] == null)
                    return string.Empty;
                return this.ViewState["ShowPosition"].ToString();
            }
            set { this.ViewState["ShowPosition"] = value; }
        }

        /// <summary>
        /// 是否是K3版本
        /// </summary>
        protected bool KingdeeVersion
        {
            // False when nothing is stored. Init_Page stores the parsed app setting on the first
            // request, and ViewState carries it through postbacks.
            get
            {
                if (this.ViewState["KingdeeVersion"] == null)
                    return false;
                return bool.Parse(this.ViewState["KingdeeVersion"].ToString());
            }
            set
            {
                this.ViewState["KingdeeVersion"] = value;
            }
        }

        protected string RangesCode
        {
            // Comma-joined permission range codes from GetRight, stored on the first request.
            // HasNewEmployeeRight splits it, and GenerateDynamicItems passes it as the F7 range.
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// 获取当前职位已经在编的人员个数
        /// </summary>
        protected int m_InPositionNumber
        {
            // Zero until Init_PositionInfo stores the in-post count read from the position
            // settings.
            get
            {
                if (this.ViewState["m_InPositionNumber"] == null)
                {
                    return 0;
                }
                return int.Parse(this.ViewState["m_InPositionNumber"].ToString());
            }
            set
            {
                this.ViewState["m_InPositionNumber"] = value;
            }
        }

        protected bool IsAdminUser
        {
            // Reads as true when nothing is stored. Page_Load stores the real value on the first
            // request, so later requests see that value.
            get
            {
                if (this.ViewState["IsAdminUser"] == null)
                    return true;
                else
                    return bool.Parse(this.ViewState["IsAdminUser"].ToString());
            }
            set
            {
                this.ViewState["IsAdminUser"] = value;
            }
        }
        protected bool IsShowInPositionType
        {
            // Reads as true when nothing is stored, but Page_Load stores GetIsShowInPositionType
            // on the first request, and that method returns false unless the parameter is "1".
            get
            {
                if (this.ViewState["IsShowInPositionType"] == null)
                    return true;
                else
                    return bool.Parse(this.ViewState["IsShowInPositionType"].ToString());
            }
            set
            {
                this.ViewState["IsShowInPositionType"] = value;
            }
        }
        /// <summary>
        /// 自动同步薪酬核算
        /// </summary>
        protected bool IsAutoSynPa
        {
            get
            {
                // The stored object is unboxed to bool, and a missing entry reads as false.
                return (bool)(this.ViewState["IsAutoSynPa"] ?? false);
            }
            set { this.ViewState["IsAutoSynPa"] = value; }
        }
        #endregion

        #region 页面事件处理
        /// <summary>
        /// Order matters here: resources and language come first, the settings read below are
        /// needed by Init_Page, and the block that runs only on the first request comes after
        /// Init_Page has already done its own first-request work.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(NewEmployee));

            this.PrepareCurrentLanguage();

            hdHasRequiredEmail.Value = "0";

            // Reads the parameter table's first row directly, so the parameter must have at least
            // one row.
            _isSecurityCtrl = BaseInfo.IsSystemProfileSetTrue("IsUseSafePassword");
            _sendPassword = BaseInfo.IsSystemProfileSetTrue("MailPWD");
            DataTable UseSafePasswordMinLength = BaseInfo.GetSysParamValue("UseSafePasswordMinLength");
            DataRow drUseSafePasswordMinLength = UseSafePasswordMinLength.Rows[0];
            _passwordLength = drUseSafePasswordMinLength["FValue"].ToString().Trim();

            // Rewritten from the system parameter on every request, so the method used is always
            // the server's and never a posted value.
            hdGenPWDMethod.Value = BaseInfo.GetSysParamValue("GenPWDMethod").Rows[0]["FValue"].ToString().Trim();

            // Convert.ToInt32 throws on non-numeric text, and a number outside 0–2 matches no
            // case.
            switch (Convert.ToInt32(hdGenPWDMethod.Value))
            {
                //登录口令同身份证号或护照号
                case 0:
                    _LoginMustEditPWD = false;
                    break;
                //系统生成
                case 1:
                    _LoginMustEditPWD = true;
                    break;
                case 2:
                    _LoginMustEditPWD = true;
                    break;
            }
            this.Init_Page();
            if (!IsPostBack)
            {
                // One resource text is shared by the three required-field validators.
                this.Requiredfieldvalidator3.ErrorMessage = this.txtNameNotNull.ErrorMessage = this.txtCodeNotNull.ErrorMessage = HRResource.GetResource("不可为空", "009019031348");
                User EmpUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Page.User.Identity.Name);
                IsAdminUser = SysManager.IsAdmin(EmpUser.Account);
                IsShowInPositionType = GetIsShowInPositionType();
                //使输入框的最大长度与数据库字段长度相同
                txtName.MaxLength = 50;
                txtAccount.MaxLength = 50;
                txtPassportNum.MaxLength = 100;
                txtIDName.MaxLength = 18;
                txtK3Number.MaxLength = 40;
                TxtEmail.MaxLength = 50;
                // Uses the server culture's short date format. imgsure_Click later reads it back
                // with DateTime.Parse in the same culture.
                hdPaDate.Value = DateTime.Now.ToShortDateString();
                //默认自动同步薪酬核算
                this.IsAutoSynPa = BaseInfo.IsSystemProfileSetTrue("SynchronizeEmployeeAddToPay");
            }

        }

        /// <summary>
        /// Builds a timestamp number: the year, then month, day, hour, minute and second padded to
        /// two digits, then milliseconds padded to three. For example, month 3, day 7, 9:05:04 and
        /// 7 ms give the year followed by "0307090504007". Each part reads DateTime.Now separately.
        /// </summary>
        public string SetCode()
        {
            string code = "";
            code = System.DateTime.Now.Year.ToString();
            if (System.DateTime.Now.Month < 10)
            {
                code += "0";
            }
            code += System.DateTime.Now.Month;

            if (System.DateTime.Now.Day < 10)
            {
                code += "0";
            }
            code += System.DateTime.Now.Day;

            if (System.DateTime.Now.Hour < 10)
            {
                code += "0";
            }
            code += System.DateTime.Now.Hour;

            if (System.DateTime.Now.Minute < 10)
            {
                code += "0";
            }
            code += System.DateTime.Now.Minute;

            if (System.DateTime.Now.Second < 10)
            {
                code += "0";
            }
            code += System.DateTime.Now.Second;

            if (System.DateTime.Now.Millisecond < 10)
            {
                code += "00";
            }
            else if (System.DateTime.Now.Millisecond < 100)
            {
                code += "0";
            }
            code += System.DateTime.Now.Millisecond;

            return code;
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void Init_Page()
        {
            // Copied on every request, before GenerateDynamicItems runs, because that method reads
            // hd_emid to decide whether to prefill a rehired employee's old values.
            if (this.Request["ReInPosEmpID"] != null && this.Request["ReInPosEmpID"] != string.Empty)
            {
                this.hd_emid.Value = this.Request["ReInPosEmpID"];
            }

            // Everything below runs only on the first request, including drawing the field rows.
            if (!this.IsPostBack)
            {
                this.rbIDName.Text = HRResource.GetResource("唯一标识", "009019030501");
                this.rbPassport.Text = HRResource.GetResource("唯一标识", "009019030501");
                this.continueflag.Text = HRResource.GetResource("连续添加", "009019027590");
                this.savePos.Text = HRResource.GetResource("保留设置", "009019032480");
                this.ComparevalidatorFirst.ErrorMessage = HRResource.GetResource("密码不一致", "009019028162");
                this.ComparevalidatorSecond.ErrorMessage = HRResource.GetResource("密码不一致", "009019028162");
                this.defaultNull.Text = HRResource.GetResource("密码不填默认为空", "009019032536").ToString();

                // RangesCode has to be set before GenerateDynamicItems, which passes it on as the
                // F7 range, and before HasNewEmployeeRight checks a position from the query
                // string.
                this.RangesCode = this.GetRight();
                this.GenerateDynamicItems();
                this.savePos.Checked = true;

                // A fresh timestamp number is the default. A rehire later replaces it with the old
                // number and disables the box.
                this.txtK3Number.Text = this.SetCode();


                // bool.Parse throws when the setting holds anything other than true or false text.
                if (System.Configuration.ConfigurationSettings.AppSettings["KingdeeVersion"] != null && System.Configuration.ConfigurationSettings.AppSettings["KingdeeVersion"].ToString() != string.Empty)
                {
                    this.KingdeeVersion = bool.Parse(System.Configuration.ConfigurationSettings.AppSettings["KingdeeVersion"]);
                }
                else
                {
                    this.KingdeeVersion = false;
                }

                if (this.KingdeeVersion)
                {
                    string accoutinfo = Request["accoutinfo"];
                    if (accoutinfo != null && accoutinfo != "")
                    {
                        // Expects account~name~ID. A value with fewer than three parts throws when
                        // the missing part is indexed.
                        string[] userinfo = accoutinfo.Split(new Char[] { '~' });
                        this.txtAccount.Text = userinfo[0].Trim();
                        this.txtName.Text = userinfo[1].Trim();
                        this.hdKingdeeVersionUserID.Value = userinfo[2];

                        // The account and name come from the query string, so these boxes and both
                        // password boxes are made read-only.
                        this.txtAccount.ReadOnly = true;
                        this.txtName.ReadOnly = true;

                        this.txtPassword.ReadOnly = true;
                        this.txtPasswordConfirm.ReadOnly = true;
                    }
                }
                else
                {
                    this.hdKingdeeVersionUserID.Value = "";
                }
                this.hdRehireType.Value = "0";
                if (this.Request["RehireType"] != null && this.Request["RehireType"] != string.Empty)
                {
                    this.hdReEnterGroupDate.Value = DateTime.Today.ToShortDateString();
                    this.hdRehireType.Value = this.Request["RehireType"];
                }
                else
                {
                    this.hdReEnterGroupDate.Value = "";
                }
                this.hdInPostDate.Value = "";
                this.hdEnterDate.Value = "";
                this.hdEnterGroupDate.Value = "";
                this.hdEnterDeptDate.Value = "";

                // The positionId value must be a valid Guid. The position is shown only when its
                // organisation code starts with one of the user's permission ranges.
                if (Request["positionId"] != null && Request["positionId"] != string.Empty)
                {
                    Position hrPos = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(new Guid(Request["positionId"]));
                    bool isShow = this.HasNewEmployeeRight(hrPos);
                    if (isShow)
                    {
                        this.txtPosition.Text = hrPos.Name;
                        this.hdPositionID.Value = hrPos.ID.ToString();
                        Init_PositionInfo(hrPos);
                    }
                    else
                    {
                        this.txtMessage.ForeColor = Color.Red;
                        this.txtMessage.Text = HRResource.GetResource("你没有权限为此职位新建职员！请选择其它职位，是否继续？", "009019032537");
                    }
                }

                string applicantId = Request["appid"];
                string interviewId = Request["interviewid"];
                // Both appid and interviewid must be present to take the applicant path.
                if (applicantId != null && interviewId != null)
                {
                    this.InitialControl(applicantId, interviewId);
                }

                // 处理重聘
                if (Request["ReInPosEmpID"] != null && Request["ReInPosEmpID"] != string.Empty)
                {
                    // The rehire path loads the former employee by the ID already in hd_emid, then
                    // fills in and locks the identity fields.
                    Employee ReEmup = new Employee(new Guid(this.hd_emid.Value));

                    this.txtK3Number.Text = ReEmup.K3Number;
                    this.txtK3Number.Enabled = false;
                    this.txtIDName.Text = ReEmup.IDCardID;
                    this.txtName.Text = ReEmup.Name;
                    this.txtPassportNum.Text = ReEmup.Passport;
                    if (ReEmup.UniqueCertificateClass == 1)
                    {
                        this.rbIDName.Checked = true;
                    }
                    else
                    {
                        this.rbPassport.Checked = true;
                    }
                    //重聘，用户姓名不能修改
                    this.txtName.Enabled = false;
                    this.txtIDName.Enabled = false;
                    this.txtPassportNum.Enabled = false;
                    this.rbIDName.Enabled = false;
                    this.rbPassport.Enabled = false;

                    this.hd_isReInPos.Value = "true";
                    //如果被重聘员工的账号为空则返回
                    if (ReEmup.User == null)
                    {
                        // This returns from Init_Page itself, so for a former employee with no
                        // user account the password-method switch below does not run.
                        return;
                    }
                    User repUser = ReEmup.User;
                    Guid userID = repUser.ID;
                    string userAccount = repUser.Account;
                    //重聘，用户登录账号不能修改
                    this.txtAccount.Text = userAccount;
                    this.txtAccount.Enabled = false;
                    this.hdRepUserAccount.Value = repUser.Account;
                }
                else
                {
                    this.hd_emid.Value = "";
                }

                // Method 0 keeps the password boxes editable. Methods 1 and 2 disable them and
                // show the system-generated notice in place of the empty-password hint.
                switch (Convert.ToInt32(hdGenPWDMethod.Value.Trim()))
                {
                    //登录口令同身份证号或护照号
                    case 0:
                        this.txtPassword.Enabled = true;
                        this.txtPasswordConfirm.Enabled = true;
                        break;

                    //系统生成
                    case 1:
                        this.txtPassword.Enabled = false;
                        this.txtPasswordConfirm.Enabled = false;
                        this.defaultNull.Text = HRResource.GetResource("密码由系统自动生成", "009019032563");
                        break;

                    //复杂口令
                    case 2:
                        this.txtPassword.Enabled = false;
                        this.txtPasswordConfirm.Enabled = false;
                        this.defaultNull.Text = HRResource.GetResource("密码由系统自动生成", "009019032563");
                        break;
                }
            }
        }

        #region DataBind
        private void InitialControl(string applicantId, string interviewId)
        {
            // new Guid throws when appid is not a valid Guid.
            Guid applicantGuid = new Guid(applicantId);

            // When an employee already exists under the applicant's ID, the page shows an alert,
            // closes itself, and fills in nothing.
            if (Employee.GetEmployee(applicantGuid) != null)
            {
                ltScript.Text = "alert('" + HRResource.GetResource("该应聘人已经入了其他职位，不能在此发起入职手续流程！", "009019032553") + "');close();";
                return;
            }

            DataTable dt = ApplicantDB.GetApplicantInfo(applicantGuid, new Guid(interviewId));

            if (dt != null && dt.Rows.Count > 0)
            {
                // Stores "InterviewID|ApplicantID" so both keys travel together in one hidden
                // value.
                hdEmpId.Value = dt.Rows[0]["InterviewID"].ToString() + "|" + dt.Rows[0]["ApplicantID"].ToString();
                txtName.Text = dt.Rows[0]["ApplicantName"].ToString();

                #region 职位相关属性
                hdPositionID.Value = dt.Rows[0]["PositionID"].ToString();
                txtPosition.Text = dt.Rows[0]["PositionName"].ToString();

                string unitFullName = dt.Rows[0]["UnitFullName"].ToString();
                // Keeps only the text after the last '/'; for example, "A/B/C" becomes "C". A name
                // without '/' is used whole.
                int LastIndex = unitFullName.LastIndexOf("/");
                if (LastIndex > -1)
                {
                    unitFullName = unitFullName.Substring(LastIndex + 1, unitFullName.Length - LastIndex - 1);
                }

                this.txtOrg.Text = unitFullName;
                #endregion

                if (!(dt.Rows[0]["IDCardID"] is DBNull))
                {
                    this.txtIDName.Text = dt.Rows[0]["IDCardID"].ToString();
                    // The login account defaults to the ID card number.
                    this.txtAccount.Text = this.txtIDName.Text; 
                }
                if (!(dt.Rows[0]["PassportID"] is DBNull))
                {
                    this.txtPassportNum.Text = dt.Rows[0]["PassportID"].ToString();
                }
            }

            // This runs even when no applicant row was found, so the two check boxes are always
            // locked on this path.
            savePos.Checked = false;
            savePos.Enabled = false;
            continueflag.Checked = false;
            continueflag.Enabled = false;
        }
        #endregion
        /// <summary>
        /// 生成动态内容
        /// </summary>
        private void GenerateDynamicItems()
        {
            // A null settings table leaves DynamicItems with no generated rows.
            DataTable dt = NewEmployeeSettingBase.GetAllSettingFields();

            if (dt == null)
            {
                return;
            }

            TableRow tr;
            TableCell tc;
            Label lb;
            DataRow dr = null;

            // A malformed hd_emid is swallowed and leaves retireEmpID empty, so no old values are
            // prefilled.
            Guid retireEmpID = Guid.Empty;
            if (this.hd_emid.Value.Length != 0)
            {
                try
                {
                    retireEmpID = new Guid(this.hd_emid.Value);
                }
                catch
                {
                }
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dr = dt.Rows[i];
                string fieldID = dr["ID"].ToString();

                // Guid.ToString gives lower-case text, so both sides are upper-cased before
                // comparing.
                if (fieldID.ToUpper() == this.emailFieldID.ToString().ToUpper())
                {
                    //动态画出了邮箱框, 重置必填标记
                    this.hdHasRequiredEmail.Value = "1";

                    continue;
                }

                // For this one field ID, the label is replaced with the name of another table
                // field looked up by a fixed ID.
                if (fieldID.ToUpper() == "8B27D948-C2EC-41CD-86EE-2B01FF91F97B")
                {
                    TableField tf = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.TableField.GetTableField(new Guid("1CC9063C-52D1-416D-AB69-F25A5F9F7E37"));
                    dr["name"] = tf.Name;
                }
                tr = new TableRow();
                tc = new TableCell();
                lb = new Label();

                if (fieldID.Trim().ToUpper() == "DA32D777-CD84-448F-B383-D9A97F19DF24")
                {
                    lb.Text = HRResource.GetResource("职称", "009019028216");
                }
                else
                {
                    lb.Text = dr["Name"].ToString();
                }
                tc.Width = new Unit("80px");
                tc.Controls.Add(lb);
                tr.Cells.Add(tc);

                //生成输入控件
                tc = new TableCell();

                // This field gets a hidden input named fieldID + "_value" for the chosen ID, a
                // read-only text box named fieldID, and a lookup image. The image passes both IDs
                // to the showSpecialityTree client function.
                if (fieldID.ToUpper() == "DA32D777-CD84-448F-B383-D9A97F19DF24")
                {
                    HtmlInputHidden hd = new HtmlInputHidden();
                    hd.ID = fieldID + "_value";
                    TextBox txtTitle = new TextBox();
                    txtTitle.ID = fieldID;
                    txtTitle.ReadOnly = true;
                    txtTitle.CssClass = "kdtext";
                    txtTitle.Width = new Unit("145px");

                    HtmlImage img = new HtmlImage();
                    img.Attributes.Add("src", "../images/lookup.gif");
                    img.Attributes.Add("onclick", "showSpecialityTree('" + hd.ID + "','" + fieldID + "');");

                    // For a rehire, the employee's existing title is put into both the hidden ID
                    // and the visible text.
                    if (retireEmpID != Guid.Empty)
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality.EmployeeSpeciality empTitle = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality.GetEmployeeSpeciality(retireEmpID);
                        if (empTitle != null && empTitle.Title != null)
                        {
                            hd.Value = empTitle.Title.ID.ToString();
                            txtTitle.Text = empTitle.Title.Name;
                        }
                    }

                    tc.Controls.Add(hd);
                    tc.Controls.Add(txtTitle);
                    tc.Controls.Add(img);
                }
                else
                {
                    OrganizationalSingletonInputControl inputControl = new OrganizationalSingletonInputControl();

                    DataRow oldData = null;

                    Guid fid = new Guid(dr["ID"].ToString());

                    string fieldSysName = dr["SysFieldName"].ToString();

                    TableFactory tableFactory = new TableFactory();

                    if (retireEmpID != Guid.Empty)
                    {
                        // Fetched once per row. It may be a blank new row, whose columns all read
                        // as DBNull and so skip the prefill branches below.
                        oldData = GetDynamicData(new Guid(dr["tableid"].ToString()), retireEmpID);
                    }
                    // Fields with a reference are split: F7 input uses BuildFixedF7, which returns
                    // the whole cell, and other reference input gets a single control added to the
                    // cell.
                    if (dr["RefFieldID"] != null && dr["RefFieldID"].ToString() != string.Empty)
                    {
                        if (dr["InputType"].ToString().ToLower() == "f7")
                        {
                            inputControl.F7Range = this.RangesCode;
                            tc = inputControl.BuildFixedF7(dr);
                            #region 固定类型的F7
                            if (retireEmpID != Guid.Empty)
                            {
                                // Depends on BuildFixedF7's cell layout: the hidden ID is control
                                // 0 and the display text box is control 2.
                                HtmlInputHidden colID = (HtmlInputHidden)tc.Controls[0];
                                TextBox colValue = (TextBox)tc.Controls[2];

                                // The stored ID goes into the hidden input. The display text is
                                // then looked up through TableFactory.RefDisplayValue using the
                                // reference table and the display column.
                                if (oldData != null && oldData[fieldSysName] != DBNull.Value && oldData[fieldSysName].ToString().Length > 0)
                                {
                                    colID.Value = oldData[fieldSysName].ToString();

                                    Guid bizTableID = new Guid(dr["RefFieldID"].ToString());

                                    Guid refDisplayColumnID = Guid.Empty;
                                    object refDisplayValue = null;

                                    refDisplayColumnID = new Guid(dr["RefShowFieldID"].ToString());

                                    //判断RefShow前面的这个字段有没有F4类型，如果有，那么RefShow这个字段就要根据F4选的主表来决定它的主表了。
                                    if (dr["FBusinessTypeID"] != null && dr["FBusinessTypeID"].ToString() != string.Empty)
                                    {
                                        refDisplayValue = tableFactory.RefDisplayValue(fid, bizTableID, refDisplayColumnID, oldData[fieldSysName], new Guid(dr["FBusinessTypeID"].ToString()));
                                    }
                                    else
                                    {
                                        refDisplayValue = tableFactory.RefDisplayValue(fid, bizTableID, refDisplayColumnID, oldData[fieldSysName], Guid.Empty);
                                    }
                                    if (refDisplayValue != null)
                                    {
                                        colValue.Text = refDisplayValue.ToString();
                                    }
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            Control newCtrl = null;
                            // With a non-empty old value, BuildFieldControl gets it as the
                            // starting value. Otherwise an empty reference control is built.
                            if (retireEmpID != Guid.Empty && oldData != null && oldData[fieldSysName] != DBNull.Value && oldData[fieldSysName].ToString().Length > 0)
                            {
                                newCtrl = inputControl.BuildFieldControl(dr, oldData[fieldSysName]);
                            }
                            else
                            {
                                newCtrl = inputControl.BuildRefFieldControl(dr);
                            }
                            tc.Controls.Add(newCtrl);
                        }
                    }
                    //对于datetime类型的，单独处理
                    else if (dr["DataType"].ToString().ToLower() == "datetime")
                    {
                        // Date fields also get a whole cell back, and the old value is passed in
                        // when it is present.
                        if (retireEmpID != Guid.Empty && oldData != null && oldData[fieldSysName] != DBNull.Value && oldData[fieldSysName].ToString().Length > 0)
                        {
                            tc = inputControl.BuildDatePicker(dr, oldData[fieldSysName]);
                        }
                        else
                        {
                            tc = inputControl.BuildDatePicker(dr);
                        }
                    }
                    else
                    {
                        Control newCtrl;

                        if (retireEmpID != Guid.Empty
                            && oldData != null
                            && oldData[fieldSysName] != DBNull.Value
                            && oldData[fieldSysName].ToString().Length > 0)
                        {
                            newCtrl = inputControl.BuildFieldControl(dr, oldData[fieldSysName]);
                        }
                        else
                        {
                            newCtrl = inputControl.BuildFieldControl(dr);
                        }

                        tc.Controls.Add(newCtrl);

                        // Adds a unit label, such as cm, year or month, after the input for the
                        // fields BuildLabel knows.
                        Label lbl = BuildLabel(fieldID);

                        if (lbl != null)
                        {
                            tc.Controls.Add(lbl);
                        }

                        // Only text boxes get the validator from BuildValidateControl and, when
                        // AllowNull is false, a required validator aimed at control ID fieldID
                        // that shows " *".
                        if (newCtrl is TextBox)
                        {
                            Control valid = inputControl.BuildValidateControl(dr, newCtrl);
                           tc.Controls.Add(valid);

                            // The cast needs AllowNull to hold a non-null bool.
                            if (!(bool)dr["AllowNull"])
                            {
                                RequiredFieldValidator req = new RequiredFieldValidator();
                                req.ControlToValidate = fieldID;
                                req.Text = " *";
                                tc.Controls.Add(req);
                            }
                        }
                    }
                }
                tr.Cells.Add(tc);

                // This third cell is hidden. Its text carries the field's metadata for client-side
                // use.
                tc = new TableCell();
                tc.BorderWidth = new Unit("0px");
                tc.Width = new Unit("0px");
                tc.Wrap = false;
                tc.Style.Add("display", "none");

                tc.Text = this.GetHiddenTD(dr);

                if (dr["InputType"].ToString().ToLower() == "f7")
                {
                    // F7 rows get an ID built from the page's ClientID and the field ID. Other
                    // rows get "XMLDoc_" plus the field ID.
                    tc.ID = ClientID + "_hdF7Return_" + dr["id"].ToString();
                    tc.HorizontalAlign = HorizontalAlign.Left;
                }
                else
                {
                    tc.ID = "XMLDoc_" + fieldID;
                    tc.HorizontalAlign = HorizontalAlign.Center;
                }

                tr.Cells.Add(tc);

                this.DynamicItems.Rows.Add(tr);
            }
        }

        #region
        public Guid GetTableFieldBySysName(Guid tableid, string fieldsysname)
        {
            // Uses positional '?' markers, so the parameters must be given in the order of the
            // query: table ID first, then the field's system name.
            object fieldId;

            System.Text.StringBuilder sqlStr = new System.Text.StringBuilder();

            sqlStr.Append(@"
				SELECT ID FROM HRMS_Fields 
					WHERE (TableID = ?) 
						AND (sys_field_name_ = ?)
				");
            DbInfo di = new DbInfo();
            fieldId = di.RunScalarCommand(sqlStr.ToString(), DbUtils.MakeGuidInParam("TableID", tableid),
                  DbUtils.MakeNVarCharInParam("sys_field_name", fieldsysname, 50));

            // Whatever the scalar query returned is converted by DbUtils.GetGuidValue.
            return DbUtils.GetGuidValue(fieldId);
        }

        public DataTable GetTableByField(Guid fieldID)
        {
            // Finds the table that owns the given field through a subquery on hrms_fields.
            String sql = @"SELECT ID,sys_table_name,name,TableType,IsLocked,FSequence FROM hrms_tables where ID =(select tableid from hrms_fields where id= ? )";
            DbInfo di = new DbInfo();
            DataTable resultTable;

            di.RunSelectCommand(sql, out resultTable,
               DbUtils.MakeGuidInParam("ID", fieldID));
            // An empty result is reported as null, not as an empty table.
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                return resultTable;
            }

            return null;
        }

        /// <summary>
        /// Returns null when no employee ID is given. Otherwise it returns the employee's first row
        /// in the given table, or a blank new row when there is none.
        /// </summary>
        private DataRow GetDynamicData(Guid tableID, Guid retireEmpID)
        {
            TableFactory tableFactory = new TableFactory();
            Guid empIDFieldID = Guid.Empty;
            DataRow resultData;

            if (retireEmpID != Guid.Empty)
            {
                //get erm_id field id
                empIDFieldID = tableFactory.GetTableFieldBySysName(tableID, "EM_ID");
                if (empIDFieldID == Guid.Empty)
                {
                    empIDFieldID = tableFactory.GetTableFieldBySysName(tableID, "EMID");
                }
                if (empIDFieldID == Guid.Empty)
                {
                    empIDFieldID = tableFactory.GetTableFieldBySysName(tableID, "ID");
                }
                if (empIDFieldID == Guid.Empty)
                {
                    empIDFieldID = tableFactory.GetTableFieldByName(tableID, "员工ID");
                }
                if (empIDFieldID == Guid.Empty)
                {
                    // A table with none of those key columns stops GenerateDynamicItems with this
                    // exception.
                    throw new Exception("不合法的员工信息表");
                }

                Guid empID = retireEmpID;
                DataTable dtReturn = tableFactory.GetTableData(tableID, empIDFieldID, empID);
                if (dtReturn.Rows.Count > 0)
                {
                    resultData = dtReturn.Rows[0];
                }
                else
                {
                    // NewRow is not added to the table. It only gives callers a row whose columns
                    // all read as DBNull.
                    resultData = dtReturn.NewRow();
                }
                return resultData;
            }
            return null;
        }
        #endregion
        #region
        /// <summary>
        /// Returns a unit label for the listed field IDs and null for every other field, and the
        /// caller adds nothing when it gets null.
        /// </summary>
        private Label BuildLabel(string fieldID)
        {
            Label lbl = new Label();
            if (fieldID.ToUpper() == "81F80ECD-B400-4B3B-AE4E-56DFBDEDC7FC")
            {
                lbl.Text = HRResource.GetResource("(必须是6位整数)", "009019032481");
            }
            else if (fieldID.ToUpper() == "F31093A0-056A-4E09-8921-38AB1B343E5E")
            {
                lbl.Text = "cm";
            }
            else if (fieldID.ToUpper() == "D229076D-D5EA-487E-A44C-F1512B30EFD3")
            {
                lbl.Text = HRResource.GetResource("年", "009019029041");
            }
            else if ((fieldID.ToUpper() == "26A660BE-08B9-4108-A940-19B02635CC69" || fieldID.ToUpper() == "A47C6742-C819-4F83-8AF6-E59A7BF34BD9"))
            {
                lbl.Text = HRResource.GetResource("月", "009019028684");
            }
            else
            {
                return null;
            }
            return lbl;
        }
        #endregion


        /// <summary>
        /// Joins seven values with "!$!" and puts no separator after AllowNull; for example,
        /// "id!$!name!$!datetime!$!sysname!$!f7!$!tableid!$!True". Returns an empty string when the
        /// row is null or its first column is empty.
        /// </summary>
        public string GetHiddenTD(System.Data.DataRow dr)
        {
            string strCon = "";
            if (dr != null && dr[0] != null && dr[0].ToString() != string.Empty)
            {
                strCon += dr["ID"] + "!$!";
                strCon += dr["name"] + "!$!";
                strCon += dr["DataType"] + "!$!";
                strCon += dr["SysFieldName"] + "!$!";
                strCon += dr["InputType"] + "!$!";
                strCon += dr["TableID"] + "!$!";
                strCon += dr["AllowNull"];
            }
            return strCon;
        }

        /// <summary>
        /// 当新选择了组织或职位的时候触发事件
        /// </summary>
        private void Init_PositionInfo(Position pos)
        {
            // The organisation name is filled in first and is cleared again below if the position
            // refuses the hire.
            this.txtOrg.Text = pos.OrganizationalUnit.Name;

            int InPositionNumber = 0;

            DataTable dt = new DataTable();

            Guid currPositionID = pos.ID;
            string nextInPositionNumberOwnerCount;

            // The in-post count comes from the position settings. A missing row or an empty value
            // leaves it at 0.
            dt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPositionSettingsProperty(currPositionID.ToString());
            if (dt != null && dt.Rows.Count > 0)
            {
                nextInPositionNumberOwnerCount = dt.Rows[0]["nextInPositionNumberOwnerCount"].ToString();
                if (nextInPositionNumberOwnerCount != string.Empty)
                {
                    InPositionNumber = int.Parse(nextInPositionNumberOwnerCount);
                }
            }

            int PositionNumber = pos.Number;

            m_InPositionNumber = InPositionNumber;
            //检查这个职位是否已经被停用或超过每职位入职员工限制

            string StopMessage = "";
            // The enable check runs only when an employee category has been chosen, and an empty
            // message means the hire is allowed.
            if (this.hdEmpCategoryID.Value != string.Empty)
            {
                StopMessage = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.IsEnableToAddEmp(pos.ID, "", this.hdEmpCategoryID.Value, "");
            }

            // On refusal, the position, organisation, job and grade list are all cleared, and the
            // method returns before the staffing line is written.
            if (StopMessage != "")
            {
                this.txtMessage.ForeColor = System.Drawing.Color.Red;
                this.txtMessage.Text = StopMessage;
                this.txtPosition.Text = "";
                this.txtOrg.Text = "";
                this.hdPositionID.Value = "";
                this.txtjob.Text = "";
                DropDownList ddlGrade = (DropDownList)this.FindControl(gradeID.ToString());
                if (ddlGrade != null)
                {
                    ddlGrade.CssClass = "selectStyle";
                    ddlGrade.Items.Clear();
                }
                return;
            }

            // Vacancies are headcount minus the in-post count; for example, 10 and 7 show 3. The
            // number goes negative when more people are in post than the headcount.
            this.PositionInfo.Text = HRResource.GetResource("(编制:", "009019031818") + PositionNumber + HRResource.GetResource("；应有在编人数:", "009019032491") + InPositionNumber + HRResource.GetResource("；空缺:", "009019032492") + (PositionNumber - InPositionNumber) + ")";

            // Refills the grade drop-down with the job's levels, each using its ID as the value. A
            // position without a job leaves the drop-down empty.
            DropDownList ddlgrade = (DropDownList)this.FindControl(gradeID.ToString());
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Job job = pos.Job;
            if (job != null)
            {
                this.txtjob.Text = job.Name;
            }
            else
            {
                this.txtjob.Text = HRResource.GetResource("该职位没有对应的职务", "009019031819");
            }
            if (ddlgrade != null)
            {
                ddlgrade.CssClass = "selectStyle";
                if (job != null)
                {
                    ddlgrade.Items.Clear();

                    foreach (JobLevel oJobLevel in job.JobLevels)
                    {
                        ddlgrade.Items.Add(new ListItem(oJobLevel.Name, oJobLevel.ID.ToString()));
                    }
                }
                else
                {
                    ddlgrade.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Joins the permission ranges with commas; for example, {"01","0203"} gives "01,0203". No
        /// ranges give an empty string.
        /// </summary>
        private string GetRight()
        {
            string positionPermissionID = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";
            string[] ranges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(new Guid(positionPermissionID));

            string rangesCode = string.Empty;
            if (ranges.Length > 0)
            {
                string listString = string.Empty;
                foreach (string item in ranges)
                {

                    if (listString != string.Empty)
                        listString += ",";
                    listString += item;
                }
                rangesCode = listString;
            }
            else
            {
                rangesCode = string.Empty;
            }
            return rangesCode;
        }

        private bool HasNewEmployeeRight(Position selectedPosition)
        {
            // A prefix match on the organisation code: range "01" allows code "0105". Empty
            // entries are skipped, so an empty RangesCode allows nothing.
            string[] ranges = this.RangesCode.Split(',');
            string posCode = selectedPosition.OrganizationalUnit.Code;

            foreach (string range in ranges)
            {
                if (range != null && range != string.Empty)
                {
                    if (posCode.StartsWith(range))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool GetIsShowInPositionType()
        {
            // Only the trimmed value "1" gives true. A missing parameter or any other value gives
            // false.
            DataTable dt = BaseInfo.GetSysParamValue("IsShowInPositionType");
            if (dt != null && dt.Rows.Count != 0)
            {
                if (dt.Rows[0]["FValue"].ToString().Trim() == "1")
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        #endregion 页面事件处理
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load and Click handlers are attached
        /// before the page's load phase.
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgsure.Click += new System.EventHandler(this.imgsure_Click);
            this.cancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgsure.Text = HRResource.GetResource("确定", "009019027594");
        }

        /// <summary>
        /// 确定：以所填的基本信息（代码、姓名、证件、帐号与口令、职员类型、各日期）新建职员，任职于所选职位。
        /// 页面原把这些交给客户端脚本及其服务页面，二者都不在源码中（推断：按 Employee.Create 的参数取值；重聘不经此处）。
        /// </summary>
        private void imgsure_Click(object sender, System.EventArgs e)
        {
            // Saves nothing when validation fails, when no position is chosen, or when the page is
            // in rehire mode.
            if (!this.IsValid || this.hdPositionID.Value.Length == 0 || this.hd_emid.Value.Length != 0)
                return;
            // A blank date becomes DateTime.MinValue. Any other text is parsed with the server
            // culture and throws when it cannot be parsed.
            Func<string, DateTime> date = v => v.Trim().Length == 0 ? DateTime.MinValue : DateTime.Parse(v);
            // The password is hashed untrimmed, while the text fields are trimmed. The certificate
            // class is 3 for passport and 1 otherwise, and a blank hdtype is sent as 1.
            Guid emid = Employee.Create(this.txtK3Number.Text.Trim(), this.txtName.Text.Trim(), this.txtIDName.Text.Trim(), this.txtPassportNum.Text.Trim(),
                this.rbPassport.Checked ? 3 : 1, this.txtAccount.Text.Trim(), Kingdee.ERP.HRMS.Security.Cryptography.GetHashValue(this.txtPassword.Text),
                new Guid(this.hdPositionID.Value), date(this.hdInPostDate.Value), this.hdtype.Value.Length == 0 ? 1 : int.Parse(this.hdtype.Value), new System.Collections.ArrayList(),
                date(this.hdEnterGroupDate.Value), date(this.hdEnterDate.Value), date(this.hdEnterDeptDate.Value), date(this.hdReEnterGroupDate.Value),
                DateTime.MinValue, DateTime.MinValue, date(this.hdPaDate.Value));
            // The new ID and the success alert are written only after Create has returned.
            this.hdNewEmpIds.Value = emid.ToString();
            this.ltScript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027592") + "');";
        }

        private void PrepareCurrentLanguage()
        {
            // ToString throws when the session has no CurrentLanguage entry. Codes other than the
            // three listed leave _currentLanguage at 0.
            switch (Session["CurrentLanguage"].ToString())
            {
                case "zh-chs":
                    _currentLanguage = (int)LanguageType.Chinese;
                    break;
                case "zh-cht":
                    _currentLanguage = (int)LanguageType.Taiwanese;
                    break;
                case "en":
                    _currentLanguage = (int)LanguageType.English;
                    break;
            }
        }
    }
}
