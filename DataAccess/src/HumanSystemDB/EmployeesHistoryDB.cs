using System;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.HumanSystemDB
{
	/// <summary>
	/// 职员的月度历史（每月一日的定时任务 HumanSystem.EmployeesHistory）：把当月在职职员及其部门、职位记入 HM_EmployeesHistory
	/// （推断：没有文件给出其表与规则；部门与职位名称取系统语言 lcid 的名称，zh-cht 繁体、en 英文，其余简体）。
	/// </summary>
	public class EmployeesHistoryDB
	{
		private EmployeesHistoryDB()
		{
		}

		/// <summary>
		/// 记下本月的职员历史；同月再运行时替换本月的记录
		/// </summary>
		public static void DealEmployeeHistoryData(string lcid)
		{
			string name = lcid == "zh-cht" ? "Name_CHT" : (lcid == "en" ? "Name_En" : "Name");
			DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			DbUtils.RunCommand("DELETE FROM HM_EmployeesHistory WHERE HistoryMonth = ?", DbUtils.MakeDateTimeInParam("HistoryMonth", month));
			DbUtils.RunCommand(@"INSERT INTO HM_EmployeesHistory (HistoryMonth, EM_ID, Code, Name, UnitID, UnitName, PositionID, PositionName)
				SELECT ?, E.EM_ID, E.Code, E.Name, U.ID, U." + name + ", P.ID, P." + name + @" FROM HM_Employees E
				LEFT JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1 LEFT JOIN ORG_Position P ON P.ID = PE.PositionID
				LEFT JOIN ORG_Unit U ON U.ID = P.UnitID WHERE E.Status = 1", DbUtils.MakeDateTimeInParam("HistoryMonth", month));
		}
	}
}
