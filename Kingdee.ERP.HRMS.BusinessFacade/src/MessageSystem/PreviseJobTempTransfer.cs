/*
 * Produces a warning for employees whose temporary transfer ends within a date range. GetSearchSql
 * builds the query text and GetMessageBody renders the resulting rows as an HTML table. The rule's
 * unit codes become an OR group of prefix LIKE filters. Without a filter schema a fixed query is
 * used; with one, getCondition builds a query over the report views and adds joins and where
 * clauses from the schema XML. Both forms return the columns that GetMessageBody reads and leave
 * two '?' placeholders, for the start and end of the LeaveDate window, that the caller binds.
 */
using System;
using System.Data;
using System.Text; //StringBuilder类的命名空间
using System.Xml;
using System.Web;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Utils;
using Kingdee.ERP.HRMS.Data;

using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.MessageSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
    /// <summary>
    /// 提前借调到期人员
    /// </summary>
    public class PreviseJobTempTransfer : IPreviseJobBase
    {
        public PreviseJobTempTransfer()
        {

        }

        /// <summary>
        /// 查找的sql语句
        /// </summary>
        /// <param name="rule">预警规则</param>
        /// <returns>查找的sql语句</returns>
        public string GetSearchSql(PreviseRule rule)
        {
            
            //组织范围
            string codeSql = "";
            DataTable dt = rule.UnitCodes;
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                if (dt.Rows != null && dt.Rows[j]["UCode"] != null)
                {
                    if (codeSql == "")
                    {
                        // Single quotes are doubled so a code embeds as a SQL literal. For codes
                        // "01" and "02" the loop builds " AND ( (D.Code Like '01%') OR (D.Code
                        // Like '02%')" and the line below closes the group.
                        codeSql = " AND ( (D.Code Like '" + dt.Rows[j]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                    else
                    {
                        codeSql = codeSql + " OR (D.Code Like '" + dt.Rows[j]["UCode"].ToString().Replace("'", "''") + "%')";
                    }
                }
            }
            if (codeSql != "")
            {
                codeSql = codeSql + ") ";
            }

            // With no filter schema the fixed query is used. It keeps active employees on
            // TempTransferType 1 links whose valid, not-yet-returned transfer-out record has a
            // LeaveDate in the inclusive range.
            if (rule.SchemaID == Guid.Empty)
            {
                string strSQL = @"SELECT  A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,E.A_PositionName As BPName,E.A_UnitName As BUName,C.Name As PName, D.FullName As UName, 
										E.LeaveDate As EndDate
										FROM HM_Employees A 
                                            INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID								
											INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID AND B.TempTransferType = 1
											INNER JOIN ORG_Position C ON C.ID = B.PositionID
											INNER JOIN ORG_Unit D ON C.UnitID = D.ID
											INNER JOIN Wf_biz_TransferOutInfo E ON A.EM_ID = E.EM_ID AND E.LeaveDate is not null
										WHERE A.Status = 1
											AND C.IsDelete = 0
											AND D.StatusID = 1
											AND E.IsvalidStatus = 1
											AND E.IsTransferIn = 0
											AND E.LeaveDate >= ? 
											AND E.LeaveDate <= ?" + codeSql + " order by D.OrderCode,C.Code Asc";
                return strSQL;
            }
            else
            {
                // The schema query refers to the unit table by name, not by alias D, so the unit
                // filter is rewritten to match.
                codeSql = codeSql.Replace("D.Code", "ORG_Unit.Code");

                // The returned text keeps the two '?' placeholders for the caller's bound dates.
                string strSQL = getCondition(rule, codeSql);
                return strSQL;
            }
        }

        /// <summary>
        /// 得到生成消息的Html消息正文
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <returns>Html格式的正文</returns>
        public string GetMessageBody(DataTable dt, string cultureName, bool isFromWorkflow)
        {
            // Opens the scrolling table; only the header row below depends on culture.
            string rtnUrl = "<div style='overflow:auto;width:100%;height:100%'><table id='myTable' ondblclick='f_TempTransfer_tableClick();'  cellspacing='0' cellpadding='0' class='DataList' \r\n\t\t\t\t\t\t\tbgcolor='white' bordercolor='#979795' border='1' width='100%'>\r\n\t\t\t\t\t\t\t<tr height='19px'style='background-color:#E3E3DA;'>";
            // Only exact "en" and "zh-cht" are matched after lowercasing, so "en-US" falls to the
            // Simplified Chinese header; a null cultureName throws here.
            switch (cultureName.ToLower())
            {

                case "en":
                    rtnUrl = rtnUrl + "<td>Employee Code</td><td>Employee Name</td><td>The temporarily transfer Org. Unit</td><td>The temporarily transfer Position</td><td>Now Org. Unit</td><td>Now Position</td><td>The temporarily transfer Expiry Date</td></tr>";
                    break;
                case "zh-cht":
			rtnUrl = rtnUrl + "<td>職員代碼</td><td>員工姓名</td><td>借調前組織單元</td><td>借調前職位</td><td>現組織單元</td><td>現職位</td><td>借調到期日</td></tr>";
                    break;
                default:
			rtnUrl = rtnUrl + "<td>职员代码</td><td>员工姓名</td><td>借调前组织单元</td><td>借调前职位</td><td>现组织单元</td><td>现职位</td><td>借调到期日</td></tr>";
                    break;
            }

            string strTemp;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The employee code is read with an empty-string fallback, while the other text
                // cells use ToString.
                strTemp = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty);

                // Every text cell, and the row id that carries EM_ID, is HTML-encoded before it is
                // concatenated.
                rtnUrl += "<tr height='19px' id='" + HttpUtility.HtmlEncode(dt.Rows[i]["EM_ID"].ToString()) + "'><td>" + HttpUtility.HtmlEncode(strTemp)
                    + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["name"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["BUName"].ToString())
                    + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["BPName"].ToString())
					+ "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["UName"].ToString())
                    + "</td><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["PName"].ToString())
                    + "</td><td>" + ((DateTime)dt.Rows[i]["EndDate"]).ToString("yyyy-MM-dd") + "</td></tr>";
            }
            rtnUrl += "</table></div>";
            return rtnUrl;
        }


        /// <summary>
        /// 带条件的sql语句
        /// </summary>
        /// <param name="rule">预警规则</param>
        /// <param name="rangeCode">范围的组织单元sql语句</param>
        /// <returns>带条件的sql语句</returns>
        private string getCondition(PreviseRule rule, string rangeCode)
        {
            Guid filterSchema = rule.SchemaID;
            if (filterSchema == Guid.Empty)
            {
                // GetSearchSql calls this only when a schema is set, so this empty result does not
                // reach it from there.
                return "";
            }

            // The schema's XML content drives the extra joins and where clauses below.
            FilterSchema schema = new FilterSchema(filterSchema);
            XmlDocument xmlDoc = schema.Content;
            string days = rule.RetirePreviseAge.ToString();//预警天数
            bool isFlow = rule.IsWorkFlow;//之前是否通过工作流
            string strSQL = @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID],HM_Employees.Code AS [EmpCode],v_Report_StatInfo.EmployeeName AS [Name], 
                                ORG_Position.Name AS [PName], ORG_Unit.FullName AS [UName],Wf_biz_TransferOutInfo.A_PositionName As [BPName],Wf_biz_TransferOutInfo.A_UnitName As [BUName],Wf_biz_TransferOutInfo.LeaveDate As EndDate
                                FROM v_Report_Relation 
                                JOIN HM_Employees ON v_Report_Relation.EM_ID = HM_Employees.EM_ID  And HM_Employees.Status = 1
                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID
                                JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID 
                                JOIN ORG_Position ON v_Report_Relation.PositionID = ORG_Position.ID 
                                JOIN ORG_Unit ON v_Report_Relation.UnitID = ORG_Unit.ID 
                                INNER JOIN Wf_biz_TransferOutInfo  ON HM_Employees.EM_ID = Wf_biz_TransferOutInfo.EM_ID AND Wf_biz_TransferOutInfo.LeaveDate is not null";
            // The current SQL text is passed along with v_Report_Relation as the base view, and
            // the returned joins are appended to it.
            strSQL += SchemaContentParser.MakeJoinSql(xmlDoc, "v_Report_Relation", strSQL);
            strSQL += SchemaContentParser.MakeWherewSql(xmlDoc);

            // The unit-code filter with its rewritten alias is appended after the schema's where
            // clauses.
            strSQL += rangeCode;

            // 状态与日期区间每条规则都加：流程标志只关乎离退休预警，作业总会绑定这两个日期。
            // This text starts with AND and no leading space, so the preceding fragment must
            // end in whitespace for the SQL to stay valid.
            strSQL += @"AND Wf_biz_TransferOutInfo.IsvalidStatus = 1
								AND Wf_biz_TransferOutInfo.IsTransferIn = 0
									AND Wf_biz_TransferOutInfo.LeaveDate >= ? 
									 AND Wf_biz_TransferOutInfo.LeaveDate <= ? ";                
            return strSQL;

        }
    }
}
