/*
 * Reads workflow process definitions from t_wf_DefProcess for listing, checks and upgrades. Some
 * members take an explicit KDConnectionInfo and run through KDDataAccess, while the static name,
 * code, instance and ID-list queries run through DbUtils without a connection argument. Status
 * columns are returned as localized labels taken from HRResource. The ID-list queries also add a
 * seq column made from a CASE expression, so that rows come back in the order of the caller's
 * array. The component only joins a COM+ transaction when the caller already has one.
 */
using System;
using System.Data;
using Kingdee.BOS;
using Kingdee.ERP.HRMS.Data;
using System.EnterpriseServices;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// 流程实体类
    /// </summary>
    [Transaction(TransactionOption.Supported)]
    public class ProcessInfo : ServicedComponent
    {
        public ProcessInfo()
        {
        }

        #region  流程定义
        //获得流程定义
        public static DataTable GetProcessDef(KDConnectionInfo ConnInfo, string processDefId)
        {
            DataTable dt = null;
            // The parameter is positional, bound to the "?" placeholder, so its empty name is not
            // used for matching. It is sized for a 36-character GUID string.
            string sql = "select * from t_wf_DefProcess where FProcessID = ?";
            //参数定义
            KDParameter def_Para = new KDParameter("", KDDataType.KDString, 36, ConnInfo.DataBaseType);
            def_Para.Value = processDefId;
            dt = KDDataAccess.GetTable(ConnInfo, sql, def_Para);
            return dt;
        }

        /// <summary>
        /// Built-in definitions (BuiltIn = 1) are always left out of the list. sFilter must be a
        /// SQL condition or an empty string, because it is joined to the query with " and ". An
        /// empty sSort falls back to ordering by FCode, then FName. For example, the arguments
        /// ("FUseStatus=1", "") produce "... where BuiltIn &lt;&gt; 1 and FUseStatus=1 order by
        /// FCode,FName".
        /// </summary>
        public static DataSet GetList(KDConnectionInfo ConnInfo, string sFilter, string sSort)
        {
            string sql = @"select FProcessID,FCode,FName,
								 FDescription,FCreateDate,FPublishStatus,FUseStatus,
								 case FPublishStatus when 1 then '" + HRResource.GetResource("已发布", "009002025335") + @"' 
									else '" + HRResource.GetResource("未发布", "009002025336") + @"' end as Status,
								 case FUseStatus when 1 then '" + HRResource.GetResource("使用中", "009002025346") + @"' 
									else '" + HRResource.GetResource("已关闭", "009002025347") + @"' end as UseStatus,
								 FValidFrom,FValidTo 
							from t_wf_DefProcess
							where BuiltIn <> 1";
            if (sFilter != "")
            {
                sql = sql + " and " + sFilter;
            }
            if (sSort == "")
            {
                sSort = "FCode,FName";
            }

            sql = sql + " order by " + sSort;
            return KDDataAccess.GetDataSet(ConnInfo, sql);
        }
        //获取记录行数
        public int GetRows(KDConnectionInfo ConnInfo, string sFilter, string sSort)
        {
            string sql = "select FProcessID from t_wf_DefProcess ";
            if (sFilter != "")
            {
                sql = sql + " where " + sFilter;
            }
            if (sSort == "")
            {
                sSort = "FProcessID";
            }
            sql = sql + " order by " + sSort;
            return KDDataAccess.GetTable(ConnInfo, sql).Rows.Count;   //最简单的方式
        }

        /// <summary>
        /// Returns an empty string when no definition has this ID. Otherwise it returns the text of
        /// FProcessXml from the first row.
        /// </summary>
        public string GetProcDefXml(KDConnectionInfo ConnInfo, string sID)
        {
            DataTable dt = null;
            string result = "";
            string sql = "select FProcessXml from t_wf_DefProcess where FProcessID=@sID";
            KDParameter para = new KDParameter("@sID", KDDataType.KDString, 36, ConnInfo.DataBaseType);
            para.Value = sID;
            dt = KDDataAccess.GetTable(ConnInfo, sql, para);
            if (dt != null && dt.Rows.Count != 0)
            {
                result = dt.Rows[0][0].ToString();
            }
            return result;
        }
        /// <summary>
        /// Returns true only when the definition exists and its FPublishStatus converts to 1. Both
        /// a missing row and any other status give false.
        /// </summary>
        public bool GetPublishStatus(KDConnectionInfo ConnInfo, string sProcessId)
        {
            DataTable dt;
            string sql = "select FPublishStatus from t_wf_DefProcess where FProcessID=@sProcessId";
            KDParameter para = new KDParameter("@sProcessId", KDDataType.KDString, 36, ConnInfo.DataBaseType);
            para.Value = sProcessId;
            dt = KDDataAccess.GetTable(ConnInfo, sql, para);
            if (dt != null && dt.Rows.Count != 0 && Convert.ToInt32(dt.Rows[0][0]) == 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This instance overload returns the ID and name of every definition bound to the given
        /// business type, built-in ones included.
        /// </summary>
        public DataSet GetList(KDConnectionInfo connInfo, string sBusiTypeId)
        {
            DataSet ds = null;
            string sql = @"select FProcessID,FName from t_wf_DefProcess where FBusinessTypeID=@BusiTypeID";
            //参数定义
            KDParameter def_Para = new KDParameter("@BusiTypeID", KDDataType.KDString, 36, connInfo.DataBaseType);
            def_Para.Value = sBusiTypeId;
            ds = KDDataAccess.GetDataSet(connInfo, sql, def_Para);
            return ds;
        }

        #endregion

        #region  流程服务
        /// <summary>
        ///  获取流程定义ID,服务申请时要根据用户选择的员工类别，自动选择相应英工类别的流程来发起流程
        /// </summary>
        /// <param name="connInfo"></param>
        /// <param name="serverID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string GetProcessID(KDConnectionInfo connInfo, string serverID, string userID)
        {
            DataSet ds = null;
            string sql = @"select ProcessID
							from HRMS_ServiceProcesses 
							where ServiceId=@serverid and OwnerId=@userid";
            KDParameter serverId = new KDParameter("@serverid", KDDataType.KDString, 36, connInfo.DataBaseType);
            KDParameter userId = new KDParameter("@userid", KDDataType.KDString, 36, connInfo.DataBaseType);

            serverId.Value = serverID;
            userId.Value = userID;
            ds = KDDataAccess.GetDataSet(connInfo, sql, serverId, userId);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
            else
            {
                return null;
            }
        }
        #endregion  流程服务

        /// <summary>
        /// 自动更新WorkFlow的XML格式
        /// </summary>
        /// <param name="connInfo"></param>
        /// <returns></returns>
        public bool IsNeedUpgrade(KDConnectionInfo connInfo)
        {
            string strSQL = @"select top 1 *
							from t_wf_DefProcess 
							where FProcessXml like 'olddata'";
            DataTable tblTemp = KDDataAccess.GetTable(connInfo, strSQL);
            if (tblTemp != null && tblTemp.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                //2.判断是否还有未更新的文档的SQL
                strSQL = @"select top 1 * from t_wf_defprocess where fprocessid In('8422B345-52AF-4269-ADA9-60CABEBCAC4F',
					'C6CC3A83-A5B2-4A1D-854C-3E7066E08E47','A0676B5B-69F3-44DF-BE8E-AF6409F14254',
					'1D01AB7B-A7CE-4C7E-909C-F72F3987660C','8412217E-BE71-4060-8CBA-3E7C3ECC54F3',
					'3A533EBB-AAB7-4246-A6C8-120A0FA2F434','DAD5B618-11E1-4723-A5E9-25CB81397A6C') And FPublishStatus=0";
                tblTemp = KDDataAccess.GetTable(connInfo, strSQL);
                if (tblTemp != null && tblTemp.Rows.Count > 0)
                {
                    strSQL = @"select top 1 * from Wf_ProcessInstances A INNER JOIN t_wf_defprocess B ON A.definitionId = B.fprocessid where definitionId in ('8422B345-52AF-4269-ADA9-60CABEBCAC4F',
						'C6CC3A83-A5B2-4A1D-854C-3E7066E08E47',
						'A0676B5B-69F3-44DF-BE8E-AF6409F14254','1D01AB7B-A7CE-4C7E-909C-F72F3987660C','8412217E-BE71-4060-8CBA-3E7C3ECC54F3',
						'3A533EBB-AAB7-4246-A6C8-120A0FA2F434','DAD5B618-11E1-4723-A5E9-25CB81397A6C') And B.FPublishStatus=0";
                    DataTable tblTemp2 = KDDataAccess.GetTable(connInfo, strSQL);
                    if (tblTemp != null && tblTemp2.Rows.Count > 0)
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// Returns true as soon as at least one built-in definition is still unpublished
        /// (FPublishStatus = 0).
        /// </summary>
        public bool IsNeedPublishOneStep(KDConnectionInfo connInfo)
        {
            //判断是否还有未更新的文档的SQL
            string strSQL = @"select top 1 * from t_wf_defprocess where BuiltIn =1 And FPublishStatus=0";
            DataTable tblTemp = KDDataAccess.GetTable(connInfo, strSQL);
            if (tblTemp != null && tblTemp.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Compares the WorkFlowVersionNO value stored under the HRMS category of t_systemprofile
        /// with the version passed in. For example, stored 3 and argument 5 give true, while stored
        /// 5 and argument 5 give false. A missing row gives false. A value that is not an integer
        /// makes int.Parse throw.
        /// </summary>
        public bool IsNeedUpdateDocumentHashCode(KDConnectionInfo connInfo, int workFlowVersionNO)
        {
            string strSQL = @"select fvalue from t_systemprofile where FCategory = 'HRMS' AND FKey = 'WorkFlowVersionNO'";
            DataTable tblTemp = KDDataAccess.GetTable(connInfo, strSQL);
            bool needsUpdate = false;
            if (tblTemp != null && tblTemp.Rows.Count > 0)
            {
                int currentWorkFlowVersionNO = int.Parse(tblTemp.Rows[0]["FValue"].ToString());

                if (currentWorkFlowVersionNO < workFlowVersionNO)
                {
                    needsUpdate = true;
                }
            }
            return needsUpdate;
        }

        /// <summary>
        /// Returns 0 when the profile row is missing, and also when more than one row matches,
        /// because it requires exactly one row. By contrast, IsNeedUpdateDocumentHashCode accepts
        /// any row count above zero and reads the first row.
        /// </summary>
        public int GetDataBaseWorkFlowVersionNO(KDConnectionInfo connInfo)
        {
            int workFlowVersionNO = 0;

            string strSQL = @"select fvalue from t_systemprofile where FCategory = 'HRMS' AND FKey = 'WorkFlowVersionNO'";
            DataTable tblTemp = KDDataAccess.GetTable(connInfo, strSQL);
            if (tblTemp != null && tblTemp.Rows.Count == 1)
            {
                workFlowVersionNO = int.Parse(tblTemp.Rows[0]["FValue"].ToString());
            }

            return workFlowVersionNO;
        }

        #region 用于判断一个工作流是否已经绑定表单



        /// <summary>
        /// Returns true only when the definition exists and its FormId is not DBNull. A null procId
        /// is sent as an empty string, which gives false unless some row has that ID.
        /// </summary>
        public static bool HasForm(KDConnectionInfo connInfo, string procId)
        {
            string strSQL = @"select FormId
							from t_wf_DefProcess 
							where FProcessID=@procId";
            KDParameter para = new KDParameter("@procId", KDDataType.KDString, 36, connInfo.DataBaseType);
            para.Value = procId ?? "";
            DataTable tblTemp = KDDataAccess.GetTable(connInfo, strSQL, para);
            if (tblTemp != null && tblTemp.Rows.Count > 0 && !(tblTemp.Rows[0][0] is DBNull))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查数据库中的Process FName是否与给定Name相同
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsExistSameName(string name)
        {
            string sqlCommandText = @"SELECT FName 
											FROM t_wf_DefProcess 
												WHERE FName = ?";
            DataTable dt; ;
            IDbDataParameter[] parms = new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("FName", name, 80) };
            DbUtils.RunSelectCommand(sqlCommandText, out dt, parms);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查数据中的Process FCode 是否与给定Code 相同
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsExistSameCode(string code)
        {
            string sqlCommandText = @"SELECT FCode 
											FROM t_wf_DefProcess 
												WHERE FCode = ?";
            DataTable dt;
            IDbDataParameter[] parms = new IDbDataParameter[] { DbUtils.MakeVarCharInParam("FCode", code, 80) };
            DbUtils.RunSelectCommand(sqlCommandText, out dt, parms);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The COUNT result is unboxed straight to int, so the scalar must come back as a 32-bit
        /// integer. Any count above zero means at least one instance has been started from this
        /// definition.
        /// </summary>
        public static bool IsExistedProcessInstance(Guid processID)
        {
            string sqlCommandText = @"SELECT COUNT(1) FROM Wf_ProcessInstances where DefinitionID = ?";
            int result = (int)DbUtils.RunScalarCommand(sqlCommandText, DbUtils.MakeGuidInParam("DefinitionID", processID));
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Returns the published, in-use processes linked to the given solutions in two ways. The
        /// first is directly through AP_Solutions.process_id, and the second is through
        /// AP_Solutions_Position_Process. UNION ALL keeps a process that is linked both ways, so it
        /// can appear twice.
        /// </summary>
        public static DataTable GetProcessByAP_Solutions(Guid[] solutionsIds)
        {
            DataTable dt;
            System.Text.StringBuilder parmstr = new System.Text.StringBuilder();
            System.Text.StringBuilder seq = new System.Text.StringBuilder();
            for (int i = 0; i < solutionsIds.Length; i++)
            {
                // The GUIDs are written as quoted literals rather than bound as parameters. For
                // example, the array [A, B] builds parmstr as 'A','B' and seq as the lines "WHEN
                // 'A' THEN 0" and "WHEN 'B' THEN 1". Each row's seq is therefore its solution's
                // index in the array.
                parmstr.Append(i == 0 ? "'" + solutionsIds[i].ToString() : ",'" + solutionsIds[i].ToString()).Append("'");
                seq.AppendFormat("WHEN '{0}' THEN {1}", solutionsIds[i].ToString(), i.ToString()).AppendLine();
            }
            string sqlCommandText = @"
SELECT FProcessID ,
        FCode ,
        FName ,
        FCreateDate ,
        FDescription ,
        CASE FUseStatus
          WHEN 1 THEN '{0}'
          ELSE '{1}'
        END AS UseStatus,
        {4} AS seq
FROM t_Wf_DefProcess as wf_proc
INNER JOIN AP_Solutions ON wf_proc.FProcessID=AP_Solutions.process_id 
 AND wf_proc.FUseStatus=1 
 AND wf_proc.FPublishStatus=1  
 AND {2}
UNION ALL
SELECT FProcessID ,
        FCode ,
        FName ,
        FCreateDate ,
        FDescription ,
        CASE FUseStatus
          WHEN 1 THEN '{0}'
          ELSE '{1}'
        END AS UseStatus,
        {5} AS seq
FROM t_Wf_DefProcess as wf_proc
INNER JOIN AP_Solutions_Position_Process AS ap_proc ON ap_proc.ProcessId=wf_proc.FProcessID
 AND wf_proc.FUseStatus=1 
 AND wf_proc.FPublishStatus=1  
AND {3}
ORDER BY seq,FCode 
				";
            // Placeholders {0} and {1} get the in-use and closed labels, {2} and {3} get the IN
            // conditions for the two joins, and {4} and {5} get the seq CASE expressions. An empty
            // array turns both conditions into "1<>1", so no rows are returned, and seq becomes
            // the constant 1.
            sqlCommandText = string.Format(sqlCommandText,
                HRResource.GetResource("使用中", "009002025346"),
                HRResource.GetResource("已关闭", "009002025347"),
                    parmstr.ToString().Length < 1 ? "1<>1" : "AP_Solutions.id IN (" + parmstr.ToString() + ")",
                    parmstr.ToString().Length < 1 ? "1<>1" : "ap_proc.SolutionId IN (" + parmstr.ToString() + ")",
                seq.ToString().Length < 1 ? "1" : "CASE AP_Solutions.id " + seq.ToString() + " END ",
                      seq.ToString().Length < 1 ? "1" : "CASE ap_proc.SolutionId " + seq.ToString() + " END "
                    );
            DbUtils.RunSelectCommand(sqlCommandText, out dt);
            return dt;
        }

        /// <summary>
        /// Returns published, in-use, non-built-in processes whose FServiceID is one of the given
        /// services. The rows are sorted by the service's position in the array, then by FCode.
        /// </summary>
        public static DataTable GetProcessByServices(Guid[] serviceIds)
        {
            DataTable dt;
            System.Text.StringBuilder parmstr = new System.Text.StringBuilder();
            System.Text.StringBuilder seq = new System.Text.StringBuilder();
            IDbDataParameter[] parms = new IDbDataParameter[serviceIds.Length];
            for (int i = 0; i < serviceIds.Length; i++)
            {
                // Each ID gets a positional "?" and a GUID parameter in the same order, so the
                // placeholders and the parms array must stay in step. The seq CASE, by contrast,
                // writes the GUIDs into the text as literals.
                parmstr.Append(i == 0 ? "?" : ",?");
                parms[i] = DbUtils.MakeGuidInParam("@FSvcId" + i.ToString(), serviceIds[i]);
                seq.AppendFormat("WHEN '{0}' THEN {1}", serviceIds[i].ToString(), i.ToString()).AppendLine();
            }
            string sqlCommandText = @"
SELECT  FProcessID ,
        FCode ,
        FName ,
        FCreateDate ,
        FDescription ,
        CASE FUseStatus
          WHEN 1 THEN '{0}'
          ELSE '{1}'
        END AS UseStatus,
        {3} AS seq
FROM    t_wf_DefProcess
WHERE   BuiltIn <> 1
        AND {2} AND FUseStatus=1  AND FPublishStatus=1  
ORDER BY seq,FCode";

            sqlCommandText = string.Format(sqlCommandText,
                HRResource.GetResource("使用中", "009002025346"),
                HRResource.GetResource("已关闭", "009002025347"),
                    parmstr.ToString().Length < 1 ? "1<>1" : "FServiceID IN (" + parmstr.ToString() + ")",
                seq.ToString().Length < 1 ? "1" : "CASE FServiceID " + seq.ToString() + " END "
                    );
            DbUtils.RunSelectCommand(sqlCommandText, out dt, parms);
            return dt;
        }

        /// <summary>
        /// 通过IDs 获取流程定义
        /// </summary>
        /// <returns></returns>
        public static DataTable GetProcessByIDsOrderByCreateDate(Guid[] processByIds)
        {
            return GetProcessByIDs(processByIds, "ORDER BY FCreateDate");
        }

        public static DataTable GetProcessByIDsOrderByCode(Guid[] processByIds)
        {
            return GetProcessByIDs(processByIds, "ORDER BY FCode");
        }

        public static DataTable GetProcessByIDs(Guid[] processByIds)
        {
            return GetProcessByIDs(processByIds, "ORDER BY seq");
        }

        /// <summary>
        /// The orderBy text is added to the end of the query exactly as given, at placeholder {5}.
        /// It can refer to the seq alias produced by placeholder {6}. Only published, in-use,
        /// non-built-in definitions are returned, so an ID that doesn't meet these conditions is
        /// simply missing from the result.
        /// </summary>
        protected static DataTable GetProcessByIDs(Guid[] processByIds, string orderBy)
        {
            DataTable dt;
            System.Text.StringBuilder parmstr = new System.Text.StringBuilder();
            IDbDataParameter[] parms = new IDbDataParameter[processByIds.Length];
            System.Text.StringBuilder seq = new System.Text.StringBuilder();
            for (int i = 0; i < processByIds.Length; i++)
            {
                parmstr.Append(i == 0 ? "?" : ",?");
                parms[i] = DbUtils.MakeGuidInParam("@FSvcId" + i.ToString(), processByIds[i]);
                seq.AppendFormat("WHEN '{0}' THEN {1}", processByIds[i].ToString(), i.ToString()).AppendLine();
            }
            string sqlCommandText = @"
SELECT  FProcessID ,
        FCode ,
        FName ,
        FCreateDate ,
        FDescription ,
        CASE FUseStatus
          WHEN 1 THEN '{0}'
          ELSE '{1}'
        END AS UseStatus,
         CASE FPublishStatus
          WHEN 1 THEN '{2}'
          ELSE '{3}'
        END AS Status,
        FValidFrom,FValidTo,
        {6} AS seq
FROM    t_wf_DefProcess 
WHERE   FProcessID IN ({4}) AND BuiltIn <> 1 AND FPublishStatus=1  AND FUseStatus=1  
{5}";

            // The arguments fill placeholders 0 to 6 in order: the in-use and closed labels for
            // UseStatus, the published and unpublished labels for Status, the "?" list, the ORDER
            // BY text, and the seq CASE expression. The seq expression falls back to 1 when there
            // are no IDs.
            sqlCommandText = string.Format(sqlCommandText,
                   HRResource.GetResource("使用中", "009002025346"),
                   HRResource.GetResource("已关闭", "009002025347"),
                   HRResource.GetResource("已发布", "009002025335"),
                   HRResource.GetResource("未发布", "009002025336"),
                   parmstr.ToString(),
                   orderBy,
                   seq.ToString().Length < 1 ? "1" : "CASE FProcessID " + seq.ToString() + " END "
                    );
            DbUtils.RunSelectCommand(sqlCommandText, out dt, parms);

            return dt;
        }
    }
}
