using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 组织单元：集团、公司、部门、团队与非部门虚拟单位的基类。
    /// 子类在构造时给出 m_Orgid 与 m_OrgUnitDB（同一ID的组织单元数据）。
    /// </summary>
    [Serializable]
    public abstract partial class OrganizationalUnit : IEntry
    {
        #region 变量定义
        /// <summary>
        /// 组织单元ID
        /// </summary>
        protected Guid m_Orgid;
        /// <summary>
        /// 组织单元数据
        /// </summary>
        [NonSerialized]
        protected OrganizationalUnitDB m_OrgUnitDB;
        #endregion

        #region 属性
        public Guid ID
        {
            get { return m_Orgid; }
        }

        public string Name
        {
            get { return m_OrgUnitDB.Name; }
        }

        /// <summary>
        /// 长编码（上级编码加“.”加本级编码）
        /// </summary>
        public string Code
        {
            get { return m_OrgUnitDB.Code; }
        }

        /// <summary>
        /// 本级编码
        /// </summary>
        public string SelfCode
        {
            get { return m_OrgUnitDB.SelfCode; }
        }

        public string FullName
        {
            get { return m_OrgUnitDB.FullName; }
        }

        public DateTime CreateTime
        {
            get { return m_OrgUnitDB.CreateTime; }
        }

        public int StatusID
        {
            get { return m_OrgUnitDB.StatusID; }
        }

        public Guid UnitLevelID
        {
            get { return m_OrgUnitDB.UnitLevel; }
        }

        /// <summary>
        /// 机构级次；单元没有级次时为 null
        /// </summary>
        public OrganizationalUnitLevel UnitLevel
        {
            get { return UnitLevelID == Guid.Empty ? null : OrganizationalUnitLevel.GetOrganizationalUnitLevel(UnitLevelID); }
        }

        /// <summary>
        /// 组织架构码（ORG_Unit.K3UnitCode）
        /// </summary>
        public string K3UnitCode
        {
            get { return m_OrgUnitDB.K3UnitCode; }
        }

        /// <summary>
        /// 单元及其所有下级中最深一级的层次（编码的段数）
        /// </summary>
        public int UnitTotalLevels
        {
            get { return m_OrgUnitDB.TotalLevels; }
        }

        public Guid FrameworkID
        {
            get { return m_OrgUnitDB.FrameworkID; }
        }

        /// <summary>
        /// 单元所在的组织架构
        /// </summary>
        public Framework Framework
        {
            get { return Framework.GetFramework(FrameworkID); }
        }

        public OrganizationalUnitCategory Category
        {
            get { return (OrganizationalUnitCategory)m_OrgUnitDB.CategoryID; }
        }

        /// <summary>
        /// 类别编号（ORG_Unit.CategoryID）：1 集团、2 公司、3 团队、4 部门、5 非部门虚拟单位
        /// </summary>
        public byte CategoryID
        {
            get { return (byte)m_OrgUnitDB.CategoryID; }
        }

        /// <summary>
        /// 排序码
        /// </summary>
        public string OrderCode
        {
            get { return m_OrgUnitDB.OrderCode; }
        }

        /// <summary>
        /// 所有下级单元（ID、Name、Code、OrderCode、CategoryID），按排序码排序
        /// </summary>
        public DataTable SubUnitsDT
        {
            get { return m_OrgUnitDB.SubUnits; }
        }

        /// <summary>
        /// 所有下级单元（含间接下级），按排序码排序
        /// </summary>
        public OrganizationalUnitCollection SubUnits
        {
            get { return new OrganizationalUnitCollection(m_OrgUnitDB.SubUnits); }
        }

        /// <summary>
        /// 负责岗位；单元没有负责岗位时为 null
        /// </summary>
        public Position PrincipalPosition
        {
            get
            {
                DataTable dt = m_OrgUnitDB.PrincipalPositions;
                return dt.Rows.Count == 0 ? null : new Position((Guid)dt.Rows[0][0]);
            }
        }

        /// <summary>
        /// 本单元的负责岗位
        /// </summary>
        public PositionCollection PrincipalPositions
        {
            get { return new PositionCollection(m_OrgUnitDB.PrincipalPositions); }
        }

        /// <summary>
        /// 负责岗位上的在职员工
        /// </summary>
        public EmployeeCollection Principals
        {
            get { return new EmployeeCollection(m_OrgUnitDB.Principals); }
        }

        /// <summary>
        /// 负责人：负责岗位上的第一个在职员工；没有时为空的员工对象
        /// </summary>
        public Employee Principal
        {
            get
            {
                DataTable dt = m_OrgUnitDB.Principals;
                return dt.Rows.Count == 0 ? new Employee() : new Employee((Guid)dt.Rows[0][0]);
            }
        }

        /// <summary>
        /// 上级单元；没有上级时为 null。
        /// </summary>
        public OrganizationalUnit HigherUp
        {
            get
            {
                Guid parentID = m_OrgUnitDB.ParentID;
                if (parentID == Guid.Empty)
                {
                    return null;
                }
                return GetOrganizationalUnit(parentID);
            }
        }

        /// <summary>
        /// 所有下级公司
        /// </summary>
        public CompanyCollection SubCompanies
        {
            get { return new CompanyCollection(m_OrgUnitDB.SubCompanies); }
        }

        /// <summary>
        /// 直接下级公司
        /// </summary>
        public CompanyCollection NextCompanies
        {
            get { return new CompanyCollection(m_OrgUnitDB.NextUnits(2)); }
        }

        /// <summary>
        /// 直接下级部门
        /// </summary>
        public DepartmentCollection NextDepartments
        {
            get { return new DepartmentCollection(m_OrgUnitDB.NextDepartments); }
        }

        /// <summary>
        /// 直接下级单元
        /// </summary>
        public OrganizationalUnitCollection NextUnits
        {
            get { return new OrganizationalUnitCollection(m_OrgUnitDB.NextUnitIDs); }
        }

        /// <summary>
        /// 本单元的岗位
        /// </summary>
        public PositionCollection Positions
        {
            get { return new PositionCollection(m_OrgUnitDB.Positions); }
        }

        /// <summary>
        /// 业务对象名称：以单元发起年度人力规划的审批时，流程读它（推断：与其他业务对象一样为类名）
        /// </summary>
        public string ObjectName
        {
            get { return "OrganizationalUnit"; }
        }

        /// <summary>
        /// 本单元的根岗位：上级岗位不在本单元的岗位（职位图从它们开始）
        /// </summary>
        public PositionCollection UnitRootPositions
        {
            get { return new PositionCollection(m_OrgUnitDB.RootPositions); }
        }

        /// <summary>
        /// 本单元的第一个根岗位；单元没有岗位时为 null
        /// </summary>
        public Position UnitRootPosition
        {
            get
            {
                DataTable dt = m_OrgUnitDB.RootPositions;
                return dt.Rows.Count == 0 ? null : new Position((Guid)dt.Rows[0][0]);
            }
        }

        /// <summary>
        /// 单元及其所有下级的岗位（ID 列）
        /// </summary>
        public DataTable UnitAllPositionsDT
        {
            get { return m_OrgUnitDB.AllPositions; }
        }

        /// <summary>
        /// 单元及其所有下级中的在职员工与其任职单元（UnitID、EMID、Name、Code）
        /// </summary>
        public DataTable UnitAllSubMembersDT
        {
            get { return m_OrgUnitDB.AllMembersWithUnit; }
        }

        /// <summary>
        /// 单元及其所有下级中的在职员工
        /// </summary>
        public virtual EmployeeCollection Members
        {
            get { return new EmployeeCollection(m_OrgUnitDB.AllMembers); }
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// 按单元的类别生成集团、公司、部门、团队或非部门虚拟单位对象；单元不存在时为 null。
        /// </summary>
        public static OrganizationalUnit GetOrganizationalUnit(Guid id)
        {
            OrganizationalUnitDB db = OrganizationalUnitDB.GetOrganizationalUnitDB(id);
            if (!db.Exists)
            {
                return null;
            }
            switch ((OrganizationalUnitCategory)db.CategoryID)
            {
                case OrganizationalUnitCategory.BusinessGroup:
                    return new BusinessGroup(id);
                case OrganizationalUnitCategory.Company:
                    return new Company(id);
                case OrganizationalUnitCategory.Team:
                    return new Team(id);
                case OrganizationalUnitCategory.Department:
                    return new Department(id);
                default:
                    return new UnknowUnit(id);
            }
        }

        /// <summary>
        /// 组织架构中编码为 code 的单元；没有时为 null。
        /// </summary>
        public static OrganizationalUnit GetOrganizationalUnit(Guid frameworkID, string code)
        {
            Guid id = OrganizationalUnitDB.GetUnitID(frameworkID, code);
            if (id == Guid.Empty)
            {
                return null;
            }
            return GetOrganizationalUnit(id);
        }

        /// <summary>
        /// 组织架构中编码为 code 的单元的ID；没有时为 Guid.Empty。
        /// </summary>
        public static Guid GetID(Guid frameworkID, string code)
        {
            return OrganizationalUnitDB.GetUnitID(frameworkID, code);
        }

        /// <summary>
        /// 集团（行政组织的根）；还没有建集团时为 null。
        /// </summary>
        public static OrganizationalUnit GetBusinessGroup()
        {
            Guid id = OrganizationalUnitDB.BusinessGroupID;
            if (id == Guid.Empty)
            {
                return null;
            }
            return new BusinessGroup(id);
        }

        public static Team GetTeam(Guid id)
        {
            return new Team(id);
        }

        /// <summary>
        /// 单元的长编码；单元不存在时为空串。
        /// </summary>
        public static string GetCode(Guid id)
        {
            return OrganizationalUnitDB.GetOrganizationalUnitDB(id).Code;
        }

        /// <summary>
        /// 单元的负责岗位（positionid、positionname、Code）；单元编码须以权限范围 ranges 中某个编码开头（ranges 为 null 或空时不限）。
        /// </summary>
        public static DataTable GetPrincipalPositionByUnitId(Guid unitId, string[] ranges)
        {
            return OrganizationalUnitDB.GetPrincipalPositions(unitId, ranges);
        }

        /// <summary>
        /// 直接下级中属于给定类别的单元（UnitID、Name、FullName、Code、SelfCode）
        /// </summary>
        public static DataTable GetLowerUnitByCategory(Guid unitId, OrganizationalUnitCategory category)
        {
            return OrganizationalUnitDB.GetLowerUnits(unitId, (int)category);
        }

        /// <summary>
        /// 本级编码是否已被在用单元使用
        /// </summary>
        public static bool ExistSelfCode(string selfCode)
        {
            return OrganizationalUnitDB.ExistSelfCode(selfCode);
        }

        /// <summary>
        /// 组织架构码是否已被使用
        /// </summary>
        public static bool ExistK3UnitCode(string k3UnitCode)
        {
            return OrganizationalUnitDB.ExistK3UnitCode(k3UnitCode);
        }

        /// <summary>
        /// 写入新单元的组织架构码
        /// </summary>
        public static void CreateK3UnitCode(Guid unitId, string k3UnitCode)
        {
            OrganizationalUnitDB.SetK3UnitCode(unitId, k3UnitCode);
        }

        /// <summary>
        /// 修改组织架构码，下级单元的组织架构码随之改变
        /// </summary>
        public static void ChangeK3UnitCode(string oldK3UnitCode, string newK3UnitCode)
        {
            OrganizationalUnitDB.ChangeK3UnitCode(oldK3UnitCode, newK3UnitCode);
        }

        /// <summary>
        /// 上级组织架构码 superior（可带结尾的“.”，空串为最上一级）下当前最大的本级组织架构码；没有下级时为 "0"
        /// </summary>
        public static void GetCurMaxUnitCode(string superior, out string curMaxUnitCode)
        {
            curMaxUnitCode = OrganizationalUnitDB.GetCurMaxK3UnitCode(superior);
        }

        /// <summary>
        /// 单元及其所有下级单元中的在职员工（EM_ID、Code、Name、UnitID、UnitName、PositionName）
        /// </summary>
        public static DataTable GetEmployeeWithSubUnit(Guid frameworkId, Guid unitId)
        {
            return OrganizationalUnitDB.GetEmployeesUnder(frameworkId, unitId);
        }

        /// <summary>
        /// 权限范围（单元编码前缀）内的在职员工，列同上
        /// </summary>
        public static DataTable GetEmployeeWithSubUnit(Guid frameworkId, string[] ranges)
        {
            return OrganizationalUnitDB.GetEmployeesUnder(frameworkId, ranges);
        }

        /// <summary>
        /// 在异动工作流中、将到单元的岗位上任职而尚未入职的职员（ID 列）
        /// </summary>
        public static DataTable GetMembersInRedeployeeWorkflow(Guid unitId)
        {
            return OrganizationalUnitDB.GetMembersInRedeploy(unitId);
        }

        /// <summary>
        /// 查找组织架构中名称或编码含 key 的单元；ranges 为权限范围（单元编码前缀，null 时不限）
        /// </summary>
        public static OrganizationalUnitCollection GetSearchResult(Guid frameworkId, string key, string[] ranges)
        {
            return new OrganizationalUnitCollection(OrganizationalUnitDB.SearchUnits(frameworkId, key, ranges));
        }

        /// <summary>
        /// 所有在用单元（ID、Code、Name、FullName、SelfCode、CategoryID、FrameworkID）
        /// </summary>
        public static DataTable GetAllUnitInfo()
        {
            return OrganizationalUnitDB.GetAllUnits();
        }
        #endregion

        #region IEntry 成员
        public void CopyTo(DataRow dataRow)
        {
            dataRow["ID"] = m_Orgid;
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// 组织单元集合（各元素按类别为集团、公司、部门、团队或非部门虚拟单位）
    /// </summary>
    [Serializable]
    public class OrganizationalUnitCollection : System.Collections.CollectionBase
    {
        public OrganizationalUnitCollection()
        {
        }

        /// <summary>
        /// 由第一列为单元ID的表生成；不存在的单元略过。
        /// </summary>
        public OrganizationalUnitCollection(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit((Guid)row[0]);
                if (unit != null)
                {
                    Add(unit);
                }
            }
        }

        public OrganizationalUnit this[int index]
        {
            get { return (OrganizationalUnit)List[index]; }
        }

        public int Add(OrganizationalUnit unit)
        {
            return List.Add(unit);
        }

        public bool Contains(OrganizationalUnit unit)
        {
            foreach (OrganizationalUnit item in List)
            {
                if (item.ID == unit.ID)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
