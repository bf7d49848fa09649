using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.BaseSystemDB
{
	/// <summary>
	/// 公共代码（HR_Base_PublicCode），按类别（HR_Base_PublicCodeCategory：FID, FName）分组。
	/// </summary>
	public class BasePublicCodeDB : EntityDB
	{
		private static BasePublicCodeDB s_instance;

		private BasePublicCodeDB() : base("HR_Base_PublicCode", "FID")
		{
		}

		public static BasePublicCodeDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new BasePublicCodeDB();
				return s_instance;
			}
		}

		public static DataTable GetBasePublicCodeList(string categoryName)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand(
				"SELECT A.*, A.FID AS CodeId, A.FName AS CodeName FROM HR_Base_PublicCode A INNER JOIN HR_Base_PublicCodeCategory B ON B.FID = A.FCategoryTypeID WHERE B.FName = ? ORDER BY A.FIndex, A.FNumber",
				out dataTable, DbUtils.MakeNVarCharInParam("FName", categoryName, 100));
			return dataTable;
		}

		/// <summary>
		/// 类别的代码；CodeId 为代码的 FID（我的计划页面以它作下拉列表的值）。
		/// </summary>
		public static DataTable GetBasePublicCodeList(Guid categoryId)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT *, FID AS CodeId, FName AS CodeName FROM HR_Base_PublicCode WHERE FCategoryTypeID = ? ORDER BY FIndex, FNumber",
				out dataTable, DbUtils.MakeGuidInParam("FCategoryTypeID", categoryId));
			return dataTable;
		}
	}

	/// <summary>
	/// 公共临时数据（HR_Base_PubTmpDataStore：FID, FType, FSourceID, FName, FValue）。
	/// </summary>
	public class PubTmpDataStoreDB : EntityDB
	{
		private static PubTmpDataStoreDB s_instance;

		private PubTmpDataStoreDB() : base("HR_Base_PubTmpDataStore", "FID")
		{
		}

		public static PubTmpDataStoreDB Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new PubTmpDataStoreDB();
				return s_instance;
			}
		}

		public static bool IsExistByTypeValue(string sourceId, string typeValue)
		{
			object o = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HR_Base_PubTmpDataStore WHERE FSourceID = ? AND FType = ?",
				DbUtils.MakeNVarCharInParam("FSourceID", sourceId, 50),
				DbUtils.MakeNVarCharInParam("FType", typeValue, 50));
			return DbUtils.GetInt32Value(o) > 0;
		}

		public static DataTable GetValueByType(string sourceId, string typeValue)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT * FROM HR_Base_PubTmpDataStore WHERE FSourceID = ? AND FType = ?", out dataTable,
				DbUtils.MakeNVarCharInParam("FSourceID", sourceId, 50),
				DbUtils.MakeNVarCharInParam("FType", typeValue, 50));
			return dataTable;
		}
	}
}
