using System;

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 表格单元格是否允许编辑(表格视图、列、行句柄)
    /// </summary>
    public delegate bool CheckCellAllowEditDelegate(object view, object column, int rowHandle);
}
