/*
 * Builds the search SQL and the HTML message body for certificate-expiry reminders. GetSearchSql
 * combines three pieces: unit-code prefix filters from rule.UnitCodes, a certificate-class filter
 * from FormatCondition, and either a fixed query or one built by getCondition from the rule's
 * filter schema. Both query forms end up holding two positional ? parameters on certificate
 * EndDate. GetMessageBody renders the rows of such a query as an HTML table with culture-dependent
 * headers.
 */
using System;
using System.Collections;
using System.Data;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.FileSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Pair = System.Web.UI.Pair;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// 证照到期提醒操作
	/// </summary>
	public class PreviseJobCertificate : IPreviseJobBase
	{
		/// <summary>
		/// 证照到期提醒将执行该方法进行查询符合条件的数据
		/// </summary>
		/// <param name="rule">提醒规则</param>
		public string GetSearchSql(PreviseRule rule)
		{
			// For unit codes A01 and B02 this becomes " AND ( (D.Code Like 'A01%') OR (D.Code Like
			// 'B02%')) ", with any single quote in a code doubled; a null UCode is skipped.
			string sRangeCode = "";
			DataTable dtUnitCode = rule.UnitCodes;

			for (int i = 0; i < dtUnitCode.Rows.Count; i++)
			{
				if (dtUnitCode.Rows != null && dtUnitCode.Rows[i]["UCode"] != null)
				{
					if (sRangeCode == "")
					{
						sRangeCode = " AND ( (D.Code Like '" + dtUnitCode.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
					}
					else
					{
						sRangeCode = sRangeCode + " OR (D.Code Like '" + dtUnitCode.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
					}
				}
			}

			// The closing parenthesis is added only when a code was written, so no codes means no
			// unit restriction.
			if (sRangeCode != "")
			{
				sRangeCode = sRangeCode + ") ";
			}

			string theCondition = FormatCondition(rule.CertificateClass);

			// With no certificate class chosen, the method returns an empty string and builds no
			// query.
			if (theCondition == "")
			{
				return "";
			}
			string theSql;

			if (rule.SchemaID == Guid.Empty)
			{
				// The fixed query keeps employees with Status 1 on their primary position, with
				// the position's IsDelete at 0 and the unit's StatusID at 1. It returns
				// certificates that have all three dates, and Maturity is BeginDate plus
				// UsefulLife months.
				theSql = @"
					SELECT DISTINCT A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,C.Name As PName, D.FullName As UName, 
						HM_EM_CertificateClass.FName As CertificateName,E.beginDate,E.UsefulLife, E.enddate,
						DATEADD(mm,E.UsefulLife,E.beginDate) AS Maturity
						FROM HM_Employees A 
                            INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID								
							INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
							INNER JOIN ORG_Position C ON C.ID = B.PositionID
							INNER JOIN ORG_Unit D ON C.UnitID = D.ID
							INNER JOIN HM_EM_Certificate E ON A.EM_ID = E.EM_ID AND E.UsefulLife is not null AND E.BeginDate is not null AND E.EndDate is not null 
							INNER JOIN HM_EM_CertificateClass ON E.FName = HM_EM_CertificateClass.ID
						WHERE A.Status = 1 
							AND B.IsPrimary = 1
							AND C.IsDelete = 0
							AND D.StatusID = 1
							 " + theCondition + @" AND E.EndDate >= ? 
                            AND E.EndDate <= ?" + sRangeCode;
			}
			else
			{
				// The schema query names the unit table ORG_Unit instead of alias D, so the prefix
				// filter is rewritten to match.
				sRangeCode = sRangeCode.Replace("D.Code", "ORG_Unit.Code");
				theSql = this.getCondition(rule, sRangeCode);
				// Here the class filter comes after the EndDate window, whereas the fixed query
				// places it before.
				theSql += theCondition;
			}
			return theSql;
		}
		/// <summary>
		/// 格式化证件字符串
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		private string FormatCondition(ArrayList list)
		{
			// Each item is a Pair whose Second is a class ID. One item X gives " AND
			// HM_EM_CertificateClass.ID ='X' ", and items X and Y give " AND
			// HM_EM_CertificateClass.ID in ( 'X','Y') ".
			string condition = "";
			if (list.Count == 0) return "";
			if (list.Count == 1)
			{
				condition = " AND HM_EM_CertificateClass.ID ='" +
					((Pair)list[0]).Second.ToString().Replace("'", "''") + "' ";
			}
			else
			{
				condition = " AND HM_EM_CertificateClass.ID in (";
				for (int i = 0; i < list.Count; i++)
				{
					if (i == 0)
					{
						condition = condition + " '" + ((Pair)list[i]).Second.ToString().Replace("'", "''") + "'";
					}
					else
					{
						condition = condition + ",'" + ((Pair)list[i]).Second.ToString().Replace("'", "''") + "'";
					}
				}
				condition = condition + ") ";
			}
			return condition;
		}
		/// <summary>
		/// 取得的消息的主体部分
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="cultureName"></param>
		/// <param name="isFromWorkflow"></param>
		/// <returns></returns>
		public string GetMessageBody(DataTable dt, string cultureName, bool isFromWorkflow)
		{
			// Double-clicking the table calls f_Certificate_tableClick, and each data row's id
			// attribute is that row's EM_ID.
			string msgHead = @"<table id='myTable' ondblclick='f_Certificate_tableClick();' cellspacing='0' cellpadding='0' class='DataList' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>
							<tr height='19px'style='background-color:#E3E3DA;'>";

			// The lower-cased culture values "en" and "zh-cht" get their own headers; any other
			// value, such as "zh-chs" or "en-us", falls to simplified Chinese.
			switch (cultureName.ToLower())
			{
				case "en":
					msgHead = msgHead + "<td>Employee Code</td><td>Employee Name</td><td>Org. Unit</td><td>Position</td><td>Doc name</td><td>Doc Valid Term</td><td>Doc Expiry Date</td></tr>";
					break;
				case "zh-cht":
					msgHead = msgHead + "<td>職員代碼</td><td>員工姓名</td><td>組織單元</td><td>職位</td><td>證件名稱</td><td>證件有效期</td><td>證件到期日</td></tr>";
					break;
				default:
					msgHead = msgHead + "<td>职员代码</td><td>员工姓名</td><td>组织单元</td><td>职位</td><td>证件名称</td><td>证件有效期</td><td>证件到期日</td></tr>";
					break;
			}
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				string maturity = "";
				// The expiry column shows enddate as yyyy-MM-dd, left blank for DBNull; the
				// query's Maturity column is not displayed.
				if (dt.Rows[i]["enddate"] != DBNull.Value)
				{
					DateTime dtDate = (DateTime)dt.Rows[i]["enddate"];
					maturity = dtDate.ToString("yyyy-MM-dd");
				}

				// EmpCode falls back to an empty string through DbUtils. Every cell value is
				// HTML-encoded, and UsefulLife gets a month suffix.
				string sEmpCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty);

				msgHead = msgHead + "<tr height='19px' id='" + HttpUtility.HtmlAttributeEncode(dt.Rows[i]["EM_ID"].ToString()) + "'>"
					+ "<td>" + HttpUtility.HtmlEncode(sEmpCode) + "</td>"
					+ "<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["name"].ToString()) + "</td>"
					+ "<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["UName"].ToString()) + "</td>"
					+ "<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["PName"].ToString()) + "</td>"
					+ "<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["CertificateName"].ToString()) + "</td>"
					+ "<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["UsefulLife"].ToString()) + "月</td>"
					+ "<td>" + maturity + "</td></tr>";
			}

			msgHead = msgHead + "</table>";

			return msgHead;
		}
		/// <summary>
		/// 依据方案取工作流中报表查询条件
		/// </summary>
		/// <param name="rule">规则对象</param>
		/// <param name="rangeCode">范围条件</param>
		/// <returns>查询条件</returns>
		private string getCondition(PreviseRule rule, string rangeCode)
		{
			Guid schemaID = rule.SchemaID;
			if (schemaID == Guid.Empty)
			{
				return "";
			}
			FilterSchema schema = new FilterSchema(schemaID);
			XmlDocument doc = schema.Content;

			// The base query starts from v_Report_Relation and keeps employees with Status 1 who
			// have an HRMS_Users row and certificates with all three dates. It takes the name from
			// v_Report_StatInfo.
			string theSql = @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name],
                                ORG_Position.Name AS [PName], ORG_Unit.FullName AS [UName],
						        HM_EM_CertificateClass.FName As CertificateName,HM_EM_Certificate.beginDate,HM_EM_Certificate.UsefulLife, HM_EM_Certificate.enddate,
						        DATEADD(mm,HM_EM_Certificate.UsefulLife,HM_EM_Certificate.beginDate) AS Maturity
                                FROM v_Report_Relation 
                                JOIN HM_Employees ON v_Report_Relation.EM_ID = HM_Employees.EM_ID And HM_Employees.Status = 1
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID 
                                JOIN ORG_Position ON v_Report_Relation.PositionID = ORG_Position.ID 
                                JOIN ORG_Unit ON v_Report_Relation.UnitID = ORG_Unit.ID 
                                JOIN HM_EM_Certificate ON v_Report_Relation.EM_ID = HM_EM_Certificate.EM_ID 
                                            AND HM_EM_Certificate.UsefulLife is not null 
                                            AND HM_EM_Certificate.BeginDate is not null 
                                            AND HM_EM_Certificate.EndDate is not null 
							    JOIN HM_EM_CertificateClass ON HM_EM_Certificate.FName = HM_EM_CertificateClass.ID ";
			// The schema's XML adds joins and then WHERE text through SchemaContentParser; the
			// unit range and the date window follow, in that order.
			string sql = theSql;
			sql += SchemaContentParser.MakeJoinSql(doc, "v_Report_Relation", sql);
			sql += SchemaContentParser.MakeWherewSql(doc);
			sql += rangeCode;

			// 这些条件与日期区间（两个 ?）每条规则都加：流程标志只关乎离退休预警，作业总会绑定这两个日期。
                sql += @" AND HM_EM_Certificate.EndDate >= ? 
                                  AND HM_EM_Certificate.EndDate <= ?";
			return sql;
		}
	}
}
