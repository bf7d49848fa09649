/*
 * Reads and writes workflow proxy records and the HR_WF_ProxyProcess rows that link a proxy to
 * process definitions. In a proxy record, an agent employee acts for a principal employee between
 * a start and an end date. Each method builds one SQL batch and runs it through DbUtils, and no
 * state is kept between calls. The queries add employee names, the creator account and, in the
 * dictionary Select, position paths and optional unit-range filtering. Insert and Update look up
 * each employee's primary position path inside the same batch, so callers supply only IDs, note,
 * dates and status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls in any order.
    /// </summary>
    public class ProxyDB
    {
        public ProxyDB() { }

        /// <summary>
        /// Builds the body of an SQL IN list by quoting each Guid and joining with commas, e.g. two
        /// ids give 'id1','id2'. Guid.ToString yields only hex digits and hyphens. An empty array
        /// gives an empty string, so callers return early on zero ids before using this.
        /// </summary>
        private string JoinGuids(Guid[] ids)
        {
            int count = ids.Length;
            string[] guids = new string[count];
            for (int i = 0; i < count; ++i)
            {
                guids[i] = string.Format("'{0}'", ids[i]);
            }
            return string.Join(",", guids);
        }

        /// <summary>
        /// The caller supplies the whole condition after WHERE, and it is appended unchanged. The
        /// inner joins drop any proxy whose agent, principal or creator has no matching employee or
        /// user row.
        /// </summary>
        public DataTable Select(string where)
        {
            DataTable dt = null;
            string sql = @"
        SELECT  FID ,
        FAgentID ,
        emp1.Name AS FAgent ,
        FPrincipalID ,
        emp2.Name AS FPrincipal ,
        FNote ,
        FStartDate ,
        FEndDate ,
        FCreateDate ,
        hruser.Account AS FCreator ,
        FCreatorID ,
        FStatus
        FROM    HR_WF_Proxy
        INNER JOIN HR_Base_Emp AS emp1 ON emp1.EM_ID = FAgentID
        INNER JOIN HR_Base_Emp AS emp2 ON emp2.EM_ID=FPrincipalID
        INNER JOIN HR_Base_User AS hruser ON hruser.ID=FCreatorID
                WHERE ";
            sql += where;
            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }

        /// <summary>
        /// 根据代理Id获取对应的流程列表
        /// </summary>
        /// <param name="proxyID"></param>
        /// <returns></returns>
        public DataTable GetProcessList(Guid proxyID)
        {
            // The CASE columns replace the numeric publish and use flags with text from
            // HRResource.GetResource, written into the SQL as quoted literals. Only processes that
            // are both published and in use are returned, oldest first.
            string sql = @"
                SELECT pp.FProcessID,FCode,FName,
				FDescription,FCreateDate,FPublishStatus,FUseStatus,
				case FPublishStatus when 1 then '"
 + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已发布", "009002025335") + @"' 
				else '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("未发布", "009002025336") + @"' end as Status,
				case FUseStatus when 1 then '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("使用中", "009002025346") + @"' 
				else '" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("已关闭", "009002025347") + @"' end as UseStatus,
				FValidFrom,FValidTo 
			    FROM HR_WF_ProxyProcess pp
                INNER JOIN t_Wf_DefProcess tp ON pp.FProcessID = tp.FProcessID
                WHERE pp.FProxyID = ? AND FPublishStatus=1 AND FUseStatus=1 
			    ORDER BY FCreateDate";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("@FProxyID", proxyID));
            return dt;
        }

        /// <summary>
        /// The keys "select", "where", "sort" and "advance" must all be present, since the indexer
        /// throws KeyNotFoundException otherwise. "PrincipalRangesCode" is optional.
        /// </summary>
        public DataTable Select(Dictionary<string, object> dict)
        {
            DataTable dt = null;
            string selectField = dict["select"].ToString();
            string where = dict["where"].ToString();
            string sort = dict["sort"].ToString();
            string advance = dict["advance"].ToString();
            string principalRangesCode = "";
            if (dict.ContainsKey("PrincipalRangesCode"))
            {
                principalRangesCode = dict["PrincipalRangesCode"].ToString();
            }
            //高级查询
            string advanceWhere = advance;
            // "advance" holds six '~'-separated parts: four status flags, agent IDs and principal
            // IDs. Any other count ignores the whole advanced search. For example "1~0~1~0~A,B~"
            // gives " AND ( wfp.FStatus=0 OR  wfp.FStatus=2) AND wfp.FAgentID in ('A','B')".
            string[] searchArray = advanceWhere.Split(new char[] { '~' });
            string status = "";
            if (searchArray.Length == 6)
            {
                // Position i, from 0 to 3, is both the flag slot and the FStatus value it selects
                // when the flag is "1".
                for (int i = 0; i <= 3; i++)
                {
                   string  searchStatus = searchArray[i];
                   if (searchStatus == "1")
                   {
                       if (!string.IsNullOrEmpty(status))
                       {
                           status += " OR ";
                       }
                       status += " wfp.FStatus=" + i;
                   }
                }
                if (!string.IsNullOrEmpty(status))
                {
                    status = " AND (" + status + ")";
                }

                string agent = searchArray[4];

                if (!string.IsNullOrEmpty(agent))
                {
                    // Commas in the ID list become quote-comma-quote so each ID is its own quoted
                    // item. Quotes inside the list are doubled first.
                    status += " AND wfp.FAgentID in ('" + agent.Replace("'", "''").Replace(",", "','") + "')";
                }
                string principal = searchArray[5];

                if (!string.IsNullOrEmpty(principal))
                {
                    status += " AND wfp.FPrincipalID in ('" + principal.Replace("'", "''").Replace(",", "','") + "')";
                }

            }



            // CONVERT style 120 gives yyyy-mm-dd text, and replacing '-0' with '-' drops leading
            // zeros, so -05-07 becomes -5-7. FCreateDateValue keeps the raw value so sorting stays
            // chronological.
            string sql= @"
                SELECT distinct wfp.FID,hbe1.Code as FAgentCode,hbe1.Name as FAgent,hbe2.Name as FPrincipal,hbe2.Code as FPrincipalCode,
                    wfp.FPrincipalPositionFullName,wfp.FAgentPositionFullName,wfp.FNote,
                    REPLACE(CONVERT(varchar(10),wfp.FStartDate,120),N'-0','-') as FStartDate,
                    REPLACE(CONVERT(varchar(10),wfp.FEndDate,120),N'-0','-') as FEndDate,
                    REPLACE(CONVERT(varchar(10),wfp.FCreateDate,120),N'-0','-') as FCreateDate,
                    hbu.Account as FAccount,wfp.FStatus,wfp.FAgentID,wfp.FPrincipalID,wfp.FCreatorID,
                    wfp.FCreateDate as FCreateDateValue";
            // Each comma-separated range code becomes a prefix match on the unit code. For example
            // "01,02" gives " ou.code like '01%'  or  ou.code like '02%' ".
            string[] principalRanges = principalRangesCode.Split(',');
            string sqlWhere = "";
            for (int i = 0; i < principalRanges.Length; i++)
            {
                if (!string.IsNullOrEmpty(sqlWhere))
                {
                    sqlWhere += " or ";
                }
                sqlWhere += " ou.code like '"+principalRanges[i].Replace("'", "''")+"%' ";
            }
            if (string.IsNullOrEmpty(sqlWhere))
            {
                sqlWhere = " 1=1 ";
            }
            // With ranges, proxies are joined through the principal's positions to units. DISTINCT
            // keeps a principal who holds several matching positions from repeating a proxy.
            // Without ranges, the built sqlWhere is not used.
            if (! string.IsNullOrEmpty(principalRangesCode))
            {
                sql += @" FROM HR_WF_Proxy wfp 
                        inner join ORG_Position_Employee ope on wfp.FPrincipalID=ope.EmID 
                        inner join ORG_Position op on ope.PositionID=op.ID
                        inner join ORG_Unit ou on op.UnitID=ou.ID
                        left join HR_Base_Emp hbe1 on wfp.FAgentID=hbe1.EM_ID
                        left join HR_Base_Emp hbe2 on wfp.FPrincipalID=hbe2.EM_ID
                        left join HR_Base_User hbu on wfp.FCreatorID=hbu.ID
                        WHERE ("+sqlWhere+") ";
            }
            else
            {
                sql += @" FROM HR_WF_Proxy wfp 
                left join HR_Base_Emp hbe1 on wfp.FAgentID=hbe1.EM_ID
                left join HR_Base_Emp hbe2 on wfp.FPrincipalID=hbe2.EM_ID
                left join HR_Base_User hbu on wfp.FCreatorID=hbu.ID
                WHERE 1=1 ";
            }
            // The default filter to statuses 0 and 1 applies only when neither "where" nor the
            // advanced status gives a condition. Once either is present, every status can be
            // returned.
            if (string.IsNullOrEmpty(where) && string.IsNullOrEmpty(status))
            {
                sql += " AND wfp.FStatus in (0,1)";
            }
            else
            {
                if (!string.IsNullOrEmpty(where))
                {
                    sql += " AND " + where; 
                }
                sql += status;
            }
            // By default rows sort by status, then newest creation first, then principal code.
            if (string.IsNullOrEmpty(sort))
            {
                sql += " ORDER BY FStatus,FCreateDateValue desc,FPrincipalCode";
            }
            else
            {
                sql += " ORDER BY " + sort;
            }

            DbUtils.RunSelectCommand(sql, out dt);
            return dt;
        }

        public void Update(Dictionary<string, object> dict)
        {
            // The two SELECTs store "unit full name/position name" of each employee's primary
            // position in variables for the UPDATE. A variable stays NULL if that employee has no
            // primary position. If several rows match, T-SQL keeps the value from the last row
            // assigned.
            string sql = @"
                DECLARE @FPrincipalPositionFullName NVARCHAR(1600)
                DECLARE @FAgentPositionFullName NVARCHAR(1600)

                SELECT @FPrincipalPositionFullName=ou1 .FullName +'/'+op1.Name
                 FROM ORG_Position_Employee ope1
                 INNER JOIN ORG_Position op1 ON ope1.PositionID = op1.ID AND ope1.IsPrimary = '1'
                 INNER JOIN ORG_Unit ou1 ON ou1.ID=op1.UnitID
                 WHERE ope1.EmID = ?

                SELECT @FAgentPositionFullName=ou2 .FullName +'/'+op2.Name
                 FROM ORG_Position_Employee ope2
                 INNER JOIN ORG_Position op2 ON ope2.PositionID = op2.ID AND ope2.IsPrimary = '1'
                 INNER JOIN ORG_Unit ou2 ON ou2.ID=op2.UnitID
                 WHERE ope2.EmID = ?

                UPDATE HR_WF_Proxy
                    SET FAgentID = ?,
                    FPrincipalID = ?,
                    FNote = ?,
                    FStartDate = ?,
                    FEndDate = ?,
                    FPrincipalPositionFullName=@FPrincipalPositionFullName,
                    FAgentPositionFullName=@FAgentPositionFullName
                WHERE FID = ?
            ";
            // The arguments follow the order of the ? markers. The principal and agent IDs come
            // first for the two lookups, then the agent, principal, note, dates and FID for the
            // UPDATE. That is why the two IDs appear twice.
            DbUtils.RunCommand(sql,
                DbUtils.MakeGuidInParam("@FPrincipalID", (Guid)dict["FPrincipalID"]),
                DbUtils.MakeGuidInParam("@FAgentID", (Guid)dict["FAgentID"]),
                DbUtils.MakeGuidInParam("@FAgentID", (Guid)dict["FAgentID"]),
                DbUtils.MakeGuidInParam("@FPrincipalID", (Guid)dict["FPrincipalID"]),
                DbUtils.MakeNVarCharInParam("@FNote", (string)dict["FNote"], 500),
                DbUtils.MakeDateTimeInParam("@FStartDate", (DateTime)dict["FStartDate"]),
                DbUtils.MakeDateTimeInParam("@FEndDate", (DateTime)dict["FEndDate"]),
                DbUtils.MakeGuidInParam("@FID", (Guid)dict["FID"]));
        }

        /// <summary>
        /// Zero ids returns 0 without touching the database. One id uses an equality test, and more
        /// use an IN list. The result is whatever DbUtils.RunCommand reports through its out
        /// parameter.
        /// </summary>
        public int UpdateProxyStatus(int status, params Guid[] ids)
        {
            string strSql = @"UPDATE HR_WF_Proxy SET FStatus = ? WHERE FID ";
            if (ids.Length == 0) { return 0; }
            if (ids.Length == 1) { strSql += "= '" + ids[0].ToString() + "'"; }
            else { strSql += "IN (" + JoinGuids(ids) + ")"; }
            int resultCode = 0;
            DbUtils.RunCommand(strSql, out resultCode, DbUtils.MakeInt32InParam("@FStatus", status));
            return resultCode;
        }

        /// <summary>
        /// Each link row gets a new Guid as FID. Nothing here checks whether the same proxy and
        /// process are already linked.
        /// </summary>
        public void AddProcess(Guid proxyID, Guid processID)
        {
            string sql = @"
                INSERT INTO HR_WF_ProxyProcess(FID,FProxyID, FProcessID)
                VALUES (?,?, ?)";
            DbUtils.RunCommand(sql, 
                DbUtils.MakeGuidInParam("@FID",Guid.NewGuid()),
                DbUtils.MakeGuidInParam("@FProxyID", proxyID),
                DbUtils.MakeGuidInParam("@FProcessID", processID)                
                );
        }

        /// <summary>
        /// Removes every process link for the given proxies. An empty array returns without running
        /// anything.
        /// </summary>
        public void ClearProcess(params Guid[] proxyID)
        {
            string strSql = @"DELETE FROM HR_WF_ProxyProcess WHERE FProxyID ";
            if (proxyID.Length == 0) { return; }
            if (proxyID.Length == 1) { strSql += "= '" + proxyID[0].ToString() + "'"; }
            else { strSql += "IN (" + JoinGuids(proxyID) + ")"; }
            DbUtils.RunCommand(strSql);
        }
        /// <summary>
        /// The condition is appended after WHERE as given.
        /// </summary>
        public void Delete(string where)
        {
            string strSql = "DELETE FROM HR_WF_Proxy WHERE " + where;
            DbUtils.RunScalarCommand(strSql);
        }

        /// <summary>
        /// Removes only HR_WF_Proxy rows. Their HR_WF_ProxyProcess links are removed separately,
        /// through ClearProcess.
        /// </summary>
        public void Delete(params Guid[] ids)
        {
            string strSql = "FID ";
            if (ids.Length == 0) { return; }
            if (ids.Length == 1) { strSql += "= '" + ids[0].ToString() + "'"; }
            else { strSql += "IN (" + JoinGuids(ids) + ")"; }
            Delete(strSql);
        }

        /// <summary>
        /// Uses the same primary-position lookup as Update. FID, FCreateDate, FCreatorID and
        /// FStatus come from the caller rather than being generated here.
        /// </summary>
        public void Insert(Dictionary<string, object> dict)
        {
            string sql = @"
                DECLARE @FPrincipalPositionFullName NVARCHAR(1600)
                DECLARE @FAgentPositionFullName NVARCHAR(1600)

                SELECT @FPrincipalPositionFullName=ou.FullName+'/'+op1.Name
                 FROM ORG_Position_Employee ope1 
                 INNER JOIN ORG_Position op1 ON ope1.PositionID = op1.ID AND ope1.IsPrimary = '1'
                 INNER JOIN ORG_Unit ou ON ou.ID=op1.UnitID
                 WHERE ope1.EmID=?

                SELECT @FAgentPositionFullName=ou.FullName+'/'+op1.Name
                 FROM ORG_Position_Employee ope1 
                 INNER JOIN ORG_Position op1 ON ope1.PositionID = op1.ID AND ope1.IsPrimary = '1'
                 INNER JOIN ORG_Unit ou ON ou.ID=op1.UnitID
                 WHERE ope1.EmID=?

                INSERT INTO HR_WF_Proxy(FID,FAgentID,FPrincipalID,FNote,FStartDate,
                    FEndDate,FCreateDate,FCreatorID,FStatus,FPrincipalPositionFullName,FAgentPositionFullName)
                VALUES (?,?,?,?,?,?,?,?,?,@FPrincipalPositionFullName,@FAgentPositionFullName)";
            // The order again matches the ? markers: principal and agent for the lookups, then the
            // INSERT columns from FID through FStatus.
            DbUtils.RunCommand(sql, 
                DbUtils.MakeGuidInParam("@FPrincipalID", (Guid)dict["FPrincipalID"]),
                DbUtils.MakeGuidInParam("@FAgentID", (Guid)dict["FAgentID"]),
                DbUtils.MakeGuidInParam("@FID", (Guid)dict["FID"]),
                DbUtils.MakeGuidInParam("@FAgentID", (Guid)dict["FAgentID"]),
                DbUtils.MakeGuidInParam("@FPrincipalID", (Guid)dict["FPrincipalID"]),
                DbUtils.MakeNVarCharInParam("@FNote", (string)dict["FNote"], 500),
                DbUtils.MakeDateTimeInParam("@FStartDate", (DateTime)dict["FStartDate"]),
                DbUtils.MakeDateTimeInParam("@FEndDate", (DateTime)dict["FEndDate"]),
                DbUtils.MakeDateTimeInParam("@FCreateDate", (DateTime)dict["FCreateDate"]),
                DbUtils.MakeGuidInParam("@FCreatorID", (Guid)dict["FCreatorID"]),
                DbUtils.MakeInt32InParam("@FStatus", (int)dict["FStatus"]));
        }
 
    }
}
