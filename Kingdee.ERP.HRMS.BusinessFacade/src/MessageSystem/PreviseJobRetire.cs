/*
 * Implements a retirement warning job. GetSearchSql turns a PreviseRule into SQL that selects
 * active employees nearing a retirement age, or holding pending retire records in a date window.
 * GetMessageBody renders the resulting rows as an HTML table. Two flags choose the SQL. A set
 * SchemaID routes through getCondition, which builds on report views and joins and conditions from
 * the filter schema. IsWorkFlow switches from age conditions to RetireDate bounds. Every branch
 * leaves two positional ? date parameters for the caller to bind, and GetMessageBody must get the
 * same workflow flag so the Age or RetireDate column it reads exists.
 */
#region

using System;
using System.Data;
using System.Net;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Data;

#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// 退休预警
    /// </summary>
    public class PreviseJobRetire : IPreviseJobBase
    {
        #region
        
        public PreviseJobRetire()
        {
        }

        #endregion 
       
        #region ### Methods's ###

        /// <summary>
        /// 搜索退休人员
        /// </summary>
        /// <returns></returns>
        public string GetSearchSql(PreviseRule rule)
        {
            // Each non-null UCode becomes a prefix LIKE on D.Code with single quotes doubled, and
            // the LIKEs are ORed inside one AND group. For example, codes 01 and 02 give AND (
            // (D.Code Like '01%') OR (D.Code Like '02%')).
            var strCode = "";
            DataTable tbUnit = rule.UnitCodes;
            for (int i = 0; i < tbUnit.Rows.Count; i++)
            {
                if (tbUnit.Rows != null && tbUnit.Rows[i]["UCode"] != null)
                {
                    string unitCode = tbUnit.Rows[i]["UCode"].ToString().Replace("'", "''");
                    if (strCode == "")
                    {
                        strCode = " AND ( (D.Code Like '" + unitCode + "%')";
                    }
                    else
                    {
                        strCode += " OR (D.Code Like '" + unitCode + "%')";
                    }
                }
            }

            // The closing parenthesis is added only when a code was written, so an empty UnitCodes
            // table adds no unit restriction.
            if (strCode != "")
            {
                strCode += ") ";
            }

            string strSql;

            // The age is spliced into the SQL as text by GetAgePreviseCondition.
            string ageStr = rule.RetirePreviseAge.ToString();

            //取方案
            if (rule.SchemaID == Guid.Empty)
            {
                // Age mode selects active employees in a primary, undeleted position of an active
                // unit. It excludes anyone with a retire record whose IsvalidStatus is 0, then
                // applies the age condition and unit filter.
                if (!rule.IsWorkFlow)
                {
                    string strCondition = GetAgePreviseCondition(rule.AgeRelation, ageStr);

                    // Age is whole years from days divided by 365.25. For example, 21914 days
                    // gives 59 and 21915 gives 60.
                    strSql =
                        @"SELECT A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,FLOOR(datediff(DY,A.Birthday,getdate())/365.25) AS Age,C.Name As PName, D.FullName As UName
									FROM HM_Employees A
                                        INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID
										INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
										INNER JOIN ORG_Position C ON C.ID = B.PositionID
										INNER JOIN ORG_Unit D ON C.UnitID = D.ID
										WHERE A.Status = 1 
											AND A.EM_ID NOT IN (SELECT DISTINCT EM_ID FROM Wf_biz_RetireInfo WHERE IsvalidStatus = 0)
											AND B.IsPrimary = 1
											AND C.IsDelete = 0
											AND D.StatusID = 1 " +
                        strCondition + strCode;
                }
                else
                {
                    // Workflow mode joins retire records with IsvalidStatus 0 and keeps those
                    // whose RetireDate lies between the two ? parameters, bound lower first, then
                    // upper.
                    strSql =
                        @"SELECT A.EM_ID,U.ID AS UserID,A.Code as EmpCode,A.Name,E.RetireDate,C.Name As PName, D.FullName As UName
									FROM HM_Employees A
                                        INNER JOIN HRMS_Users U ON U.FEmpID = A.EM_ID
										INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
										INNER JOIN ORG_Position C ON C.ID = B.PositionID
										INNER JOIN ORG_Unit D ON C.UnitID = D.ID
										INNER JOIN Wf_biz_RetireInfo E ON A.EM_ID = E.EM_ID
										WHERE A.Status = 1 
											AND B.IsPrimary = 1
											AND C.IsDelete = 0
											AND D.StatusID = 1
											AND E.IsvalidStatus = 0
											AND E.RetireDate >= ? 
											AND E.RetireDate <= ?" + strCode;
                }
            }
            else //处理方案
            {
                // The schema query names tables instead of using the D alias, so the unit filter
                // is rewritten to ORG_Unit.Code.
                strCode = strCode.Replace("D.Code", "ORG_Unit.Code");
                strSql = getCondition(rule, strCode);
            }

            return strSql;
        }

        /// <summary>
        /// 获取消息体
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="cultureName"></param>
        /// <param name="isFromWorkflow"></param>
        /// <returns></returns>
        public string GetMessageBody(DataTable dt, string cultureName, bool isFromWorkflow)
        {
            string msgBody =
                @"<div style='overflow:auto;width:100%;height:100%'><table id='myTable' ondblclick='f_retire_tableClick();' cellspacing='0' cellpadding='0' class='DataList' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>
							<tr  height='19px' style='background-color:#E3E3DA;'>";

            if (isFromWorkflow)
            {
                // Culture names are compared lower-cased. en and zh-cht get their own headers, and
                // every other culture gets Simplified Chinese; a null cultureName throws.
                switch (cultureName.ToLower())
                {
                    case "en":
                        msgBody +=
                            "<td>Employee Code</td><td>Employee Name</td><td>Org. Unit</td><td>Position</td><td>Retiring Date</td></tr>";
                        break;
                    case "zh-cht":
                        msgBody +=
                            "<td>職員代碼</td><td>員工姓名</td><td>組織單元</td><td>職位</td><td>離退日期</td></tr>";
                        break;
                    default:
                        msgBody +=
                            "<td>职员代码</td><td>员工姓名</td><td>组织单元</td><td>职位</td><td>离退日期</td></tr>";
                        break;
                }

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string empCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty);
                    // The cast throws on DBNull, so every workflow row needs a RetireDate. It is
                    // shown as yyyy-MM-dd.
                    string curDate = ((DateTime) dt.Rows[i]["RetireDate"]).ToString("yyyy-MM-dd");
                    // Every other cell goes through HtmlText, and the row id is the EM_ID. The
                    // "name" lookup finds the query's Name column because DataTable column lookup
                    // falls back to case-insensitive matching.
                    msgBody += "<tr height='19px' id='" + HtmlText(dt.Rows[i]["EM_ID"]) + "'><td>" + HtmlText(empCode) + "</td><td>" +
                               HtmlText(dt.Rows[i]["name"]) + "</td><td>" + HtmlText(dt.Rows[i]["UName"]) + "</td><td>" + HtmlText(dt.Rows[i]["PName"]) +
                               "</td><td>" + curDate + "</td></tr>";
                }
            }
            else
            {
                switch (cultureName.ToLower())
                {
                    case "en":
                        msgBody +=
                            "<td>Employee Code</td><td>Employee Name</td><td>Org. Unit</td><td>Position</td><td>Age</td></tr>";
                        break;
                    case "zh-cht":
                        msgBody += "<td>職員代碼</td><td>員工姓名</td><td>組織單元</td><td>職位</td><td>年齡</td></tr>";
                        break;
                    default:
                        msgBody += "<td>职员代码</td><td>员工姓名</td><td>组织单元</td><td>职位</td><td>年龄</td></tr>";
                        break;
                }

                // Reads the Age column, which only the non-workflow queries select.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var empCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty);
                    msgBody += "<tr height='19px' id='" + HtmlText(dt.Rows[i]["EM_ID"]) + "'><td>" + HtmlText(empCode) + "</td><td>" +
                               HtmlText(dt.Rows[i]["name"]) + "</td><td>" + HtmlText(dt.Rows[i]["UName"]) + "</td><td>" + HtmlText(dt.Rows[i]["PName"]) +
                               "</td><td>" + HtmlText(dt.Rows[i]["Age"]) + "</td></tr>";
                }
            }

            msgBody += "</table></div>";
            return msgBody;
        }

        #endregion


        #region ### Private' Methods ###

        private static string HtmlText(object value)
        {
            // Convert.ToString turns null and DBNull into an empty string before HTML encoding.
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// 按方案生成查询语句
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="rangeCode"></param>
        /// <returns></returns>
        private string getCondition(PreviseRule rule, string rangeCode)
        {
            Guid SchemaID = rule.SchemaID;
            // With no schema this returns an empty string. GetSearchSql only calls it when a
            // schema is set.
            if (SchemaID == Guid.Empty)
            {
                return "";
            }

            // The schema's XML content drives the extra joins and conditions that
            // SchemaContentParser appends.
            FilterSchema s = new FilterSchema(SchemaID);

            XmlDocument doc = s.Content;

            string strSql = "";


            string ageStr = rule.RetirePreviseAge.ToString();

            bool isFromWorkflow = rule.IsWorkFlow;
            string mainSql = "";
            if (isFromWorkflow)
            {
                // Both variants draw employees, positions and units through v_Report_Relation and
                // v_Report_StatInfo. This one adds the retire record join and RetireDate, and the
                // other selects Age.
                mainSql =
                    @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name], Wf_biz_RetireInfo.RetireDate, ORG_Position.Name AS [PName], ORG_Unit.FullName AS [UName]
                                FROM v_Report_Relation 
                                JOIN HM_Employees ON v_Report_Relation.EM_ID = HM_Employees.EM_ID  And HM_Employees.Status = 1
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID 
                                JOIN ORG_Position ON v_Report_Relation.PositionID = ORG_Position.ID 
                                JOIN ORG_Unit ON v_Report_Relation.UnitID = ORG_Unit.ID 
                                JOIN Wf_biz_RetireInfo ON HM_Employees.EM_ID = Wf_biz_RetireInfo.EM_ID ";
            }
            else
            {
                mainSql =
                    @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name], v_Report_StatInfo.Age AS [Age], ORG_Position.Name AS [PName], ORG_Unit.FullName AS [UName]
                                FROM v_Report_Relation 
                                JOIN HM_Employees ON v_Report_Relation.EM_ID = HM_Employees.EM_ID And HM_Employees.Status = 1
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID 
                                JOIN ORG_Position ON v_Report_Relation.PositionID = ORG_Position.ID 
                                JOIN ORG_Unit ON v_Report_Relation.UnitID = ORG_Unit.ID ";
            }

            strSql = mainSql;

            // Join text is generated from the schema and the query built so far, followed by the
            // schema's condition text. The unit range and the conditions after it begin with AND,
            // so the text before them must already contain a WHERE clause.
            strSql += SchemaContentParser.MakeJoinSql(doc, "v_Report_Relation", strSql);

            strSql += SchemaContentParser.MakeWherewSql(doc);

            strSql += rangeCode;



            if (!isFromWorkflow)
            {
                // The same age condition as the non-schema path, followed by the exclusion of
                // employees with pending retire records.
                string strCondition = GetAgePreviseCondition(rule.AgeRelation, ageStr);
                strCondition +=
                    " AND HM_Employees.EM_ID not in ( SELECT DISTINCT EM_ID FROM Wf_biz_RetireInfo WHERE IsvalidStatus = 0) ";
                strSql += strCondition;
            }
            else
            {
                // Pending retire records are bounded by the two positional date parameters, as in
                // the non-schema workflow query.
                strSql +=
                    @" AND Wf_biz_RetireInfo.IsvalidStatus = 0
								  AND Wf_biz_RetireInfo.RetireDate >= ? 
									AND Wf_biz_RetireInfo.RetireDate <= ?";
            }



            return strSql;
        }

        /// <summary>
        /// 获取年龄预警条件
        /// </summary>
        /// <param name="ageRelation"></param>
        /// <param name="ageValue"></param>
        /// <returns></returns>
        private string GetAgePreviseCondition(int ageRelation, string ageValue)
        {
            // Each variant adds two ? placeholders compared with the date the person reaches
            // ageValue years, DATEADD(yyyy, ageValue, Birthday), and requires a Birthday.
            string strCondition ;
            switch (ageRelation)
            {
                case 1:
                    // Relation 1 keeps people who reach the age inside the window or are already
                    // at or past it. Age here is the months difference divided by 12 with integer
                    // division, so 719 months gives 59 and 720 gives 60.
                    strCondition =
                        " AND ((DATEADD (yyyy, " + ageValue + @", Birthday) >= ? 
								AND DATEADD (yyyy," + ageValue + @", Birthday) <= ? ) OR (DATEDIFF(mm,Birthday,getdate())/12 >= " +
                        ageValue + ")) and Birthday is not null ";
                    break;
                case 2:
                    // Relation 2 keeps people already at or past the age whose anniversary falls
                    // outside the window.
                    strCondition =
                        " AND ( (DATEADD (yyyy, " + ageValue + @", Birthday) < ? 
								OR DATEADD (yyyy," + ageValue + @", Birthday) > ? ) AND (DATEDIFF(mm,Birthday,getdate())/12 >= " +
                        ageValue + ")) and Birthday is not null ";
                    break;
                default:
                    // Any other relation keeps only people who reach the age inside the window.
                    strCondition =
                        " AND DATEADD (yyyy, " + ageValue + @", Birthday) >= ? 
								AND DATEADD (yyyy," + ageValue + ", Birthday) <= ?  and Birthday is not null ";
                    break;
            }
            return strCondition;
        }

        #endregion
		
    }
}
