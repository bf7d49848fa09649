using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 岗位说明（ORG_PositionDescription：PositionID、Purpose、Responsibility、Description、CreateTime、EndTime）
	/// 与其技能要求（ORG_PositionDescription_Skill：PositionDescriptionID、SkillID、Importance、Level_）。
	/// </summary>
	public class PositionDescriptionDB : RowDB
	{
		public PositionDescriptionDB(Guid id) : base(id, "SELECT * FROM ORG_PositionDescription WHERE ID = ?")
		{
		}

		public Guid PositionID { get { return GetGuid("PositionID"); } }
		public string Purpose { get { return GetString("Purpose"); } }
		public string Responsibility { get { return GetString("Responsibility"); } }
		public string Description { get { return GetString("Description"); } }
		public DateTime CreateTime { get { return GetDateTime("CreateTime"); } }
		public DateTime EndTime { get { return GetDateTime("EndTime"); } }

		/// <summary>技能要求（SkillID、Level_、Importance、是否继承）</summary>
		public DataTable SkillIDs
		{
			get
			{
				return ByteColumns(Select(@"SELECT SkillID, Level_, Importance, TRUE AS Inherits FROM ORG_PositionDescription_Skill
						WHERE PositionDescriptionID = ?", P("ID", m_id)), "Level_", "Importance");
			}
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM ORG_PositionDescription WHERE ID = ?", P("ID", id)) > 0;
		}

		public static Guid Create(Guid positionID, string purpose, string responsibility, string description, DateTime createDate)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand(@"INSERT INTO ORG_PositionDescription (ID, PositionID, Purpose, Responsibility, Description, CreateTime)
					VALUES (?, ?, ?, ?, ?, ?)",
				P("ID", id), P("PositionID", positionID), P("Purpose", purpose), P("Responsibility", responsibility),
				P("Description", description), P("CreateTime", createDate));
			DbUtils.RunCommand("UPDATE ORG_Position SET DescriptionID = ? WHERE ID = ?", P("DescriptionID", id), P("ID", positionID));
			return id;
		}

		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescription_Skill WHERE PositionDescriptionID = ?", P("ID", id));
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescDuty WHERE PositionDescriptionID = ?", P("ID", id));
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescExtraReq WHERE PositionDescriptionID = ?", P("ID", id));
			DbUtils.RunCommand("UPDATE ORG_Position SET DescriptionID = NULL WHERE DescriptionID = ?", P("ID", id));
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescription WHERE ID = ?", P("ID", id));
		}

		public static void Update(Guid id, string purpose, string responsibility, string description, DateTime createDate)
		{
			DbUtils.RunCommand("UPDATE ORG_PositionDescription SET Purpose = ?, Responsibility = ?, Description = ?, CreateTime = ? WHERE ID = ?",
				P("Purpose", purpose), P("Responsibility", responsibility), P("Description", description), P("CreateTime", createDate), P("ID", id));
		}

		public static void Update(Guid id, string purpose, string responsibility, string description, DateTime beginDate, DateTime endDate)
		{
			DbUtils.RunCommand(@"UPDATE ORG_PositionDescription SET Purpose = ?, Responsibility = ?, Description = ?, CreateTime = ?, EndTime = ?
					WHERE ID = ?",
				P("Purpose", purpose), P("Responsibility", responsibility), P("Description", description), P("CreateTime", beginDate),
				P("EndTime", endDate), P("ID", id));
		}

		public static void AddSkill(Guid id, Guid skillid, byte importance, byte level)
		{
			DbUtils.RunCommand(@"INSERT INTO ORG_PositionDescription_Skill (PositionDescriptionID, SkillID, Importance, Level_) VALUES (?, ?, ?, ?)",
				P("ID", id), P("SkillID", skillid), P("Importance", (int)importance), P("Level_", (int)level));
		}

		public static void UpdateSkill(Guid id, Guid skillid, byte importance, byte level)
		{
			DbUtils.RunCommand("UPDATE ORG_PositionDescription_Skill SET Importance = ?, Level_ = ? WHERE PositionDescriptionID = ? AND SkillID = ?",
				P("Importance", (int)importance), P("Level_", (int)level), P("ID", id), P("SkillID", skillid));
		}

		public static void RemoveSkill(Guid id, Guid skillid)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescription_Skill WHERE PositionDescriptionID = ? AND SkillID = ?", P("ID", id), P("SkillID", skillid));
		}
	}

	/// <summary>
	/// 岗位说明的查询。
	/// </summary>
	public class PositionDescriptionDBInfo : RowDB
	{
		public PositionDescriptionDBInfo()
		{
		}

		/// <summary>岗位的岗位说明所要求的技能（SkillID、Level_、Importance、是否继承）</summary>
		public static DataTable SkillList(Guid positionid)
		{
			return ByteColumns(Select(@"SELECT S.SkillID, S.Level_, S.Importance, TRUE AS Inherits FROM ORG_PositionDescription_Skill S
					INNER JOIN ORG_PositionDescription D ON D.ID = S.PositionDescriptionID WHERE D.PositionID = ?", P("PositionID", positionid)),
				"Level_", "Importance");
		}

		/// <summary>岗位说明的开始时间；没有岗位说明时为 DateTime.MinValue。</summary>
		public DateTime GetCreateDateByPositionID(Guid positionId)
		{
			return DbUtils.GetDateTimeValue(DbUtils.RunScalarCommand("SELECT CreateTime FROM ORG_PositionDescription WHERE PositionID = ?",
				P("PositionID", positionId)));
		}
	}

	/// <summary>
	/// 岗位说明的职责（ORG_PositionDescDuty：PositionDescriptionID、SerialNo、Description、Weight）。
	/// </summary>
	public class PositionDescDutyDB : RowDB
	{
		private PositionDescDutyDB()
		{
		}

		public static DataRow GetData(Guid id)
		{
			DataTable table = Select("SELECT * FROM ORG_PositionDescDuty WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static bool Exists(string serialNo)
		{
			return Count("SELECT COUNT(*) FROM ORG_PositionDescDuty WHERE SerialNo = ?", P("SerialNo", serialNo)) > 0;
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM ORG_PositionDescDuty WHERE ID = ?", P("ID", id)) > 0;
		}

		private static IDbDataParameter Weight(float weight)
		{
			return DbUtils.MakeDecimalInParam("Weight", (decimal)weight);
		}

		/// <summary>编号已存在时抛出异常</summary>
		public static Guid CreateEx(Guid posDescId, string serialNo, string desc, float weight)
		{
			if (Exists(serialNo))
				throw new DataAccessExcepiton(serialNo);
			return Create(posDescId, serialNo, desc, weight);
		}

		public static Guid Create(Guid posDescId, string serialNo, string desc, float weight)
		{
			Guid id = Guid.NewGuid();
			DbUtils.RunCommand("INSERT INTO ORG_PositionDescDuty (ID, PositionDescriptionID, SerialNo, Description, Weight) VALUES (?, ?, ?, ?, ?)",
				P("ID", id), P("PositionDescriptionID", posDescId), P("SerialNo", serialNo), P("Description", desc), Weight(weight));
			return id;
		}

		/// <summary>编号取说明中已有职责数加一</summary>
		public static Guid Create(Guid posDescId, string desc, float weight)
		{
			int count = Count("SELECT COUNT(*) FROM ORG_PositionDescDuty WHERE PositionDescriptionID = ?", P("ID", posDescId));
			return Create(posDescId, (count + 1).ToString(), desc, weight);
		}

		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescDuty WHERE ID = ?", P("ID", id));
		}

		public static void Update(Guid id, Guid posDescId, string serialNo, string desc, float weight)
		{
			DbUtils.RunCommand("UPDATE ORG_PositionDescDuty SET PositionDescriptionID = ?, SerialNo = ?, Description = ?, Weight = ? WHERE ID = ?",
				P("PositionDescriptionID", posDescId), P("SerialNo", serialNo), P("Description", desc), Weight(weight), P("ID", id));
		}

		public static DataTable List(Guid posDescId)
		{
			return Select("SELECT * FROM ORG_PositionDescDuty WHERE PositionDescriptionID = ? ORDER BY SerialNo", P("ID", posDescId));
		}

		public static DataTable List()
		{
			return Select("SELECT * FROM ORG_PositionDescDuty ORDER BY SerialNo");
		}
	}

	/// <summary>
	/// 岗位说明的其他要求（ORG_PositionDescExtraReq：PositionDescriptionID、Title、Description、Importance、ListOrder）。
	/// </summary>
	public class PositionDescExtraReqDB : RowDB
	{
		private PositionDescExtraReqDB()
		{
		}

		public static DataRow GetData(Guid id)
		{
			DataTable table = Select("SELECT * FROM ORG_PositionDescExtraReq WHERE ID = ?", P("ID", id));
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}

		public static bool Exists(Guid id)
		{
			return Count("SELECT COUNT(*) FROM ORG_PositionDescExtraReq WHERE ID = ?", P("ID", id)) > 0;
		}

		public static Guid Create(Guid positionDescId, string title, string desc, int important)
		{
			Guid id = Guid.NewGuid();
			int order = Count("SELECT COUNT(*) FROM ORG_PositionDescExtraReq WHERE PositionDescriptionID = ?", P("ID", positionDescId));
			DbUtils.RunCommand(@"INSERT INTO ORG_PositionDescExtraReq (ID, PositionDescriptionID, Title, Description, Importance, ListOrder)
					VALUES (?, ?, ?, ?, ?, ?)",
				P("ID", id), P("PositionDescriptionID", positionDescId), P("Title", title), P("Description", desc), P("Importance", important), P("ListOrder", order));
			return id;
		}

		public static void Drop(Guid id)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescExtraReq WHERE ID = ?", P("ID", id));
		}

		public static void Update(Guid id, Guid positionDescId, string title, string desc, int important)
		{
			DbUtils.RunCommand("UPDATE ORG_PositionDescExtraReq SET PositionDescriptionID = ?, Title = ?, Description = ?, Importance = ? WHERE ID = ?",
				P("PositionDescriptionID", positionDescId), P("Title", title), P("Description", desc), P("Importance", important), P("ID", id));
		}

		public static void SetOrder(Guid id, int order)
		{
			DbUtils.RunCommand("UPDATE ORG_PositionDescExtraReq SET ListOrder = ? WHERE ID = ?", P("ListOrder", order), P("ID", id));
		}

		public static DataTable List(Guid positionDescId)
		{
			return Select("SELECT * FROM ORG_PositionDescExtraReq WHERE PositionDescriptionID = ? ORDER BY ListOrder", P("ID", positionDescId));
		}

		public static DataTable List()
		{
			return Select("SELECT * FROM ORG_PositionDescExtraReq ORDER BY ListOrder");
		}
	}

	/// <summary>
	/// 成批改其他要求的顺序。
	/// </summary>
	public class PositionDescExtraReqDBUpdate
	{
		public void SetOrder(Guid[] ids, int[] orders)
		{
			for (int i = 0; i < ids.Length; i++)
				PositionDescExtraReqDB.SetOrder(ids[i], orders[i]);
		}
	}

	/// <summary>
	/// 岗位说明的编写人（ORG_PositionDescEditor：EditorID，PositionID 为空的一行表示编写人本身）。
	/// </summary>
	public class PositionDescEditorDB : RowDB
	{
		private PositionDescEditorDB()
		{
		}

		public static void Create(Guid empID)
		{
			DbUtils.RunCommand("INSERT INTO ORG_PositionDescEditor (ID, EditorID) VALUES (?, ?)", P("ID", Guid.NewGuid()), P("EditorID", empID));
		}

		public static void Create(Guid empID, Guid positionID)
		{
			DbUtils.RunCommand("INSERT INTO ORG_PositionDescEditor (ID, EditorID, PositionID) VALUES (?, ?, ?)",
				P("ID", Guid.NewGuid()), P("EditorID", empID), P("PositionID", positionID));
		}

		/// <summary>删除编写人及其所编写的岗位</summary>
		public static void DropEditor(Guid empID)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescEditor WHERE EditorID = ?", P("EditorID", empID));
		}

		public static void DropEditPosition(Guid empID, Guid positionID)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescEditor WHERE EditorID = ? AND PositionID = ?", P("EditorID", empID), P("PositionID", positionID));
		}

		/// <summary>岗位改由编写人编写（岗位原来的编写人不再编写它）</summary>
		public static void Update(Guid empID, Guid positionID)
		{
			DbUtils.RunCommand("DELETE FROM ORG_PositionDescEditor WHERE PositionID = ?", P("PositionID", positionID));
			Create(empID, positionID);
		}

		public static bool ExistsEditorDB(Guid empID)
		{
			return Count("SELECT COUNT(*) FROM ORG_PositionDescEditor WHERE EditorID = ?", P("EditorID", empID)) > 0;
		}

		public static bool ExistsEditPositionDB(Guid empID, Guid positionID)
		{
			return Count("SELECT COUNT(*) FROM ORG_PositionDescEditor WHERE EditorID = ? AND PositionID = ?", P("EditorID", empID), P("PositionID", positionID)) > 0;
		}

		/// <summary>所有编写人（EditorID、Name）</summary>
		public static DataTable GetAllEditorsDB()
		{
			return Select(@"SELECT DISTINCT A.EditorID, E.Name FROM ORG_PositionDescEditor A INNER JOIN HM_Employees E ON E.EM_ID = A.EditorID
					ORDER BY E.Name");
		}

		/// <summary>主岗在单位编码范围（含下级）内的编写人</summary>
		public static DataTable GetEditorsByRangeCode(string rangeCode)
		{
			return Select(@"SELECT DISTINCT A.EditorID, E.Name FROM ORG_PositionDescEditor A INNER JOIN HM_Employees E ON E.EM_ID = A.EditorID
					INNER JOIN ORG_Position_Employee PE ON PE.EmID = A.EditorID AND PE.IsPrimary = 1
					INNER JOIN ORG_Position P ON P.ID = PE.PositionID INNER JOIN ORG_Unit U ON U.ID = P.UnitID
					WHERE U.Code = ? OR U.Code LIKE ? ORDER BY E.Name", P("Code", rangeCode), P("Like", rangeCode + ".%"));
		}

		/// <summary>编写岗位说明的人</summary>
		public static DataTable GetPositionDescEditorDB(Guid positionID)
		{
			return Select(@"SELECT A.EditorID, E.Name FROM ORG_PositionDescEditor A INNER JOIN HM_Employees E ON E.EM_ID = A.EditorID
					WHERE A.PositionID = ?", P("PositionID", positionID));
		}

		/// <summary>编写人编写的岗位（PositionID、Name）</summary>
		public static DataTable GetEditedPositionDescDB(Guid empID)
		{
			return Select(@"SELECT A.PositionID, P.Name FROM ORG_PositionDescEditor A INNER JOIN ORG_Position P ON P.ID = A.PositionID
					WHERE A.EditorID = ? ORDER BY P.Code", P("EditorID", empID));
		}
	}
}
