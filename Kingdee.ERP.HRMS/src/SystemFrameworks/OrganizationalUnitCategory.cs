namespace Kingdee.ERP.HRMS.SystemFrameworks
{
    /// <summary>
    /// 组织单元类别（ORG_Unit.CategoryID）
    /// </summary>
    public enum OrganizationalUnitCategory
    {
        /// <summary>
        /// 集团
        /// </summary>
        BusinessGroup = 1,
        /// <summary>
        /// 集团（BusinessGroup 的另一名称，职务查看页面按它把单元当作集团）
        /// </summary>
        BUSINESSGROUP = BusinessGroup,
        /// <summary>
        /// 公司
        /// </summary>
        Company = 2,
        /// <summary>
        /// 团队
        /// </summary>
        Team = 3,
        /// <summary>
        /// 部门
        /// </summary>
        Department = 4,
        /// <summary>
        /// 非部门虚拟单位
        /// </summary>
        UnknowUnit = 5,
        /// <summary>
        /// 岗位（以岗位为根的组织架构）
        /// </summary>
        Position = 6,
        /// <summary>
        /// 架构根单元（BaseFramework.RootUnit）：页面在与集团、公司、部门并列的分支里按它取根单元的职位类别
        /// （推断：与它们不同的取值，即 CategoryID 的缺省值 0）
        /// </summary>
        Root = 0,
        SystemRoot = Root,
        Framework = Root,
        /// <summary>
        /// “基础数据”根组织单元：Root 的另一名称，新建公司页面在同一分支里取根单元的职位类别
        /// </summary>
        BaseData = Root,
        /// <summary>
        /// 公司：Company 的另一名称，组织单元详情页面按它统计集团下的公司
        /// </summary>
        Corporation = Company,
        /// <summary>
        /// 部门的另一名称：管理范围页面以它指“公司管理员在某个部门下”（推断）
        /// </summary>
        Job = Department,
        /// <summary>
        /// 集团：BusinessGroup 的另一名称，移动组织单元页面以它指集团（“集团不能被移动”）
        /// </summary>
        Branch = BusinessGroup,
        /// <summary>
        /// 部门：Department 的另一名称（移动组织单元页面）
        /// </summary>
        Dept = Department,
        /// <summary>
        /// 公司、部门的小写名称（职位树页面）
        /// </summary>
        company = Company,
        department = Department,
        /// <summary>
        /// 组织单元（公司）：Company 的另一名称，单位职位列表页面按它打开公司的详细信息
        /// </summary>
        OrgUnit = Company
    }
}
