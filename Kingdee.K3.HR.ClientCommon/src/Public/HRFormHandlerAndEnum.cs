using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// Tells before- and after-operation handlers whether a grid row is being added or removed.
    /// </summary>
    public enum HrFormOperationStyle
    {
        /// <summary>
        /// 新增行
        /// </summary>
        AddRow,

        /// <summary>
        /// 删除行
        /// </summary>
        DeleteRow,
    }

    /// <summary>
    /// Selects which employee form layout a form opens in; handlers may branch on it.
    /// </summary>
    public enum HrFormShowStyle
    {
        /// <summary>
        /// 新增员工
        /// </summary>
        NewEmployee,

        /// <summary>
        /// 修改员工
        /// </summary>
        ModifyEmployee,

        /// <summary>
        /// 新增员工列表
        /// </summary>
        NewEmployeeList,

        /// <summary>
        /// 修改员工列表默认显示方式
        /// </summary>
        DefaultModifyEmployeeList,

        /// <summary>
        /// 批量修改人员列表
        /// </summary>
        BatchEditEmpList,

        /// <summary>
        /// 布局设置
        /// </summary>
        LayoutSetting,

        /// <summary>
        /// 综合统计
        /// </summary>
        GeneralMaintain,

        /// <summary>
        /// 人员考勤汇总
        /// </summary>
        EmpAttendTotal,

    }

    /// <summary>
    /// Raised before a row operation, receiving the same argument type as the after-operation
    /// event.
    /// </summary>
    public delegate void HrFormBeforeOperation(HrFormOperationEventArgs e);

    public delegate void HrFormAfterOperation(HrFormOperationEventArgs e);

    public delegate void HrFormBeforeLoadData(HrFormLoadDataEventArgs e);

    public delegate void HRFormLoadData(HrFormLoadDataEventArgs e);

    /// <summary>
    /// Raised before saving; the after-save handler receives a result-bearing argument instead.
    /// </summary>
    public delegate void HrFormBeforeSave(HrFormEventArgs e);

    public delegate void HrFormAfterSave(HrFormSaveResultEventArgs e);
    
    /// <summary>
    /// Shows a tip message in the form status bar.
    /// </summary>
    public delegate void ShowMessageInStatusHandler(TipMessage message);

    /// <summary>
    /// 需要加进度条的方法
    /// </summary>
    public delegate void ProgressOperationHandler();

    /// <summary>
    /// 需要加进度条带返回值的方法
    /// </summary>
    public delegate object ProgressOperationReturnHandler();
}
