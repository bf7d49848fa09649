/*
 * Builds the contract expiry reminder: GetSearchSql returns SQL finding current contracts whose
 * end date lies in a range, and GetMessageBody turns the resulting rows into an HTML table. A rule
 * without a filter schema gets a fixed query; a rule with one goes through getCondition, which
 * builds on report views plus joins and filters taken from the schema. Both queries carry two
 * positional ? placeholders for the lower and upper end date and expose the column aliases
 * GetMessageBody reads by name.
 */
using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks.Query;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// 有效合同到期提醒
    /// </summary>
    public class PreviseJobContract : IPreviseJobBase
    {
        /// <summary>
        /// 有效合同到期提醒
        /// </summary>
        public PreviseJobContract() { }

        /// <summary>
        /// 获取查询语句
        /// </summary>
        /// <param name="rule">提醒规则</param>
        /// <returns>查询语句</returns>
        public string GetSearchSql(PreviseRule rule)
        {
            string rangeCode = "";
            System.Data.DataTable dt = rule.UnitCodes;
            // Turns each unit code into a prefix match ORed inside one AND group; e.g. codes 01
            // and 02 give AND ( (D.Code Like '01%') OR (D.Code Like '02%')). With no codes the
            // clause stays empty and no unit filter applies.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows != null && dt.Rows[i]["UCode"] != null)
                {
                    if (rangeCode == "")
                    {
                        rangeCode = " AND ( (D.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                    else
                    {
                        rangeCode += " OR (D.Code Like '" + dt.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                }
            }
            if (rangeCode != "")
            {
                rangeCode += ") ";
            }

            string Sql;
            if (rule.SchemaID == Guid.Empty)
            {
                // Keeps active employees with a user account, their primary position in an
                // undeleted position and active unit, and their current contract with an end date;
                // Maturity is the signature date plus Expiration months.
                Sql = @"SELECT DISTINCT A.EM_ID,U.ID as userid, A.Code as EmpCode, A.Name,C.Name As PName, D.FullName As UName, 
									E.ID as ContractID,F.Name As ContractName,E.SignatureDate,E.EndDate, 
									DATEADD(mm,E.Expiration,E.SignatureDate) AS Maturity
									FROM HM_Employees A 					
                                            INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID					
											INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
											INNER JOIN ORG_Position C ON C.ID = B.PositionID
											INNER JOIN ORG_Unit D ON C.UnitID = D.ID
											INNER JOIN HM_EM_Contracts E ON A.EM_ID = E.EM_ID AND E.EndDate is not null
											INNER JOIN HM_EM_ContractInfo F ON E.ContractID = F.ContractID
										WHERE A.Status = 1 
											AND B.IsPrimary = 1
											AND C.IsDelete = 0
											AND D.StatusID = 1
											AND E.IsCurrentStatus =1
											AND E.EndDate >= ? 
											AND E.EndDate <= ?" + rangeCode;
            }
            else//自定义报表
            {
                // The custom query uses table names instead of alias D, so the unit filter is
                // rewritten to ORG_Unit.Code; the filter has no ? of its own, so the two date
                // parameters keep their order in either query.
                rangeCode = rangeCode.Replace("D.Code", "ORG_Unit.Code");
                Sql = getCondition(rule, rangeCode);
            }
            return Sql;
        }

        /// <summary>
        /// 消息的内容体
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="cultureName">语言类型</param>
        /// <param name="isFromWorkflow">是否来自于工作流</param>
        /// <returns>消息内容</returns>
        public string GetMessageBody(System.Data.DataTable dt, string cultureName, bool isFromWorkflow)
        {
            string body = @"<table id='ContractTable' cellspacing='0' cellpadding='0' class='DataList' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>
							<tr height='19px'style='background-color:#E3E3DA;'>";
            // Header language is English for en, traditional Chinese for zh-cht and simplified
            // Chinese otherwise; cultureName must not be null.
            switch (cultureName.ToLower())
            {
                case "en":
                    body += "<td>Employee Code</td><td>Employee Name</td><td>Org. Unit Full Name</td><td>Position</td><td>Contract name</td><td>Contract Expiry Date</td></tr>";
                    break;
                case "zh-cht":
                    body += "<td>職員代碼</td><td>員工姓名</td><td>組織單元全稱</td><td>職位</td><td>合同名稱</td><td>合同到期日</td></tr>";
                    break;
                default:
                    body += "<td>职员代码</td><td>员工姓名</td><td>组织单元全称</td><td>职位</td><td>合同名称</td><td>合同到期日</td></tr>";
                    break;
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string sEndDate = "";
                string empCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty);
                if (dt.Rows[i]["EndDate"] != System.DBNull.Value)
                {
                    DateTime endDate = (DateTime)(dt.Rows[i]["EndDate"]);
                    sEndDate = endDate.ToString("yyyy-MM-dd");
                }
                // Each row carries the employee and contract ids as id and cid attributes and
                // lists cells in header order; "name" finds the Name alias because DataTable
                // column lookup falls back to a case-insensitive match.
                body = body + "<tr height='19px' id='" + HtmlEncode(dt.Rows[i]["EM_ID"].ToString()) + "' cid='" + HtmlEncode(dt.Rows[i]["ContractID"].ToString()) + "'><td>" + HtmlEncode(empCode) + "</td><td>" + HtmlEncode(dt.Rows[i]["name"].ToString()) + "</td><td>" + HtmlEncode(dt.Rows[i]["UName"].ToString()) +
                    "</td><td>" + HtmlEncode(dt.Rows[i]["PName"].ToString()) + "</td><td>" + HtmlEncode(dt.Rows[i]["ContractName"].ToString()) + "</td><td>" + sEndDate + "</td></tr>";
            }
            body = body + "</table>";

            return body;
        }

        private static string HtmlEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // Replaces & first so the entities added by later replacements are not escaped again;
            // e.g. a<b&c becomes a&lt;b&amp;c.
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        private string getCondition(PreviseRule rule, string rangeCode)
        {
            Guid schemaId = rule.SchemaID;
            if (schemaId == Guid.Empty)
                return "";
            FilterSchema schema = new FilterSchema(schemaId);
            XmlDocument content = schema.Content;

            // Starts from v_Report_Relation and joins employee, user, statistics, position, unit
            // and contract tables; contracts without an end date drop out at the join.
            string Sql = @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name], 
                                ORG_Position.Name AS [PName], ORG_Unit.FullName AS [UName],HM_EM_Contracts.ID as ContractID,
                                HM_EM_ContractInfo.Name As ContractName,HM_EM_Contracts.SignatureDate,HM_EM_Contracts.EndDate, 
								DATEADD(mm,HM_EM_Contracts.Expiration,HM_EM_Contracts.SignatureDate) AS Maturity
                                FROM v_Report_Relation 
                                JOIN HM_Employees ON v_Report_Relation.EM_ID = HM_Employees.EM_ID  And HM_Employees.Status = 1
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID 
                                JOIN ORG_Position ON v_Report_Relation.PositionID = ORG_Position.ID 
                                JOIN ORG_Unit ON v_Report_Relation.UnitID = ORG_Unit.ID 
                                INNER JOIN HM_EM_Contracts ON HM_Employees.EM_ID = HM_EM_Contracts.EM_ID AND HM_EM_Contracts.EndDate is not null
								INNER JOIN HM_EM_ContractInfo ON HM_EM_Contracts.ContractID = HM_EM_ContractInfo.ContractID ";

            // Appends the joins the schema content calls for, given the base view name and the SQL
            // so far, and then the schema's filter text.
            Sql += SchemaContentParser.MakeJoinSql(content, "v_Report_Relation", Sql);

            //自定义报表
            Sql += SchemaContentParser.MakeWherewSql(content);

            // The unit filter and the trailing conditions both begin with AND and follow the
            // schema filter text, ahead of the two date placeholders.
            Sql += rangeCode;

            // 这些条件与日期区间（两个 ?）每条规则都加：流程标志只关乎离退休预警，作业总会绑定这两个日期。
            Sql += @" AND HM_EM_Contracts.IsCurrentStatus =1
									AND HM_EM_Contracts.EndDate >= ? 
										AND HM_EM_Contracts.EndDate <= ? ";

            return Sql;
        }
    }
}
