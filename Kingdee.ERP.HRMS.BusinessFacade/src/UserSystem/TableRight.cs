using System;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.DataAccess.UserSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
    /// <summary>
    /// 表许可（职员对台帐表的权限）
    /// </summary>
    public class TableRight
    {
        /// <summary>
        /// 表是否需要、是否有权限
        /// </summary>
        public enum TableRightType
        {
            /// <summary>
            /// 有权限
            /// </summary>
            Yes,
            /// <summary>
            /// 没有权限
            /// </summary>
            No,
            /// <summary>
            /// 不需要权限
            /// </summary>
            NeedNot
        }

        private Guid m_employeeID;

        public TableRight()
        {
        }

        /// <param name="employeeID">职员ID</param>
        public TableRight(Guid employeeID)
        {
            m_employeeID = employeeID;
        }

        /// <summary>
        /// 职员对表是否有权限(HRMS_EmployeeRight_Table 的 rightType: 0 不可见、1 只读、2 可修改; 没有为职员设权限的表不受限制)
        /// </summary>
        public bool HasRight(Guid tableID)
        {
            object value = DbUtils.RunScalarCommand("SELECT MAX(rightType) FROM HRMS_EmployeeRight_Table WHERE TableID = ? AND EM_ID = ?",
                DbUtils.MakeGuidInParam("TableID", tableID), DbUtils.MakeGuidInParam("EM_ID", m_employeeID));
            return value == null || value is DBNull || Convert.ToInt32(value) > 0;
        }

        /// <summary>
        /// 职员对表是否有修改权限(rightType 2); 没有为职员设该表权限时不受限制
        /// </summary>
        public static bool HasUpdateRight(Guid tableID, Guid employeeID)
        {
            object value = DbUtils.RunScalarCommand("SELECT MAX(rightType) FROM HRMS_EmployeeRight_Table WHERE TableID = ? AND EM_ID = ?",
                DbUtils.MakeGuidInParam("TableID", tableID), DbUtils.MakeGuidInParam("EM_ID", employeeID));
            return value == null || value is DBNull || Convert.ToInt32(value) >= 2;
        }

        /// <summary>
        /// 按字段权限设定职员对表的权限: 已有权限记录时改之, 没有时新增
        /// </summary>
        public void UpdateEmployeeRightForTableByFieldRight(Guid tableID, int rightType)
        {
            int count;
            DbUtils.RunCommand("UPDATE HRMS_EmployeeRight_Table SET rightType = ? WHERE TableID = ? AND EM_ID = ?", out count,
                DbUtils.MakeInt32InParam("rightType", rightType), DbUtils.MakeGuidInParam("TableID", tableID), DbUtils.MakeGuidInParam("EM_ID", m_employeeID));
            if (count == 0)
            {
                InsertEmployeeRightForTable(m_employeeID.ToString(), tableID.ToString(), rightType);
            }
        }

        /// <summary>
        /// 职员信息表的类别(HRMS_TableCategoryMembers.CategoryID)
        /// </summary>
        private static readonly Guid EmployeeTableCategory = new Guid("6E1D1B8A-127D-4F92-AD56-3646A8CF0215");

        private const string RightTablesSql = @"SELECT R.ID, T.ID AS TableID, T.Name, T.Name_CHT, T.Name_En AS Name_EN, R.rightType AS RightType
                FROM HRMS_Tables T INNER JOIN HRMS_TableCategoryMembers M ON M.TableID = T.ID AND M.CategoryID = ?
                {0} JOIN HRMS_EmployeeRight_Table R ON R.TableID = T.ID AND R.EM_ID = ?
                ORDER BY T.Name";

        private System.Data.DataTable RightTables(string join)
        {
            System.Data.DataTable dt;
            DbUtils.RunSelectCommand(string.Format(RightTablesSql, join), out dt,
                DbUtils.MakeGuidInParam("CategoryID", EmployeeTableCategory), DbUtils.MakeGuidInParam("EM_ID", m_employeeID));
            return dt;
        }

        /// <summary>
        /// 职员信息表及职员对各表的权限(ID 为权限记录的ID, 未设权限的表 ID、RightType 为空)
        /// </summary>
        public System.Data.DataTable EmployeeRightTables()
        {
            return RightTables("LEFT");
        }

        /// <summary>
        /// 已为职员设了权限的职员信息表(ID、TableID、Name、Name_CHT、Name_EN、RightType)
        /// </summary>
        public System.Data.DataTable GetEmployeeRightTables()
        {
            return RightTables("INNER");
        }

        public void UpdateEmployeeRightForTable(Guid id, int rightType)
        {
            DbUtils.RunCommand("UPDATE HRMS_EmployeeRight_Table SET rightType = ? WHERE ID = ?",
                DbUtils.MakeInt32InParam("rightType", rightType), DbUtils.MakeGuidInParam("ID", id));
        }

        public void InsertEmployeeRightForTable(string empid, string tableid, int rightType)
        {
            DbUtils.RunCommand("INSERT INTO HRMS_EmployeeRight_Table (ID, EM_ID, TableID, rightType) VALUES (?, ?, ?, ?)",
                DbUtils.MakeGuidInParam("ID", Guid.NewGuid()), DbUtils.MakeGuidInParam("EM_ID", new Guid(empid)),
                DbUtils.MakeGuidInParam("TableID", new Guid(tableid)), DbUtils.MakeInt32InParam("rightType", rightType));
        }

        /// <summary>
        /// 按物理表名取权限; 未登记的表不需要权限
        /// </summary>
        public TableRightType GetRightType(string sysTableName)
        {
            Guid tableID = TableDB.GetTableIDBySysName(sysTableName);
            if (tableID == Guid.Empty)
            {
                return TableRightType.NeedNot;
            }
            return HasRight(tableID) ? TableRightType.Yes : TableRightType.No;
        }

        /// <summary>
        /// 调用表权限批量删除方法
        /// </summary>
        public static void DeleteEmployeeRightForTable(Guid positionID)
        {
            TableRightDB tdb = new TableRightDB();
            tdb.DeleteEmployeeRightForTable(positionID);
        }
    }
}
