using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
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
        Position = 6
    }

    /// <summary>
    /// 组织单元：集团、公司、部门、团队与非部门虚拟单位的基类。
    /// 子类在构造时给出 m_Orgid 与 m_OrgUnitDB（同一ID的组织单元数据）。
    /// </summary>
    [Serializable]
    public abstract class OrganizationalUnit : IEntry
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

        public Guid FrameworkID
        {
            get { return m_OrgUnitDB.FrameworkID; }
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
        /// 单元及其所有下级的岗位（ID 列）
        /// </summary>
        public DataTable UnitAllPositionsDT
        {
            get { return m_OrgUnitDB.AllPositions; }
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
