namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 唯一身份证件类型（Employee.UniqueCertificateClass，int）：1 居民身份证，2 外国人永久居留身份证，3 护照。
    /// 页面把它与 int 比较，所以是常量（同 Employee.UniqueCertificateClass 的注释）。
    /// </summary>
    public static class UniqueCertificateClass
    {
        public const int IDCard = 1;
        public const int Passport = 3;
        public const int PassPort = Passport;
    }

    /// <summary>
    /// 职员的入职方式（HM_Employees.ReInPosType、HM_Em_WorkInfo.ReInPosType）：Enter 正常入职（推断：0，未重新入职时列为空即 0；
    /// 重新入职时 EmployeeDB.ReInPos 记 1 或 2）
    /// </summary>
    public enum ReInPosTypeEnum
    {
        Enter = 0
    }
}
