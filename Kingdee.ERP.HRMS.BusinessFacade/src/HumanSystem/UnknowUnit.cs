/*
 * Wraps one non-department virtual unit by pairing the inherited organizational-unit data object
 * with a UnknowUnitDB loaded for the same id. The read properties fetch from those data objects on
 * every access and wrap each DataTable in a new collection object. The create, update and
 * membership methods pass straight through to static UnknowUnitDB calls keyed by the unit id.
 * Static Create and Update need no instance, while the instance methods supply m_Orgid themselves.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 非部门虚拟单位 的摘要说明。
    /// </summary>
    public class UnknowUnit : OrganizationalUnit
    {
        /// <summary>
        /// 非部门虚拟单位
        /// </summary>
        private Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB m_UnknowUnitDB;

        /// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">组织的内码</param>
        public UnknowUnit(Guid id)
        {
            // All three fields come from the same id, so the inherited organizational data and the
            // virtual-unit data describe one unit.
            this.m_Orgid = id;
            this.m_OrgUnitDB = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.OrganizationalUnitDB.GetOrganizationalUnitDB(id);
            this.m_UnknowUnitDB = new Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB(id);
        }

        /// <summary>
        /// 获取非部门虚拟对象
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>非部门虚拟对象</returns>
        public static UnknowUnit GetUnknowUnit(Guid id)
        {
            // Equivalent to calling the constructor directly; no lookup or caching is done.
            UnknowUnit unit = new UnknowUnit(id);
            return unit;
        }
        
        #region Public Property
        
        /// <summary>
        /// 主管
        /// </summary>
        public Employee Principal
        {
            get
            {
                Guid emid = this.m_UnknowUnitDB.PrincipalID;
                // An empty principal id yields a blank Employee rather than null, so callers can
                // use the result without a null check.
                if (emid.Equals(Guid.Empty)) //主管不存在时
                {
                    return new Employee();
                }
                else
                {
                    Employee em = new Employee(emid);
                    return em;
                }
            }
        }

        /// <summary>
        /// 单位说明
        /// </summary>
        public string Description
        {
            get
            {
                return this.m_UnknowUnitDB.Description;
            }
        }

        /// <summary>
        /// 下级虚拟单位对象
        /// </summary>
        public UnknowUnitCollection SubUnknowUnits
        {
            get
            {
                // Built from the inherited organizational data's SubUnitIDs table; every read
                // creates a new collection.
                DataTable table = this.m_OrgUnitDB.SubUnitIDs;
                return new UnknowUnitCollection(table);
            }
        }

        /// <summary>
        /// 所有非部门虚拟单位对象
        /// </summary>
        public UnknowUnitCollection NextUnknowUnits
        {
            get
            {
                // Same pattern, sourced from the NextUnknows table instead.
                DataTable table = m_OrgUnitDB.NextUnknows;
                return new UnknowUnitCollection(table);
            }
        }

        /// <summary>
        /// 创建非部门虚拟单位
        /// </summary>
        /// <param name="frameworkid">所属的结构体系</param>
        /// <param name="parentid">父结构的ID</param>
        /// <param name="name">名称</param>
        /// <param name="createtime">创建时间</param>
        /// <param name="principalid">负责人ID</param>
        /// <param name="Description">说明</param>
        /// <returns>非部门虚拟单位的ID</returns>
        public static Guid Create(Guid frameworkid, Guid parentid, string name, DateTime createtime, Guid principalid, string Description)
        {
            // Returns the id produced by UnknowUnitDB.Create and builds no instance, so pass that
            // id to GetUnknowUnit to work with the new unit.
            return Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB.Create(frameworkid, parentid, name, createtime, principalid, Description);
        }

        /// <summary>
        /// 更新非部门虚拟单位信息
        /// </summary>
        /// <param name="id">内码</param>
        /// <param name="newname">新名称</param>
        /// <param name="principalid">新主管</param>
        /// <param name="Description">说明</param>
        public static void Update(Guid id, string newname, Guid principalid, string Description)
        {
            // Static form for callers that hold only the unit id.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB.Update(id, newname, principalid, Description);
        }

        /// <summary>
        /// 更新非部门虚拟单位信息
        /// </summary>
        /// <param name="newname">新名称</param>
        /// <param name="principalid">新主管</param>
        /// <param name="Description">说明</param>
        public void Update(string newname, Guid principalid, string Description)
        {
            // Instance form that supplies this unit's m_Orgid as the id.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB.Update(this.m_Orgid, newname, principalid, Description);
        }

        /// <summary>
        /// 当前单位所包括的人员列表
        /// </summary>
        public override EmployeeCollection Members
        {
            get
            {
                // Overrides the base member list with the virtual unit's own membership table.
                DataTable table = this.m_UnknowUnitDB.Members;
                return new EmployeeCollection(table);
            }
        }

        /// <summary>
        /// 获取能被加入该部门的人员列表
        /// </summary>
        /// <param name="unitid">部门ID</param>
        public EmployeeCollection GetCanBeAddMembers(Guid unitid)
        {
            // Queries with the unitid argument, not m_Orgid, so the result can concern a unit
            // other than this one.
            DataTable table = this.m_UnknowUnitDB.GetCanBeAddMemberIDs(unitid);
            return new EmployeeCollection(table);
        }

        /// <summary>
        /// 加入人员
        /// </summary>
		/// <param name="emid">人员ID</param>
		public void AddMember(Guid emid)
		{
            // Membership changes go straight to static UnknowUnitDB calls keyed by m_Orgid; this
            // object keeps no member list of its own to update.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB.AddMember(m_Orgid, emid);
		}

        /// <summary>
		/// 删除人员
        /// </summary>
		/// <param name="emid">人员ID</param>
		public void DeleteMember(Guid emid)
		{
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB.DeleteMember(m_Orgid, emid);
        }

        /// <summary>
        /// 加入多个人员
        /// </summary>
        /// <param name="emids">人员ID数组对象</param>
        public void AddMembers(Guid[] emids)
        {
            // Array form of AddMember; the array is handed on unchanged.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB.AddMembers(m_Orgid , emids);
        }

        /// <summary>
        /// 删除多个人员
        /// </summary>
        /// <param name="emids">人员ID数组对象</param>
        public void DeleteMembers(Guid[] emids)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.UnknowUnitDB.DeleteMembers(m_Orgid, emids);
        }

        #endregion

    }
}
