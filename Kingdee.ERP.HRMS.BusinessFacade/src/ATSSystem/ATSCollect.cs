/*
 * Runs read-only attendance queries for one employee and returns the rows as DataTables.
 * GetAttendanceCollect builds SELECT text from either a configured field list or a caller-supplied
 * column list. It joins the daily attendance totals to employee, base-info and primary
 * position/unit data. If the main query throws, it runs a fallback query instead.
 * GetEmpGalrovoHolidayLimit returns per-period holiday limit rows with remaining balances and
 * summed overtime, choosing the status-name column by the current culture. Both methods are static
 * and share no state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
	#region 考勤统计
	public class ATSCollect
	{
		#region Construct
		public ATSCollect()
		{
		}
		#endregion
		
		#region Method
		/// <summary>
		/// Two modes, chosen by whether strSelect is empty. In default mode the columns come from
		/// AttendanceCollectXmlDoc and the range is the last month up to today. In custom mode
		/// strSelect supplies the columns, strAdvance supplies "begin,end" date bounds, and
		/// strWhere and strSort are appended as given.
		/// </summary>
		public static DataTable GetAttendanceCollect(Guid empid, string strSelect
			, string strWhere, string strSort, string strAdvance)
		{
			DataTable dtCollect = null;

			string sqlCol = "";
			string sqlCalcReSult = "";
			string strReSortSql = "";
			List<IDbDataParameter> parameters = new List<IDbDataParameter>();
			// Every join is LEFT, so an attendance row stays in the result even when it has no
			// matching employee, base info or position. Position data is limited to rows flagged
			// IsPrimary=1.
			string fromSql = @" FROM HR_ATS_EmpAttendTotal 
                              LEFT JOIN Hm_Employees ON Hm_Employees.EM_ID  = HR_ATS_EmpAttendTotal.FEmpID 
                              LEFT JOIN HR_ATS_BaseInfo ON HR_ATS_BaseInfo.FEmpID  = HR_ATS_EmpAttendTotal.FEmpID 
                              LEFT JOIN Org_Position_employee  ON Org_Position_employee.EmID = HR_ATS_EmpAttendTotal.FEmpID  AND Org_Position_employee.IsPrimary=1 
                              LEFT JOIN Org_Position ON Org_Position_employee.PositionID = Org_Position.ID 
                              LEFT JOIN Org_Unit ON Org_Unit.ID =Org_Position.UnitID  ";

			// An empty strSelect selects the default mode; strWhere and strAdvance are ignored in
			// this branch.
			if (strSelect == "") 
			{
				sqlCol = "SELECT HR_ATS_EmpAttendTotal.FEmpID  ";
				//查询字段
				Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.AttendanceCollectXmlDoc xmllog 
					= new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.AttendanceCollectXmlDoc();
				DataTable dt = xmllog.GetFilterFields();
				string strColName = "";
                foreach (DataRow dr in dt.Rows)
                {
                    // FStatus is left out of the default column list, while the custom branch
                    // always selects it.
                    if (dr["SysName"].ToString().ToLower() != "fstatus")
                    {
                        strColName = dr["SysName"].ToString().ToLower();
                        // FAttendDay gets a localized alias from the resource table. Every other
                        // column is aliased by its "name" value. For example, table
                        // HR_ATS_EmpAttendTotal, SysName FLate and name Late appends
                        // ",HR_ATS_EmpAttendTotal.FLate AS [Late]".
                        if (strColName == "fattendday")
                        {
                            strColName =
                                HRResource.GetResource("日汇总日期", "009004026876");
                            sqlCol = sqlCol + "," + dr["sys_table_name"].ToString().Trim() + "."
                                     + dr["SysName"].ToString().Trim() + " AS [" + strColName + "]";
                        }
                        else
                        {
                            sqlCol = sqlCol + "," + dr["sys_table_name"].ToString().Trim() + "."
                                     + dr["SysName"].ToString().Trim() + " AS [" + dr["name"].ToString().Trim() + "]";
                        }
                    }
                }

				sqlCol = sqlCol + @fromSql;
				// The text ends with " and " because the date condition built next must follow
				// directly.
				sqlCol = sqlCol + " WHERE HR_ATS_EmpAttendTotal.FEmpID='" + empid
					+ "' and ";

				//默认查询1个月
				strReSortSql = " HR_ATS_EmpAttendTotal.FAttendDay>='" + DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd") 
					+ "' and ";
				// The range is inclusive, from the same day one month back through today, with
				// both bounds written as yyyy-MM-dd literals.
				strReSortSql = strReSortSql + " HR_ATS_EmpAttendTotal.FAttendDay<='"
					+ DateTime.Now.ToString("yyyy-MM-dd") + "'";
				
				sqlCol = sqlCol + strReSortSql;
				// Rows are ordered by attendance day ascending unless the caller supplies strSort,
				// which is used verbatim after ORDER BY.
				if (strSort == "") 
				{
					strReSortSql = " ORDER BY HR_ATS_EmpAttendTotal.FAttendDay ASC ";
				}
				else 
				{
					strReSortSql = " ORDER BY " + strSort;
				}
				sqlCol = sqlCol + strReSortSql;
			}
			else 
			{
				// The fixed prefix ends with a comma, so strSelect must be a non-empty column list
				// that does not itself start with a comma.
				sqlCol = "SELECT HR_ATS_EmpAttendTotal.FEmpID,HR_ATS_EmpAttendTotal.FStatus, ";
				// strAdvance must contain a comma, because strAdv[1] is read unconditionally. For
				// example, "," applies no date bounds and ",E" applies only an end bound.
				string[] strAdv = strAdvance.Split(',');
				string strWhereColl = " WHERE HR_ATS_EmpAttendTotal.FEmpID= '";
				if (strSort == "") 
				{
					strReSortSql = " ORDER BY HR_ATS_EmpAttendTotal.FAttendDay ASC ";
				}
				else 
				{
					strReSortSql = " ORDER BY " + strSort;
				}
				sqlCol = sqlCol + strSelect;
				strWhereColl = strWhereColl + empid.ToString() + "'";
				string strBegin = "";
				string strEnd = "";
				// Bounds are bound to positional ? markers, so parameters must be added in the
				// same order as the markers: begin first, then end.
				if (strAdv[0] != "") 
				{
					strBegin = "HR_ATS_EmpAttendTotal.FAttendDay>=?";
					strWhereColl = strWhereColl + " AND " + strBegin;
					parameters.Add(DbUtils.MakeNVarCharInParam("@BeginDay", strAdv[0], 50));
				}
				if (strAdv[1] != "") 
				{
					strEnd = "HR_ATS_EmpAttendTotal.FAttendDay<=?";
					strWhereColl = strWhereColl + " AND " + strEnd;
					parameters.Add(DbUtils.MakeNVarCharInParam("@EndDay", strAdv[1], 50));
				}
				// strWhere is appended verbatim after AND, so it must be a complete condition that
				// is valid against the joined tables.
				if (strWhere != "") 
				{
					strWhereColl = strWhereColl + " AND " + strWhere;
				
				}
				// This query has the same columns and joins, but WHERE 1=2 returns no rows, only
				// the column schema.
				sqlCalcReSult = sqlCol + fromSql + " WHERE 1=2 ";
				sqlCol = sqlCol + fromSql + strWhereColl + strReSortSql;
			}
			// When the main query throws, the catch runs sqlCalcReSult without parameters. In
			// custom mode the caller then gets an empty table with the expected columns instead of
			// an exception.
			try 
			{
				DbUtils.RunSelectCommand(sqlCol, out dtCollect, parameters.ToArray());
			}
			catch 
			{
				DbUtils.RunSelectCommand(sqlCalcReSult, out dtCollect);
			}
			return dtCollect;
		}

        /// <summary>
        /// 获取员工的年假汇总表的数据
        /// </summary>
        public static DataTable GetEmpGalrovoHolidayLimit(string empID,string condition)
        {
            StringBuilder sql = new StringBuilder();

            // Only the exact culture names map to other columns. zh-cn and zh use FName, zh-cht
            // uses FName_CHT and en uses FName_EN; any other name, such as en-us, keeps FName.
            string im = HRResource.GetCultureInfo().Name.ToLower();
            string newFName="FName";
            switch (im)
            {
                case "zh-cn":
                case "zh":
                    newFName = "FName";
                    break;
                case "zh-cht":
                    newFName = "FName_CHT";
                    break;
                case "en":
                    newFName = "FName_EN";
                    break;            
            }
            // condition is inserted twice, inside the overtime subquery and in the outer WHERE. It
            // must be empty or start with AND, and may only use names valid in both scopes, such
            // as holidaylimit. fleftcount counts nulls as 0: FCount 5, FBeginCount 2, FAddCount 1,
            // FUsedCount 3 gives 5. The subquery matches periods on year, '-', period with no zero
            // padding, so period 4 gives the suffix "-4". The inner joins drop limits for
            // employees who have no primary position in a non-deleted position.
            sql.AppendFormat(@" select employee.Code as EmpCode,
                       employee.Name as EmpName,
	                   ORG_Unit.Name as UnitName,
                      publiccode.{0} as fstatusname,
	                  holidaylimit.FPeriodYear,
	                  holidaylimit.FPeriod,
	                  CONVERT(varchar(10), holidaylimit.FStartTime, 120 ) as FStartTime,
	                  CONVERT(varchar(10), holidaylimit.FEndTime, 120 ) as FEndTime,
	                  holidaylimit.FBeginCount,
	                  holidaylimit.FCount,
	                  holidaylimit.FAddCount,
	                  holidaylimit.FUsedCount,
	                  holidaylimit.FCanTimes,
	                  holidaylimit.FNextMinusCount,
	                  isnull(holidaylimit.FCount,0)+isnull(holidaylimit.FBeginCount,0) 
	                   +isnull(holidaylimit.FAddCount,0)-isnull(holidaylimit.FUsedCount,0) as fleftcount,
	                  isnull(holidaylimit.FCanTimes,0)-isnull(holidaylimit.FUsedTimes,0) as flefttimes,
	                  holidaylimit.FStatus,
	                  holidaylimit.FOperatorHost,
	                  holidaylimit.FOperatorIP,
	                  holidaylimit.FOperateTime,
	                  holidaylimit.FOperator,OperatorEmployees.Account as FOperatorName,
	                  holidaylimit.FStatus,
	                  holidaylimit.FOperatorHost,
	                  holidaylimit.FOperatorIP,
                      holidaylimit.FID,
                      AttendTotalOT.FOT1,
	                  AttendTotalOT.FOT2,
	                  AttendTotalOT.FOT3,
	                  AttendTotalOT.FOT4
                 from hr_ats_periodholidaylimit holidaylimit
                left join
                (select attend.fempid,sum(fot1) as fot1,sum(fot2) as fot2,sum(fot3) as fot3, sum(fot4) as fot4,
                convert(varchar(4),FPeriodYear)+'-'+convert(varchar(2),FPeriod) as YearPeriod
                 from hr_ats_empcalcattend attend
                 inner join hr_ats_periodholidaylimit holidaylimit on attend.fempid=holidaylimit.fempid
                  and attend.fattendday between holidaylimit.FStartTime and holidaylimit.fendtime
                  where holidaylimit.fempid=? {1} 
                group by attend.fempid,convert(varchar(4),FPeriodYear)+'-'+convert(varchar(2),FPeriod)
                  ) AttendTotalOT
                ON holidaylimit.fempid=AttendTotalOT.fempid
                 and convert(varchar(4),holidaylimit.FPeriodYear)
                +'-'+convert(varchar(2),holidaylimit.FPeriod) =AttendTotalOT.YearPeriod
                INNER JOIN HM_Employees employee ON holidaylimit.FEmpID = employee.EM_ID
                INNER JOIN ORG_Position_Employee ON ORG_Position_Employee.EmID =employee.EM_ID
                INNER JOIN ORG_Position ON  ORG_Position_Employee.PositionID = ORG_Position.ID AND ORG_Position_Employee.IsPrimary = '1' 
                INNER JOIN ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID  AND ORG_Position.IsDelete = '0'
                LEFT  JOIN HRMS_Users OperatorEmployees ON holidaylimit.FOperator = OperatorEmployees.ID
                LEFT OUTER JOIN HR_Base_PublicCode publiccode ON holidaylimit.fstatus = publiccode.FEnum 
                  and publiccode.FCategoryTypeID='FFA1B616-47C6-4391-BB6C-9B135CD359FB' 
                where holidaylimit.fempid=? {2}", newFName, condition, condition);
            DataTable empHolidayLimit = null;
            // The two ? markers are filled in order: the subquery's employee filter first, then
            // the outer one, both with empID.
            DbUtils.RunSelectCommand(sql.ToString(), out empHolidayLimit,
                DbUtils.MakeNVarCharInParam("@EmpID", empID, 50),
                DbUtils.MakeNVarCharInParam("@OuterEmpID", empID, 50));
            return empHolidayLimit;
        }
		#endregion
	}
	#endregion

}
