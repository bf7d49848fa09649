using System;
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
