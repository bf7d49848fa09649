/*
 * Reads and writes the saved report filter schemes in PUB_Filter_Schema, along with each user's
 * default-scheme marks in HR_biz_SchemeDefault, and also serves attendance report data and lookup
 * lists for filter controls. The scheme list queries, the name-existence checks and the rename all
 * filter by the current ResourceProxy.Language, so a scheme saved under one language is not seen
 * under another. The Exist* checks and the list query share one rule: a row with SchemeType 1 is
 * the built-in scheme and is always shown under the localized built-in name. SetAsDefault keeps at
 * most one default per user and report, and the user-aware list query puts that default first.
 * Every statement goes through DbUtils, one call per method, and no state is held between calls.
 */
namespace Kingdee.K3.HR.DataAccess
{
    using Kingdee.K3.HR.Common.Resource;
    using Kingdee.K3.HR.ServerCommon.Data;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Holds no fields of its own; every method builds its SQL and runs it through DbUtils on each
    /// call.
    /// </summary>
    public class ConditionOfSelectDB : BaseDB
    {
        public DataTable GetPUBFilterSchemaDT(string reportName, Guid userID)
        {
            // The five format arguments are the localized labels {0}–{3} for the SchemeTypeName
            // column, plus the built-in scheme name {4}. Rows returned are this user's private
            // schemes (SchemeType NULL, 0 or 2), every SchemeType 1 row, and every IsPublic row.
            // The LEFT JOIN adds MyDefaultID only when this user marked the scheme as default.
            // OrderCode is 3 for the user's default, 2 for private, 1 for built-in and 0 for
            // public, and the order is descending. For example, a default private scheme comes
            // before a built-in one. Because comparisons with NULL are not true, a public row
            // whose SchemeType is NULL skips the fourth WHEN and gets the ELSE value 2.
            string strSql1 =string.Format( @"SELECT OrgList.ID, OrgList.UserId, OrgList.ReportName, OrgList.FStatus as Status,
                                    SchemaName = CASE WHEN SchemeType = 1 THEN '{4}' ELSE OrgList.SchemaName END,
                                    (
                                        CASE
                                        WHEN (OrgList.IsPublic = 1 AND (OrgList.SchemeType = 0 OR OrgList.SchemeType IS NULL OR OrgList.SchemeType = 2) AND DefaultList.FID IS NOT NULL)
                                        THEN OrgList.SchemaName + '({3})'
                                        WHEN SchemeType = 1 THEN '{4}' ELSE OrgList.SchemaName
                                        END
                                    ) AS SchemaNameText,
                                    OrgList.Conditions, OrgList.Sorts, OrgList.HighLevels, OrgList.IsPublic,
                                    OrgList.RunOnTime, OrgList.SendResult, OrgList.LanguageType, OrgList.Projects, OrgList.Content, OrgList.Remark, OrgList.SchemeType,
                                    DefaultList.FID as MyDefaultID,
                                    (
                                        CASE
                                        WHEN DefaultList.FID IS NOT NULL
                                        THEN 3
                                        WHEN (SchemeType IS NULL OR SchemeType = 0 OR SchemeType = 2) AND IsPublic <> 1
                                        THEN 2
                                        WHEN SchemeType = 1
                                        THEN 1
                                        WHEN IsPublic = 1 AND SchemeType <> 1
                                        THEN 0
                                        ELSE 2
                                        END
                                    ) AS OrderCode,
                                    (
                                        CASE
                                        WHEN DefaultList.FID IS NOT NULL
                                        THEN '{0}'
                                        WHEN (SchemeType IS NULL OR SchemeType = 0 OR SchemeType = 2) AND IsPublic <> 1
                                        THEN '{1}'
                                        WHEN SchemeType = 1
                                        THEN '{2}'
                                        WHEN IsPublic = 1 AND SchemeType <> 1
                                        THEN '{3}'
                                        ELSE '{1}'
                                        END
                                    ) AS SchemeTypeName
                                    FROM PUB_Filter_Schema AS OrgList LEFT JOIN HR_biz_SchemeDefault AS DefaultList ON 
                                    (DefaultList.FSchemeID = OrgList.ID AND DefaultList.FUID = @UserId)
                                    WHERE OrgList.ReportName = @ReportName AND OrgList.LanguageType = @LanguageType AND
                                    (
	                                    ((OrgList.SchemeType IS NULL OR OrgList.SchemeType = 0  OR OrgList.SchemeType = 2) AND OrgList.UserId = @UserId) OR 
	                                    (OrgList.SchemeType = 1) OR
	                                    (OrgList.IsPublic = 1)
                                    )
                                    ORDER BY OrderCode DESC, OrgList.SchemaName DESC",
                                                     ResManager.LoadKDString("默认", "005035048968", ResourceProxy.Language, SubSystemType.HR,new object[0]),
                                                     ResManager.LoadKDString("私有", "005035048969", ResourceProxy.Language, SubSystemType.HR,new object[0]),
                                                     ResManager.LoadKDString("内置", "005035048970", ResourceProxy.Language, SubSystemType.HR,new object[0]),
                                                     ResManager.LoadKDString("公用", "005035048971", ResourceProxy.Language, SubSystemType.HR,new object[0]),
                                                     this.InsideSchemeName);
            // @UserId is used twice: once to match default marks in the join and once to limit
            // private schemes to their owner.
            IDbDataParameter[] para = new IDbDataParameter[] { DbUtils.MakeGuidInParam("@UserId", userID), 
                                                               DbUtils.MakeNVarCharInParam("@ReportName",reportName,50), 
                                                               DbUtils.MakeNVarCharInParam("@LanguageType",ResourceProxy.Language,50)};

            return DbUtils.ExecuteDataTable(strSql1, para);
        }
		/// <summary>
		/// Unlike the user-aware overload, this lists every scheme of the report in the current
		/// language, whoever owns it, sorted by name. MyDefaultID is always null here, so the
		/// result has the same column names the other overload provides.
		/// </summary>
		public DataTable GetPUBFilterSchemaDT(string reportName, int status)
        {
            string addqueryStr1="";
            // A negative status means no status filter. Zero or more adds an exact match on
            // FStatus, e.g. status 1 gives " AND FStatus = '1'".
            if(status>=0)
            {
                addqueryStr1 =" AND FStatus = '"+status.ToString()+"'";
            }

            // SchemeTypeName gets label {0} only when IsPublic is 1 and SchemeType is 2, and label
            // {1} for every other row. Placeholder {2} receives the optional status clause built
            // above.
            string strSql1 =string.Format( @"select ID, SchemaName as SchemaNameText, SchemeType, IsPublic, Conditions, Sorts, HighLevels, Projects, Content, Remark, 
                                        MyDefaultID=null, FStatus as Status,
                                        (case 
                                        when (IsPublic = 1 and SchemeType = 2) then '{0}'
                                        else '{1}'
                                        end
                                        ) AS SchemeTypeName
                                         from PUB_Filter_Schema where ReportName = @ReportName AND LanguageType = @LanguageType {2}
                                        order by Schemaname",
                                                    ResManager.LoadKDString("内置", "005035048970", ResourceProxy.Language, SubSystemType.HR,new object[0]),
                                                     ResManager.LoadKDString("自定义", "005035055458", ResourceProxy.Language, SubSystemType.HR,new object[0]),
                                                     addqueryStr1);
            IDbDataParameter[] para = new IDbDataParameter[] { DbUtils.MakeNVarCharInParam("@ReportName",reportName,50), 
                                                               DbUtils.MakeNVarCharInParam("@LanguageType",ResourceProxy.Language,50)};

            return DbUtils.ExecuteDataTable(strSql1, para);
        }
        /// <summary>
        /// Loads one scheme row by its ID; the table is empty when no row has that ID.
        /// </summary>
        public DataTable GetPuBFilterSchema(Guid schemaID)
        {
            string strSql = @"select ID, UserId, ReportName, SchemaName, Conditions, Sorts, HighLevels, Projects, Content, Remark, IsPublic, SchemeType
                              from PUB_Filter_Schema where ID = @ID";
            return DbUtils.ExecuteDataTable(strSql, DbUtils.MakeGuidInParam("@ID", schemaID));
        }
        /// <summary>
        /// Runs the caller's SQL text unchanged and with no parameters, so the caller builds the
        /// complete statement.
        /// </summary>
        public DataTable GetReportDT(string sql)
        {
            return DbUtils.ExecuteDataTable(sql, new IDbDataParameter[0]);
        }
        public int GetReportCount(string sql)
        {
            // Takes the first column of the first row returned. Convert.ToInt32 turns a null
            // result into 0 and throws when the value cannot be converted to an integer.
            return Convert.ToInt32(DbUtils.ExecuteScalar(sql, new IDbDataParameter[0]));
        }
        /// <summary>
        /// The caller supplies the new ID and owner. The language column is always taken from the
        /// current ResourceProxy.Language, which is what makes the new scheme visible to the
        /// language-filtered queries above. SchemeType, HighLevels and Remark are not supplied
        /// here.
        /// </summary>
        public void CreateSchema(Guid id,Guid creatorId, string name, string reportName, bool isPublic, bool runOnTime,
                           bool sendResult, string content, string conditions, string sorts, string projects)
        {
            string sql = @"Insert PUB_Filter_Schema(ID,UserId,ReportName,SchemaName,Conditions,Sorts,Projects,IsPublic,RunOnTime,SendResult,Content,languagetype)
						Values(@ID,@UserId,@ReportName,@SchemaName,@Conditions,@Sorts,@Projects,@IsPublic,@RunOnTime,@SendResult,@Content,@languagetype)";
            
            IDbDataParameter[] para = new IDbDataParameter[]{
					DbUtils.MakeGuidInParam("@ID",id),
					DbUtils.MakeGuidInParam("@UserId",creatorId),
					DbUtils.MakeNVarCharInParam("@ReportName",reportName,50),
					DbUtils.MakeNVarCharInParam("@SchemaName",name,100),
					DbUtils.MakeNTextInParam("@Conditions",conditions),
					DbUtils.MakeNTextInParam("@Sorts",sorts),
					DbUtils.MakeNTextInParam("@Projects",projects),
					DbUtils.MakeBitInParam("@IsPublic",isPublic),
					DbUtils.MakeBitInParam("@RunOnTime",runOnTime),
					DbUtils.MakeBitInParam("@SendResult",sendResult),
					DbUtils.MakeNTextInParam("@Content",content),
                    DbUtils.MakeNVarCharInParam("@languagetype",ResourceProxy.Language,50)
				};
            DbUtils.ExecuteScalar(sql, para);
        }
        /// <summary>
        /// Rewrites the content and flag columns of one scheme by ID. Name, report, owner and
        /// language are left as they are; names change only through RenameUserScheme.
        /// </summary>
        public void UpdateSchema(Guid id, bool isPublic, bool runOnTime, bool sendResult, string content,
                                            string conditions, string sorts, string projects)
        {
            string sql = @"Update PUB_Filter_Schema
							Set Conditions = @Conditions, Sorts = @Sorts, Projects = @Projects,
								IsPublic = @IsPublic, RunOnTime = @RunOnTime, SendResult = @SendResult, Content = @Content
							Where Id = @Id";
            IDbDataParameter[] para = new IDbDataParameter[]{
                    DbUtils.MakeNTextInParam("@Conditions",conditions),
					DbUtils.MakeNTextInParam("@Sorts",sorts),
					DbUtils.MakeNTextInParam("@Projects",projects),
					DbUtils.MakeBitInParam("@IsPublic",isPublic),
					DbUtils.MakeBitInParam("@RunOnTime",runOnTime),
					DbUtils.MakeBitInParam("@SendResult",sendResult),
					DbUtils.MakeNTextInParam("@Content",content),
					DbUtils.MakeGuidInParam("@Id",id)};
             DbUtils.ExecuteNonQuery(sql, para);

          
        }
        /// <summary>
        /// One command batch removes the rows that refer to the scheme, which are owners, default
        /// marks and category links, together with the scheme row itself. Only the SQL text orders
        /// these statements.
        /// </summary>
        public void Drop(Guid id)
        {
            string sql = @"--删除所有方案拥有者
                       DELETE FROM PUB_Schema_Owners WHERE SchemaId = @schemeID
                       --删除方案下所有默认方案设置
                       DELETE FROM HR_biz_SchemeDefault WHERE FSchemeID = @schemeID
                       --删除方案
                       DELETE FROM PUB_Filter_Schema WHERE Id = @schemeID
                       --删除方案类别
                       DELETE FROM pub_Categoryschemes WHERE schemeid = @schemeID";

            IDbDataParameter[] para = new IDbDataParameter[]{DbUtils.MakeGuidInParam("@schemeID",id)};
            DbUtils.ExecuteNonQuery(sql, para);
        }
        /// <summary>
        /// With isDefualt true, the statement first deletes every default mark this user holds on
        /// any scheme of the same report, then inserts a new mark. A user therefore ends with
        /// exactly one default per report. For example, if scheme A is the default and B is set,
        /// A's mark is removed and B's is added. With false, only the mark linking this user to
        /// this scheme is deleted.
        /// </summary>
        public void SetAsDefault(Guid schemeID, Guid userID, string reportName, bool isDefualt)
        {
            string sql = "";
            if (isDefualt)
            {
                sql = @"DELETE FROM HR_biz_SchemeDefault
                        WHERE FID IN
                        (
                            SELECT HR_biz_SchemeDefault.FID
                            FROM HR_biz_SchemeDefault INNER JOIN
                            PUB_Filter_Schema ON 
                            PUB_Filter_Schema.ID = HR_biz_SchemeDefault.FSchemeID AND
                            HR_biz_SchemeDefault.FUID = @userID AND PUB_Filter_Schema.ReportName = @reportName
                        )
                        INSERT INTO HR_biz_SchemeDefault (FID, FUID, FSchemeID) VALUES (NEWID(), @userID, @id)";
            }
            else
            {
                sql = @"DELETE FROM HR_biz_SchemeDefault
                        WHERE FID IN
                        (
                            SELECT HR_biz_SchemeDefault.FID
                            FROM HR_biz_SchemeDefault INNER JOIN
                            PUB_Filter_Schema ON 
                            HR_biz_SchemeDefault.FSchemeID = @id AND PUB_Filter_Schema.ID = HR_biz_SchemeDefault.FSchemeID AND
                            HR_biz_SchemeDefault.FUID = @userID AND PUB_Filter_Schema.ReportName = @reportName
                        )";
            }
            // Both statements use @reportName and @userID. The removal statement also uses @id,
            // and the default-setting statement uses @id in its INSERT.
            IDbDataParameter[] para = new IDbDataParameter[]{
                        DbUtils.MakeNVarCharInParam("@reportName",reportName,100),
                        DbUtils.MakeGuidInParam("@id",schemeID),
                        DbUtils.MakeGuidInParam("@userID",userID)};
            DbUtils.ExecuteNonQuery(sql, para);
        }
        public void SetAsPublic(Guid schemeID)
        {
            string sql = "";
            // Besides making the scheme public, this resets SchemeType to 0. In the user-aware
            // list query such a row then gets order code 0 and the public label, unless it is the
            // user's default.
            sql = @"UPDATE PUB_Filter_Schema SET IsPublic = 1, SchemeType = 0 WHERE ID = @schemeID";
            IDbDataParameter[] para = new IDbDataParameter[]{
                        DbUtils.MakeGuidInParam("@schemeID",schemeID)};
            DbUtils.ExecuteNonQuery(sql, para);
        }

        /// <summary>
        /// Adds one PUB_SchemaRefData row per input row, each as its own ExecuteNonQuery call. The
        /// input table must have columns named tabName and fieldName.
        /// </summary>
        private void InsertSchemaRefData(Guid id, DataTable schemaRefdt)
        {
            string sql = @"INSERT INTO PUB_SchemaRefData
							(SchemaID,TableSysName,FieldSysName)
						VALUES (@SchemaID,@TableSysName,@FieldSysName)";

            string tableName, fieldName;
            foreach (DataRow row in schemaRefdt.Rows)
            {
                tableName = row["tabName"].ToString();
                fieldName = row["fieldName"].ToString();
                IDbDataParameter[] para = new IDbDataParameter[]{
					DbUtils.MakeGuidInParam("@SchemaID",id),
					DbUtils.MakeNVarCharInParam("@TableSysName",tableName,50),
					DbUtils.MakeNVarCharInParam("@FieldSysName",fieldName,50)
				};
                DbUtils.ExecuteNonQuery(sql, para);
            }
        }

        /// <summary>
        /// 有无方案的判断(个人或公有和私有中只要有一个相同的方案存在就返回true)
        /// </summary>
        public bool ExistUserScheme(string schemename, Guid userid, string reportname)
        {
            //是否内置方案的判断
            if (this.IsInsideSchemeName(schemename))
            {
                // The built-in names count as taken in every language, so a user-made scheme can
                // never be saved under them.
                return true;
            }

            // A name counts as taken for this report and language when it belongs to this user's
            // scheme with SchemeType NULL or 0, to any SchemeType 1 row, or to any public row.
            string sql = @"SELECT reportname FROM pub_filter_schema WHERE reportname=@reportname AND schemaname=@schemaname AND languagetype=@languagetype AND
                           ((userid=@userid AND (SchemeType IS NULL OR SchemeType = 0)) OR SchemeType = 1 OR IsPublic = 1)";
            
            IDbDataParameter[] para = new IDbDataParameter[]{
				DbUtils.MakeNVarCharInParam("@reportname",reportname,50),
				DbUtils.MakeGuidInParam("@userid",userid),
                DbUtils.MakeNVarCharInParam("@schemaname",schemename,100),
				DbUtils.MakeNVarCharInParam("@languagetype",ResourceProxy.Language,50)
			};
            object matchedReportName=DbUtils.ExecuteScalar(sql, para);

            // True when the scalar call returns a value, which here means at least one matching
            // row's report name.
            return matchedReportName != null;
        }

        /// <summary>
        /// 只判断公用和特殊的方案中是否存在相同的方案名称
        /// </summary>
        /// <param name="schemename">方案名称</param>
        /// <param name="userid">操作用户</param>
        /// <param name="reportname">报表名称</param>
        /// <returns>存在返回true,不存在返回false</returns>
        public bool ExistUserSchemeForPublic(string schemename, Guid userid, string reportname)
        {
            //是否内置方案的判断
            if (this.IsInsideSchemeName(schemename))
            {
                return true;
            }

            // This differs from ExistUserScheme in that a row with SchemeType NULL or 0 matches
            // whoever owns it, so another user's private name also counts as taken. Built-in and
            // public rows match as before.
            string sql = @"SELECT reportname FROM pub_filter_schema WHERE reportname=@reportname AND schemaname=@schemaname AND languagetype=@languagetype AND
                           ((SchemeType IS NULL OR SchemeType = 0) OR SchemeType = 1 OR IsPublic = 1)";

            IDbDataParameter[] para = new IDbDataParameter[]{
				DbUtils.MakeNVarCharInParam("@reportname",reportname,50),
				DbUtils.MakeGuidInParam("@userid",userid),
                DbUtils.MakeNVarCharInParam("@schemaname",schemename,100),
				DbUtils.MakeNVarCharInParam("@languagetype",ResourceProxy.Language,50)
			};
            object matchedReportName = DbUtils.ExecuteScalar(sql, para);

            return matchedReportName != null;
        }

        /// <summary>
        /// 只判断自己和特殊的方案中是否存在相同的方案名称
        /// </summary>
        /// <param name="schemename">方案名称</param>
        /// <param name="userid">操作用户</param>
        /// <param name="reportname">报表名称</param>
        /// <returns>存在返回true,不存在返回false</returns>
        public bool ExistUserSchemeToPublic(string schemename, Guid userid, string reportname)
        {
            //是否内置方案的判断
            if (this.IsInsideSchemeName(schemename))
            {
                return true;
            }

            // Here rows with SchemeType NULL or 0 match only when they belong to a different user
            // than @userid. The caller's own private schemes are therefore not counted, while
            // built-in and public rows still are.
            string sql = @"SELECT reportname FROM pub_filter_schema WHERE reportname=@reportname AND schemaname=@schemaname AND languagetype=@languagetype AND
                           (((SchemeType IS NULL OR SchemeType = 0) AND userid<> @userid) OR SchemeType = 1 OR IsPublic = 1)";

            IDbDataParameter[] para = new IDbDataParameter[]{
				DbUtils.MakeNVarCharInParam("@reportname",reportname,50),
				DbUtils.MakeGuidInParam("@userid",userid),
                DbUtils.MakeNVarCharInParam("@schemaname",schemename,100),
				DbUtils.MakeNVarCharInParam("@languagetype",ResourceProxy.Language,50)
			};
            object matchedReportName = DbUtils.ExecuteScalar(sql, para);

            return matchedReportName != null;
        }


        /// <summary>
        /// Matches by old name, report and current language rather than by ID, so every row that
        /// fits is renamed.
        /// </summary>
        public void RenameUserScheme(string schemeName, Guid userID, string reportName, string newSchemename, bool isPublic)
        {
            string sql = string.Empty;
            //公用方案
            if (isPublic)
            {
                // In the public branch no owner filter is applied, so same-named schemes of all
                // users for this report are renamed together.
                sql = "update pub_filter_schema set schemaname = @newschemaname where reportname=@reportname and schemaname=@schemaname and languagetype=@languagetype";
                IDbDataParameter[] para = new IDbDataParameter[]{
                                        DbUtils.MakeNVarCharInParam("@newschemaname",newSchemename,50),
                               				DbUtils.MakeNVarCharInParam("@reportname",reportName,50),
                                        DbUtils.MakeNVarCharInParam("@schemaname",schemeName,100),
                				DbUtils.MakeNVarCharInParam("@languagetype",ResourceProxy.Language,50)
				};
                DbUtils.ExecuteScalar(sql, para);
            }
            else//私有方案
            {
                // In the private branch the rename is limited to rows owned by userID.
                sql = "update pub_filter_schema set schemaname = @newschemaname where reportname=@reportname and userid=@userid and schemaname=@schemaname and languagetype=@languagetype";
                IDbDataParameter[] para = new IDbDataParameter[]{
                                        DbUtils.MakeNVarCharInParam("@newschemaname",newSchemename,50),
                               				DbUtils.MakeNVarCharInParam("@reportname",reportName,50),
                                                DbUtils.MakeGuidInParam("@userid",userID),
                                        DbUtils.MakeNVarCharInParam("@schemaname",schemeName,100),
                				DbUtils.MakeNVarCharInParam("@languagetype",ResourceProxy.Language,50)
				};
                DbUtils.ExecuteScalar(sql, para);
            }
        }

        /// <summary>
        /// 获取考勤中所有明细
        /// </summary>
        public DataTable GetAllAttendanceDetailDT()
        {
            // Returns every calculated attendance row with no filter. The LEFT JOINs keep
            // attendance rows that have no shift, position, unit or employee match, filling those
            // columns with nulls. An employee linked to several positions in Org_Position_employee
            // yields one row per link.
            string strSql1 =@"SELECT C.FID,C.FEmpID,C.FAttendDay,C.FShiftID,C.FDutyFrom1,
                                       C.FDutyTo1,C.FDutyFrom2,C.FDutyTo2,C.FDutyFrom3,
                                       C.FDutyTo3,C.FDutyFrom4,C.FDutyTo4,C.FDutyFrom5,
                                       C.FDutyTo5,C.FLateMinute1,C.FLateMinute2,C.FLateMinute3,C.FLateMinute4,
                                       C.FLateMinute5,C.FEarlyMinute1,C.FEarlyMinute2,C.FEarlyMinute3,
                                       C.FEarlyMinute4,C.FEarlyMinute5,C.FAbsentHour1,C.FAbsentHour2,
                                       C.FAbsentHour3,C.FAbsentHour4,C.FAbsentHour5,C.FOT1,C.FOT2,
                                        C.FOT3,C.FOT4,C.FFactLabor,C.FExcpType,C.FOffSetTime1,C.FOffSetTime2,
                                        C.FOffSetTime3,C.FOperator,C.FOperateTime,C.FOperatorIP,C.FOperatorHost,
                                        C.FOffsetID,C.FLeaveType1,C.FLeaveType2,C.FLeaveType3,
                                        S.FCODE,S.FName,S.FName_Cht,S.FName_En,
                                        P.Name as PName,P.UnitID,P.JobID,P.Code ,
                                        E.PositionID,E.EmID,
                                        U.Name,U.Code,U.OrderCode,U.FullName,U.K3UnitCode, 
                                        H.Name as EmployeeName,H.IDCardID ,H.Code as EmployeeCode 
                                        FROM HR_ATS_EmpCalcAttend C 
                                        LEFT JOIN HR_ATS_ShiftInfo S 
                                        ON C.FShiftID = S.FShiftID 
                                        LEFT JOIN Org_Position_employee E 
                                        ON E.EmID = C.FEmpID 
                                        LEFT JOIN Org_Position P 
                                        ON E.PositionID = P.ID 
                                        LEFT JOIN Org_Unit U 
                                        ON U.ID = P.UnitID 
                                        LEFT JOIN Hm_Employees H 
                                        ON H.EM_ID=C.FEmpID ";
            return DbUtils.ExecuteDataTable(strSql1, new IDbDataParameter[0]);
        }
        /// <summary>
        /// 考勤汇总报表
        /// </summary>
        public DataTable GetAllAttendanceTotalReportDT( DateTime startTime, DateTime endTime,int typeTotal,int showDetail)
        {
            DataTable dataTable = null;
            // Calls the stored procedure with only the start and end times as parameters.
            string strStoreProc = "HR_SP_AttendanceTotalReport";
            IDataParameter[] para = new IDataParameter[] {
                DbUtils.MakeDateTimeInParam("@StartTime",startTime), 
                               				DbUtils.MakeDateTimeInParam("@EndTimel",endTime)};

            DataSet dataSet = DbUtils.ExcuteStoredProcToDataSet(strStoreProc, para);
            // When the procedure yields no DataSet or no tables, the method returns null rather
            // than an empty table.
            if (dataSet !=null && dataSet.Tables.Count>0)
            {
                dataTable = dataSet.Tables[0];
            }

            return dataTable;
        }
        #region 过滤控件

        /// <summary>
        /// Builds a two-column lookup list of value field and display field from a table named by
        /// the caller. The SQL is assembled from the given table and column names.
        /// </summary>
        public DataTable GetFiltrateCtrlSource(string fRefTableName, string fRefFieldName, 
            string fRefShowFieldName, string fBusinessTypeID)
        {
            string strSql = "";

            // In the public-code branch, fBusinessTypeID must be a GUID string, because the Guid
            // constructor throws on anything else. It filters by category type, and both columns
            // are cast to nvarchar(200).
            if (fRefTableName == "HR_Base_PublicCode" && fBusinessTypeID != "")
            {
                //枚举类型 
                strSql = @"select cast(" + fRefFieldName + " as nvarchar(200)) as " + fRefFieldName+ ",cast(" + fRefShowFieldName + " as nvarchar(200)) as " + fRefShowFieldName + " from " + fRefTableName + " where FCategorytypeID= @FCategorytypeID";

                IDbDataParameter[] para = new IDbDataParameter[] { DbUtils.MakeGuidInParam("@FCategorytypeID",new Guid(fBusinessTypeID)) };
                return DbUtils.ExecuteDataTable(strSql, para);
            }
            else
            {
                //真实类型
                strSql = @"
                        Declare @DateType as nvarchar(100)
                        Select @DateType=fields.DataType 
                        From hrms_fields fields 
                           Inner Join hrms_tables tables On fields.tableid= tables.id 
                              And tables.sys_table_name='{0}' and fields.sys_field_name_='{1}'
                        Set @DateType=lower(@DateType)
                        If @DateType='uniqueidentifier'
                        Begin
                           Select cast({1} as nvarchar(200)) as {1},{2} 
                           From {0}
                           WHERE 1 = 1 
                            {3}
                        End
                        Else
                           Select {1},{2}
                           From {0}
                           WHERE 1 = 1 
                            {3}
                         ";
            }
            // Outside the public-code branch, fBusinessTypeID is treated as an extra SQL
            // condition. "Status=1" becomes " and Status=1", while "AND Status=1" is kept as is,
            // because the check trims and lowercases first. Null or empty leaves only WHERE 1 = 1.
            if (!String.IsNullOrEmpty(fBusinessTypeID))
            {
                if (!fBusinessTypeID.ToLower().Trim().StartsWith("and"))
                {
                    fBusinessTypeID = " and " + fBusinessTypeID;
                }
            }
            else
            {
                fBusinessTypeID = string.Empty;
            }
            strSql = string.Format(strSql,
                                    fRefTableName,
                                    fRefFieldName,
                                    fRefShowFieldName,
                                    fBusinessTypeID);

            return DbUtils.ExecuteDataTable(strSql, new IDbDataParameter[0]);
        }
        public DataTable GetHolidayType(string fieldID, string fieldName)
        {
            // The two caller-given column names are formatted in. Only holiday types whose
            // fisfixed is 0 are listed, ordered by fcode.
            string strSql = @"select {0}, {1} from HR_ATS_HolidayType WHERE HR_ATS_HolidayType.fisfixed = 0 ORDER BY HR_ATS_HolidayType.fcode";
            strSql = string.Format(strSql, fieldID, fieldName);
            return DbUtils.ExecuteDataTable(strSql, new IDbDataParameter[0]);
        }
        #endregion

        #region 判断
        private string InsideSchemeName
        {
            // The built-in scheme name in the current language. The list query shows it in place
            // of the stored name of any SchemeType 1 row.
            get { return ResManager.LoadKDString("标准方案", "005035049030", ResourceProxy.Language, SubSystemType.HR, new object[0]); }
        }

        private bool IsInsideSchemeName(string schemeName)
        {
            // An exact, case-sensitive match against three fixed spellings of the built-in scheme
            // name, regardless of the current language. Any other casing or spacing returns false.
            switch (schemeName)
            {
                case "标准方案":
                case "標準方案":
                case "Standard Scheme":
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        /// <summary>
        /// 设置报表右键控制变量
        /// </summary>
        public void SetFilterFlag(List<Guid> schemeID, List<int> flag)
        {
            // Builds one UPDATE per index, pairing schemeID[i] with flag[i], and sends them as a
            // single batch. flag must have at least as many entries as schemeID, or the indexer
            // throws. With an empty list the batch text is empty.
            StringBuilder sql = new StringBuilder();
            for (int i = 0; i < schemeID.Count; i++)
            {
                sql.AppendFormat("update PUB_Filter_Schema set FStatus='{1}' where ID='{0}' ", schemeID[i].ToString(), flag[i].ToString());
            }
            DbUtils.ExecuteScalar(sql.ToString(),new IDbDataParameter[] { });
        }
    }
}
