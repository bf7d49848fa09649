using System;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 保存职员后的结果码（EmployeeProvider 新增职员时 CreateEmployee 返回的 "1" … "5"，DataTableSqlAccess 按其给出提示）
    /// </summary>
    public enum SetPwdFlag
    {
        /// <summary>系统管理员邮箱为空，没有发密码邮件</summary>
        NoSendEmailWhilePasswordIsUsed = 1,
        /// <summary>职员邮箱为空，没有发密码邮件</summary>
        OperateFailureWhilePasswordIsUsed = 2,
        /// <summary>同步工资失败</summary>
        SetPlainPasswordFailure = 3,
        /// <summary>密码邮件发送失败</summary>
        SendEmailError = 4,
        /// <summary>沿用用户原来的密码，不发邮件</summary>
        OperateSuccessPwdSame = 5
    }

    /// <summary>
    /// 提示中附带的结果代号（推断：没有文件给出取值，按提示依次编号）
    /// </summary>
    public enum HRMSFlag
    {
        NoError = 0,
        System_SendMailErrorInvalidEmail = 1,
        System_SendMailErrorNullEmail = 2,
        K3ERRORSYNCSALDATAERROE = 3,
        OperateSuccessPwdSame = 5
    }

    /// <summary>
    /// 职员表格的字段在职员保存（EmployeeProvider.SaveEmployeeInfo）中的名称：字段的库中字段名（如 Name、IDCardID、PositionID，推断）
    /// </summary>
    public static class EmployeeVar
    {
        public static string ExchangeData(HrField field)
        {
            return field.DictField.Sys_field_name_;
        }
    }

    /// <summary>
    /// Web 端的可逆加密（同 Web 的 Security.Cryptography.Encrypto）
    /// </summary>
    public static class HRWebCryptography
    {
        public static string Encrypto(string value)
        {
            return Kingdee.K3.HR.Common.Security.Cryptography.Encode(value);
        }
    }

    /// <summary>
    /// 客户端表格的表 ID
    /// </summary>
    public static class HrTableID
    {
        /// <summary>职员职位属性历史（推断：没有文件给出它的表元数据 ID；登记了此 ID 的表按起止日期检查）</summary>
        public static readonly Guid EmPositionHistoryID = new Guid("7D3C0E52-4B7B-4A5C-9E6B-2F4C8A1E6B10");
    }
}
