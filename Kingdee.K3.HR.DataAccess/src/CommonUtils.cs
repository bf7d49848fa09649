/*
 * Builds SQL text fragments and scripts as strings for data-access code: single-quote escaping,
 * OR-joined equality conditions, comma lists, and batches that create, fill and index session temp
 * tables (#EmpID, #EmpAttendID). ContactId and ContactValueWithComma call MakeSqlEscapeVarChar for
 * every quoted value, so the quoting rule lives in one place. ShiftExtendSql is a format string
 * whose {0}, used twice, must be filled with string.Format; it copies hr_ats_shiftinfo into
 * #shiftInfo, adding FMinCheckIn (FCheckIn1), FMaxCheckOut (latest non-null of FCheckOut5 down to
 * FCheckOut1), an hh:mi~hh:mi FShiftTime, and FAptLabel ('1' to '4' for FShiftID 1000, 2, 15, 16,
 * else '0'). DropTmpSql drops that table and must run later on the same connection.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Kingdee.K3.HR.DataAccess
{
    public static class CommonUtils
    {
        #region 替换字符串
        /// <summary>
        /// 替换字符串
        /// </summary>
        /// <param name="str">源字符串</param>
        /// <returns>替换过的字符串</returns>
        public static string MakeSqlEscapeVarChar(string str)
        {
            // Doubles every single quote so the value can sit inside a '...' literal, e.g. O'Neil
            // becomes O''Neil; nothing else is changed, and a null str throws
            // NullReferenceException.
            str = str.Replace("'", "''");
            return str;
        }
        #endregion

        /// <summary>
        ///  转换为拼接条件的sql语句
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="alias"></param>
        /// <param name="idList"></param>
        /// <returns></returns>
        public static string ContactId<T>(List<T> idList, string alias)
        {
            // A null or empty list yields the always-true (1=1), so the caller's WHERE clause
            // matches every row rather than none.
            if(idList==null||idList.Count==0)
            {
                return "(1=1)";
            }
            StringBuilder strBuilder = new StringBuilder();
            // Only its length is used: removing the trailing OR works because it equals the " OR "
            // appended after each item.
            string strConnect = " OR ";

            // Each item appends " alias='value' OR ", with alias and value trimmed and the value's
            // quotes doubled.
            foreach (T id in idList)
            {
                //组装
                strBuilder.Append(" ");
                strBuilder.Append(alias.Trim());
                strBuilder.Append("='");
                // A null element makes id.ToString() throw NullReferenceException.
                strBuilder.Append(MakeSqlEscapeVarChar(id.ToString().Trim()));
                strBuilder.Append("'");
                strBuilder.Append(" OR ");
            }
            //去掉最后一个OR
            if (!strBuilder.ToString().Equals(string.Empty))
            {
                // Cuts the final " OR " and wraps the rest in parentheses so the group can be
                // ANDed into a larger WHERE; e.g. alias t.FID with ids a and b'c gives ( t.FID='a'
                // OR  t.FID='b''c').
                strBuilder.Remove(strBuilder.Length - strConnect.Length, strConnect.Length);
                strBuilder.Insert(0, "(");
                strBuilder.Append(")");
            }

           return strBuilder.ToString();
        }

        /// <summary>
        ///  转换为拼接条件的sql语句，条件中的常量可以选择不拼接引号
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="alias"></param>
        /// <param name="idList"></param>
        /// <param name="isNeedQuote"></param>
        /// <returns></returns>
        public static string ContactId<T>(List<T> idList, string alias, bool isNeedQuote)
        {
            // Matches the two-argument overload when isNeedQuote is true; when false each value
            // goes in bare and its quotes are not doubled, e.g. alias FID with ids 1 and 2 gives (
            // FID=1 OR  FID=2).
            if (idList == null || idList.Count == 0)
            {
                return "(1=1)";
            }
            StringBuilder strBuilder = new StringBuilder();
            string strConnect = " OR ";
            foreach (T id in idList)
            {
                //组装
                strBuilder.Append(" ");
                strBuilder.Append(alias.Trim());
                if (isNeedQuote)
                {
                    strBuilder.Append("='");
                }
                else
                {
                    strBuilder.Append("=");
                }
                if (isNeedQuote)
                {
                    strBuilder.Append(MakeSqlEscapeVarChar(id.ToString().Trim()));
                }
                else
                {
                    strBuilder.Append(id.ToString().Trim());
                }
                if (isNeedQuote)
                {
                    strBuilder.Append("'");
                }
                strBuilder.Append(" OR ");
            }
            //去掉最后一个OR
            if (!strBuilder.ToString().Equals(string.Empty))
            {
                strBuilder.Remove(strBuilder.Length - strConnect.Length, strConnect.Length);
                strBuilder.Insert(0, "(");
                strBuilder.Append(")");
            }

            return strBuilder.ToString();
        }

        /// <summary>
        ///  转换为拼接条件的sql语句
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="valueList"></param>
        /// <returns></returns>
        public static string ContactValueWithComma<T>(List<T> valueList, bool isNeedQuote)
        {
            // There is no null guard: a null valueList throws, and an empty one returns an empty
            // string.
            StringBuilder strBuider = new StringBuilder();
            foreach (T value in valueList)
            {
                if (isNeedQuote)
                {
                    // Convert.ToString maps a null element to an empty string, which becomes ''.
                    strBuider.Append("'" + MakeSqlEscapeVarChar(Convert.ToString(value)) + "'");
                }
                else
                {
                    // Unquoted values are appended as their ToString text; a null element adds
                    // nothing but still gets a comma.
                    strBuider.Append(value);
                }
                strBuider.Append(",");
            }
            //去掉最后的逗号
            if (strBuider.Length > 0)
            {
                // Drops the trailing comma; e.g. 1, 2, 3 unquoted give 1,2,3, and O'Neil quoted
                // gives 'O''Neil'.
                strBuider.Remove(strBuider.Length - 1, 1);
            }
            return strBuider.ToString();
        }

        /// <summary>
        /// 创建存储员工ID的临时表
        /// </summary>
        /// <param name="empIDList"></param>
        /// <returns></returns>
        public static string BuildTempEmpIDTable(List<Guid> empIDList)
        {
            // The script creates #EmpID, so it must run in the same session as the queries that
            // read it, and running it twice there fails because the table already exists.
            StringBuilder strSql = new StringBuilder();
            //建临时表
            strSql.Append(@"
                        Create Table #EmpID
                        (
                            FEmpID uniqueidentifier
                        )
                        ");

            foreach (var empId in empIDList)
            {
                // One sp_executesql insert per id, passing the GUID as a quoted literal to the
                // uniqueidentifier parameter @int; an empty list leaves the table empty but still
                // indexed.
                strSql.AppendFormat(@"
                      exec sp_executesql N'Insert Into #EmpID Values (@int)', 
                      N'@int uniqueidentifier',
                      @int={0}", "'" + empId.ToString() + "'");
            }

            strSql.Append(@"
                create clustered index idx_f on #EmpID(FEmpID)
            ");
            return strSql.ToString();
        }
        /// <summary>
        /// 创建存储主键的临时表
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public static string BuildTempPKIDTable(List<int> idList)
        {
            // Uses the same #EmpAttendID table and index names as the two-list overload, so only
            // one of these scripts can run in a session unless the table is dropped between them.
            StringBuilder strSql = new StringBuilder();
            //建临时表
            strSql.Append(@"
                        Create Table #EmpAttendID
                        (
                            FID int
                        )
                        ");

            foreach (var id in idList)
            {
                strSql.AppendFormat(@"
                      exec sp_executesql N'Insert Into #EmpAttendID Values (@id)', 
                      N'@id int',
                      @id={0}", id);
            }

            strSql.Append(@"
                    --创建临时表索引
                    CREATE INDEX idx_TempEmpAttendID
                    ON #EmpAttendID(FID)
                    ");
            return strSql.ToString();
        }

        /// <summary>
        /// 创建存储表
        /// </summary>
        /// <param name="calcIDList"></param>
        /// <param name="totalIDList"></param>
        /// <returns></returns>
        public static string BuildTempPKIDTable(List<int> calcIDList, List<int> totalIDList)
        {
            // Each row pairs calcIDList[i] with totalIDList[i] by position.
            StringBuilder strSql = new StringBuilder();
            //建临时表
            strSql.Append(@"
                        Create Table #EmpAttendID
                        (
                            CalcFID int, TotalFID int
                        )
                        ");

            // The loop is bounded by calcIDList only: a shorter totalIDList throws
            // ArgumentOutOfRangeException, and extra totals are ignored.
            for (int i=0;i<calcIDList.Count;i++)
            {
                strSql.AppendFormat(@"
                      exec sp_executesql N'Insert Into #EmpAttendID Values (@calcid, @totalid)', 
                      N'@calcid int,@totalid int',
                      @calcid={0},@totalid={1}", calcIDList[i], totalIDList[i]);
            }

            // The index covers both columns in the order CalcFID, TotalFID.
            strSql.Append(@"
                    --创建临时表索引
                    CREATE INDEX idx_TempEmpAttendID
                    ON #EmpAttendID(CalcFID, TotalFID)
                    ");
            return strSql.ToString();
        }

        /// <summary>
        /// 产生班次对应的指标值
        /// </summary>
        public static string ShiftExtendSql = @"
                        Select 
							mytable1.*,
							CASE 
	                            when FCheckIn1 is null then {0}
	                            else {0}+char(10)+char(13)+'('+convert(varchar(5),FMinCheckIn,108)+'~'+convert(varchar(5),FMaxCheckOut,108)+')' 
                            END
                            as FAptSubject,
                            convert(varchar(5),FMinCheckIn,108)+'~'+convert(varchar(5),FMaxCheckOut,108) as FShiftTime
                        INTO #shiftInfo
						From
						(
                             Select t1.*,
                                FCheckIn1 as FMinCheckIn,
                                CASE
								    When FCheckOut5 is not null Then FCheckOut5
								    When FCheckOut4 is not null Then FCheckOut4
								    When FCheckOut3 is not null Then FCheckOut3
								    When FCheckOut2 is not null Then FCheckOut2
								    When FCheckOut1 is not null Then FCheckOut1
								    Else
									    null
							    END 
                                as FMaxCheckOut,

                                CASE
                                    WHEN FShiftID=1000 THEN '1' --默认班次
                                    WHEN FShiftID=2 THEN '2'    --节假日班次
                                    WHEN FShiftID=15 THEN '3'   --周六班次
                                    WHEN FShiftID=16 THEN '4'   --周日班次
                                    ELSE '0'
                                END
                                as FAptLabel
                            FROM hr_ats_shiftinfo t1
						) mytable1
        ";

        /// <summary>
        /// 删除临时表
        /// </summary>
        public static string DropTmpSql = @"
                        DROP TABLE #ShiftInfo
        ";
    }
}
