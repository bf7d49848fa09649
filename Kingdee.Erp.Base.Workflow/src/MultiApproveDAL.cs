/*
 * Writes and reads countersign records in t_wf_MultiApprove. MultiApproveUpdate is a COM+ serviced
 * component with transaction option Required, and Add, Update and Delete are marked AutoComplete,
 * so each commits when it returns normally and aborts when it throws. Those three build named @
 * parameters from a ListDictionary or an id list and run them through KDDataAccess.
 * MultiApproveInfo reads records back: three GetList overloads join each approval to the
 * approver's and agent's primary position and unit and to the workflow activity name.
 * GetMultiApprove and GetMultiApproveInfo fetch single rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.EnterpriseServices;
using System.Text;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.Erp.Base.Workflow
{
    [System.EnterpriseServices.Transaction(System.EnterpriseServices.TransactionOption.Required),]
    public class MultiApproveUpdate : System.EnterpriseServices.ServicedComponent
    {
        #region ADD DEL UPDATE

        [AutoComplete]
        public bool Add(KDConnectionInfo ConnInfo, ListDictionary list)
        {
            string sql = @"insert into t_wf_MultiApprove  (FID,FName,FApprover,FApproverId,FUrl,FIsRejected, FApproveDate,FApproveOpinion,FCause,FBillId,FActivityDefId,FAgentID)  values(@FID,@FName,@FApprover,@FApproverId,@FUrl,@FIsRejected, @FApproveDate,@FApproveOpinion,@FCause,@FBillId,@FActivityDefId,@FAgentID)";
                KDParameter[] parameters = new KDParameter[12];

                // Each value is looked up under its column name without the F prefix, e.g.
                // list["Name"] feeds @FName; a key missing from the ListDictionary yields null,
                // which is passed on as is for most fields.
                parameters[0] = new KDParameter("@FID", KDDataType.String, 36, ConnInfo.DataBaseType);
                parameters[0].Value = list["ID"];
                parameters[1] = new KDParameter("@FName", KDDataType.String, 80, ConnInfo.DataBaseType);
                parameters[1].Value = list["Name"];
                parameters[2] = new KDParameter("@FApprover", KDDataType.StringN, 80, ConnInfo.DataBaseType);
                parameters[2].Value = list["Approver"];
                parameters[3] = new KDParameter("@FApproverId", KDDataType.String, 36, ConnInfo.DataBaseType);
                parameters[3].Value = list["ApproverId"];
                parameters[4] = new KDParameter("@FUrl", KDDataType.StringN, 500, ConnInfo.DataBaseType);
                parameters[4].Value = list["Url"];
                parameters[5] = new KDParameter("@FIsRejected", KDDataType.Bool, 4, ConnInfo.DataBaseType);
                parameters[5].Value = list["IsRejected"];
                parameters[6] = new KDParameter("@FApproveDate", KDDataType.DateTime, 8, ConnInfo.DataBaseType);
                // A null ApproveDate falls back to the local current time, so every inserted row
                // has an approval date.
                parameters[6].Value = list["ApproveDate"] == null ? DateTime.Now : list["ApproveDate"];
                parameters[7] = new KDParameter("@FApproveOpinion", KDDataType.Bool, 4, ConnInfo.DataBaseType);
                parameters[7].Value = list["ApproveOpinion"];
                parameters[8] = new KDParameter("@FCause", KDDataType.AnsiStringFix, 0, ConnInfo.DataBaseType);
                // Cause defaults to an empty string rather than NULL.
                parameters[8].Value = list["Cause"] == null ? "" : list["Cause"];
                parameters[9] = new KDParameter("@FBillId", KDDataType.String, 36, ConnInfo.DataBaseType);
                parameters[9].Value = list["BillId"];
                parameters[10] = new KDParameter("@FActivityDefId", KDDataType.StringN, 36, ConnInfo.DataBaseType);
                parameters[10].Value = list["ActivityDefId"];
                parameters[11] = new KDParameter("@FAgentID", KDDataType.StringN, 36, ConnInfo.DataBaseType);
                // Unlike the other keys, AgentID is converted with ToString, so the dictionary
                // must hold a non-null AgentID entry or this line throws.
                parameters[11].Value = list["AgentID"].ToString();
                

                return KDDataAccess.ExecuteSQL(ConnInfo, sql, parameters);
        }

        [AutoComplete]
        public bool Update(KDConnectionInfo ConnInfo, ListDictionary list)
        {
            // Every column except FID is overwritten, so callers must pass the full record; keys
            // left out are written as empty strings or NULL instead of keeping the stored values.
            string sql = "UPDATE T_WF_MultiApprove  SET  FName=@FName, FApprover=@FApprover, FApproverId=@FApproverId, FUrl=@FUrl, FIsRejected=@FIsRejected, FApproveDate=@FApproveDate, FApproveOpinion=@FApproveOpinion, FCause=@FCause, FBillId=@FBillId,  FActivityDefId=@FActivityDefId, FAgentID=@FAgentID  WHERE FID=@FID ";
            KDParameter[] parameters = new KDParameter[12];

            parameters[0] = new KDParameter("@FID", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[0].Value = list["ID"] ?? "";
            parameters[1] = new KDParameter("@FName", KDDataType.String, 80, ConnInfo.DataBaseType);
            parameters[1].Value = list["Name"] ?? "";
            parameters[2] = new KDParameter("@FApprover", KDDataType.StringN, 80, ConnInfo.DataBaseType);
            parameters[2].Value = list["Approver"] ?? "";
            parameters[3] = new KDParameter("@FApproverId", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[3].Value = list["ApproverId"] ?? "";
            parameters[4] = new KDParameter("@FUrl", KDDataType.StringN, 500, ConnInfo.DataBaseType);
            parameters[4].Value = list["Url"] ?? "";
            parameters[5] = new KDParameter("@FIsRejected", KDDataType.Bool, 4, ConnInfo.DataBaseType);
            // The flag and date fields fall back to DBNull while text fields fall back to empty
            // strings, so a missing ApproveDate clears the column here, where Add would store the
            // current time.
            parameters[5].Value = list["IsRejected"] ?? DBNull.Value;
            parameters[6] = new KDParameter("@FApproveDate", KDDataType.DateTime, 8, ConnInfo.DataBaseType);
            parameters[6].Value = list["ApproveDate"] ?? DBNull.Value;
            parameters[7] = new KDParameter("@FApproveOpinion", KDDataType.Bool, 4, ConnInfo.DataBaseType);
            parameters[7].Value = list["ApproveOpinion"] ?? DBNull.Value;
            parameters[8] = new KDParameter("@FCause", KDDataType.AnsiStringFix, 0, ConnInfo.DataBaseType);
            parameters[8].Value = list["Cause"] ?? "";
            parameters[9] = new KDParameter("@FBillId", KDDataType.String, 36, ConnInfo.DataBaseType);
            parameters[9].Value = list["BillId"] ?? "";
            parameters[10] = new KDParameter("@FActivityDefId", KDDataType.StringN, 36, ConnInfo.DataBaseType);
            parameters[10].Value = list["ActivityDefId"] ?? "";
            parameters[11] = new KDParameter("@FAgentID", KDDataType.StringN, 36, ConnInfo.DataBaseType);
            parameters[11].Value = list["AgentID"] ?? "";

            try
            {
                return KDDataAccess.ExecuteSQL(ConnInfo, sql, parameters);
            }
            catch (Exception ex)
            {
                // The new Exception carries only the original message; because it still leaves the
                // method, AutoComplete aborts the transaction.
                throw new Exception(ex.Message);
            }

        }

        [AutoComplete]
        public bool Delete(KDConnectionInfo ConnInfo, String sID)
        {

            // sID is a comma-separated id list and must not be null. Each piece, untrimmed,
            // becomes its own parameter, e.g. "a,b" gives "@FID0,@FID1", so the ids never enter
            // the SQL text. Split always returns at least one element, so an empty sID produces
            // the single parameter @FID0 with an empty value.
            string[] ids = sID.Split(new char[] { ',' });
            StringBuilder sb = new StringBuilder();
            List<KDParameter> parameters = new List<KDParameter>();
            int i = 0;
            foreach (string id in ids)
            {
                if (i > 0)
                {
                    sb.Append(",");
                }
                string paramName = "@FID" + i;
                sb.Append(paramName);
                KDParameter parameter = new KDParameter(paramName, KDDataType.String, 36, ConnInfo.DataBaseType);
                parameter.Value = id;
                parameters.Add(parameter);
                i++;
            }
            string strList = sb.ToString();

            if (strList.Length == 0)
            {
                strList = "'" + Guid.Empty.ToString() + "'";
            }
            string sql = "delete from t_wf_MultiApprove where FID in ({0})";

            // Only the generated parameter names are formatted into the statement; the ids travel
            // as parameter values.
            sql = string.Format(sql, strList);

            try
            {
             return    KDDataAccess.ExecuteSQL(ConnInfo, sql, parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            
        }
        #endregion
    }

    /// <summary>
    /// Supported means these reads join a caller's transaction when one exists but do not start one
    /// of their own.
    /// </summary>
    [System.EnterpriseServices.Transaction(System.EnterpriseServices.TransactionOption.Supported),]
    public class MultiApproveInfo : System.EnterpriseServices.ServicedComponent
    {
        /// <summary>
        /// 获取会签信息
        /// </summary>
        /// <param name="connInfo">数据库连接</param>
        /// <param name="billId">单据ID</param>
        /// <returns></returns>
        public System.Data.DataSet GetList(KDConnectionInfo connInfo, string billId)
        {
                 // The inner joins drop any approval whose approver has no user, employee, primary
                 // position or unit row. The agent columns come from left joins and are NULL when
                 // FAgentID matches no employee. The runobj subquery is DISTINCT so that repeated
                 // run-object rows for one activity do not multiply the result.
                 string sql = @"select b.em_id as id,runobj.FActivityDefName,FApprover,d.Name as PosName,e.Name as UnitName,case FApproveOpinion when 1 then '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意", "009002025341") + @"' when 2 then '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意", "009002025341") + @"' 
							      when -1 then '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不同意", "009002025342") + @"' 
							      else '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("打回", "009002025343") + @"' end as FApproveOpinion,
							      FCause,FApproveDate, b1.[Name] AS AgentName, d1.[Name] AS AgentPosName, e1.[FullName] AS AgentUnitName
                           FROM t_wf_multiapprove a 
                                INNER JOIN hr_base_user U ON U.ID = a.FApproverId
                                INNER JOIN hr_base_emp b ON U.FEmpID = b.EM_ID
								INNER JOIN org_position_employee c ON c.emid=b.em_id AND c.isprimary=1
								INNER JOIN org_position d ON c.positionid=d.id
								INNER JOIN org_unit e ON d.unitid= e.id
                                LEFT JOIN hr_base_emp b1 ON a.fagentid = b1.em_id 
								LEFT JOIN org_position_employee c1 ON c1.emid=a.fagentid AND c1.isprimary=1
								LEFT JOIN org_position d1 ON c1.positionid=d1.id
								LEFT JOIN org_unit e1 ON d1.unitid= e1.id
                                LEFT JOIN t_wf_refbusinessobject refobj ON a.FBillId=refobj.FBOID
                                LEFT JOIN 
                                (SELECT DISTINCT fprocessinstid,factivityDefid,FActivityDefName FROM t_wf_runobject) runobj
                                ON refobj.FProcInstId=runobj.fprocessinstid AND runobj.factivityDefid=a.factivitydefid
							WHERE FBillId=@FBillId order by FApproveDate";

            KDParameter[] parameters = new KDParameter[1];
            parameters[0] = new KDParameter("@FBillId", KDDataType.String, 36, connInfo.DataBaseType);
            // A null billId is bound as an empty string, so only rows with an empty FBillId can
            // match.
            parameters[0].Value = billId ?? "";
            return KDDataAccess.GetDataSet(connInfo, sql, parameters);

        }

        /// <summary>
        /// 获取会签信息
        /// </summary>
        /// <param name="billId">单据ID</param>
        /// <returns></returns>
        public System.Data.DataTable GetList(string billId)
        {
               // This is the same query as the overload above, but with ? in place of @FBillId and
               // an extra approver-name column, run through DbUtils without a connection argument.
               // In all three overloads the CASE maps opinion codes to resource text: 1 and 2 both
               // give agree, -1 gives disagree, and any other value, NULL included, falls to the
               // ELSE branch and gives returned.
               string sql = @"select b.em_id as id,runobj.FActivityDefName,FApprover,d.Name as PosName,e.Name as UnitName,case FApproveOpinion when 1 then '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意", "009002025341") + @"' when 2 then '"
                   + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意", "009002025341") + @"' 
							      when -1 then '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不同意", "009002025342") + @"' 
							      else '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("打回", "009002025343") + @"' end as FApproveOpinion,
							      FCause,FApproveDate,b.[Name] as AppoverName,b1.[Name] AS AgentName, d1.[Name] AS AgentPosName, e1.[FullName] AS AgentUnitName
							FROM t_wf_multiapprove a 
                                INNER JOIN hr_base_user U ON U.ID = a.FApproverId
                                INNER JOIN hr_base_emp b ON U.FEmpID = b.EM_ID
								INNER JOIN org_position_employee c ON c.emid=b.em_id AND c.isprimary=1
								INNER JOIN org_position d ON c.positionid=d.id
								INNER JOIN org_unit e ON d.unitid= e.id
                                LEFT JOIN hr_base_emp b1 ON a.fagentid = b1.em_id 
								LEFT JOIN org_position_employee c1 ON c1.emid=a.fagentid AND c1.isprimary=1
								LEFT JOIN org_position d1 ON c1.positionid=d1.id
								LEFT JOIN org_unit e1 ON d1.unitid= e1.id
                                LEFT JOIN t_wf_refbusinessobject refobj ON a.FBillId=refobj.FBOID
                                LEFT JOIN 
                                (SELECT DISTINCT fprocessinstid,factivityDefid,FActivityDefName FROM t_wf_runobject) runobj
                                ON refobj.FProcInstId=runobj.fprocessinstid AND runobj.factivityDefid=a.factivitydefid
							WHERE FBillId=? order by FApproveDate";
           

            System.Data.DataTable dt ;
            // billId is bound as an NVarChar of length 36, and the result table comes back through
            // the out parameter.
            DbUtils.RunSelectCommand(sql, out dt, new System.Data.IDbDataParameter[] { DbUtils.MakeNVarCharInParam("", billId, 36) });
            return dt;
        }

        /// <summary>
        /// 获取会签信息获取会签信息
        /// </summary>
        /// <param name="billId">单据ID</param>
        /// <param name="activities">流程节点</param>
        /// <returns></returns>
        public System.Data.DataTable GetList(string billId,string[] activities)
        {
            string strparam="";
            List<System.Data.IDbDataParameter> parameters = new List<System.Data.IDbDataParameter>();
            // billId is added first because it fills the first ?, the FBillId filter; the activity
            // parameters that follow must stay in the same order as their ? marks in the IN list.
            parameters.Add(DbUtils.MakeNVarCharInParam("", billId, 36));
            int i;
            // activities must not be null. When it is empty, a freshly generated GUID literal
            // fills the IN list so the SQL stays valid while matching no activity in practice.
            if (activities.Length == 0)
            {
                strparam = "'" + Guid.NewGuid().ToString() + "'";
            }
            else
            {
                // Each activity adds one ? and one parameter, e.g. three activities give "?,?,?".
                for (i = 0; i < activities.Length; i++)
                {
                    if (i != 0)
                    {
                        strparam += ",";

                    }
                    strparam += "?";
                    parameters.Add(DbUtils.MakeNVarCharInParam("", activities[i], 36));
                }
            }
            string sql = @"select b.em_id as id,runobj.FActivityDefName,FApprover,d.Name as PosName,e.Name as UnitName,case FApproveOpinion when 1 then '"
                  + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意", "009002025341") + @"' when 2 then '"
                   + Kingdee.ERP.HRMS.Common.HRResource.GetResource("同意", "009002025341") + @"' 
							     when -1 then '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("不同意", "009002025342") + @"' 
							     else '"
                    + Kingdee.ERP.HRMS.Common.HRResource.GetResource("打回", "009002025343") + @"' end as FApproveOpinion,
							     FCause,FApproveDate,b.[Name] as AppoverName, b1.[Name] AS AgentName, d1.[Name] AS AgentPosName, e1.[FullName] AS AgentUnitName
							FROM t_wf_multiapprove a 
                                INNER JOIN hr_base_user U ON U.ID = a.FApproverId
                                INNER JOIN hr_base_emp b ON U.FEmpID = b.EM_ID
								INNER JOIN org_position_employee c ON c.emid=b.em_id AND c.isprimary=1
								INNER JOIN org_position d ON c.positionid=d.id
								INNER JOIN org_unit e ON d.unitid= e.id
                                LEFT JOIN hr_base_emp b1 ON a.fagentid = b1.em_id 
								LEFT JOIN org_position_employee c1 ON c1.emid=a.fagentid AND c1.isprimary=1
								LEFT JOIN org_position d1 ON c1.positionid=d1.id
								LEFT JOIN org_unit e1 ON d1.unitid= e1.id
                                LEFT JOIN t_wf_refbusinessobject refobj ON a.FBillId=refobj.FBOID
                                LEFT JOIN 
                                (SELECT DISTINCT fprocessinstid,factivityDefid,FActivityDefName FROM t_wf_runobject) runobj
                                ON refobj.FProcInstId=runobj.fprocessinstid AND runobj.factivityDefid=a.factivitydefid
							WHERE FBillId=? AND a.FActivityDefId IN ( "+strparam+")order by FApproveDate";


            System.Data.DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, parameters.ToArray());
            return dt;
        }

        /// <summary>
        /// 获取会签信息
        /// </summary>
        /// <param name="connInfo">数据库连接</param>
        /// <param name="id">主键id</param>
        /// <returns></returns>
        public System.Data.DataRow GetMultiApprove(KDConnectionInfo connInfo, string id)
        {
            // Unlike the GetList queries, this returns the raw record with its numeric opinion
            // code and no joins.
            string sql = "select * from t_wf_MultiApprove where fid =@FID";

            KDParameter[] parameters = new KDParameter[1];
            parameters[0] = new KDParameter("@FID", KDDataType.String, 36, connInfo.DataBaseType);
            parameters[0].Value = id ?? "";

            System.Data.DataTable table = KDDataAccess.GetTable(connInfo, sql, parameters);
            // A null table or an empty result gives null; when several rows share the id, only the
            // first is returned.
            if (table == null || table.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return table.Rows[0];
            }
        }

        /// <summary>
        /// 查询多人审批中的审批意见
        /// </summary>
        /// <param name="connInfo">数据库连接</param>
        /// <param name="billId">单据ID</param>
        /// <param name="messageId">审批人消息ID</param>
        /// <param name="approverId">审批人ID</param>
        /// <param name="opinion">审批意见</param>
        /// <returns></returns>
        public string GetMultiApproveInfo(KDConnectionInfo connInfo, string billId, string messageId,string approverId, out int opinion)
        {
            // The FUrl LIKE match finds a record whose stored URL contains the message id. When
            // several rows match, the first row in the database's return order is used.
            string sql = "select FApproveOpinion,FCause from t_wf_MultiApprove where FBillId=@FBillId and FApproverId=@FApproverId and FUrl like @FUrl";

            KDParameter[] parameters = new KDParameter[3];
            parameters[0] = new KDParameter("@FBillId", KDDataType.String, 36, connInfo.DataBaseType);
            parameters[0].Value = billId ?? "";
            parameters[1] = new KDParameter("@FApproverId", KDDataType.String, 36, connInfo.DataBaseType);
            parameters[1].Value = approverId ?? "";
            // Size 502 equals FUrl's 500 plus the two added % characters.
            parameters[2] = new KDParameter("@FUrl", KDDataType.StringN, 502, connInfo.DataBaseType);
            // For example, messageId "abc" becomes "%abc%". A null messageId gives "%%", which
            // matches any URL, and any % or _ inside messageId also acts as a wildcard.
            parameters[2].Value = "%" + messageId + "%";

            System.Data.DataTable table = KDDataAccess.GetTable(connInfo, sql, parameters);

            if (table!=null && table.Rows.Count>0)
            {
                // A NULL opinion reads as 0, the same value reported when no row is found, so only
                // the returned cause, which is null when nothing matched, tells these two cases
                // apart.
                opinion = table.Rows[0]["FApproveOpinion"] == DBNull.Value ? 0 : Convert.ToInt32(table.Rows[0]["FApproveOpinion"]);
                // A NULL FCause becomes an empty string here, since DBNull.ToString returns an
                // empty string.
                return table.Rows[0]["FCause"].ToString();
            }
            else
            {
                opinion = 0;
                return null;
            }
        }
    }
}
