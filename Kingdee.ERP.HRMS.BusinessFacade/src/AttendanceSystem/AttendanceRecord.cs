/*
 * Reads and maintains attendance records in HM_EM_Attendance_Records by building SQL text and
 * running it through DbInfo, DbUpdate and DbUtils, returning DataTables or applying inserts,
 * updates, audits and deletes. Select lists come from the display-item metadata of
 * AttendanceItemDisplayRecord: the GetFieldNames overloads produce them, and the
 * GetAttendanceRecord and GetNullAttendanceRecord overloads chain through each other, adding where
 * clauses, value rewrites and auditor names. Multi-record auditing runs IsValidToAudit before each
 * AuditingRecord call. Period upkeep uses CreateNullRecordInPeriod, ModifyGeneratedNullRecords and
 * DeleteNullRecords, with CanModifyPeriod reporting whether a period's records are still empty and
 * unaudited. The class has no instance state, and each call creates its own database helper, so
 * calls need no set order.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{

	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.StructOtherSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.PayRollSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.CurrentYearSystem;

	/// <summary>
	/// Summary description for AttendanceRecord.
	/// </summary>
	public class AttendanceRecord
	{
		/// <summary>
		/// Holds no fields; every member builds its own SQL and database helper, so an instance can
		/// be reused or discarded freely.
		/// </summary>
		public AttendanceRecord()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public static System.Guid AttendanceTableID
		{
			get
			{
				// A new Guid is built on each read; CanModifyPeriod passes it to the Table
				// constructor to load the field metadata of the attendance table.
				return new System.Guid("60213196-D56F-45D6-AA1D-74BDD595977F"); 
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="strFields"></param>
		/// <param name="fieldName"></param>
		/// <param name="showFieldName"></param>
		public void GetFieldNames(string strFields,out string fieldName, out string showFieldName,out string dataType,out string width)
		{
			// Fills four parallel pipe-delimited lists used by the six-argument
			// GetAttendanceRecord: a non-empty strFields selects those items through
			// GetAttendanceRecodeItem, otherwise the whole display list is used.
			AttendanceItemDisplayRecord record = new AttendanceItemDisplayRecord();
            DataTable tb;
            if (strFields != null && strFields != string.Empty)
            {
                tb = record.GetAttendanceRecodeItem(strFields);
            }
            else
            {
                tb = record.GetItemDisplayList();
            }
			// Every output starts empty and each kept item prepends a pipe, so lists begin with a
			// separator; e.g. items WorkDay (decimal) and LateDay (int) give fieldName
			// "|WorkDay|LateDay", dataType "|WorkDay=Float|LateDay=Int" and width "|10|10".
			fieldName = "";
			showFieldName = "";
			dataType = "";
			width = "";
			foreach(DataRow row in tb.Rows)
			{
                string sysName = row["sys_field_name_"].ToString();
                // Bookkeeping columns for audit, recorder, period and reference are dropped, so
                // they never appear among the listed items.
                if (sysName != "AuditDate" && sysName != "AuditOperator" && sysName != "AuditStatus" && sysName != "RecorderID" && sysName != "RecorderName" && sysName != "periodID" && sysName != "IsReference")
                {
                    
                    // Only four SQL types are renamed to display types; any other type, such as
                    // nvarchar, passes through in lower case.
                    string  TypeName=row["DataType"].ToString().ToLower ();
                    switch(TypeName)
                    {
                        case "int":
                            TypeName = "Int";
                            break;
                        case "decimal":
                            TypeName = "Float";
                            break;
                        case "bit":
                            TypeName = "CheckBox";
                            break;
                        case "datetime":
                            TypeName = "Date";
                            break;
                    }
                    // All four lists grow in step, so position n in each refers to the same item;
                    // width is a fixed 10 per column.
                    fieldName = fieldName + "|" + sysName;
                    showFieldName = showFieldName + "|" + row["name"].ToString();
                    dataType = dataType + "|" + sysName +"="+ TypeName;
                    width = width + "|10";
                }
			}

		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetFieldNames()
		{
			// Builds a comma-separated select list from every display item in display-list order,
			// with no leading comma; e.g. WorkDay and LateDay give "WorkDay,LateDay".
			AttendanceItemDisplayRecord record = new AttendanceItemDisplayRecord();
			DataTable tb = record.GetItemDisplayList();
			string fieldNames = "";
			for(int i=0; i<tb.Rows.Count; i++)
			{
				string temp = tb.Rows[i]["sys_field_name_"].ToString();
				// The first item is appended without a comma and later ones with one; both
				// branches apply the same CASE rewriting.
				if(fieldNames != "")
				{
					// 添加审核状态的转译
					if(temp == "AuditStatus")
					{
						// AuditStatus is replaced by a CASE expression aliased Audit_Status,
						// turning 1 and 0 into the localized audited and unaudited texts from
						// HRResource.
						temp = "'Audit_Status' = \r\n\t\t\t                        CASE "+temp+"\r\n\t\t\t\t                        WHEN 1 THEN '"+HRResource.GetResource("已审核","009004027524")+"'\r\n\t\t\t\t                        WHEN 0 THEN '"+HRResource.GetResource("未审核","009004027525")+"'\r\n                                        WHEN NULL THEN '"+HRResource.GetResource("未审核","009004027525")+"'\r\n\t\t\t                        END";
					}
					if(temp == "IsReference")
					{
						// IsReference keeps its own name as alias, with 1 and 0 mapped to
						// localized referenced and unreferenced texts.
						temp = "'"+temp+"' = \r\n\t\t\t                        CASE "+temp+"\r\n\t\t\t\t                        WHEN 1 THEN '"+HRResource.GetResource("已引用","009004027526")+"'\r\n\t\t\t\t                        WHEN 0 THEN '"+HRResource.GetResource("未引用","009004027527")+"'\r\n                                        WHEN NULL THEN '"+HRResource.GetResource("未引用","009004027527")+"'\r\n\t\t\t                        END";
					}
					fieldNames = fieldNames + "," + temp;		
				}
				else
				{
					// 添加审核状态的转译
					if(temp == "AuditStatus")
					{
						temp = "'Audit_Status' = \r\n\t\t\t                        CASE "+temp+"\r\n\t\t\t\t                        WHEN 1 THEN '"+HRResource.GetResource("已审核","009004027524")+"'\r\n\t\t\t\t                        WHEN 0 THEN '"+HRResource.GetResource("未审核","009004027525")+"'\r\n                                        WHEN NULL THEN '"+HRResource.GetResource("未审核","009004027525")+"'\r\n\t\t\t                        END";
					}
					if(temp == "IsReference")
					{
						temp = "'"+temp+"' = \r\n\t\t\t                        CASE "+temp+"\r\n\t\t\t\t                        WHEN 1 THEN '"+HRResource.GetResource("已引用","009004027526")+"'\r\n\t\t\t\t                        WHEN 0 THEN '"+HRResource.GetResource("未引用","009004027527")+"'\r\n                                        WHEN NULL THEN '"+HRResource.GetResource("未引用","009004027527")+"'\r\n\t\t\t                        END";
					}
					fieldNames = fieldNames + temp;
				}
			}
			return fieldNames;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public bool ISAudit(System.Guid ID)
		{
			// Reads AuditStatus for the single record with this ID.
			string sqlWhere = " ID='" + ID.ToString() + "' ";
			string sqlCommand = "SELECT AuditStatus FROM HM_EM_Attendance_Records where " + sqlWhere;
			DataTable tableAttendanceRecord;
			DbInfo db = new DbInfo();
			try
			{
				db.RunSelectCommand(sqlCommand, out tableAttendanceRecord);
			}
			catch(Exception)
			{
				// Any database error is rethrown as a plain Exception carrying only this message.
				throw new Exception("ISAudit failed!");
			}
			// The bit value reads back as the string "True", so only an audited record yields
			// true; a missing record yields false.
			if(tableAttendanceRecord.Rows.Count != 0 && tableAttendanceRecord != null && tableAttendanceRecord.Rows[0]["AuditStatus"].ToString() == "True")
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public bool IsReference(System.Guid ID)
		{
			string sqlWhere = " ID='" + ID.ToString() + "' ";
			string sqlCommand = "SELECT IsReference FROM HM_EM_Attendance_Records where " + sqlWhere;
			DataTable tableAttendanceRecord;
			DbInfo db = new DbInfo();
			try
			{
				db.RunSelectCommand(sqlCommand, out tableAttendanceRecord);
			}
			catch(Exception)
			{
				throw new Exception("IsReference failed!");
			}
			// Unlike ISAudit, the comparison is made on the lower-cased text, so "True" and "true"
			// both count.
			if(tableAttendanceRecord.Rows.Count != 0 && tableAttendanceRecord != null && tableAttendanceRecord.Rows[0]["IsReference"].ToString().ToLower() == "true")
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public static string RecordUnit(string fieldName)
		{
			// Maps an attendance item's system name to a bracketed unit suffix for labels: days
			// (天), occurrences (次) for LateDay and LeaveEarlyDay, or hours (小时); e.g. "AbsentDay"
			// gives "(天)". Unknown names, including case variants since the switch is
			// case-sensitive, give an empty string.
			string unit = "";
			switch(fieldName)
			{
				case "PlanAttendanceDays":
					unit = "(天)";
					break;
				case "RealAttendanceDays":
					unit = "(天)";
					break;
				case "WorkDay":
					unit = "(天)";
					break;
				case "NightWorkDay":
					unit = "(天)";
					break;
				case "AbsentDay":
					unit = "(天)";
					break;
				case "LateDay":
					unit = "(次)";
					break;
				case "LeaveEarlyDay":
					unit = "(次)";
					break;
				case "SickLeaveDay":
					unit = "(天)";
					break;
				case "HospitalDay":
					unit = "(天)";
					break;
				case "PrivateLeaveDay":
					unit = "(天)";
					break;
				case "MarryDay":
					unit = "(天)";
					break;
				case "BabyDay":
					unit = "(天)";
					break;
				case "DeathDay":
					unit = "(天)";
					break;
				case "WorkInjuryDay":
					unit = "(天)";
					break;
				case "ChangeHoliday":
					unit = "(天)";
					break;
				case "EveryYearHoliday":
					unit = "(天)";
					break;
				case "ByTurnHoliday":
					unit = "(天)";
					break;
				case "OthersHoliday":
					unit = "(天)";
					break;
				case "EvectionDay":
					unit = "(天)";
					break;
				// OutsideWorkDay is grouped with the hour-based items.
				case "OutsideWorkDay":
					unit = "(小时)";
					break;
				case "NormalAttendanceHours":
					unit = "(小时)";
					break;
				case "CommonOverTimeHours":
					unit = "(小时)";
					break;
				case "LegalOverTimeHours":
					unit = "(小时)";
					break;
				case "HolidayOverTimeHours":
					unit = "(小时)";
					break;
				case "TotalOverTimeHours":
					unit = "(小时)";
					break;
				case "TotalWorkHours":
					unit = "(小时)";
					break;
				default:
					unit = "";
					break;
			}
			return unit;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public DataTable GetAttendanceRecord(System.Guid ID)
		{
			// The where text is built around the GUID and passed to the string overload, which
			// selects every display item.
			string sqlWhere = " ID='" + ID.ToString() + "' ";
			return GetAttendanceRecord(sqlWhere);
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="sqlWhere"></param>
		/// <returns></returns>
		public DataTable GetAttendanceRecord(string sqlWhere)
		{
			DataTable tableAttendanceRecord;
			// The full select list from GetFieldNames() is passed as sql_From to the two-string
			// overload, which also resolves audit operator names.
			string fieldNames = GetFieldNames();
			tableAttendanceRecord = GetAttendanceRecord(fieldNames, sqlWhere);
			return tableAttendanceRecord;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sqlWhere"></param>
		/// <returns></returns>
		public DataTable GetAttendanceRecord(string strFields,string sqlWhere, out string fieldName, out string showFieldName, out string dataType,out string width)
		{
			// The out lists are filled first because fieldName, with pipes turned into commas, is
			// appended straight after EndDate; its leading pipe becomes the comma that separates
			// it.
			GetFieldNames (strFields, out fieldName, out showFieldName, out dataType, out width);
			// Employee and position names come from left joins, so a record whose employee or
			// position row is missing still returns, with null names; AuditStatus is duplicated as
			// AStatus.
			string selectSql = @"select HM_EM_Attendance_Records.ID,HM_EM_Attendance_Records.AuditStatus as AStatus,HM_EM_Attendance_Records.EM_ID,a.name as EmployeeName,b.name as PositionName,HM_EM_Attendance_Records.BeginDate,HM_EM_Attendance_Records.EndDate" + fieldName.Replace("|",",")+@" FROM HM_EM_Attendance_Records 
								left join hm_employees a on HM_EM_Attendance_Records.em_id=a.em_id
								left join org_position b on b.id=HM_EM_Attendance_Records.positionid 
							where " + sqlWhere;
			
			DataTable tableAttendanceRecord;

			// Runs through DbUtils with ReadCommitted isolation rather than through a DbInfo
			// instance like the other readers.
			DbUtils.RunSelectCommand(selectSql,Isolation.ReadCommitted,out tableAttendanceRecord);

			return tableAttendanceRecord;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="ID"></param>
		/// <param name="Value"></param>
		/// <param name="fieldName"></param>
		/// <param name="Operator"></param>
		/// <returns></returns>
		public DataTable GetAttendanceRecord(System.Guid ID, string Value, string fieldName, string Operator)
		{
			// Builds a select list in which chosen items are replaced by computed values; Value,
			// fieldName and Operator are parallel '!'-separated lists, and Value and Operator must
			// split into at least as many parts as fieldName or indexing fails.
			AttendanceItemDisplayRecord record = new AttendanceItemDisplayRecord();
			DataTable tb = record.GetItemDisplayList();
			string fieldNames = "";
			string[] valueArray = Value.Split('!');
			string[] nameArray = fieldName.Split('!');
			string[] operatorArray = Operator.Split('!');
			for(int i=0; i<tb.Rows.Count; i++)
			{
				string temp = tb.Rows[i]["sys_field_name_"].ToString();
				for(int j=0; j<nameArray.Length; j++)
				{
					if(temp == nameArray[j])
					{
						// With "=" the column is replaced by the literal value; e.g. Value "5" and
						// fieldName "WorkDay" give "5 AS WorkDay".
						if(operatorArray[j].ToLower().Trim() == "=")
						{
							temp = valueArray[j] + " AS " + nameArray[j];
						}
						else
						{
							// Any other operator yields a CASE that applies it to the stored
							// value, treating null as 0; e.g. operator "+" and value "2" on
							// LateDay yield 0+2 when LateDay is null and LateDay+2 otherwise,
							// aliased LateDay.
							temp = "'"+nameArray[j]+"' = \r\n\t\t\t                        CASE \r\n\t\t\t\t                        WHEN "+nameArray[j]+" is null THEN 0"+operatorArray[j]+valueArray[j]+"\r\n\t\t\t\t                        WHEN "+nameArray[j]+" is not null THEN "+nameArray[j]+operatorArray[j]+valueArray[j]+"\r\n\t\t\t                        END";
						}
					}
				}
				// Every display item is kept, rewritten or not, so the result has one column per
				// display item, without the audit and reference translations of GetFieldNames().
				if(fieldNames != "")
				{
					fieldNames = fieldNames + "," + temp;
				}
				else
				{
					fieldNames = fieldNames + temp;
				}


			}
			string strFields = fieldNames;
			string sqlWhere = " ID='" + ID.ToString() + "'";

			// Two strings resolve to the sql_From overload, so this also attaches the audit
			// operator name when AuditOperator is among the items.
			return GetAttendanceRecord(strFields, sqlWhere);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="empID"></param>
		/// <returns></returns>
		public DataTable GetNullAttendanceRecord(System.Guid empID,AttBizPeriod period)
		{
			// Qualified with hm_employees because the query is driven from the employee table,
			// where an employee row can appear even without a record.
			string sqlWhere = " hm_employees.EM_ID='" + empID.ToString() + "' ";
			return GetNullAttendanceRecord(sqlWhere,period);
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="sqlWhere"></param>
		/// <returns></returns>
		public DataTable GetNullAttendanceRecord(string sqlWhere,AttBizPeriod period)
		{
			DataTable tableAttendanceRecord;
			// Uses every display item as the select list, as GetAttendanceRecord(string) does, but
			// for the employee-driven query.
			string fieldNames = GetFieldNames();
			tableAttendanceRecord = GetNullAttendanceRecord(fieldNames, sqlWhere,period);
			return tableAttendanceRecord;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="empID"></param>
		/// <param name="Value"></param>
		/// <param name="fieldName"></param>
		/// <param name="Operator"></param>
		/// <returns></returns>
		public DataTable GetNullAttendanceRecord(System.Guid empID,AttBizPeriod period, string Value, string fieldName, string Operator)
		{
			// Applies the same value and operator rewriting as GetAttendanceRecord(Guid, Value,
			// fieldName, Operator), here to the employee-driven query for one employee and period.
			AttendanceItemDisplayRecord record = new AttendanceItemDisplayRecord();
			DataTable tb = record.GetItemDisplayList();
			string fieldNames = "";
			string[] valueArray = Value.Split('!');
			string[] nameArray = fieldName.Split('!');
			string[] operatorArray = Operator.Split('!');
			for(int i=0; i<tb.Rows.Count; i++)
			{
				string temp = tb.Rows[i]["sys_field_name_"].ToString();
				for(int j=0; j<nameArray.Length; j++)
				{
					if(temp == nameArray[j])
					{
						if(operatorArray[j].ToLower().Trim() == "=")
						{
							temp = valueArray[j] + " AS " + nameArray[j];
						}
						else
						{
							temp = "'"+nameArray[j]+"' = \r\n\t\t\t                        CASE \r\n\t\t\t\t                        WHEN "+nameArray[j]+" is null THEN 0"+operatorArray[j]+valueArray[j]+"\r\n\t\t\t\t                        WHEN "+nameArray[j]+" is not null THEN "+nameArray[j]+operatorArray[j]+valueArray[j]+"\r\n\t\t\t                        END";
						}
					}
				}
				if(fieldNames != "")
				{
					fieldNames = fieldNames + "," + temp;
				}
				else
				{
					fieldNames = fieldNames + temp;
				}
			}
			string strFields = fieldNames;
			string sqlWhere = " hm_employees.em_id='" + empID.ToString() + "' ";
			return GetNullAttendanceRecord(strFields, sqlWhere,period);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sqlWhere"></param>
		/// <returns></returns>
		public DataTable GetNullAttendanceRecord(string sql_From,string sqlWhere,AttBizPeriod period)
		{
			DataTable tableAttendanceRecord;
			string sqlCommand;
			string sqlFields="";
			
			// EM_ID is taken from the attendance table, so it is null for employee rows without a
			// matching record.
			if(sql_From!="")
			{
				sqlFields="HM_EM_Attendance_Records.EM_ID As EM_ID,BeginDate,EndDate,"+sql_From;
			}
			else
			{
				sqlFields="HM_EM_Attendance_Records.EM_ID As EM_ID,BeginDate,EndDate";
			}
			if (sqlWhere == "") 
			{
				// The right join keeps every hm_employees row that passes the filter; record
				// columns are filled only where the employee's Status is 1 and the record's
				// BeginDate and EndDate equal the period dates, written in the current culture's
				// short date format.
				sqlCommand ="SELECT "+sqlFields + @" FROM HM_EM_Attendance_Records
                        right join hm_employees  on HM_EM_Attendance_Records.em_id= hm_employees.em_id and HM_Employees.Status = 1
                                                   AND BeginDate ='"+period.FromDate.ToShortDateString()+"' and EndDate='"+period.ToDate.ToShortDateString()+"' order by BeginDate";
			} 
			else 
			{
				// The caller's filter applies to the joined rows, so it may refer to hm_employees
				// columns as well as record columns.
				sqlCommand ="SELECT "+sqlFields + @" FROM HM_EM_Attendance_Records
                        right join hm_employees  on HM_EM_Attendance_Records.em_id= hm_employees.em_id and HM_Employees.Status = 1
                                                    AND BeginDate ='"+period.FromDate.ToShortDateString()+"' and EndDate='"+period.ToDate.ToShortDateString()+@"'		
                         where "+sqlWhere+" order by BeginDate";
			}
			DbInfo db = new DbInfo();
			try
			{
				db.RunSelectCommand(sqlCommand, out tableAttendanceRecord);
			}
			catch(Exception)
			{
				throw new Exception("GetNullAttendanceRecord failed!");
			}
			
			return tableAttendanceRecord;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="RecordIDList"></param>
		/// <returns></returns>
		public DataTable GetAttendanceRecord(string[] RecordIDList)
		{
			// Each ID has single quotes doubled before being wrapped in quotes, giving e.g. " ID
			// in ('a','b' ) " for two IDs.
			string sqlWhere ="";
			if(RecordIDList!=null&&RecordIDList.Length>0)
			{
				sqlWhere = " ID in (";
				for(int i=0;i<RecordIDList.Length;i++)
				{
					if(i==0)
					{
						sqlWhere=sqlWhere+"'"+EscapeSqlLiteral(RecordIDList[i])+"'";
					}
					else
					{
						sqlWhere=sqlWhere+",'"+EscapeSqlLiteral(RecordIDList[i])+"'";
					}
				}
				sqlWhere=sqlWhere+" ) ";
			}
			string sqlCommand = "SELECT * FROM HM_EM_Attendance_Records where " + sqlWhere;
			DataTable tableAttendanceRecord;
			DbInfo db = new DbInfo();
			try
			{
				db.RunSelectCommand(sqlCommand, out tableAttendanceRecord);
			}
			catch(Exception)
			{
				throw new Exception("get recordList failed!");
			}
			// Returns null rather than an empty table when nothing matches, so callers must test
			// for null.
			if(tableAttendanceRecord!=null&&tableAttendanceRecord.Rows.Count>0)
			{
				return tableAttendanceRecord;
			}
			return null;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sqlWhere"></param>
		/// <returns></returns>
		public DataTable GetAttendanceRecord(string sql_From,string sqlWhere)
		{
			// Returns the selected items, plus the auditor's name in place of the AuditOperator ID
			// when that column is present; that case takes two queries.
			DataTable plainRecords, records;
			bool blnOperate = false;
			string sqlCommand;
			string sqlFields="";
			// EM_ID is qualified because the second query joins hm_employees, which has its own
			// em_id.
			if(sql_From!="")
			{
				sqlFields="HM_EM_Attendance_Records.EM_ID As EM_ID,BeginDate,EndDate,"+sql_From;
			}
			else
			{
				sqlFields="HM_EM_Attendance_Records.EM_ID As EM_ID,BeginDate,EndDate";
			}
			
			if (sqlWhere == "") 
			{
				sqlCommand ="SELECT "+sqlFields + " FROM HM_EM_Attendance_Records  order by BeginDate";
			} 
			else 
			{
				sqlCommand ="SELECT "+sqlFields + " FROM HM_EM_Attendance_Records where " + sqlWhere+" order by BeginDate";
			}
			DbInfo db = new DbInfo();
			try
			{
				db.RunSelectCommand(sqlCommand, out plainRecords);
			}
			catch(Exception)
			{
				throw new Exception("GetAttendanceRecord failed!");
			}
			// 将操作员名称一起获取到结果列中
            for (int i = 0; i != plainRecords.Columns.Count; i++)
            {
                // The first result is inspected for an AuditOperator column; when found, the query
                // is rebuilt with a left join on the auditor's employee ID and run again.
                string columnName = plainRecords.Columns[i].ColumnName;
                if (columnName == "AuditOperator")
                {
                    if (sqlWhere == "")
                    {
                        sqlCommand = @"SELECT " + sqlFields + @",hm_employees.name 
									FROM HM_EM_Attendance_Records 
											left join hm_employees  on
												HM_EM_Attendance_Records.AuditOperator=hm_employees.em_id order by BeginDate";
                    }
                    else
                    {
                        sqlCommand = @"SELECT " + sqlFields + @",hm_employees.name 
									FROM HM_EM_Attendance_Records 
											left join hm_employees  on
												HM_EM_Attendance_Records.AuditOperator=hm_employees.em_id where " + sqlWhere + " order by BeginDate";
                    }
                    blnOperate = true;
                    break;
                }
            }
            if (blnOperate)
            {
                    try
                    {
                        db.RunSelectCommand(sqlCommand, out records);
                    }
                    catch (Exception)
                    {
                        throw new Exception("GetAttendanceRecord failed!");
                    }
                    // The raw operator ID is dropped after the second query, so only the name
                    // column from hm_employees.name remains; an unaudited record gets a null name
                    // from the left join.
                    records.Columns.Remove("AuditOperator");

            }
            else
            {
                records = plainRecords;
            }
			return records;
		}
		/// <summary>
		/// 将出勤纪录项目信息表中的数值类型的字段求和
		/// </summary>
		/// <param name="sqlWhere"></param>
		/// <returns></returns>
		public DataTable SumRecord(string sqlWhere)
		{
			// Builds one "sum(column) as column" per display item whose DataType is among the
			// listed numeric types, compared case-sensitively; e.g. decimal WorkDay and int
			// LateDay give "sum(WorkDay) as WorkDay,sum(LateDay) as LateDay".
			AttendanceItemDisplayRecord record = new AttendanceItemDisplayRecord();
			DataTable tb = record.GetItemDisplayList();
			string fieldNames = "";
			for(int i=0; i<tb.Rows.Count; i++)
			{
				string type = tb.Rows[i]["DataType"].ToString();
				string temp = tb.Rows[i]["sys_field_name_"].ToString();
                if (type == "decimal" || type == "tinyint" || type == "float" || type == "int" || type == "real" || type == "numeric")
				{
					if(fieldNames != "")
					{
                        fieldNames = fieldNames + ",sum(" + temp + ") as " + temp;
					}
					else
					{
                        fieldNames = fieldNames + "sum(" + temp + ") as " + temp;
					}
				}
			}
			string strFields = "";
			strFields = fieldNames;
			string sqlCommand;
			if (sqlWhere == "") 
			{
				// With no grouping, the result is a single row of totals over all matching
				// records.
				sqlCommand = "SELECT " + strFields + " FROM HM_EM_Attendance_Records " ;
			} 
			else 
			{
				sqlCommand = "SELECT " + strFields + " FROM HM_EM_Attendance_Records where " + sqlWhere;
			}
			DataTable tableAttendanceRecord;
			DbInfo db = new DbInfo();
			try
			{
				db.RunSelectCommand(sqlCommand, out tableAttendanceRecord);
			}
			catch(Exception)
			{
				throw new Exception("SumRecord failed!");
			}
			return tableAttendanceRecord;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="updateSet"></param>
		/// <param name="ID"></param>
		public void UpdateAttendanceRecord(string updateSet, System.Guid ID)
		{
			// The GUID is turned into a where clause and the string overload does the work.
			string updateWhere = " ID='" + ID.ToString() + "'";
			UpdateAttendanceRecord(updateSet, updateWhere);

		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="updateSet"></param>
		/// <param name="updateWhere"></param>
		public void UpdateAttendanceRecord(string updateSet, string updateWhere)
		{
			// updateSet is raw SQL assignments such as "WorkDay=21,LateDay=2" and is inserted
			// unchanged.
			string updateCommand = @"UPDATE HM_EM_Attendance_Records 
						SET " + updateSet + " WHERE " + updateWhere;
			DbUpdate db = new DbUpdate();
			try
			{
				db.RunCommand(updateCommand);
			}
			catch(Exception)
			{
				throw new Exception("Update AttendanceRecord failed!");
			}
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DataTable GetNotAuditingRecord(string sqlCode)
		{
			DataTable tb = null;
			// Selects unaudited records whose employee has Status 1 and holds a non-deleted
			// position in a unit with StatusID 1 in one fixed framework; sqlCode is appended
			// inside that subquery, so it must begin with a connector such as " AND ".
			string sqlCommand = @"SELECT * FROM HM_EM_Attendance_Records WHERE AuditStatus = '0' AND EM_ID  In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'"+sqlCode+")";
			DbInfo db = new DbInfo();
			try
			{
				db.RunSelectCommand(sqlCommand, out tb);
			}
			catch(Exception)
			{
				throw new Exception("GetNotAuditingRecord failed!");
			}
			return tb;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DataTable GetNotAuditingRecordFormMail(string sqlCode)
		{
			DataTable tb = null;
			// Extends the same filter with the employee's name and e-mail, the primary position
			// and its unit for each record; a record whose employee has no primary position is
			// left out by the inner joins.
			string sqlCommand = @"SELECT HM_EM_Attendance_Records.* ,A.Name as EmployeeName ,B.Name as PositionName ,d.Name as OrgUniteName,A.EMail ,HM_EM_Attendance_Records.BeginDate,HM_EM_Attendance_Records.EndDate FROM HM_EM_Attendance_Records,HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D WHERE AuditStatus = '0'and A.EM_ID = C.EmID AND C.PositionID = B.ID and HM_EM_Attendance_Records.EM_ID = A.EM_ID   and B.UnitID = D.ID and c.IsPrimary=1 AND  HM_EM_Attendance_Records.EM_ID  In (Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'"+sqlCode+")";
			DbInfo db = new DbInfo();
			// Unlike the other readers, database errors propagate as raised, without being
			// wrapped.
			db.RunSelectCommand(sqlCommand, out tb);
            return tb;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="recordID"></param>
		/// <param name="auditOperator"></param>
		public void AuditingRecord(System.Guid recordID, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User auditOperator)
		{
			// The record is marked audited with the user's owner ID as auditor; the audit time is
			// a positional parameter bound to DateTime.Now, so it comes from the application's
			// clock.
			string sqlCode="UPDATE HM_EM_Attendance_Records SET AuditStatus = '1',auditOperator = '" + auditOperator.Owner.ID.ToString() + "', AuditDate = ? WHERE id='" + recordID.ToString() + "'";

			try
			{
                DbUtils.RunCommand(sqlCode, DbUtils.MakeDateTimeInParam("AuditDate", DateTime.Now));
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}


        /// <summary>
        /// 
        /// </summary>
        /// <param name="recordID"></param>
        /// <param name="auditOperator"></param>
        public void AntiAuditingRecord(System.Guid recordID, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User auditOperator)
        {
            // Reverts a record to unaudited and clears auditor and audit date; auditOperator is
            // not read.
            string sqlCode = "UPDATE HM_EM_Attendance_Records SET AuditStatus = '0',auditOperator = null, AuditDate = null WHERE id='" + recordID.ToString() + "'";
            
            DbUpdate dbUpdate = new DbUpdate();

            try
            {
                dbUpdate.RunCommand(sqlCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="recordID"></param>
        public void DeleteAttendanceRecord(System.Guid recordID)
        {
            // Deletes one record by ID with no check of its audit or reference state.
            string sqlCode = "Delete From HM_EM_Attendance_Records WHERE id='" + recordID.ToString() + "'";

            DbUpdate dbUpdate = new DbUpdate();

            try
            {
                dbUpdate.RunCommand(sqlCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="recordIDs"></param>
		/// <param name="auditOperator"></param>
		public void AuditingRecords(string recordIDs, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User auditOperator)
		{
			// recordIDs goes straight into the IN list, so it must already be a comma-separated
			// list of quoted IDs; only records still at AuditStatus 0 change, so earlier auditors
			// and dates stay.
			string sqlCode="UPDATE HM_EM_Attendance_Records SET AuditStatus = '1',auditOperator = '" +
				auditOperator.Owner.ID.ToString() +@"', AuditDate = ? WHERE AuditStatus = 0 And id in ("+recordIDs+")";
			try
			{
                DbUtils.RunCommand(sqlCode, DbUtils.MakeDateTimeInParam("AuditDate", DateTime.Now));
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        // 多选审核
        public bool IsValidToAudit(System.Guid recordID)
        { 
            // Counts audited records of the same employee whose range overlaps this one: either
            // endpoint of this record lies inside the audited range, or the audited range starts
            // inside this record. E.g. for this record 1–31 Mar, an audited record 15 Mar–15 Apr
            // matches because 31 Mar lies inside it.
            string sqlCode=@"
				SELECT count(*)
				FROM HM_EM_Attendance_Records INNER JOIN
					HM_EM_Attendance_Records Audited ON 
					HM_EM_Attendance_Records.EM_ID = Audited.EM_ID
				WHERE ((HM_EM_Attendance_Records.BeginDate BETWEEN Audited.BeginDate AND Audited.EndDate) 
					OR      
					(HM_EM_Attendance_Records.EndDate BETWEEN Audited.BeginDate AND Audited.EndDate)
					OR
					(Audited.BeginDate BETWEEN HM_EM_Attendance_Records.BeginDate AND HM_EM_Attendance_Records.EndDate)) 
					and (Audited.AuditStatus = 1)
					and (HM_EM_Attendance_Records.ID = ?)
					and (Audited.ID != ?)	
			";

            // The two ? markers take the two arguments in order, both this ID: the first selects
            // the record and the second excludes it from the audited side, so it never conflicts
            // with itself; true means no overlap.
            int retVal=(int)DbHelper.ExecuteScalar(DbUtils.ConnectionString, CommandType.Text, sqlCode,
                                                DbUtils.MakeGuidInParam("@ID", recordID),
                                                DbUtils.MakeGuidInParam("@ID", recordID) );

           return retVal<=0;
        }

        public void AuditingMutliRecords(Guid[] recordIDs, Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User auditOperator)
        {
            // A null array does nothing; each ID is checked and audited on its own, so valid
            // records stay audited even when others are rejected.
            if (recordIDs != null)
            {
                string sPrompt=string.Empty;
                
                
                foreach (Guid id in recordIDs)
                {
                    if (IsValidToAudit(id))
                        AuditingRecord(id, auditOperator);
                    else
                        sPrompt += MakeMessage(id);
                }

                // Rejected IDs are collected as "id1,id2," and raised together as one
                // ApplicationException after the loop.
                if (sPrompt.Length > 0)
                {
                    throw new ApplicationException(sPrompt);
                }
            }
        }

        private string MakeMessage(Guid guid)
        {
           // Formats a rejected record ID with a trailing comma for the combined message.
           return string.Format("{0},", guid.ToString());
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="auditOperator"></param>
		public void AuditingAllRecords(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User auditOperator)
		{
			// Audits every unaudited record in the table at once, with no overlap check and no
			// filter.
			string sqlCode="UPDATE HM_EM_Attendance_Records SET AuditStatus = '1',auditOperator = '" +
				auditOperator.Owner.ID.ToString() +@"', AuditDate = ? WHERE AuditStatus='0'";
			try
			{
                DbUtils.RunCommand(sqlCode, DbUtils.MakeDateTimeInParam("AuditDate", DateTime.Now));
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public DataRow FindRecord(System.Guid guid)
		{
			DataTable tb;
			// Returns the first matching row, or null when the ID is not found; database errors
			// surface as a generic exception.
			string sqlCommand = "SELECT * FROM HM_EM_Attendance_Records WHERE ID = '"
				+guid.ToString()+"'";
			DbInfo db = new DbInfo();
			try
			{
				db.RunSelectCommand(sqlCommand, out tb);
			}
			catch(Exception)
			{
				throw new Exception("ExistRecord failed!");
			}
			if (tb.Rows.Count > 0)
			{
				return tb.Rows[0];
			}
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="emp"></param>
		/// <param name="user"></param>
		/// <param name="insertField"></param>
		/// <param name="insertValue"></param>
		/// <param name="periodID"></param>
		/// <param name="beginDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		public System.Guid CreateRecord(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp, User user,
			string insertField, string insertValue, string periodID, string beginDate, string endDate)
		{
			string insertCommand;
			// The new ID is generated here so it can be returned without reading it back.
			System.Guid newID = System.Guid.NewGuid();
			insertCommand = @"INSERT INTO HM_EM_Attendance_Records
                    (ID,EM_ID,PositionID,UnitID,BeginDate,EndDate,PeriodID,AuditStatus,IsReference,RecorderID,RecorderName";
			
			// insertField and insertValue are raw comma lists appended after the fixed columns and
			// values, so they must match in count and order; e.g. "WorkDay,LateDay" with "21,2".
			if (insertField!="") 
			{
				insertCommand=insertCommand+ "," + insertField;
			}
			// Position and unit come from the employee's primary position, which must be set;
			// AuditStatus and IsReference start at 0, and the recorder is the user's owner.
			insertCommand= insertCommand+@")  VALUES('"
				+newID.ToString() + @"','"
				+emp.ID.ToString() + @"','"
				+emp.PrimaryPosition.ID.ToString() + @"','"
				+emp.PrimaryPosition.OrganizationalUnit.ID.ToString() + @"','"
				+EscapeSqlLiteral(beginDate) + @"','"
				+EscapeSqlLiteral(endDate) + @"','"
				+EscapeSqlLiteral(periodID) + @"',
                0,
                0,'"+user.Owner.ID+@"','"+EscapeSqlLiteral(user.Owner.Name)+@"'";

			if (insertValue != "") 
			{
				insertCommand = insertCommand +  ","+insertValue;
			}
			insertCommand = insertCommand+")";
			DbUtils.RunCommand(insertCommand);
			return newID;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="periodID"></param>
		/// <param name="beginDate"></param>
		/// <param name="endDate"></param>
		public void CreateNullRecordInPeriod(System.Guid periodID,System.DateTime beginDate,System.DateTime endDate)
		{
			// Gives each active employee's primary position an empty, unaudited record for the
			// period unless an overlapping record already exists for the same employee, position
			// and unit.
			DataTable primaryPositions, existingRecords;
			string sqlCommand;

			sqlCommand = @"SELECT DISTINCT HM_Employees.EM_ID AS EM_ID, 
						ORG_Position.ID AS PositionID, ORG_Unit.ID AS UnitID       
					FROM HM_Employees INNER JOIN
						ORG_Position_Employee ON 
						HM_Employees.EM_ID = ORG_Position_Employee.EmID INNER JOIN
						ORG_Position ON 
						ORG_Position_Employee.PositionID = ORG_Position.ID INNER JOIN
						ORG_Unit ON ORG_Position.UnitID = ORG_Unit.ID
					WHERE (HM_Employees.Status = '1') AND 
						(ORG_Position_Employee.IsPrimary = '1')";

			DbUtils.RunSelectCommand(sqlCommand, out primaryPositions);

			// Records overlap the period unless they end before it starts or start after it ends;
			// e.g. for 1–31 Jan a record 25 Dec–5 Jan counts and one 1–20 Dec does not.
			sqlCommand = @"SELECT DISTINCT EM_ID, UnitID, PositionID
					   FROM HM_EM_Attendance_Records
					WHERE not(EndDate < '"+beginDate.ToShortDateString()+@"' OR BeginDate > '"+endDate.ToShortDateString()+@"')";

			DbUtils.RunSelectCommand(sqlCommand, out existingRecords);

			foreach (DataRow positionRow in primaryPositions.Rows) 
			{
				// isFind stays true when no existing record matches, and only then is a record
				// inserted; an employee whose record is under another position or unit still gets
				// a new one.
				bool isFind = true;
				foreach (DataRow recordRow in existingRecords.Rows) 
				{
					if ( (positionRow["EM_ID"].ToString() == recordRow["EM_ID"].ToString()) && 
						(positionRow["PositionID"].ToString() == recordRow["PositionID"].ToString()) && 
						(positionRow["UnitID"].ToString() == recordRow["UnitID"].ToString()) ) 
					{
						isFind = false;
						break;
					}
				}
				if (isFind) 
				{
					// IDs are generated by the database, and only the keys, period, dates and
					// AuditStatus '0' are written, leaving every attendance item null.
					sqlCommand="INSERT INTO HM_EM_Attendance_Records(ID,EM_ID,PositionID,UnitID,PeriodID,BeginDate,EndDate,AuditStatus)  "+
						"VALUES(newid(),'"+positionRow["EM_ID"].ToString()+"','"+positionRow["PositionID"].ToString()+"','"+positionRow["UnitID"].ToString()+
						"','" +periodID.ToString()+ "','" +beginDate.ToShortDateString()+ "','" +endDate.ToShortDateString()+ "','0')";
					DbUtils.RunCommand(sqlCommand);
				}			
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="periodID"></param>
		/// <param name="beginDate"></param>
		/// <param name="endDate"></param>
		public void ModifyGeneratedNullRecords(System.Guid periodID,System.DateTime beginDate,System.DateTime endDate)
		{
			string sqlCommand;
			// Moves every record of the period to the new dates, whether it is empty or already
			// filled.
			sqlCommand="UPDATE HM_EM_Attendance_Records SET beginDate='"+beginDate.ToShortDateString()+
				"', endDate='"+endDate.ToShortDateString()+"' WHERE periodID='"+periodID.ToString()+"'";
			DbUtils.RunCommand(sqlCommand);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="periodID"></param>
		public void DeleteNullRecords(System.Guid periodID)
		{
			// Removes every record of the period, filled or not; CanModifyPeriod reports whether
			// any of them holds data or is audited.
			string sqlCommand="DELETE HM_EM_Attendance_Records WHERE periodID='"+periodID.ToString()+"'";
			DbUtils.RunCommand(sqlCommand);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="bizPeriodTypeID"></param> 
		/// <param name="fromDate"></param>
		public void DeleteNullRecords(System.Guid bizPeriodTypeID,System.DateTime fromDate) 
		{
            // Removes records of every period of this type that starts on or after fromDate; the
            // two ? markers take the arguments in order.
            string sqlCommand=@"DELETE HM_EM_Attendance_Records    
							WHERE periodID in  
							( SELECT ID FROM HM_EM_Attendance_BizPeriod  
							WHERE BizPeriodTypeID =? AND FromDate >=? )
							 ";

            DbUtils.RunCommand(sqlCommand, DbUtils.MakeGuidInParam("BizPeriodTypeID", bizPeriodTypeID),
                                        DbUtils.MakeDateTimeInParam("FromDate", fromDate));
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="periodID"></param>
		/// <returns></returns>
		public bool CanModifyPeriod(System.Guid periodID)
		{
			
			// The attendance table's field metadata, loaded by AttendanceTableID, lists the
			// columns checked for data.
			Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table table = new Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table(AttendanceRecord.AttendanceTableID);

			TableFieldCollection fieldCollection = table.Fields;
			// Builds e.g. "... WHERE periodID ='p' AND (AuditStatus=1 OR (WorkDay is not null OR
			// LateDay is not null))"; each field but the last is followed by OR, and the last
			// closes the inner group.
			string sqlCommand="SELECT count(*) FROM HM_EM_Attendance_Records WHERE periodID ='" +
				periodID.ToString()+ "' AND (AuditStatus=1  OR (";
			for (int i = 0; i < fieldCollection.Count; i++) 
			{
				TableField field = fieldCollection[i];
				if (i != (fieldCollection.Count - 1) ) 
				{
					sqlCommand = sqlCommand + field.SysName + " is not null OR ";
				}
				else 
				{
					sqlCommand = sqlCommand + field.SysName + " is not null)";
				}
			}
			sqlCommand = sqlCommand + ")";
            int recordCount=(int)DbUtils.RunScalarCommand(sqlCommand);
			// A single audited or non-empty record in the period makes it unmodifiable.
			if (recordCount > 0) 
			{
				return false;
			}
			return true;
		}

/// <summary>
/// 
/// </summary>
/// <param name="Date"></param>
/// <param name="empid"></param>
/// <returns></returns>
        public static string DateInOtherAttendanceRecord(string Date, string empid)
        {
            // Lists this employee's records whose range includes Date, one "begin -- end " line
            // each, for a message; an empty string means none.
            string sqlCommand,adMessage="";
            DataTable tb;
            sqlCommand=@"Select * From HM_EM_Attendance_Records
							Where (BeginDate <='" + EscapeSqlLiteral(Date) + @"' and EndDate >= '" + EscapeSqlLiteral(Date) + @"')
                                AND EM_ID ='"+EscapeSqlLiteral(empid)+@"'";

            DbUtils.RunSelectCommand(sqlCommand, out tb);
            if (tb.Rows.Count > 0)
            {
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // Dates read back are reparsed and shown in the current culture's short date
                    // format.
                    adMessage = adMessage + DateTime.Parse(tb.Rows[i]["BeginDate"].ToString()).ToShortDateString() + " -- " +
                                DateTime.Parse(tb.Rows[i]["EndDate"].ToString()).ToShortDateString() + " " + "\r\n";
                }
                return adMessage;
            }
            return string.Empty;

        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="empid"></param>
        /// <returns></returns>
        public static string PeriodInOtherAttendanceRecord(string BeginDate, string EndDate, string empid)
        {
            string sqlCommand,adMessage="";
            DataTable tb;
            // Finds records lying strictly inside the given range, starting after BeginDate and
            // ending before EndDate; e.g. range 1–31 Mar matches a record 5–10 Mar but not one
            // 1–10 Mar, which DateInOtherAttendanceRecord finds through its endpoint.
            sqlCommand=@"Select * From HM_EM_Attendance_Records
							Where ('" + EscapeSqlLiteral(BeginDate) + @"' < BeginDate and EndDate < '" + EscapeSqlLiteral(EndDate) + @"')
                                AND EM_ID ='" + EscapeSqlLiteral(empid) + @"'";

            DbUtils.RunSelectCommand(sqlCommand, out tb);
            if (tb.Rows.Count > 0)
            {
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    adMessage = adMessage + DateTime.Parse(tb.Rows[i]["BeginDate"].ToString()).ToShortDateString() + " -- " +
                                DateTime.Parse(tb.Rows[i]["EndDate"].ToString()).ToShortDateString() + " " + "\r\n";
                }
                return adMessage;
            }
            return string.Empty;
    
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Date"></param>
        /// <param name="empid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string DateInOtherAttendanceRecord(string Date, string empid, string id)
        {
            string sqlCommand, adMessage = "";
            DataTable tb;
            // Same check as the two-argument overload, but skips record id so a record being
            // edited does not match itself.
            sqlCommand = @"Select * From HM_EM_Attendance_Records
							Where (BeginDate <='" + EscapeSqlLiteral(Date) + @"' and EndDate >= '" + EscapeSqlLiteral(Date) + @"') 
                                AND EM_ID ='" + EscapeSqlLiteral(empid) + @"'
                                AND ID <> '" + EscapeSqlLiteral(id) + @"'";

            DbUtils.RunSelectCommand(sqlCommand, out tb);
            if (tb.Rows.Count > 0)
            {
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    adMessage = adMessage + DateTime.Parse(tb.Rows[i]["BeginDate"].ToString()).ToShortDateString() + " -- " +
                                DateTime.Parse(tb.Rows[i]["EndDate"].ToString()).ToShortDateString() + " " + "\r\n";
                }
                return adMessage;
            }
            return string.Empty;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="empid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string PeriodInOtherAttendanceRecord(string BeginDate, string EndDate, string empid, string id)
        {
            string sqlCommand,adMessage="";
            DataTable tb;
            // Same strict-inside check as above, also skipping the record being edited.
            sqlCommand=@"Select * From HM_EM_Attendance_Records
							Where ('" + EscapeSqlLiteral(BeginDate) + @"' < BeginDate and EndDate < '" + EscapeSqlLiteral(EndDate) + @"')
                                AND EM_ID ='" + EscapeSqlLiteral(empid) + @"'
                                AND ID <> '" + EscapeSqlLiteral(id) + @"'";

            DbUtils.RunSelectCommand(sqlCommand, out tb);
            if (tb.Rows.Count > 0)
            {
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    adMessage = adMessage + DateTime.Parse(tb.Rows[i]["BeginDate"].ToString()).ToShortDateString() + " -- " +
                                DateTime.Parse(tb.Rows[i]["EndDate"].ToString()).ToShortDateString() + " " + "\r\n";
                }
                return adMessage;
            }
            return string.Empty;
    
        }

        /// <summary>
        /// 根据考勤记录的ID取得对应的人员ID 
        /// </summary>
        /// <param name="recordIds"></param>
        /// <returns></returns>
        public static string GetEmIdsByRecordIds(string recordIds)
        {
            // Quotes are doubled, then each comma becomes closing quote, comma and opening quote;
            // e.g. "a,b" becomes "'a','b'". Spaces after commas stay inside the literals.
            string recordids = EscapeSqlLiteral(recordIds).Replace(",", "','");
            recordids = "'" + recordids + "'";
            string sqlCmd = string.Format("select EM_ID from HM_EM_Attendance_Records where id in ({0})",recordids);
            DataTable dt;
            DbUtils.RunSelectCommand(sqlCmd,out dt);
            string em_ids = "";
            // Returns the employees as a comma list in query order, one per record, so an employee
            // with several records repeats; an empty string when none match.
            if(dt.Rows.Count>0)
            {
                foreach(DataRow row in dt.Rows)
                {
                    if(em_ids.Length>0)
                    {
                        em_ids = em_ids + "," + row["EM_ID"].ToString();
                    }
                    else
                    {
                        em_ids = row["EM_ID"].ToString();
                    }
                }
            }
            return em_ids;
        }
        /// <summary>
        /// 获取提交在选择记录中未审核的人名称列表
        /// </summary>
        /// <param name="recordIds"></param>
        /// <returns></returns>
        public static DataTable GetAttendanceRecordSelected(string recordIds)
        {
            // Quotes the comma list the same way as GetEmIdsByRecordIds.
            string recordids = EscapeSqlLiteral(recordIds).Replace(",", "','");
            recordids = "'" + recordids + "'";
            // Returns name, audit status and employee ID per selected record; the inner join drops
            // records whose employee row is missing.
            string sqlCmd = @"
							select b.Name,a.AuditStatus,a.em_id
							from HM_EM_Attendance_Records a
							inner join HM_Employees b on b.em_id = a.em_id
							where a.id in ({0})
						";
            sqlCmd = string.Format(sqlCmd,recordids);
            DataTable dt;
            DbUtils.RunSelectCommand(sqlCmd, out dt);
            return dt;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted SQL literal; null passes
            // through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string ToGuidLiteralList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "'" + new System.Guid(parts[i].Trim().Trim('\'').Trim()).ToString() + "'";
            }
            return string.Join(",", parts);
        }
	}
}
