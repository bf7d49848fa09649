/*
 * Builds the alert query for employees who resigned, with the dimission date between two bound ?
 * parameters, and turns the rows into an HTML mail table. The rule's unit codes become an OR group
 * of prefix tests on D.Code. A rule without a filter schema gets a fixed query using short
 * aliases. A rule with one goes through getCondition, which uses full table names, so the group is
 * rewritten to ORG_Unit.Code. Either way the rows carry EmpCode, Name, PName, UName and
 * DimissionDate for GetMessageBody.
 */
using System;
using System.Data;
using System.Xml;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.MessageSystem
{
	/// <summary>
	/// 离职员工预警
	/// </summary>
	public class PreviseJobResignation:IPreviseJobBase
	{
		
		public PreviseJobResignation()
		{
		
		}

		#region IPreviseJobBase 成员

		public string GetSearchSql(PreviseRule rule)
		{
            string strUnitRangeCode = "";
            DataTable dtUnitCode = rule.UnitCodes;
            // Codes '03' and '05' give ' AND ( (D.Code Like '03%') OR (D.Code Like '05%')) ';
            // quotes are doubled, and an empty table gives no restriction.
            for (int i = 0; i < dtUnitCode.Rows.Count; i++)
            {
                if (dtUnitCode.Rows != null && dtUnitCode.Rows[i]["UCode"] != null)
                {
                    if (strUnitRangeCode == "")
                        strUnitRangeCode = " AND ( (D.Code Like '" + dtUnitCode.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                    else
                        strUnitRangeCode += " OR (D.Code Like '" + dtUnitCode.Rows[i]["UCode"].ToString().Replace("'", "''") + "%')";
                }
            }
            if (strUnitRangeCode != "")
                strUnitRangeCode += ") ";
            string strSql;
            #region 组织SQL语句
            if (rule.SchemaID == Guid.Empty)
            {
                // Only active employees on their primary position, in a non-deleted position and
                // an active unit, with a dimission record whose IsvalidStatus is 0 are kept; the
                // two ? parameters are the inclusive date bounds.
                strSql = @"SELECT A.EM_ID,U.ID as userid,A.Code as EmpCode,A.Name,E.DimissionDate,C.Name As PName, D.FullName As UName
									FROM HM_Employees A
                                        INNER JOIN HRMS_Users U ON U.FEmpID=A.EM_ID
										INNER JOIN ORG_Position_Employee B ON A.EM_ID = B.EmID
										INNER JOIN ORG_Position C ON C.ID = B.PositionID
										INNER JOIN ORG_Unit D ON C.UnitID = D.ID
										INNER JOIN Wf_biz_DimissionInfo E ON A.EM_ID = E.EM_ID
										WHERE A.Status = 1 
											AND B.IsPrimary = 1
											AND C.IsDelete = 0
											AND D.StatusID = 1
											AND E.IsvalidStatus = 0
											AND E.DimissionDate >= ? 
											AND E.DimissionDate <= ?" + strUnitRangeCode;
            }
            else
            {
                // ORG_Unit has no D alias in the schema query, so the prefix tests are renamed to
                // the full table.
                strUnitRangeCode = strUnitRangeCode.Replace("D.Code", "ORG_Unit.Code");
                strSql = getCondition(rule, strUnitRangeCode);
            }
            #endregion

            return strSql;
		}

		

		public string GetMessageBody(System.Data.DataTable dt,string cultureName,bool isFromWorkflow)
		{
			//组织邮件内容
				string HtemBody = @"<div style='overflow:auto;width:100%;height:100%'><table  cellspacing='0' cellpadding='0' class='solidborder reportTable' 
							bgcolor='white' bordercolor='#979795' border='1' width='100%'>
							<tr  height='19px' style='background-color:#E3E3DA;'>";
            // 'en' selects English captions, 'zh-cht' traditional Chinese, and any other value
            // simplified Chinese; the five captions follow the order of the row cells.
            switch (cultureName.ToLower()) 
			{ 
				 case "en":
						// 英文
					HtemBody+="<td>Employee Code</td><td>Employee Name</td><td>Org. Unit</td><td>Position</td><td>Resigning Date</td></tr>";        
					break; 
				 case "zh-cht":
						// 香港繁体             
					HtemBody+="<td>職員代碼</td><td>員工姓名</td><td>組織單元</td><td>職位</td><td>辭職日期</td></tr>";       
					break; 
				 default: 
						// 简体 默认值
					HtemBody+="<td>职员代码</td><td>员工姓名</td><td>组织单元</td><td>职位</td><td>辞职日期</td></tr>";        
					break; 
			}          
			for(int i=0;i<dt.Rows.Count;i++)
            {
                string EmpCode = DbUtils.GetStringValue(dt.Rows[i]["EmpCode"], string.Empty);
				// Text cells are XML-escaped before insertion, and 'name' matches the Name column
				// through DataTable's case-insensitive fallback. DimissionDate is cast to DateTime
				// and printed as yyyy-MM-dd.
				HtemBody+="<tr height='19px'><td>"+
					System.Security.SecurityElement.Escape(EmpCode)+
					"</td><td>"+System.Security.SecurityElement.Escape(dt.Rows[i]["name"].ToString())+
					"</td><td>"+System.Security.SecurityElement.Escape(dt.Rows[i]["UName"].ToString())+
					"</td><td>"+System.Security.SecurityElement.Escape(dt.Rows[i]["PName"].ToString())+
					"</td><td>"+((DateTime)dt.Rows[i]["DimissionDate"]).ToString("yyyy-MM-dd")+
					"</td></tr>";
			}
			HtemBody+="</table></div>"; 
			return HtemBody;

		}

		#endregion

		#region 筛选方案相关

		/// <summary>
		/// 根据筛选方案生成Sql
		/// </summary>
		private string getCondition(PreviseRule rule,string rangeCode)
		{
			Guid schemaID = rule.SchemaID;
			if (schemaID == Guid.Empty)
			{
				return "";
			}
			FilterSchema schema = new FilterSchema(schemaID);
			XmlDocument schemaContent = schema.Content;
			// Every JOIN here is inner, so an employee needs Status 1, a user account, stat info,
			// a position, a unit and a dimission record to appear.
			string strSelect =  @"SELECT HM_Employees.EM_ID AS [EM_ID], U.ID AS [UserID]," + 
				//职员编码
				"HM_Employees.Code AS [EmpCode]," +
				//姓名
				"v_Report_StatInfo.EmployeeName AS [Name], Wf_biz_DimissionInfo.DimissionDate, ORG_Position.Name AS [PName], ORG_Unit.FullName AS [UName]"+
				"\r\n                                FROM v_Report_Relation "+
                "\r\n                                JOIN HM_Employees ON v_Report_Relation.EM_ID = HM_Employees.EM_ID "+
                " And HM_Employees.Status = 1"+
                "\r\n                                JOIN HRMS_Users U ON U.FEmpID =HM_Employees.EM_ID"+
                "\r\n                                JOIN v_Report_StatInfo ON v_Report_Relation.EM_ID = v_Report_StatInfo.EM_ID "+
                "\r\n                                JOIN ORG_Position ON v_Report_Relation.PositionID = ORG_Position.ID "+
                "\r\n                                JOIN ORG_Unit ON v_Report_Relation.UnitID = ORG_Unit.ID "+
                "\r\n                                JOIN Wf_biz_DimissionInfo ON HM_Employees.EM_ID = Wf_biz_DimissionInfo.EM_ID ";

			// The unit group and the date tests appended after the schema's WHERE text each begin
			// with AND, so they extend that WHERE.
			strSelect += SchemaContentParser.MakeJoinSql(schemaContent,"v_Report_Relation",strSelect);
			strSelect += SchemaContentParser.MakeWherewSql(schemaContent);
			strSelect += rangeCode;
			// 这些条件与日期区间（两个 ?）每条规则都加：流程标志只关乎离退休预警，作业总会绑定这两个日期。
                strSelect += " AND Wf_biz_DimissionInfo.IsvalidStatus = 0\r\n\t\t\t\t\t\t\t\t  AND Wf_biz_DimissionInfo.DimissionDate >= ? \r\n\t\t\t\t\t\t\t\t\tAND Wf_biz_DimissionInfo.DimissionDate <= ?"; 
			return strSelect;
		}
	 #endregion
	}
}
