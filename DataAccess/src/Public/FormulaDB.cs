using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.Public
{
	/// <summary>
	/// 系统公式（HR_Base_Formula：FFormulaID, FName, FSysName, FStatus）及其参数（HR_Base_Parameter：FFormulaID,
	/// FParameterID, FSequence, FSysName, FName, FDataType）。FSysName 为实现公式的数据库函数名，按参数序号传参执行。
	/// </summary>
	public class FormulaDB
	{
		/// <summary>
		/// 公式定义行（FSysName, FStatus：1 启用）
		/// </summary>
		public DataTable GetItem(int formulaID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FFormulaID, FName, FSysName, FStatus FROM HR_Base_Formula WHERE FFormulaID = ?",
				out dataTable, DbUtils.MakeInt32InParam("FFormulaID", formulaID));
			return dataTable;
		}

		/// <summary>
		/// 公式的参数，按序号排列
		/// </summary>
		public static DataTable GetParameterByFormula(int formulaID)
		{
			DataTable dataTable;
			DbUtils.RunSelectCommand("SELECT FFormulaID, FParameterID, FSequence, FSysName, FName, FDataType FROM HR_Base_Parameter WHERE FFormulaID = ? ORDER BY FSequence",
				out dataTable, DbUtils.MakeInt32InParam("FFormulaID", formulaID));
			return dataTable;
		}

		/// <summary>
		/// 以 formulaParameters 的序号顺序、parameterValues 中按参数 ID 给出的实参（缺省为空值）执行公式函数 sysFormula，返回其结果（空时为 0）
		/// </summary>
		public static int FormulaCalculate(string sysFormula, DataTable formulaParameters, Hashtable parameterValues)
		{
			StringBuilder sql = new StringBuilder("SELECT ").Append(sysFormula).Append("(");
			IDbDataParameter[] prams = new IDbDataParameter[formulaParameters.Rows.Count];
			for (int i = 0; i < prams.Length; i++)
			{
				DataRow row = formulaParameters.Rows[i];
				object value = parameterValues[row["FParameterID"].ToString()];
				prams[i] = EntityDB.MakeParam(row["FSysName"].ToString(), value, value == null ? typeof(string) : value.GetType());
				sql.Append(i == 0 ? "?" : ", ?");
			}
			sql.Append(")");
			return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(sql.ToString(), prams), 0);
		}
	}
}
