/*
 * Business-layer facade for recruitment applicants. An instance holds one applicant's profile,
 * while the static members pass reads and writes to ApplicantDB and ApplicantDBUpdate, or run
 * their own SQL through DbUtils and DbInfo. An instance is built in one of two ways. From an ID,
 * it loads the base-info row and copies each column into the private fields behind the read/write
 * properties. From a ready DataRow, it keeps the row as is, and only ID and Name read from it.
 * Write helpers each create a fresh ApplicantDBUpdate, make one call and dispose it. Values
 * concatenated into SQL go through EscapeSqlLiteral, and LoadResumeAccessory turns attachment rows
 * into HTML links.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using System.Web;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using DbUtils = Kingdee.ERP.HRMS.Data.DbUtils;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    /// <summary>
    /// Instances are not written back on their own: the property setters only change fields, and
    /// stored profile data changes through the static Update with a positional object array or
    /// through the Update*Field helpers.
    /// </summary>
    public class Applicant
    {
        /// <summary>
        /// Set only by the DataRow constructor and read only by ID and Name. It is null for objects
        /// built from a Guid, whose data lives in the individual fields instead.
        /// </summary>
        private DataRow _rowCache;

        /// <summary>
        /// Starts as the ID passed to the Guid constructor. InitApplicant then overwrites it with
        /// the applicantid column of the loaded row, so it always reflects the stored value.
        /// </summary>
        private Guid _applicantID;

        /// <summary>
        /// Each of these fields mirrors one column of the base-info row, copied by InitApplicant.
        /// Column names often differ from field names: _tel comes from Mobile, _number from
        /// UniqueNumber and _foriginname from EnglishName.
        /// </summary>
        private String _appName;
        private String _idCard;
        private String _tel;
        private String _address;
        private String _eMail;
        private String _sex;
        private String _birthday;
        private String _nationality;
        private String _marrayStatus;
        private String _yearSalary;
        private String _homePlace;
        private String _workPeriod;
        private String _census;
        private String _healthStatus;
        private String _channelid;
        /// <summary>
        /// Read with GetInt32Value from PersonalCategory. Like _continueworktime and _age, it is
        /// numeric rather than a string.
        /// </summary>
        private Int32 _persontype;
        private String _worktitle;
        private String _nowworkspeciality;
        private String _evername;
        private String _nativeplace;
        private String _birthplace;
        private String _postalcode;
        private String _politiccode;
        private String _familycode;
        private String _ingredientcode;
        private DateTime _attendworkdate;
        private Int32 _continueworktime;
        private String _nation;
        private String _companytel;
        private String _hometel;
        private String _passport;
        private String _foriginname;
        private String _jobtitle;
        private Int32 _age;
        /// <summary>
        /// These Guid-typed attributes are read with GetGuidValue from the TradeSimilarity,
        /// PositionSimilarity and bloodtype columns. _remark2 is also a Guid, unlike _remark1.
        /// </summary>
        private Guid _tradesimilarity;
        private Guid _positionsimilarity;
        private Guid _bloodtype;
        private String _recommender;
        private String _number;
        private String _remark1;
        private Guid _remark2;
        private String _recommenderphone;
        private String _recommenderplace;
        private String _recommenderrelation;
        private String _fnowAbode;

        private String _fstature;
        private String _fweight;
        private String _fgetcptime;
        private String _ffileplace;
        private String _fmerit;
        private String _fhobby;
        private String _fapplyreason;
        private String _ffoodtypeid;
        private String _fpledge;
        private String _fotherapplypos;
        private String _fapplydate;
        private String _fbddate;
        /// <summary>
        /// Filled from the OriginPosition column and exposed through the OriginPosition property,
        /// not through a property named after the field.
        /// </summary>
        private String _fpositionname;

        /// <summary>
        /// Copied from the AllInfor column. UpdateAllInfor writes that column from a static call
        /// that takes the text as a parameter, not from this field.
        /// </summary>
        private String _allinfor;

        /// <summary>
        /// Loads the whole profile immediately, so constructing an instance costs one database
        /// query. It depends on the ID having a base-info row, because InitApplicant reads row 0
        /// without checking the count.
        /// </summary>
        public Applicant( Guid appid )
        {
            _applicantID = appid;

            InitApplicant();
        }

        /// <summary>
        /// Reads the first row returned by GetApplicantBaseInfo and ignores any further rows. Every
        /// field is assigned here, and this is the only place the field-backed properties get their
        /// loaded values; on the DataRow path they keep their language defaults.
        /// </summary>
        private void InitApplicant()
        {
            DataTable dt = ApplicantDB.GetApplicantBaseInfo( _applicantID );
            DataRow dataRow = dt.Rows[0];

            _appName = DbUtils.GetStringValue( dataRow["ApplicantName"] );
            _idCard = DbUtils.GetStringValue( dataRow["IDCardID"] );
            _tel = DbUtils.GetStringValue( dataRow["Mobile"] );
            _address = DbUtils.GetStringValue( dataRow["ContactAddress"] );
            _eMail = DbUtils.GetStringValue( dataRow["Email"] );
            _sex = DbUtils.GetStringValue( dataRow["SexType"] );
            _birthday = DbUtils.GetStringValue( dataRow["Birthday"] );
            _nationality = DbUtils.GetStringValue( dataRow["NationalityCode"] );
            _marrayStatus = DbUtils.GetStringValue( dataRow["MarriedStatusCode"] );
            _yearSalary = DbUtils.GetStringValue( dataRow["CurrentYearSalaryCode"] );
            _homePlace = DbUtils.GetStringValue( dataRow["HomePlaceCode"] );
            _workPeriod = DbUtils.GetStringValue( dataRow["WorkPeriodCode"] );
            _census = DbUtils.GetStringValue( dataRow["CensusCode"] );
            _healthStatus = DbUtils.GetStringValue( dataRow["HealthStatusCode"] );
            _channelid = DbUtils.GetStringValue( dataRow["ChannelID"] );
            _persontype = DbUtils.GetInt32Value( dataRow["PersonalCategory"] );
            // Replaces the ID handed to the constructor with the one stored in the row.
            _applicantID = DbUtils.GetGuidValue( dataRow["applicantid"] );
            _worktitle = DbUtils.GetStringValue( dataRow["OriginCPositionType"] );
            _nowworkspeciality = DbUtils.GetStringValue( dataRow["NowWorkSpeciality"] );
            _evername = DbUtils.GetStringValue( dataRow["EverName"] );
            _nativeplace = DbUtils.GetStringValue( dataRow["NativePlace"] );
            _birthplace = DbUtils.GetStringValue( dataRow["BirthPlace"] );
            _postalcode = DbUtils.GetStringValue( dataRow["PostalCode"] );
            _politiccode = DbUtils.GetStringValue( dataRow["PoliticsStatusCode"] );
            _familycode = DbUtils.GetStringValue( dataRow["FamilyOriginCode"] );
            _ingredientcode = DbUtils.GetStringValue( dataRow["PersonalIngredientCode"] );
            // AttendWorkDate is kept as a DateTime. Birthday and the F-prefixed date columns are
            // kept as strings.
            _attendworkdate = DbUtils.GetDateTimeValue( dataRow["AttendWorkDate"] );
            _continueworktime = DbUtils.GetInt32Value( dataRow["ContinueWorkTime"] );
            _nation = DbUtils.GetStringValue( dataRow["Nation"] );
            _companytel = DbUtils.GetStringValue( dataRow["OfficeTel"] );
            _hometel = DbUtils.GetStringValue( dataRow["HomeTel"] );
            _passport = DbUtils.GetStringValue( dataRow["PassportID"] );
            _foriginname = DbUtils.GetStringValue( dataRow["EnglishName"] );
            _jobtitle = DbUtils.GetStringValue( dataRow["OriginCPTitle"] );
            _age = DbUtils.GetInt32Value( dataRow["Age"] );
            _tradesimilarity = DbUtils.GetGuidValue( dataRow["TradeSimilarity"] );
            _positionsimilarity = DbUtils.GetGuidValue( dataRow["PositionSimilarity"] );
            _bloodtype = DbUtils.GetGuidValue( dataRow["bloodtype"] );
            _recommender = DbUtils.GetStringValue( dataRow["recommender"] );
            _number = DbUtils.GetStringValue( dataRow["UniqueNumber"] );
            _remark1 = DbUtils.GetStringValue( dataRow["remark1"] );
            _remark2 = DbUtils.GetGuidValue( dataRow["remark2"] );
            _recommenderphone = DbUtils.GetStringValue( dataRow["FRecommenderPhone"] );
            _recommenderplace = DbUtils.GetStringValue( dataRow["FRecommenderPlace"] );
            _recommenderrelation = DbUtils.GetStringValue( dataRow["FRecommenderRelation"] );
            _fnowAbode = DbUtils.GetStringValue( dataRow["FNowAbode"] );
            _fstature = DbUtils.GetStringValue( dataRow["FStature"] );
            _fweight = DbUtils.GetStringValue( dataRow["FWeight"] );
            _fgetcptime = DbUtils.GetStringValue( dataRow["FGetCPTime"] );
            _ffileplace = DbUtils.GetStringValue( dataRow["FFilePlace"] );
            _fmerit = DbUtils.GetStringValue( dataRow["FMerit"] );
            _fhobby = DbUtils.GetStringValue( dataRow["FHobby"] );
            _fapplyreason = DbUtils.GetStringValue( dataRow["FApplyReason"] );
            _ffoodtypeid = DbUtils.GetStringValue( dataRow["FFoodTypeID"] );
            _fpledge = DbUtils.GetStringValue( dataRow["FPledge"] );
            _fotherapplypos = DbUtils.GetStringValue( dataRow["FOtherApplyPos"] );
            _fapplydate = DbUtils.GetStringValue( dataRow["FApplyDate"] );
            _fbddate = DbUtils.GetStringValue( dataRow["FBDDate"] );
            _fpositionname = DbUtils.GetStringValue( dataRow["OriginPosition"] );
            _allinfor = DbUtils.GetStringValue( dataRow["AllInfor"] );
        }

        /// <summary>
        /// Inserts a new applicant from a positional field array and returns the Guid that
        /// ApplicantDBUpdate.AddApplicant produces. The array layout and the meaning of persontype
        /// are defined there, not here.
        /// </summary>
        public static Guid AddApplicant( object[] fields, Int32 persontype )
        {
            Guid applicantid;
            ApplicantDBUpdate apd = new ApplicantDBUpdate() ;
            applicantid = apd.AddApplicant( fields, persontype );
            // Dispose runs only after the call returns normally, and each helper in this class
            // follows the same create, call, dispose sequence with its own instance.
            apd.Dispose();

            return applicantid;
        }
        public static void GetApplicantList()
        {
        }

        /// <summary>
        /// Both overloads return the applicant's position rows from ApplicantDB. iscommon is passed
        /// through unchanged, and the second overload also narrows the rows by positionID.
        /// </summary>
        public static DataTable GetApplicantPos( string applicantid, Int32 iscommon )
        {
            DataTable dt = ApplicantDB.GetApplicantPos( applicantid, iscommon );
            return dt;
        }
        public static DataTable GetApplicantPos( string applicantid, Int32 iscommon,string positionID )
        {
            DataTable dt = ApplicantDB.GetApplicantPos( applicantid, iscommon ,positionID);
            return dt;
        }
        /// <summary>
        /// Adds interview records for the applicant, one set of positions, a status, an apply date
        /// and an activity, in a single ApplicantDBUpdate call. How positionids is expanded into
        /// rows is decided there.
        /// </summary>
        public static void AddApplicantToInterview( string applicantid,string[] positionids, Int32 status, string applydate,string activityid )
        {
            
            ApplicantDBUpdate apd = new ApplicantDBUpdate();
            apd.AddApplicantToInterview( applicantid, positionids, status, applydate, activityid );
            apd.Dispose();
        }
        /// <summary>
        /// Moves the listed positions for the applicant to the given phase through
        /// ApplicantDBUpdate. The phase values are interpreted by that call.
        /// </summary>
        public static void AddApplicantToHighType( string applicantid,string[] positionids,Int32 phase )
        {
            ApplicantDBUpdate apd = new ApplicantDBUpdate();
            apd.AddApplicantToHighType( applicantid, positionids, phase );
            apd.Dispose();
        }
       
        /// <summary>
        /// Persists a positional field array for the applicant. This, not the instance property
        /// setters, is what changes the stored profile.
        /// </summary>
        public static void Update( Guid apid, object[] field )
        {
            ApplicantDBUpdate apd = new ApplicantDBUpdate();
            apd.UpdateApplicantInfo( apid, field );
            apd.Dispose();
        }

       
        /// <summary>
        /// Returns ApplicantDB.IsHigh's answer directly; the initial false is always replaced by
        /// it.
        /// </summary>
        public static bool IsHigh( string applicantid )
        {
            bool isHigh = false;
            isHigh = ApplicantDB.IsHigh( applicantid );
            return isHigh;
        }
        /// <summary>
        /// Deletes the applicant through ApplicantDBUpdate. Nothing here checks interview activity
        /// first, whereas IsHasOperation and IsHasOperationMult report it.
        /// </summary>
        public static void DeleteApplicant( string applicantid )
        {
            ApplicantDBUpdate apd = new ApplicantDBUpdate();
            apd.DeleteApplicant( applicantid );
            apd.Dispose();
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal; for example,
        /// O'Neil becomes O''Neil. Null passes through as null, which string concatenation then
        /// turns into an empty literal ''.
        /// </summary>
        private static string EscapeSqlLiteral( string value )
        {
            return value == null ? null : value.Replace( "'", "''" );
        }

        /// <summary>
        /// True when rec_interview holds at least one row for the applicant whose status is
        /// anything but '0'. Example: statuses {0} give false, and statuses {0, 3} give true.
        /// </summary>
        public static bool IsHasOperation( string applicantid )
        {
            string strSql;
            bool hasOperation = false;
            DbInfo dbinfo = new DbInfo();
            strSql = "select * from rec_interview where applicantid='" + EscapeSqlLiteral( applicantid ) + "' and status !='0'";
            DataTable dt;
            dbinfo.RunSelectCommand( strSql, out dt );
            if ( dt.Rows.Count > 0 )
            {
                hasOperation = true;
            }
            return hasOperation;
        }

        /// <summary>
        /// Counts REC_BaseInfo rows with this UniqueNumber. count(*) always yields exactly one row,
        /// so row 0 exists even when nothing matches, and the method then returns false.
        /// </summary>
        public static bool IsExistUniqueCode( string code )
        {
            DataTable dtData;
            string strSql = "select count(*) from REC_BaseInfo where UniqueNumber ='" + EscapeSqlLiteral( code ) + "'";
            DbUtils.RunSelectCommand( strSql, out dtData );
            return Int32.Parse( dtData.Rows[0][0].ToString() ) > 0;
        }

        /// <summary>
        /// Same test as IsHasOperation, but statuses 5, 8 and 12 also do not count. Example: rows
        /// with statuses 0 and 5 give false here but true from IsHasOperation.
        /// </summary>
        public static bool IsHasOperationMult( string applicantid )
        {
            string strSql;
            bool hasOperation = false;
            DbInfo dbinfo = new DbInfo();
            strSql = "select * from rec_interview where applicantid='" + EscapeSqlLiteral( applicantid ) + "' and status !='0'"
                     + "and status!='5' and status!='8' and status!='12'";
            DataTable dt;
            dbinfo.RunSelectCommand( strSql, out dt );
            if ( dt.Rows.Count > 0 )
            {
                hasOperation = true;
            }
            return hasOperation;
        }

        /// <summary>
        /// Saves the applicant's job-intention data as a positional array. ApplicantGetJobWill
        /// reads it back as a DataTable, again through a short-lived ApplicantDBUpdate.
        /// </summary>
        public static void ApplicantSaveJobWill( string applicantid, Object[] fields )
        {
            ApplicantDBUpdate applicantDb = new ApplicantDBUpdate();
            applicantDb.ApplicantSaveJobWill( applicantid, fields );
            applicantDb.Dispose();
        }
        public static DataTable ApplicantGetJobWill( string applicantid )
        {
            ApplicantDBUpdate applicantDb = new ApplicantDBUpdate();
            DataTable dt = applicantDb.ApplicantGetJobWill( applicantid );
            applicantDb.Dispose();
            return dt;
        }
        /// <summary>
        /// Performs the applicant's transition through ApplicantDBUpdate.Applicant2High in one
        /// call. No local check or state change happens here.
        /// </summary>
        public static void Applicant2High( string applicantid )
        {
            ApplicantDBUpdate applicantDb = new ApplicantDBUpdate();
            applicantDb.Applicant2High( applicantid );
            applicantDb.Dispose();
        }

        /// <summary>
        /// Wraps an already-loaded row without copying its columns. Only ID and Name read from it,
        /// so every field-backed property keeps its default on this path: null, zero, Guid.Empty or
        /// DateTime.MinValue.
        /// </summary>
        public Applicant( DataRow dataRow )
        {
            if ( dataRow == null )
            {
                throw new ArgumentNullException();
            }
            _rowCache = dataRow;
        }

        /// <summary>
        /// Existence check delegated to ApplicantDBUpdate. The result is captured before Dispose so
        /// the instance can be released first.
        /// </summary>
        public static bool IsApplicantExist( string applicantId )
        {
            ApplicantDBUpdate applicantDb = new ApplicantDBUpdate();
            bool result = applicantDb.IsApplicantExist( applicantId );
            applicantDb.Dispose();
            return result;
        }
        /// <summary>
        /// Returns the phasetypeid of the first REC_TRM_PositionPhase row for the applicant as
        /// text, or an empty string when there is none. The query has no ORDER BY, so with several
        /// rows the database decides which one comes first.
        /// </summary>
        public static string HighGetPhase(string applicantid)
        {
            string sql = "select phasetypeid from REC_TRM_PositionPhase where applicantid='" + EscapeSqlLiteral( applicantid ) + "'";
            DataTable dt;
            DbUtils.RunSelectCommand( sql, out dt );
            if ( dt.Rows.Count>0 )
            {
                return dt.Rows[0]["phasetypeid"].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves the speciality code to its name through CodeClass before storing. The education
        /// summary therefore holds the readable name, while school and diplomacode are passed on as
        /// given.
        /// </summary>
        public static void UpdateEducourseFileds( string school, string diplomacode, string speciality, string applicantid )
        {
            string specialityname = CodeClass.GetSpecialityNameByCode( speciality );
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateEducourseField( school, diplomacode, specialityname, applicantid );
            db.Dispose();
        }
        /// <summary>
        /// Returns at most one rec_app_educourse row, the one with the largest diplomacode.
        /// applicantid must be GUID text, because new Guid throws a FormatException otherwise.
        /// </summary>
        public static DataTable GetHighDiploma( string applicantid )
        {
            string sql = "select top 1 * from rec_app_educourse where applicantid=? order by diplomacode desc";
            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[1];
            paras[0] = DbUtils.MakeGuidInParam( "@applicantid", new Guid( applicantid ) );
            DbUtils.RunSelectCommand( sql, out dt, paras );
            return dt;
        }

        /// <summary>
        /// Looks up the code whose description equals diplomaName and parses the first column to
        /// Int32; for example, a matching Code of 4 returns 4. No match returns 0, so 0 means not
        /// found to callers such as UpdateMainDiplomaId.
        /// </summary>
        public static Int32 GetMainDiplomaId( string diplomaName )
        {
            string sql = "select Code from REC_Code_Diploma where description = ?";
            DataTable dt;
            IDbDataParameter[] paras = new IDbDataParameter[1];
            paras[0] = DbUtils.MakeNVarCharInParam( "", diplomaName, 100 );
            DbUtils.RunSelectCommand( sql, out dt, paras );
            if ( dt.Rows.Count>0 )
            {
                return Int32.Parse( dt.Rows[0][0].ToString() );
            }
            return 0;
        }

        /// <summary>
        /// Like the other Update*Field helpers below, this stores a prepared text for one section
        /// of the applicant's record. It uses its own ApplicantDBUpdate instance.
        /// </summary>
        public static void UpdateCertificateField( string certificate, string applicantid )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateCertificateField( certificate, applicantid );
            db.Dispose();
        }

        public static void UpdateLanguageField( string language, string applicantid )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateLanguageAbilityField( language, applicantid );
            db.Dispose();
        }
        /// <summary>
        /// Stores the given DateTime as the applicant's connect date, keyed by Guid rather than by
        /// string ID.
        /// </summary>
        public static void UpdateConnectDate( Guid applicantId, DateTime connectDate )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateConnectDate( applicantId, connectDate );
            db.Dispose();
        }
        /// <summary>
        /// Stores a diploma code, such as the value GetMainDiplomaId returns, as the applicant's
        /// main diploma. A 0 from a failed lookup is written unchanged.
        /// </summary>
        public static void UpdateMainDiplomaId( Guid applicantId, Int32 mainDiplomaCode )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateMainDiplomaId( applicantId, mainDiplomaCode );
            db.Dispose();
        }

        public static void UpdateProjectField( string project, string applicantid )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateProjectField( project, applicantid );
            db.Dispose();
        }
        public static void UpdateSkillField( string skill, string applicantid )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateSkillField( skill, applicantid );
            db.Dispose();
        }
        public static void UpdateTrainingField( string training, string applicantid )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateTrainingField( training, applicantid );
            db.Dispose();
        }
        /// <summary>
        /// This overload stores a single education text. UpdateEducourseFileds instead passes
        /// school, diploma and a resolved speciality name separately.
        /// </summary>
        public static void UpdateEducourseField( string edustr, string applicantid )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateEducourseField( edustr, applicantid );
            db.Dispose();
        }
        public static void UpdateWorkCourseField( string workcourse, string applicantid )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateWorkCourseField( workcourse, applicantid );
            db.Dispose();
        }

        /// <summary>
        /// Checks whether a UniqueNumber is already taken by another applicant. An empty number
        /// returns false without a query. A non-empty applicantid excludes that applicant's own
        /// row, so re-saving a record is not a clash. Example: if 'A01' is held only by applicant
        /// X, the result is false when applicantid is X, and true when applicantid is empty or
        /// another ID.
        /// </summary>
        public static bool IsExistNumber( string number, string applicantid )
        {
            // Only the empty string is short-circuited. A null number reaches the query as an
            // empty literal through EscapeSqlLiteral and concatenation.
            if ( number != "" )
            {
                string strSql;
                DataTable dt;
                // The edit path: applicantid names the record being saved, and its own
                // UniqueNumber must not count against it.
                if ( applicantid != "" )
                {
                    strSql = "select applicantid from rec_baseinfo where UniqueNumber='" + EscapeSqlLiteral( number ) + "'" +
                                 " and applicantid<>'" + EscapeSqlLiteral( applicantid ) + "'";
                    DbUtils.RunSelectCommand( strSql, out dt );
                    if ( dt.Rows.Count > 0 )
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    // The new-record path: any row with this number counts as taken.
                    strSql = "select applicantid from rec_baseinfo where UniqueNumber='" + EscapeSqlLiteral( number ) + "'";
                    DbUtils.RunSelectCommand( strSql, out dt );
                    if ( dt.Rows.Count > 0 )
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Stores the combined text column that InitApplicant loads into _allinfor and that
        /// GetApplicantList returns as AllInfor.
        /// </summary>
        public static void UpdateAllInfor( string allInforText, Guid applicantid )
        {
            ApplicantDBUpdate db = new ApplicantDBUpdate();
            db.UpdateAllInfor(allInforText, applicantid);
            db.Dispose();
        }

        /// <summary>
        /// 取职位申请多个状态多个职位的人才列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetApplicantMultiTable()
        {
            // Returns ApplicantDB's list unchanged. It takes no range or status, unlike
            // GetApplicantList(string[], string), which builds its own filtered query.
            return ApplicantDB.GetApplicantMultiTableDB();
        }
        /// <summary>
        /// 取职位申请多个状态多个职位的人才列表
        /// </summary>
        /// <param name="rangs">转化后的选择范围</param>
        /// <param name="status">状态</param>
        /// <returns></returns>
        public static DataTable GetApplicantList( string[] rangs, string status )
        {
            DataTable dtData;

            // Builds an OR of prefix matches on the unit code. For example, rangs {"01","0203"}
            // give H.Code like '01%' OR H.Code like '0203%'. An empty array leaves rangStr empty,
            // and no unit filter is added.
            string rangStr = "";
            foreach ( string rang in rangs )
            {
                if ( rangStr == "" )
                {
                    // The first prefix starts the list without a leading OR; each later prefix is
                    // appended with one.
                    rangStr = "H.Code like '" + EscapeSqlLiteral( rang ) + "%'";
                }
                else
                {
                    rangStr += " OR H.Code like '" + EscapeSqlLiteral( rang ) + "%'";
                }
            }
            // status is bound to the single ? placeholder, so paras must hold exactly one
            // parameter for as long as statusStr contains that placeholder.
            string statusStr = " B.Status = ?";
            IDbDataParameter[] paras = new IDbDataParameter[] { DbUtils.MakeNVarCharInParam( "", status, 50 ) };
            // Status "1" is widened to 1 or 13 using literals. paras is emptied because the
            // placeholder is gone, which keeps the parameter count equal to the placeholder count.
            if ( status == "1" )
            {
                statusStr = " (B.Status = 1 OR B.Status = 13)";
                paras = new IDbDataParameter[0];
            }
            // The parentheses stop the OR list from escaping the AND with the status test; without
            // them, any prefix match would bypass the status filter.
            if ( rangStr != "" )
            {
                statusStr = statusStr + " AND (" + rangStr + ") ";
            }

            // Each row is one interview record joined to its applicant, position, unit and status
            // description. Only positions with IsDelete = 0 and units with StatusID = 1 appear.
            // Status 12 is always excluded, so asking for status "12" returns no rows.
            string strSql = @"SELECT A.ApplicantID,A.FConnectDate, B.ID AS InterviewID, P.Description AS AppStatus, B.Status,     
								A.ApplicantName, A.CreateDate, A.IdentityTypeCode,A.IDCardID,A.PassportID,     
								F.Name AS PositionName, F.ID AS PositionID,F.Code AS PositionCode, 
								H.FullName AS UnitFullName, H.Name as UnitName,H.ID AS UnitID,H.Code AS UnitCode,     
								B.ApplicantDate AS ApplyDate, B.ToPositionDate, B.StartDate,     
								B.CloseDate, A.TradeSimilarity, A.PositionSimilarity, B.PenScore AS Score,     
								B.InterviewScore,B.ViewTime,B.ViewPlace,A.AllInfor    
							FROM REC_BaseInfo A 
							INNER JOIN REC_InterView B ON A.ApplicantID = B.ApplicantID 
							INNER JOIN ORG_Position F ON B.PositionID = F.ID AND F.IsDelete = 0 
							INNER JOIN  ORG_Unit H ON F.UnitID = H.ID AND H.StatusID = 1   
							INNER JOIN  REC_Code_InterviewStatus P ON B.Status = P.Code    
							WHERE B.Status <> 12 AND " + statusStr;

            // paras is either the one status parameter or empty, matching whichever statusStr was
            // chosen above.
            DbUtils.RunSelectCommand( strSql, out dtData, paras );
            return dtData;
        }

        /// <summary>
        /// Read from _rowCache, so it is meaningful only for objects built from a DataRow, as
        /// GetApplicant returns. ApplicantID is the field-backed counterpart for the Guid
        /// constructor.
        /// </summary>
        public Guid ID
        {
            get
            {
                return DbUtils.GetGuidValue( this._rowCache["ApplicantID"] );
            }
        }
        /// <summary>
        /// Read-only. Its value comes only from InitApplicant, so it stays 0 on the DataRow path.
        /// </summary>
        public Int32 PersonalCategory
        {
            get
            {
                return this._persontype;
            }
        }
        /// <summary>
        /// Like ID, this reads ApplicantName from the cached row. AppName is the field that the
        /// Guid constructor fills from the same column.
        /// </summary>
        public string Name
        {
            get
            {
                return DbUtils.GetStringValue( this._rowCache["ApplicantName"] );
            }
        }
        /// <summary>
        /// The setter changes only the field. It neither reloads the profile nor affects ID, which
        /// reads the cached row.
        /// </summary>
        public Guid ApplicantID
        {
            get
            {
                return this._applicantID;
            }
            set
            {
                this._applicantID = value;
            }
        }
        /// <summary>
        /// Backed by _channelid, loaded from the ChannelID column.
        /// </summary>
        public String ReqChannelID
        {
            get
            {
                return this._channelid;
            }
            set
            {
                this._channelid = value;
            }
        }
        public String AppName
        {
            get
            {
                return this._appName;
            }
            set
            {
                this._appName = value;
            }
        }
        public String IDCard
        {
            get
            {
                return this._idCard;
            }
            set
            {
                this._idCard = value;
            }
        }
        /// <summary>
        /// Holds the Mobile column. Office and home numbers are CompanyTel and HomeTel.
        /// </summary>
        public String Tel
        {
            get
            {
                return this._tel;
            }
            set
            {
                this._tel = value;
            }
        }
        public String Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
            }
        }
        public String EMail
        {
            get
            {
                return this._eMail;
            }
            set
            {
                this._eMail = value;
            }
        }
        public String Sex
        {
            get
            {
                return this._sex;
            }
            set
            {
                this._sex = value;
            }
        }
        public String Birthday
        {
            get
            {
                return this._birthday;
            }
            set
            {
                this._birthday = value;
            }
        }
        public String Nationality
        {
            get
            {
                return this._nationality;
            }
            set
            {
                this._nationality = value;
            }
        }
        /// <summary>
        /// Backed by _marrayStatus, loaded from MarriedStatusCode.
        /// </summary>
        public String Marray
        {
            get
            {
                return this._marrayStatus;
            }
            set
            {
                this._marrayStatus = value;
            }
        }
        public String YearSalary
        {
            get
            {
                return this._yearSalary;
            }
            set
            {
                this._yearSalary = value;
            }
        }
        public String HomePlace
        {
            get
            {
                return this._homePlace;
            }
            set
            {
                this._homePlace = value;
            }
        }

        public String FNowAbode
        {
            get
            {
                return this._fnowAbode;
            }
            set
            {
                this._fnowAbode = value;
            }
        }


        public String WorkPeriod
        {
            get
            {
                return this._workPeriod;
            }
            set
            {
                this._workPeriod = value;
            }
        }
        public String Census
        {
            get
            {
                return this._census;
            }
            set
            {
                this._census = value;
            }
        }
        public String Health
        {
            get
            {
                return this._healthStatus;
            }
            set
            {
                this._healthStatus = value;
            }
        }
        /// <summary>
        /// Loaded from OriginCPositionType, whereas JobTitle comes from OriginCPTitle.
        /// </summary>
        public String WorkTitle
        {
            get
            {
                return this._worktitle;
            }
            set
            {
                this._worktitle = value;
            }
        }
        public String NowWorkSpeciality
        {
            get
            {
                return this._nowworkspeciality;
            }
            set
            {
                this._nowworkspeciality = value;
            }
        }
        public String EverName
        {
            get
            {
                return this._evername;
            }
            set
            {
                this._evername = value;
            }
        }
        public String NativePlace
        {
            get
            {
                return this._nativeplace;
            }
            set
            {
                this._nativeplace = value;
            }
        }
        public String BirthPlace
        {
            get
            {
                return this._birthplace;
            }
            set
            {
                this._birthplace = value;
            }
        }
        public String PostCode
        {
            get
            {
                return this._postalcode;
            }
            set
            {
                this._postalcode = value;
            }
        }
        public String PoliticCode
        {
            get
            {
                return this._politiccode;
            }
            set
            {
                this._politiccode = value;
            }
        }
        public String FamilyCode
        {
            get
            {
                return this._familycode;
            }
            set
            {
                this._familycode = value;
            }
        }
        public String IngredientCode
        {
            get
            {
                return this._ingredientcode;
            }
            set
            {
                this._ingredientcode = value;
            }
        }
        /// <summary>
        /// The AttendWorkDate column as a DateTime; the other dates in this class are strings.
        /// </summary>
        public DateTime AttendWorkTime
        {
            get
            {
                return this._attendworkdate;
            }
            set
            {
                this._attendworkdate = value;
            }
        }
        public Int32 ContinueWorkTime
        {
            get
            {
                return this._continueworktime;
            }
            set
            {
                this._continueworktime = value;
            }
        }
        public String Nation
        {
            get
            {
                return this._nation;
            }
            set
            {
                this._nation = value;
            }
        }
        public String CompanyTel
        {
            get
            {
                return this._companytel;
            }
            set
            {
                this._companytel = value;
            }
        }
        public String HomeTel
        {
            get
            {
                return this._hometel;
            }
            set
            {
                this._hometel = value;
            }
        }
        public String Passport
        {
            get
            {
                return this._passport;
            }
            set
            {
                this._passport = value;
            }
        }
        /// <summary>
        /// Holds the EnglishName column.
        /// </summary>
        public String ForiginName
        {
            get
            {
                return this._foriginname;
            }
            set
            {
                this._foriginname = value;
            }
        }
        public String JobTitle
        {
            get
            {
                return this._jobtitle;
            }
            set
            {
                this._jobtitle = value;
            }
        }
        public Int32 Age
        {
            get
            {
                return this._age;
            }
            set
            {
                this._age = value;
            }
        }
        public Guid TradeSimilarity
        {
            get
            {
                return this._tradesimilarity;
            }
            set
            {
                this._tradesimilarity = value;
            }
        }
        public Guid PositionSimilarity
        {
            get
            {
                return this._positionsimilarity;
            }
            set
            {
                this._positionsimilarity = value;
            }
        }
        public Guid BloodType
        {
            get
            {
                return this._bloodtype;
            }
            set
            {
                this._bloodtype = value;
            }
        }
        public String Recommender
        {
            get
            {
                return this._recommender;
            }
            set
            {
                this._recommender = value;
            }
        }

        public String FRecommenderPhone
        {
            get
            {
                return this._recommenderphone;
            }
            set
            {
                this._recommenderphone = value;
            }
        }

        public String FRecommenderPlace
        {
            get
            {
                return this._recommenderplace;
            }
            set
            {
                this._recommenderplace = value;
            }
        }

        public String FRecommenderRelation
        {
            get
            {
                return this._recommenderrelation;
            }
            set
            {
                this._recommenderrelation = value;
            }
        }

        /// <summary>
        /// The UniqueNumber column, the same value that IsExistNumber and IsExistUniqueCode test
        /// for duplicates.
        /// </summary>
        public String Number
        {
            get
            {
                return this._number;
            }
            set
            {
                this._number = value;
            }
        }
        public String Remark1
        {
            get
            {
                return this._remark1;
            }
            set
            {
                this._remark1 = value;
            }
        }
        public Guid Remark2
        {
            get
            {
                return this._remark2;
            }
            set
            {
                this._remark2 = value;
            }
        }

        /// <summary>
        /// Backed by _fpositionname, which InitApplicant loads from the OriginPosition column.
        /// </summary>
        public string OriginPosition
        {
            get
            {
                return this._fpositionname;
            }
            set
            {
                this._fpositionname = value;
            }
        }

        public String FStature
        {
            get
            {
                return this._fstature;
            }
            set
            {
                this._fstature = value;
            }
        }

        public String FWeight
        {
            get
            {
                return this._fweight;
            }
            set
            {
                this._fweight = value;
            }
        }

        public String FGetCPTime
        {
            get
            {
                return this._fgetcptime;
            }
            set
            {
                this._fgetcptime = value;
            }
        }

        public String FFilePlace
        {
            get
            {
                return this._ffileplace;
            }
            set
            {
                this._ffileplace = value;
            }
        }

        public String FMerit
        {
            get
            {
                return this._fmerit;
            }
            set
            {
                this._fmerit = value;
            }
        }

        public String FHobby
        {
            get
            {
                return this._fhobby;
            }
            set
            {
                this._fhobby = value;
            }
        }

        public String FApplyReason
        {
            get
            {
                return this._fapplyreason;
            }
            set
            {
                this._fapplyreason = value;
            }
        }

        public String FFoodTypeID
        {
            get
            {
                return this._ffoodtypeid;
            }
            set
            {
                this._ffoodtypeid = value;
            }
        }

        public String FPledge
        {
            get
            {
                return this._fpledge;
            }
            set
            {
                this._fpledge = value;
            }
        }

        public String FOtherApplyPos
        {
            get
            {
                return this._fotherapplypos;
            }
            set
            {
                this._fotherapplypos = value;
            }
        }

        public String FApplyDate
        {
            get
            {
                return this._fapplydate;
            }
            set
            {
                this._fapplydate = value;
            }
        }

        public String FBDDate
        {
            get
            {
                return this._fbddate;
            }
            set
            {
                this._fbddate = value;
            }
        }

        /// <summary>
        /// In-memory copy only. Setting it does not call UpdateAllInfor.
        /// </summary>
        public String AllInfor
        {
            get
            {
                return this._allinfor;
            }
            set
            {
                this._allinfor = value;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when no main-info row exists. Otherwise the first row
        /// is wrapped without copying, so on the result only ID and Name are populated, not the
        /// field-backed properties.
        /// </summary>
        public static Applicant GetApplicant( Guid applicantId )
        {
            DataTable applicant = ApplicantDB.GetApplicantMainInfo( applicantId );

            if ( applicant.Rows.Count > 0 )
                return new Applicant( applicant.Rows[0] );
            else
                return null;
        }
        /// <summary>
        /// This and the following Get* helpers each return one ApplicantDB table for the applicant
        /// unchanged, with no caching or reshaping here.
        /// </summary>
        public static DataTable GetApplicantAllInfo( Guid applicantId )
        {

            return ApplicantDB.GetApplicantAllInfo( applicantId );
        }
        public static DataTable GetApplicantResumeInfo( Guid applicantId )
        {

            return ApplicantDB.GetApplicantResumeInfo( applicantId );
        }
        public static DataTable GetApplicantWorkCourse( Guid applicantId )
        {
            return ApplicantDB.GetApplicantWorkCourse( applicantId );
        }
        public static DataTable GetApplicantPrjExperience( Guid applicantId )
        {
            return ApplicantDB.GetApplicantPrjExperience( applicantId );
        }
        public static DataTable GetApplicantEduCourse( Guid applicantId )
        {
            return ApplicantDB.GetApplicantEduCourse( applicantId );
        }
        public static DataTable GetApplicantTrainingCourse( Guid applicantId )
        {
            return ApplicantDB.GetApplicantTrainingCourse( applicantId );
        }
        public static DataTable GetApplicantCertificates( Guid applicantId )
        {
            return ApplicantDB.GetApplicantCertificates( applicantId );
        }
        public static DataTable GetApplicantLanguageAbility( Guid applicantId )
        {
            return ApplicantDB.GetApplicantLanguageAbility( applicantId );
        }
        public static DataTable GetApplicantITSkills( Guid applicantId )
        {
            return ApplicantDB.GetApplicantITSkills( applicantId );
        }

        /// <summary>
        /// Position lookup by position name within a unit's full name. GetPosIdOut is the parallel
        /// ApplicantDB query with the same arguments.
        /// </summary>
        public static DataTable GetPosId( String fpositionname, string unitFullName )
        {
            return ApplicantDB.GetPosId( fpositionname, unitFullName );
        }

        public static DataTable GetPosIdOut( String fpositionname, string unitFullName )
        {
            return ApplicantDB.GetPosIdOut( fpositionname, unitFullName );
        }

        /// <summary>
        /// Maps a number to an applicant Guid through ApplicantDB; what it returns when nothing
        /// matches is decided there.
        /// </summary>
        public static Guid GetApplicantId( string number )
        {
            return ApplicantDB.GetApplicantId( number );
        }

        public static DataTable GetApplicantAttchInfo( Guid applicantId )
        {
            return ApplicantDB.GetApplicantAttchInfo( applicantId );
        }
        public static DataTable GetFamilyRelationInfo( Guid applicantId )
        {

            return ApplicantDB.GetFamilyRelationInfo( applicantId );
        }

        /// <summary>
        /// Reads through ApplicantDBUpdate rather than ApplicantDB. The empty DataTable created
        /// first is replaced by the returned table.
        /// </summary>
        public static DataTable GetInterViewInfo( Guid applicantId )
        {
            ApplicantDBUpdate applicantDb = new ApplicantDBUpdate();
            DataTable dt = new DataTable();
            dt = applicantDb.GetInterViewInfo( applicantId );
            applicantDb.Dispose();
            return dt;
        }

        /// 功能:简历附件加载
        /// <summary>
        /// 已知第一种方式：参数为按照横排排列
        /// 第二附件加载：参数为按照竖排排列
        /// 第三种附件方式：参数为同申请表中的附件
        /// </summary>
        /// <param name="applicantId">人才id</param>
        /// <param name="arrangeStyle">附件布局方式</param>
        /// <returns>附件文本</returns>
        public static string LoadResumeAccessory( Guid applicantId, string arrangeStyle, int itemCount )
        {
            TableFactory tableFactory = new TableFactory();

            // Fixed page and module IDs tell TableFactory which table to read; applicantId then
            // scopes the rows to one applicant.
            Guid fUsePageID = new Guid( "9b262e37-b055-4c74-8665-ba570919b5a9" );
            Guid fMainModuleID = new Guid( "2a1af9a3-a5fa-4485-894f-f2f222194222" );
            DataTable dataTable = tableFactory.GetTableData( fUsePageID, fMainModuleID, applicantId );
            DataRowCollection rowCollection = dataTable.Rows;
            int rowCollectionCount = rowCollection.Count;
            System.Text.StringBuilder linksHtml = new System.Text.StringBuilder( "" );
            string displayName = "";

            // Emits one link for each row from 0 to itemCount-1, then a single "more" link at
            // index itemCount, and stops. With 5 rows and itemCount 3 the output is three links
            // plus the more link. With 2 rows it is two links and no more link. itemCount 0 gives
            // only the more link, and a negative itemCount gives an empty string.
            for ( int i = 0; i < rowCollectionCount; i++ )
            {
                if ( i < itemCount )
                {
                    // Read on every pass because the horizontal case may shorten it before
                    // encoding.
                    displayName = rowCollection[i]["Name"].ToString();

                    linksHtml.Append( "<a id=\"" );
                    // The ID and the display name are HTML-encoded, but the localized title text
                    // from HRResource is appended as returned.
                    linksHtml.Append( HttpUtility.HtmlEncode( rowCollection[i]["ID"].ToString() ) );
                    linksHtml.Append( "\" onclick=\"hrefClick()\" title=\"" );
                    linksHtml.Append( HRResource.GetResource( "点击此处查看", "009004027155" ) );

                    // Only h/H and v/V are recognized. Any other value, including null, uses the
                    // default layout, which puts no separator between links.
                    switch ( arrangeStyle )
                    {
                        case "h":
                        case "H":
                            // Names over 20 characters are cut to 18 plus "...", so a 25-character
                            // name becomes 21 characters, while exactly 20 stays whole. Only the
                            // horizontal layout truncates.
                            if ( displayName.Length > 20 )
                            {
                                displayName = displayName.Substring( 0, 18 ) + "...";
                            }

                            linksHtml.Append( "\" style=\" CURSOR: hand; COLOR: #201B72; TEXT-DECORATION: underline\">" );
                            linksHtml.Append( HttpUtility.HtmlEncode( displayName ) );
                            // Two non-breaking spaces separate horizontal links, including after
                            // the last one.
                            linksHtml.Append( "</a>&nbsp;&nbsp;" );
                            break;
                        case "v":
                        case "V":
                            // The vertical layout adds the wrapline class and an icon before the
                            // name, and puts a line break after each link.
                            linksHtml.Append( "\" class=\"wrapline\" style=\" CURSOR: hand; COLOR: #0000FF; TEXT-DECORATION: underline\">" );
                            linksHtml.Append( "<IMG src=\"../images/menu_button.gif\" align=\"absMiddle\" border=\"0\" name=\"pic11\">" );
                            linksHtml.Append( HttpUtility.HtmlEncode( displayName ) );
                            linksHtml.Append( "</a><br>" );
                            break;
                        default:
                            linksHtml.Append( "\" style=\" CURSOR: hand; COLOR: #201B72; TEXT-DECORATION: underline\">" );
                            linksHtml.Append( HttpUtility.HtmlEncode( displayName ) );
                            linksHtml.Append( "</a>" );
                            break;
                    }
                }
                else if ( i == itemCount )
                {
                    // The more link calls getResumeAccessory() instead of hrefClick() and has no
                    // id. Its title uses single quotes, unlike the item links.
                    linksHtml.Append( "<a onclick=\"getResumeAccessory()\" title='" );
                    linksHtml.Append( HRResource.GetResource( "点击此处查看", "009004027155" ) );
                    linksHtml.Append( "' style=\"CURSOR: hand; COLOR: #201B72; TEXT-DECORATION: underline\">" );
                    linksHtml.Append( HRResource.GetResource( "更多", "009004027156" ) );
                    linksHtml.Append( ">></a>" );
                    // Ends the loop, so rows after index itemCount are never read.
                    break;
                }
            }

            // Returns the markup fragment as built; an empty table gives an empty string.
            return linksHtml.ToString();
        }






    }
}
