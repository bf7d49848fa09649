/*
 * Describes one form operation for handlers. The operation style and active table are set by the
 * constructor and can only be read. DefaultAction starts as true and CurrentDataRow as null, and
 * handlers may change both.
 */
using Kingdee.K3.HR.Common.Model;
using System.Data;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 表单操作事件参数
    /// </summary>
    public class HrFormOperationEventArgs
    {
        private HrFormOperationStyle _operation;
        private HrTable _activeHrTable;
        private bool _defaultAction;
        /// <summary>
        /// Stays null until a caller sets it, because the constructor does not take a row.
        /// </summary>
        private DataRow _currentDataRow;

        public HrFormOperationEventArgs(HrTable activeHrTable,
            HrFormOperationStyle operation)
        {
            _operation = operation;
            _activeHrTable = activeHrTable;
            // Defaults to true, so the table's default handling runs unless a handler sets this to
            // false.
            _defaultAction = true;
        }
        /// <summary>
        /// 操作方式，新增、修改、详细查看
        /// </summary>
        public HrFormOperationStyle Operation
        {
            get
            {
                return _operation;
            }
        }
        /// <summary>
        /// 当前活动表单
        /// </summary>
        public HrTable ActiveHrTable
        {
            get
            {
                return _activeHrTable;
            }
        }
        /// <summary>
        /// 是否使用当前活动表单的默认化处理
        /// 一个表单可以被多个界面共享，但可以在这个表单的基础上在界面处理另一种情况。真对当前界面。
        /// </summary>
        public bool DefaultAction
        {
            get
            {
                return _defaultAction;
            }
            set
            {
                _defaultAction = value;
            }
        }
        /// <summary>
        /// 默认情况下不设置这个属性。
        /// </summary>
        public DataRow CurrentDataRow
        {
            get
            {
                return _currentDataRow;
            }
            set
            {
                _currentDataRow = value;
            }
        }
    }


}
