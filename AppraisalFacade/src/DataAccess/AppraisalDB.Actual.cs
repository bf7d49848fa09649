using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 业务类别 AP_BusiType、业务项目 AP_BusiItem

    public partial class BusiTypeDB : EntityDB
    {
        public static readonly BusiTypeDB Instance = new BusiTypeDB();

        private BusiTypeDB() : base("AP_BusiType", "ID")
        {
        }

        /// <summary>
        /// 列表页的查询：select、where、sort、advance 是页面拼好的 SQL 片段（where、advance 以 and 开头）。
        /// </summary>
        public static DataTable GetList(string select, string where, string sort, string advance)
        {
            string sql = "SELECT " + (string.IsNullOrEmpty(select) ? "*" : select) + " FROM AP_BusiType WHERE 1 = 1 " +
                (where ?? string.Empty) + " " + (advance ?? string.Empty) +
                " ORDER BY " + (string.IsNullOrEmpty(sort) ? "Code" : sort);
            DataTable dataTable;
            DbUtils.RunSelectCommand(sql, out dataTable);
            return dataTable;
        }
    }

    public partial class BusiTypeDB
    {
        public static DataTable GetByType(int isForbid, int objType)
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_BusiType WHERE IsForbid = ? AND ObjType = ? ORDER BY Code", out dataTable,
                DbUtils.MakeInt32InParam("IsForbid", isForbid),
                DbUtils.MakeInt32InParam("ObjType", objType));
            return dataTable;
        }
    }

    /// <summary>
    /// 业务类别所含的业绩项目（AP_BusiItem：BusiTypeID、ItemID、TableName、IsForbid）。
    /// </summary>
    public partial class BusiItemDB : EntityDB
    {
        public static readonly BusiItemDB Instance = new BusiItemDB();

        private BusiItemDB() : base("AP_BusiItem", "ID")
        {
        }
    }

    #endregion

    #region 业绩项目类别 AP_ItemType

    public class ItemTypeDB : EntityDB
    {
        public static readonly ItemTypeDB Instance = new ItemTypeDB();

        private ItemTypeDB() : base("AP_ItemType", "ID")
        {
        }

        public static DataTable GetAll()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT * FROM AP_ItemType ORDER BY Code", out dataTable);
            return dataTable;
        }

        public static bool ExistName(Guid parentId, string name)
        {
            string sql = parentId == Guid.Empty
                ? "SELECT COUNT(*) FROM AP_ItemType WHERE ParentId IS NULL AND Name = ?"
                : "SELECT COUNT(*) FROM AP_ItemType WHERE ParentId = ? AND Name = ?";
            IDbDataParameter nameParam = DbUtils.MakeNVarCharInParam("Name", name, 100);
            object count = parentId == Guid.Empty
                ? DbUtils.RunScalarCommand(sql, nameParam)
                : DbUtils.RunScalarCommand(sql, DbUtils.MakeGuidInParam("ParentId", parentId), nameParam);
            return DbUtils.GetInt32Value(count) > 0;
        }

        public static Guid GetIdByCode(string code)
        {
            return DbUtils.GetGuidValue(DbUtils.RunScalarCommand("SELECT ID FROM AP_ItemType WHERE Code = ?",
                DbUtils.MakeNVarCharInParam("Code", code, 50)));
        }
    }

    #endregion
}

namespace Kingdee.ERP.HRMS.DataAccess.AppraisalDB
{
    #region 实际业绩期间 AP_ActualPeriod

    public class ActualPeriodDB : EntityDB
    {
        public static readonly ActualPeriodDB Instance = new ActualPeriodDB();

        private ActualPeriodDB() : base("AP_ActualPeriod", "ID")
        {
        }

        public static DataTable GetAll()
        {
            DataTable dataTable;
            DbUtils.RunSelectCommand("SELECT ID FROM AP_ActualPeriod ORDER BY ValidFrom", out dataTable);
            return dataTable;
        }

        public static void DropDetail(Guid id)
        {
            DbUtils.RunCommand("DELETE FROM AP_ActualDetail WHERE ID = ?", DbUtils.MakeGuidInParam("ID", id));
        }

        public static bool ExistDetail(Guid periodId)
        {
            return DbUtils.GetInt32Value(DbUtils.RunScalarCommand("SELECT COUNT(*) FROM AP_ActualDetail WHERE PeriodID = ?",
                DbUtils.MakeGuidInParam("PeriodID", periodId))) > 0;
        }
    }

    #endregion
}
