using System;

namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// HR控件显示类型，提升性能
    /// </summary>
    public enum HrControlShowType
    {
        /// <summary>
        /// No control is shown.
        /// </summary>
        None,
        
        /// <summary>
        /// Single-line text entry.
        /// </summary>
        TextBox,
        /// <summary>
        /// 密码框
        /// </summary>
        Password,
        /// <summary>
        /// 多文本框
        /// </summary>
        MutiLineTextBox,

        /// <summary>
        /// 日期时间
        /// </summary>
        DateTime,

        /// <summary>
        /// Time only, with no date part.
        /// </summary>
        Time,

        /// <summary>
        /// Date only, with no time part.
        /// </summary>
        Date,
        /// <summary>
        /// 基础资料
        /// </summary>
        F7Select,
        /// <summary>
        /// 数字框
        /// </summary>
        Number,
        /// <summary>
        /// 实数框
        /// </summary>
        Deciaml,
        /// <summary>
        /// 列表
        /// </summary>
        Combox,
        /// <summary>
        /// 是否选择
        /// </summary>
        CheckBox,

        
        /// <summary>
        /// Tabular display of several rows.
        /// </summary>
        Grid,

        // 客户端表单（015 HrForm）对已有类型的称呼（推断：按各类型建的编辑控件对应）
        Text = TextBox,
        Memo = MutiLineTextBox,
        QueryDate = DateTime,
        Lookup = F7Select,
        Int = Number,
        Decimal = Deciaml,
        LookKey = Combox,
        Checkbox = CheckBox
    }
}
