/*
 * Imports attendance rows from an uploaded table. LoadFromSource fills each target row from the
 * employee record and the XML field mapping, then checks it with CheckToSave. Rows that pass go
 * into DescDable; the rest go into NotValidToSave with a reason. Depending on the same-record
 * mode, CheckToSave may delete a matching stored record at once and return it so its numbers are
 * added in. SaveToDB writes DescDable afterwards and needs LoadFromSource to have run first, since
 * that call creates the target table.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Web.UI;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Triplet = System.Web.UI.Triplet;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
	public class DataLoader
	{
		#region Constructor

		/// <summary>
		/// 构造函数，根据源数据，目标数据，安照一定的映射规则，构造数据加载器
		/// </summary>
		/// <param name="source">元数据</param>
		/// <param name="mapping">目标表字段到元表字段的映射</param>
        public DataLoader(DataTable source, XmlElement mapping, string emCode, string periodID)
		{
			m_notValidToSave = new ArrayList();
			m_source = source;
			m_mapping = mapping;
            m_emCode = emCode;
            m_periodID = periodID;
            period = new AttBizPeriod(new Guid(m_periodID));
		}

		#endregion

		#region proptiers

		/// <summary>
		/// Each entry is a Triplet of the reported row number, the source row and the reason text.
		/// </summary>
		public ArrayList NotValidToSave
		{
			get
			{
				return m_notValidToSave;
			}
		}

		public DataTable DescDable
		{
			get
			{
				return m_dest;
			}
		}

		#endregion

		#region Methods
 
		/// <summary>
		/// 把赋值过的m_dest中的数据存储到数据库中
		/// </summary>
		public void SaveToDB()
		{
			Guid tableid = new Guid("60213196-D56F-45D6-AA1D-74BDD595977F");	//#EMPLOYEE#	员工（hm_employees)
			Table employeeTable = new Table(tableid);
			employeeTable.Update(m_dest);
		}

		/// <param name="uploadFile">导入数据文件</param>	
		/// <param name="periodID">考勤期间</param>
		/// <param name="emp">导入操作人</param>
		public void LoadFromSource(string[] rangeCodes, DataTable uploadFile, Guid periodID, Employee emp, string sameRecordHandleMode)
		{
			//#EMPLOYEE#	员工（hm_employees)
			Guid tableid = new Guid("60213196-D56F-45D6-AA1D-74BDD595977F");
			Table employeeTable = new Table(tableid);
			TableFieldCollection fields = employeeTable.Fields;
			// Replaced on every call, so DescDable and SaveToDB see only the rows added by the
			// latest load.
			m_dest = employeeTable.SchemaData;
			XmlNodeList mappings = m_mapping.SelectNodes("./mapping");

            // 找开始日期和截至日期

            ArrayList dateArray = new ArrayList();
            foreach (XmlElement mapping in mappings)
            {
                // These two fixed destid values mark the begin and end date fields. Their sourceid
                // values become the source column names CheckToSave reads the dates from.
                if (mapping.Attributes["destid"].Value.ToUpper() == "3A354BD0-3062-4967-8383-7FEB1D3E6E39")
                {
                    startDate = mapping.Attributes["sourceid"].Value;
                    dateArray.Add(startDate);
                }

                if (mapping.Attributes["destid"].Value.ToUpper() == "57408AC3-C9B8-4558-A83B-7AF2E58BFAEE")
                {
                    stopDate = mapping.Attributes["sourceid"].Value;
                    dateArray.Add(stopDate);
                }
            }

            // Exactly two matches in total are required, otherwise the import stops before any row
            // is read.
            if (dateArray.Count != 2)
                throw new Exception(HRResource.GetResource("必须指定开始时间和截止时间！", "009004027533"));

			string message;
			// count is raised before each row is handled, so the first source row is reported as
			// row 2.
			int count = 1;
			foreach(DataRow row in m_source.Rows)
			{
				count++;
				DataRow newRow = m_dest.NewRow();
				try
				{
					object code = row[m_emCode];

                    #region Check
                    // GetCode2EmID stays null when hm_employees has no rows; ContainsKey then
                    // throws and the catch below logs the row.
                    if (GetCode2EmID().ContainsKey(code))
                    {
                        Guid emid = (Guid)GetCode2EmID()[code];
                        if (emid != Guid.Empty)
                        {
                            DataRow oldRow;
                            // CheckToSave may delete the existing record for the same employee and
                            // dates before this row is added.
                            // 先填入本行数据：格式错误的行在删除原记录之前就被拒绝，原记录不丢。
                            PutEmployeeData(newRow, emid);
                            PutData(newRow, row, mappings, fields);
                            if (CheckToSave(row, rangeCodes, out message, sameRecordHandleMode, out oldRow))
                            {
                                // PeriodID comes from this method's argument, not from the period
                                // id given to the constructor.
                                newRow["PeriodID"] = periodID;
                                newRow["RecorderID"] = emp.ID;
                                newRow["RecorderName"] = emp.Name;
                                // oldRow is set only in addin mode when a record with the same
                                // employee and dates existed; that record is already deleted, so
                                // its numbers are carried into this row.
                                if (oldRow != null)
                                {
                                    foreach (DataColumn col in oldRow.Table.Columns)
                                    {
                                        // Numeric columns are summed as decimals: new 3.5 plus old
                                        // 2 gives 5.5, and a null new value counts as 0.
                                        if (col.DataType == typeof(Decimal) || col.DataType == typeof(int) || col.DataType == typeof(short) || col.DataType == typeof(double) || col.DataType == typeof(float))
                                        {
                                            if (!Convert.IsDBNull(oldRow[col.ColumnName]))
                                            {
                                                if (!Convert.IsDBNull(newRow[col.ColumnName]))
                                                {
                                                    newRow[col.ColumnName] = Convert.ToDecimal(newRow[col.ColumnName]) + Convert.ToDecimal(oldRow[col.ColumnName]);
                                                }
                                                else
                                                {
                                                    newRow[col.ColumnName] = (decimal)0 + Convert.ToDecimal(oldRow[col.ColumnName]);
                                                }
                                            }
                                        }
                                    }
                                }

                                m_dest.Rows.Add(newRow);
                            }
                            else
                                m_notValidToSave.Add(new Triplet(count, row, message));
                        }
                        else
                        {
                            message = HRResource.GetResource("必须指定开始时间和截止时间！", "009004027533");
                            m_notValidToSave.Add(new Triplet(count, row, message));
                        }
                    }
                    else
                    {
                        message = HRResource.GetResource("职员代码不存在！", "009004027534");
                        m_notValidToSave.Add(new Triplet(count, row, message));
                    }
                    #endregion

				}
				catch(Exception e)
				{
					// Any failure, including a format error from PutData, logs the row with the
					// exception text, and the loop goes on to the next row.
					message = e.Message;
					m_notValidToSave.Add(new Triplet(count, row, message));
				}
			}
		}

		
        /// <summary>
        /// The query runs once and its result is cached; later calls get that result whatever
        /// rangeCodes they pass.
        /// </summary>
        private DataTable GetEmployeesValidToInput(string[] rangeCodes)
		{
			if(m_employeesValidToInput == null)
			{
                DbUtils.RunSelectCommand(GetSqlString(rangeCodes), out m_employeesValidToInput);
			}
			return m_employeesValidToInput;
		}

		private bool EmployeeValidToInput(Guid emid, string[] rangeCodes)
		{
			if(GetEmployeesValidToInput(rangeCodes) == null) return false;
			foreach(DataRow row in GetEmployeesValidToInput(rangeCodes).Rows)
				if(emid == (Guid)row[0]) return true;
			return false;
		}

        /// <summary>
        /// Picks active employees who hold a non-deleted position in an active unit of one fixed
        /// framework, narrowed by the unit-code clause from MakeRangeCode.
        /// </summary>
        private string GetSqlString(string[] rangeCodes)
		{
			string codes = MakeRangeCode(rangeCodes);
            string sqlString = "Select A.EM_ID From HM_Employees A, ORG_Position B, ORG_Position_Employee C,ORG_Unit D Where A.Status = 1 AND A.EM_ID = C.EmID AND C.PositionID = B.ID AND B.IsDelete = 0 AND B.UnitID = D.ID AND D.StatusID = 1 AND D.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B'" + codes;
			return sqlString;
		}
       
		/// <param name="ranges">授权组织</param>
		private string MakeRangeCode(string[] ranges)
		{
			// Codes {"01","02"} give one clause that prefix-matches D.Code against 01 or 02; an
			// empty array gives AND (1=2), which matches no row.
			string sql = "";
			for(int i = 0; i < ranges.Length; i++)
			{
				if(i == 0)
					sql = " AND (";
				else
					sql += " OR ";
				// Single quotes are doubled for the SQL literal; a null entry concatenates as
				// nothing, leaving a bare % that matches every code.
				string range = ranges[i] == null ? null : ranges[i].Replace("'", "''");
                sql = sql + " ( D.Code Like '" + range + "%') ";
			}

			//增加结尾部分
			if(sql != "") sql += ")";
			else sql = " AND (1=2)";

			return sql;
		}
        
		protected void PutEmployeeData(DataRow newRow, Guid emid)
		{
			newRow["EM_ID"] = emid;
			Employee emp = Employee.GetEmployee(emid);
			Position empPos = emp.PrimaryPosition;
			newRow["PositionID"] = empPos.ID;
			newRow["UnitID"] = empPos.OrgUnitID;
			newRow["AuditStatus"] = false;	// 表示状态为未审核
		}

		/// <summary>
		/// The employee code column is skipped because PutEmployeeData already set EM_ID from the
		/// resolved id.
		/// </summary>
		protected void PutData(DataRow newRow, DataRow sourceRow, XmlNodeList mappings, TableFieldCollection fields)
		{
			foreach(XmlElement mapping in mappings)
			{
				Guid destid = new Guid(mapping.Attributes["destid"].Value);
				TableField destField = fields[destid];
				DataColumn destCol = m_dest.Columns[destField.SysName];
				string sourceFieldName = mapping.Attributes["sourceid"].Value;
				if(sourceFieldName == m_emCode)
					continue;

				try
				{
					object value;
					// DBNull is copied as is. Any other value must be a string, since the cast
					// throws otherwise. Text that is blank after trimming becomes DBNull.
					if(Convert.IsDBNull(sourceRow[sourceFieldName]))
						value = sourceRow[mapping.Attributes["sourceid"].Value];	// DBNull value
					else
					{
						string svalue = (string)sourceRow[sourceFieldName];
						if(svalue == null)
							value = Convert.DBNull;
						else
						{
							svalue = svalue.Trim();
							if(svalue != string.Empty)
								value = ConvertType(destCol, svalue, mapping);
							else
								value = Convert.DBNull;
						}
					}
					newRow[destCol] = value;
				}
				catch
				{
					// Any failure in the conversion becomes an ApplicationException that names the
					// source column.
					throw new ApplicationException(HRResource.GetResource("列[","009004027535") + sourceFieldName + HRResource.GetResource("]数据格式有错误！","009004027536"));
				}
			}
		}
 
		
		protected virtual bool CheckToSave(DataRow sourceRow, string[] rangeCodes, out string message, string sameRecordHandleMode, out DataRow oldRow)
		{
			// step records how far the checks got, for the outer catch: 0 means the code lookup
			// failed. From 2 on, the catch returns false with message still null.
			int step = 0;
			oldRow = null;
			message = null;
			
			try
			{
				object code = sourceRow[m_emCode];
				// An unknown code gives a null Hashtable value, and unboxing it throws, landing in
				// the outer catch with step 0.
				Guid emid = (Guid)GetCode2EmID()[code];
				step += 1;
                DateTime from;
                DateTime to;
                try
                {
                    from = Convert.ToDateTime(sourceRow[startDate]);
                    to = Convert.ToDateTime(sourceRow[stopDate]);
                }
                catch
                {
                    message = HRResource.GetResource("缺少时间！", "009004027537");
                    return false;
                }
                step += 1;
                // The range must be ordered and lie within the period's FromDate to ToDate, both
                // ends included.
                if(from > to || from < period.FromDate || to > period.ToDate)
                {
                    message = HRResource.GetResource("导入时间不在导入的考勤区间内！", "009004027538");
                    return false;
                }
                // The comparisons are strict, so a stored record with exactly the same begin and
                // end is not counted and is left to the modes below. A stored record for the 1st
                // to the 10th against an import for the 5th to the 15th matches the first clause.
                string sqlStr = @"select count(*) from HM_EM_Attendance_Records 
					  where  EM_ID = ? 
						and ((BeginDate < ? and EndDate> ?) or 
						(BeginDate < ? and EndDate> ?) or 
						(BeginDate > ? and EndDate< ?)) ";

                // The parameters are positional with empty names, so their order must follow the ?
                // marks: from, from, to, to, from, to.
                int recordCount = (int)DbUtils.RunScalarCommand(sqlStr,
                    DbUtils.MakeGuidInParam(string.Empty, emid),
                    DbUtils.MakeDateTimeInParam(string.Empty, from),
                    DbUtils.MakeDateTimeInParam(string.Empty, from),
                    DbUtils.MakeDateTimeInParam(string.Empty, to),
                    DbUtils.MakeDateTimeInParam(string.Empty, to),
                    DbUtils.MakeDateTimeInParam(string.Empty, from),
                    DbUtils.MakeDateTimeInParam(string.Empty, to));
                if (recordCount > 0)
                {
                    message = HRResource.GetResource("考勤开始结束时间与系统内审核过的考勤信息的时间重叠！", "009004027539");
                    return false;
                }

                if (EmployeeValidToInput(emid, rangeCodes) == false)
                {
                    message = HRResource.GetResource("没有权限导入此员工的考勤信息！", "009004027542");
                    return false;
                }

                // An audited record with the same employee and dates blocks the row. Otherwise
                // that record is deleted right here, before this row reaches DescDable.
                if (sameRecordHandleMode == "overcome")//覆盖
                {
                    string sql = "select AuditStatus from HM_EM_Attendance_Records where  EM_ID = '" + emid.ToString() + "' and BeginDate = '" + from.ToShortDateString() + "' and EndDate= '" + to.ToShortDateString() + "'";

                    DataTable dt;
                    DbUtils.RunSelectCommand(sql, out dt);
                    if (dt.Rows.Count > 0 && !Convert.IsDBNull(dt.Rows[0]["AuditStatus"]) && System.Convert.ToBoolean(dt.Rows[0]["AuditStatus"]) == true)
                    {
                        message = HRResource.GetResource("记录已经被审核过，不能覆盖！", "009004027540");
                        return false;
                    }

                    string sql1 = "delete HM_EM_Attendance_Records where  EM_ID = '" + emid.ToString() + "' and BeginDate = '" + from.ToShortDateString() + "' and EndDate= '" + to.ToShortDateString() + "'";
                    DbUtils.RunCommand(sql1);
                }

                // Only the first matching record is checked for audit status and returned as
                // oldRow, but every record with those dates is deleted. Any other mode value
                // leaves stored records alone.
                if (sameRecordHandleMode == "addin")//追加
                {
                    string sql = "select * from HM_EM_Attendance_Records where  EM_ID = '" + emid.ToString() + "' and BeginDate = '" + from.ToShortDateString() + "' and EndDate= '" + to.ToShortDateString() + "'";
                    DataTable dt;
                    DbUtils.RunSelectCommand(sql, out dt);

                    if (dt.Rows.Count > 0)
                    {
                        // 如果那条记录被锁定不能追加
                        if (!Convert.IsDBNull(dt.Rows[0]["AuditStatus"]) && Convert.ToBoolean(dt.Rows[0]["AuditStatus"]))
                        {
                            message = HRResource.GetResource("记录已经被审核过，不能追加！", "009004027541");
                            return false;
                        }

                        // 追加就是导入时的数据和表里的数据库相加
                        oldRow = dt.Rows[0];
                    }

                    // 不管追加不追加，都要删掉原来的数据
                    string sql1 = "delete HM_EM_Attendance_Records where  EM_ID = '" + emid.ToString() + "' and BeginDate = '" + from.ToShortDateString() + "' and EndDate= '" + to.ToShortDateString() + "'";
                    DbUtils.RunCommand(sql1);
                }
				message = null;
				return true;
			}
			catch
			{
				if(step == 0)
					message = HRResource.GetResource("职员代码不存在！","009004027534");
				else if(step == 1)
					message = HRResource.GetResource("考勤周期不能为空！","009004027543");
				return false;
			}
		}
        
		/// <summary>
		/// Overload with no arguments that accepts every row; LoadFromSource calls the other one.
		/// </summary>
		protected virtual bool CheckToSave()
		{
			return true;
		}
 
		/// <summary>
		/// Loads code to EM_ID pairs once; a later duplicate code overwrites an earlier one. Keys
		/// are compared with Equals, so source codes must match hm_employees.code in type as well
		/// as text. With no employees the cache stays null and the query runs again on the next
		/// call.
		/// </summary>
		protected Hashtable GetCode2EmID()
		{
			if(m_Code2EmID == null)
			{
				DataTable dt;
				string sql = "select code,Em_ID from hm_employees";
				DbUtils.RunSelectCommand(sql, out dt);
				if(dt.Rows.Count > 0)
				{
					m_Code2EmID = new Hashtable(dt.Rows.Count);
					foreach(DataRow row in dt.Rows)
					{
						m_Code2EmID[row[0]] = row[1];
					}
				}
			}
			return m_Code2EmID;
		}

		/// <summary>
		/// 将导入的数据（字符型）转换为目标字段相应的类型
		/// </summary>
		/// <param name="col">目标数据列</param>
		/// <param name="inputValue">导入列数据</param>
		/// <param name="mapping">映射列</param>
		/// <returns>实际数据</returns>
		private object ConvertType(DataColumn col, string inputValue, XmlElement mapping)
		{
			object value;
			Type colType = col.DataType;
			// Converts by the destination column's type, and any exception goes to PutData's
			// catch. Columns of other types keep the trimmed text.
			if(colType == typeof(Guid))
				value = new Guid(inputValue);
			else if(colType == typeof(int))
				value = Convert.ToInt32(inputValue);
			else if(colType == typeof(bool))
			{
				// Besides the localized yes and no texts, only values Convert.ToBoolean accepts,
				// such as True or false, are allowed.
				if(inputValue == HRResource.GetResource("是","009004025587"))	// 是
					value = true;
				else if(inputValue == HRResource.GetResource("否","009004025588"))  // 否
					value = false;
				else
					value = Convert.ToBoolean(inputValue);
			}
			else if(colType == typeof(decimal))
				value = Convert.ToDecimal(inputValue);
			else if(colType == typeof(DateTime))
				value = Convert.ToDateTime(inputValue);
			else
				value = inputValue;

			return value;
		}

		#endregion

		#region Members

		// Source
		private DataTable			m_source;			// 原表

		// Mapping
		private Hashtable			m_Code2EmID;

		// Deslation
		private DataTable			m_dest;				// 目标表
		private XmlElement			m_mapping;

		private ArrayList			m_notValidToSave;

		// 授权组织下员工信息
        private DataTable m_employeesValidToInput;
        string m_emCode;
        string m_periodID;
        /// <summary>
        /// These hold source column names taken from the mapping, not date values.
        /// </summary>
        private string startDate;
        private string stopDate;
        /// <summary>
        /// Set in the constructor; CheckToSave limits the imported dates to its range.
        /// </summary>
        private AttBizPeriod period;

		#endregion
	}
}
