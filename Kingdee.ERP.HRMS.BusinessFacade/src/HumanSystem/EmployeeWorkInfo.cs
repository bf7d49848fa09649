/*
 * Loads and exposes one employee's work-information record, and gathers the write and lookup
 * operations around it. The constructor that takes an id reads one row through
 * EmployeeWorkInfoDB.GetWorkInfo. It copies each column into a private field, turning NULL into a
 * default (DateTime.MinValue, 0, Guid.Empty or an empty string), and the properties return these
 * cached values. Setters, Update methods and static helpers write straight through the data-access
 * classes or inline SQL and never refresh the cached fields, so an instance keeps showing what was
 * loaded. EmployeeCollection is a list of Employee objects, filled from the first column of a
 * DataTable or a data reader.
 */
using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.Facade;
using Kingdee.ERP.HRMS.Data;


namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// Work-information view of an Employee; every field below is filled once by init and is
    /// read-only through its property.
    /// </summary>
    public class EmployeeWorkInfo : Employee
    {
        /// <summary>
        /// Employee type code read from Type_, 0 when NULL; ISInPositionNumber passes it to the
        /// data layer's type check.
        /// </summary>
        private byte m_Type;
        private System.DateTime m_EnterDate;
        private System.DateTime m_InDueDate;
        private System.DateTime m_InPositionDate;
        private byte m_ProbationTerm;
        /// <summary>
        /// Parsed from the ServiceYear column's text; 0 when NULL or not a whole number.
        /// </summary>
        private int m_serviceYear;
        /// <summary>
        /// Guid.Empty means no grade was loaded, which makes JobLevel return null.
        /// </summary>
        private Guid m_gradeid;
        /// <summary>
        /// 用工单位
        /// </summary>
        private string m_employeementUnitName;
        /// <summary>
        /// Loaded value only; the EmploymentUnitID setter writes to the database without changing
        /// this field.
        /// </summary>
        private Guid m_employeementUnitID;
        /// <summary>
        /// 入职集团日期
        /// </summary>
        private DateTime m_EnterGroupDate;
        /// <summary>
        /// 入职部门日期
        /// </summary>
        private DateTime m_EnterDeptDate;

        /// <summary>
        /// 集团工龄
        /// </summary>
        private int m_groupServiceYear;

        /// <summary>
        /// 部门工龄
        /// </summary>
        private int m_deptServiceYear;

        /// <summary>
        /// 再次入职集团日期
        /// </summary>
        private DateTime m_ReEnterGroupDate;

        /// <summary>
        /// 投产日期
        /// </summary>
        private DateTime m_inJobDate;

        /// <summary>
        /// 定级日期
        /// </summary>
        private DateTime m_inJobLevelDate;

        /// <summary>
        /// 是否回顾性岗位
        /// </summary>
        private int _isReview = 0;

        /// <summary>
        /// 回顾性岗位开始日期
        /// </summary>
        private System.DateTime _reviewStartDate;

        /// <summary>
        /// 回顾性岗位结束日期
        /// </summary>
        private System.DateTime _reviewEndDate;

        /// <summary>
        /// 薪酬类型
        /// </summary>
        private Guid m_SalaryStandardType;

        /// <summary>
        /// 再次入职方式
        /// </summary>

        private int m_reInPosType;
        /// <summary>
        /// Read from FIsReserved, false when NULL, and returned by IsMothballManpower.
        /// </summary>
        private bool _isMothballManpower;

        

        /// <summary>
        /// 员工工龄
        /// </summary>
        public int ServiceYear
        {
            get
            {
                return this.m_serviceYear;
            }
        }

        /// <summary>
        /// 入职集团日期
        /// </summary>
        public DateTime EnterGroupDate
        {
            get { return m_EnterGroupDate; }
        }
        /// <summary>
        /// 员工集团工龄
        /// </summary>
        public int GroupServiceYear
        {
            get
            {
                return this.m_groupServiceYear;
            }
        }

        /// <summary>
        /// 入职部门日期
        /// </summary>
        public DateTime EnterDeptDate
        {
            get { return m_EnterDeptDate; }
        }
        /// <summary>
        /// 员工部门工龄
        /// </summary>
        public int DeptServiceYear
        {
            get
            {
                return this.m_deptServiceYear;
            }
        }

        /// <summary>
        /// 再次入职集团日期
        /// </summary>
        public DateTime ReEnterGroupDate
        {
            get { return m_ReEnterGroupDate; }
        }

        /// <summary>
        /// 再次入职方式
        /// </summary>
        public int ReInPosType
        {
            get
            {
                return m_reInPosType;
            }
        }
        /// <summary>
        /// Loads nothing: value fields keep their type defaults, and m_employeementUnitName stays
        /// null instead of the empty string init would give it.
        /// </summary>
        public EmployeeWorkInfo()
        {
        }
        /// <summary>
        /// m_emid is set before init because init loads the row for that id.
        /// </summary>
        public EmployeeWorkInfo(Guid emid) : base(emid)
        {
            m_emid = emid;
            this.init();
        }
        private void init()
        {
            DataTable dtWorkInfo = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.GetWorkInfo(this.m_emid);
            // Needs at least one row: an empty table makes Rows[0] throw IndexOutOfRangeException.
            // Rows after the first are ignored.
            DataRow row = dtWorkInfo.Rows[0];
            if (!Convert.IsDBNull(row["Type_"]))
            {
                // Direct unboxing: the column has to arrive as a byte, otherwise this throws
                // InvalidCastException.
                m_Type = (byte)row["Type_"];
            }
            else
            {
                m_Type = 0;
            }
            if (row["EnterGroupDate"] != DBNull.Value)
            {
                this.m_EnterGroupDate = (System.DateTime)row["EnterGroupDate"];
            }
            else
            {
                // A missing date is reported as DateTime.MinValue rather than null, here and for
                // every other date field.
                this.m_EnterGroupDate = DateTime.MinValue;
            }
            if (row["EnterDeptDate"] != DBNull.Value)
            {
                this.m_EnterDeptDate = (System.DateTime)row["EnterDeptDate"];
            }
            else
            {
                this.m_EnterDeptDate = DateTime.MinValue;
            }
            if (row["ReJoinGroupDate"] != DBNull.Value)
            {
                this.m_ReEnterGroupDate = (System.DateTime)row["ReJoinGroupDate"];
            }
            else
            {
                this.m_ReEnterGroupDate = DateTime.MinValue;
            }
            if (row["EnterDate"] != DBNull.Value)
            {
                m_EnterDate = (DateTime)row["EnterDate"];
            }
            else
            {
                m_EnterDate = DateTime.MinValue;
            }

            if (row["InDueDate"] != DBNull.Value)
            {
                m_InDueDate = (DateTime)row["InDueDate"];
            }
            else
            {
                this.m_InDueDate =DateTime.MinValue;
            }

            if (row["InPositionDate"] != DBNull.Value)
            {
                m_InPositionDate = (DateTime)row["InPositionDate"];
            }
            else
            {
                this.m_InPositionDate = DateTime.MinValue;
            }
            if (row["ProbationTerm"] != DBNull.Value)
            {
                // Unboxed directly like Type_, so the column has to arrive as a byte.
                this.m_ProbationTerm = (byte)row["ProbationTerm"];
            }
            else
            {
                this.m_ProbationTerm = 0;
            }

            if (row["GradeID"] != DBNull.Value)
            {
                this.m_gradeid = (Guid)row["GradeID"];
            }
            else
            {
                this.m_gradeid = Guid.Empty;
            }
           
            if (row["ServiceYear"] != DBNull.Value)
            {
                // Going through text accepts any integer column type; a value such as "3.5" fails
                // int.Parse and is recorded as 0.
                try
                {
                    this.m_serviceYear = int.Parse(row["ServiceYear"].ToString());
                }
                catch
                {
                    this.m_serviceYear = 0;
                }
            }
            else
            {
                this.m_serviceYear = 0;
            }
            if (row["EmploymentUnitName"] != DBNull.Value)
            {
                // Stored as text; NULL becomes the empty string rather than null.
                this.m_employeementUnitName = row["EmploymentUnitName"].ToString();
            }
            else
            {
                this.m_employeementUnitName = "";
            }

            if (row["EmploymentUnitID"] != DBNull.Value)
            {
                this.m_employeementUnitID = (Guid)row["EmploymentUnitID"];
            }
            else
            {
                this.m_employeementUnitID = Guid.Empty;
            }
            //集团工龄
            if (row["GroupServiceYear"] != DBNull.Value)
            {
                try
                {
                    this.m_groupServiceYear = int.Parse(row["GroupServiceYear"].ToString());
                }
                catch
                {
                    this.m_groupServiceYear = 0;
                }
            }
            else
            {
                this.m_groupServiceYear = 0;
            }
            //部门工龄
            if (row["DeptServiceYear"] != DBNull.Value)
            {
                try
                {
                    this.m_deptServiceYear = int.Parse(row["DeptServiceYear"].ToString());
                }
                catch
                {
                    this.m_deptServiceYear = 0;
                }
            }
            else
            {
                this.m_deptServiceYear = 0;
            }

            //再次入职方式
            if (row["ReInPosType"] != DBNull.Value)
            {
                try
                {
                    // Unboxing needs an Int32 column; any other storage type is caught and becomes
                    // 0.
                    this.m_reInPosType = (int)row["ReInPosType"];
                }
                catch
                {
                    this.m_reInPosType = 0;
                }
            }
            else
            {
                this.m_reInPosType = 0;
            }
            //投产日期
            if (row["inJobDate"] != DBNull.Value)
            {
                try
                {
                    // A value that is not stored as DateTime is caught and becomes
                    // DateTime.MinValue, the same as NULL.
                    this.m_inJobDate = (DateTime)row["inJobDate"];
                }
                catch
                {
                    this.m_inJobDate = DateTime.MinValue;
                }
            }
            else
            {
                this.m_inJobDate = DateTime.MinValue;
            }

            //定级日期
            if (row["FInJobLevelDate"] != DBNull.Value)
            {
                try
                {
                    this.m_inJobLevelDate = (DateTime)row["FInJobLevelDate"];
                }
                catch
                {
                    this.m_inJobLevelDate = DateTime.MinValue;
                }
            }
            else
            {
                this.m_inJobLevelDate = DateTime.MinValue;
            }

            if (row["FSLStandardType"] != DBNull.Value)
            {
                // Parsed from the column's text, so both string and Guid columns work; text that
                // is not a Guid throws here, because this field has no catch.
                this.m_SalaryStandardType = new Guid(row["FSLStandardType"].ToString());
            }
            else
            {
                this.m_SalaryStandardType = Guid.Empty;
            }

            // int.MinValue is the fallback value handed to GetInt32Value, not the 0 the field
            // starts with.
            this._isReview = Kingdee.ERP.HRMS.Data.DbUtils.GetInt32Value(row["FIsReview"], int.MinValue);
            this._reviewStartDate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["FReviewStartDate"], DateTime.MinValue);
            this._reviewEndDate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(row["FReviewEndDate"], DateTime.MinValue);

            // false is the fallback passed to GetBooleanValue for this column.
            this._isMothballManpower = Kingdee.ERP.HRMS.Data.DbUtils.GetBooleanValue(row["FIsReserved"], false);
        }

  

        public byte Type
        {
            get
            {
                return this.m_Type;
            }
        }


        public System.DateTime EnterDate
        {
            get
            {
                return this.m_EnterDate;
            }
        }

        public System.DateTime InDueDate
        {
            get
            {
                return this.m_InDueDate;
            }
        }

        public System.DateTime InPositionDate
        {
            get
            {
                return this.m_InPositionDate;
            }
        }

        /// <summary>
        /// 试用期日期
        /// </summary>
        public byte ProbationTerm
        {
            get
            {
                return this.m_ProbationTerm;
            }
        }

        /// <summary>
        /// A new JobLevel is built on every read; the result is null when no grade was loaded.
        /// </summary>
        public JobLevel JobLevel
        {
            get
            {
                if (this.m_gradeid != Guid.Empty)
                {
                    return new JobLevel(this.m_gradeid);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 用工单位
        /// </summary>
        public string EmploymentUnitName
        {
            get
            {
                return m_employeementUnitName;
            }
        }

        public Guid EmploymentUnitID
        {
            get { return m_employeementUnitID; }
            // Writes straight to the database for this employee; m_employeementUnitID keeps its
            // loaded value, so the getter still returns the old unit.
            set
            {
                Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBUpdate IP_WorkInfoDBUpdate = 
                    new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBUpdate();
                IP_WorkInfoDBUpdate.UpdateEmploymentUnitID(m_emid, value);
            }
        }

        /// <summary>
        /// 是否是占编类型
        /// </summary>
        public bool ISInPositionNumber
        {

            get
            {
                // Narrows the loaded byte type code to short for the data-access check.
                return Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.IsInPositionNumberType((short)m_Type);
            }
        }

        /// <summary>
        /// 投产日期
        /// </summary>
        public System.DateTime InJobDate
        {
            get
            {
                return this.m_inJobDate;
            }
        }

        /// <summary>
        /// 定级日期
        /// </summary>
        public System.DateTime InJobLevelDate
        {
            get
            {
                return this.m_inJobLevelDate;
            }
        }

        /// <summary>
        /// 是否回顾性岗位
        /// </summary>
        public int IsReview
        {
            get
            {
                return this._isReview;
            }
        }

        /// <summary>
        /// 回顾性岗位开始日期
        /// </summary>
        public System.DateTime ReviewStartDate
        {
            get
            {
                return this._reviewStartDate;
            }
        } 

        /// <summary>
        /// 回顾性岗位结束日期
        /// </summary>
        public System.DateTime ReviewEndDate
        {
            get
            {
                return this._reviewEndDate;
            }
        }

        /// <summary>
        /// 薪酬类型
        /// </summary>

        public Guid SalaryStandardType
        {
            get { return this.m_SalaryStandardType; }        
        }

        public bool IsMothballManpower
        {
            get { return this._isMothballManpower; }
        }
        /// <summary>
        /// Same check as ISInPositionNumber, for a type code the caller already holds rather than
        /// one loaded from the database.
        /// </summary>
        public static bool IsInPositionNumberType(short typeID)
        {
            return Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.IsInPositionNumberType(typeID);
        }
        /// <summary>
        /// 根据id修改员工类型.
        /// </summary>
        /// <param name="emid"></param>
        /// <param name="type"></param>
        public static void UpdateType(Guid emid, EmployeeType type)
        {
            // The enum value is sent as a single byte, matching the byte m_Type is read as.
            Byte mytype = (Byte)type;
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.UpdateTypeDB(emid, mytype);
        }

        public void UpdateType(EmployeeType type)
        {
            Byte mytype = (Byte)type;
            // Same write as the static overload, for the employee this instance was loaded for;
            // m_Type is not updated.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.UpdateTypeDB(m_emid, mytype);
        }

        public void UpdateWorkType(short type)
        {
            // Takes the raw short code as given, with no enum conversion, and leaves cached fields
            // unchanged.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.UpdateWorkTypeDB(m_emid, type);
        }

        public void UpdateJobLevel(Guid gradeid)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.UpdateJobLevel(m_emid, gradeid);
        }

        /// <summary>
        /// 更新基本信息
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="EnterDate"></param>
        /// <param name="InDueDate"></param>
        /// <param name="InPositionDate"></param>
        /// <param name="ProbationTerm"></param>
        public void Update(byte Type, DateTime EnterDate, DateTime InDueDate, DateTime InPositionDate, 
            byte ProbationTerm,Guid gradeid,Guid primarypositionid, string employmentUnitName,Guid employmentUnitID,
            DateTime enterGroupDate, DateTime enterDeptDate, DateTime reJoinGroupDate,
            DateTime inJobDate, DateTime inJobLevelDate, string isReview, DateTime reviewStartDate, DateTime reviewEndDate, Guid salaryStandardType)
        {
            // When the caller passes the ID of the current primary position, Guid.Empty is sent
            // instead; any other value, including Guid.Empty itself, is passed through unchanged.
            Guid nullpositionid = PrimaryPosition.ID;
            if (nullpositionid == primarypositionid)
            {
                primarypositionid = Guid.Empty;
            }
            // isReview travels as a string here, although the loaded IsReview value is an int.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.UpdateDB(m_emid, Type, EnterDate, InDueDate, 
                InPositionDate, ProbationTerm,gradeid,primarypositionid,employmentUnitName,employmentUnitID,
                enterGroupDate, enterDeptDate, reJoinGroupDate, inJobDate, inJobLevelDate, isReview, reviewStartDate,
                reviewEndDate, salaryStandardType);
        }
        public void UpdateJobGrade(Guid jobGradeID, Guid positionID, Guid employeeID)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.UpdateJobGradeDB(jobGradeID, positionID, employeeID);
        }

        #region 员工兼职

        /// <summary>
        /// 增加兼职岗位
        /// </summary>
        /// <param name="psid">兼职岗位</param>
        /// <param name="isInPositionSetting">是否受占编控制</param>
        /// <param name="isInUnitCount">是否模拟占编</param>
        public void AddPartTimePosition( Guid psid, int isInPositionSetting, int isInUnitCount)
        {
            // Adds the position for the employee this instance was loaded for; the two int flags
            // are passed through unchanged.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.AddPartTimePosition(this.m_emid, psid, isInPositionSetting, isInUnitCount);
        }

        /// <summary>
        /// 删除兼职岗位
        /// </summary>
        /// <param name="rowIds"></param>
        public void DropPartTimePosition(string rowIds)
        {
            // rowIds is passed on as it is; this instance's employee is not used.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.DropPartTimePosition(rowIds);
        }
        /// <summary>
        /// 修改用工单位
        /// </summary>
        public static void UpdateEmploymentUnitID(Guid EM_ID, Guid EmployeeUnitID)
        {
            // The same write as the EmploymentUnitID setter, for any employee id and without
            // loading an instance.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBUpdate IP_WorkInfoDBUpdate =
              new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBUpdate();
            IP_WorkInfoDBUpdate.UpdateEmploymentUnitID(EM_ID, EmployeeUnitID);
        }

        /// <summary>
        /// 获取占编人员姓名
        /// </summary>
        /// <param name="empIDs">占编人员ID串</param>
        /// <returns>占编人员姓名串</returns>
        public static DataTable GetInPositionNumberEmp(string empIDs)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBInfo infoDB =
                new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBInfo();

            // empIDs is passed through as one string to the data layer.
            return infoDB.GetInPositionNumberEmp(empIDs);
        }

        /// <summary>
        /// 是否已存在兼职
        /// </summary>
        /// <param name="rowId">编辑时的兼职Row_ID</param>
        /// <param name="positionId">要添加的兼职岗位</param>
        /// <returns>True 已存，False 不存</returns>
        public bool IsExistPartTimePosition(Guid rowId,Guid em_id, Guid positionId)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBInfo infoDB =
                new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBInfo();

            // Both the employee and the row come from the arguments, not from this instance.
            return infoDB.IsExistPartTimePosition(rowId, em_id, positionId);
        }

        /// <summary>
        /// 根据人员Id判断是否已存在兼职
        /// </summary>
        /// <param name="em_id">人员id</param>
        /// <returns>True 已存，False 不存</returns>
        public bool IsExistPartTimeByEmpId(Guid em_id)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBInfo infoDB =
                new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBInfo();

            // Uses the em_id argument rather than the employee this instance was loaded for.
            return infoDB.IsExistPartTimeByEmpId(em_id);
        }

        /// <summary>
        /// 保存兼职变更记录
        /// </summary>
        /// <param name="empID"></param>
        /// <param name="rowID"></param>
        /// <param name="positionID"></param>
        /// <param name="operaterType">0 新增，1删除</param>
        public static void  SaveInPositionHistionry( string empID, string rowID, string positionID, int operaterType, string endDate)
        {
            // The parameters are named (@OptType and so on), unlike the positional ? queries
            // elsewhere in this class; endDate is passed as text of up to 50 characters.
            string sql = "HR_SP_InPartTimePositionHistoryInfo";

            IDbDataParameter[] p = new IDbDataParameter[5];
            p[0] = Kingdee.ERP.HRMS.Data.DbUtils.MakeInt32InParam("@OptType", operaterType);
            p[1] = Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("@EmpID", empID, 200);
            p[2] = Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("@rowID", rowID, 200);
            p[3] = Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("@PosID", positionID, 200);
            p[4] = Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("@EndDate", endDate, 50);

            Kingdee.ERP.HRMS.Data.DbUtils.RunStoredProcedure(sql, p);
        }

        /// <summary>
        /// 根据ID值查询兼职信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static DataTable GetPartTimeInfoByID(string ID)
        {
            DataTable dt = null;
            // An empty ID returns null, not an empty table.
            if (ID != "")
            {
                string strSql = "select * from HM_EM_PartTime where id = ?";
                IDbDataParameter[] sql_Pamas = {
                                Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("", ID, 200)
                            };
                Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql, out dt, sql_Pamas);
            }
            return dt;
        }

        /// <summary>
        /// 权限范围
        /// </summary>
        /// <param name="employeeId"></param>
        /// <param name="rangeCode"></param>
        public static bool IsEmpInPermissionRange(Guid employeeId,string rangeCode)
        {
            string rangCodeString = "";
            // Example: "01,0203" gives the parameters [employeeId, "01", "0203"] and the clause
            // AND ( (ou.Code Like ? + '%') OR (ou.Code Like ? + '%')), which matches units whose
            // code starts with 01 or 0203. An empty rangeCode still splits into one empty string,
            // so the single pattern '%' matches every unit.
            string[] rangeCodes = rangeCode.Split(',');
            ArrayList paramList = new ArrayList();
            // The employee id is added first because its ? comes before the code placeholders in
            // the SQL text.
            paramList.Add(DbUtils.MakeGuidInParam("", employeeId));

            for (int i = 0; i < rangeCodes.Length; i++)
            {
                if (rangCodeString == "")
                {
                    rangCodeString = " AND ( (ou.Code Like ? + '%')";
                }
                else
                {
                    rangCodeString = rangCodeString + " OR (ou.Code Like ? + '%')";
                }
                paramList.Add(DbUtils.MakeVarCharInParam("", rangeCodes[i], 80));
            }
            if (rangCodeString != "")
            {
                rangCodeString += ") ";
            }
            //多部门
            string sql_strFXQ = @" select ope.emid 
							from org_position_employee ope
							inner join org_position op on op.id = ope.positionid
							inner join org_unit ou on ou.id = op.unitid
								where ope.emid = ? 
						" + rangCodeString;
            IDbDataParameter[] sql_Pamas = (IDbDataParameter[])paramList.ToArray(typeof(IDbDataParameter));
            DataTable dtEmp;
            DbUtils.RunSelectCommand(sql_strFXQ, out dtEmp, sql_Pamas);
            if (dtEmp != null && dtEmp.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否锁住
        /// </summary>
        /// <param name="em_id"></param>
        /// <returns></returns>
        public static bool IsReservedByEmpId(Guid em_id)
        {
            return Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.IsReservedByEmpId(em_id);
        }


        /// <summary>
        /// HR系统参数设置
        /// </summary>
        /// <param name="fkey"></param>
        /// <param name="fvalue"></param>
        public static void SaveSysParamSetting(string fkey, string fvalue)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.SaveSysParamSetting(fkey, fvalue);
        }


        /// <summary>
        /// HR系统参数查询
        /// </summary>
        /// <param name="fkey"></param>
        public static DataTable GetSysParamValue(string fkey)
        {
            DataTable dt = new DataTable();
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBInfo infoDB =
                new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDBInfo();
            // The empty table created above is replaced by the data layer's result.
            dt = infoDB.GetSysParamValue(fkey);

            return dt;
        }
        #endregion

        /// <summary>
        /// 试用员工取消试用转正后pda查不到问题(当员工类型转正后，预计辞退日期就置为空)
        /// </summary>
        /// <param name="emId"></param>
        public static void SetIndueDateToNullWhenIsProbation(Guid emId)
        {
            // InDueDate is cleared only when Type_ equals 2; otherwise the row is left as it is.
            // The same id is bound twice because each ? is a separate positional parameter.
            string sql = @"if (SELECT Type_ FROM HM_EM_WorkInfo where em_id = ?) = 2
							UPDATE HM_EM_WorkInfo SET InDueDate = null Where em_id = ?
						";
							
            IDbDataParameter[] sql_Pamas = {
								DbUtils.MakeGuidInParam("emid1", emId),
								DbUtils.MakeGuidInParam("emid2", emId)
							};
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(sql, sql_Pamas);

        }

        /// <summary>
        /// 获取员工流入集团时，在离职日表中信息（主要为了获取入职集团日期）
        /// </summary>
        /// <param name="empId"></param>
        /// <returns></returns>
        public static DataTable GetInPositionHistoryInfo(Guid empId)
        {
            // Returns only primary records that have a DimissionDate, earliest InPositionDate
            // first; employees with no such record get an empty result.
            string sql = @"select InPositionDate,DimissionDate from Wf_biz_InPositionInfo  where EM_ID= ? 
                            And DimissionDate is not null 
                            AND IsPrimary = 1
                            order by InPositionDate ";

            DataTable dt;
            IDbDataParameter[] sql_Pamas = {					
								DbUtils.MakeGuidInParam("", empId)
							};
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(sql, out dt, sql_Pamas);
            return dt;
        }

        public static DataTable GetWorkInfo(Guid emid)
        {
            return Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.GetWorkInfo(emid);
        }

        public static DataTable GetPositionHistoryInfo(Guid empID)
        {
            // Defaults to simplified Chinese, which maps to index 0.
            return GetPositionHistoryInfo(empID, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.HrLanguageEnum.ChineseSimplified);
        }

        public static DataTable GetPositionHistoryInfo(Guid empID, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.HrLanguageEnum cl)
        {
            int languageIndex;
            // Maps the language to the index the data layer expects: simplified Chinese 0,
            // traditional Chinese 1, English 2; any other value falls back to 0.
            switch (cl)
            {
                case Kingdee.ERP.HRMS.BusinessFacade.UserSystem.HrLanguageEnum.ChineseSimplified:
                    languageIndex = 0;
                    break;
                case Kingdee.ERP.HRMS.BusinessFacade.UserSystem.HrLanguageEnum.ChineseTraditional:
                    languageIndex = 1;
                    break;
                case Kingdee.ERP.HRMS.BusinessFacade.UserSystem.HrLanguageEnum.English:
                    languageIndex = 2;
                    break;
                default:
                    languageIndex = 0;
                    break;
            }
            return Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.EmployeeWorkInfoDB.GetPositionHistoryInfo(empID, languageIndex);
        }
    }
    #region 员工的集合类型 关于组织的
    /// <summary>
    /// List of Employee objects backed by an ArrayList; it implements ICollection and adds typed
    /// Add, Insert, IndexOf, Remove and an int indexer on top.
    /// </summary>
    [Serializable]
    public class EmployeeCollection : ICollection
    {
        //因为工厂取出的datareader没有tostring方法，所以，我先接收datareader再构造对象，这个动作暂时，留给父对象完成。
        //注意事项：如果父对象批量取对象，要做成内存缓冲区，而不能直接返回对象集合。
        private System.Collections.ArrayList listitems;
        public EmployeeCollection()
        {
            this.listitems = new ArrayList();
        }
        /// <summary>
        /// Column 0 of every row has to hold a Guid; each id loads its Employee through
        /// Employee.GetEmployee, so there is one lookup per row.
        /// </summary>
        public EmployeeCollection(DataTable dt)
            : this()
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid id = (Guid)dt.Rows[i][0];
                this.Add(Employee.GetEmployee(id));
            }
        }
        /// <summary>
        /// Reads the reader to its end but does not close it, so closing it stays with the caller.
        /// </summary>
        public EmployeeCollection(System.Data.IDataReader datareader)
            : this()
        {
            while (datareader.Read())
            {
                Guid id = datareader.GetGuid(0);
                this.Add(Employee.GetEmployee(id));
            }
        }
        #region ICollection 成员

        public void RemoveAt(int index)
        {
            this.listitems.RemoveAt(index);
        }

        public void Clear()
        {
            listitems.Clear();
        }

        public int Count
        {
            get { return listitems.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the collection itself as the lock object; nothing in this class locks
        /// internally, as IsSynchronized also reports.
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            this.listitems.CopyTo(array, index);
        }

        #endregion

        #region IEnumerable 成员

        public System.Collections.IEnumerator GetEnumerator()
        {
            return listitems.GetEnumerator();
        }

        #endregion

        #region IList 成员

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public Employee this[int index]
        {
            // The cast back to Employee is safe for items added through the typed Add, Insert and
            // AddRange methods, which are the only ways items get in.
            get { return (Employee)this.listitems[index]; }
        }
        /// <summary>
        /// Puts a ';' after each name, e.g. two employees named A and B give "A;B;"; an empty
        /// collection gives "".
        /// </summary>
        public override string ToString()
        {
            string s = "";
            for (int i = 0; i < this.Count; i++)
            {
                s = s + this[i].Name + ";";
            }
            return s;
        }

        public void Add(Employee item)
        {
            this.listitems.Add(item);
        }


        /// <summary>
        /// Matching uses ArrayList.IndexOf, i.e. Equals on the Employee objects; the result is -1
        /// when the item is absent.
        /// </summary>
        public int IndexOf(Employee item)
        {
            return listitems.IndexOf(item);
        }

        public void Insert(int index, Employee item)
        {
            listitems.Insert(index, item);
        }

        public void Remove(Employee item)
        {
            int index = listitems.IndexOf(item);
            listitems.RemoveAt(index);
        }

        public Employee this[string itemname]
        {
            get
            {
                throw new Exception("To be suplied");
            }
            set
            {
                throw new Exception("To be suplied");
            }
        }

        public void AddRange(Employee[] values)
        {
            foreach (Employee item in values)
            {
                this.Add(item);
            }
        }
        public void AddRange(EmployeeCollection values)
        {
            // Enumerates values while adding to this list, so values has to be a different
            // collection from this one.
            foreach (Employee item in values)
            {
                this.Add(item);
            }
        }
        #endregion
    }

    #endregion
}
