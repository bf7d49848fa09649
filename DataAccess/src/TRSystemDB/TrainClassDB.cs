using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.TRSystemDB
{
	/// <summary>
	/// 课程（HR_TR_TrainClass）。ClassTypeID 为课程类别（HR_TR_TrainClassType），BaseTypeID 为课程性质
	/// （HR_TR_Code_ClassType），BaseTrainClassID 为培训类别（HR_TR_Code_TrainType）；指定的参训人在
	/// HR_TR_ClassParticipator（SourceType 0，SourceID 为课程）。
	/// </summary>
	public class TrainClassDB : BaseDB
	{
		private static TrainClassDB s_instance;

		private const string ListSql = @"SELECT HR_TR_TrainClass.*, HR_TR_TrainClassType.Name AS ClassTypeName FROM HR_TR_TrainClass
				LEFT OUTER JOIN HR_TR_TrainClassType ON HR_TR_TrainClassType.ID = HR_TR_TrainClass.ClassTypeID
				LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_TrainClass.UnitID WHERE HR_TR_TrainClass.ClassTypeID = ?";

		/// <summary>
		/// 课程列表页（TrainClassList）的列，依它按位置抄行的次序：ID、名称、编码、课时、是否公开、固定费用、课程性质（Type，
		/// 繁体 Type_CHT、英文 Type_EN：代码表只有一种描述，三者同为它，推断）、课程类别名称 TypeName、附件（FFileDownloadUrl）。
		/// </summary>
		private const string PageListSql = @"SELECT HR_TR_TrainClass.ID, HR_TR_TrainClass.Name, HR_TR_TrainClass.Code, HR_TR_TrainClass.PlanHours,
				HR_TR_TrainClass.IsPublic, HR_TR_TrainClass.FixedCost, HR_TR_Code_ClassType.Description AS Type, HR_TR_Code_ClassType.Description AS Type_CHT,
				HR_TR_Code_ClassType.Description AS Type_EN, HR_TR_TrainClassType.Name AS TypeName, HR_TR_TrainClass.FFileDownloadUrl FROM HR_TR_TrainClass
				LEFT OUTER JOIN HR_TR_TrainClassType ON HR_TR_TrainClassType.ID = HR_TR_TrainClass.ClassTypeID
				LEFT OUTER JOIN HR_TR_Code_ClassType ON HR_TR_Code_ClassType.ID = HR_TR_TrainClass.BaseTypeID
				LEFT OUTER JOIN ORG_Unit ON ORG_Unit.ID = HR_TR_TrainClass.UnitID WHERE HR_TR_TrainClass.ClassTypeID = ?";

		/// <summary>公开课程，或员工本人、其岗位被指定参训的课程。</summary>
		private const string ParticipatorCondition = @" AND (HR_TR_TrainClass.IsPublic = 1 OR HR_TR_TrainClass.ID IN (SELECT SourceID FROM HR_TR_ClassParticipator
				WHERE SourceType = 0 AND ((ParticipatorType = 0 AND Participator = ?) OR (ParticipatorType = 1 AND Participator = ?))))";

		/// <summary>公开课程，或员工本人、其任职的岗位被指定参训的课程。</summary>
		private const string EmployeeCondition = @" AND (HR_TR_TrainClass.IsPublic = 1 OR HR_TR_TrainClass.ID IN (SELECT SourceID FROM HR_TR_ClassParticipator
				WHERE SourceType = 0 AND ((ParticipatorType = 0 AND Participator = ?)
				OR (ParticipatorType = 1 AND Participator IN (SELECT PositionID FROM ORG_Position_Employee WHERE EmID = ?)))))";

		private TrainClassDB() : base("HR_TR_TrainClass")
		{
		}

		public static TrainClassDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new TrainClassDB();
				return s_instance;
			}
		}

		/// <summary>编码是否已被另一课程（ID 不同）使用。</summary>
		public static bool IsCodeExist(string id, string code)
		{
			return Count("SELECT COUNT(*) FROM HR_TR_TrainClass WHERE Code = ? AND ID <> ?", P("Code", code), G("ID", id)) > 0;
		}

		/// <summary>类别下的课程；isPublic 为真时只取公开课程。</summary>
		public static DataTable GetListByType(string typeId, bool isPublic)
		{
			return Select(ListSql + (isPublic ? " AND HR_TR_TrainClass.IsPublic = 1" : "") + " ORDER BY HR_TR_TrainClass.Code", G("ClassTypeID", typeId));
		}

		/// <summary>类别下、所属单位在编码范围（含下级）内的课程。</summary>
		public static DataTable GetListByType(string code, string typeId)
		{
			ArrayList prams = new ArrayList();
			prams.Add(G("ClassTypeID", typeId));
			return Select(PageListSql + RangeCondition("ORG_Unit.Code", (code ?? "").Split(','), prams) + " ORDER BY HR_TR_TrainClass.Code", prams);
		}

		public static DataTable GetPublicListByType(string code, string typeId)
		{
			ArrayList prams = new ArrayList();
			prams.Add(G("ClassTypeID", typeId));
			return Select(PageListSql + RangeCondition("ORG_Unit.Code", (code ?? "").Split(','), prams)
				+ " AND HR_TR_TrainClass.IsPublic = 1 ORDER BY HR_TR_TrainClass.Code", prams);
		}

		/// <summary>类别下、单位范围内、公开的或员工及其岗位被指定参训的课程。</summary>
		public static DataTable GetListByType(string code, string typeId, Guid emid, Guid positionid)
		{
			ArrayList prams = new ArrayList();
			prams.Add(G("ClassTypeID", typeId));
			string range = RangeCondition("ORG_Unit.Code", (code ?? "").Split(','), prams);
			prams.Add(P("EmID", emid));
			prams.Add(P("PositionID", positionid));
			return Select(ListSql + range + ParticipatorCondition + " ORDER BY HR_TR_TrainClass.Code", prams);
		}

		/// <summary>类别下、公开的或员工被指定参训的课程。</summary>
		public static DataTable GetListByType(string typeId, Guid emid)
		{
			return Select(ListSql + EmployeeCondition + " ORDER BY HR_TR_TrainClass.Code",
				G("ClassTypeID", typeId), P("EmID", emid), P("EmID2", emid));
		}

		public static DataTable GetListByType(string typeId, Guid emid, string code)
		{
			ArrayList prams = new ArrayList();
			prams.Add(G("ClassTypeID", typeId));
			string range = RangeCondition("ORG_Unit.Code", (code ?? "").Split(','), prams);
			prams.Add(P("EmID", emid));
			prams.Add(P("EmID2", emid));
			return Select(PageListSql + range + EmployeeCondition + " ORDER BY HR_TR_TrainClass.Code", prams);
		}

		/// <summary>课程性质（ID, Name）。</summary>
		public static DataTable GetClassType()
		{
			return Select("SELECT ID, Description AS Name FROM HR_TR_Code_ClassType ORDER BY Index_, Code");
		}

		/// <summary>培训类别（ID, Name）。</summary>
		public static DataTable GetClassTrainType()
		{
			return Select("SELECT ID, Description AS Name FROM HR_TR_Code_TrainType ORDER BY Index_, Code");
		}

		/// <summary>课程的"培训类别ID|课程性质ID"；课程不存在时为 null。</summary>
		public static string GetType(Guid classId)
		{
			DataTable table = Select("SELECT BaseTrainClassID, BaseTypeID FROM HR_TR_TrainClass WHERE ID = ?", P("ID", classId));
			if (table.Rows.Count == 0)
				return null;
			return DbUtils.GetGuidValue(table.Rows[0]["BaseTrainClassID"]) + "|" + DbUtils.GetGuidValue(table.Rows[0]["BaseTypeID"]);
		}

		public static string GetClassTypeNameById(Guid classTypeId, string cultureName)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Description FROM HR_TR_Code_ClassType WHERE ID = ?", P("ID", classTypeId)));
		}

		public static string GetClassTrainTypeNameById(Guid classTrainTypeId, string cultureName)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Description FROM HR_TR_Code_TrainType WHERE ID = ?", P("ID", classTrainTypeId)));
		}

		/// <summary>
		/// 新课程的编码：课程类别的编码加三位顺序号（该类别下已有的最大顺序号加一）。
		/// </summary>
		public static string AutoClassCode(Guid classTypeId)
		{
			string prefix = DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Code FROM HR_TR_TrainClassType WHERE ID = ?", P("ID", classTypeId)));
			DataTable table = Select("SELECT Code FROM HR_TR_TrainClass WHERE ClassTypeID = ? AND Code LIKE ?", P("ClassTypeID", classTypeId), P("Code", prefix + "%"));
			int max = 0;
			foreach (DataRow row in table.Rows)
			{
				int n;
				string code = DbUtils.GetStringValue(row["Code"]);
				if (int.TryParse(code.Substring(prefix.Length), out n) && n > max)
					max = n;
			}
			return prefix + (max + 1).ToString("000");
		}

		/// <summary>课程性质或培训类别中按名称取 ID；没有时为空 Guid。</summary>
		public static Guid GetBaseCalssTypeIdByName(string name)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(@"SELECT ID FROM HR_TR_Code_ClassType WHERE Description = ?
					UNION SELECT ID FROM HR_TR_Code_TrainType WHERE Description = ?", P("Description", name), P("Description2", name)));
		}

		/// <summary>课程是否有内容视图。</summary>
		public bool IsShowContentView(Guid classId)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FContentView FROM HR_TR_TrainClass WHERE ID = ?", P("ID", classId))).Trim().Length > 0;
		}
	}
}
