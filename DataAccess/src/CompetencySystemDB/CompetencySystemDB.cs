using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB
{
	/// <summary>
	/// 胜任力各表共用的查询方法（参数以 ? 传入）。
	/// </summary>
	public abstract class CompetencyEntityDB : EntityDB
	{
		protected CompetencyEntityDB(string tableName, string primaryKey) : base(tableName, primaryKey)
		{
		}

		protected static DataTable Select(string sql, params IDbDataParameter[] prams)
		{
			DataTable table;
			DbUtils.RunSelectCommand(sql, out table, prams);
			return table;
		}

		protected static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}

		protected static IDbDataParameter P(string name, Guid value)
		{
			return DbUtils.MakeGuidInParam(name, value);
		}

		protected static IDbDataParameter P(string name, string value)
		{
			return DbUtils.MakeNVarCharInParam(name, value == null ? "" : value, value == null || value.Length < 1 ? 1 : value.Length);
		}

		protected static IDbDataParameter P(string name, int value)
		{
			return DbUtils.MakeInt32InParam(name, value);
		}

		/// <summary>
		/// 以逗号分隔的 ID 串中的各 Guid；不是 Guid 的项略去。
		/// </summary>
		protected static ArrayList GuidList(string ids)
		{
			ArrayList list = new ArrayList();
			foreach (string item in (ids == null ? "" : ids).Split(','))
			{
				Guid id;
				if (Guid.TryParse(item.Trim().Trim('\''), out id) && id != Guid.Empty)
					list.Add(id);
			}
			return list;
		}

		/// <summary>
		/// 以逗号分隔的 ID 串 → "?, ?, ..." 与对应参数。
		/// </summary>
		protected static string InList(string ids, ArrayList prams)
		{
			string marks = "";
			foreach (Guid id in GuidList(ids))
			{
				marks += (marks.Length > 0 ? ", " : "") + "?";
				prams.Add(P("ID", id));
			}
			return marks.Length > 0 ? marks : "NULL";
		}

		/// <summary>
		/// column = ?；Guid.Empty（以 NULL 传入）时为 column IS NULL。
		/// </summary>
		protected static string GuidEquals(string column, Guid value, ArrayList prams)
		{
			if (value == Guid.Empty)
				return column + " IS NULL";
			prams.Add(P(column, value));
			return column + " = ?";
		}

		/// <summary>
		/// column &lt;&gt; ?；Guid.Empty 时不设条件。
		/// </summary>
		protected static string GuidNotEquals(string column, Guid value, ArrayList prams)
		{
			if (value == Guid.Empty)
				return "1 = 1";
			prams.Add(P(column, value));
			return column + " <> ?";
		}

		protected static IDbDataParameter[] ToArray(ArrayList prams)
		{
			return (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter));
		}
	}

	/// <summary>
	/// 胜任力（HR_CMP_Competency）。
	/// </summary>
	public class CompetencyDB : CompetencyEntityDB
	{
		public static readonly CompetencyDB Instance = new CompetencyDB();

		private CompetencyDB() : base("HR_CMP_Competency", "ID")
		{
		}

		private const string SelectWithCategory = @"SELECT C.*, K.Code AS CategoryCode, K.Name AS CategoryName, K.FullName
				FROM HR_CMP_Competency C INNER JOIN HR_CMP_CompetencyCategory K ON K.ID = C.CategoryID ";

		/// <summary>
		/// 类别（及下级类别，按代码前缀）下的胜任力。
		/// </summary>
		public DataTable List(string code)
		{
			return Select(SelectWithCategory + "WHERE K.Code LIKE ? ORDER BY K.Code, C.Code", P("Code", (code == null ? "" : code) + "%"));
		}

		/// <summary>
		/// 以逗号分隔的胜任力标准 ID：标准（描述、备注 LevelComment）、胜任力内容、类别全称、类别名称与等级名称，比较方式 CompareMethod 为 0（素质符合度报表的高级页面读后两者）。
		/// </summary>
		public DataTable GetList(string competencyStandardIds)
		{
			ArrayList prams = new ArrayList();
			string marks = InList(competencyStandardIds, prams);
			return Select(@"SELECT S.ID AS CompetencyStandardID, S.CompetencyID, S.LevelID, S.LevelDescription, S.Comment AS LevelComment,
					C.Code, C.Content, K.FullName, K.Name AS CategoryName, 0 AS CompareMethod, L.Name AS LevelName, L.Index_
				FROM HR_CMP_CompetencyStandard S INNER JOIN HR_CMP_Competency C ON C.ID = S.CompetencyID
				INNER JOIN HR_CMP_CompetencyCategory K ON K.ID = C.CategoryID
				INNER JOIN HR_CMP_CompetencyLevel L ON L.ID = S.LevelID
				WHERE S.ID IN (" + marks + ") ORDER BY K.Code, C.Code, L.Index_",
				ToArray(prams));
		}

		public DataTable GetAllList()
		{
			return Select(SelectWithCategory + "ORDER BY K.Code, C.Code");
		}

		private const string SelectLevels = @"SELECT C.ID, C.ID AS CompetencyID, C.Code, C.Content, C.CategoryID, K.Code AS CategoryCode, K.FullName,
					S.ID AS CompetencyStandardID, S.LevelID, L.Name AS LevelName, L.Index_, S.LevelDescription, S.Comment AS LevelComment,
					CASE WHEN EXISTS (SELECT 1 FROM HR_CMP_PositionCompetency R WHERE R.CompetencyID = C.ID AND R.LevelID = S.LevelID)
						OR EXISTS (SELECT 1 FROM HR_CMP_EmployeeCompetency R WHERE R.CompetencyID = C.ID AND R.LevelID = S.LevelID)
						OR EXISTS (SELECT 1 FROM HR_CMP_ApplicantCompetency R WHERE R.CompetencyID = C.ID AND R.LevelID = S.LevelID)
						THEN 'yes' ELSE 'no' END AS IsRef
				FROM HR_CMP_Competency C INNER JOIN HR_CMP_CompetencyCategory K ON K.ID = C.CategoryID
				INNER JOIN HR_CMP_CompetencyStandard S ON S.CompetencyID = C.ID
				INNER JOIN HR_CMP_CompetencyLevel L ON L.ID = S.LevelID ";

		/// <summary>
		/// 类别下各胜任力的等级（级别、描述）。
		/// </summary>
		public DataTable GetCompetencyLevels(Guid categoryId)
		{
			return Select(SelectLevels + "WHERE C.CategoryID = ? ORDER BY C.Code, L.Index_", P("CategoryID", categoryId));
		}

		/// <summary>
		/// 按类别代码；isShowAllNode 时含下级类别。
		/// </summary>
		public DataTable GetCompetencyLevels(string categoryCode, bool isShowAllNode)
		{
			if (isShowAllNode)
				return Select(SelectLevels + "WHERE K.Code LIKE ? ORDER BY K.Code, C.Code, L.Index_", P("Code", (categoryCode == null ? "" : categoryCode) + "%"));
			return Select(SelectLevels + "WHERE K.Code = ? ORDER BY C.Code, L.Index_", P("Code", categoryCode));
		}

		/// <summary>
		/// 同一类别下是否已有此编码（不计当前胜任力）。
		/// </summary>
		public bool IsExistCode(string code, Guid categoryId, Guid currentCompetencyId)
		{
			ArrayList prams = new ArrayList();
			prams.Add(P("Code", code));
			string where = "Code = ? AND " + GuidEquals("CategoryID", categoryId, prams) + " AND " + GuidNotEquals("ID", currentCompetencyId, prams);
			return Count("SELECT COUNT(*) FROM HR_CMP_Competency WHERE " + where, ToArray(prams)) > 0;
		}
	}

	/// <summary>
	/// 胜任力类别（HR_CMP_CompetencyCategory）：Code 为树形编码，下级的编码以上级编码开头。
	/// </summary>
	public class CompetencyCategoryDB : CompetencyEntityDB
	{
		public static readonly CompetencyCategoryDB Instance = new CompetencyCategoryDB();

		private CompetencyCategoryDB() : base("HR_CMP_CompetencyCategory", "ID")
		{
		}

		public DataTable List()
		{
			return Select("SELECT * FROM HR_CMP_CompetencyCategory ORDER BY Code");
		}

		public DataTable ChildList(Guid id)
		{
			ArrayList prams = new ArrayList();
			return Select("SELECT * FROM HR_CMP_CompetencyCategory WHERE " + GuidEquals("ParentID", id, prams) + " ORDER BY Code", ToArray(prams));
		}

		public Guid GetCategoryID(string code)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HR_CMP_CompetencyCategory WHERE Code = ?", P("Code", code)));
		}

		public Guid GetParentID(Guid id)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ParentID FROM HR_CMP_CompetencyCategory WHERE ID = ?", P("ID", id)));
		}

		public bool IsExistCompetencyCategory(string code)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_CompetencyCategory WHERE Code = ?", P("Code", code)) > 0;
		}

		/// <summary>
		/// 类别下是否已有胜任力。
		/// </summary>
		public bool IsExistCompRef(Guid id)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_Competency WHERE CategoryID = ?", P("CategoryID", id)) > 0;
		}

		/// <summary>
		/// 下级类别的全称：以 oldFullName 开头的部分换成 newFullName。
		/// </summary>
		public void BatchUpdateSubCategoryName(string oldFullName, string newFullName)
		{
			DataTable table = Select("SELECT ID, FullName FROM HR_CMP_CompetencyCategory WHERE FullName LIKE ? AND FullName <> ?",
				P("FullName", oldFullName + "%"), P("FullName", oldFullName));
			foreach (DataRow row in table.Rows)
			{
				string fullName = DbUtils.GetStringValue(row["FullName"]);
				DbUtils.RunCommand("UPDATE HR_CMP_CompetencyCategory SET FullName = ? WHERE ID = ?",
					P("FullName", newFullName + fullName.Substring(oldFullName.Length)), P("ID", DbUtils.GetGuidValue(row["ID"])));
			}
		}

		/// <summary>
		/// 下级类别的编码：前缀 oldCode 换成 newCode。
		/// </summary>
		public void BatchUpdateSubCategoryCode(string oldCode, string newCode)
		{
			DataTable table = Select("SELECT ID, Code FROM HR_CMP_CompetencyCategory WHERE Code LIKE ? AND Code <> ?",
				P("Code", oldCode + "%"), P("Code", oldCode));
			foreach (DataRow row in table.Rows)
			{
				string code = DbUtils.GetStringValue(row["Code"]);
				DbUtils.RunCommand("UPDATE HR_CMP_CompetencyCategory SET Code = ? WHERE ID = ?",
					P("Code", newCode + code.Substring(oldCode.Length)), P("ID", DbUtils.GetGuidValue(row["ID"])));
			}
		}

		/// <summary>
		/// 下级类别的层级加上 changeLevel。
		/// </summary>
		public void BatchUpdateSubCategoryLevel(string oldCode, int changeLevel)
		{
			DbUtils.RunCommand("UPDATE HR_CMP_CompetencyCategory SET FLevel = FLevel + ? WHERE Code LIKE ? AND Code <> ?",
				P("FLevel", changeLevel), P("Code", oldCode + "%"), P("Code", oldCode));
		}

		public void SingleUpdate(Guid id, string code, string name, string comment, Guid parentId, int fLevel, string fullName)
		{
			DbUtils.RunCommand("UPDATE HR_CMP_CompetencyCategory SET Code = ?, Name = ?, Comment = ?, ParentID = ?, FLevel = ?, FullName = ? WHERE ID = ?",
				P("Code", code), P("Name", name), P("Comment", comment), P("ParentID", parentId), P("FLevel", fLevel), P("FullName", fullName), P("ID", id));
		}

		public bool IsExistSubName(Guid parentId, string name)
		{
			ArrayList prams = new ArrayList();
			string where = GuidEquals("ParentID", parentId, prams) + " AND Name = ?";
			prams.Add(P("Name", name));
			return Count("SELECT COUNT(*) FROM HR_CMP_CompetencyCategory WHERE " + where, ToArray(prams)) > 0;
		}

		public bool IsExistNameInLevel(int level, string name)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_CompetencyCategory WHERE FLevel = ? AND Name = ?", P("FLevel", level), P("Name", name)) > 0;
		}

		public bool IsExistLeafNode(string code)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_CompetencyCategory WHERE Code LIKE ? AND Code <> ? AND IsLeaf = ?",
				P("Code", code + "%"), P("Code", code), DbUtils.MakeBitInParam("IsLeaf", true)) > 0;
		}

		public bool IsExistSubCategory(string code)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_CompetencyCategory WHERE Code LIKE ? AND Code <> ?", P("Code", code + "%"), P("Code", code)) > 0;
		}

		/// <summary>
		/// 同一上级下是否已有此编码（oldCode 为修改前的编码，不计在内）。
		/// </summary>
		public bool IsExistSubCode(Guid parentId, string code, string oldCode)
		{
			ArrayList prams = new ArrayList();
			string where = GuidEquals("ParentID", parentId, prams) + " AND Code = ? AND Code <> ?";
			prams.Add(P("Code", code));
			prams.Add(P("Code", oldCode == null ? "" : oldCode));
			return Count("SELECT COUNT(*) FROM HR_CMP_CompetencyCategory WHERE " + where, ToArray(prams)) > 0;
		}

		public bool IsExistCodeInLevel(int level, string code, string oldCode)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_CompetencyCategory WHERE FLevel = ? AND Code = ? AND Code <> ?",
				P("FLevel", level), P("Code", code), P("Code", oldCode == null ? "" : oldCode)) > 0;
		}
	}

	/// <summary>
	/// 胜任力等级（HR_CMP_CompetencyLevel）。
	/// </summary>
	public class CompetencyLevelDB : CompetencyEntityDB
	{
		public static readonly CompetencyLevelDB Instance = new CompetencyLevelDB();

		private CompetencyLevelDB() : base("HR_CMP_CompetencyLevel", "ID")
		{
		}

		public DataTable List()
		{
			return Select("SELECT * FROM HR_CMP_CompetencyLevel ORDER BY Index_");
		}
	}

	/// <summary>
	/// 胜任力标准：某胜任力在某等级上的描述（HR_CMP_CompetencyStandard）。
	/// </summary>
	public class CompetencyStandardDB : CompetencyEntityDB
	{
		public static readonly CompetencyStandardDB Instance = new CompetencyStandardDB();

		private CompetencyStandardDB() : base("HR_CMP_CompetencyStandard", "ID")
		{
		}

		public bool IsRefByPosition(Guid competencyId, Guid levelId)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_PositionCompetency WHERE CompetencyID = ? AND LevelID = ?", P("CompetencyID", competencyId), P("LevelID", levelId)) > 0;
		}

		public bool IsRefByEmployee(Guid competencyId, Guid levelId)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_EmployeeCompetency WHERE CompetencyID = ? AND LevelID = ?", P("CompetencyID", competencyId), P("LevelID", levelId)) > 0;
		}

		public bool IsRefByApplicant(Guid competencyId, Guid levelId)
		{
			return Count("SELECT COUNT(*) FROM HR_CMP_ApplicantCompetency WHERE CompetencyID = ? AND LevelID = ?", P("CompetencyID", competencyId), P("LevelID", levelId)) > 0;
		}

		/// <summary>
		/// 被岗位、员工或应聘者引用。
		/// </summary>
		public bool IsRefByAll(Guid competencyId, Guid levelId)
		{
			return IsRefByPosition(competencyId, levelId) || IsRefByEmployee(competencyId, levelId) || IsRefByApplicant(competencyId, levelId);
		}

		private const string SelectWithLevel = @"SELECT S.*, L.Name AS LevelName, L.Index_ FROM HR_CMP_CompetencyStandard S
				INNER JOIN HR_CMP_CompetencyLevel L ON L.ID = S.LevelID WHERE S.CompetencyID = ? ORDER BY L.Index_";

		public DataTable List(Guid competencyId)
		{
			return Select(SelectWithLevel, P("CompetencyID", competencyId));
		}

		public DataTable GetDataTableList(Guid competencyId)
		{
			return Select(SelectWithLevel, P("CompetencyID", competencyId));
		}
	}

	/// <summary>
	/// 胜任力测评（HR_CMP_CompetencyExam，主键 FID）。
	/// </summary>
	public class CompetencyExamDB : CompetencyEntityDB
	{
		public static readonly CompetencyExamDB Instance = new CompetencyExamDB();

		private CompetencyExamDB() : base("HR_CMP_CompetencyExam", "FID")
		{
		}

		public DataTable GetList()
		{
			return Select("SELECT * FROM HR_CMP_CompetencyExam ORDER BY FName");
		}
	}

	/// <summary>
	/// 胜任力匹配规则：要求等级与实际等级的符合程度（HR_CMP_CompetencyRule）。
	/// </summary>
	public class CompetencyRuleDB : CompetencyEntityDB
	{
		public static readonly CompetencyRuleDB Instance = new CompetencyRuleDB();

		public CompetencyRuleDB() : base("HR_CMP_CompetencyRule", "ID")
		{
		}

		/// <summary>
		/// 删除某胜任力的全部匹配规则（删除胜任力时）。
		/// </summary>
		public void DeleteRulesByCompetency(string competencyId)
		{
			DbUtils.RunCommand("DELETE FROM HR_CMP_CompetencyRule WHERE CompetencyID = ?", P("CompetencyID", new Guid(competencyId)));
		}
	}

	/// <summary>
	/// 符合程度（HR_CMP_Match）。
	/// </summary>
	public class CompetencyMatchDB : CompetencyEntityDB
	{
		public static readonly CompetencyMatchDB Instance = new CompetencyMatchDB();

		private CompetencyMatchDB() : base("HR_CMP_Match", "ID")
		{
		}

		public DataTable List()
		{
			return Select("SELECT * FROM HR_CMP_Match ORDER BY Index_");
		}

		/// <summary>
		/// 删除某胜任力某要求等级的匹配规则。
		/// </summary>
		public void DeleteRuleByCompetencyStandard(Guid competencyId, Guid levelId)
		{
			DbUtils.RunCommand("DELETE FROM HR_CMP_CompetencyRule WHERE CompetencyID = ? AND (CompetencyLevelID = ? OR RealLevelID = ?)",
				P("CompetencyID", competencyId), P("CompetencyLevelID", levelId), P("RealLevelID", levelId));
		}
	}

	/// <summary>
	/// 能力匹配规则方案（HR_CMP_MatchingRuleScheme）。
	/// </summary>
	public class MatchingRuleSchemeDB : CompetencyEntityDB
	{
		public static readonly MatchingRuleSchemeDB Instance = new MatchingRuleSchemeDB();

		private MatchingRuleSchemeDB() : base("HR_CMP_MatchingRuleScheme", "ID")
		{
		}

		/// <summary>
		/// 其他方案是否已用此名称。
		/// </summary>
		public static bool IsNameExist(string id, string name)
		{
			Guid schemeId;
			Guid.TryParse(id, out schemeId);
			ArrayList prams = new ArrayList();
			prams.Add(P("Name", name));
			return Count("SELECT COUNT(*) FROM HR_CMP_MatchingRuleScheme WHERE Name = ? AND " + GuidNotEquals("ID", schemeId, prams), ToArray(prams)) > 0;
		}

		public static DataTable GetList()
		{
			return Select("SELECT * FROM HR_CMP_MatchingRuleScheme ORDER BY CreateDate, Name");
		}
	}

	/// <summary>
	/// 方案中的匹配规则（HR_CMP_MatchingRules）。
	/// </summary>
	public class MatchingRulesDB : CompetencyEntityDB
	{
		public static readonly MatchingRulesDB Instance = new MatchingRulesDB();

		private MatchingRulesDB() : base("HR_CMP_MatchingRules", "ID")
		{
		}

		public static void DeleteRulesByScheme(string schemeId)
		{
			DbUtils.RunCommand("DELETE FROM HR_CMP_MatchingRules WHERE SchemeID = ?", P("SchemeID", new Guid(schemeId)));
		}

		/// <summary>
		/// 方案的规则及要求等级、实际等级、符合程度的名称。
		/// </summary>
		public static DataTable GetListByScheme(string schemeId)
		{
			return Select(@"SELECT R.*, Q.Name AS ReqLevelName, A.Name AS RealLevelName, M.Name AS MatchName
				FROM HR_CMP_MatchingRules R LEFT JOIN HR_CMP_CompetencyLevel Q ON Q.ID = R.ReqLevelID
				LEFT JOIN HR_CMP_CompetencyLevel A ON A.ID = R.RealLevelID LEFT JOIN HR_CMP_Match M ON M.ID = R.MatchID
				WHERE R.SchemeID = ? ORDER BY Q.Index_, A.Index_", P("SchemeID", new Guid(schemeId)));
		}
	}

	/// <summary>
	/// 岗位的胜任力要求（HR_CMP_PositionCompetency）。
	/// </summary>
	public class PositionCompetencyDB : CompetencyEntityDB
	{
		public static readonly PositionCompetencyDB Instance = new PositionCompetencyDB();

		private PositionCompetencyDB() : base("HR_CMP_PositionCompetency", "ID")
		{
		}

		public DataTable List(Guid positionId)
		{
			// CategoryName 与比较方式 CompareMethod（0：空）为素质符合度报表的高级页面（CompetencyMatchReportAdvance）所读
			return Select(@"SELECT PC.*, C.Code, C.Content, K.FullName, K.Name AS CategoryName, 0 AS CompareMethod, L.Name AS LevelName, L.Index_, S.LevelDescription
				FROM HR_CMP_PositionCompetency PC INNER JOIN HR_CMP_Competency C ON C.ID = PC.CompetencyID
				INNER JOIN HR_CMP_CompetencyCategory K ON K.ID = C.CategoryID
				LEFT JOIN HR_CMP_CompetencyLevel L ON L.ID = PC.LevelID
				LEFT JOIN HR_CMP_CompetencyStandard S ON S.CompetencyID = PC.CompetencyID AND S.LevelID = PC.LevelID
				WHERE PC.PositionID = ? ORDER BY K.Code, C.Code", P("PositionID", positionId));
		}

		/// <summary>
		/// 为逗号分隔的各岗位加上同一胜任力要求；岗位已有该胜任力时改为此等级。
		/// </summary>
		public void BatchInsert(string positionIDs, Guid competencyID, Guid levelID, Guid importID)
		{
			foreach (Guid positionId in GuidList(positionIDs))
			{
				if (Count("SELECT COUNT(*) FROM HR_CMP_PositionCompetency WHERE PositionID = ? AND CompetencyID = ?", P("PositionID", positionId), P("CompetencyID", competencyID)) > 0)
					DbUtils.RunCommand("UPDATE HR_CMP_PositionCompetency SET LevelID = ?, ImportID = ? WHERE PositionID = ? AND CompetencyID = ?",
						P("LevelID", levelID), P("ImportID", importID), P("PositionID", positionId), P("CompetencyID", competencyID));
				else
					DbUtils.RunCommand("INSERT INTO HR_CMP_PositionCompetency (ID, PositionID, CompetencyID, LevelID, ImportID) VALUES (?, ?, ?, ?, ?)",
						P("ID", Guid.NewGuid()), P("PositionID", positionId), P("CompetencyID", competencyID), P("LevelID", levelID), P("ImportID", importID));
			}
		}
	}
}
