using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 方案的不参评人员（AP_Solution_NotIncludeEmpList）及其日期设置（AP_Solutions.RestricTo）。
    /// </summary>
    public partial class Solution
    {
        /// <summary>
        /// 不参加本方案考核的员工。
        /// </summary>
        public EmployeeCollection ExcludedEmployees
        {
            get { return new EmployeeCollection(SolutionDB.GetExcludedEmployeeIds(Id)); }
        }

        /// <summary>
        /// 不参评设置页的日期；未设时为 DateTime.MinValue。IsSaveImmediately 时设置即保存。
        /// </summary>
        public DateTime RestricTo
        {
            get { return DbUtils.GetDateTimeValue(_row["RestricTo"], DateTime.MinValue); }
            set
            {
                _row["RestricTo"] = value == DateTime.MinValue ? (object)DBNull.Value : value;
                if (IsSaveImmediately)
                {
                    SaveChanges();
                }
            }
        }

        /// <summary>
        /// 把员工加入不参评名单（已在名单中的不重复加入）。
        /// </summary>
        public void AddExcludeEmployee(Employee employee)
        {
            SolutionDB.AddExcludedEmployee(Id, employee.ID);
        }

        /// <summary>
        /// 把员工移出不参评名单。
        /// </summary>
        public void RemoveExcludeEmployee(Employee employee)
        {
            SolutionDB.RemoveExcludedEmployee(Id, employee.ID);
        }

        /// <summary>
        /// 把员工（以逗号分隔的 ID）移出不参评名单。
        /// </summary>
        public void RemoveExcludeEmployee(string employeeIds)
        {
            foreach (string id in employeeIds.Split(','))
            {
                SolutionDB.RemoveExcludedEmployee(Id, new Guid(id));
            }
        }
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 方案为考核对象指定的组织单元负责人（AP_Solution_Employee.FType 0）。
    /// </summary>
    public partial class Solution
    {
        /// <summary>
        /// 考核对象记录（AP_Solution_Performers.id）的组织单元负责人姓名，以逗号连接；未指定时为空串。
        /// </summary>
        public static string GetUnitManagerNames(Guid performerRecordId)
        {
            return JoinNames(SolutionPerformerDB.GetNamedEmployeeNames(performerRecordId, Guid.Empty, Guid.Empty, 0));
        }

        /// <summary>
        /// 方案中考核对象 objectId 的组织单元负责人姓名，以逗号连接；未指定时为空串。
        /// </summary>
        public static string GetUnitManagerNames(Guid solutionId, Guid objectId)
        {
            return JoinNames(SolutionPerformerDB.GetNamedEmployeeNames(Guid.Empty, solutionId, objectId, 0));
        }

        private static string JoinNames(DataTable table)
        {
            string names = string.Empty;
            foreach (DataRow row in table.Rows)
            {
                names += (names.Length == 0 ? string.Empty : ",") + row["Name"].ToString();
            }
            return names;
        }
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 方案为考核对象指定的目标下达人（AP_Solution_Employee.FType 1）。
    /// </summary>
    public partial class Solution
    {
        /// <summary>
        /// 考核对象（员工 performerId 或其职位 positionId）的目标下达人（EM_ID）。
        /// </summary>
        public static DataTable GetObjectiveSender(Guid performerId, Guid solutionId, Guid positionId)
        {
            return SolutionPerformerDB.GetSenders(solutionId, performerId, positionId, false);
        }

        /// <summary>
        /// 员工 employeeId（或其主职位 positionId）作为考核对象时的目标下达人的用户（EM_ID、UserID），供给他们发消息。
        /// </summary>
        public static DataTable GetObjectiveSenderID(Guid employeeId, Guid solutionId, Guid positionId)
        {
            return SolutionPerformerDB.GetSenders(solutionId, employeeId, positionId, true);
        }

        /// <summary>
        /// 本方案为考核对象 objectId 指定的目标下达人；未指定时为 null（调用者改按上级职位的任职者发送）。
        /// </summary>
        public EmployeeCollection GetObjectiveSender(Guid objectId)
        {
            DataTable table = SolutionPerformerDB.GetSenders(Id, objectId, objectId, false);
            return table.Rows.Count == 0 ? null : new EmployeeCollection(table);
        }
    }
}
