namespace Kingdee.ERP.HRMS.Common
{
    /// <summary>
    /// 信息集控件的对象类型（控件的 itemType 为 int）：1 职员、2 组织、3 职位、4 应聘者，
    /// 与 OrganizationalSingletonInfoControl 按主键字段（EM_ID、UnitID、PositionID、ApplicantID）所定的值相同。
    /// </summary>
    public static class ItemTypeEnum
    {
        /// <summary>
        /// 职员
        /// </summary>
        public const int Object = 1;
        /// <summary>
        /// 应聘者
        /// </summary>
        public const int Applicant = 4;
    }
}
