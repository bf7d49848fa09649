using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.MessageSystemDB
{
	/// <summary>
	/// 预警规则（MS_Previse）与其明细：接收的组织单位（MS_Previse_Unit：PreviseID、UnitID）、接收人
	/// （MS_Previse_Recipients：PreviseID、UserID）、证照类别（MS_Previse_certificateClass：PreviseID、certificateClassID）、
	/// 离退休年龄（MS_Previse_RetireAge：PreviseID、RetirePreviseAge、AgeRelation）。多个ID以逗号分隔传入。
	/// </summary>
	public class PreviseRuleDB : RowDB
	{
		private const string UpdateSql = @"UPDATE MS_Previse SET Name = ?, Comment = ?, IsSendParty = ?, AheadDays = ?, StatisticFrequency = ?,
				StartDateTime = ?, Job_Id = ?, attachment_id = ?, UserDefaultIndex = ?, UserDefaultBody = ?, SenderID = ?,
				AheadPreviseUnit = ?, FreqPreviseUnit = ?, range = ?, RangePreviseUnit = ? WHERE ID = ?";

		public PreviseRuleDB(Guid id) : base(id, "SELECT * FROM MS_Previse WHERE ID = ?")
		{
		}

		#region Create

		public static Guid Create(Guid projectId, string name, string comment, string unitIds, string recipientsIds, bool isSendParty,
			decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid jobId, Guid attachment_id, string userDefaultIndex,
			string userDefaultBody, Guid SchemaID, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO MS_Previse (ID, ProjectID, SchemaID, Name, Comment, IsSendParty, AheadDays, StatisticFrequency,
					StartDateTime, Job_Id, attachment_id, UserDefaultIndex, UserDefaultBody, SenderID, AheadPreviseUnit, FreqPreviseUnit, range,
					RangePreviseUnit) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				P("ID", id), G("ProjectID", projectId), G("SchemaID", SchemaID), P("Name", name), P("Comment", comment),
				DbUtils.MakeBitInParam("IsSendParty", isSendParty), DbUtils.MakeDecimalInParam("AheadDays", aheadDays),
				P("StatisticFrequency", statisticFrequency), P("StartDateTime", startDateTime), G("Job_Id", jobId),
				G("attachment_id", attachment_id), P("UserDefaultIndex", userDefaultIndex), DbUtils.MakeTextInParam("UserDefaultBody", userDefaultBody),
				G("SenderID", SenderID), P("AheadPreviseUnit", aheadPreviseUnit), P("FreqPreviseUnit", freqPreviseUnit),
				DbUtils.MakeDecimalInParam("range", range), P("RangePreviseUnit", rangePreviseUnit));
			SetUnits(id, unitIds);
			SetRecipients(id, recipientsIds);
			return id;
		}

		/// <summary>同上，并记下是否显示英文名或昵称</summary>
		public static Guid Create(Guid projectId, string name, string comment, string unitIds, string recipientsIds, bool isSendParty,
			decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid jobId, Guid attachment_id, string userDefaultIndex,
			string userDefaultBody, Guid SchemaID, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit,
			bool isShowEngOrNickName)
		{
			Guid id = Create(projectId, name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId,
				attachment_id, userDefaultIndex, userDefaultBody, SchemaID, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit);
			SetShowEngOrNickName(id, isShowEngOrNickName);
			return id;
		}

		/// <summary>同上，并记下关联的证照类别</summary>
		public static Guid Create(Guid projectId, string name, string comment, string unitIds, string recipientsIds, string certificateClassIds,
			bool isSendParty, decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid jobId, Guid attachment_id,
			string userDefaultIndex, string userDefaultBody, Guid SchemaID, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit,
			decimal range, int rangePreviseUnit)
		{
			Guid id = Create(projectId, name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId,
				attachment_id, userDefaultIndex, userDefaultBody, SchemaID, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit);
			SetCertificateClasses(id, certificateClassIds);
			return id;
		}

		/// <summary>离退休预警：同上，并记下是否流程预警、离退休年龄和年龄与天数的关系</summary>
		public static Guid Create(Guid projectId, string name, string comment, string unitIds, string recipientsIds, bool isSendParty,
			decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid jobId, Guid attachment_id, string userDefaultIndex,
			string userDefaultBody, Guid SchemaID, bool IsWorkFlow, int RetirePreviseAge, Guid SenderID, int aheadPreviseUnit,
			int freqPreviseUnit, int ageRelation, decimal range, int rangePreviseUnit)
		{
			Guid id = Create(projectId, name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId,
				attachment_id, userDefaultIndex, userDefaultBody, SchemaID, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit);
			SetRetireAge(id, IsWorkFlow, RetirePreviseAge, ageRelation);
			return id;
		}

		#endregion

		#region Update / Delete

		public void Update(string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays,
			int statisticFrequency, DateTime startDateTime, Guid jobId, Guid attachment_id, string userDefaultIndex, string userDefaultBody,
			Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit)
		{
			DbUtils.RunCommand(UpdateSql, P("Name", name), P("Comment", comment), DbUtils.MakeBitInParam("IsSendParty", isSendParty),
				DbUtils.MakeDecimalInParam("AheadDays", aheadDays), P("StatisticFrequency", statisticFrequency), P("StartDateTime", startDateTime),
				G("Job_Id", jobId), G("attachment_id", attachment_id), P("UserDefaultIndex", userDefaultIndex),
				DbUtils.MakeTextInParam("UserDefaultBody", userDefaultBody), G("SenderID", SenderID), P("AheadPreviseUnit", aheadPreviseUnit),
				P("FreqPreviseUnit", freqPreviseUnit), DbUtils.MakeDecimalInParam("range", range), P("RangePreviseUnit", rangePreviseUnit),
				P("ID", m_id));
			SetUnits(m_id, unitIds);
			SetRecipients(m_id, recipientsIds);
		}

		public void Update(string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays,
			int statisticFrequency, DateTime startDateTime, Guid jobId, Guid attachment_id, string userDefaultIndex, string userDefaultBody,
			Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit, bool isShowEngOrNickName)
		{
			Update(name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id,
				userDefaultIndex, userDefaultBody, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit);
			SetShowEngOrNickName(m_id, isShowEngOrNickName);
		}

		public void Update(string name, string comment, string unitIds, string recipientsIds, string certificateClassIds, bool isSendParty,
			decimal aheadDays, int statisticFrequency, DateTime startDateTime, Guid jobId, Guid attachment_id, string userDefaultIndex,
			string userDefaultBody, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, decimal range, int rangePreviseUnit)
		{
			Update(name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id,
				userDefaultIndex, userDefaultBody, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit);
			SetCertificateClasses(m_id, certificateClassIds);
		}

		public void Update(string name, string comment, string unitIds, string recipientsIds, bool isSendParty, decimal aheadDays,
			int statisticFrequency, DateTime startDateTime, Guid jobId, Guid attachment_id, string userDefaultIndex, string userDefaultBody,
			bool IsWorkFlow, int RetirePreviseAge, Guid SenderID, int aheadPreviseUnit, int freqPreviseUnit, int ageRelation, decimal range,
			int rangePreviseUnit)
		{
			Update(name, comment, unitIds, recipientsIds, isSendParty, aheadDays, statisticFrequency, startDateTime, jobId, attachment_id,
				userDefaultIndex, userDefaultBody, SenderID, aheadPreviseUnit, freqPreviseUnit, range, rangePreviseUnit);
			SetRetireAge(m_id, IsWorkFlow, RetirePreviseAge, ageRelation);
		}

		/// <summary>删除规则及其接收单位、接收人、证照类别和离退休年龄</summary>
		public void Delete()
		{
			foreach (string table in new string[] { "MS_Previse_Unit", "MS_Previse_Recipients", "MS_Previse_certificateClass", "MS_Previse_RetireAge" })
				DbUtils.RunCommand("DELETE FROM " + table + " WHERE PreviseID = ?", P("PreviseID", m_id));
			DbUtils.RunCommand("DELETE FROM MS_Previse WHERE ID = ?", P("ID", m_id));
		}

		#endregion

		#region private

		/// <summary>Guid.Empty 存为 NULL</summary>
		private static IDbDataParameter G(string name, Guid value)
		{
			return value == Guid.Empty ? DbUtils.MakeGuidInParam(name) : DbUtils.MakeGuidInParam(name, value);
		}

		/// <summary>以逗号分隔的ID重写规则的一张明细表</summary>
		private static void SetDetails(Guid previseID, string table, string column, string ids)
		{
			DbUtils.RunCommand("DELETE FROM " + table + " WHERE PreviseID = ?", P("PreviseID", previseID));
			foreach (string id in (ids ?? string.Empty).Split(','))
			{
				if (id.Trim().Length > 0)
					DbUtils.RunCommand("INSERT INTO " + table + " (PreviseID, " + column + ") VALUES (?, ?)",
						P("PreviseID", previseID), P(column, new Guid(id.Trim())));
			}
		}

		private static void SetUnits(Guid id, string unitIds) { SetDetails(id, "MS_Previse_Unit", "UnitID", unitIds); }
		private static void SetRecipients(Guid id, string recipientsIds) { SetDetails(id, "MS_Previse_Recipients", "UserID", recipientsIds); }
		private static void SetCertificateClasses(Guid id, string ids) { SetDetails(id, "MS_Previse_certificateClass", "certificateClassID", ids); }

		private static void SetShowEngOrNickName(Guid id, bool value)
		{
			DbUtils.RunCommand("UPDATE MS_Previse SET FIsShowEngOrNickName = ? WHERE ID = ?", DbUtils.MakeBitInParam("FIsShowEngOrNickName", value), P("ID", id));
		}

		private static void SetRetireAge(Guid id, bool isWorkFlow, int retirePreviseAge, int ageRelation)
		{
			DbUtils.RunCommand("UPDATE MS_Previse SET IsWorkFlow = ? WHERE ID = ?", DbUtils.MakeBitInParam("IsWorkFlow", isWorkFlow), P("ID", id));
			DbUtils.RunCommand("DELETE FROM MS_Previse_RetireAge WHERE PreviseID = ?", P("PreviseID", id));
			DbUtils.RunCommand("INSERT INTO MS_Previse_RetireAge (PreviseID, RetirePreviseAge, AgeRelation) VALUES (?, ?, ?)",
				P("PreviseID", id), P("RetirePreviseAge", retirePreviseAge), P("AgeRelation", ageRelation));
		}

		#endregion
	}

	/// <summary>
	/// 自定义预警的条件（MS_Previse_Custom：ID、RuleID、TableID、FieldID、RelationFieldID、RelationType、linkType、FieldValue、
	/// DataType 0 数值/1 日期、ProjectXml）。
	/// </summary>
	public class PreviseRuleCustomDB : EntityDB
	{
		private static PreviseRuleCustomDB s_instance;

		private PreviseRuleCustomDB() : base("MS_Previse_Custom", "ID")
		{
		}

		public static PreviseRuleCustomDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PreviseRuleCustomDB();
				return s_instance;
			}
		}

		public static DataTable GetRuleCustomByRuleID(Guid ruleID)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM MS_Previse_Custom WHERE RuleID = ?", out table, DbUtils.MakeGuidInParam("RuleID", ruleID));
			return table;
		}

		/// <summary>
		/// 规则所属的自定义预警类型（基础资料项目 FName）：类型项目经 HR_Base_ItemRef 引用自定义条件的ID。
		/// </summary>
		public static DataTable GetCustomTypeByRuleID(Guid ruleID)
		{
			DataTable table;
			DbUtils.RunSelectCommand(@"SELECT hi.FName FROM MS_Previse_Custom msc
					INNER JOIN HR_Base_ItemRef hf ON upper(replace(replace(hf.FRefID, '{', ''), '}', '')) = upper(CAST(msc.ID AS varchar(50)))
					INNER JOIN HR_Base_Item hi ON hi.FItemID = hf.FItemID
					WHERE msc.RuleID = ?", out table, DbUtils.MakeGuidInParam("RuleID", ruleID));
			return table;
		}
	}
}
