using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.BaseSystemDB
{
	/// <summary>
	/// 系统参数（t_SystemProfile：FCategory, FKey, FValue）与用户数据流参数（t_UserDataFlowProfile：FUserID, FName, FValue）的读取。
	/// </summary>
	public class BaseInfoDB
	{
		/// <summary>
		/// 取某类别下一组参数：FKey, FValue。
		/// </summary>
		public static DataTable GetSystemParamValue(string category, List<string> keyList)
		{
			DataTable dataTable;
			if (keyList == null || keyList.Count == 0)
			{
				DbUtils.RunSelectCommand("SELECT FKey, FValue FROM t_SystemProfile WHERE 1 = 0", out dataTable);
				return dataTable;
			}
			StringBuilder sql = new StringBuilder("SELECT FKey, FValue FROM t_SystemProfile WHERE FCategory = ? AND FKey IN (");
			IDbDataParameter[] prams = new IDbDataParameter[keyList.Count + 1];
			prams[0] = DbUtils.MakeNVarCharInParam("FCategory", category, 30);
			for (int i = 0; i < keyList.Count; i++)
			{
				sql.Append(i == 0 ? "?" : ", ?");
				prams[i + 1] = DbUtils.MakeNVarCharInParam("FKey" + i, keyList[i], 30);
			}
			sql.Append(")");
			DbUtils.RunSelectCommand(sql.ToString(), out dataTable, prams);
			return dataTable;
		}

		/// <summary>
		/// 取一个参数：FKey, FValue。
		/// </summary>
		public DataTable GetSystemParamValue(string category, string key)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FKey, FValue FROM t_SystemProfile WHERE FCategory = ? AND FKey = ?", out dataTable,
				DbUtils.MakeNVarCharInParam("FCategory", category, 30),
				DbUtils.MakeNVarCharInParam("FKey", key, 30));
			return dataTable;
		}

		/// <summary>
		/// 取用户数据流参数：FUserID, FName, FValue。
		/// </summary>
		public DataTable GetUserDataFlowParamValue(string key)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FUserID, FName, FValue FROM t_UserDataFlowProfile WHERE FName = ?", out dataTable,
				DbUtils.MakeNVarCharInParam("FName", key, 50));
			return dataTable;
		}
	}

	/// <summary>
	/// 系统参数的写入。
	/// </summary>
	public class BaseInfoDBUpdate
	{
		/// <summary>
		/// 在一个事务中执行编制计划的导入语句（每行一句）。
		/// </summary>
		public void ImportDataForHrPlan(string sql)
		{
			string[] commands = sql.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			using (IDbConnection connection = DbUtils.GetConnection())
			{
				IDbTransaction transaction = connection.BeginTransaction();
				try
				{
					foreach (string command in commands)
					{
						if (command.Trim().Length == 0)
							continue;
						IDbCommand dbCommand = connection.CreateCommand();
						dbCommand.Transaction = transaction;
						dbCommand.CommandText = command;
						dbCommand.ExecuteNonQuery();
					}
					transaction.Commit();
				}
				catch
				{
					transaction.Rollback();
					throw;
				}
			}
		}

		public void SetPlanManageModel(string value)
		{
			SaveSystemParamSetting("HRMS", "PlanManageModel", value);
		}

		public void SetPlanEnableStatus(string value)
		{
			SaveSystemParamSetting("HRMS", "PlanEnableStatus", value);
		}

		public void SetIsRedeployAdjustPay(bool value)
		{
			SaveSystemParamSetting("HRMS", "IsRedeployAdjustPay", value ? "1" : "0");
		}

		public void SetPlanLockStatus(string value)
		{
			SaveSystemParamSetting("HRMS", "LockStatus", value);
		}

		public void SaveSysParamSetting(string key, string value)
		{
			SaveSystemParamSetting("HRMS", key, value);
		}

		/// <summary>
		/// 有则改，无则增。
		/// </summary>
		public void SaveSystemParamSetting(string category, string key, string value)
		{
			int count;
			DbUtils.RunCommand("UPDATE t_SystemProfile SET FValue = ? WHERE FCategory = ? AND FKey = ?", out count,
				DbUtils.MakeNVarCharInParam("FValue", value, 255),
				DbUtils.MakeNVarCharInParam("FCategory", category, 30),
				DbUtils.MakeNVarCharInParam("FKey", key, 30));
			if (count == 0)
			{
				DbUtils.RunCommand("INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES (?, ?, ?)",
					DbUtils.MakeNVarCharInParam("FCategory", category, 30),
					DbUtils.MakeNVarCharInParam("FKey", key, 30),
					DbUtils.MakeNVarCharInParam("FValue", value, 255));
			}
		}

		/// <summary>
		/// 菜单的帮助地址（HRMS_MenuHelpUrl：FMenuID, FHelpUrl），没有时为空串。
		/// </summary>
		public string GetHelpUrlByMenuIdDB(string menuId)
		{
			object o = DbUtils.RunScalarCommand("SELECT FHelpUrl FROM HRMS_MenuHelpUrl WHERE FMenuID = ?",
				DbUtils.MakeNVarCharInParam("FMenuID", menuId, 50));
			return DbUtils.GetStringValue(o);
		}
	}
}
