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
        /// 不参评设置页的日期；未设时为 DateTime.MinValue。设置即保存。
        /// </summary>
        public DateTime RestricTo
        {
            get { return DbUtils.GetDateTimeValue(_row["RestricTo"], DateTime.MinValue); }
            set
            {
                _row["RestricTo"] = value == DateTime.MinValue ? (object)DBNull.Value : value;
                SaveChanges();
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
    }
}
