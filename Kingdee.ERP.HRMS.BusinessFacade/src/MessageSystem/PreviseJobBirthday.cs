/*
 * Builds the SQL and e-mail HTML for two birthday reminder jobs that implement IPreviseJobBase.
 * One job covers employees with status 3 whose unit comes from HM_EM_OutOfPositionManageUnit. The
 * other covers employees with status 1 through their primary position. GetSearchSql returns a
 * query with @minDate and @maxDate parameters that finds people whose birthday falls in that
 * window. With an empty SchemaID it uses a fixed query; otherwise getCondition builds the query
 * from the rule's filter schema, and both paths append the rule's unit-code filter. GetMessageBody
 * turns the query's rows into an HTML table whose header language follows the culture name.
 */
#region Using directives

using System;
using System.Data;
using System.Net;
using Kingdee.ERP.HRMS.BusinessRules.RCSystem;
using Kingdee.ERP.HRMS.BusinessRules.ReportSystem;
using Kingdee.ERP.HRMS.BusinessRules.SystemManager;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// Lists employees with status 3, taking each one's unit from the current (IsCurStatus = 1)
    /// HM_EM_OutOfPositionManageUnit row; its table has no position column.
    /// </summary>
    public class PreviseJobBirthdayOfRetireEmp : IPreviseJobBase
    {
        public PreviseJobBirthdayOfRetireEmp()
        {
        }

        /// <summary>
        /// 获得查询的SQL
        /// </summary>
        public string GetSearchSql(PreviseRule rule)
        {
            #region 生成挂靠组织代码过滤条件
            // Turns each UCode row into a prefix LIKE test and ORs them inside one AND group. For
            // example, codes 01 and 0203 give " AND ( (C.Code Like '01%') OR (C.Code Like
            // '0203%')) ". Single quotes are doubled so a code cannot end the SQL literal. An
            // empty UnitCodes table leaves the string empty, so no unit restriction is added.
            string unitCodeCon = "";
            DataTable dt = rule.UnitCodes;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A DBNull UCode passes this test, because DBNull is not null. It then becomes an
                // empty prefix, Like '%', which matches every unit code.
                if (dt.Rows != null && dt.Rows[i]["UCode"] != null)
                {
                    if (unitCodeCon == "")
                    {
                        unitCodeCon = " AND ( (C.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                    else
                    {
                        unitCodeCon = unitCodeCon + " OR (C.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                }
            }
            // The closing parenthesis is added only when a first clause has opened the group;
            // otherwise the empty string stays valid to append.
            if (unitCodeCon != "")
            {
                unitCodeCon += ") ";
            }
            #endregion

            string sql;
            if (rule.SchemaID == Guid.Empty)
            {
                // Each birthday is moved into the year of @minDate and into the year of @maxDate,
                // and the row qualifies if either lands in the window. This covers windows that
                // cross a year end: for late December to early January, a 2 January birthday moved
                // into the first year falls before the window, but moved into the second year
                // falls inside. Birthday_date moves the birthday into the current year for
                // sorting. DATEADD puts a 29 February birthday on 28 February in a non-leap year.
                sql = @"SELECT A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,A.Birthday, C.FullName As UName,DATEADD (yyyy, YEAR(GETDATE ())-YEAR(Birthday), Birthday) As Birthday_date
									FROM HM_Employees A
                                        INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID
										Inner Join HM_EM_OutOfPositionManageUnit B On B.EM_ID = A.EM_ID   And B.IsCurStatus = 1
										INNER JOIN ORG_Unit C ON B.UnitID = C.ID
										WHERE A.Status = 3 
											And (DATEADD (yyyy, YEAR(@minDate)-YEAR(Birthday), Birthday) between @minDate and @maxDate
													OR  DATEADD (yyyy, YEAR(@maxDate)-YEAR(Birthday), Birthday) between @minDate and @maxDate)" + unitCodeCon
                   + " order by Birthday_Date ,C.OrderCode  Asc";
            }
            else
            {
                // The schema-based query names the unit table ORG_Unit and has no alias C, so the
                // filter must be rewritten before being appended verbatim.
                unitCodeCon = unitCodeCon.Replace("C.Code", "ORG_Unit.Code");
                sql = getCondition(rule, unitCodeCon);
            }
            return sql;
        }

        /// <summary>
        /// 邮件内容
        /// </summary>
        public string GetMessageBody(DataTable dt, string cultureName, bool isFromWorkflow)
        {
            // The header row is picked by lower-cased culture, so "EN" matches "en", while "en-US"
            // or any other value falls to the simplified Chinese default; a null cultureName
            // throws on ToLower. The loop reads "name" while the queries alias Name; DataTable
            // column lookup resolves this without regard to case.
            string retval = @"<div style='overflow:auto;width:100%;height:100%'><table  cellspacing='0' cellpadding='0' class='solidborder reportTable' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>
							<tr  height='19px' style='background-color:#E3E3DA;'>";
                switch (cultureName.ToLower())
                {
                    case "en":
                        retval += "<td>Retire Employee Code</td><td>Retire Employee Name</td><td>Org. Unit</td><td>Birthday</td></tr>";
                        break;
                    case "zh-cht":
                        retval += "<td>離退休人員代碼</td><td>離退休人員姓名</td><td>掛靠組織單元</td><td>出生日期</td></tr>";
                        break;
                    default:
                        retval += "<td>离退休人员代码</td><td>离退休人员姓名</td><td>挂靠组织单元</td><td>出生日期</td></tr>";
                        break;
                }
            // Rows must provide EmpCode, name, UName and Birthday. Text values are HTML-encoded.
            // Birthday is cast to DateTime; a DBNull value gets an empty cell.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                String sEmpCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], String.Empty);
                retval += "<tr height='19px'><td>" + WebUtility.HtmlEncode(sEmpCode) + "</td><td>" + WebUtility.HtmlEncode(dt.Rows[i]["name"].ToString()) + "</td><td>"
                    + WebUtility.HtmlEncode(dt.Rows[i]["UName"].ToString()) + "</td><td>" + (Convert.IsDBNull(dt.Rows[i]["Birthday"]) ? string.Empty : ((DateTime)dt.Rows[i]["Birthday"]).ToString("yyyy-MM-dd")) + "</td></tr>";
            }
            // With no rows the result is a table holding only the header row.
            retval += "</table></div>";
            return retval;
        }
        /// <summary>
        /// 根据筛选方式id，查询条件
        /// </summary>
        private string getCondition(PreviseRule rule, string rangeCode)
        {
            //获取离退休人员
            Guid filterSchemaID = rule.SchemaID;
            // GetSearchSql calls this only with a non-empty SchemaID, so the empty-string return
            // is not reached from there.
            if (filterSchemaID == Guid.Empty)
            {
                return "";
            }
            // The filter schema's XML content drives the extra joins and WHERE text appended
            // below.
            FilterSchema schema = new FilterSchema(filterSchemaID);
            System.Xml.XmlDocument doc = schema.Content;
            int retirePreviseAge = rule.RetirePreviseAge;
            bool isWorkflow = rule.IsWorkFlow;

            // Column names match the fixed query's, so GetMessageBody reads either result the same
            // way. The status 3 test sits in the join condition here rather than in a WHERE
            // clause.
            string sql = @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name],HM_Employees.Birthday, ORG_Unit.FullName AS [UName],
									DATEADD (yyyy, YEAR(GETDATE ())-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) As Birthday_date
                                FROM HR_V_OutOfPosition_Relation 
                                JOIN HM_Employees ON HR_V_OutOfPosition_Relation.EM_ID = HM_Employees.EM_ID And HM_Employees.Status = 3
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON HR_V_OutOfPosition_Relation.EM_ID = v_Report_StatInfo.EM_ID  
                                JOIN ORG_Unit ON HR_V_OutOfPosition_Relation.UnitID = ORG_Unit.ID ";
            // The pieces are appended in clause order: extra joins first, then the schema's WHERE
            // text, then the unit filter and birthday window. The last two begin with AND, so they
            // need a WHERE clause already in place before them.
            sql += SchemaContentParser.MakeJoinSql(doc, "HR_V_OutOfPosition_Relation", sql);

            sql += SchemaContentParser.MakeWherewSql(doc);
            sql += rangeCode;
            // 生日区间与排序每条规则都加：流程标志只关乎离退休预警，作业总会填入 @minDate、@maxDate。
            sql += @" AND (DATEADD (yyyy, YEAR(@minDate)-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) between @minDate and @maxDate
									OR  DATEADD (yyyy, YEAR(@maxDate)-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) between @minDate and @maxDate)
								order by Birthday_Date ,ORG_Unit.OrderCode,ORG_Unit.Code Asc ";
            return sql;
        }
    }


    /// <summary>
    /// Lists employees with status 1 through their primary position, adding the position name
    /// (PName) as an extra column.
    /// </summary>
    public class PreviseJobBirthday : IPreviseJobBase
    {
        public PreviseJobBirthday()
        {
        }


        /// <summary>
        /// 获得查询的SQL
        /// </summary>
        public string GetSearchSql(PreviseRule rule)
        {
            #region 生成挂靠组织代码过滤条件
            // Same prefix filter as the retiree job, except that the unit alias here is D.
            string unitCodeCon = "";
            DataTable dt = rule.UnitCodes;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows != null && dt.Rows[i]["UCode"] != null)
                {
                    if (unitCodeCon == "")
                    {
                        unitCodeCon = " AND ( (D.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                    else
                    {
                        unitCodeCon = unitCodeCon + " OR (D.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                }
            }
            if (unitCodeCon != "")
            {
                unitCodeCon += ") ";
            }
            #endregion

            string sql;
            if (rule.SchemaID == Guid.Empty)
            {
                // Only primary-position rows count, with a position not deleted and a unit whose
                // StatusID is 1. The birthday window works as in the retiree query. Ties on
                // Birthday_date sort by unit OrderCode, then by position code.
                sql = @"
								SELECT A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,A.Birthday,C.Name As PName, D.FullName As UName,DATEADD (yyyy, YEAR(GETDATE ())-YEAR(Birthday), Birthday) As Birthday_date
									FROM HM_Employees A
                                        INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID
										INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
										INNER JOIN ORG_Position C ON C.ID = B.PositionID
										INNER JOIN ORG_Unit D ON C.UnitID = D.ID
										WHERE A.Status = 1 
											AND B.IsPrimary = 1
											AND C.IsDelete = 0
											AND D.StatusID = 1
											And (DATEADD (yyyy, YEAR(@minDate)-YEAR(Birthday), Birthday) between @minDate and @maxDate
													OR  DATEADD (yyyy, YEAR(@maxDate)-YEAR(Birthday), Birthday) between @minDate and @maxDate)" + unitCodeCon
                   + " order by Birthday_Date ,D.OrderCode,C.Code Asc";
            }
            else
            {
                // Rewrites the D alias to ORG_Unit.Code, since the schema query uses table names.
                unitCodeCon = unitCodeCon.Replace("D.Code", "ORG_Unit.Code");
                sql = getCondition(rule, unitCodeCon);
            }
            return sql;
        }

        /// <summary>
        /// 邮件内容
        /// </summary>
        public string GetMessageBody(DataTable dt, string cultureName, bool isFromWorkflow)
        {
            // Five header columns here, one more than the retiree table, to hold PName.
            string retval = @"<div style='overflow:auto;width:100%;height:100%'><table  cellspacing='0' cellpadding='0' class='solidborder reportTable' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>
							<tr  height='19px' style='background-color:#E3E3DA;'>";
            switch (cultureName.ToLower())
                {
                    case "en":
                        retval += "<td>Employee Code</td><td>Employee Name</td><td>Org. Unit</td><td>Position</td><td>Birthday</td></tr>";
                        break;
                    case "zh-cht":
                        retval += "<td>職員代碼</td><td>員工姓名</td><td>組織單元</td><td>職位</td><td>出生日期</td></tr>";
                        break;
                    default:
                        retval += "<td>职员代码</td><td>员工姓名</td><td>组织单元</td><td>职位</td><td>出生日期</td></tr>";
                        break;
                }
            // Rows must also carry PName. A DBNull Birthday gets an empty cell.
            for (int i = 0; i < dt.Rows.Count; i++)
			{
                String sEmpCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], String.Empty);
				retval += "<tr height='19px'><td>" + WebUtility.HtmlEncode(sEmpCode) + "</td><td>" + WebUtility.HtmlEncode(dt.Rows[i]["name"].ToString()) + "</td><td>"
					+ WebUtility.HtmlEncode(dt.Rows[i]["UName"].ToString())+ "</td><td>" + WebUtility.HtmlEncode(dt.Rows[i]["PName"].ToString()) + "</td><td>" + (Convert.IsDBNull(dt.Rows[i]["Birthday"]) ? string.Empty : ((DateTime)dt.Rows[i]["Birthday"]).ToString("yyyy-MM-dd")) +"</td></tr>";
			}
			retval += "</table></div>";
			return retval;
		}

		/// <summary>
		/// 根据筛选方式id，查询条件
		/// </summary>
		private string getCondition(PreviseRule rule, string rangeCode)
		{
			//查询生日提醒员工（根据选择方式）
			Guid filterSchemaID = rule.SchemaID;
			if (filterSchemaID == Guid.Empty)
			{
			    return "";
			}
			FilterSchema schema = new FilterSchema(filterSchemaID);
			System.Xml.XmlDocument doc = schema.Content;
			int retirePreviseAge = rule.RetirePreviseAge;
			bool isWorkflow = rule.IsWorkFlow;

			// v_Report_Relation supplies both PositionID and UnitID, which is why position and
			// unit are joined from it directly.
			string sql = @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name],HM_Employees.Birthday, ORG_Position.Name AS [PName], ORG_Unit.FullName AS [UName],
								 	DATEADD (yyyy, YEAR(GETDATE ())-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) As Birthday_date
                                FROM v_Report_Relation 
                                JOIN HM_Employees ON v_Report_Relation.EM_ID = HM_Employees.EM_ID And HM_Employees.Status = 1
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID 
                                JOIN ORG_Position ON v_Report_Relation.PositionID = ORG_Position.ID 
                                JOIN ORG_Unit ON v_Report_Relation.UnitID = ORG_Unit.ID ";
			// The base relation name passed in is v_Report_Relation, matching the FROM clause
			// above.
			sql += SchemaContentParser.MakeJoinSql(doc, "v_Report_Relation", sql);

			sql += SchemaContentParser.MakeWherewSql(doc);
			sql += rangeCode;
			// 生日区间与排序每条规则都加：流程标志只关乎离退休预警，作业总会填入 @minDate、@maxDate。
			sql += @" And (DATEADD (yyyy, YEAR(@minDate)-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) between @minDate and @maxDate
									OR  DATEADD (yyyy, YEAR(@maxDate)-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) between @minDate and @maxDate)
								order by Birthday_Date ,ORG_Unit.OrderCode,ORG_Position.Code Asc ";
			return sql;
		}
    }
}
