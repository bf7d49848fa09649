using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB
{
	/// <summary>
	/// 应聘者（RC_Applicant，REC_BaseInfo 上的视图，经其触发器写入）的基本信息读取、列表、按位置给出各项的新增与修改、删除。
	/// </summary>
	public class ApplicantDB
	{
		/// <summary>
		/// 按位置给出各项时的列顺序（即基本信息的读取顺序，从 name 到 InnerEmployee）。
		/// </summary>
		internal static readonly string[] Fields = new string[] {
			"name", "EverName", "Sex", "IDCardID", "Birthday", "NativePlace", "BirthPlace", "Nationality", "Telphone", "Address",
			"Postalcode", "EMail", "Health", "MarriedStatus", "FamilyOrigin", "PersonalIngredient", "StartWordTime", "ContinueWorkTime",
			"EmploymentType", "NowWorkSpeciality", "IDCardAddress", "PoliticsStatus", "Status", "Stature", "BloodType", "CurrentSalary",
			"CurrenPlace", "OfficeTel", "MobilePhone", "Pager", "ComeFrom", "PositionID", "AppLanguage", "AppEducation", "AppTraining",
			"AppCert", "AppWork", "InnerEmployee" };

		private readonly Guid m_id;

		public ApplicantDB(Guid id)
		{
			m_id = id;
		}

		/// <summary>以 T-SQL tinyint 读出（byte）的列；RC_Applicant 是 REC_BaseInfo 上的视图，这几列由它算出，读出为 smallint。</summary>
		private static readonly string[] ByteColumns = new string[] { "Sex", "MarriedStatus", "ContinueWorkTime", "Status" };

		/// <summary>应聘者的一行；Sex、MarriedStatus、ContinueWorkTime、Status 为 byte。</summary>
		public DataTable GetApplicantBaseInfo()
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM RC_Applicant WHERE ID = ?", out table, DbUtils.MakeGuidInParam("ID", m_id));
			DataTable result = table.Clone();
			foreach (string column in ByteColumns)
				if (result.Columns.Contains(column))
					result.Columns[column].DataType = typeof(byte);
			foreach (DataRow row in table.Rows)
				result.ImportRow(row);
			return result;
		}

		public void Drop()
		{
			DbUtils.RunCommand("DELETE FROM RC_Applicant WHERE ID = ?", DbUtils.MakeGuidInParam("ID", m_id));
		}

		public static void UpdateStatusDB(Guid id, byte status)
		{
			DbUtils.RunCommand("UPDATE RC_Applicant SET Status = ? WHERE ID = ?", DbUtils.MakeInt16InParam("Status", status), DbUtils.MakeGuidInParam("ID", id));
		}

		public static DataTable ApplicantList(int status)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT ID, name FROM RC_Applicant WHERE Status = ? ORDER BY CreateDate", out table, DbUtils.MakeInt32InParam("Status", status));
			return table;
		}

		public static DataTable ApplicantList(int status, string companyCode)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT ID, name FROM RC_Applicant WHERE Status = ? AND CompanyCode = ? ORDER BY CreateDate", out table,
				DbUtils.MakeInt32InParam("Status", status), EntityDB.MakeParam("CompanyCode", companyCode, typeof(string)));
			return table;
		}

		public static DataTable AppDeptList(int status, Guid deptID)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT ID, name FROM RC_Applicant WHERE Status = ? AND DeptID = ? ORDER BY CreateDate", out table,
				DbUtils.MakeInt32InParam("Status", status), DbUtils.MakeGuidInParam("DeptID", deptID));
			return table;
		}

		/// <summary>按 Fields 的顺序新增，返回新 ID。</summary>
		public static Guid InsertBaseInfo(object[] fields)
		{
			Guid id = Guid.NewGuid();
			StringBuilder names = new StringBuilder("ID, CreateDate");
			StringBuilder marks = new StringBuilder("?, getdate()");
			ArrayList prams = new ArrayList();
			prams.Add(DbUtils.MakeGuidInParam("ID", id));
			for (int i = 0; i < fields.Length && i < Fields.Length; i++)
			{
				names.Append(", ").Append(Fields[i]);
				marks.Append(", ?");
				prams.Add(EntityDB.MakeParam(Fields[i], fields[i], typeof(string)));
			}
			DbUtils.RunCommand("INSERT INTO RC_Applicant (" + names + ") VALUES (" + marks + ")", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return id;
		}

		/// <summary>第 0 项为 ID，其后按 Fields 的顺序改写。</summary>
		public static void UpdateBaseInfo(object[] field)
		{
			object[] values = new object[field.Length - 1];
			Array.Copy(field, 1, values, 0, values.Length);
			UpdateFields(new Guid(field[0].ToString()), values);
		}

		internal static void UpdateFields(Guid id, object[] values)
		{
			StringBuilder sets = new StringBuilder();
			ArrayList prams = new ArrayList();
			for (int i = 0; i < values.Length && i < Fields.Length; i++)
			{
				if (i > 0)
					sets.Append(", ");
				sets.Append(Fields[i]).Append(" = ?");
				prams.Add(EntityDB.MakeParam(Fields[i], values[i], typeof(string)));
			}
			if (prams.Count == 0)
				return;
			prams.Add(DbUtils.MakeGuidInParam("ID", id));
			DbUtils.RunCommand("UPDATE RC_Applicant SET " + sets + " WHERE ID = ?", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}
	}

	/// <summary>应聘者信息的读取（DataSet）。</summary>
	public class ApplicantDBInfo
	{
		/// <summary>应聘者在表 tbName 中的行，放入名为 dsName 的 DataSet。</summary>
		public DataSet GetApplicantInfo(string tbName, string dsName, Guid apid)
		{
			string key = string.Compare(tbName, "RC_Applicant", true) == 0 ? "ID" : "Applicant_ID";
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM " + tbName + " WHERE " + key + " = ?", out table, DbUtils.MakeGuidInParam(key, apid));
			table.TableName = tbName;
			DataSet ds = new DataSet(dsName);
			ds.Tables.Add(table);
			return ds;
		}

		public DataSet GetAppBaseInfo(Guid apid)
		{
			return GetApplicantInfo("RC_Applicant", "AppBaseInfo", apid);
		}
	}

	/// <summary>应聘者的写入：新增、简历各表、状态、录用为员工。</summary>
	public class ApplicantDBUpdate
	{
		public Guid AddApplicant(object[] fields)
		{
			return ApplicantDB.InsertBaseInfo(fields);
		}

		public void UpdateApplicantInfo(Guid apid, object[] field)
		{
			ApplicantDB.UpdateFields(apid, field);
		}

		public Guid Create(string name, int sex, DateTime birthday, string email, Guid positionID, string appLanguage, string appEducation,
			string appTraining, string appCert, string appWork, string companyCode, Guid deptID)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO RC_Applicant (ID, name, Sex, Birthday, EMail, PositionID, AppLanguage, AppEducation, AppTraining,
				AppCert, AppWork, CompanyCode, DeptID, Status, MarriedStatus, ContinueWorkTime, Stature, CurrentSalary, ComeFrom, CreateDate)
				VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0, 0, 0, 0, 0, 0, getdate())",
				DbUtils.MakeGuidInParam("ID", id), P("name", name), DbUtils.MakeInt16InParam("Sex", (short)sex),
				DbUtils.MakeDateTimeInParam("Birthday", birthday), P("EMail", email), DbUtils.MakeGuidInParam("PositionID", positionID),
				P("AppLanguage", appLanguage), P("AppEducation", appEducation), P("AppTraining", appTraining), P("AppCert", appCert),
				P("AppWork", appWork), P("CompanyCode", companyCode), DbUtils.MakeGuidInParam("DeptID", deptID));
			return id;
		}

		private static IDbDataParameter P(string name, string value)
		{
			return EntityDB.MakeParam(name, value, typeof(string));
		}

		public void UpdateAppStatus(Guid id, ApplicantStatus status)
		{
			ApplicantDB.UpdateStatusDB(id, (byte)(int)status);
		}

		/// <summary>应聘成功或被聘用：状态、公司、部门与岗位。</summary>
		public void UpdateAppInfo(Guid applicantId, ApplicantStatus status, string companyCode, Guid orgID, Guid positionID)
		{
			DbUtils.RunCommand("UPDATE RC_Applicant SET Status = ?, CompanyCode = ?, DeptID = ?, PositionID = ? WHERE ID = ?",
				DbUtils.MakeInt16InParam("Status", (short)(int)status), P("CompanyCode", companyCode), DbUtils.MakeGuidInParam("DeptID", orgID),
				DbUtils.MakeGuidInParam("PositionID", positionID), DbUtils.MakeGuidInParam("ID", applicantId));
		}

		public void InsertAppResumeInfo(Guid apid, DateTime starttime, DateTime endtime, string corp, string dowork, string prover)
		{
			DbUtils.RunCommand("INSERT INTO RC_AppResume (ID, Applicant_ID, StartTime, EndTime, Corp, DoWork, Prover) VALUES (?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("Applicant_ID", apid), DbUtils.MakeDateTimeInParam("StartTime", starttime),
				DbUtils.MakeDateTimeInParam("EndTime", endtime), P("Corp", corp), P("DoWork", dowork), P("Prover", prover));
		}

		public void InsertAppFamilyRelationInfo(Guid apid, string name, string selfRelation, DateTime birthDay, string workcompany, string politicsStatus)
		{
			DbUtils.RunCommand(@"INSERT INTO RC_AppFamilyRelation (ID, Applicant_ID, Name, Self_Relation, BirthDay, WorkCompany, PoliticsStatus)
				VALUES (?, ?, ?, ?, ?, ?, ?)", DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("Applicant_ID", apid), P("Name", name),
				P("Self_Relation", selfRelation), DbUtils.MakeDateTimeInParam("BirthDay", birthDay), P("WorkCompany", workcompany), P("PoliticsStatus", politicsStatus));
		}

		public void InsertAppDiplomaInfo(Guid apid, string diploma, string speciality, DateTime enrollmentTime, string studyModality, int schoolingLength,
			DateTime graduateTime, string graduateSchool, string degree, DateTime degreeTime, string degreeState, string degreeUnit)
		{
			DbUtils.RunCommand(@"INSERT INTO RC_AppDiploma (ID, Applicant_ID, Diploma, Speciality, EnrollmentTime, StudyModality, SchoolingLength,
				GraduateTime, GraduateSchool, Degree, DegreeTime, DegreeState, DegreeUnit) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("Applicant_ID", apid), P("Diploma", diploma), P("Speciality", speciality),
				DbUtils.MakeDateTimeInParam("EnrollmentTime", enrollmentTime), P("StudyModality", studyModality), DbUtils.MakeInt32InParam("SchoolingLength", schoolingLength),
				DbUtils.MakeDateTimeInParam("GraduateTime", graduateTime), P("GraduateSchool", graduateSchool), P("Degree", degree),
				DbUtils.MakeDateTimeInParam("DegreeTime", degreeTime), P("DegreeState", degreeState), P("DegreeUnit", degreeUnit));
		}

		public void InsertAppLangauageAbilityInfo(Guid apid, string languageType, string skill)
		{
			DbUtils.RunCommand("INSERT INTO RC_AppLanguageAbility (ID, Applicant_ID, LanguageType, Skill) VALUES (?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("Applicant_ID", apid), P("LanguageType", languageType), P("Skill", skill));
		}

		/// <summary>
		/// 录用：由应聘者建员工、任职于岗位、建登录账号（口令散列 pwdByte），应聘者状态改为已聘用。返回新用户的 ID。
		/// </summary>
		public Guid ExportToEmployee(string account, byte[] pwdByte, Guid applicantID, Guid positionID)
		{
			DataTable info = new ApplicantDB(applicantID).GetApplicantBaseInfo();
			if (info.Rows.Count == 0)
				throw new ArgumentException("applicantID");
			DataRow row = info.Rows[0];
			Guid emID = Guid.NewGuid();
			Guid userID = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO HM_Employees (EM_ID, Name, Sex, Status, Birthday, EMail, IDCardID) VALUES (?, ?, ?, 1, ?, ?, ?)",
				DbUtils.MakeGuidInParam("EM_ID", emID), P("Name", DbUtils.GetStringValue(row["name"])),
				DbUtils.MakeInt32InParam("Sex", DbUtils.GetInt32Value(row["Sex"], 0)), DbUtils.MakeDateTimeInParam("Birthday", DbUtils.GetDateTimeValue(row["Birthday"])),
				P("EMail", DbUtils.GetStringValue(row["EMail"])), P("IDCardID", DbUtils.GetStringValue(row["IDCardID"])));
			DbUtils.RunCommand("INSERT INTO ORG_Position_Employee (PositionID, EmID) VALUES (?, ?)",
				DbUtils.MakeGuidInParam("PositionID", positionID), DbUtils.MakeGuidInParam("EmID", emID));
			DbUtils.RunCommand("INSERT INTO HRMS_Users (ID, Account, FUserName, FEmpID, PasswordHashValue) VALUES (?, ?, ?, ?, ?)",
				DbUtils.MakeGuidInParam("ID", userID), P("Account", account), P("FUserName", DbUtils.GetStringValue(row["name"])),
				DbUtils.MakeGuidInParam("FEmpID", emID), DbUtils.MakeLongVarBinaryInParam("PasswordHashValue", pwdByte));
			UpdateAppStatus(applicantID, ApplicantStatus.HuntFor);
			return userID;
		}
	}
}
