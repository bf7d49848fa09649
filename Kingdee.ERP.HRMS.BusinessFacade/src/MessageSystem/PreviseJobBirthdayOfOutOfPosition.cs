/*
 * Builds the query and the HTML message for birthday reminders about out-of-position employees, as
 * one IPreviseJobBase job. GetSearchSql turns the rule's unit codes into a prefix filter. It
 * returns either a fixed query or, when the rule names a filter schema, one built by getCondition
 * from the schema's XML. Both queries expect @minDate and @maxDate parameters and add a
 * Birthday_date column, the birthday moved into the current year, used for sorting. GetMessageBody
 * turns the returned rows into a localized table.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Data.Common;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.Data.DataBase;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using System.Xml;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    public class PreviseJobBirthdayOfOutOfPosition:IPreviseJobBase
    {
        public PreviseJobBirthdayOfOutOfPosition()
        {
        }

        /// <summary>
        /// 员工生日提醒
        /// </summary>
        /// <param name="rule"></param>
        /// <returns></returns>
        public string GetSearchSql(PreviseRule rule)
        {
            string ucodeWhere="";
            DataTable DT = rule.UnitCodes;
            // Each UCode becomes a LIKE prefix test joined by OR, with single quotes doubled;
            // codes 01 and 02 give " AND ( (C.Code Like '01%') OR (C.Code Like '02%')) " once the
            // closing bracket is added below.
            for (int i=0;i<DT.Rows.Count;i++)
            {
                if (DT.Rows!=null && DT.Rows[i]["UCode"]!=null)
                {
                    if(ucodeWhere=="")
                    {
                        //分公司修改为挂靠组织单元
                        ucodeWhere = " AND ( (C.Code Like '" + DT.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";

                    }else
                    {
                        ucodeWhere = ucodeWhere + " OR (C.Code Like '" + DT.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                        
                    }
                }
               
            }
            // The bracket is closed only when some code produced a test, so a rule with no codes
            // adds no unit filter at all.
            if(ucodeWhere!="")
            {
                ucodeWhere=ucodeWhere+") ";
            }
            string sql;
            if(rule.SchemaID == Guid.Empty)
            {
                    // Selects status 4 employees with a current out-of-position unit record and a
                    // user account. Each birthday is moved into the year of @minDate and into the
                    // year of @maxDate, so a range that crosses a year end, such as late December
                    // to early January, still matches birthdays in both months.
                    sql = @"SELECT A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,A.Birthday, C.FullName As UName,DATEADD (yyyy, YEAR(GETDATE ())-YEAR(Birthday), Birthday) As Birthday_date
									FROM HM_Employees A
                                        INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID
									    Inner Join HM_EM_OutOfPositionManageUnit B On B.EM_ID = A.EM_ID   And B.IsCurStatus = 1
										INNER JOIN ORG_Unit C ON B.UnitID = C.ID
										WHERE A.Status = 4 
											And (DATEADD (yyyy, YEAR(@minDate)-YEAR(Birthday), Birthday) between @minDate and @maxDate
												OR  DATEADD (yyyy, YEAR(@maxDate)-YEAR(Birthday), Birthday) between @minDate and @maxDate)" + ucodeWhere + " order by Birthday_Date ,C.OrderCode  Asc";
            }
            else
            {   
                // The schema query names ORG_Unit directly instead of the alias C, so the prefix
                // filter is rewritten to match it.
                ucodeWhere = ucodeWhere.Replace("C.Code", "ORG_Unit.Code");
                sql = getCondition(rule,ucodeWhere);               
            }
            return sql;
        }

        public string GetMessageBody(System.Data.DataTable dt, string cultureName, bool isFromWorkflow)
        {
            string messageBody = "<div style='overflow:auto;width:100%;height:100%'><table  cellspacing='0' cellpadding='0' class='solidborder reportTable' "
                + "bgcolor='white' bordercolor='#979795' border='1' width='100%'>"
                + "<tr  height='19px' style='background-color:#E3E3DA;'>";
            // cultureName must be non-null; "en" and "zh-cht" pick English and traditional Chinese
            // headers, and any other value gets simplified Chinese.
            switch (cultureName.ToLower())
            {
                case "en":
                    messageBody += "<td>OutOfPosition Employee Code</td><td>OutOfPosition Employee Name</td><td>Org. Unit</td><td>Birthday</td></tr>";
                    break;
                case "zh-cht":
                    messageBody += "<td>不在職人員代碼</td><td>不在職人員姓名</td><td>掛靠組織單元</td><td>出生日期</td></tr>";
                    break;
                default:
                    messageBody += "<td>不在职人员代码</td><td>不在职人员姓名</td><td>挂靠组织单元</td><td>出生日期</td></tr>";
                    break;
            }
            // Rows must carry EmpCode, Name, UName and Birthday; DataTable column lookup ignores
            // case when unambiguous, so "name" finds Name.
            for (int i = 0; i < dt.Rows.Count; i++)
            {

                string empCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty) ;
                // Text cells are HTML-encoded before they go into the table. Birthday is cast to
                // DateTime; a row whose Birthday is null gets an empty cell.
                messageBody += "<tr height='19px'><td>" + HttpUtility.HtmlEncode(empCode) + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["name"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["UName"].ToString()) + "</td><td>" + (Convert.IsDBNull(dt.Rows[i]["Birthday"]) ? string.Empty : ((DateTime)dt.Rows[i]["Birthday"]).ToString("yyyy-MM-dd")) + "</td></tr>";
            }
            messageBody += "</table></div>";
            return messageBody;
        }

        /// <summary>
        /// 有过滤条件时查询语句
        /// </summary>
        /// <returns></returns>
        private string getCondition(PreviseRule rule, string rangeCode)
        {
            Guid SchemaID = rule.SchemaID;
            // Returns an empty string for an empty schema ID, though GetSearchSql only calls this
            // with a non-empty one.
            if (SchemaID == Guid.Empty)
            {
                return "";
            }

            // The schema's XML content drives the extra joins and where conditions appended below.
            FilterSchema schema = new FilterSchema(SchemaID);
            XmlDocument document = schema.Content;

            bool isWorkFlow = rule.IsWorkFlow;

            // Starts from the out-of-position relation view, keeping only status 4 employees who
            // have a user account, and takes the employee name from v_Report_StatInfo.
            string sql = @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name],HM_Employees.Birthday, ORG_Unit.FullName AS [UName],
									DATEADD (yyyy, YEAR(GETDATE ())-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) As Birthday_date
                                FROM HR_V_OutOfPosition_Relation 
                                JOIN HM_Employees ON HR_V_OutOfPosition_Relation.EM_ID = HM_Employees.EM_ID And HM_Employees.Status = 4
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON HR_V_OutOfPosition_Relation.EM_ID = v_Report_StatInfo.EM_ID  
                                JOIN ORG_Unit ON HR_V_OutOfPosition_Relation.UnitID = ORG_Unit.ID ";

            // Joins come before the where text; the unit filter and the birthday filter that
            // follow both begin with AND, so the text before them must already end in a condition.
            sql += SchemaContentParser.MakeJoinSql(document, "HR_V_OutOfPosition_Relation", sql);
            sql += SchemaContentParser.MakeWherewSql(document);


            sql += rangeCode;

            // 生日区间与排序每条规则都加：流程标志只关乎离退休预警，作业总会填入 @minDate、@maxDate。
            sql += " AND (DATEADD (yyyy, YEAR(@minDate)-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) between @minDate and @maxDate"
                    + "	OR  DATEADD (yyyy, YEAR(@maxDate)-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) between @minDate and @maxDate)"
                    + "order by Birthday_Date ,ORG_Unit.OrderCode,ORG_Unit.Code Asc ";

            return sql;
        }
    }
}
