/*
 * Builds the query and the HTML message for a birthday alert on employees in status 2 who have a
 * current out-of-position unit. GetSearchSql turns the rule's unit codes into a prefix filter. It
 * then returns either a fixed query or, when the rule names a filter schema, a query that
 * getCondition builds from the schema's XML. Both queries need @minDate and @maxDate bound by the
 * caller. GetMessageBody renders the resulting rows as a table headed in one of three languages,
 * and those rows must carry EmpCode, Name, UName and Birthday columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.MessageCenterSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

using Kingdee.ERP.HRMS.Data;
using System.Xml;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	public class TaskFolderCollection
	{
		public TaskFolderCollection()
		{
		}
	}
    #region 生日预警
    public  class PreviseJobBirthdayOfDimission : IPreviseJobBase
    {

        public PreviseJobBirthdayOfDimission()
        {

        }

        /// <summary>
        /// Each UCode row adds one prefix test; the tests are joined by OR inside one AND group, so
        /// codes 01 and 02 give " AND ( (C.Code Like '01%') OR (C.Code Like '02%')) ". Quotes in a
        /// code are doubled so they stay inside the literal, and an empty code table adds no
        /// filter.
        /// </summary>
        public string GetSearchSql(PreviseRule rule)
        {
            string unitCodes = "";
            DataTable dtbCode = rule.UnitCodes;
            for (int i = 0; i < dtbCode.Rows.Count; i++)
            {
                if (dtbCode.Rows != null && dtbCode.Rows[i]["UCode"] != null)
                {
                    if (unitCodes == "")
                    {
                        unitCodes = " AND ( (C.Code Like '" + dtbCode.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                    else
                    {
                        unitCodes = unitCodes + " OR (C.Code Like '" + dtbCode.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                }
            }
            // Skipped when no code was added, so no lone ")" is appended.
            if (unitCodes != "")
            {
                unitCodes += ") ";
            }
            // 预警范围 ：公司公司、离职人员所在公司
            string strSql;
            // The window test moves each birthday into the year of @minDate and into the year of
            // @maxDate and accepts either one. A window that crosses year end therefore still
            // finds a January birthday, which lands inside only when moved into @maxDate's year.
            if (rule.SchemaID == Guid.Empty)
            {
                strSql = @"SELECT A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,A.Birthday, C.FullName As UName,DATEADD (yyyy, YEAR(GETDATE ())-YEAR(Birthday), Birthday) As Birthday_date
									FROM HM_Employees A
                                        INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID
										Inner Join HM_EM_OutOfPositionManageUnit B On B.EM_ID = A.EM_ID  And B.IsCurStatus = 1
										INNER JOIN ORG_Unit C ON B.UnitID = C.ID
										WHERE A.Status = 2 
											And (DATEADD (yyyy, YEAR(@minDate)-YEAR(Birthday), Birthday) between @minDate and @maxDate
													OR  DATEADD (yyyy, YEAR(@maxDate)-YEAR(Birthday), Birthday) between @minDate and @maxDate)" + unitCodes + " order by Birthday_Date ,C.OrderCode  Asc";
            }
            else
            {
                // The schema query uses ORG_Unit without the alias C, so the filter is renamed to
                // match.
                unitCodes = unitCodes.Replace("C.Code", "ORG_Unit.Code");
                strSql = this.getCondition(rule, unitCodes);
            }
            return strSql;
        }

        //根据制定的SQL文字获取格式化预警消息
        public  string GetMessageBody(DataTable dt, string cultureName, bool isFromWorkflow)
        {
            string message = @"<div style='overflow:auto;width:100%;height:100%'><table  cellspacing='0' cellpadding='0' class='solidborder reportTable' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>
							<tr  height='19px' style='background-color:#E3E3DA;'>";

            // "en" gives English headers, "zh-cht" traditional Chinese, and any other culture
            // simplified Chinese.
            switch (cultureName.ToLower())
            {
                case "en":
                    message += "<td>Dimission Employee Code</td><td>Dimission Employee Name</td><td>Org. Unit</td><td>Birthday</td></tr>";
                    break;
                case "zh-cht":
                    message += "<td>離職人員代碼</td><td>離職人員姓名</td><td>掛靠組織單元</td><td>出生日期</td></tr>";
                    break;
                default:
                    message += "<td>离职人员代码</td><td>离职人员姓名</td><td>挂靠组织单元</td><td>出生日期</td></tr>";
                    break;
            }


            // A DBNull birthday leaves its cell empty instead of failing the DateTime cast.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string code = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty);
                message += "<tr height='19px'><td>" + EncodeHtml(code) + "</td><td>" + EncodeHtml(dt.Rows[i]["name"].ToString()) + "</td><td>" + EncodeHtml(dt.Rows[i]["UName"].ToString())
                    + "</td><td>" + (Convert.IsDBNull(dt.Rows[i]["Birthday"]) ? string.Empty : ((DateTime)dt.Rows[i]["Birthday"]).ToString("yyyy-MM-dd")) + "</td></tr>";
            }
            message += "</table></div>";

            return message;
        }

        /// <summary>
        /// "&amp;" is replaced first so the entities made by the later replacements are not escaped
        /// again: "&lt;a&amp;b&gt;" becomes "&amp;lt;a&amp;amp;b&amp;gt;". Null gives an empty
        /// string.
        /// </summary>
        private static string EncodeHtml(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }
        #region 获取查询过滤器

        //连接数据库 取得满足预警条件的人员
        private string getCondition(PreviseRule rule, string rangeCode)
        {
            // Parts are appended in a fixed order: base select, schema joins, schema where clause,
            // unit filter, then the birthday window and sort. rangeCode begins with " AND", so it
            // must come after the schema's conditions.
            Guid schemaID = rule.SchemaID;
            if (schemaID == Guid.Empty)
            {
                return "";
            }
            FilterSchema schema = new FilterSchema(schemaID);

            //Xml容器，存放过滤器信息
            XmlDocument conXml = schema.Content;

            string strSql = @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name],HM_Employees.Birthday, ORG_Unit.FullName AS [UName],
									DATEADD (yyyy, YEAR(GETDATE ())-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) As Birthday_date
                                FROM HR_V_OutOfPosition_Relation 
                                JOIN HM_Employees ON HR_V_OutOfPosition_Relation.EM_ID = HM_Employees.EM_ID And HM_Employees.Status = 2
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON HR_V_OutOfPosition_Relation.EM_ID = v_Report_StatInfo.EM_ID  
                                JOIN ORG_Unit ON HR_V_OutOfPosition_Relation.UnitID = ORG_Unit.ID ";

            //添加人员过滤条件
            strSql += SchemaContentParser.MakeJoinSql(conXml, "HR_V_OutOfPosition_Relation", strSql);

            //添加数据范围过滤条件
            strSql += SchemaContentParser.MakeWherewSql(conXml);

            //添加组织单元过滤条件
            strSql += rangeCode;

            // 生日区间与排序每条规则都加：流程标志只关乎离退休预警，作业总会填入 @minDate、@maxDate。
            strSql += @" AND (DATEADD (yyyy, YEAR(@minDate)-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) between @minDate and @maxDate
									OR  DATEADD (yyyy, YEAR(@maxDate)-YEAR(HM_Employees.Birthday), HM_Employees.Birthday) between @minDate and @maxDate)
								order by Birthday_Date ,ORG_Unit.OrderCode,ORG_Unit.Code Asc ";

            return strSql;

        }

        #endregion

    }
    #endregion
}
