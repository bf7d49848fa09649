using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 关键事件：上级为下属记录的工作中的重要事件（内容、类别、分值、发生日期），
    /// 启用审核机制（系统参数 IsUseCriticalIncidentCheck）时经审核后计入考核。
    /// </summary>
    public class CriticalIncident
    {
        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 取已有的关键事件；不存在时抛出异常。
        /// </summary>
        public CriticalIncident(Guid id)
        {
            _entity = EntityRow.Load(CriticalIncidentDB.Instance, id);
        }

        /// <summary>
        /// 新的关键事件（Save 时写入），记录人为 ownerId/ownerName。
        /// </summary>
        public CriticalIncident(Employee employee, string content, DateTime timeGenerated, DateTime createDate,
            Guid ownerId, string ownerName, string type, string score)
        {
            _entity = EntityRow.New(CriticalIncidentDB.Instance);
            Row["FID"] = Guid.NewGuid();
            Row["FEmployeeID"] = employee.ID;
            Row["FContent"] = content;
            Row["FTimeGenerated"] = timeGenerated;
            Row["FCreateDate"] = createDate;
            Row["FOwnerID"] = ownerId;
            Row["FOwnerName"] = ownerName;
            Row["FType"] = type;
            Row["FScore"] = score;
            Row["FIsCheck"] = 0;
        }

        #endregion

        #region 属性

        public Guid ID
        {
            get { return DbUtils.GetGuidValue(Row["FID"]); }
        }

        public Employee Employee
        {
            get { return new Employee(DbUtils.GetGuidValue(Row["FEmployeeID"])); }
        }

        public string Content
        {
            get { return DbUtils.GetStringValue(Row["FContent"]); }
        }

        public DateTime TimeGenerated
        {
            get { return DbUtils.GetDateTimeValue(Row["FTimeGenerated"], DateTime.MinValue); }
        }

        public string Type
        {
            get { return DbUtils.GetStringValue(Row["FType"]); }
        }

        public string Score
        {
            get { return DbUtils.GetStringValue(Row["FScore"]); }
        }

        #endregion

        #region 方法

        public void Save()
        {
            _entity.Save();
        }

        /// <summary>
        /// 修改内容、类别和分值。
        /// </summary>
        public void Update(string content, string type, string score)
        {
            Row["FContent"] = content;
            Row["FType"] = type;
            Row["FScore"] = score;
            _entity.Save();
        }

        public void Delete()
        {
            CriticalIncidentDB.Instance.Delete(ID.ToString());
        }

        /// <summary>
        /// 审核（check 为 1）或反审核（0）以逗号分隔的关键事件，记下审核人和日期。
        /// </summary>
        public static void Check(Guid checkerId, DateTime checkDate, int check, string ids)
        {
            foreach (string id in ids.Split(','))
            {
                if (id.Trim().Length > 0)
                {
                    CriticalIncidentDB.SetCheck(new Guid(id.Trim()), check, checkerId, checkDate);
                }
            }
        }

        /// <summary>
        /// 用户所对应职员及其多层下属。
        /// </summary>
        public static EmployeeCollection GetUnderling(string userName)
        {
            return GetUnderlingWithoutMe(userName, false);
        }

        /// <summary>
        /// 用户所对应职员的多层下属；withoutMe 为 false 时含职员本人（在最前）。
        /// </summary>
        public static EmployeeCollection GetUnderlingWithoutMe(string userName, bool withoutMe)
        {
            Employee owner = User.GetUser(userName).Owner;
            EmployeeCollection answer = new EmployeeCollection();
            if (owner == null)
            {
                return answer;
            }
            if (!withoutMe)
            {
                answer.Add(owner);
            }
            foreach (Employee employee in ProcessManager.GetUnderlings(owner))
            {
                answer.Add(employee);
            }
            return answer;
        }

        #endregion
    }

    /// <summary>
    /// 关键事件列表。
    /// </summary>
    public class CriticalIncidentCollection
    {
        /// <summary>
        /// 员工在 startTime..endTime 内的关键事件（CriticalIncidentID、Content、Type、Score、TimeGenerated、
        /// OwnerName、FIsCheck …）；isUseCheck（启用审核机制）时只含已审核的。
        /// </summary>
        public static DataTable GetCriticalIncidentTable(Guid employeeId, DateTime startTime, DateTime endTime, bool isUseCheck)
        {
            return CriticalIncidentDB.GetByEmployee(employeeId, startTime, endTime, isUseCheck);
        }
    }
}
