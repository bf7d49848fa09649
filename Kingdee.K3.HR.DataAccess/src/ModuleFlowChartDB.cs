/*
 * Data access for flow-chart rows in t_Base_ModuleChart. Each method builds parameterised SQL,
 * runs it through DbUtils and either maps the result or ignores the row count. Most reads and the
 * insert are scoped to the current ResourceProxy.Language through FSysLanguage, and rows in
 * different languages are linked by a shared FCode. Charts start unpublished (FStatus 0), and
 * ReleaseChart sets one chart to 1 while demoting the other published charts of the same menu.
 * Built-in charts (FChartType 1) are skipped by every update and by delete, and published charts
 * cannot be deleted.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;
namespace Kingdee.K3.HR.DataAccess
{
    #region ModuleFlowChartDB
    /// <summary>
    /// 流程图模块数据库操作类
    /// </summary>
    public class ModuleFlowChartDB
    {
        #region 构造函数
        public ModuleFlowChartDB()
        { }
        #endregion

        #region 根据ID获取流程图信息
        /// <summary>
        /// 根据ID获取流程图信息
        /// </summary>
        /// <param name="chartID">流程图ID</param>
        /// <returns>流程图表</returns>
        public DataTable GetChartByID(Guid chartID)
        {
            // Self-join: A finds the row with the given ID in any language, and B returns every
            // row sharing A's FCode in the current language. An ID taken from another language's
            // row still yields the current-language version. If no such row exists, the table is
            // empty.
            string sql = @"SELECT B.* FROM t_Base_ModuleChart A 
                                      INNER JOIN t_Base_ModuleChart B ON A.FCode = B.FCode AND B.FSysLanguage = @FSysLanguage
                                  WHERE A.FChartID = @FChartID";
            IDbDataParameter[] prams = new IDbDataParameter[2];
            // The language parameter is declared with a length of 16, the same as in every other
            // query in this class.
            prams[0] = DbUtils.MakeNVarCharInParam("@FSysLanguage", ResourceProxy.Language, 16);
            prams[1] = DbUtils.MakeGuidInParam("@FChartID", chartID);
            return DbUtils.ExecuteDataTable(sql, prams);
        }
        #endregion

        #region 根据模块ID或获取已发布流程图
        /// <summary>
        /// 根据模块ID或获取已发布流程图
        /// </summary>
        /// <param name="moduleId">模块ID</param>
        /// <returns>流程图信息</returns>
        public ModuleChartInfo GetReleasedChartByModuleID(Guid moduleId)
        {
            // Only published rows (FStatus = 1) for this menu in the current language are
            // considered.
            string sql = "SELECT * FROM t_Base_ModuleChart WHERE FStatus = 1 AND FMenuID = @FMenuID AND FSysLanguage = @FSysLanguage ";
            IDbDataParameter[] prams = new IDbDataParameter[2];
            prams[0] = DbUtils.MakeGuidInParam("@FMenuID", moduleId);
            prams[1] = DbUtils.MakeNVarCharInParam("@FSysLanguage", ResourceProxy.Language, 16);
            DataRowCollection rows = DbUtils.ExecuteDataTable(sql, prams).Rows;
            // Only the first row is mapped. With no ORDER BY, the row picked among several
            // published matches depends on the order the database returns. No match gives null.
            if (rows.Count > 0)
            {
                ModuleChartInfo chartInfo = new ModuleChartInfo();
                // Direct casts throw if the column holds DBNull, while the "as string" reads turn
                // DBNull into null.
                chartInfo.ChartID = (Guid)rows[0]["FChartID"];
                chartInfo.MenuID = (Guid)rows[0]["FMenuID"];
                chartInfo.Name = rows[0]["FName"] as string;
                chartInfo.Code = rows[0]["FCode"] as string;
                chartInfo.ModuleCategory = (int)rows[0]["FModuleCategory"];
                chartInfo.Status = (int)rows[0]["FStatus"];
                chartInfo.UserId = (int)rows[0]["FUserID"];
                chartInfo.ChartType = (int)rows[0]["FChartType"];
                chartInfo.Content = rows[0]["FChartContent"] as string;
                chartInfo.CreateTime = (DateTime)rows[0]["FCreateTime"];
                chartInfo.CreatorId = (Guid)rows[0]["FCreatorID"];
                chartInfo.Description = rows[0]["FDescription"] as string;
                return chartInfo;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 根据基于工作流的业务对象获取已发布的流程图
        /// <summary>
        /// 根据基于工作流的业务对象获取已发布的流程图
        /// </summary>
        /// <param name="guiMenuID">业务对象ID</param>
        /// <returns>流程图信息</returns>
        public ModuleChartInfo GetReleasedChartByGUIMenuID(int guiMenuID)
        {
            // Same lookup as GetReleasedChartByModuleID, but keyed by the integer FGUIMenuID
            // instead of the menu GUID.
            string sql = @"SELECT * FROM t_Base_ModuleChart WHERE FStatus = 1 AND FGUIMenuID = @FGUIMenuID AND FSysLanguage = @FSysLanguage ";
            IDbDataParameter[] prams = new IDbDataParameter[2];
            prams[0] = DbUtils.MakeInt32InParam("@FGUIMenuID", guiMenuID);
            prams[1] = DbUtils.MakeNVarCharInParam("@FSysLanguage", ResourceProxy.Language, 16);
            DataRowCollection rows = DbUtils.ExecuteDataTable(sql, prams).Rows;
            if (rows.Count > 0)
            {
                // The mapping repeats GetReleasedChartByModuleID column for column, so a column
                // change has to be made in both places.
                ModuleChartInfo chartInfo = new ModuleChartInfo();
                chartInfo.ChartID = (Guid)rows[0]["FChartID"];
                chartInfo.MenuID = (Guid)rows[0]["FMenuID"];
                chartInfo.Name = rows[0]["FName"] as string;
                chartInfo.Code = rows[0]["FCode"] as string;
                chartInfo.ModuleCategory = (int)rows[0]["FModuleCategory"];
                chartInfo.Status = (int)rows[0]["FStatus"];
                chartInfo.UserId = (int)rows[0]["FUserID"];
                chartInfo.ChartType = (int)rows[0]["FChartType"];
                chartInfo.Content = rows[0]["FChartContent"] as string;
                chartInfo.CreateTime = (DateTime)rows[0]["FCreateTime"];
                chartInfo.CreatorId = (Guid)rows[0]["FCreatorID"];
                chartInfo.Description = rows[0]["FDescription"] as string;
                return chartInfo;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 获取所有流程图信息
        /// <summary>
        /// 获取所有流程图信息
        /// </summary>
        /// <returns>流程图表</returns>
        public DataTable GetAllChart()
        {
            // The SQL is built as text because the localized labels are spliced in as string
            // literals, so the result columns carry display text and not codes.
            StringBuilder sbsql = new StringBuilder();
            // AppendFormat fills {0}–{3} with four localized labels. Three fixed menu IDs map to
            // {0}, {1} and {2}, FGUIMenuID 40 maps to {3}, and any other chart takes the joined
            // p.FName. FSystemName reuses {3} for 1 and {2} for 2. The string ends inside an open
            // quote after "when 1 then", so the Appends that follow must keep their order. Any
            // extra brace in this verbatim text would make AppendFormat throw.
            sbsql.AppendFormat(@"SELECT m.FID,m.FChartID,FCode, m.FName,FMenuName = case m.FMenuID 
                                when '8dea4f6f-e93e-45cf-95ef-fad9c872a68f'then '{0}' 
					            when '335b35c2-c5a0-4254-8306-abd7b1dab193' then '{1}' 
                                when '19b875ca-19f8-4655-b042-1f561548cd7c' then '{2}'
                                else case when m.FGUIMenuID = 40 then '{3}' 
                                else p.FName end end,
                                m.FSystem,
                                FSystemName = case m.FSystem when 1 then '{3}' when 2 then '{2}' end,
		                        Status = case m.FStatus when 1 then '", ResManager.LoadKDString("经理人平台", "005035000022", ResourceProxy.Language, SubSystemType.HR),
                                                              ResManager.LoadKDString("CEO平台", "005035000002", ResourceProxy.Language, SubSystemType.HR),
                                                              ResManager.LoadKDString("HR WEB平台", "005035000003", ResourceProxy.Language, SubSystemType.HR),
                                                              ResManager.LoadKDString("HR客户端平台", "005035000006", ResourceProxy.Language, SubSystemType.HR));
            // Completes the Status CASE: FStatus 1 shows the published label, and anything else
            // shows the unpublished label.
            sbsql.Append(ResManager.LoadKDString("已发布", "005035000010", ResourceProxy.Language, SubSystemType.HR));
            sbsql.Append("' else '");
            sbsql.Append(ResManager.LoadKDString("未发布", "005035000012", ResourceProxy.Language, SubSystemType.HR));
            // These escapes are only whitespace in the SQL text. The FChartType CASE shows the
            // built-in label for 1 and the user-defined label otherwise.
            sbsql.Append("' end,\r\n\t\t                        FChartType = case m.FChartType when 1 then '");
            sbsql.Append(ResManager.LoadKDString("系统内置", "005035000020", ResourceProxy.Language, SubSystemType.HR));
            sbsql.Append("' else '");
            sbsql.Append(ResManager.LoadKDString("用户自定义", "005035000017", ResourceProxy.Language, SubSystemType.HR));

            // {0} and {1} take ModuleTreeDB's web and GUI menu queries, combined with UNION ALL as
            // p. The join compares p.FID text with either FMenuID or FGUIMenuID cast to
            // nvarchar(50). Being a LEFT JOIN, it keeps charts with no matching menu, whose
            // FMenuName then comes out null. The INNER JOIN to HRMS_Users drops charts whose
            // FCreatorID has no user row.
            sbsql.AppendFormat(@"' end,
		                        m.FDescription,u.Account,m.FCreateTime  
	                        FROM t_Base_ModuleChart m
	                            LEFT JOIN ({0} UNION ALL {1}) AS p ON p.FID = cast(m.FMenuID AS nvarchar(50)) OR p.FID = cast(m.FGUIMenuID AS nvarchar(50))  
	                            INNER JOIN HRMS_Users u ON m.FCreatorID = u.ID
                            WHERE m.FSysLanguage = @FSysLanguage ORDER BY FCode", ModuleTreeDB.WebMenuSql, ModuleTreeDB.GUIMenuSql);
            string sql = sbsql.ToString();
            IDbDataParameter[] prams = new IDbDataParameter[1];
            prams[0] = DbUtils.MakeNVarCharInParam("@FSysLanguage", ResourceProxy.Language, 16);
            return DbUtils.ExecuteDataTable(sql, prams);
        }
        #endregion

        #region 获取所有虚拟子流程图
        /// <summary>
        /// 获取所有虚拟子流程图
        /// </summary>
        /// <returns>子流程图</returns>
        public DataTable GetAllSubChart()
        {
            StringBuilder sbsql = new StringBuilder();
            // Virtual sub-charts are recognised by an all-zero FMenuID together with FGUIMenuID
            // -1. AppendFormat receives no arguments here, so the text must contain no braces.
            sbsql.AppendFormat(@"SELECT FChartID,FCode, FName
	                               FROM t_Base_ModuleChart
	                               WHERE FMenuID = '00000000-0000-0000-0000-000000000000' AND FGUIMenuID = -1 AND FSysLanguage = @FSysLanguage ORDER BY FCode");
            string sql = sbsql.ToString();
            IDbDataParameter[] prams = new IDbDataParameter[1];
            prams[0] = DbUtils.MakeNVarCharInParam("@FSysLanguage", ResourceProxy.Language, 16);
            return DbUtils.ExecuteDataTable(sql, prams);
        }
        #endregion

        #region 更新ModuleChart
        /// <summary>
        /// Rewrites every editable column, content included. FStatus, FUserID and FSysLanguage are
        /// left untouched. The FChartType != 1 filter makes the call a silent no-op for built-in
        /// charts, since the affected-row count is ignored. Because FChartType is itself written,
        /// saving a chart with ChartType 1 locks it against later updates and deletes.
        /// </summary>
        public void Update(ModuleChartInfo chartInfo)
        {
            string sql = @"UPDATE t_Base_ModuleChart SET FMenuID = @FMenuID,FGUIMenuID = @FGUIMenuID,FName = @FName,FCode = @FCode,FSystem = @FSystem,FChartContent = @FChartContent,
                        FModuleCategory = @FModuleCategory,FChartType = @FChartType,FDescription = @FDescription,
                        FCreatorID = @FCreatorID,FCreateTime = @FCreateTime   
                        WHERE FChartType != 1 AND FChartID = @FChartID";

            // The twelve slots must line up one-to-one with the twelve @ placeholders in the
            // statement above.
            IDbDataParameter[] prams = new IDbDataParameter[12];
            prams[0] = DbUtils.MakeGuidInParam("@FMenuID", chartInfo.MenuID);
            prams[1] = DbUtils.MakeInt32InParam("@FGUIMenuID", chartInfo.GUIMenuID);
            prams[2] = DbUtils.MakeNVarCharInParam("@FName", chartInfo.Name, 255);
            prams[3] = DbUtils.MakeNVarCharInParam("@FCode", chartInfo.Code, 100);
            prams[4] = DbUtils.MakeInt32InParam("@FSystem", chartInfo.System);
            prams[5] = DbUtils.MakeTextInParam("@FChartContent", chartInfo.Content);
            prams[6] = DbUtils.MakeInt32InParam("@FModuleCategory", chartInfo.ModuleCategory);
            prams[7] = DbUtils.MakeInt32InParam("@FChartType", chartInfo.ChartType);
            prams[8] = DbUtils.MakeNVarCharInParam("@FDescription", chartInfo.Description, 255);
            prams[9] = DbUtils.MakeGuidInParam("@FCreatorID", chartInfo.CreatorId);
            prams[10] = DbUtils.MakeDateTimeInParam("@FCreateTime", chartInfo.CreateTime);
            prams[11] = DbUtils.MakeGuidInParam("@FChartID", chartInfo.ChartID);

            DbUtils.ExecuteNonQuery(sql, prams);
        }
        #endregion

        #region 更新ModuleChart中的基本信息
        /// <summary>
        /// Same as Update except that FChartContent is left as stored, so metadata can be edited
        /// without resending the chart body. It therefore takes 11 parameters instead of 12.
        /// </summary>
        public void UpdateInfo(ModuleChartInfo chartInfo)
        {
            string sql = @"UPDATE t_Base_ModuleChart SET FMenuID = @FMenuID,FGUIMenuID = @FGUIMenuID,FName = @FName,FCode = @FCode,FSystem = @FSystem,
                        FModuleCategory = @FModuleCategory,FChartType = @FChartType,FDescription = @FDescription,
                        FCreatorID = @FCreatorID,FCreateTime = @FCreateTime   
                        WHERE FChartType != 1 AND FChartID = @FChartID";

            IDbDataParameter[] prams = new IDbDataParameter[11];
            prams[0] = DbUtils.MakeGuidInParam("@FMenuID", chartInfo.MenuID);
            prams[1] = DbUtils.MakeInt32InParam("@FGUIMenuID", chartInfo.GUIMenuID);
            prams[2] = DbUtils.MakeNVarCharInParam("@FName", chartInfo.Name, 255);
            prams[3] = DbUtils.MakeNVarCharInParam("@FCode", chartInfo.Code, 100);
            prams[4] = DbUtils.MakeInt32InParam("@FSystem", chartInfo.System);            
            prams[5] = DbUtils.MakeInt32InParam("@FModuleCategory", chartInfo.ModuleCategory);
            prams[6] = DbUtils.MakeInt32InParam("@FChartType", chartInfo.ChartType);
            prams[7] = DbUtils.MakeNVarCharInParam("@FDescription", chartInfo.Description, 255);
            prams[8] = DbUtils.MakeGuidInParam("@FCreatorID", chartInfo.CreatorId);
            prams[9] = DbUtils.MakeDateTimeInParam("@FCreateTime", chartInfo.CreateTime);
            prams[10] = DbUtils.MakeGuidInParam("@FChartID", chartInfo.ChartID);

            DbUtils.ExecuteNonQuery(sql, prams);
        }
        #endregion

        #region 更新ModuleChart中的流程图内容
        /// <summary>
        /// 更新ModuleChart中的流程图内容
        /// </summary>
        /// <param name="chartInfo">流程图信息ModuleChartInfo实体</param>
        public void UpdateChartContent(ModuleChartInfo chartInfo)
        {
            // Touches only the content plus the creator and time stamp, so a content save records
            // who changed it and when. Built-in charts are still excluded.
            string sql = @"UPDATE t_Base_ModuleChart SET FChartContent = @FChartContent, FCreatorID = @FCreatorID,FCreateTime = @FCreateTime   
                        WHERE FChartType != 1 AND FChartID = @FChartID";

            IDbDataParameter[] prams = new IDbDataParameter[4];
            prams[0] = DbUtils.MakeTextInParam("@FChartContent", chartInfo.Content);
            prams[1] = DbUtils.MakeGuidInParam("@FCreatorID", chartInfo.CreatorId);
            prams[2] = DbUtils.MakeDateTimeInParam("@FCreateTime", chartInfo.CreateTime);
            prams[3] = DbUtils.MakeGuidInParam("@FChartID", chartInfo.ChartID);

            DbUtils.ExecuteNonQuery(sql, prams);
        }
        #endregion

        #region 创建ModuleChart
        /// <summary>
        /// FStatus is written as the literal 0, so every new chart starts unpublished and becomes
        /// visible to the released-chart lookups only after ReleaseChart. The row is tagged with
        /// the current language.
        /// </summary>
        public void Create(ModuleChartInfo chartInfo)
        {
            string sql = @"INSERT INTO t_Base_ModuleChart 
                    (FChartID,FMenuID,FGUIMenuID,FName,FCode,FSystem,FChartContent,FModuleCategory,FStatus,FChartType,FDescription,FCreatorID,FCreateTime,FUserID,FSysLanguage) 
                        VALUES (@FChartID,@FMenuID,@FGUIMenuID,@FName,@FCode,@FSystem,@FChartContent,@FModuleCategory,0,@FChartType,@FDescription,@FCreatorID,@FCreateTime,@FUserID,@FSysLanguage) 
                    ";

            IDbDataParameter[] prams = new IDbDataParameter[14];
            prams[0] = DbUtils.MakeGuidInParam("@FChartID", chartInfo.ChartID);
            prams[1] = DbUtils.MakeGuidInParam("@FMenuID", chartInfo.MenuID);
            prams[2] = DbUtils.MakeInt32InParam("@FGUIMenuID", chartInfo.GUIMenuID);
            prams[3] = DbUtils.MakeNVarCharInParam("@FName", chartInfo.Name, 255);
            prams[4] = DbUtils.MakeNVarCharInParam("@FCode", chartInfo.Code, 100);
            prams[5] = DbUtils.MakeInt32InParam("@FSystem", chartInfo.System);
            prams[6] = DbUtils.MakeTextInParam("@FChartContent", chartInfo.Content);
            prams[7] = DbUtils.MakeInt32InParam("@FModuleCategory", chartInfo.ModuleCategory);
            prams[8] = DbUtils.MakeInt32InParam("@FChartType", chartInfo.ChartType);
            prams[9] = DbUtils.MakeNVarCharInParam("@FDescription", chartInfo.Description, 255);
            prams[10] = DbUtils.MakeGuidInParam("@FCreatorID", chartInfo.CreatorId);
            prams[11] = DbUtils.MakeDateTimeInParam("@FCreateTime", chartInfo.CreateTime);
            prams[12] = DbUtils.MakeInt32InParam("@FUserID", chartInfo.UserId);
            prams[13] = DbUtils.MakeNVarCharInParam("FSysLanguage", ResourceProxy.Language, 16);
            DbUtils.ExecuteNonQuery(sql, prams);
        }
        #endregion

        #region 发布流程图
        public void ReleaseChart(Guid chartID, int system)
        {
            string sql;
            if (system == 1)
            {
                // Demotes first, then promotes. The language filter is on a, so only siblings in
                // the current language are reset.
                sql = @"BEGIN TRAN tran_UpdateStatus
                        WITH MARK 'Update the status of module flowchart' 
                        UPDATE a SET a.FStatus = 0 
                             FROM t_Base_ModuleChart a 
                                 INNER JOIN t_Base_ModuleChart b 
                                    ON a.FStatus = 1 AND a.FGUIMenuID = b.FGUIMenuID 
                             WHERE b.FChartID = @FChartID AND a.FChartID != @FChartID AND a.FSysLanguage = @FSysLanguage
                        UPDATE t_Base_ModuleChart SET FStatus = 1 
                              WHERE FChartID = @FChartID AND FSysLanguage = @FSysLanguage
                     COMMIT TRAN tran_UpdateStatus";
            }
            else
            {
                // Promotes first, then demotes. If the target row is not in the current language,
                // it stays unpublished, yet its same-menu siblings in the current language are
                // still demoted.
                sql = @"BEGIN TRAN tran_UpdateStatus
                        WITH MARK 'Update the status of module flowchart' 
                        UPDATE t_Base_ModuleChart SET FStatus = 1 WHERE FChartID = @FChartID AND FSysLanguage = @FSysLanguage
                         UPDATE a SET a.FStatus = 0 
                             FROM t_Base_ModuleChart a 
                                 INNER JOIN t_Base_ModuleChart b 
                                    ON a.FMenuID = b.FMenuID AND a.FStatus = 1 AND a.FSysLanguage = @FSysLanguage
                             WHERE b.FChartID = @FChartID AND a.FChartID != @FChartID 
                     COMMIT TRAN tran_UpdateStatus";
            }

            // Both SQL variants use the same two parameters, so they are built once after the
            // branch.
            IDbDataParameter[] prams = new IDbDataParameter[2];
            prams[0] = DbUtils.MakeGuidInParam("@FChartID", chartID);
            prams[1] = DbUtils.MakeNVarCharInParam("@FSysLanguage", ResourceProxy.Language, 16);
            DbUtils.ExecuteNonQuery(sql, prams);
        }
        #endregion

        #region 删除流程图
        /// <summary>
        /// Deletes by ID in any language, but only a row that is neither published nor built-in.
        /// Otherwise nothing happens and no error is raised.
        /// </summary>
        public void Delete(Guid chartID)
        {
            string sql = @"DELETE FROM t_Base_ModuleChart 
                            WHERE FStatus != 1 AND FChartType != 1 AND FChartID = @FChartID";
            IDbDataParameter[] prams = new IDbDataParameter[1];
            prams[0] = DbUtils.MakeGuidInParam("@FChartID", chartID);
            DbUtils.ExecuteNonQuery(sql, prams);
        }
        #endregion

        #region 检查指定模块是否已经有已经发布的流程图
        /// <summary>
        /// 检查指定模块是否已经有已经发布的流程图
        /// </summary>
        /// <param name="moduleId">模块ID</param>
        /// <returns>true有/false没有</returns>
        public bool HasReleasedChartOfThisModule(Guid moduleId)
        {
            // ExecuteScalar yields the first column of the first row, which is 1 when any row
            // matches. A null result converts to 0, so no match gives false.
            string sql = "SELECT 1 FROM t_Base_ModuleChart WHERE FStatus = 1 AND FMenuID = @FMenuID AND FSysLanguage = @FSysLanguage";
            IDbDataParameter[] prams = new IDbDataParameter[2];
            prams[0] = DbUtils.MakeGuidInParam("@FMenuID", moduleId);
            prams[1] = DbUtils.MakeNVarCharInParam("@FSysLanguage", ResourceProxy.Language, 16);
            int exist = Convert.ToInt32(DbUtils.ExecuteScalar(sql, prams));
            if (exist != 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 验证该编码是否已存在
        /// <summary>
        /// 验证该编码是否已存在
        /// </summary>
        /// <param name="code">编码</param>
        /// <returns>true已存在/false不存在</returns>
        public bool IsCodeExist(string code)
        {            
            // Uniqueness is checked only within the current language, so the same code used in
            // another language is not reported. GetChartByID relies on that cross-language sharing
            // of FCode.
            string sql = @"SELECT 1 FROM t_Base_ModuleChart WHERE FCode = @FCode AND FSysLanguage = @FSysLanguage ";
            IDbDataParameter[] prams = new IDbDataParameter[2];
            prams[0] = DbUtils.MakeNVarCharInParam("@FCode", code, 100);
            prams[1] = DbUtils.MakeNVarCharInParam("@FSysLanguage ", ResourceProxy.Language, 16);
            int exist = Convert.ToInt32(DbUtils.ExecuteScalar(sql, prams));
            if (exist != 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion
        /// <summary>
        /// 判断ID是否存在
        /// </summary>
        public bool IsExist(Guid chartId)
        {
            // Unlike the other checks, this one has no language filter, so a row in any language
            // counts.
            string sql = @"SELECT 1 FROM t_Base_ModuleChart WHERE FChartId = @FChartID";
            IDbDataParameter[] prams = new IDbDataParameter[1];
            prams[0] = DbUtils.MakeGuidInParam("@FChartID", chartId);
            int exist = Convert.ToInt32(DbUtils.ExecuteScalar(sql, prams));
            if (exist != 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }
    #endregion
}
