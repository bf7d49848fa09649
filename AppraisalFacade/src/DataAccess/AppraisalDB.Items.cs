using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 统计项目 AP_Item

    /// <summary>
    /// 统计项目（AP_Item：ID、ItemTypeID、FieldID）：业务完成数据表（AP_ActualDetail、AP_ActualDetail0 …）中登记的一个字段
    /// （HRMS_Fields：名称、编码 Sequence_、类型、长度、小数位数 FWeisu、说明 Remark）。
    /// </summary>
    public class ItemObjDB : EntityDB
    {
        public static readonly ItemObjDB Instance = new ItemObjDB();

        private ItemObjDB() : base("AP_Item", "ID")
        {
        }

        /// <summary>
        /// 项目的列：ID 为项目，其余取自字段（Code 为字段的编码 Sequence_）。
        /// </summary>
        internal const string ItemColumns = "I.ID, I.ItemTypeID, I.FieldID, F.Sequence_ AS Code, F.Name, F.DataType, F.DataLength, F.FWeisu AS FWeiSu, " +
            "F.Remark, F.sys_field_name_ AS SysName, T.sys_table_name AS TableName";

        internal const string ItemJoin = " FROM AP_Item I JOIN HRMS_Fields F ON F.ID = I.FieldID JOIN HRMS_Tables T ON T.ID = F.TableID";

        /// <summary>
        /// 以逗号分隔的 ID 串的参数标记（“?, ?”）；各 ID 的参数加入 prams。
        /// </summary>
        internal static string IdList(string ids, ArrayList prams)
        {
            StringBuilder marks = new StringBuilder();
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length == 0)
                {
                    continue;
                }
                marks.Append(marks.Length == 0 ? "?" : ", ?");
                prams.Add(DbUtils.MakeGuidInParam("ID" + prams.Count, new Guid(id.Trim())));
            }
            return marks.Length == 0 ? "NULL" : marks.ToString();
        }

        internal static IDbDataParameter[] Params(ArrayList prams)
        {
            return (IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter));
        }

        /// <summary>
        /// 类别下的项目（列见 ItemColumns，另有类别名称 TypeName），按编码。
        /// </summary>
        public static DataTable GetByType(Guid typeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT " + ItemColumns + ", Y.Name AS TypeName" + ItemJoin +
                " LEFT JOIN AP_ItemType Y ON Y.ID = I.ItemTypeID WHERE I.ItemTypeID = ? ORDER BY F.Sequence_", out dataTable,
                DbUtils.MakeGuidInParam("ItemTypeID", typeId));
            return dataTable;
        }

        /// <summary>
        /// 项目的字段（HRMS_Fields 的全部列，ID 为字段 ID）。
        /// </summary>
        public static DataTable GetField(Guid itemId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT F.* FROM AP_Item I JOIN HRMS_Fields F ON F.ID = I.FieldID WHERE I.ID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ID", itemId));
            return dataTable;
        }

        /// <summary>
        /// 物理名以 tableSysName 开头的表中，是否已有某列（Sequence_ 或 Name）等于 value 的项目字段。
        /// </summary>
        public static bool Exist(string column, string value, string tableSysName)
        {
            object count = DbUtils.RunScalarCommand("SELECT COUNT(*)" + ItemJoin +
                " WHERE lower(T.sys_table_name) LIKE lower(?) AND CAST(F." + column + " AS varchar(200)) = ?",
                DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName + "%", 200),
                DbUtils.MakeNVarCharInParam("Value", value, 200));
            return DbUtils.GetInt32Value(count) > 0;
        }

        /// <summary>
        /// 物理名以 tableSysName 开头的表中最后建的一张（后缀最大）；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetLastTableId(string tableSysName)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID FROM HRMS_Tables WHERE lower(sys_table_name) LIKE lower(?) " +
                "ORDER BY length(sys_table_name) DESC, sys_table_name DESC", out dataTable,
                DbUtils.MakeNVarCharInParam("sys_table_name", tableSysName + "%", 200));
            return dataTable.Rows.Count == 0 ? Guid.Empty : DbUtils.GetGuidValue(dataTable.Rows[0]["ID"]);
        }

        public static int CountFields(Guid tableId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM HRMS_Fields WHERE TableID = ?",
                DbUtils.MakeGuidInParam("TableID", tableId)));
        }

        /// <summary>
        /// 表中某类型字段的长度之和。
        /// </summary>
        public static int SumLength(Guid tableId, string dataType)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COALESCE(SUM(DataLength), 0) FROM HRMS_Fields WHERE TableID = ? AND lower(DataType) = lower(?)",
                DbUtils.MakeGuidInParam("TableID", tableId),
                DbUtils.MakeNVarCharInParam("DataType", dataType, 50)), 0);
        }

        /// <summary>
        /// 改字段的名称、长度、小数位数、编码与说明；字符型的列随之加长（表名、列名取字段登记的）。
        /// </summary>
        public static void UpdateField(Guid fieldId, string name, string dataType, int length, int weiSu, int sequence, string remark)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT F.sys_field_name_, T.sys_table_name FROM HRMS_Fields F JOIN HRMS_Tables T ON T.ID = F.TableID WHERE F.ID = ?",
                out dataTable, DbUtils.MakeGuidInParam("ID", fieldId));
            if (dataTable.Rows.Count == 0)
            {
                return;
            }
            if (string.Equals(dataType, "nvarchar", StringComparison.OrdinalIgnoreCase))
            {
                DbUtils.RunCommand("ALTER TABLE " + dataTable.Rows[0]["sys_table_name"] + " ALTER COLUMN " + dataTable.Rows[0]["sys_field_name_"] +
                    " TYPE " + Utils.GetColumnType(dataType, length, weiSu));
            }
            DbUtils.RunCommand("UPDATE HRMS_Fields SET Name = ?, DataLength = ?, FWeisu = ?, Sequence_ = ?, Remark = ? WHERE ID = ?",
                DbUtils.MakeNVarCharInParam("Name", name, 100),
                DbUtils.MakeInt32InParam("DataLength", length),
                DbUtils.MakeInt32InParam("FWeisu", weiSu),
                DbUtils.MakeInt32InParam("Sequence_", sequence),
                DbUtils.MakeNVarCharInParam("Remark", remark, 500),
                DbUtils.MakeGuidInParam("ID", fieldId));
        }

        /// <summary>
        /// 以逗号分隔的项目 ID 的名称。
        /// </summary>
        public static DataTable GetNames(string ids)
        {
            ArrayList prams = new ArrayList();
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT F.Name" + ItemJoin + " WHERE I.ID IN (" + IdList(ids, prams) + ") ORDER BY F.Sequence_", out dataTable, Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 项目及其所属业务类别中的记录一并删除。
        /// </summary>
        public static void DeleteItem(Guid itemId)
        {
            DbUtils.RunCommand("DELETE FROM AP_BusiItem WHERE ItemID = ?", DbUtils.MakeGuidInParam("ItemID", itemId));
            DbUtils.RunCommand("DELETE FROM AP_Item WHERE ID = ?", DbUtils.MakeGuidInParam("ID", itemId));
        }

        /// <summary>
        /// 业务类别中禁用标记为 isForbid 的项目的字段（列同 TableDB.GetField），按编码。
        /// </summary>
        public static DataTable GetFieldsOfBusiType(Guid busiTypeId, int isForbid)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(@"SELECT F.ID, F.Name, F.sys_field_name_ AS SysName, F.DataType, F.DataLength, F.TableID, F.RefFieldID, F.RefShowFieldID,
                    F.AllowNull, F.DefaultExpress, F.InputType, F.Remark, F.Status, F.Built_in, F.Category, F.Alias, F.Sequence_, F.FWeisu
                FROM AP_BusiItem B JOIN AP_Item I ON I.ID = B.ItemID JOIN HRMS_Fields F ON F.ID = I.FieldID
                WHERE B.BusiTypeID = ? AND B.IsForbid = ? ORDER BY F.Sequence_", out dataTable,
                DbUtils.MakeGuidInParam("BusiTypeID", busiTypeId),
                DbUtils.MakeInt32InParam("IsForbid", isForbid));
            return dataTable;
        }
    }

    #endregion

    #region 业务类别的项目 AP_BusiItem

    public partial class BusiItemDB
    {
        /// <summary>
        /// 业务类别的项目（ID 为 AP_BusiItem 的 ID，ItemID、IsForbid，其余列同 ItemObjDB.ItemColumns）；onlyInUse 时只取未禁用的。
        /// </summary>
        public static DataTable GetByType(Guid busiTypeId, bool onlyInUse)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT B.ID, B.ItemID, B.IsForbid, I.ItemTypeID, I.FieldID, F.Sequence_ AS Code, F.Name, F.DataType, F.DataLength, " +
                "F.FWeisu AS FWeiSu, F.Remark, F.sys_field_name_ AS SysName, T.sys_table_name AS TableName FROM AP_BusiItem B JOIN AP_Item I ON I.ID = B.ItemID" +
                " JOIN HRMS_Fields F ON F.ID = I.FieldID JOIN HRMS_Tables T ON T.ID = F.TableID WHERE B.BusiTypeID = ?" +
                (onlyInUse ? " AND B.IsForbid = 0" : string.Empty) + " ORDER BY F.Sequence_", out dataTable,
                DbUtils.MakeGuidInParam("BusiTypeID", busiTypeId));
            return dataTable;
        }

        /// <summary>
        /// 以逗号分隔的项目 ID 的项目及其字段所在的表（ItemID、TableName）。
        /// </summary>
        public static DataTable GetItems(string itemIds)
        {
            ArrayList prams = new ArrayList();
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT I.ID AS ItemID, T.sys_table_name AS TableName" + ItemObjDB.ItemJoin + " WHERE I.ID IN (" +
                ItemObjDB.IdList(itemIds, prams) + ")", out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 以逗号分隔的 AP_BusiItem ID 的项目名称。
        /// </summary>
        public static DataTable GetNames(string ids)
        {
            ArrayList prams = new ArrayList();
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT F.Name FROM AP_BusiItem B JOIN AP_Item I ON I.ID = B.ItemID JOIN HRMS_Fields F ON F.ID = I.FieldID" +
                " WHERE B.ID IN (" + ItemObjDB.IdList(ids, prams) + ") ORDER BY F.Sequence_", out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 业务类别的项目已有业务完成数据时（该类别的明细在项目的列上有值）返回项目名称，否则为空串。
        /// </summary>
        public static string GetReferenceName(Guid busiItemId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT B.BusiTypeID, F.Name, F.sys_field_name_, T.sys_table_name FROM AP_BusiItem B JOIN AP_Item I ON I.ID = B.ItemID" +
                " JOIN HRMS_Fields F ON F.ID = I.FieldID JOIN HRMS_Tables T ON T.ID = F.TableID WHERE B.ID = ?", out dataTable,
                DbUtils.MakeGuidInParam("ID", busiItemId));
            if (dataTable.Rows.Count == 0)
            {
                return string.Empty;
            }
            DataRow row = dataTable.Rows[0];
            object count = DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_ActualDetail D JOIN " + row["sys_table_name"] + " X ON X.ID = D.ID" +
                " WHERE D.BusiTypeID = ? AND X." + row["sys_field_name_"] + " IS NOT NULL",
                DbUtils.MakeGuidInParam("BusiTypeID", DbUtils.GetGuidValue(row["BusiTypeID"])));
            return DbUtils.GetInt32Value(count) > 0 ? DbUtils.GetStringValue(row["Name"]) : string.Empty;
        }
    }

    #endregion

    #region 业务类别的对象 AP_BusiTypeObject

    /// <summary>
    /// 业务类别适用的对象（AP_BusiTypeObject：BusiTypeID、ObjID 员工或组织单元、IsForbid）。
    /// </summary>
    public class BusiTypeObjectDB : EntityDB
    {
        public static readonly BusiTypeObjectDB Instance = new BusiTypeObjectDB();

        private BusiTypeObjectDB() : base("AP_BusiTypeObject", "ID")
        {
        }

        // 员工：姓名、主职位、所属组织单元；组织单元：名称、全称、负责人（单元负责职位上的员工）。
        private const string EmployeeColumns = "E.Name, (SELECT MIN(P.Name) FROM ORG_Position_Employee PE JOIN ORG_Position P ON P.ID = PE.PositionID " +
            "WHERE PE.EmID = E.EM_ID AND PE.IsPrimary = 1) AS PositionName, (SELECT MIN(U.Name) FROM ORG_Position_Employee PE JOIN ORG_Position P ON P.ID = PE.PositionID " +
            "JOIN ORG_Unit U ON U.ID = P.UnitID WHERE PE.EmID = E.EM_ID AND PE.IsPrimary = 1) AS UnitName";

        private const string UnitColumns = "U.Name, U.FullName, (SELECT MIN(E.Name) FROM ORG_Position P JOIN ORG_Position_Employee PE ON PE.PositionID = P.ID " +
            "JOIN HM_Employees E ON E.EM_ID = PE.EmID WHERE P.UnitID = U.ID AND P.IsPrincipal = 1 AND P.IsDelete = 0) AS PrincipalName";

        // 权限范围：员工主职位所在单元、或单元本身的编码以范围之一开头。
        private static string Ranges(string unitCode, string[] ranges, ArrayList prams)
        {
            if (ranges == null)
            {
                return string.Empty;
            }
            StringBuilder sql = new StringBuilder();
            foreach (string range in ranges)
            {
                sql.Append(sql.Length == 0 ? " AND (" : " OR ").Append(unitCode).Append(" LIKE ?");
                prams.Add(DbUtils.MakeNVarCharInParam("Code" + prams.Count, range + "%", 400));
            }
            return sql.Length == 0 ? " AND 1 = 2" : sql.Append(")").ToString();
        }

        private const string EmployeeUnitCode = "(SELECT MIN(U.Code) FROM ORG_Position_Employee PE JOIN ORG_Position P ON P.ID = PE.PositionID " +
            "JOIN ORG_Unit U ON U.ID = P.UnitID WHERE PE.EmID = E.EM_ID AND PE.IsPrimary = 1)";

        /// <summary>
        /// 业务类别的对象（ID、ObjID、IsForbid 与对象的列）；objType 2 为组织单元，其他为员工。
        /// </summary>
        public static DataTable GetByType(Guid busiTypeId, int objType, string[] ranges)
        {
            ArrayList prams = new ArrayList();
            prams.Add(DbUtils.MakeGuidInParam("BusiTypeID", busiTypeId));
            string sql = objType == 2
                ? "SELECT O.ID, O.ObjID, O.IsForbid, " + UnitColumns + " FROM AP_BusiTypeObject O JOIN ORG_Unit U ON U.ID = O.ObjID WHERE O.BusiTypeID = ?" +
                    Ranges("U.Code", ranges, prams) + " ORDER BY U.Code"
                : "SELECT O.ID, O.ObjID, O.IsForbid, " + EmployeeColumns + " FROM AP_BusiTypeObject O JOIN HM_Employees E ON E.EM_ID = O.ObjID WHERE O.BusiTypeID = ?" +
                    Ranges(EmployeeUnitCode, ranges, prams) + " ORDER BY E.Code";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 可加入业务类别的对象（Id、EmpName 与对象的列）：权限范围内、在职的员工或在用的组织单元，不含已在该类别中的。
        /// </summary>
        public static DataTable GetChoices(int objType, Guid busiTypeId, string[] ranges)
        {
            ArrayList prams = new ArrayList();
            prams.Add(DbUtils.MakeGuidInParam("BusiTypeID", busiTypeId));
            string sql = objType == 2
                ? "SELECT U.ID AS Id, U.Name AS EmpName, " + UnitColumns + " FROM ORG_Unit U WHERE U.StatusID = 1" +
                    " AND NOT EXISTS (SELECT 1 FROM AP_BusiTypeObject O WHERE O.ObjID = U.ID AND O.BusiTypeID = ?)" + Ranges("U.Code", ranges, prams) + " ORDER BY U.Code"
                : "SELECT E.EM_ID AS Id, E.Name AS EmpName, " + EmployeeColumns + " FROM HM_Employees E WHERE E.Status = 1" +
                    " AND NOT EXISTS (SELECT 1 FROM AP_BusiTypeObject O WHERE O.ObjID = E.EM_ID AND O.BusiTypeID = ?)" + Ranges(EmployeeUnitCode, ranges, prams) + " ORDER BY E.Code";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 以逗号分隔的 AP_BusiTypeObject ID 所指对象的名称。
        /// </summary>
        public static DataTable GetNames(string ids, int objType)
        {
            ArrayList prams = new ArrayList();
            string sql = objType == 2
                ? "SELECT U.Name FROM AP_BusiTypeObject O JOIN ORG_Unit U ON U.ID = O.ObjID"
                : "SELECT E.Name FROM AP_BusiTypeObject O JOIN HM_Employees E ON E.EM_ID = O.ObjID";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " WHERE O.ID IN (" + ItemObjDB.IdList(ids, prams) + ")", out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 对象在该业务类别下已有业务完成数据（AP_ActualDetail.EmpID）时返回其名称，否则为空串。
        /// </summary>
        public static string GetReferenceName(Guid id, Guid busiTypeId)
        {
            return DbUtils.GetStringValue(DbUtils.RunScalarCommand(
                "SELECT COALESCE(E.Name, U.Name) FROM AP_BusiTypeObject O LEFT JOIN HM_Employees E ON E.EM_ID = O.ObjID LEFT JOIN ORG_Unit U ON U.ID = O.ObjID" +
                " WHERE O.ID = ? AND EXISTS (SELECT 1 FROM AP_ActualDetail D WHERE D.EmpID = O.ObjID AND D.BusiTypeID = ?)",
                DbUtils.MakeGuidInParam("ID", id),
                DbUtils.MakeGuidInParam("BusiTypeID", busiTypeId)));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 评估表方案的项目类型 AP_ConfigureItemType、项目 AP_ConfigureItemObjective

    /// <summary>
    /// 方案的项目类型（AP_ConfigureItemType：FSchemeID、FCode 类型编码、FName、FName_CHT、FName_EN）。
    /// </summary>
    public class ConfigureItemTypeDB : EntityDB
    {
        public static readonly ConfigureItemTypeDB Instance = new ConfigureItemTypeDB();

        private ConfigureItemTypeDB() : base("AP_ConfigureItemType", "FID")
        {
        }

        public static DataTable GetByScheme(Guid schemeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_ConfigureItemType WHERE FSchemeID = ? ORDER BY FCode", out dataTable,
                DbUtils.MakeGuidInParam("FSchemeID", schemeId));
            return dataTable;
        }

        /// <summary>
        /// 删除方案的项目、项目类型与小结构造。
        /// </summary>
        public static void DeleteByScheme(Guid schemeId)
        {
            DbUtils.RunCommand("DELETE FROM AP_ConfigureItemObjective WHERE FItemTypeID IN (SELECT FID FROM AP_ConfigureItemType WHERE FSchemeID = ?)",
                DbUtils.MakeGuidInParam("FSchemeID", schemeId));
            DbUtils.RunCommand("DELETE FROM AP_ConfigureItemType WHERE FSchemeID = ?", DbUtils.MakeGuidInParam("FSchemeID", schemeId));
            DbUtils.RunCommand("DELETE FROM AP_ConfigurePeriodSummary WHERE FSchemeID = ?", DbUtils.MakeGuidInParam("FSchemeID", schemeId));
        }
    }

    /// <summary>
    /// 方案的项目（AP_ConfigureItemObjective：FItemTypeID、所指的表与字段 FRefTableName/FRefFieldName、FSequence、FName…、
    /// FIsDisplay、自定义名称 FDefinedName、FRemark、FElementWidth、FIsEditable）。
    /// </summary>
    public class ConfigureItemObjectiveDB : EntityDB
    {
        public static readonly ConfigureItemObjectiveDB Instance = new ConfigureItemObjectiveDB();

        private ConfigureItemObjectiveDB() : base("AP_ConfigureItemObjective", "FID")
        {
        }

        /// <summary>
        /// 名称列按语言：zh-cht 取 _CHT，en 取 _EN（空时取默认名称）。
        /// </summary>
        private static string Name(string alias, string culture)
        {
            culture = (culture ?? string.Empty).Trim().ToLower();
            return culture == "zh-cht" || culture == "zh-tw" ? "COALESCE(" + alias + ".FName_CHT, " + alias + ".FName)"
                : culture.StartsWith("en") ? "COALESCE(" + alias + ".FName_EN, " + alias + ".FName)" : alias + ".FName";
        }

        /// <summary>
        /// 方案的项目（项目的全部列，另有类型的 FCode、FTypeName 与该语言的项目名称 FItemName），按类型编码与顺序；
        /// typeCode 不为 null 时只取该类型的，onlyDisplay 时只取显示的。
        /// </summary>
        public static DataTable GetByScheme(Guid schemeId, string culture, object typeCode, bool onlyDisplay)
        {
            ArrayList prams = new ArrayList();
            prams.Add(DbUtils.MakeGuidInParam("FSchemeID", schemeId));
            string sql = "SELECT I.*, T.FCode, " + Name("T", culture) + " AS FTypeName, " + Name("I", culture) + " AS FItemName" +
                " FROM AP_ConfigureItemObjective I JOIN AP_ConfigureItemType T ON T.FID = I.FItemTypeID WHERE T.FSchemeID = ?";
            if (typeCode != null)
            {
                sql += " AND T.FCode = ?";
                prams.Add(DbUtils.MakeInt32InParam("FCode", (int)typeCode));
            }
            if (onlyDisplay)
            {
                sql += " AND I.FIsDisplay = 1";
            }
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql + " ORDER BY T.FCode, I.FSequence", out dataTable, ItemObjDB.Params(prams));
            return dataTable;
        }

        /// <summary>
        /// 员工的个人信息（一行；员工不存在时各列为空）：主职位、所属单元与职务、入职日期。
        /// </summary>
        public static DataTable GetEmpInfo(Guid empId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand(@"SELECT E.Name AS EmpName, E.Code AS EmpCode, U.Name AS UnitName, P.Name AS PositionName, J.Name AS JobName,
                    W.EnterDate AS EmpInCompanyDate
                FROM (SELECT ? AS EmpID) K LEFT JOIN HM_Employees E ON E.EM_ID = K.EmpID
                LEFT JOIN ORG_Position_Employee PE ON PE.EmID = E.EM_ID AND PE.IsPrimary = 1 LEFT JOIN ORG_Position P ON P.ID = PE.PositionID
                LEFT JOIN ORG_Unit U ON U.ID = P.UnitID LEFT JOIN ORG_Job J ON J.ID = P.JobID LEFT JOIN HM_Em_WorkInfo W ON W.EM_ID = E.EM_ID",
                out dataTable, DbUtils.MakeGuidInParam("EmpID", empId));
            while (dataTable.Rows.Count > 1)
            {
                dataTable.Rows.RemoveAt(1);
            }
            return dataTable;
        }

        /// <summary>
        /// 考核对象在周期中的考核等级与确认（一行；没有结果时各列为空）。
        /// </summary>
        public static DataTable GetAppraiseLevel(Guid periodId, Guid empId, bool archived)
        {
            string sql = archived
                ? @"SELECT CAST(NULL AS uuid) AS appraiseLevelID, G.AppraiseLevel AS appraiseLevel, CAST(NULL AS varchar(2000)) AS FSelfconfirm,
                    CAST(NULL AS varchar(2000)) AS FSuperiorconfirm, CAST(NULL AS varchar(50)) AS FConfirmdate
                    FROM (SELECT ? AS PeriodID, ? AS EmpID) K LEFT JOIN APD_Gather G ON G.PeriodID = K.PeriodID AND G.EM_ID = K.EmpID"
                : @"SELECT G.AppraiseLevelId AS appraiseLevelID, G.AppraiseLevel AS appraiseLevel, G.FSelfAffirm AS FSelfconfirm,
                    G.FSuperiorAffirm AS FSuperiorconfirm, G.FConfirmDate AS FConfirmdate
                    FROM (SELECT ? AS PeriodID, ? AS EmpID) K LEFT JOIN AP_Gather G ON G.PeriodID = K.PeriodID AND G.EmpID = K.EmpID";
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable, DbUtils.MakeGuidInParam("PeriodID", periodId), DbUtils.MakeGuidInParam("EmpID", empId));
            return dataTable;
        }

        public static DataTable GetByType(Guid itemTypeId)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_ConfigureItemObjective WHERE FItemTypeID = ? ORDER BY FSequence", out dataTable,
                DbUtils.MakeGuidInParam("FItemTypeID", itemTypeId));
            return dataTable;
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 绩效面谈记录 AP_TalkingRecord

    public class TalkingRecordDB : EntityDB
    {
        public static readonly TalkingRecordDB Instance = new TalkingRecordDB();

        private TalkingRecordDB() : base("AP_TalkingRecord", "FID")
        {
        }

        /// <summary>
        /// 考核对象在汇总周期中的面谈记录的 ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid Find(Guid performerId, Guid gatherPeriodId)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT FID FROM AP_TalkingRecord WHERE FPerformerID = ? AND FGatherPeriodID = ?",
                DbUtils.MakeGuidInParam("FPerformerID", performerId),
                DbUtils.MakeGuidInParam("FGatherPeriodID", gatherPeriodId)));
        }
    }

    #endregion
}
