using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB
{
	/// <summary>
	/// 人力资源统计指标各表的实体访问（HR_TS_*），参数以 ? 传入。
	/// 授权（HR_TS_EmpGrant）：职员 EM_ID 在指标分类 Category_ID 下被授权绑定方案 BindSchema_ID；
	/// 方案（HR_TS_ParameterBindSchema）属于一个指标 Target_ID，其 ORG_UNIT 参数值为组织单元编码。
	/// </summary>
	public abstract class StaticTargetEntityDB : EntityDB
	{
		protected StaticTargetEntityDB(string tableName, string primaryKey) : base(tableName, primaryKey)
		{
		}

		protected static void Run(string sql, params IDbDataParameter[] prams)
		{
			DbUtils.RunCommand(sql, prams);
		}

		protected static int Count(string sql, params IDbDataParameter[] prams)
		{
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql, prams), 0);
		}

		protected static IDbDataParameter P(string name, Guid value)
		{
			return DbUtils.MakeGuidInParam(name, value);
		}

		protected static IDbDataParameter P(string name, int value)
		{
			return DbUtils.MakeInt32InParam(name, value);
		}

		/// <summary>授权行 g 的方案所属指标（别名 pbs）。</summary>
		protected const string GrantTarget = @"SELECT 1 FROM HR_TS_EmpGrant g
				INNER JOIN HR_TS_ParameterBindSchema pbs ON g.BindSchema_ID = pbs.Schema_ID ";

		/// <summary>授权行 g 的方案以 ORG_UNIT 参数指定的组织单元（别名 u）。</summary>
		protected const string GrantUnit = @"SELECT 1 FROM HR_TS_EmpGrant g
				INNER JOIN HR_TS_ParameterBindSchema pbs ON g.BindSchema_ID = pbs.Schema_ID
				INNER JOIN HR_TS_ParameterInfo pio ON pbs.Target_ID = pio.Target_ID
				INNER JOIN HR_TS_ParameterValue pv ON pv.BindSchema_ID = pbs.Schema_ID AND pv.ParameterInfo_ID = pio.ID
				INNER JOIN ORG_Unit u ON pv.Value = u.Code
				WHERE pio.Code = 'ORG_UNIT' ";
	}

	/// <summary>
	/// 职员的统计图表（指标）设置（HR_TS_TargetSetting：EM_ID、Target_ID、序号 Serial）。
	/// </summary>
	public class EmpTargetSettingDB : StaticTargetEntityDB
	{
		public static readonly EmpTargetSettingDB Instance = new EmpTargetSettingDB();

		private EmpTargetSettingDB() : base("HR_TS_TargetSetting", "ID")
		{
		}

		/// <summary>
		/// 以指标 ID → 序号 的表替换职员的全部设置。
		/// </summary>
		public static void SaveEmpTargetSetting(Guid emID, Hashtable htTargetIDandSerial)
		{
			DeleteEmployeeAllTargetSetting(emID);
			foreach (DictionaryEntry de in htTargetIDandSerial)
				AddTarget(emID, new Guid(de.Key.ToString()), Convert.ToInt32(de.Value));
		}

		public static void AddTarget(Guid emID, Guid targetID, int serial)
		{
			Run("INSERT INTO HR_TS_TargetSetting (ID, EM_ID, Target_ID, Serial) VALUES (?, ?, ?, ?)",
				P("ID", Guid.NewGuid()), P("EM_ID", emID), P("Target_ID", targetID), P("Serial", serial));
		}

		public static void DeleteEmployeeAllTargetSetting(Guid emID)
		{
			Run("DELETE FROM HR_TS_TargetSetting WHERE EM_ID = ?", P("EM_ID", emID));
		}

		private const string OfGrant = "DELETE FROM HR_TS_TargetSetting WHERE EXISTS (" + GrantTarget +
			"WHERE g.EM_ID = HR_TS_TargetSetting.EM_ID AND pbs.Target_ID = HR_TS_TargetSetting.Target_ID ";

		/// <summary>
		/// 授权了此方案的职员的、此方案指标的设置。
		/// </summary>
		public static void DeleteEmpTargetSettingBySchema(Guid schemaID)
		{
			Run(OfGrant + "AND g.BindSchema_ID = ?)", P("BindSchema_ID", schemaID));
		}

		public static void RealyDeleteEmpTargetSettingByCategory(Guid categoryID, Guid schemaID)
		{
			Run(OfGrant + "AND g.Category_ID = ? AND g.BindSchema_ID = ?)", P("Category_ID", categoryID), P("BindSchema_ID", schemaID));
		}

		public static void DeleteEmpTargetSetting(Guid emID, Guid categoryID, Guid schemaID)
		{
			Run(OfGrant + "AND g.Category_ID = ? AND g.BindSchema_ID = ?) AND EM_ID = ?",
				P("Category_ID", categoryID), P("BindSchema_ID", schemaID), P("EM_ID", emID));
		}
	}

	/// <summary>
	/// 职员的组织单元设置（HR_TS_UnitSetting：EM_ID、Unit_ID）。
	/// </summary>
	public class EmpUnitSettingDB : StaticTargetEntityDB
	{
		public static readonly EmpUnitSettingDB Instance = new EmpUnitSettingDB();

		private EmpUnitSettingDB() : base("HR_TS_UnitSetting", "ID")
		{
		}

		public static void SaveEmpUnitSetting(Guid emID, Guid[] unitIDs)
		{
			DeleteAllEmpUnitSetting(emID);
			foreach (Guid unitID in unitIDs)
				AddUnit(emID, unitID);
		}

		public static void AddUnit(Guid emID, Guid unitID)
		{
			Run("INSERT INTO HR_TS_UnitSetting (ID, EM_ID, Unit_ID) VALUES (?, ?, ?)", P("ID", Guid.NewGuid()), P("EM_ID", emID), P("Unit_ID", unitID));
		}

		public static void DeleteAllEmpUnitSetting(Guid emID)
		{
			Run("DELETE FROM HR_TS_UnitSetting WHERE EM_ID = ?", P("EM_ID", emID));
		}

		private const string OfGrant = "DELETE FROM HR_TS_UnitSetting WHERE EXISTS (" + GrantUnit +
			"AND g.EM_ID = HR_TS_UnitSetting.EM_ID AND u.ID = HR_TS_UnitSetting.Unit_ID ";

		public static void RealyDeleteEmpUnitSettingBySchema(Guid schemaID)
		{
			Run(OfGrant + "AND g.BindSchema_ID = ?)", P("BindSchema_ID", schemaID));
		}

		public static void RealyDeleteEmpUnitSettingByCategory(Guid categoryID, Guid schemaID)
		{
			Run(OfGrant + "AND g.Category_ID = ? AND g.BindSchema_ID = ?)", P("Category_ID", categoryID), P("BindSchema_ID", schemaID));
		}

		public static void DeleteEmpUnitSetting(Guid emID, Guid categoryID, Guid schemaID)
		{
			Run(OfGrant + "AND g.Category_ID = ? AND g.BindSchema_ID = ?) AND EM_ID = ?",
				P("Category_ID", categoryID), P("BindSchema_ID", schemaID), P("EM_ID", emID));
		}
	}

	/// <summary>
	/// 可被授权查看统计指标的职员（HR_TS_User）。
	/// </summary>
	public class GrantUserDB : StaticTargetEntityDB
	{
		public static readonly GrantUserDB Instance = new GrantUserDB();

		private GrantUserDB() : base("HR_TS_User", "ID")
		{
		}

		public void AddUser(Guid emID)
		{
			if (Count("SELECT COUNT(*) FROM HR_TS_User WHERE EM_ID = ?", P("EM_ID", emID)) == 0)
				Run("INSERT INTO HR_TS_User (ID, EM_ID) VALUES (?, ?)", P("ID", Guid.NewGuid()), P("EM_ID", emID));
		}

		public void DeleteUser(Guid emID)
		{
			Run("DELETE FROM HR_TS_User WHERE EM_ID = ?", P("EM_ID", emID));
		}
	}

	/// <summary>
	/// 参数绑定方案（HR_TS_ParameterBindSchema：Schema_ID、SchemaName、Target_ID）。
	/// </summary>
	public class ParameterBindSchemaDB : StaticTargetEntityDB
	{
		public static readonly ParameterBindSchemaDB Instance = new ParameterBindSchemaDB();

		private ParameterBindSchemaDB() : base("HR_TS_ParameterBindSchema", "Schema_ID")
		{
		}

		/// <summary>
		/// 删除指标的方案及其参数值。
		/// </summary>
		public static void DeleteSchemaByTarget(Guid targetID)
		{
			Run("DELETE FROM HR_TS_ParameterValue WHERE BindSchema_ID IN (SELECT Schema_ID FROM HR_TS_ParameterBindSchema WHERE Target_ID = ?)", P("Target_ID", targetID));
			Run("DELETE FROM HR_TS_ParameterBindSchema WHERE Target_ID = ?", P("Target_ID", targetID));
		}
	}

	/// <summary>
	/// 方案的参数值（HR_TS_ParameterValue：BindSchema_ID、ParameterInfo_ID、Value）。
	/// </summary>
	public class ParameterValueDB : StaticTargetEntityDB
	{
		public static readonly ParameterValueDB Instance = new ParameterValueDB();

		private ParameterValueDB() : base("HR_TS_ParameterValue", "ID")
		{
		}

		public static void DeleteParameterBySchema(Guid schemaID)
		{
			Run("DELETE FROM HR_TS_ParameterValue WHERE BindSchema_ID = ?", P("BindSchema_ID", schemaID));
		}
	}

	/// <summary>
	/// 指标的参数定义（HR_TS_ParameterInfo：ID、Target_ID、Code、Name、DataType）。
	/// </summary>
	public class ParameterInfoDB : StaticTargetEntityDB
	{
		public static readonly ParameterInfoDB Instance = new ParameterInfoDB();

		private ParameterInfoDB() : base("HR_TS_ParameterInfo", "ID")
		{
		}

		public static DataTable GetParameterByTarget(Guid targetID)
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM HR_TS_ParameterInfo WHERE Target_ID = ? ORDER BY Code", out table, P("Target_ID", targetID));
			return table;
		}
	}

	/// <summary>
	/// 指标的重算规则（HR_TS_ReCalculateRegular，主键 Regular_ID）。
	/// </summary>
	public class ReCalculateRegularDB : StaticTargetEntityDB
	{
		public static readonly ReCalculateRegularDB Instance = new ReCalculateRegularDB();

		private ReCalculateRegularDB() : base("HR_TS_ReCalculateRegular", "Regular_ID")
		{
		}
	}

	/// <summary>
	/// 指标分类（HR_TS_TargetCategorySchema，主键 Category_ID）及其引用的绑定方案（HR_TS_CatyBindSchemaAssociate）。
	/// </summary>
	public class TargetCategoryDB : StaticTargetEntityDB
	{
		public static readonly TargetCategoryDB Instance = new TargetCategoryDB();

		private TargetCategoryDB() : base("HR_TS_TargetCategorySchema", "Category_ID")
		{
		}

		public void CiteBindSchema(Guid categoryID, Guid schemaID)
		{
			if (Count("SELECT COUNT(*) FROM HR_TS_CatyBindSchemaAssociate WHERE Category_ID = ? AND BindSchema_ID = ?", P("Category_ID", categoryID), P("BindSchema_ID", schemaID)) == 0)
				Run("INSERT INTO HR_TS_CatyBindSchemaAssociate (Category_ID, BindSchema_ID) VALUES (?, ?)", P("Category_ID", categoryID), P("BindSchema_ID", schemaID));
		}

		public void UnCiteBindSchema(Guid categoryID, Guid schemaID)
		{
			Run("DELETE FROM HR_TS_CatyBindSchemaAssociate WHERE Category_ID = ? AND BindSchema_ID = ?", P("Category_ID", categoryID), P("BindSchema_ID", schemaID));
		}

		public void UnCiteBindSchemaByCategory(Guid categoryID)
		{
			Run("DELETE FROM HR_TS_CatyBindSchemaAssociate WHERE Category_ID = ?", P("Category_ID", categoryID));
		}

		public void UnCiteBindSchemForAllCategory(Guid schemaID)
		{
			Run("DELETE FROM HR_TS_CatyBindSchemaAssociate WHERE BindSchema_ID = ?", P("BindSchema_ID", schemaID));
		}
	}

	/// <summary>
	/// 指标类型（HR_TS_TargetType，主键 Type_ID）。
	/// </summary>
	public class TargetTypeDB : StaticTargetEntityDB
	{
		public static readonly TargetTypeDB Instance = new TargetTypeDB();

		private TargetTypeDB() : base("HR_TS_TargetType", "Type_ID")
		{
		}
	}

	/// <summary>
	/// 指标（HR_TS_Target，主键 Target_ID）。
	/// </summary>
	public class TargetDB : StaticTargetEntityDB
	{
		public static readonly TargetDB Instance = new TargetDB();

		private TargetDB() : base("HR_TS_Target", "Target_ID")
		{
		}

		public static DataTable List()
		{
			DataTable table;
			DbUtils.RunSelectCommand("SELECT * FROM HR_TS_Target ORDER BY OrderNumber, SerialCode", out table);
			return table;
		}
	}

	/// <summary>
	/// 授权管理（HR_TS_EmpGrant：EM_ID、Category_ID、BindSchema_ID、SendMail）。
	/// </summary>
	public class UserGrantManagerDB : StaticTargetEntityDB
	{
		public static readonly UserGrantManagerDB Instance = new UserGrantManagerDB();

		private UserGrantManagerDB() : base("HR_TS_EmpGrant", "ID")
		{
		}

		public void GrantBindSchema(Guid emID, Guid categoryID, Guid schemaID, int isSendMail)
		{
			if (Count("SELECT COUNT(*) FROM HR_TS_EmpGrant WHERE EM_ID = ? AND Category_ID = ? AND BindSchema_ID = ?",
				P("EM_ID", emID), P("Category_ID", categoryID), P("BindSchema_ID", schemaID)) > 0)
			{
				Run("UPDATE HR_TS_EmpGrant SET SendMail = ? WHERE EM_ID = ? AND Category_ID = ? AND BindSchema_ID = ?",
					P("SendMail", isSendMail), P("EM_ID", emID), P("Category_ID", categoryID), P("BindSchema_ID", schemaID));
				return;
			}
			Run("INSERT INTO HR_TS_EmpGrant (ID, EM_ID, Category_ID, BindSchema_ID, SendMail) VALUES (?, ?, ?, ?, ?)",
				P("ID", Guid.NewGuid()), P("EM_ID", emID), P("Category_ID", categoryID), P("BindSchema_ID", schemaID), P("SendMail", isSendMail));
		}

		public void RevokeUserGrantedBindSchema(Guid emID, Guid categoryID, Guid schemaID)
		{
			Run("DELETE FROM HR_TS_EmpGrant WHERE EM_ID = ? AND Category_ID = ? AND BindSchema_ID = ?", P("EM_ID", emID), P("Category_ID", categoryID), P("BindSchema_ID", schemaID));
		}

		public void RevokeUserAllGrangedSchema(Guid emID)
		{
			Run("DELETE FROM HR_TS_EmpGrant WHERE EM_ID = ?", P("EM_ID", emID));
		}

		public void DeleteBindSchemaByCategory(Guid categoryID)
		{
			Run("DELETE FROM HR_TS_EmpGrant WHERE Category_ID = ?", P("Category_ID", categoryID));
		}

		public void DeleteBindSchemaGrant(Guid schemaID)
		{
			Run("DELETE FROM HR_TS_EmpGrant WHERE BindSchema_ID = ?", P("BindSchema_ID", schemaID));
		}

		public void DeleteBindSchemaByUserAndCategory(Guid emID, Guid categoryID)
		{
			Run("DELETE FROM HR_TS_EmpGrant WHERE EM_ID = ? AND Category_ID = ?", P("EM_ID", emID), P("Category_ID", categoryID));
		}
	}

	/// <summary>
	/// 指标的统计结果（HR_TS_StaticData：Unit_ID、Target_ID、统计期间、生成时间 DataBuildTime、Result）。
	/// </summary>
	public class StaticDataDB
	{
		/// <summary>
		/// 删除指标在统计期间内、生成时间在 (dataBuildStart, dataBuildEnd) 内的结果，以便重算。
		/// </summary>
		public static void DeleteStaticDataByTarget(Guid targetID, DateTime staticStartTime, DateTime staticEndTime, DateTime dataBuildStart, DateTime dataBuildEnd)
		{
			Delete("HR_TS_StaticData", targetID, staticStartTime, staticEndTime, dataBuildStart, dataBuildEnd);
		}

		internal static void Delete(string table, Guid targetID, DateTime staticStartTime, DateTime staticEndTime, DateTime dataBuildStart, DateTime dataBuildEnd)
		{
			DbUtils.RunCommand("DELETE FROM " + table + " WHERE Target_ID = ? AND StaticStartTime = ? AND StaticEndTime = ? AND DataBuildTime > ? AND DataBuildTime < ?",
				DbUtils.MakeGuidInParam("Target_ID", targetID), DbUtils.MakeDateTimeInParam("StaticStartTime", staticStartTime),
				DbUtils.MakeDateTimeInParam("StaticEndTime", staticEndTime), DbUtils.MakeDateTimeInParam("DataBuildStart", dataBuildStart),
				DbUtils.MakeDateTimeInParam("DataBuildEnd", dataBuildEnd));
		}
	}

	/// <summary>
	/// 人数类指标的统计结果（HR_TS_TotalPersonsStaticData，列同 HR_TS_StaticData）。
	/// </summary>
	public class StaticDataForTotalPersonDB
	{
		public static void DeleteStaticDataByTarget(Guid targetID, DateTime staticStartTime, DateTime staticEndTime, DateTime dataBuildStart, DateTime dataBuildEnd)
		{
			StaticDataDB.Delete("HR_TS_TotalPersonsStaticData", targetID, staticStartTime, staticEndTime, dataBuildStart, dataBuildEnd);
		}
	}
}
