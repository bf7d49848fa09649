/*
 * Carries one settable flag for a form operation, IsSaveForm, which starts as true until a handler
 * sets it otherwise.
 */
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.SqlBuilder;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 表单操作事件参数
    /// </summary>
    public class HrFormEventArgs
    {
        private bool _isSaveForm = true;

        public bool IsSaveForm
        {
            get
            {
                return _isSaveForm;
            }
            set
            {
                _isSaveForm = value;
            }
        }


    }
}
