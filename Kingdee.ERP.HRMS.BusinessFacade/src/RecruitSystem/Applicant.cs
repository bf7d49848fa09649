/*
 * Represents one job applicant in recruitment. Constructing it with a non-empty ID loads the
 * applicant's base-info row through ApplicantDB into private fields, which the properties expose.
 * Most setters change only the in-memory copy, but the Status setter writes straight to the
 * database, and InterView and Position build new objects on each read. Other persistence goes
 * through methods that forward to ApplicantDB, ApplicantDBUpdate or ApplicantDBInfo, often taking
 * an ID and an object array of field values. SendNotice mails an HTML interview notice built from
 * stored notice settings, and ExportToEmployee turns the applicant into an employee and then
 * messages that employee.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Resource;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	public class Applicant
	{
		#region Fields
		/// <summary>
		/// Applicant key used by the Status setter, UpdateStatus, Drop and the InterView property;
		/// Guid.Empty means no row was loaded.
		/// </summary>
		protected Guid m_id;
		/// <summary>
		/// Created by IntiApplicant and created again by Drop for the current m_id.
		/// </summary>
		private ApplicantDB m_ApplicantDB;
		private string m_evername;
		private int m_sex;
		private string m_idcardid;
		/// <summary>
		/// Birthday as text in the yyyy年MM月dd日 form, or an empty string when the column is null;
		/// Age parses it back.
		/// </summary>
		private string m_birthd;
		private string m_natviep;
		private string m_birthplace;
		private string m_nationality;
		private string m_tel;
		private string m_addr;
		private string m_postalcode;
		private string m_email;
		private string m_health;
		private byte m_marrids;
		private string m_familyo;
		private string m_personali;
		private string m_startwt;
		private int m_continuewt;
		/// <summary>
		/// IntiApplicant does not load this field, so it stays 0 unless WorkTerm is set.
		/// </summary>
		private int m_workterm;
		private string m_employmenttype;
		private string m_noworkspeciality;
		private string m_idcardaddress;
		private string m_politicss;
		/// <summary>
		/// Raw status byte from the row; the Status getter converts it to ApplicantStatus.
		/// </summary>
		private byte m_status;
		private int m_stature;
		private string m_bloodtype;
		private int m_currentsalary;
		private string m_currentplace;
		private string m_officetel;
		private string m_mobilephone;
		private string m_pager;

		private int m_comefrom;
        /// <summary>
        /// Starts as an empty string, while the other string fields stay null until loaded or set.
        /// </summary>
        private string m_name = "";
        private Guid m_PositionID;
        private string m_AppLanguage;
        private string m_AppEducation;
        private string m_AppTraining;
        private string m_AppCert;
        private string m_AppWork;
        /// <summary>
        /// Raw InnerEmployee text, set to an empty string when the column is DBNull.
        /// </summary>
        private string m_IsInnerEmployee;

		#endregion

        #region Constructor
        /// <summary>
        /// The ID is stored in every case, but Guid.Empty skips the database read and leaves all
        /// other fields at their defaults.
        /// </summary>
        public Applicant(Guid emid)
		{	
			m_id = emid;
			if(!m_id.Equals(Guid.Empty))
			{
				IntiApplicant();	
			}
		}

        /// <summary>
        /// Leaves every field at its default; ID must be set before Drop, UpdateStatus or the
        /// Status setter refer to a real row.
        /// </summary>
        public Applicant()
		{	
		}

		#endregion

		/// <summary>
		/// Reads the first row of the base-info table; if there is no row, Rows[0] throws. Text
		/// columns go through ToString, which turns DBNull into an empty string. The direct casts
		/// need non-null values of the exact type: Sex, MarriedStatus, ContinueWorkTime and Status
		/// must be bytes; Stature, CurrentSalary and ComeFrom must be ints; PositionID must be a
		/// Guid; the App columns must be strings. Anything else throws InvalidCastException.
		/// </summary>
		private void IntiApplicant()
		{
			m_ApplicantDB = new ApplicantDB(m_id);			
			DataTable dtEmployee = m_ApplicantDB.GetApplicantBaseInfo();
			DataRow drEmployee = dtEmployee.Rows[0];
			this.m_name = drEmployee["name"].ToString();
			this.m_evername =  drEmployee["EverName"].ToString();
			// Unboxed as a byte and then widened into the int field, so the column must hold a
			// byte value.
			this.m_sex = (byte)drEmployee["Sex"];
			this.m_idcardid = drEmployee["IDCardID"].ToString();

			if(drEmployee["Birthday"] != System.DBNull.Value && drEmployee["Birthday"] != null)
			{
				// 年, 月 and 日 are not format specifiers, so they are copied literally into the
				// stored text.
				this.m_birthd = ((DateTime)drEmployee["Birthday"]).ToString("yyyy年MM月dd日");
			}
			else
			{
				this.m_birthd = "";
			}

			this.m_natviep = drEmployee["NativePlace"].ToString();
			this.m_birthplace = drEmployee["BirthPlace"].ToString();			
			this.m_nationality =  drEmployee["Nationality"].ToString();
			this.m_tel = drEmployee["Telphone"].ToString();
			this.m_addr =  drEmployee["Address"].ToString();
			this.m_postalcode =  drEmployee["Postalcode"].ToString();
			this.m_email =  drEmployee["EMail"].ToString();
			this.m_health =  drEmployee["Health"].ToString();
			this.m_marrids = (byte)drEmployee["MarriedStatus"];
			this.m_familyo = drEmployee["FamilyOrigin"].ToString();
			this.m_personali =  drEmployee["PersonalIngredient"].ToString();

			if(drEmployee["StartWordTime"] != System.DBNull.Value && drEmployee["StartWordTime"] != null)
			{
				this.m_startwt =  ((DateTime)drEmployee["StartWordTime"]).ToString("yyyy年MM月dd日");
			}
			else
			{
				this.m_startwt = "";
			}
			// Read as a byte and widened into the int field, like Sex.
			this.m_continuewt =(byte)drEmployee["ContinueWorkTime"];
			this.m_employmenttype =  drEmployee["EmploymentType"].ToString();
			this.m_noworkspeciality = drEmployee["NowWorkSpeciality"].ToString();
			this.m_idcardaddress = drEmployee["IDCardAddress"].ToString();
			this.m_politicss = drEmployee["PoliticsStatus"].ToString();
			this.m_status =  (byte)drEmployee["Status"];
			this.m_stature = (int)drEmployee["Stature"];
			this.m_bloodtype = drEmployee["BloodType"].ToString();
			this.m_currentsalary = (int)drEmployee["CurrentSalary"];
			this.m_currentplace =drEmployee["CurrenPlace"].ToString();
			this.m_officetel = drEmployee["OfficeTel"].ToString();
			this.m_mobilephone = drEmployee["MobilePhone"].ToString();
			this.m_pager =  drEmployee["Pager"].ToString();

			this.m_comefrom = (int)drEmployee["ComeFrom"];
            this.m_PositionID = (Guid)drEmployee["PositionID"];
            this.m_AppLanguage = (string )drEmployee["AppLanguage"];
            this.m_AppEducation = (string)drEmployee["AppEducation"];
            this.m_AppTraining = (string)drEmployee["AppTraining"];
            this.m_AppCert = (string)drEmployee["AppCert"];
            this.m_AppWork = (string)drEmployee["AppWork"];
            // This is the only column checked for DBNull, and a null value becomes an empty
            // string, which IsInnerEmployee reads as false.
            if (drEmployee["InnerEmployee"] != System.DBNull.Value)
            {
                m_IsInnerEmployee = (string)drEmployee["InnerEmployee"];
            }
            else
            {
                m_IsInnerEmployee = "";
            }
		}

        /// <summary>
        /// True only for the exact, case-sensitive text IsInner.
        /// </summary>
        public bool IsInnerEmployee
        {
            get
            {
                return (m_IsInnerEmployee == "IsInner");
            }
        }
		#region Proteries
		/// <summary>
		/// Setting ID does not reload the fields; Drop, UpdateStatus, the Status setter and the
		/// InterView property all use the new value.
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_id;
			}

			set
			{
				m_id = value;
			}
		}

		public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
		public string EverName
		{
			get
			{
				return m_evername;
			}

			set
			{
				m_evername = value;
			}
		}
		
		public int Sex
		{
			get
			{
				return m_sex;
			}

			set
			{
				m_sex = value;
			}
		}

		public string IDCardID
		{
			get
			{
				return m_idcardid;
			}

			set
			{
				m_idcardid = value;
			}
		}

		/// <summary>
		/// Holds formatted text rather than a date, and Age parses this text at each read.
		/// </summary>
		public string Birthday
		{
			get
			{
				return m_birthd;
			}

			set
			{
				m_birthd = value;
			}
		}

		public string NativePlace
		{
			get
			{
				return m_natviep;
			}

			set
			{
				m_natviep = value;
			}
		}

		public string BirthPlace
		{
			get
			{
				return m_birthplace;
			}

			set
			{
				m_birthplace = value;
			}
		}

		public string Nationality
		{
			get
			{
				return m_nationality;
			}

			set
			{
				m_nationality = value;
			}
		}

		public string Telphone
		{
			get
			{
				return m_tel;
			}

			set
			{
				m_tel = value;
			}
		}

		public string Address
		{
			get
			{
				return m_addr;
			}

			set
			{
				m_addr = value;
			}
		}

		public string Postalcode
		{
			get
			{
				return m_postalcode;
			}

			set
			{
				m_postalcode = value;
			}
		}

		public string EMail
		{
			get
			{
				return m_email;
			}

			set
			{
				m_email = value;
			}
		}

		public string Health
		{
			get
			{
				return m_health;
			}

			set
			{
				m_health = value;
			}
		}

		public byte MarriedStatus
		{
			get
			{
				return m_marrids;
			}

			set
			{
				m_marrids = value;
			}
		}

		public string FamilyOrigin
		{
			get
			{
				return m_familyo;
			}

			set
			{
				m_familyo = value;
			}
		}

		public string PersonalIngredient
		{
			get
			{
				return m_personali;
			}

			set
			{
				m_personali = value;
			}
		}

		public string StartWordTime
		{
			get
			{
				return m_startwt;
			}

			set
			{
				m_startwt = value;
			}
		}

		public int ContinueWorkTime
		{
			get
			{
				return m_continuewt;
			}

			set
			{
				m_continuewt = value;
			}
		}

		public int WorkTerm
		{
			get
			{
				return m_workterm;
			}

			set
			{
				m_workterm = value;
			}
		}

		public string EmploymentType
		{
			get
			{
				return m_employmenttype;
			}

			set
			{
				m_employmenttype = value;
			}
		}

		public string NowWorkSpeciality
		{
			get
			{
				return m_noworkspeciality;
			}

			set
			{
				m_noworkspeciality = value;
			}
		}

		public string IDCardAddress
		{
			get
			{
				return m_idcardaddress;
			}

			set
			{
				m_idcardaddress = value;
			}
		}

		public string PoliticsStatus
		{
			get
			{
				return m_politicss;
			}

			set
			{
				m_politicss = value;
			}
		}

		public int Stature
		{
			get
			{
				return m_stature;
			}

			set
			{
				m_stature = value;
			}
		}

		public string BloodType
		{
			get
			{
				return m_bloodtype;
			}

			set
			{
				m_bloodtype = value;
			}
		}

		public int CurrentSalary
		{
			get
			{
				return m_currentsalary;
			}

			set
			{
				m_currentsalary = value;
			}
		}

		public string CurrentPlace
		{
			get
			{
				return m_currentplace;
			}

			set
			{
				m_currentplace = value;
			}
		}

		public string OfficeTel
		{
			get
			{
				return m_officetel;
			}

			set
			{
				m_officetel = value;
			}
		}

		public string MobilePhone
		{
			get
			{
				return m_mobilephone;
			}

			set
			{
				m_mobilephone = value;
			}
		}

		public string Pager
		{
			get
			{
				return m_pager;
			}

			set
			{
				m_pager = value;
			}
		}

		/// <summary>
		/// Returns the same fixed text for every applicant; nothing loaded from the row affects it.
		/// </summary>
		public string PostTitle
		{
			get
			{
				return "高级程序员";
			}
		}

		/// <summary>
		/// The setter writes the new status through ApplicantDBUpdate.UpdateAppStatus but leaves
		/// m_status unchanged, so the getter keeps returning the status loaded at construction.
		/// </summary>
		public ApplicantStatus Status
		{
			get
			{	
				 return (ApplicantStatus)Enum.ToObject(typeof(ApplicantStatus), m_status );
			}
			set
			{
				 ApplicantDBUpdate statusUpdate = new ApplicantDBUpdate();                
				 statusUpdate.UpdateAppStatus( m_id, value );
			}
		}

		/// <summary>
		/// Computed from the Birthday text at each read. If the birth year is 30 years before today
		/// and the birthday is still ahead this year, the result is 29. The int result is cast to
		/// byte.
		/// </summary>
		public byte Age
		{
			get 
			{
				// Birthday holds the yyyy年MM月dd日 text or an empty string; an empty string gives 0,
				// and other text set by hand falls back to DateTime.Parse.
				if (this.Birthday == null || this.Birthday == "")
				{
					return 0;
				}
				DateTime birthday;
				// The invariant culture lets the exact pattern match the literal 年, 月 and 日
				// characters written by IntiApplicant.
				if (!DateTime.TryParseExact(this.Birthday, "yyyy年MM月dd日", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out birthday))
				{
					birthday = DateTime.Parse(this.Birthday);
				}
				// One year less when this year's birthday has not yet been reached.
				int age = DateTime.Today.Year - birthday.Year;
				if (birthday.Date.AddYears(age) > DateTime.Today)
				{
					age--;
				}
				return (byte)age;
			}		

		}

		/// <summary>
		/// Each read looks up the applicant's interview ID and builds a new InterView, so changes
		/// made on one returned object are not seen through another read.
		/// </summary>
		public InterView InterView
		{
			get
			{
				Guid viewId = InterView.GetInterView( m_id );
				return new InterView( viewId );
			}
		}

		public int ComeFrom
		{
			get
			{
				return m_comefrom;
			}

			set
			{
				m_comefrom = value;
			}
		}
	
        /// <summary>
        /// The getter builds a new Position from the stored ID on every read. The setter keeps only
        /// value.ID, so a null value throws NullReferenceException.
        /// </summary>
        public Position Position
        {
            get
            {
                return new Position(m_PositionID);
            }
            set
            {
                m_PositionID = value.ID;
            }
        }

        /// <summary>
        /// Language, Education, Training, Cert and WorkExp expose the App text columns; like the
        /// other plain setters, they change only the in-memory copy.
        /// </summary>
        public string Language
        {
            get
            {
                return m_AppLanguage;
            }
            set
            {
                m_AppLanguage = value;
            }
        }

        public string Education
        {
            get
            {
                return m_AppEducation;
            }
            set
            {
                m_AppEducation = value;
            }
        }

        public string Training
        {
            get
            {
                return m_AppTraining;
            }
            set
            {
                m_AppTraining = value;
            }
        }

        public string Cert
        {
            get
            {
                return m_AppCert;
            }
            set
            {
                m_AppCert = value;
            }
        }

        public string WorkExp
        {
            get 
            {
                return m_AppWork;
            }
            set 
            {
                m_AppWork = value;
            }
        }

		#endregion

		#region Methods
        /// <summary>
        /// 更新应聘者状态（包括应聘者状态==>雇员、淘汰等）
        /// </summary>
        /// <param name="status">Kingdee.ERP.HRMS.SystemFrameworks.ApplicantStatus</param>
		public void UpdateStatus( ApplicantStatus status )
		{
			// Converts the enum to its number and writes it through the static
			// ApplicantDB.UpdateStatusDB for m_id; m_status and the Status getter are not updated.
			byte value = (byte)(int)status;
			ApplicantDB.UpdateStatusDB( m_id, value );
		}

        /// <summary>
        /// 更新应聘者信息及应聘者状态
        /// </summary>
        /// <param name="applicantId">应聘者ID</param>
        /// <param name="positionId">岗位ID</param>
        /// <param name="type">应聘岗位成功与否，1为成功、2为已聘用</param>
        public void UpdateAppInfo(Guid applicantId, Guid positionId, int type)
        {
            // Type 1 maps to ApplicantStatus.Aduition and every other value maps to HuntFor. The
            // method works on the given applicantId, not m_id, so the instance's loaded data plays
            // no part.
            ApplicantStatus appStatus;
            if (type == 1)
            {
                appStatus = ApplicantStatus.Aduition;
            }
            else
            {
                appStatus = ApplicantStatus.HuntFor;
            }
            // The position supplies the company code and organisational unit ID that are stored
            // with the applicant's new status.
            Position pos = Position.GetPosition(positionId);
            Guid inID = InterView.GetInterView(applicantId);
            InterView _InterView = new InterView(inID);
            // Sets the confirmation status to 0 and the interview time to a fixed early value on a
            // newly built InterView object for the applicant.
            _InterView.ConfirmStatus = 0;
            _InterView.InterViewTime = DateTime.Parse("1900-1-1");


            string companyCode = pos.Company.Code;
            Guid orgid = pos.OrganizationalUnit.ID;

            ApplicantDBUpdate applicantUpdate = new ApplicantDBUpdate();            
            applicantUpdate.UpdateAppInfo( applicantId, appStatus, companyCode, orgid, positionId );
        }

		/// <summary>
		/// Forwards the field array unchanged; its order and meaning are fixed by
		/// ApplicantDB.UpdateBaseInfo.
		/// </summary>
		public static void UpdateEmBaseInfo(Object[] Field)
		{
			 ApplicantDB.UpdateBaseInfo( Field );
		}

		/// <summary>
		/// Builds a new ApplicantDB for the current m_id before dropping, so this also works on an
		/// instance made with the default constructor once ID is set.
		/// </summary>
		public void Drop()
		{
			m_ApplicantDB = new ApplicantDB( m_id );
			m_ApplicantDB.Drop();
		}

		/// <summary>
		/// The overloads filter by status alone, by status and company code, or by status and
		/// department ID; the department overload calls ApplicantDB.AppDeptList.
		/// </summary>
		public static DataTable ApplicantList(int Status)
		{
			return ApplicantDB.ApplicantList( Status );
		}

        public static DataTable ApplicantList(int Status, string CompanyCode)
        {
            return ApplicantDB.ApplicantList(Status, CompanyCode );
        }

        public static DataTable ApplicantList(int Status,Guid DeptID)
        {
            return ApplicantDB.AppDeptList(Status, DeptID);
        }

        /// <summary>
        /// Each List overload wraps the table from the matching ApplicantList overload in an
        /// ApplicantCollection.
        /// </summary>
        public static ApplicantCollection List(int Status)
        {
            DataTable dt = ApplicantList(Status);
            return new ApplicantCollection( dt );
        }

        public static ApplicantCollection List(int Status, string CompanyCode)
        {
            DataTable dt = ApplicantList(Status, CompanyCode);
            return new ApplicantCollection(dt);
        }

        public static ApplicantCollection List(int Status, Guid DeptID)
        {
            DataTable dt = ApplicantList(Status, DeptID);
            return new ApplicantCollection(dt);
        }

		/// <summary>
		/// Returns the ID that ApplicantDB.InsertBaseInfo gives the new row; the order of Fields is
		/// defined there.
		/// </summary>
		public static Guid Create(Object[] Fields )
		{
			return ApplicantDB.InsertBaseInfo( Fields );
		}

        /// <summary>
        /// Creates an applicant from individual values through ApplicantDBUpdate.Create and returns
        /// its ID; no instance is built.
        /// </summary>
        public static Guid DemoCreate(string Name,int Sex,DateTime Birthday,string EMail, Guid PositionID, string AppLanguage,string AppEducation,
                                       string AppTraining, string AppCert, string AppWork, string CompanyCode, Guid DeptID)
        {
            ApplicantDBUpdate DBUpdate = new ApplicantDBUpdate();
            return DBUpdate.Create(Name, Sex, Birthday, EMail, PositionID, AppLanguage, AppEducation, AppTraining, AppCert, AppWork, CompanyCode, DeptID);
        }

		/// <summary>
		/// Returns 0 when SmtpMail.Send succeeds and 1 when it throws any exception, which is
		/// swallowed. Errors while loading the settings happen before the try block and are not
		/// caught.
		/// </summary>
		public int SendNotice()
		{
			int result;

            // The notice settings record is looked up by this item key.
            string item = "KD01.0003.0008";
            Guid SettingsID = NoticeSettings.GetSettings(item);
            NoticeSettings _NoticeSettings = new NoticeSettings( SettingsID );

			// SmtpMail.SmtpServer is a static setting, so this assignment also applies to any
			// later send in the process.
			System.Web.Mail.SmtpMail.SmtpServer = _NoticeSettings.MailSMTP_IP;
	
			// Only the applicant's name is HTML-encoded, while the settings' content, contact
			// person, phone and footer go in as HTML. The position, time and place lines are
			// literal text, not taken from the record. The first form posts to a fixed
			// confirmation page, and the closing timestamp is DateTime.Now in the current culture.
			string body = @"<HTML><HEAD><TITLE>面试通知</TITLE>"
						+ @"<META NAME=""GENERATOR"" Content=""Microsoft Visual Studio 7.0""></HEAD>"
						+ @"<BODY><P>" + System.Web.HttpUtility.HtmlEncode(this.Name) + @"先生/小姐：</P>"
						+ @"<P><FONT face=""Arial"">" + _NoticeSettings.NoticeContent  + @"<BR><BR>申请职位：软件开发工程师<BR>面试时间：2001/12/12 15:00<BR>面试地点：示例园区A座101<BR>联系人：&nbsp;&nbsp;" + _NoticeSettings.ContactPerson + @"<BR>联系电话：" + _NoticeSettings.ContactPhone + @"<BR><BR>"
						+ @"<form name=""form1"" method=""post"" action=""http://hrserver.example/hrms/webui/recruitmanage/noticeconfirm.aspx"">"
						+ @"<INPUT id=""okBtn"" type=""submit"" size=""20"" style=""width:60px"" value=""确定"" name=""okBtn""><FONT "
						+ @"face=""Arial"">&nbsp;</FONT></form>"
						+ @"<BR>"
						+ @"<form name=""form2"" method=""post"" action="""">"
						+ @"<FONT face=""宋体"">变更原因及参加面试时间：<BR></FONT><TEXTAREA id=""Textarea1"" "
						+ @"name=""Textarea1"" rows=""5"" cols=""41""></TEXTAREA>"
						+ @"<FONT face=""宋体""><BR><BR></FONT>"
						+ @"<INPUT id=""changeBtn"" type=""submit"" style=""width:60px"" value=""变更"" name=""changeBtn""><BR><BR>"
						+ @"</form>"
						+ @"<BR>" + _NoticeSettings.NoticeFooter + @"<BR>"
						+ System.DateTime.Now.ToString()  + @"</P></BODY></HTML>";
			
			System.Web.Mail.MailMessage Mail = new System.Web.Mail.MailMessage();
			Mail.Subject =  _NoticeSettings.NoticeSubject;
			Mail.From = _NoticeSettings.NoticeSender;
			// The recipient is the EMail value loaded from the row or set by hand.
			Mail.To = this.EMail;
			Mail.BodyFormat = System.Web.Mail.MailFormat.Html;
			Mail.Body = body;
			
			try 
			{ 
				System.Web.Mail.SmtpMail.Send( Mail ); 
				result = 0;
			}
			catch
			{
				result = 1;
			}

			return result;

		}		
        /// <summary>
        /// 添加应聘者
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public static Guid AddApplicant(object[] fields)
        {
            // Forwards the field array to ApplicantDBUpdate.AddApplicant and returns the new
            // applicant's ID.
            ApplicantDBUpdate appdm = new ApplicantDBUpdate();

            return appdm.AddApplicant(fields);        
        }

        /// <summary>
        /// 应聘者转成雇员
        /// </summary>
        /// <param name="account">系统登录账号</param>
        /// <param name="pwdByte">默认密码</param>
        public void ExportToEmployee(string account, byte[] pwdByte)
        {
            // The employee has to be created first, because the onboarding message is addressed to
            // the ID that ExportToEmployee returns; the sender is the system user. Position.ID
            // comes from a new Position built from the stored position ID.
            ApplicantDBUpdate appdm = new ApplicantDBUpdate();
            Guid employeeID = appdm.ExportToEmployee(account, pwdByte, this.ID, this.Position.ID);
            //发送应聘者入职指引
            #region 发送应聘者入职指引
            string title ="新员工入职指南";
            // The content carries an anchor to the guide page, resolved relative to the page where
            // the message is read.
            string nextUrl = @"<a href='../HumanManage/ViewGuide.aspx'>查看</a>";
            string content = @"本公司欢迎您的到来！<br>点击查看可以进入新员式入职指南，那里有关于本企业的一些基本情况、制度、规范，可以助您尽快进入角色。<br>" + nextUrl;

            Message.SendMessageForSingle(employeeID, User.SystemUser.ID, title, content);
            #endregion
        }

        /// <summary>
        /// 插入入简历信息
        /// </summary>
        /// <param name="apid">应聘者ID</param>
        /// <param name="starttime">开始时间</param>
        /// <param name="endtime">离开时间</param>
        /// <param name="corp">工作单位</param>
        /// <param name="dowork">职务</param>
        /// <param name="prover">证明人</param>
        public static void InsertAppResumeInfo(Guid apid,DateTime starttime, DateTime endtime, string corp, string dowork, string prover)
        {
            // Adds one resume row for applicant apid through ApplicantDBUpdate; no instance state
            // is used.
            ApplicantDBUpdate appdm = new ApplicantDBUpdate();
            appdm.InsertAppResumeInfo(apid, starttime, endtime, corp, dowork, prover);
        }

        /// <summary>
        ///  插入家庭成员与主要社会关系
        /// </summary>
        /// <param name="apid">应聘者ID</param>
        /// <param name="name">家庭成员姓名</param>
        /// <param name="Self_Relation">与本人关系</param>
        /// <param name="BirthDay">出生日期</param>
        /// <param name="workcompany">工作单位</param>
        /// <param name="PoliticsStatus">政治面貌</param>
        public static void InsertAppFamilyRelationInfo(Guid apid, string name, string Self_Relation, DateTime BirthDay, string workcompany, string PoliticsStatus)
        {
            // Adds one family or social relation row for apid through ApplicantDBUpdate.
            ApplicantDBUpdate appdm = new ApplicantDBUpdate();
            appdm.InsertAppFamilyRelationInfo(apid, name, Self_Relation, BirthDay, workcompany, PoliticsStatus);
        }

        /// <summary>
        /// 插入应聘者学历信息
        /// </summary>
        /// <param name="apid">应聘者ID</param>
        /// <param name="Diploma">学历</param>
        /// <param name="Speciality">专业</param>
        /// <param name="EnrollmentTime">入学时间</param>
        /// <param name="StudyModality">学习形式</param>
        /// <param name="SchoolingLength">学制</param>
        /// <param name="GraduateTime">毕业时间</param>
        /// <param name="GradauteSchool">毕业学校</param>
        /// <param name="Degree">学位</param>
        /// <param name="DegreeTime">学位授予时间</param>
        /// <param name="DegreeState">学位证书状态</param>
        /// <param name="DegreeUnit">学位证书编号</param>
        public static void InsertAppDiplomaInfo(Guid apid, string Diploma, string Speciality, DateTime EnrollmentTime, string StudyModality, int SchoolingLength, DateTime GraduateTime, string GradauteSchool, string Degree, DateTime DegreeTime, string DegreeState, string DegreeUnit)
        {
            // Adds one education row for apid with all twelve values passed through in order.
            ApplicantDBUpdate appdm = new ApplicantDBUpdate();
            appdm.InsertAppDiplomaInfo(apid, Diploma, Speciality, EnrollmentTime, StudyModality, SchoolingLength, GraduateTime, GradauteSchool, Degree, DegreeTime, DegreeState, DegreeUnit);
        }

        /// <summary>
        /// 插入外语能力信息
        /// </summary>
        /// <param name="apid">应聘者ID</param>
        /// <param name="LanguageType">语言</param>
        /// <param name="Skill">熟练程度</param>
        public static void InsertAppLangauageAbilityInfo(Guid apid, string LanguageType, string Skill)
        {
            // Adds one language skill row for apid through ApplicantDBUpdate.
            ApplicantDBUpdate appdm = new ApplicantDBUpdate();
            appdm.InsertAppLangauageAbilityInfo(apid, LanguageType, Skill);
        }
        /// <summary>
        /// Loads table tbName into a DataSet named dsName for the applicant through
        /// ApplicantDBInfo.
        /// </summary>
        public static DataSet GetApplicantInfo(string tbName, string dsName, Guid apid)
        {
            ApplicantDBInfo appinfo = new ApplicantDBInfo();
            return appinfo.GetApplicantInfo(tbName, dsName, apid);
        }
        public static DataSet GetAppBaseInfo(Guid apid)
        {
            ApplicantDBInfo appinfo = new ApplicantDBInfo();
            return appinfo.GetAppBaseInfo(apid);
        }
        /// <summary>
        /// Writes the field array for apid through ApplicantDBUpdate.UpdateApplicantInfo; the
        /// fields of any loaded instance are not refreshed.
        /// </summary>
        public static void Update(Guid apid, object[] field)
        {
            ApplicantDBUpdate dmupdate = new ApplicantDBUpdate();
            dmupdate.UpdateApplicantInfo(apid, field);
        }
        public static string GetPositionName(Guid applicantId)
        {
            string sqlText = @"
							select TOP 1 PositionName 
								from vRC_Applicant 
									where id = ?
						";

            object value = new DbInfo().RunScalarCommand(sqlText,
                                                        DbUtils.MakeGuidInParam("@ID", applicantId));
            return DbUtils.GetStringValue(value);           
        }
        /// <summary>
        /// Same lookup as GetPositionName, returning EmpDept instead.
        /// </summary>
        public static string GetPositionDept(Guid applicantId)
        {
            string sqlText = @"
							select TOP 1 EmpDept 
								from vRC_Applicant 
									where id = ?
						";

            object value = new DbInfo().RunScalarCommand(sqlText,
                                                        DbUtils.MakeGuidInParam("@ID", applicantId));
            return DbUtils.GetStringValue(value);
        }
		#endregion      

	}
}
