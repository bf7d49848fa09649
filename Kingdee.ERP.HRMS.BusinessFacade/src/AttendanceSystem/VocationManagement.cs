/*
 * Maps rows of HRMS_VocationTypeQuota, each an employee's leave quota and remaining days for one
 * vacation type over a begin/end date range, to objects, and offers static helpers to query,
 * insert, update and delete those rows. An instance wraps one DataRow returned by a static lookup;
 * its getters read that row and fall back to sentinel values on any failure, while its setters
 * write straight to the database by Id. Static queries also total confirmed leave from
 * Wf_biz_ConfirmVacationInfo and read period bounds from HRMS_VocationPeriod. SQL uses '?'
 * markers, and each parameter list is built in the same order as the markers appear in the
 * statement text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
	public class VocationManagement
	{
		/// <summary>
		/// Row behind every getter; it stays null after the parameterless constructor, so every
		/// getter then lands in its catch and returns its fallback value.
		/// </summary>
		private DataRow _dataRow;
		public VocationManagement() 
		{
			
		}

		/// <summary>
		/// The instance reads columns ID, EM_ID, VocationTypeID, VocationTypeQuota,
		/// VocationTypeRemainDays, BeginDate and EndDate from this row by name.
		/// </summary>
		public VocationManagement(DataRow dataRow) 
		{
			this._dataRow = dataRow;
		}

		/// <summary>
		/// 实体编号
		/// </summary>
		public Guid Id
		{
			get
			{
				// A missing column, DBNull or a null row makes the cast or lookup throw, and the
				// catch turns that into Guid.Empty.
				try{ 
					return (Guid)_dataRow["ID"];
				}catch{ 
					return Guid.Empty;
				}
			}
		}

		/// <summary>
		/// 员工编号
		/// </summary>
		public Guid EmployeeID
		{
			get
			{
				try{ 
					return (Guid)_dataRow["EM_ID"];
				}catch{ 
					return Guid.Empty;
				}
			}
		}

		/// <summary>
		/// 假期类型
		/// </summary>
		public Guid VocationTypeID
		{
			get
			{
				try{ 
					return (Guid)_dataRow["VocationTypeID"];
				}catch{ 
					return Guid.Empty;
				}
			}
		}

		/// <summary>
		/// 假期额度
		/// </summary>
		public decimal VocationTypeQuota
		{
			get
			{
				// Parsing goes through ToString, so DBNull becomes an empty string, Parse throws
				// and the getter returns -1; -1 therefore means missing or unparsable rather than
				// a real quota.
				try{ 
					return Decimal.Parse(_dataRow["VocationTypeQuota"].ToString());
				}catch{ 
					return -1;
				}
			}
			set
			{
				// Writes only the database row with this Id; the wrapped DataRow is not touched,
				// so the getter keeps returning the old value until the entity is fetched again.
				string strSQL="\r\n\t\t\t\tUPDATE HRMS_VocationTypeQuota\r\n\t\t\t\t\tSET VocationTypeQuota = ?\r\n\t\t\t\t\t\tWHERE (ID = ?)\r\n\t\t\t\t";
				IDbDataParameter[] paramArray = {
					DbUtils.MakeDecimalInParam("",value),
					DbUtils.MakeGuidInParam("",this.Id)
															};
				DbUtils.RunCommand(strSQL, paramArray);
			}
		}

		/// <summary>
		/// 剩余额度
		/// </summary>
		public decimal VocationTypeRemainDays
		{
			get
			{
				try{ 
					// Same fallback as the quota getter: DBNull or text the current culture cannot
					// parse yields -1.
					return Decimal.Parse(_dataRow["VocationTypeRemainDays"].ToString());
				}catch{ 
					return -1;
				}
			}
			set
			{
				// As with the quota setter, only the stored row changes and the in-memory row
				// keeps the previous remaining days.
				string strSQL="\r\n\t\t\t\tUPDATE HRMS_VocationTypeQuota\r\n\t\t\t\t\tSET VocationTypeRemainDays = ?\r\n\t\t\t\t\t\tWHERE (ID = ?)\r\n\t\t\t\t";
				IDbDataParameter[] paramArray = {
					DbUtils.MakeDecimalInParam("",value),
					DbUtils.MakeGuidInParam("",this.Id)
															};
				DbUtils.RunCommand(strSQL, paramArray);
			}
		}

		/// <summary>
		/// 开始日期
		/// </summary>
		public string  BeginDate
		{
			get
			{
				try{ 
					// The stored value is reparsed and reformatted in the current culture's short
					// date pattern, which drops any time part; DBNull or unparsable text yields
					// null.
					return DateTime.Parse(_dataRow["BeginDate"].ToString()).ToShortDateString();
				}catch{ 
					return null;
				}
			}
			set
			{
				// The date is sent as NVarChar text, so whatever string the caller passes is what
				// the database receives for conversion.
				string strSQL="\r\n\t\t\t\tUPDATE HRMS_VocationTypeQuota\r\n\t\t\t\t\tSET BeginDate = ?\r\n\t\t\t\t\t\tWHERE (ID = ?)\r\n\t\t\t\t";
				IDbDataParameter[] paramArray = {
					DbUtils.MakeNVarCharInParam("", value, 500),
					DbUtils.MakeGuidInParam("",this.Id)
															};
				DbUtils.RunCommand(strSQL, paramArray);
			}
		}

		/// <summary>
		/// 结束日期
		/// </summary>
		public string  EndDate
		{
			get
			{
				try{ 
					// Mirrors BeginDate: short date text in the current culture, or null when the
					// column is empty or unparsable.
					return DateTime.Parse(_dataRow["EndDate"].ToString()).ToShortDateString();
				}catch{ 
					return null;
				}
			}
			set
			{
				string strSQL="\r\n\t\t\t\tUPDATE HRMS_VocationTypeQuota\r\n\t\t\t\t\tSET EndDate = ?\r\n\t\t\t\t\t\tWHERE (ID = ?)\r\n\t\t\t\t";
				IDbDataParameter[] paramArray = {
					DbUtils.MakeNVarCharInParam("", value, 500),
					DbUtils.MakeGuidInParam("",this.Id)
															};
				DbUtils.RunCommand(strSQL, paramArray);
			}
		}

		/// <summary>
		/// 取得一个实体的信息
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static VocationManagement GetVocationManagement(Guid id) 
		{
			// The Guid is written into the SQL text in its standard string form; if several rows
			// matched, only the first would be wrapped.
			string sqlString = @"Select * From HRMS_VocationTypeQuota
							Where ID='" + id.ToString()+ @"'";
			DataTable table;
			DbUtils.RunSelectCommand(sqlString, out table);
			if(table.Rows.Count > 0) 
			{
				return new VocationManagement(table.Rows[0]);
			}
			return null;
		}

		/// <summary>
		/// 取得一个实体的信息
		/// </summary>
		/// <returns></returns>
		public static VocationManagement GetVocationManagement(Guid EmpID, Guid VocationTypeID, string BeginDate, string EndDate) 
		{
			// BeginDate and EndDate are bound as text and compared for equality, so the caller's
			// strings must match the stored dates exactly; null is sent as an empty string.
			string sqlString = @"Select * From HRMS_VocationTypeQuota
							Where EM_ID='" + EmpID.ToString()+ @"'
                             AND VocationTypeID ='" + VocationTypeID.ToString() + @"'
                             AND BeginDate =?                                 
                             AND EndDate =?";
            
			DataTable table;
			DbUtils.RunSelectCommand(sqlString, out table,
				DbUtils.MakeNVarCharInParam("", BeginDate ?? string.Empty, 500),
				DbUtils.MakeNVarCharInParam("", EndDate ?? string.Empty, 500));
			if(table.Rows.Count > 0) 
			{
				return new VocationManagement(table.Rows[0]);
			}
			return null;
		}

		/// <summary>
		/// Returns a table of at most one row holding a period's BeginDate and EndDate, and only
		/// when the employee has a quota row of this type whose dates equal that period's dates
		/// exactly; otherwise the table is empty.
		/// </summary>
		public static DataTable GetVocationManagement(Guid EmpID, Guid VocationTypeID,Guid PeriodId) 
		{
			string sqlString = @"
						SELECT TOP 1 B.BeginDate,B.EndDate
						FROM HRMS_VocationTypeQuota A
						INNER JOIN HRMS_VocationPeriod B ON B.BeginDate=A.BeginDate AND B.EndDate = A.EndDate
						WHERE A.EM_ID=? AND B.ID=?
						AND A.VocationTypeID=?
					 ";
            DataTable table;
			// Parameters follow the marker order in the text: EM_ID, then B.ID, then
			// VocationTypeID, which is why PeriodId comes before VocationTypeID here.
			DbUtils.RunSelectCommand(sqlString, out table, DbUtils.MakeGuidInParam("EmpID",EmpID),
				DbUtils.MakeGuidInParam("PeriodId",PeriodId),
				DbUtils.MakeGuidInParam("VocationTypeID",VocationTypeID)
				);
			return table;
		}

        /// <summary>
        /// 取得一个用户某个假期类型下剩余的假期
        /// </summary>
        /// <param name="EmpID"></param>
        /// <param name="VocationTypeName"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public static decimal GetRemainDays(string EmpID, string VocationTypeName, string BeginDate, string EndDate)
        {
            // Sums the remaining days of every quota row of the named type whose range overlaps
            // the requested range: the row starts no later than the requested end and ends no
            // earlier than the requested begin.
            string sqlString = @"Select sum(VocationTypeRemainDays) From HRMS_VocationTypeQuota a
                            join HRMS_VocationTypes b on a.VocationTypeID = b.VocationTypeID
							Where a.EM_ID=?
                             AND b.name =?
                             AND (BeginDate <= ? ) 
                             AND (EndDate >= ?)";

            DataTable table;
            // The date parameters are deliberately crossed, EndDate bound to the BeginDate test
            // and BeginDate to the EndDate test; for a quota covering days 1 to 365 and a request
            // for days 60 to 64, 1 <= 64 and 365 >= 60, so the row counts. DateTime.Parse throws
            // here on a null or unparsable date.
            DbUtils.RunSelectCommand(sqlString, out table,
                DbUtils.MakeNVarCharInParam("", EmpID ?? string.Empty, 500),
                DbUtils.MakeNVarCharInParam("", VocationTypeName ?? string.Empty, 500),
                DbUtils.MakeDateTimeInParam("", DateTime.Parse(EndDate)), DbUtils.MakeDateTimeInParam("", DateTime.Parse(BeginDate)));
            if (table.Rows.Count > 0)
            {
                // SUM over no matching rows still returns one row holding NULL, and its ToString
                // is empty, so that case falls through to the return below.
                if (table.Rows[0][0] != null && table.Rows[0][0].ToString() != string.Empty)
                {
                    return decimal.Parse(table.Rows[0][0].ToString());
                }
            }
            // decimal.MaxValue signals that no quota of this type covers the range, so a caller
            // comparing requested days against it is never limited.
            return decimal.MaxValue;
        }
		/// <summary>
		/// 取得一个实体的信息
		/// </summary>
		/// <param name="EmpID"></param>
		/// <returns></returns>
		public static VocationManagement GetVocationManagement(Guid EmpID, string BeginDate, string EndDate,string Value,string VocationTypeID,string Operator) 
		{
			// Reads a quota row but replaces its VocationTypeQuota column with a computed value,
			// so the returned entity's VocationTypeQuota getter shows the result of the operation
			// while nothing is written to the database.
			string sqlString = @"Select   id,
                                em_id,
                                vocationTypeID,";
			// Value is parsed with the invariant culture, so "1.5" means one and a half regardless
			// of the server's regional settings; bad text throws FormatException.
			decimal quotaValue = decimal.Parse(Value, CultureInfo.InvariantCulture);
			List<IDbDataParameter> paramList = new List<IDbDataParameter>();
			// With "=" the projected quota is simply the parsed Value.
			if(Operator.ToLower().Trim()=="=")
			{
				sqlString=sqlString+"? as VocationTypeQuota, ";
				paramList.Add(DbUtils.MakeDecimalInParam("", quotaValue));
			}
			else
			{
				string op = Operator.Trim();
				// Only these five arithmetic operators may be concatenated into the SQL text; any
				// other operator string throws ArgumentException before a query runs.
				if(op != "+" && op != "-" && op != "*" && op != "/" && op != "%")
				{
					throw new ArgumentException("Operator");
				}
				// A NULL stored quota is treated as 0: with "+" and Value 2, a NULL quota yields 2
				// and a stored 10 yields 12. The CASE holds two markers, so the same value is
				// bound twice.
				sqlString=sqlString+"'VocationTypeQuota' = \r\n\t\t\t                        CASE \r\n\t\t\t\t                        WHEN VocationTypeQuota is null THEN 0"+op+@"?
				                        WHEN VocationTypeQuota is not null THEN VocationTypeQuota"+op+@"?
			                        END,";
				paramList.Add(DbUtils.MakeDecimalInParam("", quotaValue));
				paramList.Add(DbUtils.MakeDecimalInParam("", quotaValue));
			}
			sqlString+=@"VocationTypeRemainDays,
                                BeginDate,
                                EndDate
                             From HRMS_VocationTypeQuota
							 Where EM_ID='" + EmpID.ToString()+@"'
                             AND VocationTypeID =?
                             AND BeginDate =?                                 
                             AND EndDate =?";
            
			DataTable table;
			// These three parameters come after the quota parameters because their markers follow
			// the CASE or literal in the assembled text: VocationTypeID, then BeginDate, then
			// EndDate.
			paramList.Add(DbUtils.MakeNVarCharInParam("", VocationTypeID ?? string.Empty, 500));
			paramList.Add(DbUtils.MakeNVarCharInParam("", BeginDate ?? string.Empty, 500));
			paramList.Add(DbUtils.MakeNVarCharInParam("", EndDate ?? string.Empty, 500));
			DbUtils.RunSelectCommand(sqlString, out table, paramList.ToArray());
			if(table.Rows.Count > 0) 
			{
				return new VocationManagement(table.Rows[0]);
			}
			return null;
		}
        /// <summary>
        /// 根据Eampid得到相依的VWacationnansgement
        /// </summary>
        /// <param name="empid"></param>
        /// <returns></returns>
        public static DataTable GetVocationManagementListByEmpID(Guid empid,string BeginDate, string EndDate)
        {
            // The right join keeps every limited vacation type even when the employee has no quota
            // row for that exact range; such rows carry NULL in the a.* columns, and the
            // vocationtype alias still supplies the type id. The employee and date filters sit in
            // the ON clause so they do not drop those unmatched types.
            string sqlString = @"select a.*,b.vocationtypeid as vocationtype from hrms_vocationtypequota a
	                        right JOIN hrms_vocationtypes b on a.vocationtypeid = b.vocationtypeid 
                                                                and a.em_id = '" + empid.ToString() + @"'
                                                                AND a.BeginDate =?
                                                                AND a.EndDate =?
	                         where b.islimited=1 
                                order by BeginDate desc";
            DataTable table;
            DbUtils.RunSelectCommand(sqlString, out table,
                DbUtils.MakeNVarCharInParam("", BeginDate ?? string.Empty, 500),
                DbUtils.MakeNVarCharInParam("", EndDate ?? string.Empty, 500));
            return table;
        }

        /// <summary>
        ///  取得一个实体的信息
        /// </summary>
        /// <param name="empid"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public static decimal GetVocationDays(Guid empid, string vacationType, string BeginDate, string EndDate)
        {
            string strSql;
            try
            {
                // Sums the intervals of the employee's confirmed leave records of this type that
                // start and end inside the range, comparing against the text parameters as given.
                strSql = @"select sum(VacationInterval) as vocationDays from Wf_biz_ConfirmVacationInfo
	                        where em_id = '" + empid.ToString() + @"'	
                                AND VacationType =?                            
                                AND (BeginTime >=?                                 
                                AND EndTime <=?)";
                object vocationDays;
                vocationDays = DbUtils.RunScalarCommand(strSql,
                    DbUtils.MakeNVarCharInParam("", vacationType ?? string.Empty, 500),
                    DbUtils.MakeNVarCharInParam("", BeginDate ?? string.Empty, 500),
                    DbUtils.MakeNVarCharInParam("", EndDate ?? string.Empty, 500));
                // SUM returns DBNull when no record matches, and this is reported as -1, distinct
                // from a real total of 0.
                if (vocationDays != DBNull.Value && vocationDays != null)
                {
                    return decimal.Parse(vocationDays.ToString());
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                // Any failure, including a parse error, is replaced by a generic exception
                // carrying only this message.
                throw new Exception(" GetVocationDays failed!");
            }

        }
        public static decimal GetVocationDays(string emid,string vocationTypeId,string periodId)
        {
			// The join on 1=1 pairs every leave record with the single period selected by B.ID, so
			// the period's BeginDate and EndDate act as the range that each counted record must
			// lie fully inside.
			string strSql= @"SELECT sum(A.VacationInterval) AS vocationDays
							FROM Wf_biz_ConfirmVacationInfo A
							INNER JOIN HRMS_VocationPeriod B ON 1=1 
							WHERE A.VocationTypeID =?                            
							AND A.em_id = ? AND B.ID=?
							AND A.BeginTime >= B.BeginDate
							AND A.EndTime <= B.EndDate
						";
			// Markers are bound in text order: vacation type, then employee, then period; all
			// three ids are passed as text.
			object vocationDays=DbUtils.RunScalarCommand(strSql,
				DbUtils.MakeNVarCharInParam("", vocationTypeId, 500),
				DbUtils.MakeNVarCharInParam("", emid, 500),
				DbUtils.MakeNVarCharInParam("", periodId, 500));
			return DbUtils.GetDecimalValue(vocationDays);
        }

        /// <summary>
        /// 取得所有的VocationManagement的信息
        /// </summary>
        /// <returns></returns>
        public static DataTable VocationManagementList()
        {
            // Unlike the other methods this goes through a DbInfo instance, and it returns every
            // quota row of all employees, most recent BeginDate first.
            DbInfo info;
            string sqlString = @"	SELECT *  FROM HRMS_VocationTypeQuota order by BeginDate desc";
            info = new DbInfo();
            DataTable table;
            info.RunSelectCommand(sqlString, out table);
            return table;
        }
		
        /// <summary>
        /// 创建一个VocationManagement的信息
        /// </summary>
        public static void CreateVocationManagement(Guid EmpID, Guid VocationTypeID, string VocationTypeQuota,
                                                    string VocationTypeRemainDays, string BeginDate,string EndDate)
        {
            // The new row's ID comes from newid() on the server, so the caller does not receive
            // it; look the row up again by employee, type and dates if it is needed.
            string strSql = @"INSERT INTO HRMS_VocationTypeQuota
                        (ID,EM_ID,VocationTypeID,VocationTypeQuota,VocationTypeRemainDays,BeginDate,EndDate) VALUES
                         (newid(),'" +
                                EmpID.ToString() + @"','" +
                                VocationTypeID.ToString() + @"',?,?,?,?)";
            try
            {
                // Quota and remaining days are parsed with the invariant culture before the
                // command runs; a bad number, like any database error, ends in the generic
                // exception below.
                DbUtils.RunCommand(strSql,
                    DbUtils.MakeDecimalInParam("", decimal.Parse(VocationTypeQuota, CultureInfo.InvariantCulture)),
                    DbUtils.MakeDecimalInParam("", decimal.Parse(VocationTypeRemainDays, CultureInfo.InvariantCulture)),
                    DbUtils.MakeNVarCharInParam("", BeginDate ?? string.Empty, 500),
                    DbUtils.MakeNVarCharInParam("", EndDate ?? string.Empty, 500));
            }
            catch
            {
                throw new Exception("CreateVocationManagement failed");
            }
        }

        /// <summary>
        /// 更新一个VocationManagement信息
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="EmpID"></param>
        /// <param name="VocationTypeID"></param>
        /// <param name="VocationTypeQuota"></param>
        /// <param name="VocationTypeRemainDays"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        public static void updateVocationManagement(Guid ID, Guid EmpID, Guid VocationTypeID, string VocationTypeQuota,
                                                    string VocationTypeRemainDays, string BeginDate, string EndDate)
        {
            // The row is changed only when ID, employee, type and both date strings all match; if
            // any of them differs, the statement matches no rows and nothing changes.
            string strSql = @"UPDATE HRMS_VocationTypeQuota SET
                        VocationTypeQuota = ?,VocationTypeRemainDays = ? 
                            WHERE ID =?
                            AND EM_ID = ?
                            AND VocationTypeID = ?
                            AND BeginDate = ?
                            AND EndDate = ?";
            try
            {
                DbUpdate update = new DbUpdate();
                update.RunCommand(strSql, DbUtils.MakeDecimalInParam("", decimal.Parse(VocationTypeQuota, CultureInfo.InvariantCulture)),
                                                DbUtils.MakeDecimalInParam("", decimal.Parse(VocationTypeRemainDays, CultureInfo.InvariantCulture)),
                                                DbUtils.MakeGuidInParam("", ID),
                                                DbUtils.MakeGuidInParam("", EmpID),
                                                DbUtils.MakeGuidInParam("", VocationTypeID),
                                                DbUtils.MakeNVarCharInParam("", BeginDate, 500),
                                                DbUtils.MakeNVarCharInParam("", EndDate, 500)
                                                );
            }
            catch
            {
                throw new Exception("CreateVocationManagement failed");
            }
        }
        /// <summary>
        /// 更新一个VocationManagement信息
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="VocationTypeQuota"></param>
        /// <param name="VocationTypeRemainDays"></param>
        public static void updateVocationManagement(Guid ID, string VocationTypeQuota,
                                        string VocationTypeRemainDays)
        {
            // Updates by ID alone, leaving employee, type and dates unchanged.
            string strSql = @"UPDATE HRMS_VocationTypeQuota SET
                        VocationTypeQuota = ?,VocationTypeRemainDays = ? 
                            WHERE ID =?";
            try
            {
                DbUpdate update = new DbUpdate();
                update.RunCommand(strSql, DbUtils.MakeDecimalInParam("", decimal.Parse(VocationTypeQuota, CultureInfo.InvariantCulture)),
                                               DbUtils.MakeDecimalInParam("", decimal.Parse(VocationTypeRemainDays, CultureInfo.InvariantCulture)),
                                               DbUtils.MakeGuidInParam("", ID)
                                               );
            }
            catch
            {
                throw new Exception("CreateVocationManagement failed");
            }
        }
        
        /// <summary>
        /// 更新一个VocationManagement信息
        /// </summary>
        /// <param name="EmpID"></param>
        /// <param name="VocationTypeID"></param>
        /// <param name="VocationTypeQuota"></param>
        /// <param name="VocationTypeRemainDays"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        public static void updateVocationManagement(Guid EmpID, Guid VocationTypeID, string VocationTypeQuota,
                                                    decimal VocationTypeRemainDays, string BeginDate, string EndDate)
        {
            // Matching is by employee, type and exact date strings without ID, so every row
            // sharing those values gets the same quota and remaining days.
            string strSql = @"UPDATE HRMS_VocationTypeQuota SET
                        VocationTypeQuota = ?,VocationTypeRemainDays = ?
                            WHERE 
                            EM_ID = ?
                            AND VocationTypeID = ?
                            AND BeginDate = ?
                            AND EndDate = ?";
            try
            {
                DbUpdate update = new DbUpdate();
                // Only the quota arrives as text and is parsed; the remaining days are already a
                // decimal and are bound directly.
                update.RunCommand(strSql,DbUtils.MakeDecimalInParam("", decimal.Parse(VocationTypeQuota, CultureInfo.InvariantCulture)),
                                                     DbUtils.MakeDecimalInParam("", VocationTypeRemainDays),
                                                     DbUtils.MakeGuidInParam("", EmpID),
                                                     DbUtils.MakeGuidInParam("", VocationTypeID),
                                                     DbUtils.MakeNVarCharInParam("", BeginDate, 500),
                                                     DbUtils.MakeNVarCharInParam("", EndDate, 500)
                                                    );
            }
            catch
            {
                throw new Exception("CreateVocationManagement failed");
            }
        }

		/// <summary>
		/// 删除一个VocationManagement信息
		/// </summary>
		/// <param name="ID"></param>
		public static void DeleteVocationManagement(Guid ID)
		{
			string strSql = @"DELETE FROM HRMS_VocationTypeQuota
                            WHERE ID = ?";
			try
			{
				// Deleting an ID that does not exist matches no rows; only exceptions from the
				// command reach the catch.
				DbUtils.RunCommand(strSql, DbUtils.MakeGuidInParam("",ID));
			}
			catch
			{
				throw new Exception("Delete VocationManagement failed") ;
			}

		}
        /// <summary>
        /// IDs is a comma-separated list of GUIDs, each optionally wrapped in single quotes, turned
        /// into one bound parameter per entry.
        /// </summary>
        public static void DeleteVocationManagement(string IDs)
        {
            try
            {
                string placeholders;
                IDbDataParameter[] paramArray = MakeGuidListParams(IDs, out placeholders);
                string strSql = @"DELETE FROM HRMS_VocationTypeQuota
                            WHERE ID in ( " + placeholders + " )";
                DbUtils.RunCommand(strSql, paramArray);
            }
            catch
            {
                throw new Exception("Delete VocationManagement failed");
            }
        }

        //根据EMPID删除他所有的临时VocationManagement信息
        public static void DeleteVocationManagementByEmpIDs(string empIDs)
        {
            try
            {
                string placeholders;
                IDbDataParameter[] paramArray = MakeGuidListParams(empIDs, out placeholders);
                string strSql = @"DELETE FROM HRMS_VocationTypeQuota
                            WHERE EM_ID in ( " + placeholders + " )";
                DbUtils.RunCommand(strSql, paramArray);
            }
            catch
            {
                throw new Exception("Delete VocationManagement failed");
            }

        }
        
        //根据EMPID删除他所有的临时VocationManagement信息
		public static void DeleteVocationManagementByEmpIDs(string empIDs, string startDate, string endDate) {
            try
            {
                string placeholders;
                // The two date parameters are appended after the GUID parameters because their
                // markers follow the IN list in the statement.
                IDbDataParameter[] paramArray = MakeGuidListParams(empIDs, out placeholders,
                    DbUtils.MakeNVarCharInParam("", startDate ?? string.Empty, 500),
                    DbUtils.MakeNVarCharInParam("", endDate ?? string.Empty, 500));
                string strSql = @"DELETE FROM HRMS_VocationTypeQuota
                            WHERE EM_ID in ( " + placeholders + " ) and beginDate=? and EndDate=?";
                DbUtils.RunCommand(strSql, paramArray);
            }
            catch
            {
                throw new Exception("Delete VocationManagement failed");
            }

        }

        /// <summary>
        /// Splits the comma-separated text, strips whitespace and single quotes from each entry,
        /// and makes one Guid parameter and one "?" per entry; for example " 'a1…', b2… " gives two
        /// parameters and placeholders "?,?". Duplicates are kept, and an empty string or a
        /// malformed entry makes new Guid throw FormatException, which the callers turn into their
        /// own exception.
        /// </summary>
        private static IDbDataParameter[] MakeGuidListParams(string ids, out string placeholders, params IDbDataParameter[] trailing)
        {
            string[] parts = ids.Split(',');
            string[] marks = new string[parts.Length];
            IDbDataParameter[] result = new IDbDataParameter[parts.Length + trailing.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                result[i] = DbUtils.MakeGuidInParam("", new Guid(parts[i].Trim().Trim('\'').Trim()));
                marks[i] = "?";
            }
            // Trailing parameters go after all GUID parameters, matching statements whose extra
            // markers follow the IN list.
            trailing.CopyTo(result, parts.Length);
            placeholders = string.Join(",", marks);
            return result;
        }
	}
}
