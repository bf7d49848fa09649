/*
 * Static data-access helpers for workflow processes. They read and edit which employees,
 * positions, jobs and org units own or manage a process (HRMS_ServiceProcesses,
 * HRMS_ProcessManager), list the processes a given owner may use, and check whether a form can be
 * bound to a process. Methods that take a KDConnectionInfo run through KDDataAccess on that
 * connection, and the rest run through DbUtils. Some queries take named or positional parameters.
 * Others are built with string.Format: those quote ids with EscapeSql and insert caller-supplied
 * filter text unchanged.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.BOS;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
    public class ServiceDB
    {
        public ServiceDB()
        {
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. O'Neil becomes
        /// O''Neil; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns one row per owner of processId, with a localized type label, a display path and
        /// a Status saying whether a custom right range exists.
        /// </summary>
        public static DataTable GetProcessOwnerList(KDConnectionInfo ConnInfo, string processId)
        {
            // Each UNION branch handles one OwnerType (13 joined to HM_Employees, 14 to
            // ORG_Position, 16 to ORG_Job, 15 to ORG_Unit). An owner drops out if its primary
            // position, unit or job fails the join conditions. Status takes the default label when
            // no HR_WF_RightRange row matches, because F.FRANGE is then null. The outer ORDER BY
            // sorts by the localized label column named OwnerType, then by code; jobs have an
            // empty code.
            string sql = @"select * from (select DISTINCT a.OwnerId,d.code as code,'" + HRResource.GetResource("职员", "009002025337") + @"' as OwnerType,CONCAT(CONCAT(CONCAT(e.FullName,'/'),CONCAT(d.Name,'/')),b.Name) as Owner 
							,OwnerType as OwnerTypeNum, 
							CASE WHEN F.FRANGE IS NULL THEN '" + HRResource.GetResource("默认权限", "009002025344") + @"' ELSE '" + HRResource.GetResource("自定义权限", "009002025345") + @"' END AS Status 
							from HRMS_ServiceProcesses a 
							inner join  HM_Employees b ON a.OwnerId = b.EM_ID 
							INNER JOIN  ORG_Position_Employee c ON c.EmID = b.EM_ID AND c.IsPrimary = '1' 
							INNER JOIN  ORG_Position d ON d.ID = c.PositionID 
							INNER JOIN  ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1 
							LEFT JOIN HR_WF_RightRange F ON a.PROCESSID = F.FProcessID AND a.OwnerId=F.FOwnerID
							where OwnerType = 13 and a.ProcessId=@ProcessId
							union
							select a.OwnerId,d.code as code,'" + HRResource.GetResource("职位", "009002025338") + @"' as OwnerType,CONCAT(CONCAT(e.FullName,'/'),d.Name) as Owner
							,OwnerType as OwnerTypeNum,
							CASE WHEN F.FRANGE IS NULL THEN '" + HRResource.GetResource("默认权限", "009002025344") + @"' ELSE '" + HRResource.GetResource("自定义权限", "009002025345") + @"' END AS Status
							from HRMS_ServiceProcesses a  
							INNER JOIN  ORG_Position d ON d.ID = a.OwnerId 
							INNER JOIN ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1 
							LEFT JOIN HR_WF_RightRange F ON a.PROCESSID = F.FProcessID AND a.OwnerId=F.FOwnerID
							where OwnerType = 14 and ProcessId=@ProcessId
							union
							select a.OwnerId,'' as code,'" + HRResource.GetResource("职务", "009002025339") + @"' as OwnerType,d.Name as Owner
							,OwnerType as OwnerTypeNum,
							CASE WHEN F.FRANGE IS NULL THEN '" + HRResource.GetResource("默认权限", "009002025344") + @"' ELSE '" + HRResource.GetResource("自定义权限", "009002025345") + @"' END AS Status 
							from HRMS_ServiceProcesses a 
							INNER JOIN  ORG_Job d ON a.OwnerId = d.ID AND d.IsDelete = '0' 
							LEFT JOIN HR_WF_RightRange F ON a.PROCESSID = F.FProcessID AND a.OwnerId=F.FOwnerID
							where OwnerType = 16 and ProcessId=@ProcessId
							union
							select a.OwnerId,d.code as code,'" + HRResource.GetResource("组织单元", "009002025340") + @"' as OwnerType,d.FullName as Owner
							,OwnerType as OwnerTypeNum,
							CASE WHEN F.FRANGE IS NULL THEN '" + HRResource.GetResource("默认权限", "009002025344") + @"' ELSE '" + HRResource.GetResource("自定义权限", "009002025345") + @"' END AS Status  
							from HRMS_ServiceProcesses a 
							INNER JOIN  ORG_Unit d ON a.OwnerId = d.ID AND  d.StatusID = 1 
							LEFT JOIN HR_WF_RightRange F ON a.PROCESSID = F.FProcessID AND a.OwnerId=F.FOwnerID 
							where OwnerType = 15 and ProcessId=@ProcessId ) a order by OwnerType,code";
            // The single @ProcessId parameter serves all four branches.
            KDParameter processIdParam = new KDParameter("@ProcessId", KDDataType.NVarchar, 36, ConnInfo.DataBaseType, processId);
            return KDDataAccess.GetTable(ConnInfo, sql, processIdParam);
        }

        /// <summary>
        /// Same shape as GetProcessOwnerList but reads HRMS_ProcessManager, has no Status column
        /// and no DISTINCT in the employee branch, so that branch relies on UNION alone to remove
        /// duplicates.
        /// </summary>
        public static DataTable GetProcessManagerList(KDConnectionInfo ConnInfo, string processId)
        {
            string sql = @"select * from (select a.ManagerId,d.code as code,'" + HRResource.GetResource("职员", "009002025337") + @"' as ManagerType,CONCAT(CONCAT(CONCAT(e.FullName,'/'),CONCAT(d.Name,'/')),b.Name) as Manager 
							from HRMS_ProcessManager a 
							inner join  HM_Employees b ON a.ManagerId = b.EM_ID 
							INNER JOIN  ORG_Position_Employee c ON c.EmID = b.EM_ID AND c.IsPrimary = '1' 
							INNER JOIN  ORG_Position d ON d.ID = c.PositionID 
							INNER JOIN  ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1 
							where ManagerType = 13 and ProcessId=@ProcessId
							union
							select a.ManagerId,d.code as code,'" + HRResource.GetResource("职位", "009002025338") + @"' as ManagerType,CONCAT(CONCAT(e.FullName,'/'),d.Name) as Manager 
							from HRMS_ProcessManager a 
							INNER JOIN  ORG_Position d ON d.ID = a.ManagerId 
							INNER JOIN ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1 
							where ManagerType = 14 and ProcessId=@ProcessId
							union
							select a.ManagerId,'' as code,'" + HRResource.GetResource("职务", "009002025339") + @"' as ManagerType,d.Name as Manager 
							from HRMS_ProcessManager a 
							INNER JOIN  ORG_Job d ON a.ManagerId = d.ID AND d.IsDelete = '0' 
							where ManagerType = 16 and ProcessId=@ProcessId
							union
							select a.ManagerId,d.code as code,'" + HRResource.GetResource("组织单元", "009002025340") + @"' as ManagerType,d.FullName as Manager 
							from HRMS_ProcessManager a 
							INNER JOIN  ORG_Unit d ON a.ManagerId = d.ID AND  d.StatusID = 1 
							where ManagerType = 15 and ProcessId=@ProcessId  ) a order by ManagerType,code";
            KDParameter processIdParam = new KDParameter("@ProcessId", KDDataType.NVarchar, 36, ConnInfo.DataBaseType, processId);
            return KDDataAccess.GetTable(ConnInfo, sql, processIdParam);
        }

        /// <summary>
        /// Returns owners across all processes that match a caller-supplied condition, with no code
        /// column and no ordering.
        /// </summary>
        public static DataTable GetProcessOwnerListByFilter(KDConnectionInfo ConnInfo, string filter)
        {
            string sql = @"select a.OwnerId,'" + HRResource.GetResource("职员", "009002025337") + @"' as OwnerType,CONCAT(CONCAT(CONCAT(e.FullName,'/'),CONCAT(d.Name,'/')),b.Name) as Owner 
							from HRMS_ServiceProcesses a 
							inner join  HM_Employees b ON a.OwnerId = b.EM_ID 
							INNER JOIN  ORG_Position_Employee c ON c.EmID = b.EM_ID AND c.IsPrimary = '1' 
							INNER JOIN  ORG_Position d ON d.ID = c.PositionID 
							INNER JOIN  ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1 
							where OwnerType = 13 and {0}
							union
							select a.OwnerId,'" + HRResource.GetResource("职位", "009002025338") + @"' as OwnerType,CONCAT(CONCAT(e.FullName,'/'),d.Name) as Owner 
							from HRMS_ServiceProcesses a 
							INNER JOIN  ORG_Position d ON d.ID = a.OwnerId 
							INNER JOIN ORG_Unit e ON d.UnitID = e.ID AND e.StatusID = 1 
							where OwnerType = 14 and {1}
							union
							select a.OwnerId,'" + HRResource.GetResource("职务", "009002025339") + @"' as OwnerType,d.Name as Owner 
							from HRMS_ServiceProcesses a 
							INNER JOIN  ORG_Job d ON a.OwnerId = d.ID AND d.IsDelete = '0' 
							where OwnerType = 16 and {2}
							union
							select a.OwnerId,'" + HRResource.GetResource("组织单元", "009002025340") + @"' as OwnerType,d.FullName as Owner 
							from HRMS_ServiceProcesses a 
							INNER JOIN  ORG_Unit d ON a.OwnerId = d.ID AND  d.StatusID = 1 
							where OwnerType = 15 and {3}";
            // The same filter text is placed unchanged into every branch's WHERE clause, so it
            // must be a complete SQL condition that is valid against alias a in all four selects.
            sql = string.Format(sql, filter, filter, filter, filter);

            return KDDataAccess.GetTable(ConnInfo, sql);
        }

        /// <summary>
        /// Inserts one owner row; type is stored as OwnerType, which the list queries read as 13,
        /// 14, 15 or 16.
        /// </summary>
        public static void AddProcessOwner(KDConnectionInfo connInfo, string processId, string ownerId, int type)
        {
            string sqlStr = @"insert into HRMS_ServiceProcesses(ProcessId,OwnerId,OwnerType)
							values(@ProcessId,@OwnerId,@OwnerType)";
            KDParameter[] p = new KDParameter[3];
            p[0] = new KDParameter("@ProcessId", KDDataType.NVarchar, 36, connInfo.DataBaseType, processId);
            p[1] = new KDParameter("@OwnerId", KDDataType.NVarchar, 36, connInfo.DataBaseType, ownerId);
            p[2] = new KDParameter("@OwnerType", KDDataType.Int, 4, connInfo.DataBaseType, type);

            KDDataAccess.ExecuteSQL(connInfo, sqlStr, p);
        }

        /// <summary>
        /// True when ownerId owns any process defined under serviceId in T_WF_DefProcess, which is
        /// not limited to a single process.
        /// </summary>
        public static Boolean CheckOwnerExist(KDConnectionInfo connInfo, string serviceId, string ownerId)
        {
            string sql = @"select a.* from HRMS_ServiceProcesses a
							inner join T_WF_DefProcess b on a.ProcessId=b.FProcessID
							where a.OwnerId=@OwnerId and b.FServiceID=@FServiceID ";
            KDParameter[] p = new KDParameter[2];
            p[0] = new KDParameter("@OwnerId", KDDataType.NVarchar, 36, connInfo.DataBaseType, ownerId);
            p[1] = new KDParameter("@FServiceID", KDDataType.NVarchar, 36, connInfo.DataBaseType, serviceId);
            DataTable dt = KDDataAccess.GetTable(connInfo, sql, p);
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// Deletes every HRMS_ServiceProcesses row matching filter, which is inserted as raw SQL.
        /// </summary>
        public static void DeleteProcessOwner(KDConnectionInfo connInfo, string filter)
        {
            string sql = @"delete from HRMS_ServiceProcesses where {0}";
            sql = string.Format(sql, filter);
            KDDataAccess.ExecuteSQL(connInfo, sql);
        }

        /// <summary>
        /// Manager counterpart of AddProcessOwner, writing HRMS_ProcessManager.
        /// </summary>
        public static void AddProcessManager(KDConnectionInfo connInfo, string processId, string managerId, int type)
        {
            string sqlStr = @"insert into HRMS_ProcessManager(ProcessId,ManagerId,ManagerType)
							values(@ProcessId,@ManagerId,@ManagerType)";
            KDParameter[] p = new KDParameter[3];
            p[0] = new KDParameter("@ProcessId", KDDataType.NVarchar, 36, connInfo.DataBaseType, processId);
            p[1] = new KDParameter("@ManagerId", KDDataType.NVarchar, 36, connInfo.DataBaseType, managerId);
            p[2] = new KDParameter("@ManagerType", KDDataType.Int, 4, connInfo.DataBaseType, type);
            KDDataAccess.ExecuteSQL(connInfo, sqlStr, p);
        }

        /// <summary>
        /// Manager counterpart of DeleteProcessOwner; filter is again raw SQL.
        /// </summary>
        public static void DeleteProcessManager(KDConnectionInfo connInfo, string filter)
        {
            string sql = @"delete from HRMS_ProcessManager where {0}";
            sql = string.Format(sql, filter);
            KDDataAccess.ExecuteSQL(connInfo, sql);
        }


        /// <summary>
        /// Moves the owner rows that match filter, among processes of serviceId, onto processId
        /// using UPDATE ... FROM.
        /// </summary>
        public static void ChangeProcessOwner(KDConnectionInfo connInfo, string processId, string serviceId, string filter)
        {
            string sql = @"update HRMS_ServiceProcesses
							set ProcessId='{0}'
							from T_WF_DefProcess a inner join HRMS_ServiceProcesses b on b.ProcessId=a.FProcessID
							where a.FServiceID='{1}' and {2}";
            // processId and serviceId are escaped because they sit inside quotes; filter is not
            // escaped and must already be valid SQL.
            sql = string.Format(sql, EscapeSql(processId), EscapeSql(serviceId), filter);

            DbUtils.RunCommand(sql);
        }


        /// <summary>
        /// Lists the processes of serviceId that ownedId may use, limited to rows with BuiltIn
        /// other than 1 and with FPublishStatus and FUseStatus equal to 1.
        /// </summary>
        public static DataTable GetOwnedProcess(string serviceId, string ownedId, bool bUnit)
        {
            string sql = null;
            if (!bUnit)
            {
                sql = @"select a.FCode,a.FProcessID,a.FName
							from t_wf_defprocess a
								inner join HRMS_ServiceProcesses b on b.ProcessId=a.FProcessID
							where a.FServiceID='{0}' and b.OwnerId='{1}' and a.BuiltIn <> 1 and a.FPublishStatus=1 and a.FUseStatus=1";
            }
            else
            {
                // In unit mode ownedId is compared as a code: a unit owner matches when its code
                // is a prefix of ownedId. For example, ownedId '0102' matches units coded '01' and
                // '0102'.
                sql = @"select a.FCode,a.FProcessID,a.FName
							from t_wf_defprocess a
								inner join HRMS_ServiceProcesses b on b.ProcessId=a.FProcessID
								inner join org_unit c on b.OwnerId=c.id
							where a.FServiceID='{0}' and '{1}' like c.code + '%' and a.BuiltIn <> 1 and a.FPublishStatus=1 and a.FUseStatus=1";
            }
            sql = string.Format(sql, EscapeSql(serviceId), EscapeSql(ownedId));

            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt);

            // An empty result becomes null rather than an empty table, so callers must test for
            // null.
            if (dt != null && dt.Rows.Count > 0)
            {
                return dt;
            }
            else
            {
                return null;
            }

        }

        public static DataTable GetServiceOperate(Guid serviceId)
        {
            // Uses comma joins: it reaches the service's table through HRMS_Tables, finds the
            // business objects tied to that table, and returns their operations along with the
            // primary-key field's names in three languages.
            string sql = @"SELECT a.FName OperateName,a.FAlias OperateAlias,a.FTargetUrl,b.FName BusinessName,
							b.FAlias BusinessAlias,c.Name field_name_Desc,c.Name_En field_name_En_Desc,
							c.Name_CHT field_name_CHT_Desc,c.sys_field_name_ 
							FROM t_wf_operate a,t_wf_businessobject b,hrms_fields c,hrms_services d,HRMS_Tables e
								WHERE d.id = ? and d.TableId=e.id
									and c.id=e.PrimaryKeyID
									and b.frelativetable=d.TableId
									and a.fbusinessobjectid=b.FID";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("id", serviceId));
            return dt;
        }

        /// <summary>
        /// Checks that the form can be used with the process. It returns an error code or a variant
        /// name on the first failed check, and null when every check passes.
        /// </summary>
        public static string CheckForm(string processId, Guid formId, string notNeedMapping, string serviceId)
        {
            // Any form item of types 14, 15, 19, 23 or 24 with no data source type, or type 0,
            // fails the check immediately.
            string sql = @"select top 1 * 
					from frm_formitems
					where formid=? and (datasourcetype is null or datasourcetype=0) and (Type_=15 or Type_=19 or Type_=14 or Type_=23 or Type_=24)";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("formid", formId));
            if (dt != null && dt.Rows.Count > 0)
            {
                return "itemnotinitial";
            }

            // Picks the column suffix for the session language: zh-cht gives _cht, en gives _en,
            // and anything else gives the plain column. This reads HttpContext.Current, so the
            // method must run inside a web request.
            string lang = "";
            if (System.Web.HttpContext.Current.Session["CurrentLanguage"] != null)
            {
                lang = System.Web.HttpContext.Current.Session["CurrentLanguage"].ToString().ToLower();
				if (lang == "zh-cht"){
					lang = "_cht";
				}else if(lang == "en"){
					lang = "_en";
				}else{
					lang="";
				}
            }
            // Finds a process variant that either has no form item or is bound as a required
            // data-source item (allownull 0, DataSourceType 1) and is not listed in
            // notNeedMapping. It excludes variants whose names start with @@ and variants matched
            // by same-language name to service variants that may change or need no binding, except
            // when DataType is 13.
            sql = @"select a.Name{2} from Wf_ProcesseVariants a
						left join frm_formitems b on a.id=b.keydataid
						where a.ProcessId='{0}' and ((b.keydataid is null or 
						(b.allownull=0 and b.DataSourceType=1 and a.Name not in ({1}))) and a.id not in(select cc.id
						from Wf_serviceVariants aa
						inner join t_wf_defprocess bb on aa.ServiceID=bb.FServiceid
						inner join Wf_ProcesseVariants cc on bb.fprocessid=cc.processid and aa.Name{2}=cc.Name{3}  
						where processid='{4}' and (aa.isallowchange=1 or aa.FIsNeedBinded=0) and cc.DataType <> 13
						)) and a.Name not like '@@%' and (b.formid=? or b.formid is null)";
            // notNeedMapping fills the IN (...) list unchanged, so it must be a ready SQL list of
            // quoted names; lang fills both name suffixes so the comparison uses the same
            // language.
            sql = string.Format(sql, EscapeSql(processId), notNeedMapping, lang, lang, EscapeSql(processId));
            // Reads with READUNCOMMITTED isolation; formId binds the one remaining ? mark.
            DbUtils.RunSelectCommand(sql, Isolation.READUNCOMMITTED, out dt, DbUtils.MakeGuidInParam("", formId));
            if (dt != null && dt.Rows.Count > 0)
            {

                // Returns the first offending variant's name, in the session language's column.
                return dt.Rows[0][0].ToString();
            }

            //考勤月视图和服务总览视图处理
            if (serviceId.ToUpper() == "0FD0D226-6C6C-47DF-83E0-CC138203C18B")
            {
                // For this fixed service, counts the process variants that are bound to form items
                // and whose names match either of the two fixed service variants.
                sql = @"select a.id from Wf_ProcesseVariants a
							inner join Wf_serviceVariants b on a.Name = b.Name 
							inner join frm_formitems c on a.id=c.keydataid 
							where (b.id = '7D68A59C-D603-437e-905B-A4A44ACF6057' or b.id = '588121DF-41A7-4602-8BE4-2957012C2269') 
							and a.processid = '{0}' 
						";
                DbUtils.RunSelectCommand(string.Format(sql, EscapeSql(processId)), out dt);

                // Exactly one match means only one of the pair is bound.
                if (dt != null && dt.Rows.Count == 1)
                {
                    return "notBindBothInDue";
                }

                // With both bound, the pair still fails if either is a required data-source item;
                // a count other than 1 or 2 skips both checks.
                if (dt != null && dt.Rows.Count == 2)
                {
                    sql = @"select a.id from Wf_ProcesseVariants a
							inner join Wf_serviceVariants b on a.Name = b.Name 
							inner join frm_formitems c on a.id=c.keydataid and c.allownull=0 and c.DataSourceType=1 
							where (b.id = '7D68A59C-D603-437e-905B-A4A44ACF6057' or b.id = '588121DF-41A7-4602-8BE4-2957012C2269') 
							and a.processid = '{0}'
							";
                    DataTable requiredVariants;

                    DbUtils.RunSelectCommand(string.Format(sql, EscapeSql(processId)), out requiredVariants);
                    if (requiredVariants != null && requiredVariants.Rows.Count != 0)
                    {
                        return "notBindBothInDue";
                    }
                }
            }
            // Null signals that the form passed every check.
            return null;
        }

        /// <summary>
        /// Maps a non-built-in service to the built-in services in FTopClassID 40 that share its
        /// HandlerID; all other cases return an empty table, not null.
        /// </summary>
        public static DataTable GetBasicServiceInfo(Guid childServiceId)
        {
            string sql = "select * from hrms_services where id =?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("id", childServiceId));
            if (dt.Rows.Count == 0)
            {
                return new DataTable();
            }
            // The (int) casts require integer columns. HandlerID is checked for DBNull first,
            // because unboxing DBNull to int throws.
            if ((int)dt.Rows[0]["IsBuildIn"] == 0)
            {
                if (System.DBNull.Value == dt.Rows[0]["HandlerID"])
                {
                    return new DataTable();
                }
                int HandlerID = (int)dt.Rows[0]["HandlerID"];
                // Only HandlerID values 1 through 7 lead to the lookup; for example, 3 selects the
                // built-in rows with HandlerID 3, while 0 or 8 fall through to an empty table.
                if (HandlerID > 0 && HandlerID < 8)
                {
                    sql = "select * from hrms_services where FTopClassID=40 and HandlerID =? and IsBuildIn=1";
                    DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeInt32InParam("HandlerID", HandlerID));
                    return dt;
                }
            }
            return new DataTable();
        }
    }
}
