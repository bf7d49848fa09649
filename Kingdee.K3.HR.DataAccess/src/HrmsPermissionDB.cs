/*
 * Works out which organization units the current user may act on for one permission point, and
 * turns them into a SQL filter on Org_Unit.Code. Administrators and HR administrators get a single
 * unit code from GetUnitCode. HR employees get ranges built per position by GetEmpRightRange, and
 * other users get rows from a fixed right group through GetUserRightRange. GetEmpRightRange walks
 * the held and agent positions from GetSelfPositions, which first deletes expired agent rows. It
 * then fills empty or narrower ranges with the position's company code or the code of the unit the
 * position heads. HasWebPermission separately checks one menu right against the employee's held
 * and currently delegated positions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Kingdee.K3.HR.ServerCommon;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.DataAccess
{
    /* 授权有效性相关常量和类 */
    public class HrmsPermissionDB
    {
        #region 按授权获取某用户管理的组织编码范围


        /// <summary>
        /// 按授权获取某用户管理的组织编码范围
        /// 若为系统超级管理员(如Admin)或HR系统管理员，则不受绑定授权控制
        /// 若为人力资源事物处理人员，则按<code>Position</code>任职人员实际权限处理
        /// </summary>
        /// <param name="permissionId">权限点ID</param>
        /// <returns>若无此记录，返回空数组</returns>
        /// 返回为：KD01、KD01.01
        public static string GetUserPermissionRangesAsSubSql(Guid permissionId)
        {
            // Each code becomes a LIKE prefix pattern, so a unit's descendants match too. For
            // example, codes {"KD01"} give " AND ( 1 = 0  OR Org_Unit.Code like 'KD01%' )". A null
            // or empty code yields the pattern '%', which matches every unit code.
            string[] codes = HrmsPermissionDB.GetUserPermissionRanges(permissionId);
            // The fragment starts with AND and names Org_Unit.Code, so the caller's query must
            // already have a WHERE clause and an Org_Unit table in scope.
            System.Text.StringBuilder codeFilter = new System.Text.StringBuilder(" AND ( 1 = 0 ");
            foreach (string code in codes)
            {
                codeFilter.AppendFormat(" OR Org_Unit.Code like '{0}%' ", (code ?? string.Empty).Replace("'", "''"));
            }
            codeFilter.Append(")");
            // With no codes the filter is "AND ( 1 = 0 )", so the caller's query returns no rows.
            // The seed "1 = 0" also lets every code be joined with a leading OR.
            return codeFilter.ToString();
        }

        /// <summary>
        /// 按授权获取某用户管理的组织编码范围
        /// 若为系统超级管理员(如Admin)或HR系统管理员，则不受绑定授权控制
        /// 若为人力资源事物处理人员，则按<code>Position</code>任职人员实际权限处理
        /// </summary>
        /// <param name="permissionId">权限点ID</param>
        /// <returns>若无此记录，返回空数组</returns>
        public static string[] GetUserPermissionRanges(Guid permissionId)
        {
            // HRUser can be null for a K3 user with no HR record, and the branches below test for
            // that before using it.
            Common.Model.Client client = ClientGroup.GetCurrent();
            string[] ranges = null;
            // The K3 account test is an exact, case-sensitive string comparison. The HR
            // administrator flag is checked only when an HR user exists.
            if (client.User.K3User == "administrator" || (client.HRUser != null && client.HRUser.IsAdmin))
            {
                // Administrators receive exactly one code. When GetUnitCode finds none, the empty
                // string is used, and GetUserPermissionRangesAsSubSql turns it into a match-all
                // pattern.
                ranges = new string[1];
                string unitCode = HrmsPermissionDB.GetUnitCode(client.User.K3User);
                if (unitCode == null)
                {
                    ranges[0] = string.Empty;
                }
                else
                {
                    ranges[0] = unitCode;
                }
            }
            else
            {
                // Accumulates a quoted, comma-separated list such as 'KD01','KD01.02' for the IN
                // clause below, with embedded quotes doubled.
                string inList = "";
                DataTable rangeDT;
                if (client.HRUser != null)
                {
                    rangeDT = HrmsPermissionDB.GetEmpRightRange(client.HRUser.EM_ID, permissionId);
                }
                else
                {
                    // GetUserRightRange selects uCode as null, so these rows carry no unit code of
                    // their own.
                    rangeDT = HrmsPermissionDB.GetUserRightRange(client.User.UserName, permissionId);
                }

                foreach (DataRow rDR in rangeDT.Rows)
                {
                    // The test is against C# null. A DBNull cell passes it, and ToString then
                    // contributes an empty literal '' to the list.
                    if (rDR["uCode"] != null)
                    {
                        if (inList == "")
                        {
                            inList = "'" + rDR["uCode"].ToString().Replace("'", "''") + "'";
                        }
                        else
                        {
                            inList = inList + ",'" + rDR["uCode"].ToString().Replace("'", "''") + "'";
                        }
                    }
                }
                if (inList == "")
                {
                    // With no codes the clause becomes IN (null), which no row satisfies, so the
                    // result is an empty array.
                    inList = "null";
                }

                // Keeps only codes of active units (StatusID = 1) in one fixed framework, sorted
                // ascending. Only Code is read from the result.
                string strSqlQuery = @"SELECT Distinct A.Code,A.CategoryID,C.Code As oCode 
                                   FROM ORG_Unit A 
                                       LEFT OUTER JOIN ORG_Department B ON B.UnitID = A.ID 
                                       LEFT OUTER JOIN ORG_Unit C ON B.UnitID = C.ID 
                                   WHERE (A.FrameworkID='EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B') AND (A.StatusID = 1) 
                                       AND A.Code In ({0}) 
                                   ORDER BY A.Code";

                DataTable dt = new System.Data.DataTable();
                dt = DbUtils.ExecuteDataTable(string.Format(strSqlQuery, inList));
                List<string> listrang = new List<string>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow item = dt.Rows[i];

                    listrang.Add(item["Code"].ToString());
                }
                //对listrang，进行组织范围的权限控制
                for (int i = 0; i < listrang.Count; i++)
                {
                    for (int j = 0; j < listrang.Count; j++)
                    {
                        // Removes any code that contains another listed code, so only the topmost
                        // units remain. For example "KD01" and "KD01.01" leave "KD01". The match
                        // is a prefix test.
                        if (listrang[j].ToString().IndexOf(listrang[i].ToString(), 0) == 0 && listrang[j].ToString() != listrang[i].ToString())
                        {
                            //成立，进行移除选中需要授权的组织范围的以下组织
                            listrang.Remove(listrang[j]);
                            // After a removal, later items shift down one place. If the removed
                            // index was at or before i, i is decremented so it still points at the
                            // same code. j is decremented so the element that moved into slot j is
                            // not skipped. Trace for ["KD01","KD01.01","KD02"]: with i=0, j=1
                            // removes "KD01.01", j goes back to 0 and then 1, and "KD02" stays.
                            if (j <= i)
                            {
                                i--;
                            }
                            j--;

                        }
                    }
                }
                ranges = listrang.ToArray();
            }
            return ranges;
        }

        /// <summary>
        /// Returns the rows for rightID within one of two fixed right groups. "Administrator" (or
        /// its full-width spelling) picks the first group and any other name picks the second. The
        /// result is empty when the group does not contain the right.
        /// </summary>
        public static DataTable GetUserRightRange(string userName, Guid rightID)
        {
            Guid groupID;
            if (userName == "Administrator" ||
                userName == "ａｄｍｉｎｉｓｔｒａｔｏｒ")
            {
                groupID = new Guid("{B17AE4A3-132E-440D-AB57-24104CBB6615}");
            }
            else
            {
                groupID = new Guid("{371B2B86-53DE-41CA-B4AE-36D976EADDFC}");
            }
            // pCode, uCode and uID are selected as null so the column names match the table built
            // by GetEmpRightRange, and callers can read uCode the same way.
            const string strSqlQuery = @"Select  'pCode'=null,A.Name as rName,'uCode'=null,A.RightType as Type,'uID'=null,A.ID AS RightID 
                               From HRMS_Permissions A 
					               Inner Join HRMS_RightGroup_Right B On A.ID=B.RightID 
                               Where B.GroupID = @GroupID AND B.RightID = @FRightID";
            return DbUtils.ExecuteDataTable(strSqlQuery,
                DbUtils.MakeGuidInParam("@GroupID", groupID),
                 DbUtils.MakeGuidInParam("@FRightID", rightID));
        }

        /// <summary>
        /// Builds one row per right and range for every position of the employee. Each row's uCode
        /// may be replaced or duplicated with the company code or the headed unit's code when a
        /// default range applies.
        /// </summary>
        public static DataTable GetEmpRightRange(Guid empID, Guid rightID)
        {
            // ImportRow copies values into this fixed schema by column name. Query columns that
            // are not listed here, such as Updated, are dropped.
            DataTable resultTable = new System.Data.DataTable();
            DataColumn newColumn = new System.Data.DataColumn("pCode", System.Type.GetType("System.String"));
            resultTable.Columns.Add(newColumn);
            newColumn = new System.Data.DataColumn("rName", System.Type.GetType("System.String"));
            resultTable.Columns.Add(newColumn);
            newColumn = new System.Data.DataColumn("uCode", System.Type.GetType("System.String"));
            resultTable.Columns.Add(newColumn);
            newColumn = new System.Data.DataColumn("Type", System.Type.GetType("System.Byte"));
            resultTable.Columns.Add(newColumn);
            newColumn = new System.Data.DataColumn("uID", typeof(Guid));
            resultTable.Columns.Add(newColumn);
            newColumn = new System.Data.DataColumn("RightID", typeof(Guid));
            resultTable.Columns.Add(newColumn);

            /* 取出授权组类别；(权限有效性控制) */
            RightGroupClass grpClass = HrmsPermissionDB.GetEmployeeGroups(empID);
            /*绑定授权控制--按条件授权时非主管不可以授权*/
            string defaultWhere = null;
            // Employees in the manager or CEO class get " 1=0" for @@Every, which turns off the
            // first fixed group in the last union branch. Everyone else gets " 1=1".
            switch (grpClass)
            {
                case RightGroupClass.ManagerGroup:
                case RightGroupClass.CEOGroup:
                    defaultWhere = " 1=0";
                    break;

                default:
                    defaultWhere = " 1=1";
                    break;
            }

            // Held and agent positions are listed together, so one position can appear twice and
            // be processed twice.
            DataTable positions = HrmsPermissionDB.GetSelfPositions(empID);

            foreach (DataRow row in positions.Rows)
            {
                Guid positionID = (Guid)row["ID"];
                string safeWhere = null;
                string strSqlSec = "Select Count(1) From ORG_Position Where ID = @ID And IsPrincipal = 1";
                // @@Con becomes " 1=1" only when the position is a principal (IsPrincipal = 1),
                // which enables the second fixed group in the last union branch.
                safeWhere = (int)DbUtils.ExecuteScalar(strSqlSec, DbUtils.MakeGuidInParam("@ID", (Guid)row["ID"])) == 0 ? " 1=0" : " 1=1";

                string strSqlQuery;

                // Guid.Empty means all rights of the position. Otherwise every union branch is
                // limited to rightID, which is written into the text by the Replace below.
                if (rightID == Guid.Empty)
                {
                    // UNION merges four sources: explicit position ranges, direct position rights
                    // with any range, rights from right groups assigned to the position, and the
                    // two fixed groups switched by @@Every and @@Con. A null Range leaves uCode as
                    // DBNull.
                    strSqlQuery = @"Select C.Code As pCode,D.Name As rName,E.Code As uCode,D.Updated As Updated,D.RightType As Type,E.ID As uID,RightTable.RightID 
					From (
					Select distinct PositionID,RightID,Range 
						From HRMS_PositionRight_Range 
						Where PositionID= @PositinID
					Union
						Select distinct A.PositionID,A.RightID,B.Range 
						From HRMS_PositionRight A 
						Left Join HRMS_PositionRight_Range B On A.PositionID=B.PositionID And A.RightID=B.RightID
						Where A.PositionID= @PositinID
                    Union 
						Select @PositinID As PositionID,B.RightID,C.Range 
						From HRMS_RightGroup_Position A Inner Join HRMS_RightGroup_Right B On A.GroupID=B.GroupID
                        Left Join HRMS_PositionRight_Range C On A.PositionID=C.PositionID And C.RightID=B.RightID
						Where A.PositionID= @PositinID
                    Union
						Select @PositinID As PositionID,B.RightID,null As Range 
						From HRMS_RightGroup A Inner Join HRMS_RightGroup_Right B On A.ID=B.GroupID 
						Where (A.ID='FD700B48-F4D7-4807-9EF0-1F1F80688410' And @@Every) Or (A.ID='FD700B48-F4D7-4807-9EF0-1F1F80688411' And @@Con)
                    ) As RightTable
					Left Outer Join Org_Position C On RightTable.PositionID=C.ID
					Left Outer Join HRMS_Permissions D On RightTable.RightID=D.ID
					Left Outer Join Org_Unit E On RightTable.Range=E.ID ";
                }
                else
                {
                    strSqlQuery = @"Select C.Code As pCode,D.Name As rName,E.Code As uCode,D.Updated As Updated,D.RightType As Type,E.ID As uID,RightTable.RightID 
					From (
					Select distinct PositionID,RightID,Range 
						From HRMS_PositionRight_Range 
						Where PositionID= @PositinID and rightID='@@RightID'
					Union
						Select distinct A.PositionID,A.RightID,B.Range 
						From HRMS_PositionRight A 
						Left Join HRMS_PositionRight_Range B On A.PositionID=B.PositionID And A.RightID=B.RightID
						Where A.PositionID= @PositinID and A.RightID='@@RightID'
                    Union 
						Select @PositinID As PositionID,B.RightID,C.Range 
						From HRMS_RightGroup_Position A Inner Join HRMS_RightGroup_Right B On A.GroupID=B.GroupID
                        Left Join HRMS_PositionRight_Range C On A.PositionID=C.PositionID And C.RightID=B.RightID
						Where A.PositionID= @PositinID and B.rightID='@@RightID'
                    Union
						Select @PositinID As PositionID,B.RightID,null As Range 
						From HRMS_RightGroup A Inner Join HRMS_RightGroup_Right B On A.ID=B.GroupID 
						Where ((A.ID='FD700B48-F4D7-4807-9EF0-1F1F80688410' And @@Every) Or (A.ID='FD700B48-F4D7-4807-9EF0-1F1F80688411' And @@Con)) and B.rightID='@@RightID'
                    ) As RightTable
					Left Outer Join Org_Position C On RightTable.PositionID=C.ID
					Left Outer Join HRMS_Permissions D On RightTable.RightID=D.ID
					Left Outer Join Org_Unit E On RightTable.Range=E.ID ";
                    strSqlQuery = strSqlQuery.Replace("@@RightID", rightID.ToString());
                }
                // The placeholders are replaced with literal conditions before execution. Only
                // @PositinID is sent as a real parameter.
                strSqlQuery = strSqlQuery.Replace("@@Con", safeWhere);
                strSqlQuery = strSqlQuery.Replace("@@Every", defaultWhere);
                Guid positinID = new Guid(row["ID"].ToString());
                DataTable rightDT = DbUtils.ExecuteDataTable(strSqlQuery, DbUtils.MakeGuidInParam("@PositinID", positinID));
                // employeeCode is the company code for the position's unit, or null if none is
                // found. managerCode is empty unless the position is an undeleted principal of its
                // unit.
                string employeeCode = HrmsPermissionDB.GetCompanyCode((Guid)row["ID"]);
                string managerCode = HrmsPermissionDB.GetUnitCodeOfManager(positionID);
                foreach (DataRow rDR in rightDT.Rows)
                {
                    // rType is 1 when Type is true, the default range is enabled and Updated is
                    // null or false. It is 2 when Updated is true under the same conditions, and 0
                    // otherwise.
                    int rType = 0;
                    bool bolEnableDefaultRange = true;
                    // False only when HRMS_PositionRight has a row for this position and right
                    // with FEnableDefaultRange "0". Rights without such a row count as enabled.
                    bolEnableDefaultRange = IsEnableDefaultRange(positinID, new System.Guid(rDR["RightID"].ToString()));

                    if ((Convert.ToBoolean(rDR["Type"])) && (bolEnableDefaultRange != false))
                    {
                        if ((rDR["Updated"] != System.DBNull.Value) && (Convert.ToBoolean(rDR["Updated"])))
                        {
                            rType = 2;
                        }
                        else
                        {
                            rType = 1;
                        }
                    }
                    else
                    {
                        rType = 0;
                    }
                    // An empty range takes the company code. If the range contains the company
                    // code, for example uCode "KD01.03" with company "KD01", it is widened to
                    // "KD01". If the company code contains the range, for example uCode "KD01"
                    // with company "KD01.02", the wider range is kept.
                    if (rType == 1 && employeeCode != null)
                    {
                        if ((rDR["uCode"] == System.DBNull.Value) || (rDR["uCode"].ToString() == ""))
                        {
                            rDR["uCode"] = employeeCode;
                        }
                        else if (rDR["uCode"].ToString().IndexOf(employeeCode, 0) == -1)
                        {
                            if (employeeCode.IndexOf(rDR["uCode"].ToString(), 0) == -1 && rDR["uCode"].ToString() != employeeCode)
                            {
                                // For an unrelated range, a copy carrying the company code is
                                // imported first. The original code is then restored, so the row
                                // itself is still imported with its own range at the end of the
                                // loop.
                                string tcode = rDR["uCode"].ToString();
                                rDR["uCode"] = employeeCode;
                                resultTable.ImportRow(rDR);
                                rDR["uCode"] = tcode;
                            }
                        }
                        else
                        {
                            rDR["uCode"] = employeeCode;
                        }
                    }
                    else if (rType == 2)
                    {
                        string rname = rDR["rName"] as string;
                        // With rType 2, the company code fills the range only when it is empty and
                        // this is the only row with that right name. Quotes in the name are
                        // doubled for the filter expression.
                        if (rDR["uCode"] == System.DBNull.Value && rightDT.Select("rName='" + (rname ?? string.Empty).Replace("'", "''") + "'").Length == 1)
                        {
                            rDR["uCode"] = employeeCode;
                        }
                    }

                    // The same widening is applied with the headed unit's code. For an unrelated
                    // range, a separate new row is added instead of changing the original.
                    if (managerCode != string.Empty)
                    {
                        if (bolEnableDefaultRange)
                        {
                            if ((rDR["uCode"] == System.DBNull.Value) || (rDR["uCode"].ToString() == ""))
                            {
                                rDR["uCode"] = managerCode;
                            }
                            else if (rDR["uCode"].ToString().IndexOf(managerCode, 0) == -1)
                            {
                                if (managerCode.IndexOf(rDR["uCode"].ToString(), 0) == -1)
                                {
                                    bool IsLocation = true;
                                    // Scans rows already collected, across all positions, so a
                                    // right name paired with the manager code is added only once.
                                    foreach (DataRow dataRow in resultTable.Rows)
                                    {
                                        if (dataRow["uCode"].ToString().Trim() == managerCode && dataRow["rName"].ToString().Trim() == rDR["rName"].ToString().Trim())
                                        {
                                            IsLocation = false;
                                            break;
                                        }
                                    }
                                    if (IsLocation == true)
                                    {
                                        DataRow newRow = resultTable.NewRow();
                                        newRow["pCode"] = rDR["pCode"];
                                        newRow["rName"] = rDR["rName"];
                                        newRow["uCode"] = managerCode;
                                        newRow["Type"] = rDR["Type"];
                                        newRow["uID"] = rDR["uID"];
                                        newRow["RightID"] = rDR["RightID"];
                                        resultTable.Rows.Add(newRow);
                                    }
                                    
                                }
                            }
                            else
                            {
                                rDR["uCode"] = managerCode;
                            }
                        }
                    }

                    // Every row from the query ends up in the result, with its uCode possibly
                    // rewritten above.
                    resultTable.ImportRow(rDR);
                }
            }
            return resultTable;
        }

        /// <summary>
        /// 取出任职人员的权限有效性类别
        /// </summary>
        /// <param name="emId">员工Id</param>
        /// <returns>任职人员的权限有效性类别</returns>
        public static RightGroupClass GetEmployeeGroups(Guid emId)
        {
            // Reads the right group classes 1 and 2 on the employee's undeleted positions, in
            // descending order, so class 2 comes first when both are present.
            String strSqlSec = @"Select Distinct E.GroupClass
								From Org_Position_Employee B 
								Inner Join Org_Position C On B.PositionID = C.ID And C.IsDelete = 0
								Inner Join HRMS_RightGroup_Position D On C.ID = D.PositionID
								Inner Join HRMS_RightGroup E On D.GroupID = E.ID
								Where (E.GroupClass = 1 OR E.GroupClass = 2) And B.EmID = @FEmpID
								Order by E.GroupClass Desc";

            DataTable dtbTemp = DbUtils.ExecuteDataTable(strSqlSec,
                new System.Data.IDbDataParameter[] {
                    DbUtils.MakeGuidInParam("@FEmpID", emId)
                });

            // No matching group means OtherGroup. A first row of class 2 means CEOGroup, and class
            // 1 means ManagerGroup.
            if (dtbTemp.Rows.Count <= 0)
                return RightGroupClass.OtherGroup;
            else
            {
                if (dtbTemp.Rows[0]["GroupClass"] != DBNull.Value && (int)dtbTemp.Rows[0]["GroupClass"] == 2)
                    return RightGroupClass.CEOGroup;
                else
                    return RightGroupClass.ManagerGroup;
            }
        }


        /// <summary>
        /// 功能权限控制
        /// </summary>
        /// <param name="menuID">菜单ID</param>
        /// <returns>有权限时返回空字符串；无权限时返回该权限点的名称</returns>
        public static string HasWebPermission(Guid menuID)
        {
            // Stays empty when the right is granted or when no permission row exists for menuID.
            // Otherwise it receives the permission's display name.
            string strName = string.Empty;
            //（查自己的职位）
            //查有没有设置权限，只要设置了没有，后面就不查功能权限功能组分配表
            String strSqlSec = @"SELECT DISTINCT c.id
	                            FROM v_PositionRight AS b 
			                            JOIN HRMS_Permissions AS c ON b.rightid =c.id
	                            WHERE  b.positionid in 
			                            ((SELECT PositionID FROM  org_position_employee WHERE EmID= @FEmpID) 
			                            UNION
			                             (SELECT PositionID FROM HRMS_PositionAgent
						                            WHERE Agentor= @FEmpID and   @FNow >= BeginTime and @FNow <= EndTime)) 
                                          AND c.ID = @FMenuID
			                              AND (c.SourceID is null OR 
					                         (Exists (SELECT hrms_services.id 
                                                               FROM hrms_services 
                                                               WHERE hrms_services.id = c.SourceID 
                                                                    AND (hrms_services.IsUseWorkflow=0 OR hrms_services.IsUseWorkflow=2)) 
					                         AND c.SourceID IS NOT NULL))
		                        ";

            // EM_ID is read from HRUser, so this check needs an HR user on the current client.
            Common.Model.Client client = ClientGroup.GetCurrent();
            DataTable dtbTemp = DbUtils.ExecuteDataTable(
                strSqlSec,
                DbUtils.MakeGuidInParam("@FEmpID", client.HRUser.EM_ID),
                DbUtils.MakeGuidInParam("@FMenuID", menuID),
                DbUtils.MakeDateTimeInParam("@FNow", DateTime.Now));

            if (dtbTemp.Rows.Count == 0 || dtbTemp.Rows[0]["id"] == DBNull.Value)
            {
                //先按登录时的语表查，再按中文查，再按英文查
                string strSql = "SELECT ID,{0} AS FName FROM HRMS_Permissions WHERE ID = @ID";
                // For CHT and the default language, RIGHT(..., LEN - CHARINDEX('-')) drops
                // everything up to the first '-'. For example "Sys-Menu" (length 8, '-' at 4)
                // gives "Menu", and a name with no '-' stays whole.
                switch (client.User.Language.ToUpper())
                {
                    case "CHT":
                        strSql = string.Format(strSql, "RIGHT(Name_Cht,LEN(Name_Cht)-charindex('-',Name_Cht))");
                        break;
                    case "EN":
                        strSql = string.Format(strSql, "Name_EN");
                        break;
                    default:
                        strSql = string.Format(strSql, "RIGHT(Name,LEN(Name)-charindex('-',Name))");
                        break;
                }
                dtbTemp = DbUtils.ExecuteDataTable(
                strSql,
                DbUtils.MakeGuidInParam("@ID", menuID)
                );
                if (dtbTemp.Rows.Count > 0)
                    strName = dtbTemp.Rows[0]["FName"].ToString();
            }
            return strName;
        }


        /// <summary>
        /// 取得本人当前任职及代职职位清单
        /// </summary>
        /// <param name="empID">本人ID</param>
        /// <returns></returns>
        private static DataTable GetSelfPositions(Guid empID)
        {
            //更新过期的代职关系
            UpdateAgent(empID);

            //取得本人当前任职及代职职位清单
            DataTable dtbResult = new DataTable("position");
            // Columns are ID, Name and Type, where Type holds a localized label: held, part-time
            // or agent.
            DataColumn column = new System.Data.DataColumn("ID", typeof(Guid));
            dtbResult.Columns.Add(column);
            column = new System.Data.DataColumn("Name", System.Type.GetType("System.String"));
            dtbResult.Columns.Add(column);
            column = new System.Data.DataColumn("Type", System.Type.GetType("System.String"));
            dtbResult.Columns.Add(column);

            string strSqlQuery;

            //任职职位
            DataTable empPos = new DataTable();

            // IsPrimary picks the held or part-time label for each position the employee is
            // assigned to.
            strSqlQuery = @"Select B.ID,B.Name,A.IsPrimary From ORG_Position_Employee A Inner Join ORG_Position B
					  On A.PositionID = B.ID Where A.EmID = @FEmpID";

            empPos = DbUtils.ExecuteDataTable(strSqlQuery,
                DbUtils.MakeGuidInParam("@FEmpID", empID));
            DataRow newRow = null;
            foreach (DataRow dr in empPos.Rows)
            {
                newRow = dtbResult.NewRow();
                newRow["ID"] = (Guid)dr["ID"];
                newRow["Name"] = dr["Name"].ToString();
                //判断是兼职还是任职
                newRow["Type"] = Convert.ToBoolean(dr["IsPrimary"]) ?
                    ResManager.LoadKDString("任职", "005035014982", Common.Resource.ResourceProxy.Language, SubSystemType.HR) :
                    ResManager.LoadKDString("兼职", "005035014983", Common.Resource.ResourceProxy.Language, SubSystemType.HR);
                dtbResult.Rows.Add(newRow);
            }

            //代理职位			
            empPos = new DataTable();
            // Lists the agent positions that remain after UpdateAgent has run at the start of this
            // method.
            strSqlQuery = @"Select B.ID,B.Name From HRMS_PositionAgent A Inner Join ORG_Position B
					  On A.PositionID = B.ID Where A.Agentor = @FEmpID";
            empPos = DbUtils.ExecuteDataTable(strSqlQuery,
                DbUtils.MakeGuidInParam("@FEmpID", empID));

            foreach (DataRow dr in empPos.Rows)
            {
                newRow = dtbResult.NewRow();
                newRow["ID"] = (Guid)dr["ID"];
                newRow["Name"] = dr["Name"] as string;
                newRow["Type"] = ResManager.LoadKDString("代职", "005035014984", Common.Resource.ResourceProxy.Language, SubSystemType.HR);
                dtbResult.Rows.Add(newRow);
            }
            return dtbResult;
        }

        private static void UpdateAgent(Guid empID)
        {
            // Deletes agency rows whose EndTime is before midnight today, so an agency ending
            // today still counts. The delete is a persistent side effect of every GetSelfPositions
            // call.
            string strSqlExec = "Delete HRMS_PositionAgent Where Agentor= @FEmpID And EndTime < @FEndTime";
            DbUtils.ExecuteNonQuery(strSqlExec,
                DbUtils.MakeGuidInParam("@FEmpID", empID),
                DbUtils.MakeDateTimeInParam("@FEndTime", DateTime.Now.Date));
        }

        private static string GetUnitCodeOfManager(Guid positionId)
        {
            const string strSqlQuery = @"Select B.Code From ORG_Position A 
                                  Inner Join ORG_Unit B On B.ID = A.UnitID 
                               Where A.IsDelete=0 
                                    And A.IsPrincipal=1 
                                    And A.ID= @PositionID";
            // ExecuteScalar returns null when the position is deleted, not a principal or missing,
            // and that case becomes string.Empty.
            object result = DbUtils.ExecuteScalar(strSqlQuery,
                DbUtils.MakeGuidInParam("@PositionID", positionId));
            if (result != null)
                return result.ToString();
            else
                return string.Empty;
        }

        private static bool IsEnableDefaultRange(Guid positionID, Guid rightID)
        {
            string strSql = @"Select FEnableDefaultRange 
							FROM HRMS_PositionRight 
							WHERE PositionID = @PositionID AND RightID = @RightID";
            DataTable dt = DbUtils.ExecuteDataTable(strSql,
                DbUtils.MakeGuidInParam("@PositionID", positionID),
                DbUtils.MakeGuidInParam("@RightID", rightID));
            // Any value other than "0", or a missing row, keeps the default range enabled.
            if (dt.Rows.Count > 0 && dt.Rows[0]["FEnableDefaultRange"].ToString() == "0")
                return false;
            return true;
        }

        /// <summary>
        /// 取得系统管理员归属于某个组织的编码
        /// </summary>
        /// <param name="account">K3账号</param>
        /// <returns></returns>
        private static string GetUnitCode(string account)
        {
            Common.Model.Client client = ClientGroup.GetCurrent();

            // HR administrators always get the fixed code "KD01". Other accounts get the first
            // active unit linked to them in HRMS_SysManage, or null when there is none.
            if (client.HRUser.IsAdmin) //无条件权限
                return "KD01";
            else
            {
                const string strSqlQuery = @"Select C.Code 
                        From HRMS_SysManage A,HRMS_Users B,Org_Unit C 
                        Where A.UserID = B.ID AND A.UnitID = C.ID 
                            AND (C.StatusID = 1) AND B.Account = @Account";

                DataTable dt = DbUtils.ExecuteDataTable(strSqlQuery, DbUtils.MakeNCharInParam("@Account", account, 50));

                if (dt.Rows.Count > 0)
                    return dt.Rows[0]["Code"].ToString();
                else
                    return null;
            }
        }

        /// <summary>
        /// 取得指定组织的组织编码
        /// </summary>
        /// <param name="unitID">组织单位ID</param> 
        /// <returns></returns>
        private static string GetOrgUnitCode(Guid unitID)
        {
            const string strSqlQuery = "SELECT Code FROM Org_Unit WHERE ID = @ID";
            // Returns the Code of the unit with the given ID.
            return DbUtils.ExecuteScalar(strSqlQuery, DbUtils.MakeGuidInParam("@ID", unitID)).ToString();
        }

        private static string GetCompanyCode(Guid positionID)
        {
            string strUnitCode = null;

            // Finds the unit of the position within the fixed framework, limited to active units.
            // When that unit's department names a company, the company unit's code is used, and
            // otherwise the unit's own code.
            const string strSqlQuery = @"SELECT A.Code, f.CompanyID,B.UnitID 
                                       FROM ORG_Unit A INNER JOIN ORG_Position B ON B.UnitID = A.ID 
                                           LEFT OUTER JOIN ORG_Department f ON f.UnitID = A.ID 
                                       WHERE (A.FrameworkID = '{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}') AND A.statusid=1 
                                            And B.ID = @FID";

            DataTable dtbTemp = DbUtils.ExecuteDataTable(strSqlQuery, DbUtils.MakeGuidInParam("@FID", positionID));

            // If several rows match, the last one decides. With no rows the result is null.
            foreach (DataRow drTemp in dtbTemp.Rows)
            {
                // A DBNull CompanyID turns into an empty string here and falls through to the
                // unit's own code.
                if (drTemp["CompanyID"].ToString() != null && drTemp["CompanyID"].ToString() != string.Empty)
                {
                    strUnitCode = GetOrgUnitCode(new Guid(drTemp["CompanyID"].ToString()));
                }
                else
                {
                    strUnitCode = drTemp["Code"].ToString();
                }
            }
            return strUnitCode;
        }
        #endregion
    }
}
