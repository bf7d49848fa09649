/*
 * Builds per-unit summaries of evaluation results from the vBM_Evate_Collect view at department,
 * team or company level. Each GetEvCollect method runs a grouped count query, appends the caller's
 * clause, and copies every grouped row into the six-column table from CreateDataTable. Along the
 * way it adds a fresh row ID, a link to the detail page and a localised member-count text.
 * GetMember separately counts view rows for one department, period and status.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// 考核结果汇总类
    /// </summary>
    public class EvaluationGather
	{
		#region 按部门经理进入
		public static DataTable GetEvCollect_Dept(string sqlDept)
		{
			// sqlDept is appended verbatim after the alias BaseTable, so it can only refer to the
			// derived table's columns: DeptName, EvatePeriodID, Members and deptID.
			string sqlStr = @" SELECT BaseTable.* FROM
							(SELECT DeptName, EvatePeriodID, COUNT(DeptCode) AS Members,deptID
							FROM vBM_Evate_Collect
							GROUP BY ALL CompanyCode,DeptCode, EvatePeriodID,deptID,DeptName)
							AS BaseTable " + sqlDept;
			DataTable dt = ActivityBase.GetDataTable(sqlStr);
			DataTable summary = CreateDataTable();
			foreach (DataRow row in dt.Rows)
			{
				// Members comes from COUNT, which SQL Server returns as int, so this unboxing cast
				// matches.
				int people = (int)row["Members"];
				string evId = row["EvatePeriodID"].ToString();
				// The query names the column deptID; DataRow lookup falls back to a
				// case-insensitive match, so "DeptID" still resolves.
				string deptId = row["DeptID"].ToString();
				DataRow summaryRow = summary.NewRow();
				summaryRow["ID"] = Guid.NewGuid();
                summaryRow["OrgName"] = row["DeptName"].ToString();
                // URL holds script text that opens EvTable_Read.aspx for this department and
                // period.
                summaryRow["URL"] = "window.open('EvTable_Read.aspx?DeptID=" + deptId + "&EvatePeriodID=" + evId + "')";
                summaryRow["PeriodId"] = evId;
				// Display text: the count followed by a localised suffix from HRResource.
				summaryRow["TotalMember"] = people.ToString() + HRResource.GetResource(" 人", "009004027470"); 
				summaryRow["UnitID"] = deptId;

				summary.Rows.Add(summaryRow);
			}
			return summary;
		}
		#endregion

		#region 按团队经理进入
		public static DataTable GetEvCollect_Team(string sqlDept)
		{
			string sqlStr = @" SELECT BaseTable.* FROM
							(SELECT TeamName, EvatePeriodID, COUNT(TeamCode) AS Members,TeamID
							FROM vBM_Evate_Collect
							GROUP BY ALL TeamCode, EvatePeriodID,TeamID,TeamName)
							AS BaseTable " + sqlDept;
			DataTable dt = ActivityBase.GetDataTable(sqlStr);
			DataTable summary = CreateDataTable();
			foreach (DataRow row in dt.Rows)
			{
				int people = (int)row["Members"];
				string evId = row["EvatePeriodID"].ToString();
				string deptId = row["TeamID"].ToString();
				DataRow summaryRow = summary.NewRow();
				summaryRow["ID"] = Guid.NewGuid();
				summaryRow["OrgName"] = row["TeamName"].ToString();
                // Same shape as the department link, but the query parameter is TeamID.
                summaryRow["URL"] = "window.open('EvTable_Read.aspx?TeamID=" + deptId + "&EvatePeriodID=" + evId + "')";
                summaryRow["PeriodId"] = evId;
				summaryRow["TotalMember"] = people.ToString() + HRResource.GetResource(" 人", "009004027470"); 
				summaryRow["UnitID"] = deptId;

				summary.Rows.Add(summaryRow);
			}
			return summary;
		}
        #endregion

		#region 按公司级进入
		public static DataTable GetEvCollect_Company(string sqlDept)
		{
            string sqlStr = @" SELECT BaseTable.* FROM
							(SELECT CompanyName, EvatePeriodID, COUNT(CompanyCode) AS Members,CompanyID
							FROM vBM_Evate_Collect
							GROUP BY ALL CompanyCode,EvatePeriodID,CompanyID,CompanyName)
							AS BaseTable " + sqlDept;
			DataTable dt = ActivityBase.GetDataTable(sqlStr);
			DataTable summary = CreateDataTable();
			foreach (DataRow row in dt.Rows)
			{
				int people = (int)row["Members"];
				string evId = row["EvatePeriodID"].ToString();
				string deptId = row["CompanyID"].ToString();
				DataRow summaryRow = summary.NewRow();
				summaryRow["ID"] = Guid.NewGuid();
				summaryRow["OrgName"] = row["CompanyName"].ToString();   
				// Unlike the other two, this URL is a plain page address that packs company and
				// period into one parameter separated by '~', e.g.
				// CompanyID=<companyId>~<periodId>.
				summaryRow["URL"] = "EvCollect_Dept.aspx?CompanyID=" + deptId + "~" + evId;
				summaryRow["PeriodId"] = (Guid)row["EvatePeriodID"];
				summaryRow["TotalMember"] = people.ToString() + HRResource.GetResource(" 人", "009004027470");
				summaryRow["UnitID"] = deptId;

				summary.Rows.Add(summaryRow);
			}
			return summary;
		}
		#endregion

		#region 建立数据集
		/// <summary>
		/// 建立一个有6列的数据集
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Columns in order: ID as Guid, then OrgName, URL, PeriodId, TotalMember and UnitID as
			// strings; the GetEvCollect methods fill them by name.
			DataTable myDataTable = new DataTable("myTable");

            //创建ID列
            DataColumn IDColumn = new DataColumn("ID", typeof(Guid));
			myDataTable.Columns.Add(IDColumn);
            //创建OrgName列
            DataColumn OrgNameColumn = new DataColumn("OrgName", System.Type.GetType("System.String"));
			myDataTable.Columns.Add(OrgNameColumn);
            //创建URL列
            DataColumn URLColumn = new DataColumn("URL", System.Type.GetType("System.String"));
			myDataTable.Columns.Add(URLColumn);
            //创建PeriodId列
            DataColumn PeriodIdColumn = new DataColumn("PeriodId", System.Type.GetType("System.String"));
			myDataTable.Columns.Add(PeriodIdColumn);
            //创建TotalMember列
            DataColumn TotalMemberColumn = new DataColumn("TotalMember", System.Type.GetType("System.String"));
			myDataTable.Columns.Add(TotalMemberColumn);
            //创建UnitID列
            DataColumn DeptIdColumn = new DataColumn("UnitID", System.Type.GetType("System.String"));
			myDataTable.Columns.Add(DeptIdColumn);
 
			return myDataTable;
		}

		#endregion

		#region 获取成员
		public static int GetMember(string deptId, string evId, int status)		//status是状态，0评了多少人，1报名了多少人
		{
			// Both IDs go into N'...' literals after EscapeSql doubles their quotes; status is an
			// int, so it is appended as digits.
			string sqlStr = @" SELECT COUNT(*) AS Num
							FROM vBM_Evate_Collect
							WHERE DeptID = N'" + EscapeSql(deptId) + "' AND EvatePeriodID = N'" + EscapeSql(evId) + "' AND Status ="+status;
			DataTable dt = ActivityBase.GetDataTable(sqlStr);
			// COUNT(*) with no GROUP BY always returns exactly one row, so Rows[0][0] exists and
			// unboxes to int.
			return (int)dt.Rows[0][0];
		}

		private static string EscapeSql(string value)
		{
			// Doubles each single quote, e.g. a'b becomes a''b; null stays null and then
			// concatenates as empty text inside the quotes.
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion
	}
}
