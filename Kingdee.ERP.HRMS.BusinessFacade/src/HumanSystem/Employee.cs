/*
 * Models one employee record held in private fields, and gathers the static helpers that read and
 * change employee data. The Guid and DataRow constructors fill the fields through
 * IntiEmployee(DataRow), which copies one HM_Employees row column by column. Most setters change
 * only those fields; PhotoName and IsChangeData write straight to the database. Properties such as
 * PrimaryPosition, OrganizationalUnit, Users and the relationship collections run a fresh query on
 * each read and store nothing. Static members either pass their arguments to EmployeeDB,
 * EmployeeDBInfo, EmployeeWorkInfoDB or EmployeeDBUpdate, or build SQL themselves, binding GUIDs
 * as parameters or quoting text through EscapeSqlValue and id lists through ToGuidInList.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Common;
using ADODB;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Data;
using Kingdee.K3.HR.Common.Log;





namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// Employee
    /// </summary>
    [Serializable]
    public class Employee
    {
        /// <summary>
        /// Key of the employee row. Guid.Empty marks an object not bound to a stored record. The
        /// static loaders that start from the parameterless constructor assign this field directly
        /// before calling IntiEmployee(DataRow). Every query property in the class filters on it,
        /// either directly or through ID.
        /// </summary>
        protected Guid m_emid;
        /// <summary>
        /// Assigned only by IntiEmployee(), that is, when the Guid constructor loads a record. The
        /// other construction paths leave it null, and the members below call EmployeeDB's static
        /// methods rather than this instance.
        /// </summary>
        EmployeeDB m_EmployeeDB;

        /// <summary>
        /// Backs NullObj. Set to true by the parameterless constructor, and by the Guid constructor
        /// when it is given Guid.Empty. No other member in the class changes it.
        /// </summary>
        bool m_newObj;
        /// <summary>
        /// Starts as an empty string so Name does not return null on an unloaded object. The other
        /// string fields start as null until a row is copied in.
        /// </summary>
        string m_name = "";
        string m_evername;
        int m_sex;
        string m_idcardid;
        string m_passport;
        string m_birthd;
        string m_natviep;
        string m_birthplace;
        string m_nationality;
        string m_tel;
        string m_addr;
        string m_postalcode;
        string m_email;
        string m_emailAccount;
        string m_emailPassword;
        string m_health;
        byte m_marrids;
        string m_familyo;
        string m_personali;
        string m_startwt;
        int m_continuewt;
        int m_workterm;
        int m_engagertype;
        int m_contracttype;
        string m_employmenttype;
        string m_noworkspeciality;
        string m_idcardaddress;
        string m_politicss;
        /// <summary>
        /// Raw byte form of the Status enum. The Status property converts in both directions, and a
        /// database null loads as 0.
        /// </summary>
        byte m_status;
        /// <summary>
        /// The loader stores 1 here when the column is null. An object that was never loaded keeps
        /// 0, which is none of the documented certificate classes.
        /// </summary>
        int m_uniqueCertificateClass;
        /// <summary>
        /// Parsed by the loader from the column's text. A null column gives 0, and so does text
        /// that decimal.Parse rejects.
        /// </summary>
        decimal m_height;
        string m_bloodType;
        string m_bankName;
        string m_bankAccountNum;
        string m_socialSecuityNum;
        string m_IDAddress;
        string m_code;
        string m_mobile;
        string m_ReInPosType;
        int m_processStatus;
        /// <summary>
        /// Written only when the ApplicantID column is non-null, so otherwise it stays Guid.Empty.
        /// </summary>
        Guid m_applicantid;
        string m_retirementDate;
        int m_itemID;
        /// <summary>
        /// Written only when FIsHREmp is non-null; otherwise it keeps this false default.
        /// </summary>
        bool m_isHREmp=false;
        /// <summary>
        /// Exposed through K3Number. It is loaded from the fnumber column only when that column is
        /// non-null, so it can stay null.
        /// </summary>
        string m_FNumber;


        /// <summary>
        /// 根据编号创建NullObj原型
        /// </summary>
        /// <param name="emid">编号</param>
        public Employee(Guid emid)
        {
            // A non-empty id loads the record at once through IntiEmployee(), which throws a
            // localized exception if no row is found. Guid.Empty skips the database and marks the
            // object as new, so NullObj returns true. Example: new Employee(Guid.Empty) runs no
            // query at all.
            m_emid = emid;
            if (!m_emid.Equals(Guid.Empty))
                IntiEmployee();
            else
                m_newObj = true;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Employee()
        {
            // Leaves every field at its default except m_name. The static loaders use this
            // constructor, then set m_emid and call IntiEmployee(DataRow) themselves.
            m_emid = Guid.Empty;
            m_newObj = true;
        }

        /// <summary>
        /// 构造职员
        /// </summary>
        /// <param name="dataRow">数据记录行</param>
        public Employee(System.Data.DataRow dataRow)
        {
            // EM_ID is read through ToString and parsed, so the column may hold a uniqueidentifier
            // or its text form. A DBNull value gives an empty string, and new Guid then throws
            // FormatException. m_newObj stays false, so NullObj reports an existing record.
            m_emid = new Guid(dataRow["EM_ID"].ToString());
            IntiEmployee(dataRow);
        }


        /// <summary>
        /// 是否是空对象
        /// </summary>
        public bool NullObj
        {
            // True for objects from the parameterless constructor or from new
            // Employee(Guid.Empty). False after the DataRow constructor, or after a Guid
            // constructor that loaded a row.
            get { return m_newObj; }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public Guid ID
        {
            // Assigning a new ID reloads nothing. Loaded fields such as Name and Code keep
            // describing the earlier record, while every property that queries by ID or m_emid
            // starts reading the new one.
            set { m_emid = value; }
            get { return m_emid; }
        }

        /// <summary>
        /// Height and the properties after it down to Mobile are plain in-memory accessors. When
        /// the columns are null, the loader fills the string ones with empty strings and Height
        /// with 0; setting them does not touch the database.
        /// </summary>
        public decimal Height
        {
            set { m_height = value; }
            get { return m_height; }
        }

        public string SocialSecurityNum
        {
            set { m_socialSecuityNum = value; }
            get { return m_socialSecuityNum; }
        }

        public string BloodType
        {
            set { m_bloodType = value; }
            get { return m_bloodType; }
        }

        public string BankName
        {
            set { m_bankName = value; }
            get { return m_bankName; }
        }

        public string BankAccountNum
        {
            set { m_bankAccountNum = value; }
            get { return m_bankAccountNum; }
        }

        public string IDAddress
        {
            set { m_IDAddress = value; }
            get { return m_IDAddress; }
        }

        public string Mobile
        {
            set { m_mobile = value; }
            get { return m_mobile; }
        }

        /// <summary>
        /// 获取关联的系统用户编号
        /// </summary>
        public Guid[] userIDs
        {
            get
            {
                // Runs the lookup on every read. The array comes straight from
                // EmployeeDB.GetUserIDbyEmpid and is not kept.
                return EmployeeDB.GetUserIDbyEmpid(ID);
            }
        }

        /// <summary>
        /// 获取关联的第一个系统用户编号
        /// </summary>
        public Guid userID
        {
            get
            {
                // A null or empty lookup result maps to Guid.Empty, so callers test for Guid.Empty
                // rather than null. With several linked users, the first element of the lookup
                // result is returned.
                Guid[] ids = EmployeeDB.GetUserIDbyEmpid(ID);
                if (ids == null || ids.Length == 0) return Guid.Empty;
                return ids[0];
            }
        }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// 英文姓名
        /// </summary>
        public string EnglishName
        {
            get
            {
                DataTable dt;
                // Read from HM_EmployeesAddInfo on every access rather than from a loaded field.
                // No row gives an empty string, and a DBNull FEnglishName also gives an empty
                // string through ToString.
                string sql = "select FEnglishName FROM HM_EmployeesAddInfo Where Em_ID = ?";
                DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", ID) });
                if (dt.Rows.Count > 0)
                {
                    return dt.Rows[0]["FEnglishName"].ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName
        {
            get
            {
                DataTable dt;
                // Same pattern as EnglishName, against the FNickName column: one query per read,
                // and an empty string when the row or the value is missing.
                string sql = "select FNickName FROM HM_EmployeesAddInfo Where Em_ID = ?";
                DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", ID) });
                if (dt.Rows.Count > 0)
                {
                    return dt.Rows[0]["FNickName"].ToString();
                }
                else
                {
                    return "";
                }
              
            }
        }

        /// <summary>
        /// 职员编号
        /// </summary>
        public string Code
        {
            // Read-only here; only IntiEmployee(DataRow) fills it, from the Code column. The
            // stored code is changed through the static UpdateEmpFixInfo, which does not refresh
            // this field.
            get { return m_code; }
        }

        /// <summary>
        /// 曾用名
        /// </summary>
        public string EverName
        {
            set { m_evername = value; }
            get { return m_evername; }
        }

        /// <summary>
        /// 性别 1. 男 2.女
        /// </summary>
        public int Sex
        {
            // The loader writes 0 when the Sex column is null, a value outside the documented 1
            // and 2.
            set { m_sex = value; }
            get { return m_sex; }
        }

        /// <summary>
        /// 身份证号码
        /// </summary>
        public string IDCardID
        {
            set { m_idcardid = value; }
            get { return m_idcardid; }
        }

        /// <summary>
        /// 护照号码
        /// </summary>
        public string Passport
        {
            set { m_passport = value; }
            get { return m_passport; }
        }

        /// <summary>
        /// 出生年月
        /// </summary>
        public string Birthday
        {
            // Kept as text. Age parses it with DateTime.TryParse under the current culture, so
            // text that culture cannot read makes Age return 0.
            set { m_birthd = value; }
            get { return m_birthd; }
        }

        /// <summary>
        /// 籍贯
        /// </summary>
        public string NativePlace
        {
            set { m_natviep = value; }
            get { return m_natviep; }
        }

        /// <summary>
        /// 出生地
        /// </summary>
        public string BirthPlace
        {
            set { m_birthplace = value; }
            get { return m_birthplace; }
        }

        /// <summary>
        /// 民族
        /// </summary>
        public string Nationality
        {
            set { m_nationality = value; }
            get { return m_nationality; }
        }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string Telphone
        {
            set { m_tel = value; }
            get { return m_tel; }
        }

        /// <summary>
        /// 家庭住址
        /// </summary>
        public string Address
        {
            set { m_addr = value; }
            get { return m_addr; }
        }

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string Postalcode
        {
            set { m_postalcode = value; }
            get { return m_postalcode; }
        }

        /// <summary>
        /// 电子信箱
        /// </summary>
        public string EMail
        {
            set { m_email = value; }
            get { return m_email; }
        }

        /// <summary>
        /// Loaded from the FSmtpAccount column. A null column becomes an empty string rather than
        /// null.
        /// </summary>
        public string EMmailAccount
        {
            set { m_emailAccount = value; }
            get { return m_emailAccount; }
        }


        /// <summary>
        /// Loaded from FSmtpPassword, with the same null-to-empty rule as EMmailAccount.
        /// </summary>
        public string EMailPassword
        {
            set { m_emailPassword = value; }
            get { return m_emailPassword; }
        }


        /// <summary>
        /// 健康状况
        /// </summary>
        public string Health
        {
            set { m_health = value; }
            get { return m_health; }
        }

        /// <summary>
        /// 婚姻状况
        /// </summary>
        public byte MarriedStatus
        {
            // The loader unboxes this from the MarriedStatus column as a byte and stores 0 when
            // the column is null.
            set { m_marrids = value; }
            get { return m_marrids; }
        }

        /// <summary>
        /// 家庭出身
        /// </summary>
        public string FamilyOrigin
        {
            set { m_familyo = value; }
            get { return m_familyo; }
        }

        /// <summary>
        /// 个人成份
        /// </summary>
        public string PersonalIngredient
        {
            set { m_personali = value; }
            get { return m_personali; }
        }

        /// <summary>
        /// 参加工作时间
        /// </summary>
        public string StartWordTime
        {
            set { m_startwt = value; }
            get { return m_startwt; }
        }

        /// <summary>
        /// 连续工龄
        /// </summary>
        public int ContinueWorkTime
        {
            // Declared as int, but the loader unboxes the column as a byte, so loaded values lie
            // between 0 and 255; WorkTerm follows the same rule.
            set { m_continuewt = value; }
            get { return m_continuewt; }
        }

        /// <summary>
        /// 工龄
        /// </summary>
        public int WorkTerm
        {
            set { m_workterm = value; }
            get { return m_workterm; }
        }

        /// <summary>
        /// 用工类别 1.计划内用工 2.计划外用工
        /// </summary>
        public string EmploymentType
        {
            set { m_employmenttype = value; }
            get { return m_employmenttype; }
        }

        /// <summary>
        /// 现从事专业
        /// </summary>
        public string NowWorkSpeciality
        {
            set { m_noworkspeciality = value; }
            get { return m_noworkspeciality; }
        }

        /// <summary>
        /// 身份证地址
        /// </summary>
        public string IDCardAddress
        {
            set { m_idcardaddress = value; }
            get { return m_idcardaddress; }
        }

        /// <summary>
        /// 政治面貌
        /// </summary>
        public string PoliticsStatus
        {
            set { m_politicss = value; }
            get { return m_politicss; }
        }

        /// <summary>
        /// 职员状态
        /// </summary>
        public Status Status
        {
            // The setter narrows the enum to a byte. The getter uses Enum.ToObject, which accepts
            // numbers that have no matching member. Such a value's ToString is its digits, so
            // OrgUnitName and OrganizationalUnit take their non-"Accession" branch for it.
            set { m_status = (byte)value; }
            get { return (Status)Enum.ToObject(typeof(Status), m_status); }
        }

        /// <summary>
        /// 是否存在启动离职流程的在职人员，离职流程未生效
        /// </summary>
        public bool IsStartOutCompanyFlow
        {
            get
            {
                // Each read builds a new EmployeeDBInfo and queries by m_emid; the answer is not
                // kept.
                EmployeeDBInfo info = new EmployeeDBInfo();
                return info.InDimissionPersons(m_emid);
            }

        }

        /// <summary>
        /// 是否存在启动调动流程的在职人员，调动流程未生效
        /// </summary>
        public bool IsStartRedployFlow
        {
            get
            {
                // Same per-read pattern as IsStartOutCompanyFlow, through InRedployPersons.
                EmployeeDBInfo info = new EmployeeDBInfo();
                return info.InRedployPersons(m_emid);
            }

        }

        /// <summary>
        /// 是否存在启动到期离职流程的在职人员，到期离职流程未生效
        /// </summary>
        public bool IsStartInDueFlow
        {
            get
            {
                // Same per-read pattern, through IsInduePersons.
                EmployeeDBInfo info = new EmployeeDBInfo();
                return info.IsInduePersons(m_emid);
            }

        }

        /// <summary>
        /// 年龄
        /// </summary>
        public byte Age
        {
            get
            {
                DateTime birthDate;
                // Missing or unparsable Birthday text yields 0 instead of an exception.
                if (!DateTime.TryParse(Birthday, out birthDate)) return 0;
                // Subtracting calendar years counts one too many while this year's birthday is
                // still ahead, and the next line corrects that. Example: someone born in mid-June,
                // read in early March 24 calendar years later, gets a difference of 24. The birth
                // date is later than today moved back 24 years, so the result is 23.
                int age = DateTime.Today.Year - birthDate.Year;
                if (birthDate.Date > DateTime.Today.AddYears(-age)) age--;
                return (byte)age;
            }
        }

        /// <summary>
        /// 学历
        /// </summary>
        public string MainDegree
        {
            // Calls GetEmpDiploma on every read, which runs one scalar query each time.
            get { return GetEmpDiploma(); }
        }

        /// <summary>
        /// 修改职员状态 
        /// </summary>
        /// <param name="emid">职员编号</param>
        /// <param name="status">状态</param>
        public static void UpdateStatus(Guid emid, Status status)
        {
            // Writes the status straight to the database through EmployeeDB.UpdateStatusDB. No
            // Employee in memory is updated, so a loaded object keeps reporting its old Status
            // until it is loaded again.
            byte state = (byte)status;
            EmployeeDB.UpdateStatusDB(emid, state);

        }

        /// <summary>
        /// 获取关联的社会关系
        /// </summary>
        public RelationInstanceCollection Relations
        {
            get
            {
                // Hands the query result and this employee to RelationInstanceCollection. A new
                // collection is built on every read.
                DataTable table = RelationDB.GetRelationInstances(this.ID);
                return new RelationInstanceCollection(table, this);
            }
        }
        /// <summary>
        /// 获取关联的直属上级
        /// </summary>
        public EmployeeCollection Rel_Higherup
        {
            get
            {
                // Returns an empty collection, not null, when there is no primary position or when
                // that position has no higher-up, so callers can iterate without a null check.
                EmployeeCollection answer = new EmployeeCollection();
                // Each use of PrimaryPosition runs its own lookup and builds a new Position. This
                // getter reads it up to three times.
                if (this.PrimaryPosition == null) return answer;

                if (this.PrimaryPosition.HigherUp == null) return answer;
                // The result is the owner list of the superior position as that Position returns
                // it, so several employees come back when that post is held by more than one
                // person.
                return this.PrimaryPosition.HigherUp.Owners;
            }
        }

        /// <summary>
        /// 获取关联的下属
        /// </summary>
        public EmployeeCollection Rel_Underling
        {
            get
            {
                // Returns an empty collection when there is no primary position. Otherwise it
                // gathers the owners of each position directly below the primary one, one level
                // deep only.
                EmployeeCollection answer = new EmployeeCollection();
                Position position = this.PrimaryPosition;
                if (position == null) return answer;
                else
                {
                    PositionCollection pcol = position.NextPositions;

                    // Owners are appended in the order NextPositions and Owners yield them, with
                    // no filtering in this getter.
                    foreach (Position p in pcol)
                    {
                        foreach (Employee e in p.Owners)
                        {
                            answer.Add(e);
                        }
                    }

                    return answer;
                }
            }
        }


        /// <summary>
        /// 获取关联的兄弟
        /// </summary>
        public EmployeeCollection Rel_Colleague
        {
            get
            {
                // Colleagues are the owners of sibling positions: the children of the superior
                // position, minus this employee's own primary position. The result is an empty
                // collection when either the primary position or its superior is missing.
                EmployeeCollection answer = new EmployeeCollection();

                Position position = this.PrimaryPosition;
                if (position == null) return answer;

                position = this.PrimaryPosition.HigherUp;
                if (position == null) return answer;

                PositionCollection pcol = position.NextPositions;
                // Whole positions are removed, so other holders of this employee's own position
                // are left out along with the employee. Whether the entry is dropped depends on
                // how PositionCollection.Remove compares the freshly looked-up Position.
                pcol.Remove(this.PrimaryPosition);

                foreach (Position p in pcol)
                {
                    foreach (Employee e in p.Owners)
                    {
                        answer.Add(e);
                    }
                }


                return answer;

            }
        }
        /// <summary>
        /// 离职时间 yyyy-mm-dd
        /// </summary>
        public string RetirementDate
        {
            get
            {
                // Holds the RetirementDate column's ToString text as it was loaded. A null column
                // gives an empty string.
                return m_retirementDate;
            }
            set
            {
                m_retirementDate = value;
            }
        }

        /// <summary>
        /// 下属职员
        /// </summary>
        public EmployeeCollection Underlings
        {
            get
            {
                throw new Exception("to be supplied");
            }
        }

        /// <summary>
        /// 应聘者ID
        /// </summary>
        public Guid ApplicantID
        {
            get
            {
                // Guid.Empty unless the loaded row had a non-null ApplicantID.
                return m_applicantid;
            }
        }


        /// <summary>
        /// 返回与职员关联的用户集合
        /// </summary>
        public User[] Users
        {
            get
            {
                // Looks the users up on every read through User.GetUserbyEmpid.
                User[] us = User.GetUserbyEmpid(ID);
                return us;
            }
        }


        /// <summary>
        /// 用户的对象模型（只取第一个）
        /// </summary>
        public User User
        {
            get
            {
                User[] us = User.GetUserbyEmpid(ID);
                // A null lookup result gives null; otherwise the first element of the array is
                // returned.
                if (us == null) return null;
                return us[0];
            }
        }

        /// <summary>
        /// 团队
        /// </summary>
        public TeamCollection ManageTeams
        {
            get
            {
                // Builds a TeamCollection from the team ID table on every read.
                DataTable table = EmployeeDB.GetManageTeamsID(m_emid);
                return new TeamCollection(table);
            }
        }

        /// <summary>
        /// 归属的团队，职工无所归属时返回null
        /// </summary>
        public Team Team
        {
            get
            {
                EmployeeDBInfo info = new EmployeeDBInfo();
                // GetTeamID answers Guid.Empty when the employee belongs to no team, and this
                // getter turns that into null.
                Guid teamID = info.GetTeamID(m_emid);

                if (teamID != Guid.Empty)
                    return new Team(teamID);

                return null;
            }
        }

        /// <summary>
        /// 调配入职位的类型（1.直属上级分配；2.组织负责人分配）
        /// </summary>
        public string ReInPosType
        {
            // Stays null when the ReInPosType column is null; the loader never substitutes an
            // empty string here.
            get { return m_ReInPosType; }
        }

        /// <summary>
        /// 流程状态
        /// </summary>
        public int ProcessStatus
        {
            // 0 when the column is null. The loader unboxes the column as an int, so it must be
            // int-typed.
            get { return m_processStatus; }
        }

        /// <summary>
        /// 获取职员星际基础资料的ItemID
        /// </summary>
        public int ItemID
        {
            // Set only when FItemID is non-null; otherwise 0.
            get { return m_itemID; }
        }

        /// <summary>
        /// 工资是否报批
        /// </summary>
        public bool IsHREmp
        {
            // Loaded with Convert.ToBoolean, so a bit column and a numeric column both work. The
            // setter changes only the in-memory value.
            get { return m_isHREmp; }
            set { m_isHREmp = value; }
        }

        /// <summary>
        /// k3编码
        /// </summary>
        public string K3Number
        {
            // Holds the fnumber column when it is present. The setter does not write to the
            // database.
            get { return m_FNumber; }
            set { m_FNumber = value; }
        }



        /// <summary>
        /// 构造初始化
        /// </summary>
        /// <param name="_Employee">职员数据行</param>
        private void IntiEmployee(DataRow _Employee)
        {
            //职员姓名
            if (_Employee["name"] == null)
                m_name = "";
            else
                m_name = _Employee["name"].ToString();
            //曾用名
            m_evername = _Employee["EverName"].ToString();

            //性别
            if (!Convert.IsDBNull(_Employee["Sex"]))
                m_sex = (byte)_Employee["Sex"];
            else
                m_sex = 0;

            //身份证号
            m_idcardid = _Employee["IDCardID"].ToString();

            //护照号
            m_passport = _Employee["pastportNum"].ToString();

            //出生年月日
            m_birthd = _Employee["Birthday"].ToString();

            //籍贯
            m_natviep = _Employee["NativePlace"].ToString();

            //出生地
            m_birthplace = _Employee["BirthPlace"].ToString();

            //民族
            m_nationality = _Employee["Nationality"].ToString();

            //电话
            m_tel = _Employee["Telphone"].ToString();

            //联系地址
            m_addr = _Employee["Address"].ToString();

            //邮编
            m_postalcode = _Employee["Postalcode"].ToString();

            //Email
            m_email = _Employee["EMail"].ToString();
            //离职时间
            m_retirementDate = _Employee["RetirementDate"].ToString();

            // Earlier in this method, Sex, MarriedStatus, ContinueWorkTime, WorkTerm, EngagerType,
            // ContractType and Status go through a (byte) cast, so they must be byte-typed in the
            // row. Unboxing any other type throws InvalidCastException; nulls become 0. Text
            // columns use ToString, which turns DBNull into an empty string. The row must contain
            // every column named in this method, or the indexer throws.
            if (!Convert.IsDBNull(_Employee["FSmtpAccount"]))
            {
                m_emailAccount = _Employee["FSmtpAccount"].ToString();
            }
            else
            {
                m_emailAccount = "";
            }

            // Same null-to-empty rule, for the SMTP password column.
            if (!Convert.IsDBNull(_Employee["FSmtpPassword"]))
            {
                m_emailPassword = _Employee["FSmtpPassword"].ToString();
            }
            else
            {
                m_emailPassword = "";
            }

            //健康状况
            m_health = _Employee["Health"].ToString();

            //婚姻状况
            if (!Convert.IsDBNull(_Employee["MarriedStatus"]))
                m_marrids = (byte)_Employee["MarriedStatus"];
            else
                m_marrids = 0;

            //家庭出生          
            m_familyo = _Employee["FamilyOrigin"].ToString();

            //个人成分
            m_personali = _Employee["PersonalIngredient"].ToString();

            //开始工作时间
            m_startwt = _Employee["StartWordTime"].ToString();

            //连续工龄
            if (!Convert.IsDBNull(_Employee["ContinueWorkTime"]))
                m_continuewt = (byte)_Employee["ContinueWorkTime"];
            else
                m_continuewt = 0;

            //工龄
            if (!Convert.IsDBNull(_Employee["WorkTerm"]))
                m_workterm = (byte)_Employee["WorkTerm"];
            else
                m_workterm = 0;

            //聘用类型
            if (!Convert.IsDBNull(_Employee["EngagerType"]))
                m_engagertype = (byte)_Employee["EngagerType"];
            else
                m_engagertype = 0;

            //合同类型
            if (!Convert.IsDBNull(_Employee["ContractType"]))
                m_contracttype = (byte)_Employee["ContractType"];
            else
                m_contracttype = 0;

            //用工类型
            m_employmenttype = _Employee["EmploymentType"].ToString();

            //现从事专业
            m_noworkspeciality = _Employee["NowWorkSpeciality"].ToString();

            //户口本地址
            m_idcardaddress = _Employee["IDCardAddress"].ToString();

            //政治面貌
            m_politicss = _Employee["PoliticsStatus"].ToString();

            //用户状态
            if (!Convert.IsDBNull(_Employee["Status"]))
                m_status = (byte)_Employee["Status"];
            else
                m_status = 0;

            //职员代码
            m_code = _Employee["Code"].ToString();
            // Mobile uses plain ToString, so a null column gives an empty string without a
            // separate check.
            m_mobile = _Employee["Mobile"].ToString();
            // Height goes through its text and decimal.Parse instead of a cast, so the column may
            // be numeric or text. decimal.Parse follows the current culture's decimal separator.
            if (!Convert.IsDBNull(_Employee["Height"]))
            {
                try
                {
                    //身高
                    m_height = decimal.Parse(_Employee["Height"].ToString());
                }
                catch
                {
                    // Text that decimal.Parse rejects is swallowed here and stored as 0, the same
                    // value a null column gives.
                    m_height = 0;
                }

            }
            else
                m_height = 0;
            // From here through IDAddress, each optional text column maps null to an empty string.
            if (!Convert.IsDBNull(_Employee["BloodType"]))
                m_bloodType = _Employee["BloodType"].ToString();
            else
                m_bloodType = "";
            if (!Convert.IsDBNull(_Employee["BankName"]))
                m_bankName = _Employee["BankName"].ToString();
            else
                m_bankName = "";

            if (!Convert.IsDBNull(_Employee["BankAccountNum"]))
                m_bankAccountNum = _Employee["BankAccountNum"].ToString();
            else
                m_bankAccountNum = "";

            if (!Convert.IsDBNull(_Employee["SocialSecurityNum"]))
                m_socialSecuityNum = _Employee["SocialSecurityNum"].ToString();
            else
                m_socialSecuityNum = "";

            if (!Convert.IsDBNull(_Employee["IDAddress"]))
                m_IDAddress = _Employee["IDAddress"].ToString();
            else
                m_IDAddress = "";

            // Unboxed as an int, so the column must be int-typed. A null column becomes 1, whereas
            // an object that was never loaded keeps 0.
            if (!Convert.IsDBNull(_Employee["UniqueCertificateClass"]))
                m_uniqueCertificateClass = (int)_Employee["UniqueCertificateClass"];
            else
                m_uniqueCertificateClass = 1;

            // Cast straight to Guid, so the column must be a uniqueidentifier. A null column
            // leaves the field at its earlier value.
            if (!Convert.IsDBNull(_Employee["ApplicantID"]))
                m_applicantid = (Guid)_Employee["ApplicantID"];

            // A null column leaves the field as it was, which is null for a fresh object.
            if (!Convert.IsDBNull(_Employee["ReInPosType"]))
                m_ReInPosType = _Employee["ReInPosType"].ToString();

            // Unboxed as an int; a null column gives 0.
            if (!Convert.IsDBNull(_Employee["ProcessStatus"]))
                m_processStatus = (int)_Employee["ProcessStatus"];
            else
                m_processStatus = 0;

            // Unboxed as an int. A null column leaves the field unchanged, which is 0 for a fresh
            // object.
            if (!Convert.IsDBNull(_Employee["FItemID"]))
                m_itemID = (int)_Employee["FItemID"];

            if (!Convert.IsDBNull(_Employee["FIsHREmp"]))
                m_isHREmp = Convert.ToBoolean(_Employee["FIsHREmp"]);

            // The lowercase name also finds a column named FNumber, because DataRow name lookup
            // falls back to a case-insensitive match.
            if (!Convert.IsDBNull(_Employee["fnumber"]))
                m_FNumber = _Employee["fnumber"].ToString();
        }



        /// <summary>
        /// 构造初始化
        /// </summary>
        private void IntiEmployee()
        {
            // Keeps this EmployeeDB in m_EmployeeDB, the only place that field is set, then asks
            // it for the base-info table of m_emid.
            m_EmployeeDB = new EmployeeDB(m_emid);
            DataTable dataTable = m_EmployeeDB.GetEmployeeBaseInfo();
            // An empty result throws an Exception whose localized message includes the id. So new
            // Employee(id) with an unknown id fails rather than returning an empty object;
            // GetEmployee(Guid) is the variant that returns null.
            if (dataTable.Rows.Count == 0)
                throw new Exception(string.Format(HRResource.GetResource("Guid为[{0}]的职员不存在，可能已被删除！", "009004053954"), m_emid.ToString()));

            // Only the first row is used if several come back.
            IntiEmployee(dataTable.Rows[0]);
        }

        /// <summary>
        /// 唯一身份证件类型(1:居民身份证，2：外国人永久居留身份证,3：护照)
        /// </summary>
        public int UniqueCertificateClass
        {
            // 1 when the column was null; 0 on an object that was never loaded.
            get { return m_uniqueCertificateClass; }
        }

        /// <summary>
        /// 更新职员基本信息
        /// </summary>
        /// <param name="Field">字段</param>
        public static void UpdateEmBaseInfo(object[] Field)
        {

            // Passes the field array unchanged to EmployeeDB.UpdateBaseInfo, which defines its
            // layout. Loaded Employee objects are not refreshed.
            EmployeeDB.UpdateBaseInfo(Field);
        }

        /// <summary>
        /// 更改职员固有信息
        /// </summary>
        /// <param name="name">职员姓名</param>
        /// <param name="employeeId">职员编号</param>
        /// <param name="empCode">职员代码</param>
        /// <param name="idCardID">身份证号</param>
        /// <param name="passPort">护照</param>
        /// <param name="uniqueCertificateclass">唯一身份证件类型</param>
        public static void UpdateEmpFixInfo(string name, Guid employeeId, string empCode, string idCardID, string passPort, string uniqueCertificateclass)
        {
            // Static and keyed by id, so an Employee already in memory keeps its old Name and Code
            // after this call.
            EmployeeDB.UpdateEmpFixInfo(name, employeeId, empCode, idCardID, passPort, uniqueCertificateclass);
        }

        /// <summary>
        /// 删除职员
        /// </summary>
        public void Drop()
        {
            // The record is read again before deletion so the log line can carry its name and
            // code. If the row is already gone, GetEmployee returns null and the logging line
            // throws before the delete is attempted.
            Employee oldEm = GetEmployee(m_emid);
            //记录删除职员日志
            LogProxy.Info("HRC00007", string.Format(HRResource.GetResource("删除职员：{0}({1})", "009004054869"), oldEm.Name, oldEm.Code));

            // The delete runs only after the log call has returned.
            EmployeeDB.Drop(m_emid);
        }

        /// <summary>
        /// 得到职员列表（表格格式）
        /// </summary>
        /// <returns></returns>
        public static DataTable EmployeeList()
        {
            // Passes the table through from EmployeeDB.EmployeeList.
            return EmployeeDB.EmployeeList();
        }

        /// <summary>
        /// 获得职员集合，由职员编号作为Key
        /// </summary>
        /// <returns>职员链表</returns>
        public static EmployeeCollection List()
        {
            // Builds the collection from the same table EmployeeList returns, so both views come
            // from one query.
            DataTable emtb = Employee.EmployeeList();
            EmployeeCollection employees = new EmployeeCollection(emtb);
            return employees;
        }

        /// <summary>
        ///  员工所属部门
        /// </summary>
        public Department Department
        {
            get
            {
                // Resolves the unit through OrganizationalUnit, one query per read, and keeps it
                // only if it is a department. A company, any other category, or no unit gives
                // null.
                OrganizationalUnit org = this.OrganizationalUnit;
                if (org == null)
                    return null;
                if (org.Category == OrganizationalUnitCategory.Company)
                    return null;
                if (org.Category == OrganizationalUnitCategory.Department)
                    return (Department)org;
                return null;
            }
        }


        /// <summary>
        /// 获取职员搜索过滤；
        /// 入职时可能会修改的职员，前提：在已有任职历史的情况下
        /// </summary>
        /// <param name="emid"></param>
        /// <param name="key"></param>
        /// <param name="frameworkid"></param>
        /// <param name="rangs"></param>
        /// <returns></returns>
        public static EmployeeCollection GetSearchResult(Guid emid, string key, Guid frameworkid, string[] rangs)
        {
            // GetSearchResult and GetSearchResultList run the same EmployeeDB.GetSearchResultDB
            // query. This one wraps the rows in an EmployeeCollection.
            DataTable table = EmployeeDB.GetSearchResultDB(emid, key, frameworkid, rangs);
            return new EmployeeCollection(table);
        }

        /// <summary>
        /// 获取职员搜索过滤；
        /// 入职时可能会修改的职员，前提：在已有任职历史的情况下
        /// </summary>
        /// <param name="emid"></param>
        /// <param name="key"></param>
        /// <param name="frameworkid"></param>
        /// <param name="rangs"></param>
        /// <returns></returns>
        public static DataTable GetSearchResults(Guid emid, string key, Guid frameworkid, string[] rangs)
        {
            // Uses GetSearchResultsDB, a different data-layer method from the one behind
            // GetSearchResult and GetSearchResultList, and returns the raw table.
            DataTable table = EmployeeDB.GetSearchResultsDB(emid, key, frameworkid, rangs);
            return table;
        }
        /// <summary>
        /// 获取职员搜索过滤；
        /// 入职时可能会修改的职员，前提：在已有任职历史的情况下
        /// </summary>
        /// <param name="emid"></param>
        /// <param name="key"></param>
        /// <param name="frameworkid"></param>
        /// <param name="rangs"></param>
        /// <returns></returns>
        public static DataTable GetSearchResultList(Guid emid, string key, Guid frameworkid, string[] rangs)
        {
            // Same query as GetSearchResult, returned as the raw table.
            DataTable table = EmployeeDB.GetSearchResultDB(emid, key, frameworkid, rangs);
            return table;
        }

        /// <summary>
        /// 职员所属公司
        /// </summary>
        public Company Company
        {
            get
            {
                // A company unit is returned directly, and a department is asked for its Company.
                // Any other category, or no unit, gives null.
                OrganizationalUnit org = this.OrganizationalUnit;
                if (org == null)
                    return null;
                if (org.Category == OrganizationalUnitCategory.Company)
                    return (Company)org;
                if (org.Category == OrganizationalUnitCategory.Department)
                    return ((Department)org).Company;
                return null;
            }
        }


        /// <summary>
        /// 职员的工作信息
        /// </summary>
        public EmployeeWorkInfo WorkInfo
        {
            // A new EmployeeWorkInfo is built for m_emid on each read; nothing is cached.
            get { return new EmployeeWorkInfo(m_emid); }
        }

        /// <summary>
        ///  获取ID
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Guid GetID(string name)
        {
            // Passes the name to EmployeeDB.GetID, which decides how misses and duplicate names
            // are answered.
            return EmployeeDB.GetID(name);
        }

        /// <summary>
        /// 获取职员的主任职岗位
        /// </summary>
        public Position PrimaryPosition
        {
            get
            {
                // Runs one query per read. Guid.Empty from the data layer becomes null; any other
                // id gets a newly built Position.
                Guid posid = EmployeeDB.GetPrimaryPositionID(m_emid);

                if (posid != Guid.Empty)
                    return new Position(posid);

                return null;
            }
        }



        /// <summary>
        /// 获取兼职岗位
        /// </summary>
        public PositionCollection PartTimePositions
        {
            get
            {
                // Each read builds a fresh collection from the data layer. Positions relies on
                // that when it adds the primary position to one of these collections.
                DataTable table = EmployeeDB.GetPartTimePositionIDs(m_emid);
                return new PositionCollection(table);
            }
        }

        /// <summary>
        /// 获取借调调入岗位
        /// </summary>
        public PositionCollection TempTransferInPositions
        {
            get
            {
                // Same per-read pattern, for positions the employee is temporarily transferred
                // into.
                DataTable table = EmployeeDB.GetTempTransferInPositionIDs(m_emid);
                return new PositionCollection(table);
            }
        }

        /// <summary>
        /// 获取借调调出岗位
        /// </summary>
        public PositionCollection TempTransferOutPositions
        {
            get
            {
                // Same per-read pattern, for positions the employee is temporarily transferred out
                // of.
                DataTable table = EmployeeDB.GetTempTransferOutPositionIDs(m_emid);
                return new PositionCollection(table);
            }
        }

        /// <summary>
        /// 当前管辖单位名称
        /// </summary>
        public string OrgUnitName
        {
            get
            {
                DataTable dt;
                string sql;
                // Picks the branch by comparing the enum member's name with "Accession". That
                // status gets the unit of the primary position; every other status gets the
                // current row of HM_EM_OutOfPositionManageUnit. Renaming the enum member would
                // send every employee to the second branch.
                if (Status.ToString() == "Accession")
                {
                    sql = @"SELECT C.ID,C.Name
									FROM Org_Position_Employee A
									Inner Join Org_Position B On A.PositionID = B.ID
									Inner Join Org_Unit C On B.UnitID = C.ID
									Where A.IsPrimary = 1
									And A.EmID = ?									";
                }
                else
                {
                    sql = @"SELECT UnitID as ID,UnitName as Name FROM
									HM_EM_OutOfPositionManageUnit
									WHERE IsCurStatus = 1 AND EM_ID = ?";
                }
                // The id is bound as a parameter. No row and a null Name both give an empty
                // string, and with several rows the first one wins.
                DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("",ID) });
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["Name"] != DBNull.Value)
                    {
                        return dt.Rows[0]["Name"].ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 人事档案编码
        /// </summary>
        public string PaEmpCode
        {
            get
            {
                DataTable dt;
                string sql;
                {
                    // Finds the FNumber of the t_PA_Item whose t_PA_Personal row has FHrID equal
                    // to this employee's ID. No match gives an empty string, and several matches
                    // return the first.
                    sql = @"Select B.FHrID,A.FNumber from t_PA_Item A 
									Inner Join t_PA_Personal B ON A.FItemID = B.FItemID
									Where B.FHrID = ?";
                }
                DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("",ID) });
                if (dt.Rows.Count > 0)
                {
                    return dt.Rows[0]["FNumber"].ToString();
                }
                else
                {
                    return "";
                }
            }
        }


        /// <summary>
        /// 获取员工所属的组织，返回类型可能是公司、部门或职员
        /// 当执行调岗、借调、兼职等操作时，个人“在岗”状态发生了变化，
        /// 可能会由于兼职、借调或者借调中的调入职位而产生多“主”的问题时，
        /// 因此这个方法只取职员“在岗”时的“主”任职，而不是取所有“主”任职
        /// </summary>
        public OrganizationalUnit OrganizationalUnit
        {
            get
            {
                DataTable dt;
                string sql;

                // Uses the same status branch as OrgUnitName but selects only the unit ID.
                // Department and Company build on the unit this returns.
                if (Status.ToString() == "Accession")
                {
                    sql = @"SELECT C.ID
									FROM Org_Position_Employee A
									Inner Join Org_Position B On A.PositionID = B.ID
									Inner Join Org_Unit C On B.UnitID = C.ID
									Where A.IsPrimary = 1
									And A.EmID = ?									";
                }
                else
                {
                    sql = @"SELECT UnitID as ID FROM
									HM_EM_OutOfPositionManageUnit
									WHERE IsCurStatus = 1 AND EM_ID = ?";
                }

                // No row, or a null ID, gives null rather than an exception.
                DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", ID) });
                if (dt.Rows.Count <= 0)
                    return null;

                if (dt.Rows[0]["ID"] == DBNull.Value)
                    return null;
                // The ID is read as text and parsed. OrganizationalUnit.GetOrganizationalUnit then
                // builds the typed unit that callers test by Category.
                return OrganizationalUnit.GetOrganizationalUnit(new Guid(dt.Rows[0]["ID"].ToString()));

            }
        }

        /// <summary>
        /// 获取职员兼任其它职位
        /// </summary>
        public PositionCollection Pluralities
        {
            get
            {
                throw new Exception("Fsd");
            }
        }

        /// <summary>
        /// 获取职员拥有技能
        /// </summary>
        public SkillCollection Skills
        {
            get
            {
                // Builds a new SkillCollection from the data layer on every read.
                DataTable table = EmployeeDB.GetSkillIDs(m_emid);
                return new SkillCollection(table);
            }
        }

        /// <summary>
        /// 插入职员
        /// </summary>
        /// <param name="account">账户</param>
        /// <param name="pwdByte">密码</param>
        /// <param name="Fields">字段</param>
        /// <param name="emtype">职员类型</param>
        /// <param name="Probationtrem">试用期时间（1.一个月 2.两个月 3.三个月 4.四个月 5.五个月 6.六个月 7.七个月 8.八个月 9.九个月）</param>
        /// <param name="enterTime">入职时间</param>
        /// <param name="InDueDate">到期日</param>
        /// <param name="InPositionDate">到岗日</param>
        /// <param name="positionid">职位</param>
        /// <param name="gradeid">职等</param>
        /// <param name="enterGroupDate">入集团日期</param>
        /// <param name="enterDeptDate">入部门日期</param>
        /// <param name="reJoinGroupDate">集团工龄开始日</param>
        /// <param name="inJobDate">入职日期（加入社会劳动工作日期）</param>
        /// <param name="inJobLevelDate">入现职级日期</param>
        /// <param name="paEffectiveDate">生效日期（引入人事档案的生效日期）</param>
        /// <returns></returns>
        public static Guid Create(string account, byte[] pwdByte, object[] Fields, byte emtype, byte Probationtrem, DateTime enterTime, DateTime InDueDate,
            DateTime InPositionDate, Guid positionid, Guid gradeid, DateTime enterGroupDate, DateTime enterDeptDate, DateTime reJoinGroupDate, DateTime inJobDate, DateTime inJobLevelDate, DateTime paEffectiveDate)
        {
            // Forwards all arguments unchanged to EmployeeDB.Create and returns the id it
            // produces. No checks are added at this layer.
            return EmployeeDB.Create(account, pwdByte, Fields, emtype, Probationtrem, enterTime, InDueDate, InPositionDate, positionid, gradeid, enterGroupDate, enterDeptDate, reJoinGroupDate, inJobDate, inJobLevelDate, paEffectiveDate);
        }

        /// <summary>
        /// 重新入职
        /// </summary>
        /// <param name="empID">职员ID</param>
        /// <param name="userID">用户ID</param>
        /// <param name="account">帐号</param>
        /// <param name="newposID">新职位ID</param>
        /// <param name="inpostDate">入职日期</param>
        /// <param name="IDCard">身份证号</param>
        /// <param name="passport">护照</param>
        /// <param name="type">1-正式，2-试用</param>
        /// <param name="newTypeID">新类型ID</param>
        /// <param name="empType">员工类型</param>
        public static void ReInPos(Guid empID, Guid userID, string account, Guid newposID, DateTime inpostDate, string IDCard, string passport, int type, Guid newTypeID, int empType, DateTime enterGroupDate, DateTime enterCompDate, DateTime enterDeptDate, DateTime reJoinGroupDate, DateTime inJobDate, DateTime inJobLevelDate)
        {
            // This overload takes no password. The next overload also forwards pwdByte; both pass
            // every date through unchanged.
            EmployeeDB.ReInPos(empID, userID, account, newposID, inpostDate, IDCard, passport, type, newTypeID, empType, enterGroupDate, enterCompDate, enterDeptDate, reJoinGroupDate, inJobDate, inJobLevelDate);
        }

        /// <summary>
        /// Same as the previous ReInPos, with an extra password byte array forwarded to
        /// EmployeeDB.ReInPos.
        /// </summary>
        public static void ReInPos(Guid empID, Guid userID, string account, byte[] pwdByte, Guid newposID, DateTime inpostDate, string IDCard, string passport, int type, Guid newTypeID, int empType, DateTime enterGroupDate, DateTime enterCompDate, DateTime enterDeptDate, DateTime reJoinGroupDate, DateTime inJobDate, DateTime inJobLevelDate)
        {
            EmployeeDB.ReInPos(empID, userID, account, pwdByte, newposID, inpostDate, IDCard, passport, type, newTypeID, empType, enterGroupDate, enterCompDate, enterDeptDate, reJoinGroupDate, inJobDate, inJobLevelDate);
        }
        /// <summary>
        /// 直接调岗(以前是调用的入错职位的调岗)
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="oldposID"></param>
        /// <param name="newposID"></param>
        /// <param name="inpostDate"></param>
        /// <param name="joblevel"></param>
        public static void ChangePosition(Guid empID, Guid oldposID, Guid newposID, DateTime inpostDate, Guid joblevel)
        {
            // The position change is written first and the record is read afterwards, so the log
            // line shows the name and code as stored after the change. If that read returns null,
            // the log call throws after the change has already been written.
            EmployeeDB.ChangePosition(empID, oldposID, newposID, inpostDate, joblevel);
            Employee oldEm = GetEmployee(empID);
            //记录修改职员日志
            LogProxy.Info("HRC00007", string.Format(HRResource.GetResource("修改职员：{0}({1}),入错职位调整", "009004054871"), oldEm.Name, oldEm.Code));
        }

        /// <summary>
        /// 相片名称
        /// </summary>
        public string PhotoName
        {
            // Unlike the other properties here, both accessors go straight to the database for
            // m_emid. No field holds the photo name.
            set { EmployeeDB.SetPhotoName(m_emid, value); }
            get { return EmployeeDB.GetPhotoName(m_emid); }
        }


        /// <summary>
        /// 更新职员技能
        /// </summary>
        /// <param name="skillid">技能ID</param>
        /// <param name="level">等级</param>
        public void UpdateSkill(Guid skillid, byte level)
        {
            // Writes the skill level for this employee through EmployeeDB. Skills shows the change
            // on its next read.
            EmployeeDB.UpdateSkill(m_emid, skillid, level);
        }

        /// <summary>
        /// 获取职员管理的非岗位组织
        /// </summary>
        /// <param name="frameworkid">组织框架ID</param>
        /// <returns></returns>
        public UnknowUnitCollection GetManageUserDefinedUnits(Guid frameworkid)
        {
            // Limits the lookup to the given framework and wraps the id table in an
            // UnknowUnitCollection. GetSubMembers uses this for frameworks whose root is neither a
            // position nor a team.
            DataTable table = EmployeeDB.GetManageUserDefinedUnitIDs(frameworkid, m_emid);
            return new UnknowUnitCollection(table);
        }



        /// <summary>
        /// 根据组织框架获取下属（包括自己）
        /// </summary>
        /// <param name="Frameworkid">组织框架</param>
        /// <returns></returns>
        public EmployeeCollection GetSubMembers(Guid Frameworkid)
        {
            // A framework without a root unit yields an empty collection, which does not contain
            // this employee.
            Framework f = new Framework(Frameworkid);
            if (f.RootUnit == null)
                return new EmployeeCollection();

            OrganizationalUnitCategory unitType = f.RootUnit.Category;

            EmployeeCollection answer = new EmployeeCollection();
            // In all remaining cases the result starts with this employee, so it is never empty.
            answer.Add(this);

            // The root unit's category chooses where members come from. Position frameworks use
            // the positions directly below the primary position. Team frameworks use the teams
            // this employee manages. Any other framework uses the user-defined units this employee
            // manages in it. Each case collects one level only.
            if (unitType == OrganizationalUnitCategory.Position)
            {
                Position primary = PrimaryPosition;
                if (primary != null)
                {
                    foreach (Position pos in primary.NextPositions)
                    {
                        foreach (Employee em in pos.Owners) answer.Add(em);
                    }
                }
            }
            else if (unitType == OrganizationalUnitCategory.Team)
            {
                foreach (Team team in ManageTeams)
                {
                    foreach (Employee em in team.Members) answer.Add(em);
                }
            }
            else
            {
                foreach (UnknowUnit unit in GetManageUserDefinedUnits(Frameworkid))
                {
                    foreach (Employee em in unit.Members) answer.Add(em);
                }
            }

            return answer;
        }

        /// <summary>
        /// 获取职员管理的部门
        /// </summary>
        public DepartmentCollection ManageDepartments
        {
            get
            {
                // Builds a DepartmentCollection from the managed-department id table on every
                // read.
                DataTable table = EmployeeDB.GetManageDepartmentIDs(m_emid);
                return new DepartmentCollection(table);

            }
        }

        /// <summary>
        /// 是否是有组织的负责人
        /// </summary>
        public bool IsUnitPrincipal
        {
            get
            {
                // Asks EmployeeDB on every read whether this employee is a principal of any unit.
                return EmployeeDB.IsPrincipal(m_emid);
            }
        }

        /// <summary>
        /// 获取职员管理的组织
        /// </summary>
        public OrganizationalUnitCollection ManageUnits
        {
            get
            {
                // Builds a mixed OrganizationalUnitCollection from the managed-unit id table on
                // every read.
                DataTable table = EmployeeDB.GetManageUnitIDs(m_emid);
                return new OrganizationalUnitCollection(table);
            }
        }

        /// <summary>
        /// 根据人员类型更新其来自岗位设置的设置
        /// </summary>
        /// <param name="emId"></param>
        /// <param name="type"></param>
        public static void UpdatePositionSettingByEmpType(Guid emId, short type)
        {
            // Forwards to a new EmployeeDBUpdate. The meaning of type is defined by that method.
            EmployeeDBUpdate mployeeDB = new EmployeeDBUpdate();
            mployeeDB.UpdatePositionSettingByEmpType(emId, type);
        }

        /// <summary>
        /// 到期离职
        /// </summary>
        /// <param name="al">职员ID数组</param>
        public static void InDue(ArrayList al)
        {
            // Forwards the id list to EmployeeDB.InDue on the default connection.
            EmployeeDB.InDue(al);
        }

        /// <summary>
        /// Same as InDue(ArrayList), but runs against the given connection string instead of the
        /// default one.
        /// </summary>
        public static void InDue(string connectionString, ArrayList al)
        {
            EmployeeDB.InDue(connectionString, al);
        }
        /// <summary>
        /// 辞退
        /// </summary>
        /// <param name="al">职员ID数组</param>
        public static void SetDimission(ArrayList al, DateTime dimissionTime)
        {
            // Forwards the id list and the dimission time together to EmployeeDB.SetDimission.
            EmployeeDB.SetDimission(al, dimissionTime);
        }

        //复职
        public static void SetInUnActSvrToInActSvr(System.Collections.ArrayList al)
        {
            // Forwards the id list to EmployeeDB.SetInUnActSvrToInActSvr, which runs in the
            // opposite direction to SetInActSvrToInUnActSvr below.
            EmployeeDB.SetInUnActSvrToInActSvr(al);
        }

        /// <summary>
        /// 离职服务期和激活
        /// </summary>
        public static void SetInActSvrToInUnActSvr(Guid emid)
        {
            // Handles one employee id, unlike the list-based reverse operation above.
            EmployeeDB.SetInActSvrToInUnActSvr(emid);
        }

        /// <summary>
        /// 退休
        /// </summary>
        /// <param name="emids">职员ID数组</param>
        /// <param name="retireTime">退休时间</param>
        public static void SetRetirement(string[] emids, DateTime retireTime)
        {
            // Takes the ids as strings rather than an ArrayList and forwards them with the
            // retirement time.
            EmployeeDB.SetRetirement(emids, retireTime);
        }

        /// <summary>
        /// 获取尚未添加编码职员列表。
        /// </summary>
        /// <returns>尚未添加编码的职员ID数组。</returns>
        public static EmployeeCollection GetNotCodeEmployees()
        {
            // Wraps the id table of employees without a code in an EmployeeCollection.
            DataTable table = EmployeeDB.GetNotCodeEmplopeeIDs();
            return new EmployeeCollection(table);
        }

        /// <summary>
        /// 添加主岗
        /// </summary>
        /// <param name="positionid">岗位ID</param>
        /// <returns>是否添加成功</returns>
        public bool AddPrimaryPosition(Guid positionid)
        {
            // The position is loaded and its headcount checked before anything is written. Number
            // is the headcount, and a new primary holder is added only while fewer owners than
            // that exist. Example: Number 3 with 2 owners writes and returns true; with 3 owners
            // nothing is written and false comes back.
            Position position = new Position(positionid);

            if (position.Number > position.Owners.Count)
                EmployeeWorkInfoDB.AddPrimaryPosition(m_emid, positionid);
            else
                return false;
            return true;
            
        }

        /// <summary>
        /// 调岗
        /// </summary>
        /// <param name="al">职员ID数组</param>
        /// <param name="psid">岗位ID</param>
        public static void UpdateEmployeesPrimaryPosition(ArrayList al, Guid psid)
        {
            // Moves every id in the list to the given position in one call to EmployeeWorkInfoDB.
            EmployeeWorkInfoDB.UpdateEmployeesPrimaryPosition(al, psid);
        }

        /// <summary>
        /// 调动
        /// </summary>
        /// <param name="al">职员ID数组</param>
        /// <param name="newpsid">新的岗位ID</param>
        /// <param name="takeEffectDate">调动生效时间</param>
        /// <param name="reason">调动原因</param>
        public static void Redeploy(ArrayList al, Guid newpsid, DateTime takeEffectDate, string reason)
        {
            // Runs through a new EmployeeWorkInfoDBUpdate instance, with the effective date and
            // the reason forwarded as given.
            EmployeeWorkInfoDBUpdate wokrInfoDBUpdate = new EmployeeWorkInfoDBUpdate();
            wokrInfoDBUpdate.Redeploy(al, newpsid, takeEffectDate, reason);
        }

        /// <summary>
        /// 借调
        /// </summary>
        /// <param name="al">职员IDi数组</param>
        /// <param name="fromdate">借调起始日期</param>
        /// <param name="todate">借调终止日期</param>
        public static void Furlough(ArrayList al, DateTime fromdate, DateTime todate, string reason)
        {
            // Forwards the id list, the transfer date range and the reason to
            // EmployeeWorkInfoDB.Furlough.
            EmployeeWorkInfoDB.Furlough(al, fromdate, todate, reason);
        }

        /// <summary>
        /// 获取计划内职员到期列表
        /// </summary>
        /// <param name="day">到期提醒的天数</param>
        /// <param name="fid">组织框架的ID</param>
        /// <param name="rangs">管理范围的单位</param>
        /// <returns></returns>
        public static EmployeeCollection GetIndueEmployees(int day, Guid fid, string[] rangs)
        {
            // day, fid and rangs are forwarded unchanged; the rows come back wrapped in an
            // EmployeeCollection.
            DataTable table = EmployeeDB.GetIndueEmployees(day, fid, rangs);
            return new EmployeeCollection(table);
        }

        /// <summary>
        /// 插入工资
        /// </summary>
        /// <param name="al">工资信息</param>
        /// <returns>编号</returns>
        public static Guid InsetPay(object[] al)
        {
            // Returns whatever id the data layer assigns to the new pay record.
            return EmployeeDB.InsetPay(al);
        }

        /// <summary>
        /// 回去待审批的工资信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetPayDeclareInfo(Guid id)
        {
            // This overload looks up one declaration by id; the next one takes a time range
            // instead.
            return EmployeeDB.GetPayDeclareInfo(id);
        }

        /// <summary>
        /// 回去已审批的工资信息
        /// </summary>
        /// <returns>工资信息集</returns>
        public static DataTable GetPayDeclareInfo(DateTime fromTime, DateTime toTime)
        {
            // The time-range overload; both bounds are forwarded as given.
            return EmployeeDB.GetPayDeclareInfo(fromTime, toTime);
        }

        /// <summary>
        /// 审批
        /// </summary>
        /// <param name="id"></param>
        /// <param name="checkdesc"></param>
        public static void CheckPayDeclare(Guid id, string checkdesc)
        {
            // Forwards the record id and the check description to EmployeeDB.CheckPayDeclare.
            EmployeeDB.CheckPayDeclare(id, checkdesc);
        }

        /// <summary>
        /// 获取职员类型列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetEmployeeTypeList()
        {
            // Returns the type table from EmployeeDB.EmployeeTypeList.
            return EmployeeDB.EmployeeTypeList();
        }

        /// <summary>
        /// 获取职员类型是否计入在岗定编表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetInPositionEmployeeType()
        {
            return EmployeeDB.GetInPositionEmployeeType();
        }

        /// <summary>
        /// 设置职员类型是否计入在岗定编表
        /// </summary>
        /// <param name="employeeTypeID"></param>
        /// <param name="inPositionNumber"></param>
        public static void SetIsInPositionNumber(short employeeTypeID, bool inPositionNumber)
        {
            // Writes the in-position-count flag for one employee type.
            EmployeeDB.SetEmployeeTypeInPositionNumber(employeeTypeID, inPositionNumber);
        }

        /// <summary>
        /// 设置职员类型是否计入编制
        /// </summary>
        /// <param name="employeeTypeIDs"></param>
        /// <param name="type"></param>
        public static void SetEmployeeTypeInPosition(string employeeTypeIDs, int type)
        {
            // Takes the type ids as a single string, whose format is defined by
            // EmployeeDB.SetEmployeeTypeInPosition.
            EmployeeDB.SetEmployeeTypeInPosition(employeeTypeIDs, type);
        }



        /// <summary>
        /// 判断类型是否计入编制
        /// </summary>
        /// <param name="employeeTypeID"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool CheckEmployeeTypeInPosition(short employeeTypeID, int type)
        {
            // Reads back the setting written by SetEmployeeTypeInPosition for one type id and one
            // type value.
            return EmployeeDB.CheckEmployeeTypeInPosition(employeeTypeID, type);
        }

        /// <summary>
        /// 获取超职数职位
        /// </summary>
        /// <param name="employeeTypeID"></param>
        /// <returns></returns>
        public static DataTable OverrunNumberPositions(short employeeTypeID)
        {
            // Single-type overload; the next overload takes several ids in one string.
            return EmployeeDB.OverrunNumberPositions(employeeTypeID);
        }

        /// <summary>
        /// 获取超职数职位
        /// </summary>
        /// <returns></returns>
        public static DataTable OverrunNumberPositions(string employeeTypeIDs)
        {
            // Multi-type overload, forwarding the id string to EmployeeDB.
            return EmployeeDB.OverrunNumberPositions(employeeTypeIDs);
        }


        /// <summary>
        /// 获取职员任职集合
        /// </summary>
        public PositionCollection Positions
        {
            get
            {

                // PartTimePositions returns a new collection on each read, so adding the primary
                // position to it changes no shared state. PrimaryPosition is looked up twice: once
                // for the null test and once for the add.
                PositionCollection answer = PartTimePositions;
                if (PrimaryPosition != null)
                    answer.Add(PrimaryPosition);
                return answer;
            }
        }

        /// <summary>
        /// 获取是否显示帮助向导
        /// </summary>
        /// <param name="empID">职员ID</param>
        /// <returns>布尔型</returns>
        public static bool IsDisplayHelpWizard(Guid empID)
        {
            DataTable dt;
            // The id is bound as a parameter and only IsDisplay is read.
            string sql = @"SELECT IsDisplay
						FROM PUB_HelpWizard Where EM_ID = ?";
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("EM_ID", empID) });
            // No row counts as display. When a row exists, GetBooleanValue reads IsDisplay with
            // true as its fallback.
            return dt.Rows.Count <= 0 || DbUtils.GetBooleanValue(dt.Rows[0]["IsDisplay"], true);
        }

        public static void SetDisplayHelpFlag(Guid empID, bool enable)
        {
            DataTable dt;
            string sql = @"SELECT IsDisplay
						FROM PUB_HelpWizard Where EM_ID = ?";
            // Works together with IsDisplayHelpWizard, where a missing row already means display.
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("EM_ID",empID)});

            // With an existing row, the flag is simply updated to '1' or '0'.
            if (dt.Rows.Count > 0)
            {
                if (enable)
                    sql = @"Update PUB_HelpWizard Set IsDisplay='1'	 Where EM_ID = '" + empID.ToString() + "'";
                else
                    sql = @"Update PUB_HelpWizard Set IsDisplay='0'	 Where EM_ID = '" + empID.ToString() + "'";

                DbUtils.RunCommand(sql);
            }
            else
            {
                // Without a row, enabling needs no write because a missing row already reads as
                // enabled, so the empty sql string skips the command. Disabling inserts a row
                // holding '0'.
                if (enable)
                    sql = "";
                else
                    sql = "Insert PUB_HelpWizard(EM_ID,IsDisplay) values('" + empID.ToString() + "','0') ";

                if (sql != "")
                    DbUtils.RunCommand(sql);
            }
        }

        /// <summary>
        /// 获取功能目录的ID
        /// </summary>
        /// <param name="level">功能目录的级数（1级的父级；2级）</param>
        /// <returns></returns>
        public static DataTable GetFunctionListID(int level)
        {
            DataTable table;
            string sql;
            // Level 1 returns distinct parent permission id and name pairs. Level 2 returns
            // distinct child entries together with their parents. Any other level returns null
            // without touching the database.
            if (level == 1)
            {
                sql = "SELECT distinct ParentPermissionID,ParentPermissionName FROM PUB_Help";
            }
            else if (level == 2)
            {
                sql = "SELECT distinct PermissionID,PermissionName,ParentPermissionID,ParentPermissionName FROM PUB_Help";
            }
            else
            {
                return null;
            }
            DbUtils.RunSelectCommand(sql, out table);
            return table;
        }

        /// <summary>
        /// 获取升级功能目录
        /// </summary>
        /// <returns></returns>
        public static DataTable GetNewFunctionList()
        {
            DataTable table;

            // Only rows flagged IsNewVersion = 1, ordered by parent permission id.
            string sql = "SELECT * FROM PUB_Help where IsNewVersion=1 ORDER BY ParentPermissionID";
            DbUtils.RunSelectCommand(sql, out table);
            return table;
        }

        /// <summary>
        /// 获取功能目录
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllFunctionList()
        {
            DataTable table;

            // Every help row, ordered by parent permission id so the children of one parent come
            // out together.
            string sql = "SELECT * FROM PUB_Help ORDER BY ParentPermissionID";
            DbUtils.RunSelectCommand(sql, out table);
            return table;
        }

        /// <summary>
        /// 获取具体的功能目录
        /// </summary>
        /// <param name="permissionID">权限ID</param>
        /// <param name="level">功能级数编号（1.父级目录2.目录）</param>
        /// <returns></returns>
        public static DataTable GetTheFunctionList(Guid permissionID, int level)
        {
            DataTable table;
            string sql;

            // Level 1 selects the help rows under the given parent permission; level 2 selects the
            // rows of that permission itself. Other levels give null. The Guid is written into the
            // SQL as text.
            if (level == 1)
            {
                sql = "SELECT * FROM PUB_Help where ParentPermissionID='" + permissionID.ToString() + "' ORDER BY ParentPermissionID";
            }
            else if (level == 2)
            {
                sql = "SELECT * FROM PUB_Help where PermissionID='" + permissionID.ToString() + "' ORDER BY ParentPermissionID";
            }
            else
            {
                return null;
            }
            DbUtils.RunSelectCommand(sql, out table);
            return table;
        }


        /// <summary>
        /// 获取职员兼职界面显示我的单位
        /// </summary>
        /// <param name="emid"></param>
        /// <returns></returns>
        public static string GetOutOfPostionUnitCode(Guid emid)
        {
            // Takes the code of the unit in the employee's current out-of-position row. With no
            // row the scalar is null, and an empty string is returned.
            string sql = @"select b.code from hm_em_outofpositionmanageunit a
				left join org_unit b on a.unitid=b.id
				where a.iscurstatus=1 and a.em_id=?";
            object maxcode = DbUtils.RunScalarCommand(sql, Isolation.ReadCommitted, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", emid) });
            if (maxcode == null)
            {
                return "";
            }
            return maxcode.ToString();

        }




        /// <summary>
        /// Unlike new Employee(emid), a missing record gives null instead of an exception. A found
        /// row goes through the DataRow constructor, so NullObj is false.
        /// </summary>
        public static Employee GetEmployee(Guid emid)
        {
            //构造方法自动赋值
            EmployeeDB db = new EmployeeDB(emid);
            // The constructor of EmployeeDB binds the id; the table holds the base-info row for
            // it.
            DataTable dataTable = db.GetEmployeeBaseInfo();
            if (dataTable.Rows.Count <= 0) return null;
            return new Employee(dataTable.Rows[0]);

        }

        /// <summary>
        /// 根据帐号获取在职职员
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="userAccount"></param>
        public static Employee GetEmployee(string connectionString, string userAccount)
        {
            // Finds the active (Status = 1) employee linked to the user account, on the given
            // connection. The account is quoted through EscapeSqlValue. The extra userid column is
            // selected, but IntiEmployee does not read it.
            string sql = @"select a.*,b.id as userid from hm_employees a
							join HRMS_Users b on b.fempid=a.em_id
                            where b.account = '" + EscapeSqlValue(userAccount) + @"' AND a.Status = 1
							";
            DataTable table = DbHelper.ExecuteDataTable(connectionString, CommandType.Text, sql);
            if (table != null && table.Rows.Count > 0)
            {
                // More than one row means the account maps to several active employees. An
                // exception naming the account is thrown instead of picking one.
                if (table.Rows.Count > 1)
                {
                    string strErr = "The Account Name Of " + userAccount + " is more than One!";
                    throw new Exception(strErr);
                }

                //构造方法自动赋值
                Employee employee = new Employee();
                // The object comes from the parameterless constructor, with m_emid set by hand
                // before the fields are filled from the row.
                employee.m_emid = new Guid(table.Rows[0]["EM_ID"].ToString());
                employee.IntiEmployee(table.Rows[0]);


                return employee;
            }
            else
                return null;
        }

        /// <summary>
        /// 获取职员的帐号，只返回Java需要的字段，忽略其他字段
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static string GetEmployeeAccount(string connectionString, Guid userid)
        {
            string account = "";
            // The user id is bound as a parameter and only active employees match. The account is
            // trimmed, and anything missing gives an empty string.
            string sql = @"select account from hm_employees a
							join HRMS_Users b on b.fempid=a.em_id
                            where b.ID = ? AND a.Status = 1";
            DataTable table = DbHelper.ExecuteDataTable(connectionString, CommandType.Text, sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("ID", userid) });
            if (table != null && table.Rows.Count > 0 && table.Rows.Count > 0)
            {
                account = table.Rows[0]["account"].ToString().Trim();
                return account;
            }
            else
                return "";
        }

        public static Employee GetEmployee(string connectionString, string orgFullName, string positionName, string empName)
        {
            // Matches organization full name, position name and employee name exactly, limited to
            // active units, undeleted positions and active employees. Each text is quoted through
            // EscapeSqlValue.
            string sql = @"select a.* from hm_employees a
                                    join org_position_employee b on a.em_id=b.emid
                                    join org_position c on b.positionid= c.id
                                    join org_unit d on c.unitid = d.id
                                        where (d.fullname = '" + EscapeSqlValue(orgFullName) + "') and (c.name= '" + EscapeSqlValue(positionName) + @"') and (a.name= '" + EscapeSqlValue(empName) + @"')
							                    AND d.StatusID = 1 
							                    AND c.IsDelete = 0 
							                    AND a.Status = 1 ";
            DataTable table = DbHelper.ExecuteDataTable(connectionString, CommandType.Text, sql);
            if (table != null && table.Rows.Count > 0)
            {
                // Several matches throw an exception whose localized message names the unit, the
                // position and the employee, so callers get one employee, null, or an error.
                if (table.Rows.Count > 1)
                {
                    //多条职员记录
                    string strError = HRResource.GetResource("组织单元：", "009004027277") + orgFullName + HRResource.GetResource("；职位：", "009004027278") + positionName + HRResource.GetResource("；存在多位名为：[",
 "009004027279") + empName + HRResource.GetResource("]的员工", "009004027280");
                    throw new Exception(strError);
                }

                //构造方法自动赋值
                Employee employee = new Employee();
                employee.m_emid = new Guid(table.Rows[0]["EM_ID"].ToString());
                employee.IntiEmployee(table.Rows[0]);

                return employee;
            }
            else
                return null;
        }

        /// <summary>
        /// 获取职员ID
        /// </summary>
        /// <param name="orgFullName"></param>
        /// <param name="positionName"></param>
        /// <param name="empName"></param>
        /// <returns></returns>
        public static Guid GetEmpId(string orgFullName, string positionName, string empName)
        {
            // Uses the same filters as the previous GetEmployee overload, but returns the ID
            // column of HRMS_Users, that is, the linked user's id rather than the employee's
            // EM_ID. Runs on the default connection.
            string sql = @"select u.ID from HRMS_Users u
                                    join hm_employees a on a.em_id=u.fempid
                                    join org_position_employee b on u.fempid=b.emid
                                    join org_position c on b.positionid= c.id
                                    join org_unit d on c.unitid = d.id
                                        where (d.fullname = '" + EscapeSqlValue(orgFullName) + "') and (c.name= '" + EscapeSqlValue(positionName) + @"') and (a.name= '" + EscapeSqlValue(empName) + @"')
							                    AND d.StatusID = 1 
							                    AND c.IsDelete = 0 
							                    AND a.Status = 1 ";
            DataTable table;
            DbUtils.RunSelectCommand(sql, out table);
            if (table != null && table.Rows.Count > 0)
            {
                if (table.Rows.Count > 1)
                {
                    //多条职员记录
                    string strError = HRResource.GetResource("组织单元：", "009004027277") + orgFullName + HRResource.GetResource("；职位：", "009004027278") + positionName + HRResource.GetResource("；存在多位名为：[",
 "009004027279") + empName + HRResource.GetResource("]的员工", "009004027280");
                    throw new Exception(strError);
                }

                // The first column of the only row is parsed as text; no match gives Guid.Empty.
                return new Guid(table.Rows[0][0].ToString());
            }
            else
                return Guid.Empty;
        }

        public static Employee GetEmployee(string connectionString, Guid emid)
        {
            //构造方法自动赋值
            string sql = @"SELECT * FROM HM_Employees
					WHERE (EM_ID = '" + emid.ToString() + "')";
            // The id is written into the SQL text. There is no status filter, so employees in any
            // status are found.
            DataTable table = DbHelper.ExecuteDataTable(connectionString, CommandType.Text, sql);

            Employee employee = new Employee();
            employee.m_emid = emid;
            // Fills the fields from the first row returned.
            employee.IntiEmployee(table.Rows[0]);

            return employee;
        }


        /// <summary>
        /// 职员数据导入
        /// </summary>
        /// <param name="filePath">文件名</param>
        /// <param name="sheetName">工作簿</param>
        public static void DataImport(String filePath, String sheetName)
        {
            // Passes the workbook path and sheet name through to EmployeeDB.DataImport.
            EmployeeDB.DataImport(filePath, sheetName);
        }

        /// <summary>
        /// 获取未来改变状态的职员
        /// </summary>
        /// <returns>数据表</returns>
        public static DataTable GetCanCancelFurloughEmIDs()
        {
            // Runs through a new EmployeeDBInfo and returns its table.
            EmployeeDBInfo dbInfo = new EmployeeDBInfo();
            return dbInfo.GetCanCancelFurloughEmIDs();
        }

        /// <summary>
        /// 标记内招员工
        /// </summary>
        /// <param name="psid"></param>
        /// <param name="recruitunit"></param>
        public void RecruitInside(Guid psid, Guid recruitunit)
        {
            // The company code comes from the position's unit: a department contributes its
            // company's code, and any other unit contributes its own code.
            Position ps = new Position(psid);
            String companycode = "";
            if (ps.OrganizationalUnit.Category == OrganizationalUnitCategory.Department)
            {
                Department dept = (Department)ps.OrganizationalUnit;

                companycode = dept.Company.Code;
            }
            else
            {
                companycode = ps.OrganizationalUnit.Code;
            }
            // The RecruitUnit is loaded only to obtain the ID of its RecruitActivity.
            Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit ru = new Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit(recruitunit);

            EmployeeDBUpdate employeeDBUpdate = new EmployeeDBUpdate();
            // The update receives this employee, the position, the company code, the unit id and
            // the activity id.
            employeeDBUpdate.RecruitInside(m_emid, psid, companycode, ps.OrganizationalUnit.ID, ru.RecruitActivity.ID);
        }

        /// <summary>
        /// 标记内招员工2
        /// </summary>
        /// <param name="psid"></param>
        /// <param name="recruitunit"></param>
        public void RecruitInside2(Guid psid, Guid recruitunit)
        {
            // Builds the same company code and activity id as RecruitInside; the only difference
            // is the call to EmployeeDBUpdate.RecruitInside2.
            Position ps = new Position(psid);
            String companycode = "";
            if (ps.OrganizationalUnit.Category == OrganizationalUnitCategory.Department)
            {
                Department dept = (Department)ps.OrganizationalUnit;

                companycode = dept.Company.Code;
            }
            else
            {
                companycode = ps.OrganizationalUnit.Code;
            }
            Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit ru = new Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit(recruitunit);

            EmployeeDBUpdate employeeDBUpdate = new EmployeeDBUpdate();
            employeeDBUpdate.RecruitInside2(m_emid, psid, companycode, ps.OrganizationalUnit.ID, ru.RecruitActivity.ID);
        }

        /// <summary>
        /// 判断职员是否存在
        /// </summary>
        /// <param name="id">职员ID</param>
        /// <returns>bool</returns>
        public static bool IsExists(Guid id)
        {
            // Existence by id, answered by EmployeeDBInfo.Exists.
            EmployeeDBInfo dbInfo = new EmployeeDBInfo();
            return dbInfo.Exists(id);
        }

        /// <summary>
        /// 判断职员是否存在
        /// </summary>
        /// <param name="code">职员代码</param>
        /// <param name="idCardId">身份证号码</param>
        /// <returns>bool</returns>
        public static bool IsExists(string code, string idCardId)
        {
            // Existence by code and ID card number together. How the two are combined is decided
            // by EmployeeDBInfo.Exists.
            EmployeeDBInfo dbInfo = new EmployeeDBInfo();
            return dbInfo.Exists(code, idCardId);
        }

        /// <summary>
        /// 获取离职信息
        /// </summary>
        /// <param name="id">职员ID</param>
        /// <returns>返回数据集</returns>
        public static DataTable DimissionInfo(Guid id)
        {
            // Returns the dimission table for one employee from EmployeeDBInfo.
            EmployeeDBInfo dbInfo = new EmployeeDBInfo();
            return dbInfo.DimissionInfo(id);
        }

        /// <summary>
        /// 获取退休信息
        /// </summary>
        /// <param name="id">职员ID</param>
        /// <returns>返回数据集</returns>
        public static DataTable RetireInfo(Guid id)
        {
            // Returns the retirement table for one employee from EmployeeDBInfo.
            EmployeeDBInfo dbInfo = new EmployeeDBInfo();
            return dbInfo.RetireInfo(id);
        }

        /// <summary>
        /// 退职原因
        /// </summary>
        /// <param name="id">职员ID</param>
        /// <returns>退职原因</returns>
        public static string DimissionReason(Guid id)
        {
            // The reason text comes from EmployeeDBInfo, looked up by id.
            EmployeeDBInfo dbInfo = new EmployeeDBInfo();
            return dbInfo.DimissionReason(id);
        }

        /// <summary>
        /// 退职原因
        /// </summary>
        /// <param name="code">职员代码</param>
        /// <param name="idCardId">身份证号码</param>
        /// <returns>退职原因</returns>
        public static string DimissionReason(string code, string idCardId)
        {
            // Same lookup as the id overload, keyed by code and ID card number instead.
            EmployeeDBInfo dbInfo = new EmployeeDBInfo();
            return dbInfo.DimissionReason(code, idCardId);
        }



        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equality depends on ID alone, so any Employee with the same Guid is equal whatever its
        /// loaded fields. null and non-Employee objects give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            Employee em = obj as Employee;
            if (em != null && em.ID == this.ID) return true;
            return false;
        }

        public static bool operator ==(Employee item1, Employee item2)
        {
            // Casting to object makes the null tests below use reference comparison. Comparing the
            // Employee operands directly would call this operator again and recurse without end.
            object left = item1;
            object right = item2;

            // Two nulls are equal and one null is not; otherwise the IDs decide, so the operator
            // agrees with Equals.
            if (left == null && right == null) return true;
            if (left == null) return false;
            if (right == null) return false;
            if (item1.ID == item2.ID) return true;
            return false;
        }

        public static bool operator !=(Employee item1, Employee item2)
        {
            // Mirror of operator ==, with each outcome negated; the same object casts keep the
            // null tests from recursing.
            object left = item1;
            object right = item2;

            if (left == null && right == null) return false;
            if (left == null) return true;
            if (right == null) return true;
            if (item1.ID == item2.ID) return false;
            return true;
        }


        /// <summary>
        /// 已开放的用户列表
        /// </summary>
        /// <returns></returns>
        public static DataTable UserList()
        {
            DataTable table;
            // Lists active employees that have a linked user, giving the user id and the employee
            // name, ordered by name.
            string sql = @"Select U.ID,Name From HM_Employees E
                       inner join HRMS_Users U on U.fempid=E.em_id
                        Where E.Status = 1 Order by E.Name";
            DbUtils.RunSelectCommand(sql, out table);
            return table;
        }

        /// <summary>
        /// 从用户列表中获得符合条件的用户集合
        /// </summary>
        /// <param name="fieldname">字段名称</param>
        /// <param name="keywork">关键字</param>
        /// <returns>Null or DataTable</returns>
        public static DataTable GetUserList(string fieldname, string keywork)
        {
            //字段名只能是用户名或真实姓名，不拼入其他文字
            if (fieldname != "name" && fieldname != "realname")
            {
                // The field name appears unquoted as a column name in both the filter and the
                // ORDER BY, so only the two listed values are accepted and anything else throws
                // ArgumentException.
                throw new ArgumentException("fieldname");
            }
            //准备查询语句
            string strSql = "select name as username,realname,id as UserID from users where "
                            + fieldname + " like '%" + EscapeSqlValue(keywork) + "%' order by " + fieldname;
            //实例化查询对象
            EmployeeDBInfo basedf = new EmployeeDBInfo();
            //获取匹配条件的列表
            DataTable Table = basedf.GetUserList(strSql);

            // The keyword is quote-doubled and matched as a substring; EmployeeDBInfo.GetUserList
            // runs the finished statement.
            return Table;
        }

        /// <summary>
        /// 根据职员ID获取职员基础信息
        /// </summary>
        /// <param name="employeeIds"></param>
        /// <returns></returns>
        public static DataTable GetEmployeeBaseInfo(string employeeIds)
        {
            // An empty id string throws before any SQL is built.
            if (employeeIds.Length < 1)
            {
                throw new Exception("EmployeeIds is null!");
            }

            // Each comma-separated id is quote-escaped and wrapped in quotes, so "a,b" becomes
            // 'a','b'. Unlike ToGuidInList, ids are neither parsed nor trimmed. They are compared
            // with the 36-character text of EM_ID, so surrounding spaces prevent a match.
            string[] emIds = employeeIds.Split(',');
            string emIdsStr = "";

            foreach (string emId in emIds)
            {
                if (emIdsStr != "")
                {
                    emIdsStr += ",";
                }
                emIdsStr += "'";
                emIdsStr += EscapeSqlValue(emId);
                emIdsStr += "'";

            }

            StringBuilder sb = new StringBuilder("");
            // Sex '1' maps to the localized male text and any other value to the female text.
            // Further down, work type '1' gives the localized regular-employee label and any other
            // value the intern label.
            sb.Append(@"SELECT A.Name, CASE A.SEX WHEN '1' THEN '" + HRResource.GetResource("男", "009004027053") + "' ELSE '" + HRResource.GetResource("女", "009004027054") + @"' END AS Sex,");
            sb.Append(@"A.EverName, A.IDCardID, RTRIM(CONVERT(CHAR, A.Birthday, 101)) AS Birthday,");
            sb.Append(@"A.NativePlace,A.BirthPlace, B.NationName, A.Telphone, A.Address,");
            sb.Append(@"A.Postalcode, A.EMail,C.Health, RTRIM(D.MarridStatus) AS MarridStatus, E.FamilyOrigin,");
            sb.Append(@"F.PersonalIngredient, CONVERT(CHAR, A.StartWordTime, 101) AS StartWordTime,");
            sb.Append(@"A.ContinueWorkTime, A.WorkTerm, A.EngagerType, A.ContractType, A.EmploymentType,");
            sb.Append(@"A.NowWorkSpeciality, A.IDCardAddress, G.PoliticsStatus, A.PhotoFileName,");
            sb.Append(@"A.DimissionTime,A.Code, A.PayCode,DATEDIFF(YEAR, A.Birthday, GETDATE()) AS Age,");
            sb.Append(@"H.GradauteSchool,H.Speciality, I.DiplomaType,K.Name AS PositionName, ");
            sb.Append(@"L.Name AS JobName, M.Name AS DeptName, O.Name AS CompanyName,");
            sb.Append(@"CASE P.Type_ WHEN '1' THEN '" + HRResource.GetResource("正式员工", "009004027281") + "' ELSE '" + HRResource.GetResource("实习员工", "009004027282") + @"' END AS EmployeeType,");
            sb.Append(@"P.EnterDate, P.IndueDate ");
            sb.Append(@" FROM HM_Employees A ");
            // The code-table joins are inner joins. An employee missing any of nationality,
            // health, married status, family origin, personal ingredient, politics status, a
            // position assignment or work info does not appear. Diploma and department data use
            // left joins and may be null.
            sb.Append(@" JOIN HM_EM_Nation_Code B ON A.Nationality = B.ID ");
            sb.Append(@" JOIN HM_EM_Health_Code C ON A.Health = C.ID ");
            sb.Append(@" JOIN HM_EM_MarriedStatus_Code D ON A.MarriedStatus = D.ID ");
            sb.Append(@" JOIN HM_EM_FamilyOrigin_Code E ON A.FamilyOrigin = E.ID ");
            sb.Append(@" JOIN HM_EM_PersonIngredient_Code F ON A.PersonalIngredient = F.ID ");
            sb.Append(@" JOIN HM_EM_PoliticsStatus_Code G ON A.PoliticsStatus = G.ID ");
            sb.Append(@" LEFT JOIN HM_EM_Diploma_Degree H ON A.EM_ID = H.EM_ID ");
            sb.Append(@" LEFT JOIN HM_EM_Diploma_Code I ON H.Diploma = I.ID ");
            sb.Append(@" JOIN ORG_Position_Employee J ON A.EM_ID = J.EmID ");
            sb.Append(@" JOIN ORG_Position K ON J.PositionID = K.ID ");
            sb.Append(@" JOIN ORG_Job L ON K.JobID = L.ID ");
            sb.Append(@" JOIN ORG_Unit M ON K.UnitID = M.ID ");
            sb.Append(@" LEFT JOIN ORG_Department N ON M.ID = N.UnitID ");
            sb.Append(@" LEFT JOIN ORG_Unit O on O.ID = N.CompanyID ");
            sb.Append(@" JOIN HM_Em_WorkInfo P ON P.EM_ID = J.EmID ");
            // Along with the id list, the final filters require status 1 and a primary assignment,
            // so each employee appears once per diploma row joined in.
            sb.Append(@" WHERE CAST(A.EM_ID AS CHAR(36)) in (" + emIdsStr + ")");
            sb.Append(@" AND Status = '1'");
            sb.Append(@" AND J.IsPrimary = '1' ");

            string sql = sb.ToString();
            DataTable dt;
            // Runs through a new DbInfo rather than the static DbUtils.
            DbInfo db = new DbInfo();
            db.RunSelectCommand(sql, out dt);

            return dt;
        }

        /// <summary>
        /// Write-only. Each assignment is written at once for m_emid through
        /// EmployeeDB.SetIsDataChange.
        /// </summary>
        public bool IsChangeData
        {
            set { EmployeeDB.SetIsDataChange(m_emid, value); }
        }

        /// <summary>
        /// 获取职员类型权限(只过滤总经办权限，其它权限仍管理员角色特有权线)
        /// </summary>
        public DataTable GetNoReportPermissions()
        {
            //菜单报表权限树根据岗位权限打标，包含职员代理岗位的权限
            string sql = @"Select distinct c.id,STUFF(c.Name, 1, CHARINDEX('-',c.Name,0), '') as name,STUFF(c.Name_CHT, 1, CHARINDEX('-',c.Name_CHT,0), '') as Name_CHT,Name_EN,
							c.treelevel,c.sequence,c.parentid 
				            From v_PositionRight as b 
				            join HRMS_Permissions as c on b.rightid =c.id
				            where  b.positionid in 
					            ((Select PositionID From  org_position_employee where EmID=?) 
						        union
						        (select PositionID from HRMS_PositionAgent
						            where Agentor=? and   ?>= BeginTime and ? <= EndTime)) 
				            and c.sequence<1000
				            and (c.SourceID is null Or 
					            (Exists	(select hrms_services.id from hrms_services where hrms_services.id = c.SourceID and (hrms_services.IsUseWorkflow=0 or hrms_services.IsUseWorkflow=2)) 
                                    And c.SourceID is not null))
                            and (c.ParentID<>'8E786925-EC61-46ED-A4E4-532394E9C558' OR  c.ParentID is null)  
                            {0}
				            order by sequence";
            // Gathers distinct permissions attached to any position the employee holds, primary or
            // not, plus positions the employee is currently agent for. STUFF cuts each name up to
            // and including its first hyphen, so "A-B" becomes "B"; a name without a hyphen stays
            // whole because CHARINDEX returns 0. Rows need sequence below 1000, and service-linked
            // permissions need workflow mode 0 or 2. One fixed parent id is excluded, and
            // GetMenuSort fills the {0} slot.
            sql = string.Format(sql, GetMenuSort());
            DataTable dt;
            // The four parameters fill the four ? placeholders in order: employee id, agent id,
            // then the current time twice. An agency therefore counts only while BeginTime ≤ now ≤
            // EndTime.
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("emid", ID), DbUtils.MakeGuidInParam("Agentor", ID), DbUtils.MakeDateTimeInParam("begindate", DateTime.Now), DbUtils.MakeDateTimeInParam("enddate", DateTime.Now) });
            return dt;
        }
        /// <summary>
        /// 获取菜单报表排序
        /// </summary>
        /// <returns></returns>
        private string GetMenuSort()
        {
            //修正原有否菜单 开始
            string sql = "";
            // Adds conditions excluding six fixed permission ids only when the runtime setting is
            // K3Version.Yunnan. Any other setting gets an empty string, which leaves the query
            // unchanged.
            K3Version ver = HRMSRuntime.DbSetting.K3Version;
            if (ver == K3Version.Yunnan)
            {
                sql = @" and c.id <> '7A92B7DB-D49E-4B00-9AF1-281D581BF746' and c.id <> '91F0E7FB-70B8-438A-994C-845A9970FE04'
							and c.id <> 'F24FD5DB-E5E2-43B3-B263-CFA5F802918A' and c.id <> '3D183818-B506-4B70-B468-344B07E0A730'
							and c.id <> 'B142CEA1-0EE6-4318-909C-335DEFB0F90F' and c.id <> 'E052DD2B-964C-46F8-A855-A4EADBDEB000' ";

            }
            //修正原有否菜单 结束
            return sql;
        }

        /// <summary>
        /// 获取功能权限(只过滤总经办权限，其它权限仍管理员角色特有权线)
        /// </summary>

        public DataTable GetPermissions()
        {
            //菜单报表权限树根据岗位权限打标，包含职员代理岗位的权限
            string sql = string.Format(@"
				select distinct c.id,STUFF(c.Name, 1, CHARINDEX('-',c.Name,0), '') as name,c.treelevel,c.sequence,c.parentid 
				from  v_PositionRight as b join HRMS_Permissions as c on b.rightid =c.id
				where b.positionid in (
				(select PositionID 
				from  org_position_employee 
				where EmID=?) 
				union
				(select PositionID from HRMS_PositionAgent
				where Agentor=? and   ?>= BeginTime and ? <= EndTime)
				) and c.sequence<>20100
				order by sequence

			");
            // Uses the same position and agency sources as GetNoReportPermissions, but returns
            // only the trimmed name, not the other-language names. It drops the sequence, service
            // and parent filters and the {0} slot, and excludes sequence 20100 instead.
            // string.Format receives no arguments and leaves the text intact, since the text
            // contains no braces.
            DataTable dt;
            DbInfo dbInfo = new DbInfo();
            // Runs through DbInfo; the parameters follow the placeholder order, as in
            // GetNoReportPermissions.
            dbInfo.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("emid", ID), DbUtils.MakeGuidInParam("Agentor", ID), DbUtils.MakeDateTimeInParam("begindate", DateTime.Now), DbUtils.MakeDateTimeInParam("enddate", DateTime.Now) });
            return dt;
        }


        /// <summary>
        /// 工资
        /// </summary>
        public double Pay
        {
            get
            {
                // Wraps the runtime connection string in braces inside a longer descriptor of
                // key=value settings that GetPaEmpCurData reads. The other settings in that
                // descriptor are fixed text.
                string connStr = @"ConnectString={" + HRMSRuntime.DbSetting.ConnectionString +
                    @"};UserName=Administrator;
					UserID=16394;DBMS Name=Microsoft SQL Server;
					DBMS Version=7.0/2000;SubID=Pa;AcctType=gy;
					Setuptype=rlzy
						";
                // Asks for this single employee's current data, passing 1 and the id text as
                // given.
                ADODB.Recordset rs = EbsPaHr.GetPaEmpCurData(connStr, 1, m_emid.ToString());

                if (!rs.EOF)
                {
                    // Only field index 8 of the first record is read. An empty recordset gives 0,
                    // and the (double) unboxing requires that field to hold a double.
                    object k = ((Field)rs.Fields[8]).Value;
                    if (k != null)
                        return (double)k;
                    else
                        return 0;
                }
                else return 0;
            }
        }

        /// <summary>
        /// 获取职员的学历
        /// </summary>
        /// <returns></returns>
        public string GetEmpDiploma()
        {

            // Takes the first DiplomaType from V_HM_EM_TOPDiplomaDetail for this employee.
            string sql = @"
					SELECT TOP 1 DiplomaType
						FROM V_HM_EM_TOPDiplomaDetail
					WHERE EM_ID = ?
			";
            DbInfo dbInfo = new DbInfo();
            object temp = dbInfo.RunScalarCommand(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("@EmID", ID) });
            // No value gives string.Empty through the default passed to GetStringValue.
            return DbUtils.GetStringValue(temp, string.Empty);
        }


        /// <summary>
        /// 插入职员
        /// </summary>
        /// <param name="k3Number"></param>
        /// <param name="realName"></param>
        /// <param name="IDCardID"></param>
        /// <param name="passportID"></param>
        /// <param name="type"></param>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="positionid"></param>
        /// <param name="inpostDate"></param>
        /// <param name="dynamicData"></param>
        /// <param name="enterGroupDate">入集团日期</param>
        /// <param name="enterCompanyDate">入公司日期</param>
        /// <param name="enterDeptDate">入部门日期</param>
        /// <param name="reJoinGroupDate">集团工龄开始日</param>
        /// <param name="inJobDate">入职日期（加入社会劳动工作日期）</param>
        /// <param name="inJobLevelDate">入现职级日期</param>
        /// <param name="empId">职员ID</param>
        /// <returns></returns>
        public static Guid Create(string k3Number
                        , string realName
                        , string IDCardID
                        , string passportID
                        , int type
                        , string account
                        , byte[] password
                        , Guid positionid
                        , DateTime inpostDate
                        , int employeeType
                        , ArrayList dynamicData
                        , DateTime enterGroupDate
                        , DateTime enterCompanyDate
                        , DateTime enterDeptDate
                        , DateTime reJoinGroupDate
                        , DateTime inJobDate
                        , DateTime inJobLevelDate
                        , DateTime paEffectiveDate
                        , params string[] empId
                        )
        {
            // Forwards the identity, account, position and date arguments to EmployeeDB.Create.
            // empId travels as a params array, so callers may leave it out.
            return EmployeeDB.Create(k3Number,
                                                                        realName,
                                                                        IDCardID,
                                                                        passportID,
                                                                        type,
                                                                        account,
                                                                        password,
                                                                        positionid,
                                                                        inpostDate,
                                                                        employeeType,
                                                                        null,
                                                                        enterGroupDate,
                                                                        enterCompanyDate,
                                                                        enterDeptDate,
                                                                        reJoinGroupDate,
                                                                        inJobDate,
                                                                        inJobLevelDate,
                                                                        paEffectiveDate,
                                                                        empId);
        }

        /// <summary>
        /// 判断身份证号码是否存在
        /// </summary>
        /// <param name="IDCard">身份证号码</param>
        /// <returns>bool</returns>
        public static Employee GetEmployeeIDCard(string IDCard)
        {
            DataTable dt;
            // Matches the ID card text exactly after quote-escaping. Only the first match is used,
            // loaded through the Guid constructor, which throws if the row has disappeared between
            // the two queries.
            string sql = @"SELECT EM_ID
				       FROM HM_EMPLOYEES
				          WHERE IDCardID='" + EscapeSqlValue(IDCard) + "'";
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt.Rows.Count > 0)
            {
                Guid emid = DbUtils.GetGuidValue(dt.Rows[0]["EM_ID"]);
                return new Employee(emid);
            }
            else
                return null;

        }

        /// <summary>
        /// Checks HR_Base_Emp rather than HM_Employees, so its answer can differ from
        /// GetEmployeeIDCard and GetIDCardCount. Returns true when at least one row matches.
        /// </summary>
        public static bool CheckEmployeeIDCard(string IDCard)
        {
            DataTable dt;
            string sql = @"SELECT EM_ID
				       FROM HR_Base_Emp
				          WHERE IDCardID='" + EscapeSqlValue(IDCard) + "'";
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 护照号是否已存在
        /// </summary>
        /// <param name="num">护照号</param>
        /// <returns></returns>
        public static Employee GetEmployeePassport(string num)
        {
            DataTable dt;
            // The passport is matched against the pastportNum column. The first match is loaded
            // through the Guid constructor; no match gives null.
            string sql = @"SELECT EM_ID
				       FROM HM_Employees
				          WHERE pastportNum='" + EscapeSqlValue(num) + "'";
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt.Rows.Count > 0)
            {
                Guid emid = DbUtils.GetGuidValue(dt.Rows[0]["EM_ID"]);
                return new Employee(emid);
            }
            else
                return null;
        }

        /// <summary>
        /// 根据EM_ID获取职工姓名
        /// </summary>
        /// <param name="EM_ID"></param>
        /// <returns></returns>
        public static String GetNameByEmployeeID(Guid EM_ID)
        {
            DataTable dt;

            // The Guid is concatenated into the SQL text. No row gives an empty string; otherwise
            // the first column of the first row is returned.
            string sql = @"SELECT Name
				       FROM HM_Employees
				          WHERE EM_ID='" + EM_ID + @"'";
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt.Rows.Count <= 0)
            {
                return "";
            }

            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 根据用户ID获取职工姓名
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public static String GetNameByUserID(Guid UserID)
        {
            DataTable dt;

            // Finds the employee through the HRMS_Users row whose ID matches. No match gives an
            // empty string.
            string sql = @"SELECT E.Name
				       FROM HM_Employees E
                       INNER JOIN HRMS_Users U on U.FEmpID=E.EM_ID						 
				          WHERE U.ID = '" + UserID + @"'";
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt.Rows.Count <= 0)
            {
                return "";
            }

            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 判断指定身份证号的职员记录行数
        /// </summary>
        /// <param name="IDCard">身份证号码</param>
        /// <returns></returns>
        public static int GetIDCardCount(string IDCard)
        {
            DataTable dt;
            // Counts matching rows in HM_Employees: 0 means the number is unused, and values above
            // 1 show duplicates.
            string sql = @"SELECT EM_ID
				       FROM HM_Employees						 
				          WHERE IDCardID='" + EscapeSqlValue(IDCard) + "'";
            DbUtils.RunSelectCommand(sql, out dt);
            return dt.Rows.Count;
        }


        /// <summary>
        /// 获得职员信息
        /// </summary>
        /// <param name="empid">职员ID</param>
        public static DataTable GetEmployeeInfo(Guid empid)
        {
            DataTable dt;
            DbInfo dbInfo = new DbInfo();
            // Returns the employee's primary position and its unit. An inactive unit, a deleted
            // position or a non-active employee gives an empty table.
            string strSql = @"SELECT  a.EM_ID,
							a.name as EmployeeName,
							c.id as PositionID,
							c.name as PositionName,
							c.code as PositionCode,
							d.id as UnitID,
							d.name as UnitName,
							d.orderCode as UnitCode
						FROM HM_Employees a
						JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID AND b.IsPrimary = '1' 
						JOIN ORG_Position c ON b.PositionID = c.ID 
						JOIN ORG_Unit d ON d.ID = c.UnitID 
						WHERE a.EM_ID = ? 
							AND d.StatusID = 1 
							AND c.IsDelete = 0 
							AND a.Status = 1 order by UnitCode,PositionCode";
            dbInfo.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("EM_ID", empid) });
            return dt;
        }

        /// <summary>
        /// 通过职员手机号查找EmID
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static Guid GetEmIdByMobile(string conn, string mobile, out string name)
        {
            // Employees are searched first, and HR_SMS_OuterLinkman is tried only when no employee
            // matches, so an employee wins over an outside contact with the same number. The
            // parameter sizes differ: 100 characters for employees, 40 for contacts.
            name = "";
            string sql = @"select em_id,name from hm_employees where mobile=?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, Isolation.ReadCommitted, conn, out dt, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("mobile", mobile, 100) });

            if (dt == null || dt.Rows.Count == 0)
            {
                sql = @"select id,name from HR_SMS_OuterLinkman where mobile=?";
                DbUtils.RunSelectCommand(sql, Isolation.ReadCommitted, conn, out dt, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("mobile", mobile, 40) });
                if (dt == null || dt.Rows.Count == 0)
                    return Guid.Empty;
            }
            // Whichever table answered, its first row supplies the name and its first column the
            // id. With no match in either table the method has already returned Guid.Empty, with
            // name left empty.
            name = dt.Rows[0]["name"].ToString();
            return new Guid(dt.Rows[0][0].ToString());
        }

        /// <summary>
        /// 获取指定组织下的职员信息
        /// </summary>
        /// <param name="unitid">组织ID</param>
        /// <returns></returns>
        public static DataTable GetEmployeeListByUnitID(Guid unitid)
        {
            DataTable dt;
            // The unit is loaded only for its Code, which becomes a LIKE prefix, so the unit and
            // every unit whose code starts with that text are covered.
            string orgCode = OrganizationalUnit.GetOrganizationalUnit(unitid).Code;
            DbInfo dbInfo = new DbInfo();
            // Every position row of the employee is returned, not only the primary one, so a
            // person appears once per position. Labels mark rehires (engagerType '2'), part-time
            // posts, borrowed-out (0) and borrowed-in (1) posts, and the unit of a primary post
            // under transfer. Only one fixed framework id, active units, undeleted positions and
            // active employees are included.
            string strSql = @"SELECT  a.EM_ID, a.Code as EmployeeCode,
							'EmployeeName'=case when a.engagerType='2' then a.name +'" + HRResource.GetResource("[返聘]", "009004027283") + @"'
                                                else a.name end,
                            a.Mobile,a.Email,
							c.id as PositionID,
							'PositionName' = CASE WHEN B.IsPrimary = '1' and B.TempTransferType is NULL THEN c.name 
								WHEN B.IsPrimary <> '1' and B.TempTransferType is NULL THEN c.Name +'" + HRResource.GetResource("[兼职]",
"009004025515") + @"'
								WHEN  B.TempTransferType = 0 THEN c.Name +'" + HRResource.GetResource("[借调调出]", "009004027284") + @"'
								WHEN  B.TempTransferType = 1 THEN c.Name +'" + HRResource.GetResource("[借调调入]", "009004027285") + @"'
								END,
							c.code as PositionCode,
							d.id as UnitID,
							'UnitName' = case when B.IsPrimary = '1' and B.TempTransferType is not  NULL THEN d.FullName +'" + HRResource.GetResource("[借调后所属组织单元]",
"009004027286") + @"'
							  Else d.FullName End ,
							d.orderCode as UnitCode,
                            f.Name as EmployeeType,
                            b.index_,
                            a.engagerType
						FROM HM_Employees a
                        left JOIN HM_EM_WorkInfo e ON e.EM_ID = a.EM_ID
                        left JOIN HM_EM_WorkType f ON e.Type_ = f.ID
						JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID 
						JOIN ORG_Position c ON b.PositionID = c.ID 
						JOIN ORG_Unit d ON d.ID = c.UnitID 
						WHERE d.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'
							AND d.Code LIKE '" + orgCode + @"%' 
							AND d.StatusID = 1 
							AND c.IsDelete = 0 
							AND a.Status = 1 order by UnitCode,PositionCode,b.index_,a.name ";
            dbInfo.RunSelectCommand(strSql, out dt);
            return dt;
        }


        /// <summary>
        /// 根据职员ID获取所有岗位
        /// </summary>
        /// <param name="emid">职员ID</param>
        /// <returns></returns>
        public static DataTable GetPositionByEmid(Guid emid)
        {
            DataTable dt = null;
            string sql = string.Empty;
            // IsPrimaryPosition is 1 only for the primary row without a temporary transfer. The id
            // is written in as text, and the same fixed framework and status filters apply as in
            // GetEmployeeListByUnitID.
            sql = "\r\n						SELECT  a.EM_ID,\r\n						c.id as PositionID,\r\n						'PositionName' = CASE WHEN B.IsPrimary = '1' and B.TempTransferType is NULL THEN c.name \r\n						WHEN B.IsPrimary <> '1' and B.TempTransferType is NULL THEN c.Name +'" + HRResource.GetResource("[兼职]", "009004025515") + @"'
						WHEN  B.TempTransferType = 0 THEN c.Name +'" + HRResource.GetResource("[借调调出]", "009004027284") + @"'
						WHEN  B.TempTransferType = 1 THEN c.Name +'" + HRResource.GetResource("[借调调入]", "009004027285") + @"' END,
						'IsPrimaryPosition'= CASE WHEN B.IsPrimary = '1' and B.TempTransferType is NULL THEN 1
						else 0 end ,
						c.code as PositionCode						
						FROM HM_Employees a
						JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID 
						JOIN ORG_Position c ON b.PositionID = c.ID 
						JOIN ORG_Unit d ON d.ID = c.UnitID 
						WHERE d.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'						
						AND d.StatusID = 1 
						AND c.IsDelete = 0 
						AND a.Status = 1 
						AND EM_ID='" + emid + @"' 
						order by PositionCode,b.index_,a.name 
					";
            // Runs through DbUtils with read-committed isolation.
            DbUtils.RunSelectCommand(sql, Isolation.ReadCommitted, out dt);
            return dt;
        }

        /// <summary>
        /// 获取指定组织下的职员信息
        /// </summary>
        /// <param name="unitid">组织ID</param>
        /// <returns></returns>
        public static DataTable GetEmpByUnitID(Guid unitid)
        {
            DataTable dt;
            // The left joins keep employees whose work info, grade or job rows are missing.
            // However, the WHERE conditions on M require a unit in the fixed framework whose code
            // starts with the selected unit's code, so an employee without such a primary-position
            // unit drops out.
            string orgCode = OrganizationalUnit.GetOrganizationalUnit(unitid).Code;
            DbInfo dbInfo = new DbInfo();
            string strSql = @" SELECT A.EM_ID,A.NAME AS EMPLOYEENAME,C.NAME AS POSITIONNAME,D.NAME AS JOBNAME,
								   E.NAME AS LEVELNAME,F.NAME AS GRADENAME,M.NAME AS UNITNAME, 
								   CASE A.SEX WHEN '1' THEN '" + HRResource.GetResource("男", "009004027053") + @"' ELSE '" + HRResource.GetResource("女",
"009004027054") + @"' END AS SEX, 
								   A.CODE,A.IDCARDID,
								   C.CODE AS POSITIONCODE,M.ORDERCODE AS UNITCODE,b.index_
							FROM HM_EMPLOYEES A  
							LEFT JOIN HM_Em_WorkInfo u ON a.EM_ID = u.EM_ID  
							LEFT JOIN HM_EM_WorkType v ON v.ID = u.Type_   
							LEFT JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID AND b.IsPrimary = '1'  
							LEFT JOIN ORG_Position c ON b.PositionID = c.ID AND c.IsDelete = '0'  
							LEFT JOIN ORG_Unit m ON m.ID = c.UnitID AND m.StatusID = '1'  
							LEFT JOIN ORG_Unit x ON x.ID = m.ID AND x.StatusID = '1'  
							LEFT JOIN ORG_Unit y ON y.ID = x.ID AND y.StatusID = '1'  
							LEFT JOIN ORG_Unit z ON z.ID = x.ID AND z.StatusID = '1'  
							LEFT JOIN Org_JobClass e ON e.ID = u.GradeID AND e.IsDeleted = '0'  
							LEFT JOIN ORG_Job d ON c.JobID = d.ID AND d.IsDelete = '0'  
							LEFT JOIN Org_JobGrade f ON f.ID = e.GradeID AND f.IsDelete = '0' 
							WHERE M.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'  
							AND M.Code LIKE '" + orgCode + @"%' 
							AND A.Status = 1 ORDER BY UNITCODE,POSITIONCODE,B.INDEX_";
            dbInfo.RunSelectCommand(strSql, out dt);
            return dt;
        }

        /// <summary>
        /// 获取指定组织下的职员信息
        /// </summary>
        /// <param name="unitid">组织ID</param>
        /// <param name="field">需显示的字段及条件</param>
        /// <returns></returns>
        public static DataTable GetEmpByUnitID(Guid unitid, string[] field)
        {
            DataTable dt;
            // field must hold at least three entries. field[0] is appended after a comma as extra
            // select columns, field[1] as extra join text, and field[2] as an extra AND condition.
            // An empty entry skips its part. The pieces are inserted as given, so they must be
            // valid SQL against the aliases a, b, c, d, e, f, m, u and v.
            string orgCode = OrganizationalUnit.GetOrganizationalUnit(unitid).Code;
            DbInfo dbInfo = new DbInfo();
            string strSql = @" SELECT A.EM_ID,A.NAME AS EMPLOYEENAME,C.NAME AS POSITIONNAME,D.NAME AS JOBNAME,
								   E.NAME AS LEVELNAME,F.NAME AS GRADENAME,M.NAME AS UNITNAME, 
								   CASE A.SEX WHEN '1' THEN '" + HRResource.GetResource("男", "009004027053") + @"' ELSE '" + HRResource.GetResource("女",
"009004027054") + @"' END AS SEX, 
								   A.CODE,A.IDCARDID,
								   C.CODE AS POSITIONCODE,M.ORDERCODE AS UNITCODE,b.index_ ";
            if (field[0] != "")
            {
                strSql += "," + field[0] + " ";
            }
            strSql += @"
					FROM HM_EMPLOYEES A  
					LEFT JOIN HM_Em_WorkInfo u ON a.EM_ID = u.EM_ID  
					LEFT JOIN HM_EM_WorkType v ON v.ID = u.Type_   
					LEFT JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID AND b.IsPrimary = '1'  
					LEFT JOIN ORG_Position c ON b.PositionID = c.ID AND c.IsDelete = '0'  
					LEFT JOIN ORG_Unit m ON m.ID = c.UnitID AND m.StatusID = '1'  
					LEFT JOIN ORG_Unit x ON x.ID = m.ID AND x.StatusID = '1'  
					LEFT JOIN ORG_Unit y ON y.ID = x.ID AND y.StatusID = '1'  
					LEFT JOIN ORG_Unit z ON z.ID = x.ID AND z.StatusID = '1'  
					LEFT JOIN Org_JobClass e ON e.ID = u.GradeID AND e.IsDeleted = '0'  
					LEFT JOIN ORG_Job d ON c.JobID = d.ID AND d.IsDelete = '0'  
					LEFT JOIN Org_JobGrade f ON f.ID = e.GradeID AND f.IsDelete = '0' ";
            if (field[1] != "")
            {
                strSql += " " + field[1] + " ";
            }
            strSql += @"
					WHERE M.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'  
					AND M.Code LIKE '" + orgCode + "%' ";
            // Example: field = {"u.EnterDate", "", "u.Type_ = 1"} adds ", u.EnterDate" to the
            // columns, no joins, and " AND u.Type_ = 1" after the code filter.
            if (field[2] != "")
            {
                strSql += " AND " + field[2];
            }
            strSql += @"
					 ORDER BY UNITCODE,POSITIONCODE,b.index_";
            dbInfo.RunSelectCommand(strSql, out dt);
            return dt;
        }

        /// <summary>
        /// 按组织机构展示岗位汇报信息
        /// </summary>
        /// <param name="unitid"></param>
        /// <returns></returns>
        public static DataTable GetEmployeeListByUnitID(Guid unitid, int showLevel)
        {
            DataTable dt;
            // The selected unit's code is the root of the depth-limited search built below.
            string orgCode = OrganizationalUnit.GetOrganizationalUnit(unitid).Code;
            string widecode = orgCode;
            string sqlcon = " d.Code LIKE '" + widecode + "'";
            // Builds one LIKE term per depth, where each underscore matches one character. With
            // code "01" and showLevel 1 the condition becomes "d.Code LIKE '01' or d.Code LIKE
            // '01' or d.Code LIKE '01.____'". That lists the unit itself and units exactly one
            // dotted four-character segment below it; showLevel 2 adds '01.____.____'.
            for (int i = 0; i < showLevel + 1; i++)
            {
                sqlcon += " or d.Code LIKE '" + widecode;
                for (int j = 0; j < i; j++)
                {
                    sqlcon += ".____";
                }
                sqlcon += "'";
            }

            DbInfo dbInfo = new DbInfo();
            string strSql = @"SELECT  a.EM_ID, a.Code as EmployeeCode,
							'EmployeeName'=case when a.engagerType='2' then a.name +'" + HRResource.GetResource("[返聘]", "009004027283") + @"'
                                                else a.name end,
                            a.Mobile,a.Email,
							c.id as PositionID,
							'PositionName' = CASE WHEN B.IsPrimary = '1' and B.TempTransferType is NULL THEN c.name 
								WHEN B.IsPrimary <> '1' and B.TempTransferType is NULL THEN c.Name +'" + HRResource.GetResource("[兼职]",
"009004025515") + @"'
								WHEN B.TempTransferType = 0 THEN c.Name +'" + HRResource.GetResource("[借调调出]", "009004027284") + @"'
								WHEN B.TempTransferType = 1 THEN c.Name +'" + HRResource.GetResource("[借调调入]", "009004027285") + @"'
								END,
							c.code as PositionCode,
							d.id as UnitID,
							'UnitName' = case when B.IsPrimary = '1' and B.TempTransferType is not  NULL THEN d.FullName +'" + HRResource.GetResource("[借调后所属组织单元]",
"009004027286") + @"'
							  Else d.FullName End ,
							d.orderCode as UnitCode,
						    f.Name as EmployeeType,b.index_,
                            a.engagerType
						FROM HM_Employees a
                        left JOIN HM_EM_WorkInfo e ON e.EM_ID = a.EM_ID
                        left JOIN HM_EM_WorkType f ON e.Type_ = f.ID
						JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID
						JOIN ORG_Position c ON b.PositionID = c.ID 
						JOIN ORG_Unit d ON d.ID = c.UnitID 
						WHERE d.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'
							AND  (" + sqlcon + @")
							AND d.StatusID = 1 
							AND c.IsDelete = 0 
							AND a.Status = 1 order by UnitCode,PositionCode,b.index_,a.name";
            dbInfo.RunSelectCommand(strSql, out dt);

            return dt;
        }

        /// <summary>
        /// 根据过滤范围获取职员责息
        /// </summary>
        /// <param name="rangeCodes">过滤范围</param>
        /// <param name="returnRecords">返回行数</param>
        /// <param name="fuzzyKey">模糊查询关键字（对职工代码和职工名称）</param>
        /// <returns></returns>
        public static DataTable GetEmpListByRangeCode(String[] rangeCodes, int returnRecords, string fuzzyKey)
        {
            // 避免传入的关键字中含有单引号影响实际sql的性能
            fuzzyKey = fuzzyKey.Replace("'", "''");
            // Each range code is escaped and turned into a prefix LIKE, and the terms are joined
            // with OR. An employee qualifies when one of their positions sits in a unit under any
            // of the codes.
            StringBuilder sql = new StringBuilder("");
            for (int i = 0; i < rangeCodes.Length; i++)
            {
                if (sql.Length == 0)
                {
                    sql.Append(" d.Code LIKE '" + EscapeSqlValue(rangeCodes[i].ToString()) + "%'");
                }
                else
                {
                    sql.Append(" or d.Code LIKE '" + EscapeSqlValue(rangeCodes[i].ToString()) + "%'");
                }
            }
            string condition = sql.ToString();
            DataTable dt;
            // TOP keeps returnRecords rows of the name-ordered result, and the key is matched as a
            // substring of either the code or the name. This query has no employee status
            // condition, so employees in any status can appear.
            String strSql = @"SELECT TOP " + returnRecords.ToString() + @" a.EM_ID as EmployeeID, a.Code as EmployeeCode,
							'EmployeeName'=case when a.engagerType='2' then a.name +'" + HRResource.GetResource("[返聘]", "009004027283") + @"'
                                                else a.name end,
                            'PositionName' = CASE WHEN B.IsPrimary = '1' and B.TempTransferType is NULL THEN c.name 
								WHEN B.IsPrimary <> '1' and B.TempTransferType is NULL THEN c.Name +'" + HRResource.GetResource("[兼职]",
"009004025515") + @"'
								WHEN B.TempTransferType = 0 THEN c.Name +'" + HRResource.GetResource("[借调调出]", "009004027284") + @"'
								WHEN B.TempTransferType = 1 THEN c.Name +'" + HRResource.GetResource("[借调调入]", "009004027285") + @"'
								END,
							'UnitName' = case when B.IsPrimary = '1' and B.TempTransferType is not  NULL THEN d.FullName +'" + HRResource.GetResource("[借调后所属组织单元]",
"009004027286") + @"'
							  Else d.FullName End
						FROM HM_Employees a
                        left JOIN HM_EM_WorkInfo e ON e.EM_ID = a.EM_ID
                        left JOIN HM_EM_WorkType f ON e.Type_ = f.ID
						JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID
						JOIN ORG_Position c ON b.PositionID = c.ID 
						JOIN ORG_Unit d ON d.ID = c.UnitID 
						WHERE d.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'
							AND (a.Code like '%" + fuzzyKey + "%' or a.Name like '%" + fuzzyKey + @"%')
							AND  (" + condition + @")
							AND d.StatusID = 1 
							AND c.IsDelete = 0 
							order by a.name";
            DbUtils.RunSelectCommand(strSql, out dt);
            return dt;
        }
        /// <summary>
        /// 获取指定岗位下的职员信息
        /// </summary>
        /// <param name="positionid">岗位ID</param>
        /// <returns></returns>
        public static DataTable GetEmployeeListByPositionID(Guid positionid)
        {
            DataTable dt;

            DbInfo dbInfo = new DbInfo();
            // Same column set as GetEmployeeListByUnitID plus TempTransferType, for one position
            // bound as a parameter. Rows are ordered by assignment index first.
            string strSql = @"SELECT  a.EM_ID, a.Code as EmployeeCode,
							'EmployeeName'=case when a.engagerType='2' then a.name +'" + HRResource.GetResource("[返聘]", "009004027283") + @"'
                                                else a.name end,
                            a.Mobile,a.Email,
							c.id as PositionID,	
							'PositionName' = CASE WHEN B.IsPrimary = '1' and B.TempTransferType is NULL THEN c.name 
								WHEN B.IsPrimary <> '1' and B.TempTransferType is NULL THEN c.Name +'" + HRResource.GetResource("[兼职]",
"009004025515") + @"'
								WHEN B.TempTransferType = 0 THEN c.Name +'" + HRResource.GetResource("[借调调出]", "009004027284") + @"'
								WHEN B.TempTransferType = 1 THEN c.Name +'" + HRResource.GetResource("[借调调入]", "009004027285") + @"'
								END,
							c.code as PositionCode,
							d.id as UnitID,
							 'UnitName' = case when B.IsPrimary = '1' and B.TempTransferType is not  NULL THEN d.FullName +'" + HRResource.GetResource("[借调后所属组织单元]",
"009004027286") + @"'
							  Else d.FullName End ,
							d.orderCode as UnitCode,
						    f.Name as EmployeeType,
                            a.engagerType,b.TempTransferType
						FROM HM_Employees a
                        left JOIN HM_EM_WorkInfo e ON e.EM_ID = a.EM_ID
                        left JOIN HM_EM_WorkType f ON e.Type_ = f.ID
						JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID
						JOIN ORG_Position c ON b.PositionID = c.ID 
						JOIN ORG_Unit d ON d.ID = c.UnitID 
						WHERE d.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'
							AND c.id = ? 
							AND d.StatusID = 1 
							AND c.IsDelete = 0 
							AND a.Status = 1 order by b.index_,UnitCode,PositionCode,a.name";
            dbInfo.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", positionid) });
            return dt;
        }

        /// <summary>
        /// 获取指定岗位下的职员信息
        /// </summary>
        /// <param name="positionid">岗位ID</param>
        /// <returns></returns>
        public static DataTable GetEmpByPositionID(Guid positionid)
        {
            DataTable dt;
            DbInfo dbInfo = new DbInfo();
            // Same shape as GetEmpByUnitID, filtered to one position bound as a parameter; only
            // primary assignments join.
            string strSql = @" SELECT A.EM_ID,A.NAME AS EMPLOYEENAME,C.NAME AS POSITIONNAME,D.NAME AS JOBNAME, 
								   E.NAME AS LEVELNAME,F.NAME AS GRADENAME,M.NAME AS UNITNAME, 
								   CASE A.SEX WHEN '1' THEN '" + HRResource.GetResource("男", "009004027053") + @"' ELSE '" + HRResource.GetResource("女",
"009004027054") + @"' END AS SEX, 
								   A.CODE,A.IDCARDID, 
								   C.CODE AS POSITIONCODE,M.ORDERCODE AS UNITCODE   
							FROM HM_EMPLOYEES A   
							LEFT JOIN HM_Em_WorkInfo u ON a.EM_ID = u.EM_ID  
							LEFT JOIN HM_EM_WorkType v ON v.ID = u.Type_   
							LEFT JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID AND b.IsPrimary = '1'  
							LEFT JOIN ORG_Position c ON b.PositionID = c.ID AND c.IsDelete = '0'  
							LEFT JOIN ORG_Unit m ON m.ID = c.UnitID AND m.StatusID = '1'  
							LEFT JOIN ORG_Unit x ON x.ID = m.ID AND x.StatusID = '1'  
							LEFT JOIN ORG_Unit y ON y.ID = x.ID AND y.StatusID = '1'  
							LEFT JOIN ORG_Unit z ON z.ID = x.ID AND z.StatusID = '1'  
							LEFT JOIN Org_JobClass e ON e.ID = u.GradeID AND e.IsDeleted = '0' 
							LEFT JOIN ORG_Job d ON c.JobID = d.ID AND d.IsDelete = '0' 
							LEFT JOIN Org_JobGrade f ON f.ID = e.GradeID AND f.IsDelete = '0' 
							WHERE M.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'  
							AND C.id = ?  
							AND A.Status = 1 ORDER BY UNITCODE,POSITIONCODE,b.index_";
            dbInfo.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", positionid) });
            return dt;
        }

        /// <summary>
        /// 获取指定岗位ID的职员列表
        /// </summary>
        /// <param name="positionid"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public static DataTable GetEmpByPositionID(Guid positionid, string[] field)
        {
            DataTable dt;
            DbInfo dbInfo = new DbInfo();
            // Same three-part field contract as GetEmpByUnitID(unitid, field), here around a
            // single position id.
            string strSql = @" SELECT A.EM_ID,A.NAME AS EMPLOYEENAME,C.NAME AS POSITIONNAME,D.NAME AS JOBNAME, 
								   E.NAME AS LEVELNAME,F.NAME AS GRADENAME,M.NAME AS UNITNAME, 
								   CASE A.SEX WHEN '1' THEN '" + HRResource.GetResource("男", "009004027053") + @"' ELSE '" + HRResource.GetResource("女",
"009004027054") + @"' END AS SEX, 
								   A.CODE,A.IDCARDID, 
								   C.CODE AS POSITIONCODE,M.ORDERCODE AS UNITCODE ";
            if (field[0] != "")
            {
                strSql += "," + field[0] + " ";
            }
            strSql += @"
					FROM HM_EMPLOYEES A   
					LEFT JOIN HM_Em_WorkInfo u ON a.EM_ID = u.EM_ID  
					LEFT JOIN HM_EM_WorkType v ON v.ID = u.Type_   
					LEFT JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID AND b.IsPrimary = '1'  
					LEFT JOIN ORG_Position c ON b.PositionID = c.ID AND c.IsDelete = '0'  
					LEFT JOIN ORG_Unit m ON m.ID = c.UnitID AND m.StatusID = '1'  
					LEFT JOIN ORG_Unit x ON x.ID = m.ID AND x.StatusID = '1'  
					LEFT JOIN ORG_Unit y ON y.ID = x.ID AND y.StatusID = '1'  
					LEFT JOIN ORG_Unit z ON z.ID = x.ID AND z.StatusID = '1'  
					LEFT JOIN Org_JobClass e ON e.ID = u.GradeID AND e.IsDeleted = '0' 
					LEFT JOIN ORG_Job d ON c.JobID = d.ID AND d.IsDelete = '0' 
					LEFT JOIN Org_JobGrade f ON f.ID = e.GradeID AND f.IsDelete = '0' ";
            if (field[1] != "")
            {
                strSql += " " + field[1] + " ";
            }
            strSql += @"
					WHERE M.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'  
					AND C.id = ?  ";
            if (field[2] != "")
            {
                strSql += " AND " + field[2];
            }
            strSql += @"
					ORDER BY UNITCODE,POSITIONCODE,b.index_";

            dbInfo.RunSelectCommand(strSql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", positionid) });
            return dt;
        }

        /// <summary>
        /// 获取指定职员ID的职员信息
        /// </summary>
        /// <param name="EmpIDs">职员ID</param>
        /// <returns></returns>
        public static DataTable GetEmployeeListByEmpIDs(string EmpIDs)
        {
            DataTable dt;
            DbInfo dbInfo = new DbInfo();
            string strSql = @"SELECT  a.EM_ID, a.Code as EmployeeCode,
							'EmployeeName'=case when a.engagerType='2' then a.name +'" + HRResource.GetResource("[返聘]", "009004027283") + @"'
                                                else a.name end,
							c.id as PositionID,
							'PositionName' = CASE WHEN B.IsPrimary = '1' and B.TempTransferType is NULL THEN c.name 
								WHEN B.IsPrimary <> '1'and B.TempTransferType is NULL THEN c.Name +'" + HRResource.GetResource("[兼职]",
"009004025515") + @"'
								WHEN  B.TempTransferType = 0 THEN c.Name +'" + HRResource.GetResource("[借调调出]", "009004027284") + @"'
								WHEN  B.TempTransferType = 1 THEN c.Name +'" + HRResource.GetResource("[借调调入]", "009004027285") + @"'
								END,
							c.code as PositionCode,
							d.id as UnitID,
							'UnitName' = case when B.IsPrimary = '1' and B.TempTransferType is not  NULL THEN d.FullName +'" + HRResource.GetResource("[借调后所属组织单元]",
"009004027286") + @"'
							  Else d.FullName End ,
							d.orderCode as UnitCode,
						    f.Name as EmployeeType,
                            a.engagerType
						FROM HM_Employees a
                        left JOIN HM_EM_WorkInfo e ON e.EM_ID = a.EM_ID
                        left JOIN HM_EM_WorkType f ON e.Type_ = f.ID
						JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID 
						JOIN ORG_Position c ON b.PositionID = c.ID 
						JOIN ORG_Unit d ON d.ID = c.UnitID 
						WHERE d.FrameworkID = 'efd9de08-df92-48c9-9ad4-adfdbf66af2b'						 
							AND d.StatusID = 1 
							AND c.IsDelete = 0 
							AND a.Status = 1";
            // Ids here are separated by '|', not by commas as in GetEmployeesByEmpIDs. Empty
            // pieces, such as one after a trailing '|', are skipped, and each id is quote-escaped.
            // Example: "x|y|" gives 'x','y'.
            string[] empid = EmpIDs.Split(new char[] { '|' });
            string strempid = "";
            foreach (string t_empid in empid)
            {
                if (t_empid != "")
                {
                    if (strempid == "")
                    {
                        strempid = strempid + "'" + EscapeSqlValue(t_empid) + "'";
                    }
                    else
                    {
                        strempid = strempid + ",'" + EscapeSqlValue(t_empid) + "'";
                    }
                }
            }
            strSql += "AND a.EM_ID in (" + strempid + ") order by UnitCode,PositionCode,b.index_";
            dbInfo.RunSelectCommand(strSql, out dt);
            return dt;
        }

        /// <summary>
        /// 根据ID获取职员信息
        /// </summary>
        /// <param name="empIDs"></param>
        /// <returns></returns>
        public static DataTable GetEmployeesByEmpIDs(string empIDs)
        {
            DataTable dt;
            // Ids go through ToGuidInList, so each must parse as a Guid or a FormatException is
            // thrown before the query runs. Only active employees' primary, undeleted positions
            // are returned, ordered by position code.
            string strSql = @"SELECT  a.EM_ID,c.ID as PositionID,c.UnitID,
							a.name as employeename,
							c.name as positionname
						FROM HM_Employees a
                        JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID and a.Status = 1 and b.IsPrimary=1
						JOIN ORG_Position c ON b.PositionID = c.ID and c.IsDelete = 0

						WHERE a.EM_ID in (" + ToGuidInList(empIDs) + ") order by c.Code";
            DbUtils.RunSelectCommand(strSql, Isolation.ReadCommitted, out dt);
            return dt;
        }


        /// <summary>
        /// 按职员姓名或者职员编码查询，获得满足条件的所有职员编码
        /// </summary>
        /// <param name="names">职员姓名，可为空</param>
        /// <param name="codes">职员编码，可为空</param>
        /// <param name="permissionCodes">数据权限，可为空</param>
        /// <returns></returns>
        public static Guid[] GetEmployeeIDs(string[] names, string[] codes, string[] permissionCodes)
        {
            // Conditions are collected as text, each starting with " AND ". They are later
            // rewrapped so that names and codes combine with OR inside one pair of parentheses.
            System.Text.StringBuilder strCondition = new System.Text.StringBuilder();
            int count = 0;

            #region 条件赋值
            //条件
            if (names != null)
            {
                //数量
                if ((count = names.Length) > 0)
                {
                    // A single name is matched as a substring with LIKE; several names must match
                    // exactly through IN.
                    if (count == 1)
                    {
                        strCondition.AppendFormat(" AND emp.Name LIKE '%{0}%' ", EscapeSqlValue(names[0]));
                    }
                    else
                    {
                        strCondition.AppendFormat(" AND emp.Name IN ('{0}' ", EscapeSqlValue(names[0]));

                        for (int i = 1; i < count; i++)
                        {
                            strCondition.AppendFormat(" ,'{0}' ", EscapeSqlValue(names[i]));
                        }

                        strCondition.Append(" ) ");
                    }
                }
            }

            if (codes != null)
            {
                //数量
                if ((count = codes.Length) > 0)
                {
                    // A code condition joins an existing name condition with OR. Without a name
                    // condition it gets the leading " AND " that the later rewrite expects.
                    if (strCondition.Length > 0)
                    {
                        strCondition.Append(" OR ");
                    }
                    else
                    {
                        strCondition.Append(" AND ");
                    }

                    if (count == 1)
                    {
                        strCondition.AppendFormat(" emp.Code LIKE '%{0}%' ", EscapeSqlValue(codes[0]));
                    }
                    else
                    {
                        strCondition.AppendFormat(" emp.Code IN ('{0}' ", EscapeSqlValue(codes[0]));

                        for (int i = 1; i < count; i++)
                        {
                            strCondition.AppendFormat(",'{0}'", EscapeSqlValue(codes[i]));
                        }

                        strCondition.Append(" ) ");
                    }
                }
            }


            #endregion

            // With neither names nor codes no query runs, and an empty array comes back.
            if (strCondition.Length > 0)
            {
                //获取满足条件的职员
                DataTable dt;
                string sql = @"SELECT emp.EM_ID FROM HM_Employees AS emp
									LEFT JOIN ORG_Position_Employee AS pe    ON pe.EmID = emp.EM_ID  AND pe.IsPrimary = 1 
									LEFT JOIN ORG_Position AS pos ON pe.PositionID = pos.ID   AND pos.IsDelete = '0'  
									LEFT JOIN ORG_Unit AS unit ON unit.ID = pos.UnitID AND unit.StatusID = '1' 
									WHERE 1 = 1 ";

                // Remove(0, 5) drops exactly the leading " AND " and replaces it with " AND (".
                // Example: names {"abc"} and codes {"01","02"} give, spacing aside, AND (emp.Name
                // LIKE '%abc%' OR emp.Code IN ('01','02')).
                strCondition.Remove(0, 5).Insert(0, " AND (").Append(" ) ");
                strCondition.Insert(0, sql);

                //如果有权限
                if (permissionCodes != null && (count = permissionCodes.Length) > 0)
                {
                    // Each permission code admits its own unit and the units below it: "01"
                    // matches "01" and "01.%", but not "010". With no permission codes the query
                    // gets AND 1 = 2, so a null or empty permission list returns no employees.
                    strCondition.AppendFormat(" AND ((unit.Code = '{0}' OR unit.Code LIKE '{0}.%') ",
                        EscapeSqlValue(permissionCodes[0]));

                    for (int i = 1; i < count; i++)
                    {
                        strCondition.AppendFormat(" OR (unit.Code = '{0}' OR unit.Code LIKE '{0}.%') ",
                        EscapeSqlValue(permissionCodes[i]));
                    }

                    strCondition.Append(" ) ");
                }
                else
                {
                    //屏蔽所有职员
                    strCondition.Append(" AND 1 = 2 ");
                }



                DbUtils.RunSelectCommand(strCondition.ToString(), out dt);

                //取出集合
                count = dt.Rows.Count;

                Guid[] emids = new Guid[count];

                //遍历所有
                for (int i = 0; i < count; i++)
                {
                    // The cast requires EM_ID to come back as a Guid, that is, from a
                    // uniqueidentifier column.
                    emids[i] = (Guid)dt.Rows[i]["EM_ID"];
                }

                return emids;
            }
            else
            {
                //没有条件返回
                return new Guid[0];
            }
        }


        /// <summary>
        /// 获取职员的流程状态
        /// </summary>
        /// <param name="empId"></param>
        /// <returns></returns>
        public static string GetEmployeeProcessStatus(Guid empId)
        {
            // A null scalar maps to "0". Any exception from the query is caught and its message
            // returned in place of a status, so callers receive either a status number as text or
            // an error message.
            string flowStatus = "";
            string sql = "select ProcessStatus from hm_employees where em_id=?";
            try
            {
                object processStatus = DbUtils.RunScalarCommand(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("emid", empId) });
                if (processStatus == null)
                    flowStatus = "0";
                else
                    flowStatus = processStatus.ToString();
            }
            catch (Exception ex)
            {
                flowStatus = ex.Message;
            }
            return flowStatus;
        }

        public static void AuditEmployeeArchive(string[] al, int Status, Guid UserID)
        {
            // The id array, the target status and the acting user id are forwarded together.
            EmployeeDB.AuditEmployeeArchive(al, Status, UserID);
        }

        public static int GetArchiveAuditStatus(Guid EmID)
        {
            // Returns the audit status number as EmployeeDB reports it.
            return EmployeeDB.GetArchiveAuditStatus(EmID);
        }

        /// <summary>
        /// 获取职员职务
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="jobId"></param>
        public static void GetJobId(Guid empId, ref object jobId)
        {
            // Both placeholders receive empId, so the row matches a user whose FEmpID or whose own
            // ID equals it; either an employee id or a user id can be passed. Only the primary,
            // undeleted position counts. A missing or null value stores an empty string; otherwise
            // the JobID text is stored.
            string sql = @"select c.JobID
							FROM HRMS_Users a                           
                            inner join ORG_Position_Employee b on a.FEmpID=b.emid AND b.IsPrimary = '1'
							inner join ORG_Position c ON b.PositionID = c.ID AND c.IsDelete = '0'  
							where a.FEmpID=? or a.ID=?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("FEmpID", empId), DbUtils.MakeGuidInParam("FEmpID", empId) });
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] is DBNull)
            {
                jobId = "";
            }
            else
            {
                jobId = dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 获取职员岗位
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="posId"></param>
        public static void GetPosId(Guid empId, ref object posId)
        {
            // Same dual employee-or-user match as GetJobId, storing the primary PositionID text or
            // an empty string.
            string sql = @"select b.PositionID
							FROM HRMS_Users a 
                            inner join ORG_Position_Employee b on a.FEmpID=b.emid and b.IsPrimary = '1'
							where a.FEmpID=? or a.ID=?";
            DataTable dt = null;
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("FEmpID", empId), DbUtils.MakeGuidInParam("ID", empId) });
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] is DBNull)
            {
                posId = "";
            }
            else
            {
                posId = dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 获取职员组织
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="orgId"></param>
        public static void GetOrgId(Guid empId, ref object orgId)
        {
            // Stores the code of the primary position's unit, not the unit's id, using the same
            // dual match and empty-string fallback as GetJobId.
            string sql = @"select d.code
							FROM HRMS_Users a 
                            inner join ORG_Position_Employee b on a.FEmpID=b.emid and b.IsPrimary = '1'
							inner join ORG_Position c ON b.PositionID = c.ID AND c.IsDelete = '0' 
							inner join Org_Unit d on d.Id=c.unitid 
							where a.FEmpID=? or a.ID=?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("FEmpID", empId), DbUtils.MakeGuidInParam("FEmpID", empId) });
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] is DBNull)
            {
                orgId = "";
            }
            else
            {
                orgId = dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 获取职员组织机构层级
        /// </summary>
        /// <param name="unitId"></param>
        /// <param name="orgLevelId"></param>
        public static void GetOrgLevelId(Guid unitId, ref object orgLevelId)
        {
            // Reads UnitLevel by unit id; a missing or null value stores an empty string.
            string sql = @"select UnitLevel from org_unit where id=?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("id", unitId) });
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] is DBNull)
            {
                orgLevelId = "";
            }
            else
            {
                orgLevelId = dt.Rows[0][0].ToString();
            }
        }
        /// <summary>
        /// Same as the id overload, but looks the unit up by code, quote-escaped into the SQL.
        /// </summary>
        public static void GetOrgLevelId(string code, ref object orgLevelId)
        {
            string sql = @"select UnitLevel from org_unit where code='" + EscapeSqlValue(code) + "'";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] is DBNull)
            {
                orgLevelId = "";
            }
            else
            {
                orgLevelId = dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 获取职员职位类别
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="jobCategoryId"></param>
        public static void GetJobCategoryId(Guid empId, ref object jobCategoryId)
        {
            // Follows the primary position to its job and stores that job's JobCategoryID text, or
            // an empty string.
            string sql = @"select d.JobCategoryID
							FROM HRMS_Users a 
                            inner join ORG_Position_Employee b on a.FEmpID=b.emid AND b.IsPrimary = '1'
							inner join ORG_Position c ON b.PositionID = c.ID AND c.IsDelete = '0'  
							inner join ORG_Job d on d.id=c.jobid 
							where a.FEmpID=? or a.ID=?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("FEmpID", empId), DbUtils.MakeGuidInParam("ID", empId) });
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] is DBNull)
            {
                jobCategoryId = "";
            }
            else
            {
                jobCategoryId = dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 获取职员职等
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="jobGradeId"></param>
        public static void GetJobGradeId(Guid empId, ref object jobGradeId)
        {
            // Goes from the employee's work info to Org_JobClass and stores that class's GradeID.
            // Unlike the lookups above, it accepts only an employee id.
            string sql = @"select b.GradeID
							from HM_EM_WorkInfo a
							inner join Org_JobClass b on a.GradeID=b.ID  
							where a.EM_ID=?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("emid", empId) });
            if (dt == null || dt.Rows.Count == 0 || dt.Rows[0][0] is DBNull)
            {
                jobGradeId = "";
            }
            else
            {
                jobGradeId = dt.Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 获取职员职位所属组织机构全名
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="orgFullName"></param>
        public static void GetOrgFullName(Guid empId, ref object orgFullName)
        {
            // Unlike the other ref lookups, a miss stores null here rather than an empty string.
            DataTable dt = OrganizationalUnitDBInfo.GetOrgFullName(empId);
            if (dt != null && dt.Rows.Count > 0)
            {
                orgFullName = dt.Rows[0]["FullName"].ToString();
            }
            else
            {
                orgFullName = null;
            }

        }

        /// <summary>
        /// 获取职位所属组织机构全名
        /// </summary>
        /// <param name="positionId"></param>
        /// <param name="orgFullName"></param>
        public static void GetOrgFullNameByPosition(Guid positionId, ref object orgFullName)
        {
            // Stores the raw column value, which can be DBNull, rather than its text; a miss
            // stores null.
            DataTable dt = OrganizationalUnitDBInfo.GetOrgFullNameByPosition(positionId);
            if (dt != null && dt.Rows.Count > 0)
            {
                orgFullName = dt.Rows[0]["FullName"];
            }
            else
            {
                orgFullName = null;
            }
        }

        /// <summary>
        /// 获取职员的是否编外人员
        /// </summary>
        /// <param name="empId"></param>
        /// <param name="isMothballManpower">是否编外人员</param>
        public static void GetIsMothballManpower(Guid empId, ref object isMothballManpower)
        {
            // Stores the localized yes text only when FIsReserved is 1. A null value, any other
            // number, or missing work info all give the localized no text. The (int) cast requires
            // an int-typed column.
            DataTable dt = EmployeeWorkInfoDB.GetWorkInfo(empId);
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["FIsReserved"] != DBNull.Value)
                {
                    isMothballManpower = (int)dt.Rows[0]["FIsReserved"] == 1 ? HRResource.GetResource("是", "009004027287") : HRResource.GetResource("否", "009004026890");
                }
                else
                {
                    isMothballManpower = HRResource.GetResource("否", "009004026890");
                }
            }
            else
            {
                isMothballManpower = HRResource.GetResource("否", "009004026890");
            }
        }

        /// <summary>
        /// 根据岗位ID查询调出记录和所对应调出申请的记录
        /// </summary>
        /// <param name="positionID"></param>
        /// <param name="isValidStatus"></param>
        /// <returns></returns>
        public static DataTable GetRedployInfoByPositionID(Guid positionID, int isValidStatus)
        {
            // Matches redeployment records where the position is on either the A or the B side.
            // The join to ORG_Position_Employee by employee yields one output row per assignment
            // row of that employee, ordered by its index_. The parameters follow placeholder
            // order: validity status first, then the position id twice.
            string sql = @"Select B.ID,B.EM_ID,B.EmployeeName as Name, B.RedployType,C.FullName As B_UnitFullName,B.B_PositionName,D.FullName As A_UnitFullName,B.A_PositionName,B.ApplicationDate,B.RedployDate
						From ORG_Position_Employee A
						Inner Join Wf_biz_RedployInfo B On A.Emid = B.Em_id
						Inner Join Org_Unit C on B.B_OrgUnitID = C.ID
						Inner Join Org_Unit D on B.A_OrgUnitID = D.ID
							Where B.IsValidStatus=? 
									and 
								(B.A_PositionID = ? Or B.B_PositionID = ?)  order by A.index_";
            DbInfo dbInfo = new DbInfo();
            DataTable dt;
            dbInfo.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeInt32InParam("", isValidStatus), DbUtils.MakeGuidInParam("", positionID), DbUtils.MakeGuidInParam("", positionID) });
            return dt;
        }
        /// <summary>
        /// 根据职员ID查询借调调入调出信息
        /// </summary>
        /// <param name="emid"></param>
        /// <returns></returns>
        public static DataTable GetTransferInfo(Guid emid)
        {
            // Returns every assignment row of the employee with transfer type 0 or 1, together
            // with the position name.
            string sql = @"select org_position_employee.*,org_position.name from org_position_employee 
                          left join org_position on org_position_employee.positionid = org_position.id  
                          where org_position_employee.emid=? and (org_position_employee.temptransfertype=0 or org_position_employee.temptransfertype=1)";

            DataTable dt = null;
            DbUtils.RunSelectCommand(sql, Isolation.ReadCommitted, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", emid) });
            return dt;
        }

        /// <summary>
        /// 判断职员是否借调
        /// </summary>
        /// <param name="emid"></param>
        /// <returns></returns>
        public static bool IsTransfering(Guid emid)
        {
            // The primary assignment carries TempTransferType only during a temporary transfer, so
            // any non-null value, 0 or 1, means true. No primary row gives false.
            string sql = "select temptransfertype from org_position_employee where isprimary=1 and emid=?";
            object tempTransferType = DbUtils.RunScalarCommand(sql, Isolation.ReadCommitted, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", emid) });
            if (tempTransferType != null && tempTransferType != DBNull.Value)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取流程表中职员状态
        /// </summary>
        /// <param name="empId"></param>
        /// <returns></returns>
        public static DataTable GetStatusOfWorkflowByEmpId(Guid empId)
        {
            // Looks for pending records (validity 0) in nine workflow tables and tags each row
            // with a Type from '1' to '9' naming its source table. IsEmployeeUsed reports the Type
            // of the first row.
            string sql = @"select ID, IsValidStatus,'1' As Type
								from Wf_biz_DimissionInfo where EM_ID = ? And IsValidStatus = 0
							union
							select ID, IsValidStatus ,'2' As Type
								from Wf_biz_FireInfo where EM_ID = ? And IsValidStatus = 0
							union
							select ID, IsValidStatus,'3' As Type 
								from Wf_biz_InUnActivatedServiceInfo where EM_ID = ? And IsValidStatus = 0
							union
							select ID, IsValidStatus,'4' As Type 
								from Wf_biz_RedployInfo where EM_ID = ? And IsValidStatus = 0
							union
							select ID, IsValidStatus ,'5' As Type
								from Wf_biz_RetireInfo where EM_ID = ? And IsValidStatus = 0
							union
							select ID, IsValidStatus ,'6' As Type
								from Wf_biz_TransferInInfo where EM_ID = ? And IsValidStatus = 0
						    union
							select ID, IsValidStatus ,'7' As Type
								from Wf_biz_TransferOutInfo where EM_ID = ? And IsValidStatus = 0
                            union
							select ID, FIsValidStatus AS IsValidStatus ,'8' As Type
								from HR_Wf_biz_RankChangeInfo where EM_ID = ? And FIsValidStatus = 0
							union
							select ID, IsValidStatus ,'9' As Type
								from Wf_biz_InActiveServiceInfo where EM_ID = ? And IsValidStatus = 0						
						";
            // Every ? is replaced with the quoted Guid text, so the query runs without parameters;
            // Guid text contains no quotes.
            sql = sql.Replace("?", "'" + empId.ToString() + "'");
            DataTable dt;
            DbUtils.RunSelectCommand(sql, Isolation.ReadCommitted, out dt);
            return dt;
        }


        /// <summary>
        /// 判断手机号码是否存在
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static bool IsExistMobile(string mobile)
        {
            DataTable dt;
            // The mobile number is bound as a parameter of up to 100 characters.
            string sql = "SELECT COUNT(*) FROM HM_EMPLOYEES WHERE Mobile = ?";
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("Mobile", mobile, 100) });
            if (dt == null)
            {
                return false;
            }
            // COUNT(*) returns exactly one row, so Rows[0] exists whenever a table comes back.
            return DbUtils.GetInt32Value(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 判断入职时选择的入职日期是否符合组织中任职日期的登记
        /// </summary>
        /// <param name="empIds">入职员工ID</param>
        /// <returns>datatable数据集，余额为0</returns>
        public static DataTable GetCheckEmployeePositionDateInfo(string empIds, DateTime checkDate)
        {
            DataTable dt;
            // Lists those of the given ids whose InPositionDate lies after checkDate. An empty
            // table means every listed employee's date is on or before it. Ids go through
            // ToGuidInList and must parse as Guids.
            string sql = @"SELECT  he.Name AS EmployeeName,hw.InPositionDate AS InPositionDate
                                  FROM HM_Employees he 
                                  INNER JOIN HM_EM_WorkInfo hw ON hw.EM_ID = he.EM_ID 
                                       WHERE he.EM_ID IN ("+ToGuidInList(empIds)+@")  AND hw.InPositionDate > ?
							";
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeDateTimeInParam("", checkDate) });
            return dt;
        }
        /// <summary>
        /// 获取SMTP服务器账户与密码
        /// </summary>
        /// <param name="email">邮箱地址</param>
        /// <param name="emailAccount">SMTP服务器账户</param>
        /// <param name="emailPassword">SMTP服务器密码</param>
        public static void GetEmailAccountPassword(string email, out string emailAccount, out string emailPassword)
        {
            // Both outputs start empty, so callers receive empty strings whenever no row matches.
            emailAccount = "";
            emailPassword = "";
            DataTable dt;
            string sql = @"SELECT  FSmtpAccount,FSmtpPassword
                                  FROM HM_Employees 
                                       WHERE email = ?
							";
            DbUtils.RunSelectCommand(sql
                , out dt
                , new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("", email, 100) });
            if (dt == null)
            {
                return;
            }
            if (dt.Rows.Count > 0)
            {
                // The first row matching the email supplies both values, with null columns read as
                // empty strings.
                emailAccount = DbUtils.GetStringValue(dt.Rows[0]["FSmtpAccount"]    , "");
                emailPassword = DbUtils.GetStringValue(dt.Rows[0]["FSmtpPassword"]    , "");
            }
        }

        /// <summary>
        /// The id array, the date and the change type string are forwarded unchanged.
        /// </summary>
        public static void ChangeEmpInfo(string[] empIds, DateTime changeDate, string type)
        {
            EmployeeDB.ChangeEmpInfo(empIds, changeDate, type);
        }

        /// <summary>
        /// 根据职员ID获取Account
        /// </summary>
        /// <param name="em_id"></param>
        /// <returns></returns>
        public string getAccountByEmid(Guid em_id)
        {
            // Although an instance method, it uses only its argument, not this object's ID. The
            // first account found wins, and an empty string comes back when there is none.
            string sql = "";
            string account = "";
            sql = @"SELECT Account FROM HRMS_USERS 
					WHERE FEmpID=?
				";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", em_id) });
            if (dt.Rows.Count > 0)
            {
                account = dt.Rows[0]["Account"].ToString();
            }
            return account;
        }

        /// <summary>
        /// 判断员工是否在工资表中显示（工资条）
        /// </summary>
        /// <param name="em_id">员工表内码</param>
        /// <param name="positionID">岗位表内码</param>
        /// <returns></returns>
        public static bool IsEmpInPosSetting(Guid em_id, Guid positionID)
        {
            // True only when an assignment row exists for the pair and the text of its flag equals
            // "1".
            bool hasAccount;

            DataTable dt;
            string sql = @"SELECT IsInludedInPositionSetting FROM ORG_Position_Employee
						WHERE PositionID=? AND EMID=?";
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", positionID), DbUtils.MakeGuidInParam("", em_id) });

            if (dt.Rows.Count > 0 && dt.Rows[0]["IsInludedInPositionSetting"].ToString() == "1")
            {
                hasAccount = true;
                return hasAccount;
            }
            else
            {
                hasAccount = false;
                return hasAccount;
            }
        }

        /// <summary>
        /// 获取K3的雇员信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetK3Employees()
        {
            // Returns the table from EmployeeDB.GetK3Employees.
            return EmployeeDB.GetK3Employees();
        }

        /// <summary>
        /// 检查K3的编码
        /// </summary>
        /// <param name="code">编码</param>
        /// <returns>K3CodeStatus</returns>
        public static K3CodeStatus CheckK3code(string code)
        {
            // An existing code gives IsExitError. A code without a dot is accepted with no parent
            // check. Otherwise the last dotted segment is removed and the parent must exist:
            // "01.02.03" checks "01.02", and a missing parent gives ParentError.
            bool has = EmployeeDB.IsCodeExit(code);
            if (has == true)
            {
                return K3CodeStatus.IsExitError;
            }
            else if (code.IndexOf(".") == -1)
            {
                return K3CodeStatus.Right;
            }
            else
            {
                int i = code.LastIndexOf(".");
                code = code.Substring(0, i);
                DataTable dt = EmployeeDB.CheckParentK3code(code);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return K3CodeStatus.Right;
                }
                else
                {
                    return K3CodeStatus.ParentError;
                }
            }
        }

        /// <summary>
        /// 获取K3的ItemID
        /// </summary>
        /// <param name="empid">职员ID</param>
        /// <returns></returns>
        public static int GetK3ItemID(Guid empid)
        {
            // Returns the item id from EmployeeDB.GetK3ItemID.
            return EmployeeDB.GetK3ItemID(empid);
        }



        /// <summary>
        /// 该职员是否已经被使用过
        /// </summary>
        /// <param name="empid">职员ID</param>
        /// <param name="onlyHR">只从HR总账判断是否已经被使用过</param>
        /// <returns>-1:HR总账和异动流程</returns>
        public static string IsEmployeeUsed(Guid empid, bool onlyHR)
        {
            // "0" means unused. A pending workflow row returns its Type, "1" to "9", and skips the
            // second check. Otherwise "-1" is returned when EmployeeDB.IsEmployeeUsed reports use.
            // onlyHR is passed only to that second check.
            string ret = "0";
            //先检测在异动流程
            DataTable dt = GetStatusOfWorkflowByEmpId(empid);
            if (dt != null && dt.Rows.Count > 0)
            {
                ret = dt.Rows[0]["Type"].ToString();
            }
            else
            {
                //检查K3总账
                if (EmployeeDB.IsEmployeeUsed(empid, onlyHR) == true)
                {
                    ret = "-1";
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取职员的状态
        /// </summary>
        /// <param name="em_id">职员表内码</param>
        /// <returns></returns>
        public static Status GetStatusByEmid(Guid em_id)
        {
            // Defaults to Accession when the row is missing or the column is null. The value is
            // read through its text and Convert.ToInt32, so any integer column width works.
            Status emStatus = Status.Accession;

            DataTable dt;
            string sql = @"SELECT Status FROM HM_Employees 
					WHERE EM_ID=?
				";
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", em_id) });
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["Status"] != DBNull.Value)
                {
                    emStatus = (Status)Enum.ToObject(typeof(Status), Convert.ToInt32(dt.Rows[0]["Status"].ToString()));
                }
            }
            return emStatus;
        }

        /// <summary>
        /// 获取员工所属的组织，返回类型可能是公司/部门/车间或车间的管理人员构成的小组
        /// 当执行调岗/借调/兼职等操作时，个人“在岗”状态发生了变化，
        /// 可能会由于兼职/借调/或者借调中的调入职位而产生多“主”的问题时，
        /// 因此这个方法只取职员“在岗”时的“主”任职，而不是取所有“主”任职
        /// </summary>
        public static OrganizationalUnit GetOrganizationalUnit(Guid empID)
        {

            // Uses the same two branches as the OrganizationalUnit property, but the status comes
            // from GetStatusByEmid and is compared as an enum. A missing employee therefore falls
            // into the Accession branch.
            Status emStatus = GetStatusByEmid(empID);
            DataTable dt;
            string sql;



            if (emStatus == Status.Accession)
            {
                sql = @"SELECT C.ID
									FROM Org_Position_Employee A
									Inner Join Org_Position B On A.PositionID = B.ID
									Inner Join Org_Unit C On B.UnitID = C.ID                                        
									Where A.IsPrimary = 1
									And A.EmID = ?									";
            }
            else
            {
                sql = @"SELECT UnitID as ID FROM
									HM_EM_OutOfPositionManageUnit
									WHERE IsCurStatus = 1 AND EM_ID = ?";
            }


            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeGuidInParam("", empID) });
            if (dt.Rows.Count <= 0)
                return null;

            if (dt.Rows[0]["ID"] == DBNull.Value)
                return null;
            // No row or a null ID returned null above; otherwise the id text is parsed and
            // resolved to a typed unit.
            return OrganizationalUnit.GetOrganizationalUnit(new Guid(dt.Rows[0]["ID"].ToString()));
        }

        /// <summary>
        /// 设置异动和HR系统的职员
        /// </summary>
        /// <param name="k3Number"></param>
        /// <param name="realName"></param>
        /// <param name="IDCardID"></param>
        /// <param name="passportID"></param>
        /// <param name="type"></param>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <param name="positionid"></param>
        /// <param name="inpostDate"></param>
        /// <param name="employeeType"></param>
        /// <param name="dynamicData"></param>
        /// <param name="enterGroupDate"></param>
        /// <param name="enterCompanyDate"></param>
        /// <param name="enterDeptDate"></param>
        /// <param name="reJoinGroupDate"></param>
        /// <param name="inJobDate"></param>
        /// <param name="inJobLevelDate"></param>
        /// <param name="paEffectiveDate"></param>
        /// <param name="empId"></param>
        public static void SetK3EmployeeHR(
            string k3Number,
            string realName,
            string IDCardID,
            string passportID,
            int type,
            string account,
            byte[] password,
            Guid positionid,
            DateTime inpostDate,
            int employeeType,
            ArrayList dynamicData,
            DateTime enterGroupDate,
            DateTime enterCompanyDate,
            DateTime enterDeptDate,
            DateTime reJoinGroupDate,
            DateTime inJobDate,
            DateTime inJobLevelDate,
            DateTime paEffectiveDate,
            Guid empId)
        {
            // Forwards every argument, including dynamicData and the single empId, to
            // EmployeeDB.SetK3EmployeeHR.
            EmployeeDB.SetK3EmployeeHR(k3Number,
                                        realName,
                                        IDCardID,
                                        passportID,
                                        type,
                                        account,
                                        password,
                                        positionid,
                                        inpostDate,
                                        employeeType,
                                        dynamicData,
                                        enterGroupDate,
                                        enterCompanyDate,
                                        enterDeptDate,
                                        reJoinGroupDate,
                                        inJobDate,
                                        inJobLevelDate,
                                        paEffectiveDate,
                                        empId);
        }

        /// <summary>
        /// 招聘接口调用,更新PA系统任职历史
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="operateType"></param>
        public static void UpdatePositionHistory(Guid empID, int operateType, Guid enterType, string connString, string language)
        {

            // operateType 1 becomes 11 and 2 becomes 12. Type 3 skips the procedure call. Any
            // other value leaves paOpt at 0 and still calls the procedure with 0.
            int paOpt = 0;
            switch (operateType)
            {
                case 1: //增加现职
                    paOpt = 11;
                    break;
                case 2: //替换原职
                    paOpt = 12;
                    break;
                case 3://删除
                    break;
            }

            if (operateType != 3)
            {
                EmployeeWorkInfoDB db = new EmployeeWorkInfoDB();
                string storedProceduce = "SP_HR_InPositionhistoryInfo";
                // Runs SP_HR_InPositionhistoryInfo on the given connection string with paOpt, the
                // employee id, an application date and enterType. The date is DateTime.MinValue
                // formatted as a short date in the current culture and parsed back, giving
                // midnight of that date.
                DbUtils.RunStoredProcedure(storedProceduce
                    , connString
                    , DbUtils.MakeInt32InParam("@OptType", paOpt)
                    , DbUtils.MakeGuidInParam("@EmpID", empID)
                    , DbUtils.MakeDateTimeInParam("@AppDate", DateTime.Parse(DateTime.MinValue.ToShortDateString()))
                    , DbUtils.MakeGuidInParam("@EnterType", enterType)
                );
            }

        }

        /// <summary>
        /// 推送PA字符串
        /// </summary>
        /// <param name="updatePAEmpInfoReason"></param>
        /// <param name="empID"></param>
        /// <param name="language"></param>
        private static string GetUpdatePAParament(UpdatePAEmpInfoReason updatePAEmpInfoReason, Guid empID, string language)
        {
            // Builds a '|'-separated list of key~value pairs. Example: Delete with "en" gives
            // "ImpType~3|ImpID~<id>|OperationType~3|Language~en".
            string set = "ImpType~3|ImpID~" + empID.ToString() + "|OperationType~";
            switch (updatePAEmpInfoReason)
            {
                case UpdatePAEmpInfoReason.AddNew:
                    set += "1";
                    break;
                case UpdatePAEmpInfoReason.Delete:
                    set += "3";
                    break;
                case UpdatePAEmpInfoReason.JobLevelChange:
                    set += "41";
                    break;
                case UpdatePAEmpInfoReason.PositionModifyWithinUnit:
                    set += "42";
                    break;
                case UpdatePAEmpInfoReason.DocumentAudit:
                    set += "43";
                    break;
                case UpdatePAEmpInfoReason.CommonInfoModify:
                    set += "2";
                    break;
                case UpdatePAEmpInfoReason.BeSignedUp:
                    set += "32";
                    break;
                case UpdatePAEmpInfoReason.Transfer:
                    set += "33";
                    break;
                case UpdatePAEmpInfoReason.TemporarilyTransfer:
                    set += "34";
                    break;
                case UpdatePAEmpInfoReason.Demission:
                    set += "35";
                    break;
                case UpdatePAEmpInfoReason.Dismiss:
                    set += "36";
                    break;
                case UpdatePAEmpInfoReason.Retire:
                    set += "37";
                    break;
                case UpdatePAEmpInfoReason.Reenter:
                    set += "38";
                    break;
                case UpdatePAEmpInfoReason.ReEngage:
                    set += "39";
                    break;
                case UpdatePAEmpInfoReason.EndReEngage:
                    set += "40";
                    break;
                case UpdatePAEmpInfoReason.EmpUnToIn:
                    set += "44";
                    break;
                case UpdatePAEmpInfoReason.EmpInToUn:
                    set += "45";
                    break;
                // Unlisted reasons fall back to "1", the same code AddNew uses.
                default:
                    set += "1";
                    break;
            }
            // Language matching is exact and case-sensitive. "zh-chs" and "chs" map to chs,
            // "zh-cht" and "cht" to cht, and "en" to en. Anything else, including "EN" or null,
            // falls to chs.
            switch (language)
            {
                case "zh-chs":
                case "chs":
                    set += "|Language~chs";
                    break;
                case "zh-cht":
                case "cht":
                    set += "|Language~cht";
                    break;

                case "en":
                    set += "|Language~en";
                    break;
                default:
                    set += "|Language~chs";
                    break;
            }
            return set;
        }

        /// <summary>
        /// Stores the position's ParentID as text. A null or DBNull result becomes Guid.Empty's
        /// text, so the ref value always ends up a string.
        /// </summary>
        public static void GetDirectSuperiorPosId(Guid positionId, ref object empDirSupPosId)
        {
            string sql = @"Select ParentID As FID From ORG_Position  Where ID = ?";
            empDirSupPosId = DbUtils.RunScalarCommand(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("ID", positionId) });
            if (empDirSupPosId == DBNull.Value || empDirSupPosId == null)
            {
                empDirSupPosId = Guid.Empty.ToString();
            }
            else
            {
                empDirSupPosId = empDirSupPosId.ToString();
            }
        }

        /// <summary>
        /// Follows ParentID twice. A position without a parent gives no row, and a parent whose own
        /// ParentID is null gives DBNull; both store Guid.Empty's text.
        /// </summary>
        public static void GetIndirectSuperiorPosId(Guid positionId, ref object empIndirSupPosId)
        {
            string sql = @"Select SupP.ParentID As FID 
                                From  ORG_Position P
                                   Inner Join ORG_Position SupP On P.ParentID = SupP.ID
                                Where P.ID = ?";
            empIndirSupPosId = DbUtils.RunScalarCommand(sql, new IDbDataParameter[] { DbUtils.MakeGuidInParam("ID", positionId) });
            if (empIndirSupPosId == DBNull.Value || empIndirSupPosId == null)
            {
                empIndirSupPosId = Guid.Empty.ToString();
            }
            else
            {
                empIndirSupPosId = empIndirSupPosId.ToString();
            }
        }
        /// <summary>
        /// Builds a salary synchronization job for this employee, with a fixed affair id, the
        /// modify-to-pay operation type, the current time as start, and the employee sync type. The
        /// job is queued through AddSalaryJobAfterAffair.
        /// </summary>
        public static void CreatePaSyncJobForModify(Guid empId, DateTime date)
        {
            SalarySyncJob job = new SalarySyncJob();
            job.AffairID = new System.Guid("a9b11a78-567a-4596-9599-12e503588357");
            job.SynObjID = empId;
            job.OpType = AffairOperationType.SynchronizeEmployeeModifyToPay;
            job.StartTime = DateTime.Now;
            job.SyncType = SalarySyncType.EmployeeSync;
            SynchronizeSalaryAffair saa = new SynchronizeSalaryAffair();
            saa.AddSalaryJobAfterAffair(job);
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles single quotes so the text stays inside a quoted SQL literal: a'b becomes
            // a''b. Null passes through as null, and concatenation then inserts nothing between
            // the quotes.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的职员ID列表转换为SQL IN子句中的GUID常量列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToGuidInList(string ids)
        {
            // Splits on commas, trims spaces and single quotes, skips empty pieces, and writes
            // each id back quoted in Guid's standard lower-case form. Example: " 'X', Y ," gives
            // 'x','y' when X and Y are valid GUIDs. A piece that is not a Guid throws
            // FormatException, so no unparsed text reaches the SQL.
            StringBuilder sb = new StringBuilder();
            foreach (string part in ids.Split(','))
            {
                string item = part.Trim().Trim('\'').Trim();
                if (item.Length == 0) continue;
                if (sb.Length > 0) sb.Append(',');
                sb.Append('\'').Append(new Guid(item).ToString()).Append('\'');
            }
            return sb.ToString();
        }
    }
}
