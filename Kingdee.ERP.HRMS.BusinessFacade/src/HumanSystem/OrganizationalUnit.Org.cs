using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 组织单元的移动：同级排序与上级调整。
    /// </summary>
    public abstract partial class OrganizationalUnit
    {
        #region 移动
        /// <summary>
        /// 编码为 code 的单元的同级单元（含自己）：ID、Code、OrderCode、Name，按排序码排序。
        /// </summary>
        public static DataTable GetLevelNodeRecord(Guid frameworkID, string code)
        {
            return OrganizationalUnitDB.GetSiblings(frameworkID, code);
        }

        /// <summary>
        /// 两个同级单元互换排序码（各自的下级随之改变）：编码为 code 的单元得到 destOrderCode，编码为 destCode 的单元得到 orderCode。
        /// </summary>
        public static void ChangeOrderCode(Guid frameworkID, string code, string orderCode, string destCode, string destOrderCode)
        {
            OrganizationalUnitDB.ReplaceOrderCode(frameworkID, code, orderCode, destOrderCode);
            OrganizationalUnitDB.ReplaceOrderCode(frameworkID, destCode, destOrderCode, orderCode);
        }

        /// <summary>
        /// 编码为 code 的单元的上级单元ID；没有上级时为 Guid.Empty。
        /// </summary>
        public static Guid GetParentUnitID(Guid frameworkID, string code)
        {
            int dot = code.LastIndexOf('.');
            return dot < 0 ? Guid.Empty : OrganizationalUnitDB.GetUnitID(frameworkID, code.Substring(0, dot));
        }

        /// <summary>
        /// 组织架构码为 k3UnitCode 的单元移到组织架构码为 parentK3UnitCode 的单元下时，新组织架构码（上级的码加“.”加本级的码，
        /// 下级随之改变）已被其他单元使用的那些单元：ID、Name、K3UnitCode；没有冲突时没有行。
        /// </summary>
        public static DataTable ExistK3UnitCode(string k3UnitCode, string parentK3UnitCode)
        {
            return OrganizationalUnitDB.GetK3UnitCodeConflicts(k3UnitCode, parentK3UnitCode);
        }

        /// <summary>
        /// 组织架构码有冲突时：组织架构码为 k3UnitCode 的单元（及其下级）改用上级 parentK3UnitCode 下的本级码 suggestedCode。
        /// </summary>
        public static void MoveOrgUnit(string k3UnitCode, string parentK3UnitCode, string suggestedCode)
        {
            OrganizationalUnitDB.MoveK3UnitCode(k3UnitCode, parentK3UnitCode, suggestedCode);
        }

        /// <summary>
        /// 单元连同其所有下级移到 parentID 之下（编码、排序码、全称、组织架构码随新上级改变）。
        /// </summary>
        public static void ChangeParent(Guid unitID, Guid parentID)
        {
            OrganizationalUnitDB.SetParent(unitID, parentID);
        }

        /// <summary>
        /// 单元移到 parentID 之下，并记录被移动职员的变更信息：单元及其下级中在职员工的主职，以移动之日结束原全称的任职信息，
        /// 开始新全称的任职信息（推断：职位全称随单元的全称改变，记法与员工变动职位时的任职信息相同）。
        /// </summary>
        public static void ChangeParentAndRecord(Guid unitID, Guid parentID)
        {
            EmployeeCollection members = GetOrganizationalUnit(unitID).Members;
            ChangeParent(unitID, parentID);
            string planStatus = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.HrPlanEnableStatus;
            foreach (Employee employee in members)
            {
                Position position = employee.PrimaryPosition;
                if (position == null)
                    continue;
                Kingdee.ERP.HRMS.DataAccess.HistoryDB.RecoderDB.UpdateData(employee.ID, employee.Name, position.ID, "", planStatus, DateTime.Today);
                Kingdee.ERP.HRMS.DataAccess.HistoryDB.RecoderDB.SaveData(employee.ID, employee.Name, position.ID, position.FullName, DateTime.Today, planStatus);
            }
        }
        #endregion

        #region 撤销
        /// <summary>
        /// 状态名称：撤销的单元（StatusID 0，推断）为“已撤消”，在用的为“正常”（推断：文件里只见“已撤消”）。
        /// </summary>
        public string Status
        {
            get { return StatusID == 0 ? HRResource.GetResource("已撤消", "009019030235") : "正常"; }
        }

        /// <summary>
        /// 单元及其所有下级中兼职的在职员工
        /// </summary>
        public EmployeeCollection MembersWithPartTime
        {
            get { return new EmployeeCollection(m_OrgUnitDB.AllPartTimeMembers); }
        }

        /// <summary>
        /// 撤销单元及其所有下级单元与其中的岗位，撤销日期为 date。
        /// </summary>
        public void QuashAllSubUnit(DateTime date)
        {
            OrganizationalUnitDB.QuashWithSub(m_Orgid, date);
        }

        /// <summary>
        /// 单元及其所有下级单元的员工移入人力资源池，再撤销这些单元，撤销日期为 date。
        /// </summary>
        public void MoveEmpToPool(DateTime date)
        {
            OrganizationalUnitDB.MoveMembersToPool(m_Orgid);
            OrganizationalUnitDB.QuashWithSub(m_Orgid, date);
        }
        #endregion

        #region 组织架构图方案
        /// <summary>
        /// 组织架构图方案列表（actor 为空串时为所有用户的方案，否则为 actor 建立的；type 0 组织、1 管理）
        /// </summary>
        public static DataTable GetOrgView(string actor, int type)
        {
            return OrgViewDB.List(actor, type);
        }

        /// <summary>
        /// 用户最新建立的方案（默认打开的方案）：FID、FLevel、FName、FDescription、FColor、FIsShowUnitPrincipal
        /// </summary>
        public static DataTable GetLatestOrgView(string creatorId, int type)
        {
            return OrgViewDB.Latest(creatorId, type);
        }

        /// <summary>
        /// 新建方案
        /// </summary>
        public static void InsertOrgView(string id, int level, string name, DateTime createDate, string content, string description,
            int color, string creatorId, int type, string number, int isShowPrincipal)
        {
            OrgViewDB.Insert(id, level, name, createDate, content, description, color, creatorId, type, number, isShowPrincipal);
        }

        /// <summary>
        /// 修改方案（层次、颜色与编号不变）
        /// </summary>
        public static void UpdateOrgView(string id, string name, string description, string content, string userId, int type, int isShowPrincipal)
        {
            OrgViewDB.Update(id, name, description, content, userId, type, isShowPrincipal);
        }

        public static void DeleteOrgView(string id)
        {
            OrgViewDB.Delete(id);
        }

        /// <summary>
        /// 方案保存的架构图（SVG 的 g 元素）；employeeId 为查看的用户
        /// </summary>
        public static string GetOrgViewXml(string id, string employeeId)
        {
            return OrgViewDB.GetContent(id);
        }

        /// <summary>
        /// 行政组织中编码不长于 maxCodeLength 的在用单元：id、code、name、level（层次）
        /// </summary>
        public static DataTable GetUnit(int maxCodeLength)
        {
            return OrgViewDB.GetUnits(maxCodeLength);
        }

        /// <summary>
        /// 单元的负责岗位与负责人：ID（岗位）、PosName、EM_ID、EmpName
        /// </summary>
        public static DataTable GetUnitPrincipalInfo(string unitId)
        {
            return OrgViewDB.GetUnitPrincipals(new Guid(unitId));
        }

        public static string GetOrgViewName(string id)
        {
            return OrgViewDB.GetName(id);
        }

        /// <summary>
        /// 用户能否不经提醒删除方案：方案由该用户建立（推断）
        /// </summary>
        public static bool HasOrgViewOperRight(string id, string userId)
        {
            return OrgViewDB.IsCreator(id, userId);
        }

        /// <summary>
        /// 组织视图中的员工：方案展现的层次（FLevel）之内的行政组织单元中的在职员工与其主职：FID（员工）、Name、UserName（登录账号）、
        /// PositionName、UnitName（所属公司/部门的全称）；userId 为查看的用户（推断：视图展现到哪一层，员工就列到哪一层）。
        /// </summary>
        public static DataTable GetOrgViewEmployeeList(string orgViewId, string userId)
        {
            return OrgViewDB.GetEmployees(orgViewId);
        }
        #endregion
    }
}
