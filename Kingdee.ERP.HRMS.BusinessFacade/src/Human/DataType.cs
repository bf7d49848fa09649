using System;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 业务变量的数据类型（Wf_ServiceVariants.DataType）：值取自变量管理页按类型显示名称（ServiceVariantManag.GetVariantType）。
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// 整数
        /// </summary>
        Int = 1,
        /// <summary>
        /// 数字
        /// </summary>
        Decimal = 2,
        /// <summary>
        /// 文本
        /// </summary>
        String = 3,
        /// <summary>
        /// 布尔（推断：页面把 4 显示为“无”）
        /// </summary>
        Boolean = 4,
        /// <summary>
        /// 时间
        /// </summary>
        DateTime = 5,
        /// <summary>
        /// 员工
        /// </summary>
        Employee = 13,
        /// <summary>
        /// 职位
        /// </summary>
        Position = 14,
        /// <summary>
        /// 组织单元
        /// </summary>
        OrganizationalUnit = 15,
        /// <summary>
        /// 系统用户：即员工（导入数据字典的页面以此要求业务对象为员工型数据）
        /// </summary>
        系统用户 = Employee,
        /// <summary>
        /// 单据（推断：其值为另一单据的ID，表单项的系统信息可以它为参照物，见 InputControlEdit）
        /// </summary>
        BILLKEYAGG = 16,
    }
}
