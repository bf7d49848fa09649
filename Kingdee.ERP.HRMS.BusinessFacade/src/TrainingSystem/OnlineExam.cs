/*
 * Represents one online exam record through its key. Each property reads or writes that record
 * through a new OnlineExamDBInfo or OnlineExamDBUpdate object, so values are never cached and
 * setters take effect at once. Derived properties chain these lookups: EmpName and EmpDept go
 * through Employee, which goes through EmployeeID. Reading StopTime may write Status, and
 * Status_Str reports only what Status holds at that moment. Static methods find exams by key or by
 * paper and employee, list exams, and add an exam by returning its new key.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// 在线考试
    /// </summary>
    public class OnlineExam
    {
        private Guid m_id;
        /// <summary>
        /// The constructor is private, so exams are obtained through GetOnlineExam, which returns
        /// null for Guid.Empty.
        /// </summary>
        private OnlineExam(Guid id)
        {
            m_id = id;
        }
        /// <summary>
        /// 考试流水号
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_id;
            }
        }
        /// <summary>
        /// 考试员工ID
        /// </summary>
        public Guid EmployeeID
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                return dbInfo.GetEmployeeID(m_id);
            }
        }
        /// <summary>
        /// 考试员工
        /// </summary>
        public Employee Employee
        {
            get
            {
                // Every read runs both the employee ID lookup and Employee.GetEmployee. EmpName
                // and EmpDept keep the result in a local so they pay for it only once.
                return Employee.GetEmployee(this.EmployeeID);
            }
        }
        /// <summary>
        /// 考试员工姓名
        /// </summary>
        public string EmpName
        {
            get
            {
                Employee emp = this.Employee;
                // An empty string covers both a missing employee and an employee object whose ID
                // is Guid.Empty.
                if (emp == null || emp.ID == Guid.Empty)
                    return "";
                else
                    return emp.Name;
            }
        }
        /// <summary>
        /// 考试员工部门
        /// </summary>
        public string EmpDept
        {
            get
            {
                Employee emp = this.Employee;
                if (emp == null || emp.ID == Guid.Empty)
                    return "";
                else
                    if(emp.Department != null)
                        return emp.Department.Name;
                // Reached when the employee exists but has no Department, so the caller gets an
                // empty string rather than null.
                return "";
            }
        }
        /// <summary>
        /// 试卷
        /// </summary>
        public Paper Paper
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                // The paper ID stored on this exam is looked up first, then resolved through
                // Paper.GetPaper.
                return BusinessFacade.TrainingSystem.Paper.GetPaper(dbInfo.GetPaperID(m_id));
            }
        }
        /// <summary>
        /// 答卷模式：
        /// </summary>
        public short ReadMode
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                return dbInfo.GetReadMode(m_id);
            }
            set
            {
                OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
                // Like every setter here, this writes straight to the store with no separate Save
                // step.
                dbUpdate.SetReadMode(m_id,value);
            }
        }
        /// <summary>
        /// 阅卷员工
        /// </summary>
        public Guid ReadEmpID
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                return dbInfo.GetReadEmpID(m_id);
            }
            set
            {
                OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
                dbUpdate.SetReadEmpID(m_id, value);
            }
        }
        /// <summary>
        /// 发卷时间
        /// </summary>
        public DateTime IssueTime
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                return dbInfo.GetIssueTime(m_id);
            }
            set
            {
                OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
                dbUpdate.SetIssueTime(m_id, value);
            }
        }
        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime StopTime
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                DateTime temp = dbInfo.GetStopTime(m_id);
                // Reading StopTime has a side effect: once the stop date is before today, an exam
                // still being answered has Status written as -1 (expired). Only the date part is
                // compared, so an exam stopping today is not expired until tomorrow.
                if (temp.Date < System.DateTime.Today && this.Status == 0)
                {
                    // Only an exam with status 0 is changed; grading or finished exams keep their
                    // status.
                    this.Status = -1;
                }
                // The stored stop time is returned unchanged; the only possible side effect is the
                // Status write above.
                return temp;
            }
            set
            {
                OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
                dbUpdate.SetStopTime(m_id, value);
            }
        }
        /// <summary>
        /// 总分
        /// </summary>
        public short TotalScore
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                return dbInfo.GetTotalScore(m_id);
            }
            set
            {
                OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
                dbUpdate.SetTotalScore(m_id, value);
            }
        }
        /// <summary>
        /// 出席区分
        /// </summary>
        public Guid AttendeeID
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                return dbInfo.GetAttendeeID(m_id);
            }
            set
            {
                OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
                dbUpdate.SetAttendeeID(m_id, value);
            }
        }
        /// <summary>
        /// 状态：-1--已过期,0--答卷中,1--评卷中,2--已完成
        /// </summary>
        public short Status
        {
            get
            {
                OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
                return dbInfo.GetStatus(m_id);
            }
            set
            {
                OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
                // Written at once; the StopTime getter also calls this setter when it marks an
                // exam expired.
                dbUpdate.SetStatus(m_id, value);
            }
        }
        public string Status_Str
        {
            get
            {
                // Status is queried afresh on each read, and StopTime is not read here. So an exam
                // past its stop date still shows the in-progress label until StopTime has been
                // read once. For example, with a stop date of yesterday and Status 0, reading
                // StopTime writes -1, and after that this returns the expired label.
                switch (this.Status)
                {
                    case -1:
                        return "已过期";
                    case 0:
                        return "答卷中";
                    case 1:
                        return "评卷中";
                    case 2:
                        return "已完成";
                    default:
                        // Any code outside -1 through 2 gives an empty string.
                        return "";
                }
            }
        }

        #region 静态方法
        public static OnlineExam GetOnlineExam(Guid id)
        {
            if (id == Guid.Empty)
                return null;
            return new OnlineExam(id);
        }
        /// <summary>
        /// 考试流水号（ID）
        /// </summary>
        /// <returns></returns>
        public static OnlineExam GetOnlineExam(Guid paperid, Guid empid)
        {
            OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
            // The data layer returns Guid.Empty when no exam exists for this paper and employee,
            // and that case gives null.
            Guid id = dbInfo.GetOnlineExamID(paperid, empid);
            if (id == Guid.Empty)
                return null;
            return GetOnlineExam(id);
        }
        /// <summary>
        /// 考试列表
        /// </summary>
        /// <returns></returns>
        public static OnlineExamCollection GetOnlineExamList(String code)
        {
            OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
            // Each call queries the data layer and wraps the rows in a new OnlineExamCollection.
            return new OnlineExamCollection(dbInfo.GetOnlineExamList(code));
        }
        /// <summary>
        /// 考试列表，按试卷ID获取
        /// </summary>
        /// <returns></returns>
        public static OnlineExamCollection GetOnlineExam_PaperList(Guid paperid)
        {
            OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
            return new OnlineExamCollection(dbInfo.GetOnlineExam_PaperList(paperid));
        } /// <summary>
        /// 考试列表，按员工ID获取
        /// </summary>
        /// <returns></returns>
        public static OnlineExamCollection GetOnlineExamList(Guid empid)
        {
            OnlineExamDBInfo dbInfo = new OnlineExamDBInfo();
            return new OnlineExamCollection(dbInfo.GetOnlineExamList(empid));
        }

        /// <summary>
        /// 考试流水号（ID）
        /// </summary>
        /// <returns></returns>
        public static Guid AddOnlineExam(Guid empid, Guid paperid, short readmode)
        {
            OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
            // Returns only the new key; callers pass it to GetOnlineExam(Guid) to get an object.
            return dbUpdate.AddOnlineExam(empid, paperid, readmode);
        }

        /// <summary>
        /// 考试删除
        /// </summary>
        public void DeleteOnlineExam()
        {
            OnlineExamDBUpdate dbUpdate = new OnlineExamDBUpdate();
            // Unlike AddOnlineExam, this is an instance method; the object keeps its m_id after
            // the call.
            dbUpdate.DeleteOnlineExam(m_id);
        }
        #endregion
    }
}
