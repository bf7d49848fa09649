using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.MessageSystemDB
{
	/// <summary>
	/// 预警规则适用的组织（MS_Previse_OwnerUnitCode：ID, PreviseID, OwnerUnitCode）。
	/// </summary>
	public class PreviseRuleOwnerDB : EntityDB
	{
		private static PreviseRuleOwnerDB s_instance;

		private PreviseRuleOwnerDB() : base("MS_Previse_OwnerUnitCode", "ID")
		{
		}

		public static PreviseRuleOwnerDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PreviseRuleOwnerDB();
				return s_instance;
			}
		}

		public static DataTable GetSinglePreviseOwner(Guid previseID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT ID, PreviseID, OwnerUnitCode FROM MS_Previse_OwnerUnitCode WHERE PreviseID = ? ORDER BY OwnerUnitCode",
				out dataTable, DbUtils.MakeGuidInParam("PreviseID", previseID));
			return dataTable;
		}

		public static void DeleteSinglePreviseOwner(Guid previseID)
		{
			DbUtils.RunCommand("DELETE FROM MS_Previse_OwnerUnitCode WHERE PreviseID = ?", DbUtils.MakeGuidInParam("PreviseID", previseID));
		}
	}

	/// <summary>
	/// 自定义预警所关联的表（MS_Previse_CustomTables：ID, RelationTableID, RelationFieldID, RelationType）。
	/// </summary>
	public class PresiveCustomTablesDB : EntityDB
	{
		private static PresiveCustomTablesDB s_instance;

		private PresiveCustomTablesDB() : base("MS_Previse_CustomTables", "ID")
		{
		}

		public static PresiveCustomTablesDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PresiveCustomTablesDB();
				return s_instance;
			}
		}

		/// <summary>
		/// 与该表关联的设置。
		/// </summary>
		public static DataTable GetRelation(Guid tableID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT ID, RelationTableID, RelationFieldID, RelationType FROM MS_Previse_CustomTables WHERE RelationTableID = ?",
				out dataTable, DbUtils.MakeGuidInParam("RelationTableID", tableID));
			return dataTable;
		}
	}
}
