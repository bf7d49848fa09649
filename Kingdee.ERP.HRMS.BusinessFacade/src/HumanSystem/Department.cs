/*
 * Department is a business-layer view of one department. It reads its details through DepartmentDB
 * and its organizational-unit data through OrganizationalUnitDB, and both are bound to the same id
 * in the constructor. The read-only properties forward straight to those data objects, so each
 * read returns what they hold rather than a copy kept here. The static Create overloads decide
 * which company a new department belongs to by looking at the parent unit, then pass every field
 * to DepartmentDB.Create and return the new id. Update, static or instance, forwards the new
 * values to DepartmentDB.Update keyed by a department id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.BusinessRules.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// Department(部门信息)业务类
    /// <para>[信息系统]</para>
    /// </summary>
    /// <remarks>
    /// Department,部门
    /// </remarks>
    public class Department : OrganizationalUnit
    {
        #region 变量定义
        /// <summary>
        /// DepartmentDB类实例
        /// </summary>
        private DepartmentDB m_depatDB;
        #endregion

        #region 构造函数
        /// <summary>
        /// Department类构造函数
        /// </summary>
        /// <param name="id">部门的ID</param>
        /// <remarks>通过指定的ID构造Department类对象</remarks>
        public Department(Guid id)
        {
            // m_Orgid and m_OrgUnitDB are declared in OrganizationalUnit. The instance Update
            // relies on m_Orgid and SubDepartments relies on m_OrgUnitDB, so both must be set
            // before those members are used.
            m_Orgid = id;
            m_OrgUnitDB = OrganizationalUnitDB.GetOrganizationalUnitDB(id);
            // DepartmentDB is bound to the same id and backs every department-specific property
            // below.
            m_depatDB = new DepartmentDB(id);
        } 
        #endregion

        /// <summary>
        /// 生成一个部门对象
        /// </summary>
        /// <param name="id">部门ID</param>
        /// <returns></returns>
        public static Department GetDepartment(Guid id)
        {
            // Builds a fresh Department on every call; no instance is cached or shared.
            return new Department(id);
        }

        /// <summary>
        /// 生成一个新部门
        /// </summary>
        /// <param name="parentid">父部门ID</param>
        /// <param name="name">部门名称</param>
        /// <param name="createtime">创建时间</param>
        /// <param name="principalid">主负责人ID</param>
        /// <param name="Responsibility">主要责任</param>
        /// <param name="Description">最高职位</param>
        /// <param name="selfCode">部门编码</param>
        /// <param name="unitLevelId">部门级别</param>
        /// <param name="tel">主要责任</param>
        /// <param name="fax">最高职位</param>
        /// <param name="email">部门编码</param>
        /// <param name="PpName">岗位名称</param>
        /// <param name="PpJobID">岗位上级ID</param>
        /// <param name="PpStartTime">岗位开始时间</param>
        /// <param name="PpEndTime">岗位结束时间</param>
        /// <param name="psParentId">行政关系父ID</param>
        /// <returns>生成部门的ID</returns>
        /// <remarks>通过指定的参数创建新的部门对象</remarks>
        public static Guid Create(Guid parentid, string name, DateTime createtime
            , Guid principalid, string Responsibility, string Description, string selfCode, Guid unitLevelId, string tel, string fax, string email, string PpName, Guid PpJobID
            , DateTime PpStartTime, DateTime PpEndTime, Guid psParentId)
        {
            // The parent is loaded first because the company id stored for the new department
            // depends on what kind of unit the parent is.
            OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(parentid);
            if (orgUnit.Category == OrganizationalUnitCategory.Department)
            {
                // The cast assumes that a unit whose Category is Department is returned as a
                // Department object; any other runtime type would throw InvalidCastException here.
                Department dep = (Department)orgUnit;
                if (dep.Company != null)
                {
                    // A department created under another department takes that parent's company
                    // id, so the child is recorded under the same company as its parent.
                    return DepartmentDB.Create(parentid, name, createtime, principalid, Responsibility, Description, selfCode, unitLevelId, tel, fax, email, dep.Company.ID, PpName, PpJobID
                        , PpStartTime, PpEndTime, psParentId);
                }
                else
                {
                    // If the parent department has no Company, Guid.Empty is passed as the company
                    // id.
                    return DepartmentDB.Create(parentid, name, createtime, principalid, Responsibility, Description, selfCode, unitLevelId, tel, fax, email, Guid.Empty, PpName, PpJobID
                        , PpStartTime, PpEndTime, psParentId);
                }
            }
            // When the parent is not a department, parentid itself goes into the company-id
            // argument. For example, a department created directly under a unit with id P is
            // stored with company id P.
            return DepartmentDB.Create(parentid, name, createtime, principalid, Responsibility, Description, selfCode, unitLevelId, tel, fax, email, parentid, PpName, PpJobID
                , PpStartTime, PpEndTime, psParentId);
        }

        /// <summary>
        /// 生成一个新部门
        /// </summary>
        /// <param name="parentid">父部门ID</param>
        /// <param name="name">部门名称</param>
        /// <param name="createtime">创建时间</param>
        /// <param name="principalid">主负责人ID</param>
        /// <param name="Responsibility">主要责任</param>
        /// <param name="Description">最高职位</param>
        /// <param name="selfCode">部门编码</param>
        /// <param name="unitLevelId">部门级别</param>
        /// <param name="tel">主要责任</param>
        /// <param name="fax">最高职位</param>
        /// <param name="email">部门编码</param>
        /// <param name="PpName">岗位名称</param>
        /// <param name="PpJobID">岗位上级ID</param>
        /// <param name="PpStartTime">岗位开始时间</param>
        /// <param name="PpEndTime">岗位结束时间</param>
        /// <param name="psParentId">行政关系父ID</param>
        /// <param name="positionTypeId"></param>
        /// <param name="positionCode"></param>
        /// <param name="positionNumber"></param>
        /// <returns>生成部门的ID</returns>
        /// <remarks>通过指定的参数创建新的部门对象</remarks>
        public static Guid Create(Guid parentid, string name, DateTime createtime
            , Guid principalid, string Responsibility, string Description, string selfCode, Guid unitLevelId, string tel, string fax, string email, string PpName, Guid PpJobID
            , DateTime PpStartTime, DateTime PpEndTime, Guid psParentId, Guid positionTypeId, string positionCode, int positionNumber)
        {
            // Uses the same parent lookup and company-id rule as the shorter overload. The only
            // difference is that position type, code and number are also passed on to
            // DepartmentDB.Create.
            OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(parentid);
            if (orgUnit.Category == OrganizationalUnitCategory.Department)
            {
                Department dep = (Department)orgUnit;
                if (dep.Company != null)
                {
                    return DepartmentDB.Create(parentid, name, createtime, principalid, Responsibility, Description, selfCode, unitLevelId, tel, fax, email, dep.Company.ID, PpName, PpJobID
                        , PpStartTime, PpEndTime, psParentId, positionTypeId, positionCode, positionNumber);
                }
                else
                {
                    return DepartmentDB.Create(parentid, name, createtime, principalid, Responsibility, Description, selfCode, unitLevelId, tel, fax, email, Guid.Empty, PpName, PpJobID
                        , PpStartTime, PpEndTime, psParentId, positionTypeId, positionCode, positionNumber);
                }
            }
            return DepartmentDB.Create(parentid, name, createtime, principalid, Responsibility, Description, selfCode, unitLevelId, tel, fax, email, parentid, PpName, PpJobID
                , PpStartTime, PpEndTime, psParentId, positionTypeId, positionCode, positionNumber);
        }

        /// <summary>
        /// 获取部门中的员工数
        /// </summary>
        public int EmployeeNum
        {
            get
            {
                // The count comes from DepartmentDB for this department; nothing is computed or
                // cached in this class.
                return m_depatDB.EmployeeNum;
            }
        }

        /// <summary>
        /// 获取部门中的岗位数
        /// </summary>
        public int PositionNum
        {
            get
            {
                // Forwarded unchanged from DepartmentDB, like EmployeeNum.
                return m_depatDB.PositionNum;
            }
        }

        /// <summary>
        /// 获取部门中的下级部门数
        /// </summary>
        public int DepartmentNum
        {
            get
            {
                // Counts child departments as DepartmentDB reports them; the list itself is
                // available through SubDepartments.
                return m_depatDB.DepartmentNum;
            }
        }

        /// <summary>
        /// 修改部门的信息
        /// </summary>
        /// <param name="id">待修改的部门的ID</param>
        /// <param name="newname">新部门名称</param>
        /// <param name="createtime">创建时间</param>
        /// <param name="selfCode">新编码</param>
        /// <param name="unitLevel">新部门级别</param>
        /// <param name="responsibility">新职责</param>
        /// <param name="description">新描述</param>
        /// <param name="telephone">新电话</param>
        /// <param name="fax">新传真</param>
        /// <param name="email">新电子邮件</param>
        public static void Update(Guid id,string newname, DateTime createtime, string selfCode,Guid unitLevel, string responsibility, string description, string telephone, string fax, string email)
        {
            // Static form for callers that hold only an id. It builds no Department object and
            // passes every value unchanged to DepartmentDB.Update.
            DepartmentDB.Update(id, newname, createtime, selfCode, unitLevel, responsibility, description, telephone, fax, email);
        }

        /// <summary>
        /// Instance form of Update that uses this object's own m_Orgid as the key. m_depatDB is not
        /// rebuilt afterwards, so whether later property reads show the new values depends on
        /// DepartmentDB.
        /// </summary>
        public void Update(string newname, DateTime createtime, string selfCode, Guid unitLevel, string responsibility, string description, string telephone, string fax, string email)
        {
            DepartmentDB.Update(this.m_Orgid, newname, createtime, selfCode, unitLevel, responsibility, description, telephone, fax, email);
        }

        #region 部门属性定义
        /// <summary>
        /// 取得部门的主要责任
        /// </summary>
        public string Responsibility
        {
            get
            {
                return m_depatDB.Responsibility;
            }
        }

        /// <summary>
        /// 取得部门的描述
        /// </summary>
        public string Description
        {
            get
            {
                return m_depatDB.Description;
            }
        }

        /// <summary>
        /// 取得部门的电话
        /// </summary>
        public string Telephone
        {
            get
            {
                return m_depatDB.Telephone;
            }
        }

        /// <summary>
        /// 取得部门的传真
        /// </summary>
        public string Fax
        {
            get
            {
                return m_depatDB.Fax;
            }
        }

        /// <summary>
        /// 取得部门的电子邮件地址
        /// </summary>
        public string Email
        {
            get
            {
                return m_depatDB.Email;
            }
        }

        /// <summary>
        /// 取得部门的隶属公司
        /// </summary>
        public string K3UnitCode
        {
            get
            {
                // Returns the stored code value from DepartmentDB as is.
                return m_depatDB.K3UnitCode;
            }
        }
        
        /// <summary>
        /// 取得所属公司
        /// </summary>
        public Company Company
        {
            get
            {
                // Builds a new Company from the stored company id on each access; the object is
                // not kept between reads.
                Guid id = m_depatDB.CompanyID;
                return new Company(id);
            }
        }
        /// <summary>
        /// 所有子部门
        /// </summary>
        public DepartmentCollection SubDepartments
        {
            get
            {
                // Child departments come from the organizational-unit data as a DataTable and are
                // wrapped in a new DepartmentCollection each time the property is read.
                DataTable items = m_OrgUnitDB.SubDepartments;
                return new DepartmentCollection(items);
            }
        }

        #endregion
    }
}
