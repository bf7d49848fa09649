using System;

namespace Kingdee.K3.HR.Common.Model
{
    /// <summary>
    /// 职位体系类型
    /// </summary>
    public enum JobSystemType
    {
        Public,
        Independence,
        MultiJobSystem
    }

    /// <summary>
    /// 公司
    /// </summary>
    [Serializable]
    public class Company
    {
        public Guid UnitID { get; set; }
        public string CompanyName { get; set; }
        public Guid ParentID { get; set; }
        public Guid PrincipalID { get; set; }
        public Guid PositionSystemKey { get; set; }
        public bool AllowReferrence { get; set; }
        public bool IsReferrence_PS { get; set; }
    }

    /// <summary>
    /// 组织单元
    /// </summary>
    [Serializable]
    public class OrganizationalUnit
    {
        public Guid UnitID { get; set; }
        public string UnitCode { get; set; }
        public string UnitName { get; set; }
        public string FullName { get; set; }
        public string SelfCode { get; set; }
        public string OrderCode { get; set; }
        public string K3UnitCode { get; set; }
        public int CategoryID { get; set; }
        public int StatusID { get; set; }
        public Guid UnitLevel { get; set; }
        public Guid FrameWorkID { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    /// <summary>
    /// 职位
    /// </summary>
    [Serializable]
    public class Position
    {
        public Guid PositionID { get; set; }
        public string Code { get; set; }
        public string PositionName { get; set; }
        public string PositionSelfCode { get; set; }
        public Guid ParentID { get; set; }
        public Guid UnitID { get; set; }
        public string UnitName { get; set; }
        public Guid JobID { get; set; }
        public Guid Type { get; set; }
        public int Number { get; set; }
        public bool IsPrincipal { get; set; }
        public bool IsDelete { get; set; }
        public bool IsAllowExceed { get; set; }
    }
}
