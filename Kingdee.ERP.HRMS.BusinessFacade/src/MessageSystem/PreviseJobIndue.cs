/*
 * Builds the SQL and the HTML table for a warning about employees whose probation ends within a
 * date range. GetSearchSql turns the rule's unit codes into a code-prefix filter and then picks
 * one of two queries. When the rule has no schema, it uses a fixed join over employees, users,
 * primary positions, units and work info. Otherwise getCondition builds the query from the rule's
 * saved filter schema. Either query ends with two positional ? parameters that the caller binds to
 * the start and end of the range, and GetMessageBody renders that query's rows through the column
 * aliases both queries share.
 */
using System;
using System.Xml;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Resource;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	public class PreviseJobIndue : IPreviseJobBase
	{
		#region Construction

		public PreviseJobIndue()
		{
		}
		#endregion Construction

		#region Methods

		/// <summary>
		/// Each row whose UCode is not null becomes a LIKE prefix test with single quotes doubled,
		/// joined by OR and wrapped in one AND group. For codes 01 and 02 the filter is " AND (
		/// (D.Code Like '01%') OR (D.Code Like '02%')) ". With no rows the filter stays empty and
		/// no unit restriction applies.
		/// </summary>
		public string GetSearchSql(PreviseRule rule)
		{
			string searchSql = "";
			System.Data.DataTable dt = (System.Data.DataTable)rule.UnitCodes;
        
			for (int i = 0;i < dt.Rows.Count;i++)
			{
				if (dt.Rows != null && dt.Rows[i]["UCode"] != null)
				{
					if (searchSql == "")
						searchSql = " AND ( (D.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
					else
						searchSql += " OR (D.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
				}
			}
			// Closes the group only when at least one prefix test was added, so an empty filter
			// adds nothing to the query.
			if (searchSql != "")
				searchSql += ") ";

			string sql = null;
			// IndueDate is EnterDate plus ProbationTerm months, so a term of 3 ends three calendar
			// months after entry. Only active employees on a primary, undeleted position in an
			// active unit with Type_ 2 are kept, and only when their end date lies between the
			// first ? and the second ?, both inclusive.
			if (rule.SchemaID == Guid.Empty)
			{
				sql = @"SELECT A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,C.Name As PName, D.FullName As UName, 
												E.EnterDate, E.ProbationTerm, 
												DATEADD(Month, E.ProbationTerm, E.EnterDate) AS IndueDate
											FROM HM_Employees A 
                                            INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID
												INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
												INNER JOIN ORG_Position C ON C.ID = B.PositionID
												INNER JOIN ORG_Unit D ON C.UnitID = D.ID
												INNER JOIN HM_Em_WorkInfo E ON A.EM_ID = E.EM_ID
											WHERE A.Status = 1 
												AND B.IsPrimary = 1
												AND C.IsDelete = 0
												AND D.StatusID = 1
												AND (E.Type_ = 2) 
												AND (DATEADD(Month, E.ProbationTerm, E.EnterDate) >= ?) 
												AND (DATEADD(Month, E.ProbationTerm, E.EnterDate) <= ?)				
									";
				// The unit filter goes after the WHERE conditions because it begins with AND.
				sql += searchSql;
			}
			else
			{
				// The schema-based query names the unit table ORG_Unit instead of alias D, so the
				// prefix tests are rewritten before getCondition appends them.
				searchSql = searchSql.Replace("D.Code","ORG_Unit.Code");
				sql = getCondition(rule,searchSql);
			}

			return sql;
		}
		
		/// <summary>
		/// The header language follows cultureName, ignoring case: en gives English, zh-cht gives
		/// traditional Chinese, and any other value gives simplified Chinese. A null cultureName
		/// throws at ToLower, and an empty table yields the header row only.
		/// </summary>
		public string GetMessageBody(System.Data.DataTable dt, string cultureName, bool isFromWorkflow)
		{
			String messageBody = @"<table  cellspacing='0' cellpadding='0' class='solidborder reportTable' 
											bgcolor='white' bordercolor='#979795' border='1' width='100%'>
											<tr height='19px'style='background-color:#E3E3DA;'>";
			switch (cultureName.ToLower())
			{
				case "en":
					messageBody += @"<td>Employee Code</td><td>Employee Name</td><td>Org. Unit</td><td>Position</td><td>Trial Start Date</td><td>Trial Period</td><td>Trial Pass Date</td></tr>";
					break;
				case "zh-cht":
					messageBody += @"<td>職員代碼</td><td>員工姓名</td><td>組織單元</td><td>職位</td><td>試用期開始時間</td><td>試用期</td><td>轉正日期</td></tr>";
					break;
				default:
					messageBody += @"<td>职员代码</td><td>员工姓名</td><td>组织单元</td><td>职位</td><td>试用期开始时间</td><td>试用期</td><td>转正日期</td></tr>";
					break;
			}

			String empCode;

			// Text cells are HTML-encoded, but the EnterDate and IndueDate casts need real dates,
			// so a DBNull in either throws InvalidCastException. DataTable column lookups ignore
			// case, so "name" finds the Name alias of either query.
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				empCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty);
				messageBody += @"<tr height='19px'><td>" + System.Web.HttpUtility.HtmlEncode(empCode);
				messageBody += @"</td><td>" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["name"].ToString());
				messageBody += @"</td><td>" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["UName"].ToString());
				messageBody += @"</td><td>" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["PName"].ToString());
				messageBody += @"</td><td>" + ((DateTime)dt.Rows[i]["EnterDate"]).ToString("yyyy-MM-dd");
				messageBody += @"</td><td>" + dt.Rows[i]["ProbationTerm"].ToString();
				messageBody += @"</td><td>" + ((DateTime)dt.Rows[i]["IndueDate"]).ToString("yyyy-MM-dd");
				messageBody += @"</td></tr>";
			}

			messageBody += @"</table>";
			
			return messageBody;
		}

		/// <summary>
		/// Loads the filter schema's XML and builds the query from v_Report_Relation. The parser
		/// adds joins and WHERE text taken from that XML; the unit prefix filter and the fixed type
		/// and date conditions follow, each starting with AND. It returns an empty string for an
		/// empty SchemaID, although GetSearchSql calls it only for a non-empty one.
		/// </summary>
		private string getCondition(PreviseRule rule,string rangeCode)
		{
			Guid gSchemaId = rule.SchemaID;
			if (gSchemaId == Guid.Empty)
				return "";

			Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema s = new Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.FilterSchema(gSchemaId);
			XmlDocument doc = s.Content;

			string basicSql = @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name], 
                                ORG_Position.Name AS [PName], ORG_Unit.FullName AS [UName],
                                HM_Em_WorkInfo.EnterDate, HM_Em_WorkInfo.ProbationTerm, 
								DATEADD(Month, HM_Em_WorkInfo.ProbationTerm, HM_Em_WorkInfo.EnterDate) AS IndueDate
                                FROM v_Report_Relation 
                                JOIN HM_Employees ON v_Report_Relation.EM_ID = HM_Employees.EM_ID  And HM_Employees.Status = 1
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID 
                                JOIN ORG_Position ON v_Report_Relation.PositionID = ORG_Position.ID 
                                JOIN ORG_Unit ON v_Report_Relation.UnitID = ORG_Unit.ID 
                                JOIN HM_Em_WorkInfo ON HM_Employees.EM_ID = HM_Em_WorkInfo.EM_ID ";
			string sql = basicSql;
			// MakeJoinSql is given the base table name and the SQL built so far, and its output is
			// appended to that SQL.
			sql += Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser.MakeJoinSql(doc, "v_Report_Relation", sql);
			sql += Kingdee.ERP.HRMS.BusinessFacade.ReportSystem.SchemaContentParser.MakeWherewSql(doc);
			sql += rangeCode;
			// 这些条件与日期区间（两个 ?）每条规则都加：流程标志只关乎离退休预警，作业总会绑定这两个日期。
			sql += @" AND (HM_Em_WorkInfo.Type_ = 2) 
											AND (DATEADD(Month, HM_Em_WorkInfo.ProbationTerm, HM_Em_WorkInfo.EnterDate) >= ?) 
											AND (DATEADD(Month, HM_Em_WorkInfo.ProbationTerm, HM_Em_WorkInfo.EnterDate) <= ?)";
			return sql;
		}
		#endregion Methods
	}
}
