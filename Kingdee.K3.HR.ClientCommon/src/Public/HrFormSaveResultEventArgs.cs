/*
 * Reports the outcome of a save to handlers. The success, primary-table success and error flags,
 * together with the array of tables that did not save, are fixed by the constructor and can only
 * be read. Ehandle starts as false and is the only member a handler can change.
 */
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 表单操作事件参数
    /// </summary>
    public class HrFormSaveResultEventArgs
    {
        /// <summary>
        /// true保存成功,保存失败，数据库返回错误消息
        /// false 其他错误类型，弹消息框显示
        /// </summary>
        private bool _isSuccess;
        /// <summary>
        /// 主表保存数否成功
        /// </summary>
        private bool _isPrimarySucess;
        private bool _isHasError;
        /// <summary>
        /// Held as passed to the constructor, so it may be null or empty; the code here makes no
        /// check.
        /// </summary>
        private HrTable[] _notSuccessHrTable;
        private bool _eHandle;

        public HrFormSaveResultEventArgs(bool isSuccess, bool isPrimarySucess, bool isHasError, HrTable[] hrtables)
        {
            _isSuccess = isSuccess;
            _isPrimarySucess = isPrimarySucess;
            _isHasError = isHasError;
            _notSuccessHrTable = hrtables;
            // Written through the property so that each new result starts as not yet handled.
            this.Ehandle = false;
        }
        /// <summary>
        /// 保存是否成功
        /// </summary>
        public bool IsSuccess
        {
            get
            {
                return _isSuccess;
            }
        }
        /// <summary>
        /// 主表是否保存成功
        /// </summary>
        public bool IsPrimarySuccess
        {
            get
            {
                return _isPrimarySucess;
            }
        }
        /// <summary>
        /// 是否有错误发生
        /// </summary>
        public bool IsHasError
        {
            get
            {
                return _isHasError;
            }
        }
        /// <summary>
        /// 保存数据集,以表为单位
        /// </summary>
        public HrTable[] NotSuccessHrTable
        {
            get
            {
                return _notSuccessHrTable;
            }
        }

        /// <summary>
        /// 已经处理
        /// </summary>
        public bool Ehandle
        {
            get { return _eHandle; }
            set { _eHandle = value; }
        }
    }
}
