using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核对象在周期评价分组中的分配与目标下达所用的列表（列：ID、PerformerID、PerformerName，员工另有 PositionName、UnitName）。
    /// examType 为页面的请求参数：“1”按组织单元考核，其他按员工。
    /// </summary>
    public partial class SolutionPerformer
    {
        /// <summary>
        /// 默认分组 groupId 的考核对象：方案的考核对象中不在同一周期其他分组的（ID 为考核对象 ID）。
        /// </summary>
        public static DataTable GetPerformerListNotInGroup(Guid solutionId, Guid groupId, string examType)
        {
            return PerformerListDB.GetSolutionPerformers(solutionId, examType == "1", groupId, Guid.Empty);
        }

        /// <summary>
        /// 同 GetPerformerListNotInGroup，只取在分组所属周期还没有目标的（补齐下达）。
        /// </summary>
        public static DataTable GetPerformerListNotInGroupNotObjective(Guid solutionId, Guid groupId, string examType)
        {
            return PerformerListDB.GetSolutionPerformers(solutionId, examType == "1", groupId,
                PeriodKPICategoryGroupDB.GetPeriodId(groupId));
        }

        /// <summary>
        /// 方案中在周期 periodId 还没有目标的考核对象（按方案的考核类型：员工或组织单元）。
        /// </summary>
        public static DataTable GetEmpPerformerListNotObjective(Guid solutionId, Guid periodId)
        {
            Solution solution = Solution.GetSolution(solutionId);
            return PerformerListDB.GetSolutionPerformers(solutionId, solution.ExamType == ExamTypeEnum.OrgExam, Guid.Empty, periodId);
        }

        /// <summary>
        /// 员工是否以员工本人（而非经其职位）为某方案的考核对象。
        /// </summary>
        public static bool IsEmployeeObject(Guid employeeId)
        {
            return PerformerListDB.IsEmployeePerformer(employeeId);
        }

        /// <summary>
        /// 方案为员工（本人或其主职位为考核对象）指定的某类人员（FType：0 组织单元负责人，1 目标下达人，2 等级确认人）：FPerformerID、EM_ID、FType。
        /// </summary>
        public static DataTable GetSolution_Employee(Guid solutionId, Guid employeeId, int type)
        {
            return PerformerListDB.GetNamedEmployees(solutionId, employeeId, type);
        }
    }

    /// <summary>
    /// 考核对象的类型，页面以之与考核对象 MyTriplet.Four（AP_Solution_Performers.FObjectType）比较。
    /// </summary>
    public enum PerformerType
    {
        /// <summary>员工</summary>
        PD_EMPLOYEE = 0, // 推断：同 Solution.PerformerTypeEnum.Employee
        /// <summary>职位（其任职人员）</summary>
        PD_POSITIONMEMBERS = 1, // 推断：同 Solution.PerformerTypeEnum.Position
        /// <summary>组织单元（其负责人）</summary>
        PD_HRORGANIZATIONMANAGERS = 2 // 推断：同 Solution.PerformerTypeEnum.Unit
    }

    public partial class SolutionPerformer
    {
        /// <summary>
        /// 分到方案的职位级流程 processId 的考核对象（MyTriplet，见 Solution.PerformersList）。
        /// </summary>
        public static ArrayList PerformersListByProcessID(Guid solutionId, Guid processId)
        {
            return Solution.PerformerTriplets(PerformerListDB.GetPerformersOfProcess(solutionId, processId));
        }
    }

    public partial class GroupPerformer
    {
        /// <summary>
        /// 评价分组的成员（ID 为成员行的 FId），examType “1”为组织单元，其他为员工。
        /// </summary>
        public static DataTable GetPerformerListInGroup(Guid groupId, string examType)
        {
            return PerformerListDB.GetGroupPerformers(groupId, examType == "1", Guid.Empty);
        }

        /// <summary>
        /// 评价分组中在周期 periodId 还没有目标的成员（补齐下达）。
        /// </summary>
        public static DataTable GetPerformerInGroupNotObjective(Guid periodId, Guid groupId, string examType)
        {
            return PerformerListDB.GetGroupPerformers(groupId, examType == "1", periodId);
        }
    }
}
