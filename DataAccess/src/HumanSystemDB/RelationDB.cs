using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 职员之间的关系（HM_Relations：ID、Name、Built_In）与其实例（HM_RelationInstances：ID、RelationID、EM_ID 关系的主体；
	/// HM_RelationInstanceTargets：InstanceID、EM_ID 关系的对象）。
	/// </summary>
	public class RelationDB : RowDB
	{
		private RelationDB()
		{
		}

		public static string GetRelationName(Guid id)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT Name FROM HM_Relations WHERE ID = ?", P("ID", id)));
		}

		public static void SetRelationName(Guid id, string name)
		{
			DbUtils.RunCommand("UPDATE HM_Relations SET Name = ? WHERE ID = ?", P("Name", name), P("ID", id));
		}

		public static bool GetBuiltIn(Guid id)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT Built_In FROM HM_Relations WHERE ID = ?", P("ID", id)), 0) != 0;
		}

		/// <summary>所有关系（ID、Name）</summary>
		public static DataTable GetRelationList()
		{
			return Select("SELECT ID, Name FROM HM_Relations ORDER BY Name");
		}

		/// <summary>职员作为主体的关系实例（ID）</summary>
		public static DataTable GetRelationInstances(Guid emID)
		{
			return Select("SELECT ID FROM HM_RelationInstances WHERE EM_ID = ?", P("EM_ID", emID));
		}

		/// <summary>职员在某关系中的实例；没有时为 Guid.Empty。</summary>
		public static Guid GetRelationInstance(Guid emID, Guid relationID)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM HM_RelationInstances WHERE EM_ID = ? AND RelationID = ?",
				P("EM_ID", emID), P("RelationID", relationID)));
		}

		public static Guid GetInstanceRelationID(Guid instanceID)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT RelationID FROM HM_RelationInstances WHERE ID = ?", P("ID", instanceID)));
		}

		public static Guid GetInstanceEmID(Guid instanceID)
		{
			return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT EM_ID FROM HM_RelationInstances WHERE ID = ?", P("ID", instanceID)));
		}

		/// <summary>实例的对象职员（ID）</summary>
		public static DataTable GetInstanceRelationTargetEmployees(Guid instanceID)
		{
			return Select("SELECT EM_ID AS ID FROM HM_RelationInstanceTargets WHERE InstanceID = ?", P("InstanceID", instanceID));
		}
	}
}
