using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 培训需求（Type 1）或培训申请（Type 0）所要的课程（HR_TR_RequirementClass：ID, ApplicantID, ClassID, Type, PartNum, Status,
	/// AdviceDate, AdvicePlanDate, Condition）；ApplicantID 为需求或申请的 ID。
	/// </summary>
	public class RequirementClassDB : BaseDB
	{
		private static RequirementClassDB s_instance;

		private RequirementClassDB() : base("HR_TR_RequirementClass")
		{
		}

		public static RequirementClassDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new RequirementClassDB();
				return s_instance;
			}
		}

		private const string ListSql = @"SELECT RC.ID, RC.ApplicantID, RC.ClassID, RC.Type, RC.PartNum, RC.Status, RC.AdviceDate, RC.AdvicePlanDate, RC.Condition,
				C.Code AS ClassCode, C.Name AS ClassName, T.Name AS ClassTypeName FROM HR_TR_RequirementClass RC
				LEFT OUTER JOIN HR_TR_TrainClass C ON C.ID = RC.ClassID LEFT OUTER JOIN HR_TR_TrainClassType T ON T.ID = C.ClassTypeID
				WHERE RC.ApplicantID = ? AND RC.Type = ";

		public static DataTable GetClassListByApplication(string applicationId)
		{
			return Select(ListSql + "0 ORDER BY C.Code", G("ApplicantID", applicationId));
		}

		public static DataTable GetClassListByRequirement(string requirementId)
		{
			return Select(ListSql + "1 ORDER BY C.Code", G("ApplicantID", requirementId));
		}

		/// <summary>需求的课程中 ID 在列表（逗号分隔）里的。</summary>
		public static void DeleteClassById(string requirementId, string ids)
		{
			DeleteIn(requirementId, ids);
		}

		public static void DeleteClassByIds(string appId, string ids)
		{
			DeleteIn(appId, ids);
		}

		private static void DeleteIn(string applicantId, string ids)
		{
			ArrayList prams = new ArrayList();
			prams.Add(G("ApplicantID", applicantId));
			string marks = InList(ids, prams);
			if (marks.Length > 0)
				Run("DELETE FROM HR_TR_RequirementClass WHERE ApplicantID = ? AND ID IN (" + marks + ")", (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
		}

		public static void DeleteClassByApplication(string applicationId)
		{
			Run("DELETE FROM HR_TR_RequirementClass WHERE ApplicantID = ?", G("ApplicantID", applicationId));
		}

		public static void DeleteClassByApplication(string applicationId, string classId)
		{
			Run("DELETE FROM HR_TR_RequirementClass WHERE ApplicantID = ? AND ClassID = ?", G("ApplicantID", applicationId), G("ClassID", classId));
		}

		/// <summary>改一行的类型、人数、建议日期（文本，空时清空）、建议计划时间与条件。</summary>
		public static void UpdateProperty(string id, int type, int partNum, string adviceDate, string advicePlanDate, string condition)
		{
			DateTime date;
			IDbDataParameter dateParam = DateTime.TryParse(adviceDate, out date) ? P("AdviceDate", date) : DbUtils.MakeDateTimeInParam("AdviceDate", DateTime.MinValue);
			Run("UPDATE HR_TR_RequirementClass SET Type = ?, PartNum = ?, AdviceDate = ?, AdvicePlanDate = ?, Condition = ? WHERE ID = ?",
				P("Type", type), P("PartNum", partNum), dateParam, P("AdvicePlanDate", advicePlanDate), P("Condition", condition), G("ID", id));
		}
	}
}
