using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    // 考核周期、周期指标类别的查询（周期设置、评价指南、汇总周期对应、指标类别的删除与复制）。

    #region 考核周期 AP_Periods

    public partial class PeriodDB
    {
        /// <summary>
        /// 方案在汇总周期中的考核周期数。
        /// </summary>
        public static int CountInGatherPeriod(Guid gatherPeriodId, Guid solutionId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_Periods WHERE FGatherPeriodID = ? AND SolutionID = ?",
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId),
                DbUtils.MakeGuidInParam("SolutionID", solutionId)), 0);
        }

        /// <summary>
        /// 把周期改名、改起止日期并归入另一个汇总周期。
        /// </summary>
        public static void UpdateGatherPeriod(Guid periodId, string name, DateTime validFrom, DateTime validTo, Guid gatherPeriodId)
        {
            DbUtils.RunCommand("UPDATE AP_Periods SET Name = ?, ValidFrom = ?, ValidTo = ?, FGatherPeriodID = ? WHERE ID = ?",
                DbUtils.MakeNVarCharInParam("Name", name, 100),
                DbUtils.MakeDateTimeInParam("ValidFrom", validFrom),
                DbUtils.MakeDateTimeInParam("ValidTo", validTo),
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId),
                DbUtils.MakeGuidInParam("ID", periodId));
        }

        /// <summary>
        /// 汇总周期中的方案：考核方案的周期（Category 1）、流程考核方案（2，AP_SortSolution.FPeriodID）、
        /// 汇总方案（3，AP_CollectSolution.FGatherPeriodId）；列 ItemID、PeriodID、PeriodName、ValidFrom、ValidTo、
        /// SolutionID、SolutionName、UnitID、UnitName、Category，按类别、方案名。
        /// </summary>
        public static DataTable GetSolutionsInGatherPeriod(Guid gatherPeriodId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(
                "SELECT P.ID AS ItemID, P.ID AS PeriodID, P.Name AS PeriodName, P.ValidFrom, P.ValidTo, S.ID AS SolutionID, S.Name AS SolutionName,"
                + " S.OrgUnitID AS UnitID, U.Name AS UnitName, 1 AS Category"
                + " FROM AP_Periods P INNER JOIN AP_Solutions S ON S.ID = P.SolutionID LEFT JOIN ORG_Unit U ON U.ID = S.OrgUnitID WHERE P.FGatherPeriodID = ?"
                + " UNION ALL SELECT R.FID, R.FPeriodID, G.FName, G.FStartDate, G.FEndDate, R.FID, R.FSortName, R.FUnitID, U.Name, 2"
                + " FROM AP_SortSolution R INNER JOIN AP_GatherPeriods G ON G.FID = R.FPeriodID LEFT JOIN ORG_Unit U ON U.ID = R.FUnitID WHERE R.FPeriodID = ?"
                + " UNION ALL SELECT C.ID, C.FGatherPeriodId, G.FName, C.ValidFrom, C.ValidTo, C.ID, C.Name, C.UnitID, U.Name, 3"
                + " FROM AP_CollectSolution C INNER JOIN AP_GatherPeriods G ON G.FID = C.FGatherPeriodId LEFT JOIN ORG_Unit U ON U.ID = C.UnitID WHERE C.FGatherPeriodId = ?"
                + " ORDER BY Category, SolutionName", out dataTable,
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId),
                DbUtils.MakeGuidInParam("FPeriodID", gatherPeriodId),
                DbUtils.MakeGuidInParam("FGatherPeriodId", gatherPeriodId));
            return dataTable;
        }

        /// <summary>
        /// 周期内的目标数；childOnly 时只数子目标（FParentID 不空）。
        /// </summary>
        public static int CountObjectives(Guid periodId, bool childOnly)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_Objective WHERE PeriodID = ?" + (childOnly ? " AND FParentID IS NOT NULL" : ""),
                DbUtils.MakeGuidInParam("PeriodID", periodId)), 0);
        }

        /// <summary>
        /// 周期内考核对象自己建立的（未经下达的）目标数。
        /// </summary>
        public static int CountObjectivesByUser(Guid periodId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_Objective WHERE PeriodID = ? AND (IsSendDown IS NULL OR IsSendDown = ?)", // 推断：未下达的即用户自建的
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeBitInParam("IsSendDown", false)), 0);
        }

        /// <summary>
        /// 改周期的一列（field 为调用者给定的列名）。
        /// </summary>
        public static void UpdateField(Guid periodId, string field, object value)
        {
            IDbDataParameter param = value is DateTime ? DbUtils.MakeDateTimeInParam(field, (DateTime)value) : DbUtils.MakeInt32InParam(field, Convert.ToInt32(value));
            DbUtils.RunCommand("UPDATE AP_Periods SET " + field + " = ? WHERE ID = ?", param, DbUtils.MakeGuidInParam("ID", periodId));
        }

        /// <summary>
        /// 汇总周期中考核对象有目标或目标考核的周期：ID、Name（方案名称）、Valid_From、Valid_To。
        /// </summary>
        public static DataTable GetByGatherAndPerformer(Guid gatherPeriodId, Guid performerId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT P.ID, S.Name, P.ValidFrom AS Valid_From, P.ValidTo AS Valid_To FROM AP_Periods P INNER JOIN AP_Solutions S ON S.ID = P.SolutionID"
                + " WHERE P.FGatherPeriodID = ? AND (EXISTS (SELECT 1 FROM AP_Objective O WHERE O.PeriodID = P.ID AND O.PerformerID = ?)"
                + " OR EXISTS (SELECT 1 FROM AP_Objective_ProcInsts I WHERE I.PeriodID = P.ID AND I.EmpID = ?)) ORDER BY P.ValidFrom", out dataTable,
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId),
                DbUtils.MakeGuidInParam("PerformerID", performerId),
                DbUtils.MakeGuidInParam("EmpID", performerId));
            return dataTable;
        }

        /// <summary>
        /// 删除周期启动后产生的考核数据：各环节的评分、环节、目标考核流程实例和考核结果汇总。
        /// </summary>
        public static void DropAppraisalData(Guid periodId)
        {
            string procInsts = "(SELECT ID FROM AP_Objective_ProcInsts WHERE PeriodID = ?)";
            DbUtils.RunCommand("DELETE FROM AP_Objective_DetailData WHERE ActivityInstID IN (SELECT ID FROM AP_Objective_Activities WHERE ProcInstID IN " + procInsts + ")",
                DbUtils.MakeGuidInParam("PeriodID", periodId));
            DbUtils.RunCommand("DELETE FROM AP_Objective_Activities WHERE ProcInstID IN " + procInsts, DbUtils.MakeGuidInParam("PeriodID", periodId));
            DbUtils.RunCommand("DELETE FROM AP_Objective_ProcInsts WHERE PeriodID = ?", DbUtils.MakeGuidInParam("PeriodID", periodId));
            DbUtils.RunCommand("DELETE FROM AP_Gather WHERE PeriodID = ?", DbUtils.MakeGuidInParam("PeriodID", periodId));
        }

        /// <summary>
        /// 周期的评价指南。
        /// </summary>
        public static void UpdateAppraiseGuide(Guid periodId, string guide)
        {
            DbUtils.RunCommand("UPDATE AP_Periods SET AppraiseGuide = ? WHERE ID = ?",
                DbUtils.MakeTextInParam("AppraiseGuide", guide),
                DbUtils.MakeGuidInParam("ID", periodId));
        }
    }

    #endregion

    #region 周期指标类别 AP_PeriodKPICategory

    public partial class PeriodKPICategoryDB
    {
        /// <summary>
        /// 引用周期指标类别的周期指标数。
        /// </summary>
        public static int CountKPI(Guid periodKPICategoryId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_PeriodKPI WHERE PeriodKPICategoryID = ?",
                DbUtils.MakeGuidInParam("PeriodKPICategoryID", periodKPICategoryId)), 0);
        }

        /// <summary>
        /// 周期各分组的指标类别的状态。
        /// </summary>
        public static void UpdateStatusByPeriod(Guid periodId, int status)
        {
            DbUtils.RunCommand("UPDATE AP_PeriodKPICategory SET Status = ? WHERE GroupID IN (SELECT ID FROM AP_PeriodKPICategoryGroup WHERE PeriodId = ?)",
                DbUtils.MakeInt32InParam("Status", status),
                DbUtils.MakeGuidInParam("PeriodId", periodId));
        }

        /// <summary>
        /// 方案中状态为 periodStatus 之一的周期里的周期指标类别数。
        /// </summary>
        public static int CountInSolution(Guid solutionId, int statusFrom, int statusTo)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand(
                "SELECT COUNT(*) FROM AP_PeriodKPICategory C INNER JOIN AP_PeriodKPICategoryGroup G ON G.ID = C.GroupID INNER JOIN AP_Periods P ON P.ID = G.PeriodId"
                + " WHERE P.SolutionID = ? AND P.Status >= ? AND P.Status <= ?",
                DbUtils.MakeGuidInParam("SolutionID", solutionId),
                DbUtils.MakeInt32InParam("StatusFrom", statusFrom),
                DbUtils.MakeInt32InParam("StatusTo", statusTo)), 0);
        }

        /// <summary>
        /// 分组中第一级周期指标已设的权重之和。
        /// </summary>
        public static decimal SumKPIWeight(Guid groupId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand(
                "SELECT SUM(K.Weight) FROM AP_PeriodKPI K INNER JOIN AP_PeriodKPICategory C ON C.ID = K.PeriodKPICategoryID"
                + " WHERE C.GroupID = ? AND K.FParentID IS NULL AND K.Weight <> -1",
                DbUtils.MakeGuidInParam("GroupID", groupId)), 0);
        }

        /// <summary>
        /// 分组中对象类别为 objectType（0 员工，1 职位，2 组织单元）的成员数。
        /// </summary>
        public static int CountPerformers(Guid groupId, int objectType)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_GroupPerformer WHERE FGroupID = ? AND FObjectType = ?",
                DbUtils.MakeGuidInParam("FGroupID", groupId),
                DbUtils.MakeInt32InParam("FObjectType", objectType)), 0);
        }

        public static void UpdateWeight(Guid id, decimal weight)
        {
            DbUtils.RunCommand("UPDATE AP_PeriodKPICategory SET Weight = ? WHERE ID = ?",
                DbUtils.MakeDecimalInParam("Weight", weight),
                DbUtils.MakeGuidInParam("ID", id));
        }

        /// <summary>
        /// 删除分组的指标类别及引用它们的周期指标。
        /// </summary>
        public static void DeleteByGroup(Guid groupId)
        {
            DbUtils.RunCommand("DELETE FROM AP_PeriodKPI WHERE PeriodKPICategoryID IN (SELECT ID FROM AP_PeriodKPICategory WHERE GroupID = ?)",
                DbUtils.MakeGuidInParam("GroupID", groupId));
            DbUtils.RunCommand("DELETE FROM AP_PeriodKPICategory WHERE GroupID = ?", DbUtils.MakeGuidInParam("GroupID", groupId));
        }

        /// <summary>
        /// 分组中各考核对象在某指标类别下目标权重合计的最大值；不在周期任何分组的考核对象属于默认分组。
        /// </summary>
        public static decimal GetMaxObjectiveWeight(Guid groupId, Guid kpiCategoryId)
        {
            return DbUtils.GetDecimalValue(DbUtils.RunScalarCommand(
                "SELECT MAX(W) FROM (SELECT SUM(O.Weight) AS W FROM AP_Objective O INNER JOIN AP_PeriodKPICategoryGroup G ON G.PeriodId = O.PeriodID"
                + " WHERE G.ID = ? AND O.ObjectiveCategoryID = ? AND (EXISTS (SELECT 1 FROM AP_GroupPerformer P WHERE P.FGroupID = G.ID AND P.FPerformerID = O.PerformerID)"
                + " OR (G.DefaultFlag = 1 AND NOT EXISTS (SELECT 1 FROM AP_GroupPerformer P INNER JOIN AP_PeriodKPICategoryGroup H ON H.ID = P.FGroupID"
                + " WHERE H.PeriodId = O.PeriodID AND P.FPerformerID = O.PerformerID))) GROUP BY O.PerformerID) T",
                DbUtils.MakeGuidInParam("ID", groupId),
                DbUtils.MakeGuidInParam("ObjectiveCategoryID", kpiCategoryId)), 0);
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 小结 AP_PeriodSummary / AP_RecordHereInfoOfAPSummary / AP_ObjectiveBaseFunction

    /// <summary>
    /// 考核对象在周期内填写的小结（FPerformerID、FPeriodID、FType、FSummary）。
    /// </summary>
    public class PeriodSummaryDB : EntityDB
    {
        public static readonly PeriodSummaryDB Instance = new PeriodSummaryDB();

        private PeriodSummaryDB() : base("AP_PeriodSummary", "FID")
        {
        }

        public static Guid GetId(Guid performerId, Guid periodId, int type)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
                "SELECT FID FROM AP_PeriodSummary WHERE FPerformerID = ? AND FPeriodID = ? AND FType = ?",
                DbUtils.MakeGuidInParam("FPerformerID", performerId),
                DbUtils.MakeGuidInParam("FPeriodID", periodId),
                DbUtils.MakeInt32InParam("FType", type)));
        }

        public static void DeleteByPeriod(Guid periodId, int type)
        {
            DbUtils.RunCommand("DELETE FROM AP_RecordHereInfoOfAPSummary WHERE FWorkPlanSummaryId IN (SELECT FID FROM AP_PeriodSummary WHERE FPeriodID = ? AND FType = ?)",
                DbUtils.MakeGuidInParam("FPeriodID", periodId),
                DbUtils.MakeInt32InParam("FType", type));
            DbUtils.RunCommand("DELETE FROM AP_PeriodSummary WHERE FPeriodID = ? AND FType = ?",
                DbUtils.MakeGuidInParam("FPeriodID", periodId),
                DbUtils.MakeInt32InParam("FType", type));
        }
    }

    /// <summary>
    /// 保存小结时考核对象当时的组织与考核关系，按小结 ID（FWorkPlanSummaryId）一条。
    /// </summary>
    public class RecordHereInfoOfAPSummaryDB : EntityDB
    {
        public static readonly RecordHereInfoOfAPSummaryDB Instance = new RecordHereInfoOfAPSummaryDB();

        private RecordHereInfoOfAPSummaryDB() : base("AP_RecordHereInfoOfAPSummary", "FID")
        {
        }

        public static Guid GetIdBySummary(Guid summaryId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
                "SELECT FID FROM AP_RecordHereInfoOfAPSummary WHERE FWorkPlanSummaryId = ?",
                DbUtils.MakeGuidInParam("FWorkPlanSummaryId", summaryId)));
        }
    }

    /// <summary>
    /// 考核对象在汇总周期内的基本职责（FPerformerID、FGatherPeriodID、FContents、FSaveTime）。
    /// </summary>
    public class ObjectiveBaseFunctionDB : EntityDB
    {
        public static readonly ObjectiveBaseFunctionDB Instance = new ObjectiveBaseFunctionDB();

        private ObjectiveBaseFunctionDB() : base("AP_ObjectiveBaseFunction", "FID")
        {
        }

        public static Guid GetId(Guid performerId, Guid gatherPeriodId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
                "SELECT FID FROM AP_ObjectiveBaseFunction WHERE FPerformerID = ? AND FGatherPeriodID = ?",
                DbUtils.MakeGuidInParam("FPerformerID", performerId),
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId)));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 实际业绩明细 AP_ActualDetail

    /// <summary>
    /// 实际业绩明细的查询：值列为登记在 AP_ActualDetail 上的业绩项目字段。
    /// </summary>
    public static class ActualDetailDB
    {
        private const string EmployeeColumns = "E.EM_ID, E.Name, (SELECT MIN(OP.Name) FROM ORG_Position_Employee PE JOIN ORG_Position OP ON OP.ID = PE.PositionID"
            + " WHERE PE.EmID = E.EM_ID AND PE.IsPrimary = 1) AS PositionName, (SELECT MIN(OU.Name) FROM ORG_Position_Employee PE JOIN ORG_Position OP ON OP.ID = PE.PositionID"
            + " JOIN ORG_Unit OU ON OU.ID = OP.UnitID WHERE PE.EmID = E.EM_ID AND PE.IsPrimary = 1) AS UnitName";

        private const string UnitColumns = "U.ID AS EM_ID, U.Name, U.FullName, (SELECT MIN(PM.Name) FROM ORG_Position OP JOIN ORG_Position_Employee PE ON PE.PositionID = OP.ID"
            + " JOIN HM_Employees PM ON PM.EM_ID = PE.EmID WHERE OP.UnitID = U.ID AND OP.IsPrincipal = 1 AND OP.IsDelete = 0) AS PrincipalName";

        /// <summary>
        /// 以逗号分隔的 ID 的员工或组织单元。
        /// </summary>
        public static DataTable GetObjects(string ids, bool isUnit)
        {
            ArrayList prams = new ArrayList();
            string sql = isUnit
                ? "SELECT " + UnitColumns + " FROM ORG_Unit U WHERE U.ID IN (" + ItemObjDB.IdList(ids, prams) + ") ORDER BY U.Code"
                : "SELECT " + EmployeeColumns + " FROM HM_Employees E WHERE E.EM_ID IN (" + ItemObjDB.IdList(ids, prams) + ") ORDER BY E.Code";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 每个对象一行：EM_ID、name，再接调用者给出的列（selectSql）。
        /// </summary>
        public static DataTable GetBlankTable(string ids, string selectSql, bool isUnit)
        {
            ArrayList prams = new ArrayList();
            string sql = isUnit
                ? "SELECT U.ID AS EM_ID, U.Name AS name " + selectSql + " FROM ORG_Unit U WHERE U.ID IN (" + ItemObjDB.IdList(ids, prams) + ") ORDER BY U.Code"
                : "SELECT E.EM_ID, E.Name AS name " + selectSql + " FROM HM_Employees E WHERE E.EM_ID IN (" + ItemObjDB.IdList(ids, prams) + ") ORDER BY E.Code";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 明细（D）及其期间（P）、业务类别（B）和对象（员工 E 或组织单元 U）的 columns 列：按明细 ID（detailIds）
        /// 或按对象 ID（performerIds，给出时 detailIds 不用）。
        /// </summary>
        public static DataTable GetDetails(string detailIds, bool isUnit, string columns, string performerIds = null)
        {
            ArrayList prams = new ArrayList();
            string where = performerIds == null
                ? "D.ID IN (" + ItemObjDB.IdList(detailIds, prams) + ")"
                : "D.EmpID IN (" + ItemObjDB.IdList(performerIds, prams) + ")";
            string sql = "SELECT " + columns + " FROM AP_ActualDetail D LEFT JOIN AP_ActualPeriod P ON P.ID = D.PeriodID LEFT JOIN AP_BusiType B ON B.ID = D.BusiTypeID"
                + (isUnit ? " JOIN ORG_Unit U ON U.ID = D.EmpID" : " JOIN HM_Employees E ON E.EM_ID = D.EmpID")
                + " WHERE " + where + " ORDER BY P.ValidFrom";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// ids 中在期间、业务类别下已有明细的员工（Name）。
        /// </summary>
        public static DataTable GetExistingEmployees(string ids, Guid busiTypeId, Guid periodId)
        {
            ArrayList prams = new ArrayList();
            prams.Add(DbUtils.MakeGuidInParam("BusiTypeID", busiTypeId));
            prams.Add(DbUtils.MakeGuidInParam("PeriodID", periodId));
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT E.Name FROM HM_Employees E WHERE EXISTS (SELECT 1 FROM AP_ActualDetail D WHERE D.EmpID = E.EM_ID AND D.BusiTypeID = ? AND D.PeriodID = ?)"
                + " AND E.EM_ID IN (" + ItemObjDB.IdList(ids, prams) + ") ORDER BY E.Code", out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 编码为 code 的在职员工或在用组织单元（权限范围：其组织单元编码以 rangeCodes 之一开头，null 为不限）；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetObjectIdByCode(string code, bool isUnit, string[] rangeCodes)
        {
            ArrayList prams = new ArrayList();
            prams.Add(DbUtils.MakeNVarCharInParam("Code", code, 400));
            string unitCode = isUnit ? "U.Code" : "(SELECT MIN(OU.Code) FROM ORG_Position_Employee PE JOIN ORG_Position OP ON OP.ID = PE.PositionID"
                + " JOIN ORG_Unit OU ON OU.ID = OP.UnitID WHERE PE.EmID = E.EM_ID AND PE.IsPrimary = 1)";
            string ranges = string.Empty;
            if (rangeCodes != null)
            {
                foreach (string range in rangeCodes)
                {
                    ranges += (ranges.Length == 0 ? " AND (" : " OR ") + unitCode + " LIKE ?";
                    prams.Add(DbUtils.MakeNVarCharInParam("Range" + prams.Count, range + "%", 400));
                }
                ranges = ranges.Length == 0 ? " AND 1 = 2" : ranges + ")";
            }
            string sql = isUnit ? "SELECT U.ID FROM ORG_Unit U WHERE U.Code = ? AND U.StatusID = 1" + ranges
                : "SELECT E.EM_ID FROM HM_Employees E WHERE E.Code = ? AND E.Status = 1" + ranges;
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(sql, ItemObjDB.Params(prams)));
        }

        /// <summary>
        /// 对象在期间、业务类别下的明细写入 values（列名为登记的项目字段 → 值）：已有则改这些列，没有则新增。
        /// </summary>
        public static void SaveDetail(Guid periodId, Guid objectId, Guid busiTypeId, int examType, Hashtable values)
        {
            Guid id = DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_ActualDetail WHERE PeriodID = ? AND EmpID = ? AND BusiTypeID = ?",
                DbUtils.MakeGuidInParam("PeriodID", periodId),
                DbUtils.MakeGuidInParam("EmpID", objectId),
                DbUtils.MakeGuidInParam("BusiTypeID", busiTypeId)));
            if (id == Guid.Empty)
            {
                id = Guid.NewGuid();
                DbUtils.RunCommand("INSERT INTO AP_ActualDetail (ID, PeriodID, EmpID, BusiTypeID, ExamType) VALUES (?, ?, ?, ?, ?)",
                    DbUtils.MakeGuidInParam("ID", id),
                    DbUtils.MakeGuidInParam("PeriodID", periodId),
                    DbUtils.MakeGuidInParam("EmpID", objectId),
                    DbUtils.MakeGuidInParam("BusiTypeID", busiTypeId),
                    DbUtils.MakeInt32InParam("ExamType", examType));
            }
            foreach (DictionaryEntry value in values)
            {
                string column = (string)value.Key;
                IDbDataParameter param = value.Value is bool ? DbUtils.MakeBitInParam(column, value.Value)
                    : value.Value is int ? DbUtils.MakeInt32InParam(column, (int)value.Value)
                    : value.Value is decimal ? DbUtils.MakeDecimalInParam(column, (decimal)value.Value)
                    : value.Value is DateTime ? DbUtils.MakeDateTimeInParam(column, (DateTime)value.Value)
                    : DbUtils.MakeNVarCharInParam(column, (string)value.Value, 4000);
                DbUtils.RunCommand("UPDATE AP_ActualDetail SET " + column + " = ? WHERE ID = ?", param, DbUtils.MakeGuidInParam("ID", id));
            }
        }

        /// <summary>
        /// 登记在 AP_ActualDetail 上的业绩项目字段（SysName、Name），按字段顺序。
        /// </summary>
        public static DataTable GetItemFields()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT F.sys_field_name_ AS SysName, F.Name" + ItemObjDB.ItemJoin
                + " WHERE T.sys_table_name = ? ORDER BY F.Sequence_", out dataTable,
                DbUtils.MakeNVarCharInParam("sys_table_name", "AP_ActualDetail", 100));
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 绩效结果的期间 APD_SolutionPeriod / AP_CollectSolution / AP_PeriodConvertFormula

    /// <summary>
    /// 归档的考核周期或汇总方案，及其绩效等级转换公式（AP_PeriodConvertFormula：FPeriodID、FFormulaID）。
    /// </summary>
    public static class BasePeriodDB
    {
        /// <summary>
        /// ID、Name、ValidFrom、ValidTo、IsCollect（1 汇总方案）、FormulaID。
        /// </summary>
        public static DataTable GetPeriod(Guid id)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT T.*, F.FFormulaID AS FormulaID FROM (SELECT PeriodID AS ID, SolutionName AS Name, PeriodFrom AS ValidFrom, PeriodTo AS ValidTo, 0 AS IsCollect"
                + " FROM APD_SolutionPeriod WHERE PeriodID = ? UNION ALL SELECT ID, Name, ValidFrom, ValidTo, 1 FROM AP_CollectSolution WHERE ID = ?) T"
                + " LEFT JOIN AP_PeriodConvertFormula F ON F.FPeriodID = T.ID", out dataTable,
                DbUtils.MakeGuidInParam("PeriodID", id),
                DbUtils.MakeGuidInParam("ID", id));
            return dataTable;
        }

        public static void SetFormula(Guid periodId, Guid formulaId)
        {
            DropFormula(periodId);
            DbUtils.RunCommand("INSERT INTO AP_PeriodConvertFormula (FPeriodID, FFormulaID) VALUES (?, ?)",
                DbUtils.MakeGuidInParam("FPeriodID", periodId),
                DbUtils.MakeGuidInParam("FFormulaID", formulaId));
        }

        public static void DropFormula(Guid periodId)
        {
            DbUtils.RunCommand("DELETE FROM AP_PeriodConvertFormula WHERE FPeriodID = ?", DbUtils.MakeGuidInParam("FPeriodID", periodId));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 目标总结 AP_ObjectiveSummarize / AP_RecordHereInfoOfObjSummarize

    /// <summary>
    /// 评估人对目标完成情况的总结（FObjectiveID、FSummarize、FAppraiserId：AP_ObjectiveAppraiser.FID）。
    /// </summary>
    public class ObjectiveSummarizeDB : EntityDB
    {
        public static readonly ObjectiveSummarizeDB Instance = new ObjectiveSummarizeDB();

        private ObjectiveSummarizeDB() : base("AP_ObjectiveSummarize", "FID")
        {
        }

        public static void UpdateSummarize(Guid id, string summarize)
        {
            DbUtils.RunCommand("UPDATE AP_ObjectiveSummarize SET FSummarize = ? WHERE FID = ?",
                DbUtils.MakeTextInParam("FSummarize", summarize),
                DbUtils.MakeGuidInParam("FID", id));
        }

        public static DataTable GetByObjectives(string objectiveIds)
        {
            ArrayList prams = new ArrayList();
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT S.FID, S.FObjectiveID, S.FSummarize, S.FAppraiserId, A.EM_ID, A.FSummarizeDate FROM AP_ObjectiveSummarize S"
                + " INNER JOIN AP_ObjectiveAppraiser A ON A.FID = S.FAppraiserId WHERE S.FObjectiveID IN (" + ItemObjDB.IdList(objectiveIds, prams) + ")"
                + " ORDER BY A.EM_ID, A.FSummarizeDate", out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }
    }

    /// <summary>
    /// 上级总结目标时考核对象当时的组织与考核关系，按汇总周期、方案和考核对象一条。
    /// </summary>
    public class RecordHereInfoOfObjSummarizeDB : EntityDB
    {
        public static readonly RecordHereInfoOfObjSummarizeDB Instance = new RecordHereInfoOfObjSummarizeDB();

        private RecordHereInfoOfObjSummarizeDB() : base("AP_RecordHereInfoOfObjSummarize", "FID")
        {
        }

        public static Guid GetId(Guid gatherPeriodId, Guid solutionId, Guid performerId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand(
                "SELECT FID FROM AP_RecordHereInfoOfObjSummarize WHERE FGatherPeriodId = ? AND FSolutionId = ? AND FPerformerId = ?",
                DbUtils.MakeGuidInParam("FGatherPeriodId", gatherPeriodId),
                DbUtils.MakeGuidInParam("FSolutionId", solutionId),
                DbUtils.MakeGuidInParam("FPerformerId", performerId)));
        }
    }

    #endregion
}
