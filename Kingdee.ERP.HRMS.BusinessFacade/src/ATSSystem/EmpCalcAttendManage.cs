/*
 * Builds and runs SQL Server queries that return one employee's calculated attendance rows, joined
 * with employee, position, unit, roster and shift data. GetMyEmpCalcAttend turns a field list, a
 * free condition, a sort list and a comma-separated option string into one SELECT through
 * BuildSql. BuildSql also stores the FROM, WHERE and ORDER BY parts and an empty-result schema
 * query in instance fields. The select list comes from field metadata looked up per table.field
 * pair; this may add LEFT JOINs for reference fields and wrap values in formatting expressions.
 * GetMyEmpCalcAttendDay reuses the stored clauses, so it must run on the same instance after
 * GetMyEmpCalcAttend.
 */
using System;
using System.Collections;                //For ArrayList
using System.Text;                       //For StringBulder
using System.Data;                       //For DataTable
using Kingdee.ERP.HRMS.Common;           //For HRResource
using Kingdee.ERP.HRMS.DataAccess.ATSSystemDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.ATSSystem
{
    /// <summary>
    /// 基于视图创建的，典型的视图类。
    /// </summary>
    public class EmpCalcAttendManage
    {
        // 视图数据库语句
        private ArrayList _defaultFields = new ArrayList();
        private string _realSelectedFields;
        /// <summary>
        /// Starts as the bare table name. During BuildSql, ParseJoinSql appends LEFT JOIN text to
        /// it, and BuildSql then replaces it with the full "FROM ... joins" text.
        /// GetMyEmpCalcAttendDay appends it directly after its SELECT list.
        /// </summary>
        private string _fromClause = "HR_ATS_EmpCalcAttend";                //Table as from 
        /// <summary>
        /// WHERE text from the last BuildSql run, including the leading " WHERE ".
        /// GetMyEmpCalcAttendDay reuses it so the day list matches the rows returned by
        /// GetMyEmpCalcAttend.
        /// </summary>
        private string _whereClause;
        /// <summary>
        /// ORDER BY text from the last BuildSql run. It falls back to ordering by FAttendDay when
        /// no sort was given.
        /// </summary>
        private string _orderClause;
        /// <summary>
        /// SELECT list plus FROM/joins with " WHERE 1=2", so running it yields no rows but keeps
        /// the column layout. Both public methods run it when their main query throws.
        /// </summary>
        private string _schemaSql;
        /// <summary>
        /// Set once GetMyEmpCalcAttend has passed BuildSql without an exception.
        /// GetMyEmpCalcAttendDay checks it to know the stored clauses exist.
        /// </summary>
        private bool _isAlreadyRunGetMyEmpCalcAttend = false;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public EmpCalcAttendManage()
        {
            InitDefaultFields();
        }

        /// <summary>
        /// Fills the default select list used when the caller passes an empty field list. Each
        /// entry is "table.field", which is the form GetTableFields splits on '.'.
        /// </summary>
        private void InitDefaultFields()
        {
            string TableNameString;
            // Picks which shift-name column to show for the current UI culture. Cultures other
            // than the three listed get the same column as zh-CHS.
            switch (HRResource.GetCultureInfo().Name)
            {
                case "zh-CHS":
                    TableNameString = "FName";
                    break;
                case "zh-CHT":
                    TableNameString = "FName_Cht";
                    break;
                case "en":
                    TableNameString = "FName_EN";
                    break;
                default:
                    TableNameString = "FName";
                    break;
            }
            // The order added here becomes the column order of the result, because GetTableFields
            // numbers the pairs in this order and sorts the metadata by that number.
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FAttendDay");
            _defaultFields.Add("HR_ATS_BaseInfo.FCardID");
            _defaultFields.Add("ORG_Position.Name");
            _defaultFields.Add("HR_ATS_ShiftInfo.FCode");
            _defaultFields.Add("HR_ATS_ShiftInfo." + TableNameString);
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom1");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyTo1");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom2");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyTo2");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom3");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyTo3");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom4");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyTo4");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyFrom5");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FDutyTo5");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FLateMinute1");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FLateMinute2");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FLateMinute3");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FLateMinute4");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FLateMinute5");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute1");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute2");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute3");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute4");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FEarlyMinute5");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour1");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour2");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour3");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour4");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FAbsentHour5");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FOT1");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FOT2");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FOT3");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FOT4");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FFactLabor");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FExcpType");
            _defaultFields.Add("HR_ATS_EmpEditAttend.FSheetNo");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FLeaveType1");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FOffSetTime1");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FLeaveType2");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FOffSetTime2");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FLeaveType3");
            _defaultFields.Add("HR_ATS_EmpCalcAttend.FOffSetTime3");
            _defaultFields.Add("ORG_Unit.Name");
            _defaultFields.Add("ORG_Unit.FullName");
            _defaultFields.Add("ORG_Unit.K3UnitCode");
            _defaultFields.Add("HM_Employees.Code");
            _defaultFields.Add("HM_Employees.Name");
        }
        #endregion

        #region public

        /// <summary>
        /// 得到员工的计算考勤数据。此方法带有请求的查看方案参数
        /// </summary>
        public DataTable GetMyEmpCalcAttend(System.Guid empId, string selectedFields, string conditions, string sorts, string highlevels)
        {
            // Created before the try so the catch block can reuse the same object for the fallback
            // query.
            EmpCalcAttendDB empcalcAttendDb = new EmpCalcAttendDB();
            try
            {
                // Also stores the FROM, WHERE, ORDER BY and schema SQL in the instance fields as a
                // side effect.
                string filterSql = BuildSql(empId, selectedFields, conditions, sorts, highlevels);
                // Set before the query runs, so a database error in the next line still leaves the
                // stored clauses usable by GetMyEmpCalcAttendDay.
                _isAlreadyRunGetMyEmpCalcAttend = true;
                return empcalcAttendDb.GetEmpCalcByFilterSql(filterSql);

            }
            catch
            {
                // Any exception, for example a non-numeric date part in highlevels, ends here. The
                // query used is whatever _schemaSql the latest BuildSql run that reached its end
                // left behind, which gives a result with no rows.
                return empcalcAttendDb.GetEmpCalcByFilterSql(_schemaSql);
            }
        }
        /// <summary>
        /// 得到员工计算考勤数据的日期列表。须先调用GetMyEmpCalcAttend
        /// </summary>
        public DataTable GetMyEmpCalcAttendDay()
        {
            // Without a prior GetMyEmpCalcAttend call the FROM, WHERE and ORDER BY fields are not
            // yet built, so an empty table with no columns is returned instead.
            if (!_isAlreadyRunGetMyEmpCalcAttend)
            {
                return new DataTable();
            }
            EmpCalcAttendDB empcalcAttendDb = new EmpCalcAttendDB();
            try
            {
                StringBuilder sql = new StringBuilder();
                // Style 120 renders 'yyyy-mm-dd hh:mi:ss'. SQL Server SUBSTRING starting at 0 with
                // length 11 returns the first 10 characters, so each row is just 'yyyy-mm-dd'.
                sql.Append("SELECT\r\nSubString(Convert(nvarchar(30),HR_ATS_EmpCalcAttend.FAttendDay,120),0,11) as FAttendDay\r\n");
                // After BuildSql this text already begins with "FROM " and holds every join,
                // including joins added for reference fields.
                sql.Append(_fromClause);
                sql.Append(_whereClause);
                // Reusing the stored ORDER BY works only while it refers to columns or expressions
                // available in the FROM/joins. Sorting by a select-list alias would not resolve
                // here.
                sql.Append(_orderClause);
                string filterSql = sql.ToString();
                return empcalcAttendDb.GetEmpCalcByFilterSql(filterSql);
            }
            catch
            {
                return empcalcAttendDb.GetEmpCalcByFilterSql(_schemaSql);
            }
        }
        #endregion

        /// <summary>
        /// 创建复选框筛选条件
        /// </summary>
        /// <param name="chkValueArray"></param>
        /// <returns></returns>
        private string BuildChkConditionString(bool[] chkValueArray)
        {
            // Takes exactly six flags, from BuildSql's option string positions 6 to 11. When none
            // is set, "1=1" is returned, so the check-box filter does not restrict rows.
            if (!chkValueArray[0] && !chkValueArray[1] && !chkValueArray[2]
                && !chkValueArray[3] && !chkValueArray[4] && !chkValueArray[5])
            {
                return " 1=1 ";
            }
            StringBuilder sb = new StringBuilder();
            // Each set flag adds one bracketed predicate followed by "or". Unset flags add only
            // spaces. The predicates are ORed, so a row matches if any chosen category applies.
            // Isnull turns missing minute values into 0 so a null does not make the whole sum
            // null.
            sb = chkValueArray[0] ? sb.Append(@"( Isnull(HR_ATS_EmpCalcAttend.FLateMinute1,0) +  
                                                                              Isnull(HR_ATS_EmpCalcAttend.FLateMinute2,0) +  
                                                                              Isnull(HR_ATS_EmpCalcAttend.FLateMinute3,0) +  
                                                                              Isnull(HR_ATS_EmpCalcAttend.FLateMinute4,0) +  
                                                                              Isnull(HR_ATS_EmpCalcAttend.FLateMinute5,0) > 0 ) or ") : sb.Append("  ");
            // Flag 1 selects rows with any early-leave minutes across the five duty periods.
            sb = chkValueArray[1] ? sb.Append(@" ( Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute1,0) +    
	                                                                           Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute2,0) +    
                                                                               Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute3,0) +    
                                                                               Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute4,0) +    
                                                                               Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute5,0) > 0 ) or ") : sb.Append("  ");
            // Flag 2 selects rows with any absent hours across the five periods.
            sb = chkValueArray[2] ? sb.Append(@" (Isnull(HR_ATS_EmpCalcAttend.FAbsentHour1,0) +    
                                                                              Isnull(HR_ATS_EmpCalcAttend.FAbsentHour2,0) +    
                                                                              Isnull(HR_ATS_EmpCalcAttend.FAbsentHour3,0) +    
                                                                              Isnull(HR_ATS_EmpCalcAttend.FAbsentHour4,0) +    
                                                                              Isnull(HR_ATS_EmpCalcAttend.FAbsentHour5,0) > 0 ) or ") : sb.Append(" ");

            // Flag 3 sums only four overtime columns, matching the four FOT fields in the default
            // list.
            sb = chkValueArray[3] ? sb.Append(@" (Isnull(HR_ATS_EmpCalcAttend.FOT1,0) +
                                                                              Isnull(HR_ATS_EmpCalcAttend.FOT2,0) +
                                                                              Isnull(HR_ATS_EmpCalcAttend.FOT3,0) +
                                                                              Isnull(HR_ATS_EmpCalcAttend.FOT4,0) > 0 ) or ") : sb.Append("  ");
            // Flag 4 selects rows that carry any exception type. The appended text has no trailing
            // space, but every following append starts with a space, so the SQL stays separated.
            sb = chkValueArray[4] ? sb.Append(@" ( HR_ATS_EmpCalcAttend.FExcpType is not null ) or") : sb.Append(" ");
            // Flag 5 is the opposite case: no late, early, absent or overtime amount and no
            // exception type. Combined with other flags it still ORs in, so for example flags 0
            // and 5 give late rows plus fully normal rows.
            sb = chkValueArray[5] ? sb.Append(@" ( Isnull(HR_ATS_EmpCalcAttend.FLateMinute1,0) +  Isnull(HR_ATS_EmpCalcAttend.FLateMinute2,0) +  
                                            Isnull(HR_ATS_EmpCalcAttend.FLateMinute3,0) +  Isnull(HR_ATS_EmpCalcAttend.FLateMinute4,0) +  
                                            Isnull(HR_ATS_EmpCalcAttend.FLateMinute5,0) = 0  
                                        And Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute1,0) + Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute2,0) +    
                                            Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute3,0) + Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute4,0) +    
                                            Isnull(HR_ATS_EmpCalcAttend.FEarlyMinute5,0) = 0 
                                        And Isnull(HR_ATS_EmpCalcAttend.FAbsentHour1,0) + Isnull(HR_ATS_EmpCalcAttend.FAbsentHour2,0) +    
                                            Isnull(HR_ATS_EmpCalcAttend.FAbsentHour3,0) + Isnull(HR_ATS_EmpCalcAttend.FAbsentHour4,0) +    
                                            Isnull(HR_ATS_EmpCalcAttend.FAbsentHour5,0) = 0
                                        And Isnull(HR_ATS_EmpCalcAttend.FOT1,0) + Isnull(HR_ATS_EmpCalcAttend.FOT2,0) +
                                            Isnull(HR_ATS_EmpCalcAttend.FOT3,0) + Isnull(HR_ATS_EmpCalcAttend.FOT4,0) = 0 
                                        And HR_ATS_EmpCalcAttend.FExcpType is null ) or ") : sb.Append(" ");
            // Terminates the chain of trailing "or"s with an always-false term, so the OR result
            // depends only on the chosen predicates. For example, only flag 0 set gives "( late
            // sum > 0 ) or ... 1 = 2".
            sb.Append(" 1 = 2 ");
            return sb.ToString();
        }
        #region sql generator

        /// <summary>
        /// DateTime.MinValue means "no bound". With both bounds missing the result is "1 = 1". The
        /// dates are written as 'yyyy-MM-dd' literals, so the time-of-day part of the inputs is
        /// dropped.
        /// </summary>
        private string BuildEmpConditionSql(System.DateTime startDate, System.DateTime endDate)
        {
            StringBuilder sb = new StringBuilder();
            if (startDate != System.DateTime.MinValue)
            {
                sb.Append("HR_ATS_EmpCalcAttend.FAttendDay >=  '" + startDate.ToString("yyyy-MM-dd") + "'");
            }
            if (endDate != System.DateTime.MinValue)
            {
                // Adds AND only when a start bound was written first, so an end-only range yields
                // a single comparison.
                if (sb.Length > 0)
                {
                    sb.Append(" AND ");
                }
                sb.Append("HR_ATS_EmpCalcAttend.FAttendDay <=  '" + endDate.ToString("yyyy-MM-dd") + "'");
            }
            if (sb.Length == 0)
            {
                sb.Append("1 = 1");
            }
            return sb.ToString();
        }

        /// <summary>
        /// An empty condition yields an empty string, which BuildSql treats as "no caller
        /// condition". Otherwise the text is bracketed so any OR inside it cannot escape the AND
        /// terms BuildSql adds after it.
        /// </summary>
        private string BuildWhereSql(string conditions)
        {
            if (conditions.Length == 0) { return ""; }
            StringBuilder sb = new StringBuilder();
            sb.Append(" WHERE (");
            sb.Append(conditions);
            sb.Append(")");
            sb.Append("\n");
            return sb.ToString();
        }

        private string BuildOrderSql(string sorts)
        {

            // The whole sort text is lower-cased first, so the lower-case search strings below
            // match however the caller wrote the column names.
            sorts = sorts.ToLower();
            // Duty and temp time columns are replaced with their 'hh:mi' text: style 108 gives
            // 'hh:mi:ss', and SUBSTRING from 0 with length 6 keeps 5 characters. These columns
            // therefore sort by time of day only, regardless of the date part.
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyfrom1", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyfrom1,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyto1", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyto1,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyfrom2", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyfrom2,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyto2", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyto2,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyfrom3", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyfrom3,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyto3", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyto3,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyfrom4", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyfrom4,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyto4", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyto4,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyfrom5", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyfrom5,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.fdutyto5", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.fdutyto5,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.ftempfrom1", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.ftempfrom1,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.ftempto1", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.ftempto1,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.ftempfrom2", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.ftempfrom2,108),0,6)");
            sorts = sorts.Replace("hr_ats_empcalcattend.ftempto2", "SubString(Convert(nvarchar(30),hr_ats_empcalcattend.ftempto2,108),0,6)");
            StringBuilder sb = new StringBuilder();
            // Checked after the replacements. An empty sort gives "", and BuildSql then
            // substitutes ordering by FAttendDay.
            if (sorts.Length == 0)
            {
                return "";
            }
            sb.Append(" ORDER BY ");
            sb.Append(sorts);
            return sb.ToString();
        }

        private string BuildSql(System.Guid empId, string selectedFields, string conditions, string sorts, string highlevels)
        {
            // highlevels must have at least 12 comma-separated parts: 0-2 start year, month and
            // day; 3-5 end year, month and day; 6-11 the six check-box flags.
            string[] chkArray = highlevels.Split(',');
            // Fewer than 12 parts returns an empty SQL string and leaves all stored clauses as
            // they were.
            if (chkArray.Length <= 11)
            {
                return "";
            }
            System.DateTime startDate = System.DateTime.MinValue, endDate = System.DateTime.MinValue;
            // Only the year part is checked for emptiness. If it is present, the month and day
            // parts are also converted, and a non-numeric or out-of-range part throws, which sends
            // GetMyEmpCalcAttend to its fallback query.
            if (chkArray[0].Length != 0)
            {
                startDate = new DateTime(Convert.ToInt32(chkArray[0]), Convert.ToInt32(chkArray[1]), Convert.ToInt32(chkArray[2]));
            }
            if (chkArray[3].Length != 0)
            {
                endDate = new DateTime(Convert.ToInt32(chkArray[3]), Convert.ToInt32(chkArray[4]), Convert.ToInt32(chkArray[5]));
            }
            // Flags are true only for the exact lower-case text "true". For example
            // ",,,,,,true,false,false,false,false,false" gives no date range and keeps only rows
            // with late minutes.
            bool[] chkValueArray = new bool[] { chkArray[6] == "true", chkArray[7] == "true", chkArray[8] == "true", chkArray[9] == "true", chkArray[10] == "true", chkArray[11] == "true" };

            string chkConditionString = BuildChkConditionString(chkValueArray);
            string empConditionString = this.BuildEmpConditionSql(startDate, endDate);

            // Reset to the bare table name before ParseSelectedFields runs, so only joins added
            // during this call are collected. A second call on the same instance starts clean.
            _fromClause = "HR_ATS_EmpCalcAttend";
            // Must run before the FROM text is assembled below, because it appends reference-field
            // LEFT JOINs to _fromClause.
            string psField = ParseSelectedFields(selectedFields);
            _realSelectedFields = psField;
            string sql1 = "SELECT \r\n" + psField + "\r\n";
            // Fixed join chain. The inner joins keep only rows whose employee has a primary
            // position in a non-deleted position and a roster entry with a shift on the same day,
            // and the left join keeps rows without an edit sheet.
            string sql2 = @"FROM HR_ATS_EmpCalcAttend 
					Left Join HR_ATS_EmpEditAttend ON HR_ATS_EmpCalcAttend.FOffSetID = HR_ATS_EmpEditAttend.FID
					Inner Join HM_Employees ON  HR_ATS_EmpCalcAttend.FEmpID = HM_Employees.EM_ID
					Inner Join HR_ATS_BaseInfo ON HR_ATS_BaseInfo.FEmpID = HR_ATS_EmpCalcAttend.FEmpID
					Inner Join ORG_Position_Employee  on ORG_Position_Employee.EmID = HM_Employees.EM_ID
					Inner Join ORG_Position on ORG_Position_Employee.PositionID = ORG_Position.ID AND ORG_Position_Employee.IsPrimary = '1'
					Inner Join ORG_Unit on ORG_Unit.ID = ORG_Position.UnitID AND ORG_Position.IsDelete = '0' 
					Inner Join HR_ATS_EmpRoster on HR_ATS_EmpCalcAttend.FEmpID = HR_ATS_EmpRoster.FEmpID AND HR_ATS_EmpCalcAttend.FAttendDay = HR_ATS_EmpRoster.FDate 
					Inner Join HR_ATS_ShiftInfo on HR_ATS_EmpRoster.FShiftID = HR_ATS_ShiftInfo.FShiftID";
            string sql2again;
            if (_fromClause.Length == 0)
            {
                sql2again = sql2;
            }
            else
            {
                // Cutting the table-name prefix off _fromClause leaves just the LEFT JOINs added
                // by ParseJoinSql. These are appended after the fixed joins so the reference
                // aliases used in the select list exist.
                sql2again = "FROM HR_ATS_EmpCalcAttend" + @"
					Left Join HR_ATS_EmpEditAttend ON HR_ATS_EmpCalcAttend.FOffSetID = HR_ATS_EmpEditAttend.FID
					Inner Join HM_Employees ON  HR_ATS_EmpCalcAttend.FEmpID = HM_Employees.EM_ID
					Inner Join HR_ATS_BaseInfo ON HR_ATS_BaseInfo.FEmpID = HR_ATS_EmpCalcAttend.FEmpID
                    Inner Join ORG_Position_Employee  on ORG_Position_Employee.EmID = HM_Employees.EM_ID
					Inner Join ORG_Position  on ORG_Position_Employee.PositionID = ORG_Position.ID AND ORG_Position_Employee.IsPrimary = '1'
					Inner Join ORG_Unit  on ORG_Unit.ID = ORG_Position.UnitID AND ORG_Position.IsDelete = '0'
					Inner Join HR_ATS_EmpRoster on HR_ATS_EmpCalcAttend.FEmpID = HR_ATS_EmpRoster.FEmpID AND HR_ATS_EmpCalcAttend.FAttendDay = HR_ATS_EmpRoster.FDate
					Inner Join HR_ATS_ShiftInfo on HR_ATS_EmpRoster.FShiftID = HR_ATS_ShiftInfo.FShiftID" + _fromClause.Substring("HR_ATS_EmpCalcAttend".Length);
                // Copied back so the schema query below carries the same joins as the real query
                // and resolves the same columns.
                sql2 = sql2again;
            }
            // From here on _fromClause holds the full FROM text, which GetMyEmpCalcAttendDay
            // relies on.
            _fromClause = sql2again;


            string whereClause = BuildWhereSql(conditions);
            // Without a caller condition the WHERE keyword is written here. Otherwise the
            // bracketed caller condition comes first. Either way the check-box filter, the date
            // range and the employee id are ANDed in, so rows never leave the given employee.
            if (whereClause.Length == 0)
            {
                StringBuilder sbClause = new StringBuilder();
                sbClause.Append(" WHERE ");
                sbClause.Append("(");
                sbClause.Append(chkConditionString);
                sbClause.Append(")");
                sbClause.Append(" AND ");
                sbClause.Append("(");
                sbClause.Append(empConditionString);
                sbClause.Append(")");
                sbClause.Append(" AND HR_ATS_EmpCalcAttend.FEmpID='" + empId.ToString() + "' ");
                whereClause = sbClause.ToString();
            }
            else
            {
                StringBuilder sbClause = new StringBuilder();
                sbClause.Append(whereClause);
                sbClause.Append(" AND ");
                sbClause.Append("(");
                sbClause.Append(chkConditionString);
                sbClause.Append(")");
                sbClause.Append(" AND ");
                sbClause.Append("(");
                sbClause.Append(empConditionString);
                sbClause.Append(")");
                sbClause.Append(" AND HR_ATS_EmpCalcAttend.FEmpID='" + empId.ToString() + "' ");
                whereClause = sbClause.ToString();
            }
            _whereClause = whereClause;

            // Stored so the day list uses the same ordering as the main query.
            _orderClause = BuildOrderSql(sorts);
            if (_orderClause.Length == 0)
                _orderClause = " Order By HR_ATS_EmpCalcAttend.FAttendDay ";

            StringBuilder sb = new StringBuilder();
            sb.Append(sql1);
            sb.Append(sql2again);
            sb.Append(whereClause);
            sb.Append(_orderClause);

            // "WHERE 1=2" never matches, so this query returns column metadata only. It is built
            // from the same select list and joins as the real query.
            _schemaSql = sql1 + sql2 + " WHERE 1=2";
            return sb.ToString();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// 解析Join关键词
        /// </summary>
        private void ParseJoinSql(string sysTableName, string sysFieldName,
            string refTableName, string refTableNameAs, string refFieldName, string refShowFieldName, string businessTypeId)
        {
            // Adds each reference table at most once per query. The check is a plain substring
            // search for the alias in the FROM text built so far.
            if (_fromClause.IndexOf(refTableNameAs) < 0)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("\r\n");

                // The ON clause joins the base table's field to the referenced table's key under
                // the alias, so each selected reference field can then be read as alias.showField.
                sb.Append(" Left join ");
                sb.Append(refTableName);
                sb.Append(" AS ");
                sb.Append(refTableNameAs);
                sb.Append(" ON ");
                sb.Append(sysTableName);
                sb.Append(".");
                sb.Append(sysFieldName);
                sb.Append("=");
                sb.Append(refTableNameAs);
                sb.Append(".");
                sb.Append(refFieldName);


                _fromClause += sb.ToString();
            }
        }

        /// <summary>
        /// 将选择的字段解析成SQL select-field语法
        /// </summary>
        private string ParseSelectedFields(string selectedFields)
        {
            // An empty field list is replaced by the comma-joined default list. The trailing comma
            // is then trimmed.
            StringBuilder sb = new StringBuilder();
            if (selectedFields.Length == 0)
            {
                foreach (string field in _defaultFields)
                {
                    sb.Append(field);
                    sb.Append(",");
                }
            }

            if (sb.Length > 0)
            {
                selectedFields = sb.Remove(sb.Length - 1, 1).ToString();
            }
            sb = null;

            string sysTableName;
            string sysFieldName;
            string fieldName;
            string refTableName;
            string refTableNameAs;
            string refFieldName;
            string refShowFieldName;
            string businessTypeId;

            // Returns one metadata row per requested pair that exists in the field catalogue, in
            // request order. Pairs not found there are left out of the select list.
            DataTable fields = GetTableFields(selectedFields);

            StringBuilder sb2 = new StringBuilder();
            foreach (DataRow row in fields.Rows)
            {
                sysTableName = row["sys_table_name"].ToString();
                sysFieldName = row["SysName"].ToString();
                // Default select expression is the plain table.field. It is replaced below for
                // reference fields and formatted fields.
                fieldName = sysTableName + "." + sysFieldName;

                string alias = row["Name"].ToString();
                // A reference field is shown through its joined table: with FRefTableName T and
                // FRefTableNameAs A, the join alias is "TA" and the selected column becomes "TA."
                // plus FRefShowFieldName.
                if (row["FRefFieldName"].ToString().Length > 0)
                {
                    //Call ParseJoinSql
                    refTableName = row["FRefTableName"].ToString();
                    refTableNameAs = row["FRefTableName"].ToString() + row["FRefTableNameAs"].ToString();
                    refFieldName = row["FRefFieldName"].ToString();
                    refShowFieldName = row["FRefShowFieldName"].ToString();
                    if (System.DBNull.Value != row["FBusinessTypeID"] && row["FBusinessTypeID"].ToString().Length > 0)
                    {
                        businessTypeId = row["FBusinessTypeID"].ToString();
                    }
                    else
                    {
                        businessTypeId = "";
                    }
                    ParseJoinSql(sysTableName, sysFieldName, refTableName, refTableNameAs, refFieldName, refShowFieldName, businessTypeId);
                    fieldName = refTableNameAs + "." + refShowFieldName;
                }

                // A non-null format number wraps the expression through GetFieldDataFormat.
                // Unknown numbers leave it unchanged.
                if (row["FDataTypeFormat"] != System.DBNull.Value)
                {
                    fieldName = GetFieldDataFormat(Convert.ToInt32(row["FDataTypeFormat"]), fieldName);
                }
                // Every column is aliased with the localized caption from metadata, so result
                // column names follow the UI culture rather than the physical field names.
                sb2.Append(fieldName + " AS '" + alias + "',");
            }
            if (sb2.Length > 0)
                sb2.Remove(sb2.Length - 1, 1);
            return sb2.ToString();
        }

        /// <summary>
        /// Sends one SQL batch that loads the requested pairs into a temp table, reads their
        /// metadata from HRMS_Fields/HRMS_Tables, and drops the temp table. The batch is read with
        /// ReadUncommitted isolation.
        /// </summary>
        private DataTable GetTableFields(string selectedFields)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"
							Create Table #Fields
							(
								FID int,
								FSysTableName varchar(100),
								FFieldName varchar(100)
							)
							");
            int i = 1;
            // Each item must contain a '.', or indexing [1] throws. Anything after a second dot is
            // ignored. Single quotes are doubled before the names are placed in the sp_executesql
            // argument literals.
            foreach (string tableField in selectedFields.Split(','))
            {
                string[] tableFields = tableField.Split('.');
                string tableName = tableFields[0].Replace("'", "''");
                string fieldName = tableFields[1].Replace("'", "''");
                // The running number i becomes FID, which the final ORDER BY uses to return rows
                // in request order.
                sb.AppendFormat(@"
						exec sp_executesql N'Insert Into #Fields Values (@id,@tablename,@fieldname)', 
						N'@id int,@tablename varchar(100),@fieldname varchar(100)',
						@id={2},@tablename={0},@fieldname={1}", "'" + tableName + "'", "'" + fieldName + "'", i);
                i++;
            }
            sb.Append(@"
					create clustered index idx_f on #Fields(FSysTableName,FFieldName)
				");

            string fieldNameOfTabName = "tab.Name";
            string fieldNameOfFieldName = "field.Name";
            string fieldNameOfRefFieldName = "field.FRefShowFieldName";
            string DutyName1String, DutyName2String, DutyName3String;
            // Chooses the localized caption columns and the captions for the three offset-time
            // fields. Unknown cultures fall back to the zh-CHS columns.
            switch (HRResource.GetCultureInfo().Name)
            {
                case "zh-CHS":
                    fieldNameOfTabName = "tab.Name";
                    fieldNameOfFieldName = "field.Name";
                    fieldNameOfRefFieldName = "field.FRefShowFieldName";
                    DutyName1String = "'请假类型1小时数'";
                    DutyName2String = "'请假类型2小时数'";
                    DutyName3String = "'请假类型3小时数'";
                    break;
                case "zh-CHT":
                    fieldNameOfTabName = "tab.Name_CHT";
                    fieldNameOfFieldName = "field.Name_Cht";
                    fieldNameOfRefFieldName = "field.FRefShowFieldName_CHT";
                    DutyName1String = "'請假類型1小時數'";
                    DutyName2String = "'請假類型2小時數'";
                    DutyName3String = "'請假類型3小時數'";
                    break;
                case "en":
                    fieldNameOfTabName = "tab.Name_EN";
                    fieldNameOfFieldName = "field.Name_EN";
                    fieldNameOfRefFieldName = "field.FRefShowFieldName_EN";
                    DutyName1String = "'HolidayType1(H)'";
                    DutyName2String = "'HolidayType2(H)'";
                    DutyName3String = "'HolidayType3(H)'";
                    break;
                default:
                    fieldNameOfTabName = "tab.Name";
                    fieldNameOfFieldName = "field.Name";
                    fieldNameOfRefFieldName = "field.FRefShowFieldName";
                    DutyName1String = "'请假类型1小时数'";
                    DutyName2String = "'请假类型2小时数'";
                    DutyName3String = "'请假类型3小时数'";
                    break;
            }
            // The Name CASE gives FSheetNo the caption stored on a fixed field-catalogue row and
            // gives foffsettime1-3 the leave-hour captions. All other fields use the localized
            // field name.
            sb.AppendFormat(@"
					Declare @SheetNoFieldName varchar(100)
					Select @SheetNoFieldName={0} From hrms_fields field where id='9750D31C-659B-4685-80FB-3B88A8C924C5'
				 SELECT tab.ID as TableID,
					field.ID as FieldID,
					 Name = Case 
								When tab.sys_table_name = 'hr_ats_empeditattend' and field.sys_field_name_ = 'FSheetNo' Then @SheetNoFieldName
								when field.sys_field_name_='foffsettime1' and sys_table_name='hr_ats_empcalcattend' then {1} 
								when field.sys_field_name_='foffsettime2' and sys_table_name='hr_ats_empcalcattend' then {2} 
								when field.sys_field_name_='foffsettime3' and sys_table_name='hr_ats_empcalcattend' then {3} 
								Else {0} 
							END,
					field.sys_field_name_ as SysName,
					TableName = {4},
					tab.sys_table_name,
					field.DataType,
					field.DataLength,
					field.FWeiSu,            
					    field.AllowNull ,
					field.Built_in,
					field.Category,
					field.Sequence_,
					field.Remark,
					field.InputType,
					field.ff7parameter,
					field.RefFieldID,
					field.FRefTableName,
					field.FRefFieldName,
					field.FRefTableNameAS,
					FDataTypeFormat,
					FRefShowFieldName = {5},
					field.FBusinessTypeID,
					FDataTypeFormat                               
				 From HRMS_Fields field 
				     Inner join HRMS_Tables tab on field.TableId = tab.ID  
				     Inner join #Fields on tab.sys_table_name = #Fields.FSysTableName 
						AND field.sys_field_name_ = #Fields.FFieldName
				 ORDER BY #Fields.FID
				", fieldNameOfFieldName, DutyName1String, DutyName2String, DutyName3String, fieldNameOfTabName, fieldNameOfRefFieldName);

            sb.Append(@"
				Drop Table #Fields
				");
            DataTable dt;
            // The result table is returned as filled by RunSelectCommand. Its columns are those
            // named in the final SELECT of the batch.
            DbUtils.RunSelectCommand(sb.ToString(), Isolation.ReadUncommitted, out dt);            //在数据库执行查询语句
            return dt;
        }

        /// <summary>
        /// 解析用户查询界面的输入格式
        /// </summary>
        public static string GetFieldDataFormat(int formatIndex, string field)
        {
            string sql = string.Empty;
            switch (formatIndex)
            {
                case 1:
                    sql = "Convert(nvarchar(30),{0},121)";
                    break;
                case 2:
                    sql = "Convert(nvarchar(30),{0},120)";
                    break;
                case 3:
                    sql = "SubString(Convert(nvarchar(30),{0},120),0,17)";
                    break;
                case 4:
                    sql = "SubString(Convert(nvarchar(30),{0},120),0,11)";
                    break;
                case 5:
                    sql = "Convert(nvarchar(30),{0},108)";
                    break;
                case 6:
                    sql = "SubString(Convert(nvarchar(30),{0},108),0,6)";
                    break;
                default:
                    sql = "{0}";
                    break;
            }
            return string.Format(sql, field);
        }
        #endregion
    }
}
