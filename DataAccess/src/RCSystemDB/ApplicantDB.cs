using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.RCSystemDB
{
	/// <summary>
	/// 人才库：应聘者基本信息（REC_BaseInfo）及其简历各表（rec_app_*）的读取。
	/// </summary>
	public class ApplicantDB
	{
		/// <summary>
		/// 新增与修改应聘者时页面按位置给出的各项（ApplicantAdd 页的顺序）对应的 REC_BaseInfo 列。
		/// </summary>
		internal static readonly string[] BaseInfoFields = new string[] {
			"ApplicantName", "IDCardID", "Mobile", "ContactAddress", "Email", "SexType", "Birthday", "NationalityCode",
			"MarriedStatusCode", "CurrentYearSalaryCode", "HomePlaceCode", "WorkPeriodCode", "CensusCode", "HealthStatusCode",
			"ChannelID", "EverName", "NativePlace", "BirthPlace", "PostalCode", "PoliticsStatusCode", "FamilyOriginCode",
			"PersonalIngredientCode", "OriginCPositionType", "AttendWorkDate", "ContinueWorkTime", "NowWorkSpeciality", "Nation",
			"OfficeTel", "HomeTel", "Age", "PassportID", "OriginCPTitle", "EnglishName", "TradeSimilarity", "PositionSimilarity",
			"Hobby", "recommender", "bloodtype", "Remark", "UniqueNumber", "remark1", "remark2", "ChannelTypeID",
			"FRecommenderPhone", "FRecommenderPlace", "FRecommenderRelation", "FNowAbode", "FStature", "FWeight", "FGetCPTime",
			"FFilePlace", "FMerit", "FHobby", "FApplyReason", "FFoodTypeID", "FPledge", "FOtherApplyPos", "FApplyDate", "FBDDate",
			"OriginPosition" };

		private static DataTable ByApplicant(string table, Guid applicantId)
		{
			return RCSql.Select("SELECT * FROM " + table + " WHERE ApplicantID = ?", RCSql.G("ApplicantID", applicantId));
		}

		public static DataTable GetApplicantBaseInfo(Guid applicantId)
		{
			return ByApplicant("REC_BaseInfo", applicantId);
		}

		public static DataTable GetApplicantMainInfo(Guid applicantId)
		{
			return ByApplicant("REC_BaseInfo", applicantId);
		}

		/// <summary>
		/// 应聘者的一条面试记录（入职用）：InterviewID、ApplicantID、ApplicantName、IDCardID、PassportID，
		/// 应聘职位 PositionID、PositionName 与其单元全称 UnitFullName。
		/// </summary>
		public static DataTable GetApplicantInfo(Guid applicantId, Guid interviewId)
		{
			return RCSql.Select(@"SELECT I.ID AS InterviewID, B.ApplicantID, B.ApplicantName, B.IDCardID, B.PassportID, I.PositionID,
				P.Name AS PositionName, U.FullName AS UnitFullName FROM REC_BaseInfo B INNER JOIN REC_InterView I ON I.ApplicantID = B.ApplicantID
				LEFT JOIN ORG_Position P ON P.ID = I.PositionID LEFT JOIN ORG_Unit U ON U.ID = P.UnitID WHERE B.ApplicantID = ? AND I.ID = ?",
				RCSql.G("ApplicantID", applicantId), RCSql.G("ID", interviewId));
		}

		/// <summary>基本信息连同其应聘的职位（面试记录）。</summary>
		public static DataTable GetApplicantAllInfo(Guid applicantId)
		{
			return RCSql.Select(@"SELECT B.*, I.PositionID, I.PositionName, I.UnitName, I.Status FROM REC_BaseInfo B
				LEFT JOIN REC_InterView I ON I.ApplicantID = B.ApplicantID WHERE B.ApplicantID = ?", RCSql.G("ApplicantID", applicantId));
		}

		public static DataTable GetApplicantResumeInfo(Guid applicantId) { return ByApplicant("rec_app_resume", applicantId); }
		public static DataTable GetApplicantWorkCourse(Guid applicantId) { return ByApplicant("rec_app_workcourse", applicantId); }
		public static DataTable GetApplicantPrjExperience(Guid applicantId) { return ByApplicant("rec_app_prjexperience", applicantId); }
		public static DataTable GetApplicantEduCourse(Guid applicantId) { return ByApplicant("rec_app_educourse", applicantId); }
		public static DataTable GetApplicantTrainingCourse(Guid applicantId) { return ByApplicant("rec_app_trainingcourse", applicantId); }
		public static DataTable GetApplicantCertificates(Guid applicantId) { return ByApplicant("rec_app_certificate", applicantId); }
		public static DataTable GetApplicantLanguageAbility(Guid applicantId) { return ByApplicant("rec_app_languageability", applicantId); }
		public static DataTable GetApplicantITSkills(Guid applicantId) { return ByApplicant("rec_app_itskill", applicantId); }
		public static DataTable GetApplicantAttchInfo(Guid applicantId) { return ByApplicant("rec_app_attach", applicantId); }

		public static DataTable GetFamilyRelationInfo(Guid applicantId)
		{
			return RCSql.Select("SELECT * FROM REC_FamilyRelation WHERE FApplicantID = ?", RCSql.G("FApplicantID", applicantId));
		}

		/// <summary>人才号对应的应聘者；没有时为 Guid.Empty。</summary>
		public static Guid GetApplicantId(string number)
		{
			return DbUtils.GetGuidValue(RCSql.Scalar("SELECT ApplicantID FROM REC_BaseInfo WHERE UniqueNumber = ?", RCSql.S("UniqueNumber", number)));
		}

		/// <summary>
		/// 应聘者应聘的职位（面试记录）；iscommon 为 1 时只取普通人才（不在高级人才阶段中）的职位。
		/// </summary>
		public static DataTable GetApplicantPos(string applicantid, int iscommon)
		{
			return GetApplicantPos(applicantid, iscommon, null);
		}

		public static DataTable GetApplicantPos(string applicantid, int iscommon, string positionID)
		{
			ArrayList prams = new ArrayList();
			prams.Add(RCSql.G("ApplicantID", applicantid));
			string sql = "SELECT * FROM REC_InterView WHERE ApplicantID = ?";
			if (iscommon == 1)
				sql += " AND PositionID NOT IN (SELECT PositionID FROM REC_TRM_PositionPhase WHERE ApplicantID = REC_InterView.ApplicantID AND PositionID IS NOT NULL)";
			if (positionID != null && positionID.Length > 0)
			{
				sql += " AND PositionID = ?";
				prams.Add(RCSql.G("PositionID", positionID));
			}
			return RCSql.Select(sql + " ORDER BY ApplicantDate", prams);
		}

		/// <summary>高级人才：在职位阶段表中有记录。</summary>
		public static bool IsHigh(string applicantid)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_TRM_PositionPhase WHERE ApplicantID = ?", RCSql.G("ApplicantID", applicantid)) > 0;
		}

		/// <summary>名称为 fpositionname、所在单元全称为 unitFullName 的岗位：发布它的招聘活动、岗位ID、活动开始日期（导入页面按列序读取；推断）。</summary>
		public static DataTable GetPosId(string fpositionname, string unitFullName)
		{
			return RCSql.Select(@"SELECT R.ActivityID, P.ID, A.StartDate FROM ORG_Position P INNER JOIN ORG_Unit U ON U.ID = P.UnitID
				LEFT JOIN REC_RecruitPosition R ON R.PositionID = P.ID LEFT JOIN REC_RecruitActivity A ON A.ID = R.ActivityID WHERE P.Name = ? AND U.FullName = ?",
				RCSql.S("Name", fpositionname), RCSql.S("FullName", unitFullName));
		}

		/// <summary>同 GetPosId，找对外招聘中的职位（REC_RecruitPosition）。</summary>
		public static DataTable GetPosIdOut(string fpositionname, string unitFullName)
		{
			return RCSql.Select(@"SELECT R.PositionID AS ID FROM REC_RecruitPosition R INNER JOIN ORG_Unit U ON U.ID = R.UnitID
				WHERE R.PositionName = ? AND U.FullName = ?", RCSql.S("PositionName", fpositionname), RCSql.S("FullName", unitFullName));
		}

		/// <summary>有应聘职位的人才及其各职位的状态。</summary>
		public static DataTable GetApplicantMultiTableDB()
		{
			return RCSql.Select(@"SELECT B.ApplicantID, B.ApplicantName, I.PositionID, I.PositionName, I.Status FROM REC_BaseInfo B
				INNER JOIN REC_InterView I ON I.ApplicantID = B.ApplicantID ORDER BY B.ApplicantName");
		}
	}

	/// <summary>
	/// 人才库的写入：新增、修改、删除应聘者，应聘职位，求职意向与简历汇总字段。
	/// </summary>
	public class ApplicantDBUpdate : IDisposable
	{
		/// <summary>按 ApplicantDB.BaseInfoFields 的顺序新增一个应聘者，返回其 ID。</summary>
		public Guid AddApplicant(object[] fields, int persontype)
		{
			Guid id = Guid.NewGuid();
			StringBuilder names = new StringBuilder("ApplicantID, PersonalCategory, CreateDate");
			StringBuilder marks = new StringBuilder("?, ?, getdate()");
			ArrayList prams = new ArrayList();
			prams.Add(RCSql.G("ApplicantID", id));
			prams.Add(RCSql.I("PersonalCategory", persontype));
			for (int i = 0; i < fields.Length && i < ApplicantDB.BaseInfoFields.Length; i++)
			{
				names.Append(", ").Append(ApplicantDB.BaseInfoFields[i]);
				marks.Append(", ?");
				prams.Add(FieldParam(i, fields[i]));
			}
			RCSql.Run("INSERT INTO REC_BaseInfo (" + names + ") VALUES (" + marks + ")", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return id;
		}

		/// <summary>按 ApplicantDB.BaseInfoFields 的顺序改写应聘者的各项。</summary>
		public void UpdateApplicantInfo(Guid apid, object[] field)
		{
			StringBuilder sets = new StringBuilder();
			ArrayList prams = new ArrayList();
			for (int i = 0; i < field.Length && i < ApplicantDB.BaseInfoFields.Length; i++)
			{
				if (i > 0)
					sets.Append(", ");
				sets.Append(ApplicantDB.BaseInfoFields[i]).Append(" = ?");
				prams.Add(FieldParam(i, field[i]));
			}
			if (prams.Count == 0)
				return;
			prams.Add(RCSql.G("ApplicantID", apid));
			RCSql.Run("UPDATE REC_BaseInfo SET " + sets + " WHERE ApplicantID = ?", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		/// <summary>空串的日期、数值、Guid 项按空值写入。</summary>
		private static IDbDataParameter FieldParam(int index, object value)
		{
			string column = ApplicantDB.BaseInfoFields[index];
			if (value is string && ((string)value).Length == 0)
				value = DBNull.Value;
			return EntityDB.MakeParam(column, value, typeof(string));
		}

		/// <summary>应聘者应聘这些职位：每个职位一条面试记录。</summary>
		public void AddApplicantToInterview(string applicantid, string[] positionids, int status, string applydate, string activityid)
		{
			foreach (string positionid in positionids)
			{
				if (positionid == null || positionid.Trim().Length == 0)
					continue;
				RCSql.Run(@"INSERT INTO REC_InterView (ID, ApplicantID, PositionID, Status, ApplicantDate, ActivityID, StartDate)
					VALUES (?, ?, ?, ?, ?, ?, getdate())", RCSql.G("ID", Guid.NewGuid()), RCSql.G("ApplicantID", applicantid),
					RCSql.G("PositionID", positionid.Trim()), RCSql.I("Status", status),
					DbUtils.MakeDateTimeInParam("ApplicantDate", applydate == null || applydate.Length == 0 ? DateTime.Now : DateTime.Parse(applydate)),
					RCSql.G("ActivityID", activityid));
			}
		}

		/// <summary>高级人才：在这些职位上进入阶段 phase（REC_TRM_PositionPhase）。</summary>
		public void AddApplicantToHighType(string applicantid, string[] positionids, int phase)
		{
			foreach (string positionid in positionids)
			{
				if (positionid == null || positionid.Trim().Length == 0)
					continue;
				RCSql.Run(@"INSERT INTO REC_TRM_PositionPhase (ID, ApplicantID, PositionID, PhaseTypeID, Status, CreateDate)
					VALUES (?, ?, ?, ?, 0, getdate())", RCSql.G("ID", Guid.NewGuid()), RCSql.G("ApplicantID", applicantid),
					RCSql.G("PositionID", positionid.Trim()), RCSql.I("PhaseTypeID", phase));
			}
		}

		/// <summary>转为高级人才：人才类别改为 2。</summary>
		public void Applicant2High(string applicantid)
		{
			RCSql.Run("UPDATE REC_BaseInfo SET PersonalCategory = 2 WHERE ApplicantID = ?", RCSql.G("ApplicantID", applicantid));
		}

		/// <summary>删除应聘者及其面试记录、职位阶段、求职意向、家庭成员与简历各表（rec_app_resume 是 REC_BaseInfo 上的视图，随之而去）。</summary>
		public void DeleteApplicant(string applicantid)
		{
			foreach (string table in new string[] { "REC_InterView", "REC_TRM_PositionPhase", "REC_App_JobWill", "rec_app_workcourse",
				"rec_app_prjexperience", "rec_app_educourse", "rec_app_trainingcourse", "rec_app_certificate", "rec_app_languageability",
				"rec_app_itskill", "rec_app_attach", "REC_BaseInfo" })
				RCSql.Run("DELETE FROM " + table + " WHERE ApplicantID = ?", RCSql.G("ApplicantID", applicantid));
			RCSql.Run("DELETE FROM REC_FamilyRelation WHERE FApplicantID = ?", RCSql.G("FApplicantID", applicantid));
		}

		private static readonly string[] JobWillFields = new string[] { "WorkKindCode", "SalaryCode", "Trades", "TradeCodes", "Functions",
			"FunctionCodes", "Places", "PlaceCodes", "Kinds", "KindCodes", "SelfRemark", "WorkKindName", "SalaryName", "SalaryPay" };

		/// <summary>求职意向（ApplicantJobWillEdit 页的顺序），一个应聘者一行。</summary>
		public void ApplicantSaveJobWill(string applicantid, object[] fields)
		{
			RCSql.Run("DELETE FROM REC_App_JobWill WHERE ApplicantID = ?", RCSql.G("ApplicantID", applicantid));
			StringBuilder names = new StringBuilder("ApplicantID");
			StringBuilder marks = new StringBuilder("?");
			ArrayList prams = new ArrayList();
			prams.Add(RCSql.G("ApplicantID", applicantid));
			for (int i = 0; i < fields.Length && i < JobWillFields.Length; i++)
			{
				names.Append(", ").Append(JobWillFields[i]);
				marks.Append(", ?");
				prams.Add(RCSql.S(JobWillFields[i], fields[i] == null ? null : fields[i].ToString()));
			}
			RCSql.Run("INSERT INTO REC_App_JobWill (" + names + ") VALUES (" + marks + ")", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		public DataTable ApplicantGetJobWill(string applicantid)
		{
			return RCSql.Select("SELECT * FROM REC_App_JobWill WHERE ApplicantID = ?", RCSql.G("ApplicantID", applicantid));
		}

		public bool IsApplicantExist(string applicantId)
		{
			return RCSql.Count("SELECT COUNT(*) FROM REC_BaseInfo WHERE ApplicantID = ?", RCSql.G("ApplicantID", applicantId)) > 0;
		}

		/// <summary>应聘者的面试记录，连同面试状态说明。</summary>
		public DataTable GetInterViewInfo(Guid applicantId)
		{
			return RCSql.Select(@"SELECT I.*, P.Description AS StatusName FROM REC_InterView I
				LEFT JOIN REC_Code_InterviewStatus P ON P.Code = I.Status WHERE I.ApplicantID = ? ORDER BY I.ApplicantDate",
				RCSql.G("ApplicantID", applicantId));
		}

		private static void SetField(string column, object value, string applicantid)
		{
			RCSql.Run("UPDATE REC_BaseInfo SET " + column + " = ? WHERE ApplicantID = ?",
				EntityDB.MakeParam(column, value, typeof(string)), RCSql.G("ApplicantID", applicantid));
		}

		public void UpdateCertificateField(string certificate, string applicantid) { SetField("CertificateInfo", certificate, applicantid); }
		public void UpdateLanguageAbilityField(string language, string applicantid) { SetField("LanguageInfo", language, applicantid); }
		public void UpdateProjectField(string project, string applicantid) { SetField("ProjectInfo", project, applicantid); }
		public void UpdateSkillField(string skill, string applicantid) { SetField("SkillInfo", skill, applicantid); }
		public void UpdateTrainingField(string training, string applicantid) { SetField("TrainingInfo", training, applicantid); }
		public void UpdateEducourseField(string edustr, string applicantid) { SetField("EducourseInfo", edustr, applicantid); }
		public void UpdateWorkCourseField(string workcourse, string applicantid) { SetField("WorkCourseInfo", workcourse, applicantid); }
		public void UpdateAllInfor(string allInforText, Guid applicantid) { SetField("AllInfor", allInforText, applicantid.ToString()); }
		public void UpdateConnectDate(Guid applicantId, DateTime connectDate) { SetField("FConnectDate", connectDate, applicantId.ToString()); }
		public void UpdateMainDiplomaId(Guid applicantId, int mainDiplomaCode) { SetField("MainDiplomaCode", mainDiplomaCode, applicantId.ToString()); }

		/// <summary>最高学历的学校、学历与专业。</summary>
		public void UpdateEducourseField(string school, string diplomacode, string specialityname, string applicantid)
		{
			RCSql.Run("UPDATE REC_BaseInfo SET GraduateSchool = ?, DiplomaCode = ?, SpecialityName = ? WHERE ApplicantID = ?",
				RCSql.S("GraduateSchool", school), RCSql.S("DiplomaCode", diplomacode), RCSql.S("SpecialityName", specialityname),
				RCSql.G("ApplicantID", applicantid));
		}

		public void Dispose()
		{
		}
	}
}
