using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 指标库 AP_KPI

    /// <summary>
    /// 指标库的指标（AP_KPI）：CategoryID 为指标类别，FParentID/FLevel 为分解关系；
    /// 用户自定义字段是登记在 HRMS_Fields 中的 AP_KPI 列。
    /// </summary>
    public class KPIDB : EntityDB
    {
        public static readonly KPIDB Instance = new KPIDB();

        private const string SelectWithCategory =
            "SELECT A.*, B.Name AS CategoryName, B.Code AS CategoryCode FROM AP_KPI A LEFT JOIN AP_KPICategory B ON B.ID = A.CategoryID ";

        private KPIDB() : base("AP_KPI", "ID")
        {
        }

        /// <summary>
        /// AP_KPI 上的用户自定义字段（Name、sys_field_name_、DataLength），按顺序。
        /// </summary>
        public static DataTable GetUserFields()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT F.Name, F.sys_field_name_, F.DataLength FROM HRMS_Fields F INNER JOIN HRMS_Tables T ON T.ID = F.TableID " +
                "WHERE T.sys_table_name = ? AND F.Built_in = 0 ORDER BY F.Sequence_", out dataTable,
                DbUtils.MakeNVarCharInParam("sys_table_name", "AP_KPI", 128));
            return dataTable;
        }

        public static DataTable GetByCategory(Guid categoryId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(SelectWithCategory + "WHERE A.CategoryID = ? AND A.FLevel = 1 ORDER BY A.Code", out dataTable,
                DbUtils.MakeGuidInParam("CategoryID", categoryId));
            return dataTable;
        }

        public static DataTable GetChildren(Guid parentId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(SelectWithCategory + "WHERE A.FParentID = ? ORDER BY A.Code", out dataTable,
                DbUtils.MakeGuidInParam("FParentID", parentId));
            return dataTable;
        }

        public static DataTable GetWithCategory(Guid id)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(SelectWithCategory + "WHERE A.ID = ?", out dataTable, DbUtils.MakeGuidInParam("ID", id));
            return dataTable;
        }

        public static Guid GetIdByCode(string code)
        {
            return GetIdByCode("AP_KPI", code);
        }

        /// <summary>
        /// 表 table（固定的表名）中编码为 code 的 ID。
        /// </summary>
        internal static Guid GetIdByCode(string table, string code)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM " + table + " WHERE Code = ?",
                DbUtils.MakeNVarCharInParam("Code", code, 50)));
        }

        public static bool ExistContent(Guid categoryId, string content, Guid exceptId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_KPI WHERE CategoryID = ? AND Content = ? AND ID <> ?",
                DbUtils.MakeGuidInParam("CategoryID", categoryId),
                DbUtils.MakeNVarCharInParam("Content", content, 500),
                DbUtils.MakeGuidInParam("ID", exceptId))) > 0;
        }
    }

    #endregion

    #region 周期指标 AP_PeriodKPI

    /// <summary>
    /// 周期指标（AP_PeriodKPI）：评价分组的指标类别（PeriodKPICategoryID）所引用的指标（TargetID）。
    /// 查询连同指标内容、评价标准和指标类别全名（CategoryFullName）。
    /// </summary>
    public class PeriodKPIDB : EntityDB
    {
        public static readonly PeriodKPIDB Instance = new PeriodKPIDB();

        private const string SelectFull =
            "SELECT K.*, T.Content, T.Standard, KC.FullName AS CategoryFullName, C.GroupID " +
            "FROM AP_PeriodKPI K INNER JOIN AP_PeriodKPICategory C ON C.ID = K.PeriodKPICategoryID " +
            "INNER JOIN AP_PeriodKPICategoryGroup G ON G.ID = C.GroupID " +
            "LEFT JOIN AP_KPI T ON T.ID = K.TargetID LEFT JOIN AP_KPICategory KC ON KC.ID = C.KPICategoryID ";

        private PeriodKPIDB() : base("AP_PeriodKPI", "ID")
        {
        }

        public static DataTable GetById(Guid id)
        {
            return Select("WHERE K.ID = ?", DbUtils.MakeGuidInParam("ID", id));
        }

        public static DataTable GetByGroup(Guid groupId)
        {
            return Select("WHERE C.GroupID = ? ORDER BY K.Code", DbUtils.MakeGuidInParam("GroupID", groupId));
        }

        public static DataTable GetByPeriod(Guid periodId)
        {
            return Select("WHERE G.PeriodId = ? ORDER BY K.Code", DbUtils.MakeGuidInParam("PeriodId", periodId));
        }

        public static DataTable GetByGroupAndTarget(Guid groupId, Guid targetId)
        {
            return Select("WHERE C.GroupID = ? AND K.TargetID = ?",
                DbUtils.MakeGuidInParam("GroupID", groupId),
                DbUtils.MakeGuidInParam("TargetID", targetId));
        }

        private static DataTable Select(string where, params IDbDataParameter[] prams)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(SelectFull + where, out dataTable, prams);
            return dataTable;
        }

        /// <summary>
        /// 方案各周期中满足条件（condition 为固定的 SQL 条件）的周期指标数。
        /// </summary>
        public static int CountBySolution(Guid solutionId, string condition)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_PeriodKPI K INNER JOIN AP_PeriodKPICategory C ON C.ID = K.PeriodKPICategoryID " +
                "INNER JOIN AP_PeriodKPICategoryGroup G ON G.ID = C.GroupID INNER JOIN AP_Periods P ON P.ID = G.PeriodId " +
                "WHERE P.SolutionID = ? AND " + condition,
                DbUtils.MakeGuidInParam("SolutionID", solutionId)));
        }

        /// <summary>
        /// 改一列（field 为固定的列名）。
        /// </summary>
        public static void UpdateField(Guid id, string field, object value)
        {
            DbUtils.RunCommand("UPDATE AP_PeriodKPI SET " + field + " = ? WHERE ID = ?",
                MakeParam(field, value, value is DBNull ? typeof(Guid) : value.GetType()),
                DbUtils.MakeGuidInParam("ID", id));
        }

        public static void DeleteChildren(Guid id)
        {
            DbUtils.RunCommand("DELETE FROM AP_PeriodKPI WHERE FParentID = ?", DbUtils.MakeGuidInParam("FParentID", id));
        }

        /// <summary>
        /// 考核对象在周期内设了必要程度的目标（ID、ObjectiveCategoryID、必要程度分值 Value）。
        /// </summary>
        public static DataTable GetEssentialityObjectives(Guid performerId, Guid periodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT A.ID, A.ObjectiveCategoryID, E.Value FROM AP_Objective A INNER JOIN AP_Essentiality E ON E.ID = A.EssentialityId " +
                "WHERE A.PerformerID = ? AND A.PeriodID = ? ORDER BY A.Code", out dataTable,
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            return dataTable;
        }

        public static void UpdateObjectiveWeight(Guid objectiveId, decimal weight)
        {
            DbUtils.RunCommand("UPDATE AP_Objective SET Weight = ? WHERE ID = ?",
                DbUtils.MakeDecimalInParam("Weight", weight),
                DbUtils.MakeGuidInParam("ID", objectiveId));
        }
    }

    #endregion

    #region 必要程度 AP_Essentiality、AP_EssentialityGroup

    public class EssentialityDB : EntityDB
    {
        public static readonly EssentialityDB Instance = new EssentialityDB();

        private EssentialityDB() : base("AP_Essentiality", "ID")
        {
        }

        public static DataTable GetByGroup(Guid groupId)
        {
            DataTable dataTable;
            // 列表页（EssentialityList.aspx）按 FValue 读等级数值
            DbUtils.RunSelectCommand("SELECT e.*, e.Value AS FValue FROM AP_Essentiality e WHERE e.GroupId = ? ORDER BY e.Code", out dataTable,
                DbUtils.MakeGuidInParam("GroupId", groupId));
            return dataTable;
        }
    }

    public class EssentialityGroupDB : EntityDB
    {
        public static readonly EssentialityGroupDB Instance = new EssentialityGroupDB();

        private EssentialityGroupDB() : base("AP_EssentialityGroup", "ID")
        {
        }

        public static DataTable GetAll()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_EssentialityGroup ORDER BY Code", out dataTable);
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 评估表方案 AP_ConfigureItemScheme

    public class ConfigureItemSchemeDB : EntityDB
    {
        public static readonly ConfigureItemSchemeDB Instance = new ConfigureItemSchemeDB();

        private ConfigureItemSchemeDB() : base("AP_ConfigureItemScheme", "FID")
        {
        }

        public static DataTable GetAll()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_ConfigureItemScheme ORDER BY FCode", out dataTable);
            return dataTable;
        }

        /// <summary>
        /// 除 id 外是否有 field（FName 或 FCode，固定的列名）为 value 的方案。
        /// </summary>
        public static bool ExistOther(Guid id, string field, string value)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_ConfigureItemScheme WHERE " + field + " = ? AND FID <> ?",
                DbUtils.MakeNVarCharInParam(field, value, 100),
                DbUtils.MakeGuidInParam("ID", id))) > 0;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 评估表方案的小结构造 AP_ConfigurePeriodSummary

    public class ConfigurePeriodSummaryDB : EntityDB
    {
        public static readonly ConfigurePeriodSummaryDB Instance = new ConfigurePeriodSummaryDB();

        private ConfigurePeriodSummaryDB() : base("AP_ConfigurePeriodSummary", "FID")
        {
        }

        /// <summary>
        /// 方案某类别（FType）的小结构造。
        /// </summary>
        public static DataTable GetByScheme(Guid schemeId, int type)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_ConfigurePeriodSummary WHERE FSchemeID = ? AND FType = ?", out dataTable,
                DbUtils.MakeGuidInParam("FSchemeID", schemeId),
                DbUtils.MakeInt32InParam("FType", type));
            return dataTable;
        }
    }

    #endregion
}
