/*
 * Business-layer wrappers over the recruitment data-access classes: a list of recruitment plans
 * built from a reader or table of IDs, notice and mail settings, and department
 * staffing-requirement notices. NoticeSettings and DeptPersonelRequirementNotice instances keep
 * only a Guid key. Their properties create a fresh DBInfo object to read or a DBUpdate object to
 * write on each access, so values are never held in the object and a setter is persisted at once.
 * The static mail settings share one web-cache entry per database. GetMailSettingInfo reads it
 * first, and each static mail setter or SaveNoticeSettingInfo rewrites it after updating the
 * database.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	//RecruitPlanCollection Class	
	public class RecruitPlanCollection : System.Collections.ICollection
	{
		/// <summary>
		/// Backing store for every collection member; items keep insertion order, and nothing stops
		/// the same plan from being added twice.
		/// </summary>
		private System.Collections.ArrayList _arrayList;     
		/// <summary>
		/// Builds one RecruitPlan per row from column 0 only; any other columns in the result are
		/// ignored.
		/// </summary>
		public RecruitPlanCollection(System.Data.IDataReader datareader)
		{
			// A null reader is rejected up front so the loop below never dereferences it.
			if(datareader == null)
			{
				throw new System.ArgumentNullException("datareader");
			}
			
			_arrayList = new System.Collections.ArrayList();
			// Read advances one row at a time; an empty result set simply yields an empty
			// collection.
			while(datareader.Read())
			{
				 // Column 0 must hold a uniqueidentifier; GetGuid throws if the column is another
				 // type or null.
				 System.Guid ID				 = datareader.GetGuid(0);
				 
				 this.Add(new RecruitPlan(ID));
				 
			}
			// The reader is closed here, so the caller cannot read further rows or result sets
			// from it after construction.
			datareader.Close();
		}
		/// <summary>
		/// Empty collection meant to be filled through Add.
		/// </summary>
		public RecruitPlanCollection()
		{
			_arrayList = new System.Collections.ArrayList();
		}
		/// <summary>
		/// Same result as the reader constructor, but from an in-memory table; capacity is preset
		/// to the row count, so filling the list needs no regrowth.
		/// </summary>
		public RecruitPlanCollection(System.Data.DataTable dataTable)
		{
			if(dataTable == null)
			{
				throw new System.ArgumentNullException("dataTable");
			}
			
			_arrayList = new System.Collections.ArrayList(dataTable.Rows.Count);
			System.Guid ID;
			
			for(int i = 0;i<dataTable.Rows.Count;i++)
			{
				 
				 // Unboxing requires a Guid in column 0; a DBNull or value of another type throws
				 // InvalidCastException.
				 ID = (System.Guid)dataTable.Rows[i][0];
				 
				 this.Add(new RecruitPlan(ID));
				 
			}
		}
		
		#region ICollection Members

		public int Count
		{
			get{return _arrayList.Count;}
		}

		/// <summary>
		/// The ArrayList is created unsynchronized, so this reports false; threads sharing the
		/// collection must lock on SyncRoot themselves.
		/// </summary>
		public bool IsSynchronized
		{
			get{return _arrayList.IsSynchronized;}
		}

		public object SyncRoot
		{
			get{ return _arrayList.SyncRoot;}
		}

		/// <summary>
		/// Copies the RecruitPlan references into the target starting at index; the array must have
		/// room for Count elements from there.
		/// </summary>
		public void CopyTo(System.Array array, int index)
		{
			_arrayList.CopyTo(array, index);
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return _arrayList.GetEnumerator();
		}

		#endregion		
		/// <summary>
		/// Read-only indexer; an index outside 0..Count-1 throws ArgumentOutOfRangeException from
		/// the ArrayList.
		/// </summary>
		public RecruitPlan this [int index]
		{
			get
			{
				return (RecruitPlan)_arrayList[index];
			}
		}

		/// <summary>
		/// Returns the zero-based position the plan was stored at, e.g. 0 for the first Add.
		/// </summary>
		public int Add(RecruitPlan item)
		{
			return _arrayList.Add(item);
		}
		
		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}
		
		/// <summary>
		/// Removes only the first element equal to item; if none matches, nothing happens.
		/// </summary>
		public void Remove(RecruitPlan item)
		{
			_arrayList.Remove(item);
		}

		
	}


    //NoticeSettings Class
    public class NoticeSettings
    {
        /// <summary>
        /// The row key is the only state; each property call goes to the database, so two reads can
        /// return different values if the row changed between them.
        /// </summary>
        private System.Guid m_id;
        public NoticeSettings(System.Guid ID)
        {
            m_id = ID;
        }
        public System.Guid ID
        {
            get
            {
                return m_id;
            }
        }

        /// <summary>
        /// Each read builds a new Company from the stored company ID; the setter dereferences
        /// value.ID, so null throws.
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Company Company
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Company(s.GetCompany_ID(this.m_id));
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetCompany_ID(this.m_id, value.ID);
            }
        }

        /// <summary>
        /// Per-row properties like this one write straight to the row and, unlike the static mail
        /// properties below, do not refresh the cached MailSetting.
        /// </summary>
        public string MailSMTP_IP
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return s.GetMailSMTP(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetMailSMTP(this.m_id, value);
            }
        }

        public string NoticeSubject
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return s.GetNoticeSubject(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetNoticeSubject(this.m_id, value);
            }
        }

        public string NoticeContent
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return s.GetNoticeContent(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetNoticeContent(this.m_id, value);
            }
        }

        public string NoticeFormat
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return s.GetNoticeFormat(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetNoticeFormat(this.m_id, value);
            }
        }

        public string NoticeSender
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return s.GetNoticeSender(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetNoticeSender(this.m_id, value);
            }
        }

        public string NoticeFooter
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return s.GetNoticeFooter(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetNoticeFooter(this.m_id, value);
            }
        }

        public string ContactPerson
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return s.GetContactPerson(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetContactPerson(this.m_id, value);
            }
        }

        public string ContactPhone
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
                return s.GetContactPhone(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
                u.SetContactPhone(this.m_id, value);
            }
        }

        /// <summary>
        /// Inserts a settings row through the data layer and returns its new ID; wrap it with the
        /// constructor to read or edit the fields.
        /// </summary>
        public static Guid Create(string CompanyCode, string MailSMTP, string NoticeSubject, string NoticeContent, string NoticeFormat, string NoticeSender, string NoticeFooter,string ContactPerson, string ContactPhone)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
            Guid NoticeSettings_ID = u.Create(CompanyCode, MailSMTP, NoticeSubject, NoticeContent, NoticeFormat, NoticeSender, NoticeFooter, ContactPerson, ContactPhone);

            return NoticeSettings_ID;
        }

        /// <summary>
        /// Deletes the row, but the instance keeps its ID, so later property calls address a row
        /// that no longer exists.
        /// </summary>
        public void Drop()
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBUpdate u = new NoticeSettingsDBUpdate();
            u.Drop(this.m_id);
        }

        /// <summary>
        /// Looks up the settings row ID for a company code; what comes back when no row exists is
        /// decided by the data layer.
        /// </summary>
        public static Guid GetSettings(string CompanyCode)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.NoticeSettingsDBInfo s = new NoticeSettingsDBInfo();
            Guid ID = s.GetSettings(CompanyCode);

            return ID;
        }

        /// <summary>
        /// The static properties are system-wide, not tied to a row ID. Getters read the database
        /// directly; every setter writes first and then calls ResetMailSettingCache, so the cached
        /// MailSetting matches the new value.
        /// </summary>
        public static String SMTPADDRESS
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetSMTPAddress();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetSMTPAddress(value);
                ResetMailSettingCache();
            }
        }
        public static String SMTP_Account
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetAuthenAccount();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetAuthenAccount(value);
                ResetMailSettingCache();
            }              
        }
        public static String SMTP_Password
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetAuthenPassword();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetAuthenPassword(value);
                ResetMailSettingCache();
            }        
        }
        /// <summary>
        /// A bool stored through SetIsAuthen and read through GetIsAuthen, despite the Type in the
        /// name.
        /// </summary>
        public static bool SMTP_AuthenType
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetIsAuthen();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetIsAuthen(value);
                ResetMailSettingCache();
            }
        }
        public static bool SMTP_SenderAuthen
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetIsSenderAuthen();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetIsSenderAuthen(value);
                ResetMailSettingCache();
            }
        }
        public static bool IsUseAdminMail
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetIsUseAdminMail();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetIsUseAdminMail(value);
                ResetMailSettingCache();
            }
        }

        public static bool SMTP_ISOTitle
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetIsISOTitle();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetIsISOTitle(value);
                ResetMailSettingCache();
            }
        }
        /// <summary>
        /// Same write-then-refresh pattern as the other static mail settings.
        /// </summary>
        public static string AdminEmail{
            get { 
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetAdminEmail();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetAdminEmail(value);
                ResetMailSettingCache();
            }
        }
        public static bool IsSendEmail
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetIsSendEmail();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetIsSendEmail(value);
                ResetMailSettingCache();
            }
        }
        public static bool IsSendSms
        {
            get
            {
                NoticeSettingsDBInfo info = new NoticeSettingsDBInfo();
                return info.GetIsSendSms();
            }
            set
            {
                NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
                update.SetIsSendSms(value);
                ResetMailSettingCache();
            }
        }

        /// <summary>
        /// Reads through BaseInfo and writes through BaseInfoDBUpdate rather than the notice
        /// tables; this setter does not touch the mail cache.
        /// </summary>
        public static String HrPlanManageModel
        {
            get
            {
                return BusinessFacade.BaseSystem.BaseInfo.GetPlanManageModel();
            }
            set
            {
                Kingdee.ERP.HRMS.DataAccess.BaseSystemDB.BaseInfoDBUpdate update = new Kingdee.ERP.HRMS.DataAccess.BaseSystemDB.BaseInfoDBUpdate();
                update.SetPlanManageModel(value);
            }
        }

        /// <summary>
        /// Returns the raw settings table; GetMailSettingInfo and ResetMailSettingCache use its
        /// first row.
        /// </summary>
        public static DataTable GetNoticeSettingInfo()
        {
            return NoticeSettingsDB.GetNoticeSettingInfo();
        }

        /// <summary>
        /// The cache is consulted only inside a web request whose session holds a non-empty
        /// ConnectionString. The key is that string lowercased plus "_mailSetting", e.g. "Data
        /// Source=X" gives "data source=x_mailSetting", so each database gets its own entry and
        /// connection strings differing only in case share one.
        /// </summary>
        public static MailSetting GetMailSettingInfo() 
        {
            MailSetting ms = null;
            string cacheKey = string.Empty;
            if (System.Web.HttpContext.Current != null)
            {
                if (!string.IsNullOrEmpty(System.Web.HttpContext.Current.Session["ConnectionString"] as string))
                {
                    cacheKey = System.Web.HttpContext.Current.Session["ConnectionString"].ToString().ToLower() + "_mailSetting";
                    ms = System.Web.HttpContext.Current.Cache[cacheKey] as MailSetting;
                }
            }
            // Falls back to the database when there is no key or no cached object; Rows[0]
            // requires at least one settings row, otherwise IndexOutOfRangeException.
            if (string.IsNullOrEmpty(cacheKey) || ms == null)
            {
                ms = new MailSetting(NoticeSettingsDB.GetNoticeSettingInfo().Rows[0]);
                if (System.Web.HttpContext.Current != null)
                {
                    System.Web.HttpContext.Current.Cache[cacheKey] = ms;
                }
            }

            return ms;
        }

        /// <summary>
        /// The key is computed before saving so the cached entry can be replaced right after the
        /// write.
        /// </summary>
        public static MailSetting SaveNoticeSettingInfo(MailSetting mailSetting)
        {
            MailSetting ms = null;
            string cacheKey = string.Empty;
            if (System.Web.HttpContext.Current != null)
            {
                if (!string.IsNullOrEmpty(System.Web.HttpContext.Current.Session["ConnectionString"] as string))
                {
                    cacheKey = System.Web.HttpContext.Current.Session["ConnectionString"].ToString().ToLower() + "_mailSetting";
                }
            }
            NoticeSettingsDBUpdate update = new NoticeSettingsDBUpdate();
            // The MailSetting returned by the data layer, not the argument, is cached and
            // returned, so callers should use the return value.
            ms = update.SaveMailSetting(mailSetting);
            // Outside a web request, or without a session connection string, the save still
            // happens but no cache entry is written.
            if (System.Web.HttpContext.Current != null && !string.IsNullOrEmpty(cacheKey))
            {
                System.Web.HttpContext.Current.Cache[cacheKey] = ms;
            }
            return ms;
        }

        /// <summary>
        /// Rebuilds the whole object from the stored row instead of patching the cached one, so
        /// every field matches the database after a single-property write. Outside a web request
        /// the rebuilt object is simply discarded.
        /// </summary>
        private static void ResetMailSettingCache()
        {
            MailSetting ms = null;
            // Like GetMailSettingInfo, this needs at least one row in the settings table.
            ms = new MailSetting(NoticeSettingsDB.GetNoticeSettingInfo().Rows[0]);            
            if (System.Web.HttpContext.Current != null)
            {
                if (!string.IsNullOrEmpty(System.Web.HttpContext.Current.Session["ConnectionString"] as string))
                {
                    string cacheKey = System.Web.HttpContext.Current.Session["ConnectionString"].ToString().ToLower() + "_mailSetting";
                    System.Web.HttpContext.Current.Cache[cacheKey] = ms;
                }                
            }
        }

        public static bool IsSystemProfileSetTrue()
        {
            // Pure pass-through to the data layer.
            return NoticeSettingsDB.IsSystemProfileSetTrue();
        }

        /// <summary>
        /// 获取selv349参数表的技术名称值
        /// </summary>
        public static String GetSysParamValue()
        {
            return NoticeSettingsDB.GetSysParamValue();
        }

        /// <summary>
        /// 保存参数设置到selv349表中
        /// </summary>
        public static void SaveSysParamValue(string FCategory, string FKey, string FValue) 
        {
            // Delegates to BaseInfo with the category, key and value as given; the mail cache is
            // not refreshed here.
            BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting(FCategory, FKey, FValue);
        }

    }

	//DPR_Notice Class	
	public class DeptPersonelRequirementNotice
	{
		/// <summary>
		/// Like NoticeSettings, the notice key is the only state and each property reads or writes
		/// the notice row immediately.
		/// </summary>
		private System.Guid m_id;
		public DeptPersonelRequirementNotice(System.Guid notice_id)
		{
			m_id = notice_id;
		}
		public System.Guid ID
		{
			get
			{
				return m_id;
			}
		}
		/// <summary>
		/// Name and content are stored per notice; each get is a fresh query.
		/// </summary>
		public string name
		{
			get
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
				return s.GetName(this.m_id);
			}

			set
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
				u.SetName(this.m_id,value);
			}
		}
		public string content
		{
			get
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
				return s.GetContent(this.m_id);
			}

			set
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
				u.SetContent(this.m_id,value);
			}
		}
		/// <summary>
		/// Start and end dates are written independently, so setting one does not check it against
		/// the other.
		/// </summary>
		public System.DateTime StartDate
		{
			get
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
				return s.GetStartDate(this.m_id);
			}

			set
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
				u.SetStartdate(this.m_id,value);
			}
		}
		public System.DateTime EndDate
		{
			get
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
				return s.GetEndDate(this.m_id);
			}

			set
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
				u.SetEndDate(this.m_id,value);
			}
		}

		/// <summary>
		/// Rebuilds a DepartmentCollection from the notice's department table on each access; the
		/// result matches GetSelectedDepts(ID).
		/// </summary>
		public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.DepartmentCollection Departments
		{
			get
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
				DataTable t = s.GetDepartments(m_id);

				return new BusinessFacade.HumanSystem.DepartmentCollection(t);
			}
		}


        public System.DateTime SendDate
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
                return s.GetSendDate(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
                u.SetSendDate(this.m_id, value);
            }
        }

        /// <summary>
        /// Each get or set is a separate round trip, so a read right after a write reflects the
        /// stored row.
        /// </summary>
        public bool SubmitStatus
        {
            get
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
                return s.GetSubmitStatus(this.m_id);
            }

            set
            {
                Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
                u.SetSubmitStatus(this.m_id, value);
            }
        }
             

		/// <summary>
		/// Inserts a notice under the given company code and returns its new ID for use with the
		/// constructor and the department methods.
		/// </summary>
		public static Guid Create(string Name, string Content, System.DateTime StartDate, System.DateTime EndDate, string CompanyCode)
		{
			Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();

			return u.Create(Name,Content,StartDate,EndDate, CompanyCode);
		}

		public void Send(System.Guid id)
		{
		}

		/// <summary>
		/// Deletes the notice row; the instance keeps its ID afterwards.
		/// </summary>
		public void Drop()
		{
			Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
			u.Drop(this.m_id);
		}

		/// <summary>
		/// Wraps every notice the data layer returns in a DPR_NoticeCollection; the overload below
		/// restricts the query by company code.
		/// </summary>
		public static DPR_NoticeCollection GetNotices()
		{
			Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
			DPR_NoticeCollection Notices = new DPR_NoticeCollection(s.GetNotices());
			return Notices;
		}

		public static DPR_NoticeCollection GetNotices(string CompanyCode)
		{
			Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
			DPR_NoticeCollection Notices = new DPR_NoticeCollection(s.GetNotices(CompanyCode));
			return Notices;
		}

		/// <summary>
		/// Checks HasDept first so a notice-department link is inserted only when it does not
		/// already exist.
		/// </summary>
		public static void AddInformDept(System.Guid NoticeID, System.Guid DeptID)
		{
			if(!HasDept(NoticeID, DeptID))
			{
				Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
				u.AddDept(NoticeID,DeptID);
			}
		}

		/// <summary>
		/// Issues the delete without checking for the link first; what happens when it is absent is
		/// up to the data layer.
		/// </summary>
		public static void DeleteInformDept(System.Guid NoticeID, System.Guid DeptID)
		{
			Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
			u.DeleDept(NoticeID, DeptID);
		}

		/// <summary>
		/// Used by AddInformDept to avoid duplicate links; can also be called directly to test
		/// membership.
		/// </summary>
		public static bool HasDept(System.Guid NoticeID, System.Guid DeptID)
		{
			Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
			return s.HasDept(NoticeID, DeptID);
		}

		public static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.DepartmentCollection GetSelectedDepts(System.Guid NoticeID)
		{
			Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
			DataTable t = s.GetDepartments(NoticeID);

			return new BusinessFacade.HumanSystem.DepartmentCollection(t);
		}

        /// <summary>
        /// Returns the per-department status held for this notice as an integer from the data
        /// layer.
        /// </summary>
        public static int GetDeptStatus(System.Guid NoticeID, System.Guid DeptID)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBInfo s = new DeptPersonelRequirementNoticeDBInfo();
            return s.GetDeptStatus(NoticeID, DeptID);
        }

        /// <summary>
        /// Takes no status argument, so the value written is chosen entirely by the data layer.
        /// </summary>
        public static void SetDeptStatus(System.Guid NoticeID, System.Guid DeptID)
        {
            Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB.DeptPersonelRequirementNoticeDBUpdate u = new DeptPersonelRequirementNoticeDBUpdate();
            u.SetDeptStatus(NoticeID, DeptID);
        }
	}
}
