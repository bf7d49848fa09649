/*
 * Wraps one training plan record, identified by a Guid, and keeps no data of its own besides that
 * id. Each property getter creates a new TrainingPlanActivityDBInfo and reads one value for m_id,
 * and each setter creates a TrainingPlanActivityDBUpdate and writes the value at once. Some
 * read-only properties combine those reads: names come through Department and Employee, attendees
 * and feedback are rebuilt into collections, and the two feedback scores are averages. The static
 * methods create instances only for non-empty ids, wrap data-layer DataTables in
 * TrainingPlanActivityCollection, and route add, import and delete through the update class.
 * Deletion first asks HasUsing whether the linked project is referenced elsewhere, and the answer
 * decides which DeletePlan overload is called.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// 培训计划实现类
    /// </summary>
    /// 
    public class TrainingPlanActivity
    {
        /// <summary>
        /// The only instance state. It is assigned once in the private constructor, so outside code
        /// gets instances only through this class's static methods.
        /// </summary>
        private Guid m_id;
        /// <summary>
        /// 当前训练计划的ID值
        /// </summary>
        /// <param name="id"></param>
        private TrainingPlanActivity(Guid id)
        {
            // No check is made here that a matching row exists; the id is only used later as the
            // key for each data-layer call.
            m_id = id;
        }
        /// <summary>
        /// TrainingPlan的ID值。
        /// </summary>
        public Guid ID
        {
            get{return m_id;}
        }
        /// <summary>
        /// 获取或设置培训开始时间
        /// </summary>
        public DateTime StartTime
        {
            get{
                // Every read creates a new TrainingPlanActivityDBInfo and asks it for the value
                // again. Nothing is kept on the instance, so repeated reads repeat the query.
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetStartTime(m_id);
            }
            set{
                // Setters write through immediately with a new TrainingPlanActivityDBUpdate. There
                // is no batching, so setting several properties means one update call per
                // property.
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetStartTime(m_id,value);
    }
}
        /// <summary>
        /// 获取或设置培训结束时间
        /// </summary>
        public DateTime EndTime
        {
            get{
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetEndTime(m_id);
            }
            set{
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetEndTime(m_id,value);
    }
}
        /// <summary>
        /// 获取或设置培训时长
        /// </summary>
        public int Duration
        {
            get{
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetDuration(m_id);
            }
            set{
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetDuration(m_id,value);
    }
}
        /// <summary>
        /// 获取或设置培训预算
        /// </summary>
        public decimal Budget
        {
            get{
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetBudget(m_id);
            }
            set{
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetBudget(m_id,value);
    }
}
        /// <summary>
        /// 获取或设置培训费用
        /// </summary>
        public decimal Cost
        {
            get{
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetCost(m_id);
            }
            set{
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetCost(m_id,value);
    }
}
        /// <summary>
        /// 获取或设置培训地点
        /// </summary>
        public string Address
        {
            get{
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetAddress(m_id);
            }
            set{
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetAddress(m_id,value);
    }
}
        /// <summary>
        /// 获取或设置培训讲师
        /// </summary>
        public string Instructor
        {
            get{
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetInstructor(m_id);
            }
            set{
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetInstructor(m_id,value);
    }
}
        /// <summary>
        /// 获取或设置培训机构
        /// </summary>
        public string Organ
        {
            get{
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetOrgan(m_id);
            }
            set{
        TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetOrgan(m_id,value);
    }
        }
        /// <summary>
        /// 获取或设置是否有证书
        /// </summary>
        public short HasCertificate
        {
            get{
        TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetHasCertificate(m_id);
            }
            set{
        TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetHasCertificate(m_id,value);
    }
        }

        /// <summary>
        /// 获取或设置来源
        /// </summary>
        public Type FromSource
        {
            get{
        TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                // Enum.ToObject converts the stored short without checking that it is a defined
                // member of Type. An unknown stored number therefore comes back as an undefined
                // enum value rather than raising an error.
                return (Type)Enum.ToObject(typeof(Type),db.GetFromSource(m_id));
            }
            set{
        TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                // The enum is stored as its numeric value narrowed to short, the same form the
                // getter converts back from.
                db.SetFromSource(m_id,(short)value);
    }
        }
        /// <summary>
        /// 获取或设置是否签署培训协议
        /// </summary>
        public short HasContract
        {
            get{
        TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetHasContract(m_id);
            }
            set{
        TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetHasContract(m_id,value);
    }
        }
        /// <summary>
        /// 获取或设置培训安排单位
        /// </summary>
        public Guid OrganizingDept
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                // A Guid.Empty result is read by OrganizingDeptName as meaning that no department
                // is set.
                return db.GetOrganizingDept(m_id);
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetOrganizingDept(m_id, value);
            }
        }
        /// <summary>
        /// 获取或设置培训安排负责人
        /// </summary>
        public Guid OrganizingPrincipal
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetOrganizingPrincipal(m_id);
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetOrganizingPrincipal(m_id, value);
            } 
        }
        /// <summary>
        /// 获取培训安排单位名称
        /// </summary>
        public string OrganizingDeptName
        {
            get {
                // OrganizingDept is read once. Guid.Empty short-circuits to an empty name without
                // any lookup. Any other id goes through Department.GetDepartment, and that
                // object's Name is returned.
                Guid deptid = this.OrganizingDept;
                if (deptid == Guid.Empty)
                {
                    return "";
                }
                Department dept = Department.GetDepartment(deptid);
                return dept.Name;
            }
        }
        /// <summary>
        /// 获取培训安排负责人姓名
        /// </summary>
        public string OrganizingPrincipalName
        {
            get {
                // Same pattern as OrganizingDeptName: an empty principal id gives an empty name.
                // Otherwise a new Employee is built from the id and its Name is returned.
                Guid depid = this.OrganizingPrincipal;
                if (depid == Guid.Empty)
                {
                    return "";
                }
                Employee principal = new Employee(depid);
                return principal.Name;
            }
        }

        /// <summary>
        /// 获取与会人员列表
        /// </summary>
        public EmployeeCollection Attendees
        {
            get 
            {
                AttendeeDBInfo db = new AttendeeDBInfo();
                // Every access queries the attendees for this plan's ID again and builds a new
                // EmployeeCollection from the returned DataTable.
                DataTable dt = db.GetAttendees(this.ID);
                return new EmployeeCollection(dt);
            }
        }


        /// <summary>
        /// 获取增加人员的与会人员列表
        /// </summary>
        public EmployeeCollection OnAttendees
        {
            get
            {
                AttendeeDBInfo db = new AttendeeDBInfo();
                // Same as Attendees, except it calls the GetAttendees overload that takes true as
                // a second argument.
                DataTable dt = db.GetAttendees(this.ID,true);
                return new EmployeeCollection(dt);
            }
        }

        /// <summary>
        /// 获取反馈意见集合
        /// </summary>
        public FeedbackCollection Feedbacks
        {
            get {
                // The list is fetched anew on each access. ResultFeedback and OrganFeedback each
                // read it once and reuse that copy for both the count and the loop.
                return Feedback.GetFeedbackList(this.m_id);
            }
        }


        /// <summary>
        /// 获取培训效果意见综合
        /// </summary>
        public decimal ResultFeedback
        {
            get {
                // Averages ResultOpinion over all feedback entries and rounds to one decimal
                // place. For example, opinions 4, 5 and 5 sum to 14, and 14/3 = 4.666… rounds to
                // 4.7. Math.Round on decimal rounds halves to even, so four entries summing to 17
                // give 4.25, which rounds to 4.2.
                ICollection feedbacks = this.Feedbacks;
                int feedbackCount = feedbacks.Count;
                decimal result = new decimal(0);
                // The count check keeps decimal division from throwing DivideByZeroException. A
                // plan with no feedback reports 0.
                if (feedbackCount > 0)
                {
                    foreach (Feedback feedback in feedbacks)
                    {
                        result = result + feedback.ResultOpinion;
                    }
                    return Math.Round(result / feedbackCount,1);
                }
                else
                {
                    return new decimal(0);
                }
            }
        }
        /// <summary>
        /// 获取培训组织水平意见
        /// </summary>
        public decimal OrganFeedback
        {
            get
            {
                // Same averaging and rounding as ResultFeedback, but over OrganizedLevel. For
                // example, levels 3 and 4 give 7/2 = 3.5, which stays 3.5.
                ICollection feedbacks = this.Feedbacks;
                int feedbackCount = feedbacks.Count;
                decimal result = new decimal(0);
                if (feedbackCount > 0)
                {
                    foreach (Feedback feedback in feedbacks)
                    {
                        result = result + feedback.OrganizedLevel;
                    }
                    return Math.Round(result/feedbackCount,1);
                }
                else
                {
                    return new decimal(0);
                }
            }
        }
        /// <summary>
        /// 获取或设置培训总结
        /// </summary>
        public string Summary
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetSummary(m_id);
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetSummary(m_id,value);
            }
        }
        /// <summary>
        /// 获取或设置总结时间
        /// </summary>
        public DateTime SummarizedTime
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetSummarizedTime(m_id);
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetSummarizedTime(m_id,value);
            }
        }
        /// <summary>
        /// 获取或设置改进要点
        /// </summary>
        public short UpPoint
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetUpPoint(m_id);
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetUpPoint(m_id,value);
            }
        }
        /// <summary>
        /// 获取或设置改进措施
        /// </summary>
        public string UpMean
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetUpMean(m_id);
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetUpMean(m_id,value);
            }
        }

        /// <summary>
        /// 获取或设置备注
        /// </summary>
        public string Memo
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetMemo(m_id);
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetMemo(m_id,value);
            }
        }

        /// <summary>
        /// 是否为计划外安排
        /// </summary>
        public short HasSendEmp
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                return db.GetHasSendEmp(m_id);
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetHasSendEmp(m_id,value);
            }
        }
        /// <summary>
        /// 获取或设置状态
        /// </summary>
        public Status Status
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                // As with FromSource, the stored short is converted with Enum.ToObject and is not
                // checked against the defined Status members. The setter narrows the enum back to
                // short.
                return (Status)Enum.ToObject(typeof(Status),db.GetStatus(m_id));
            }
            set {
                TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
                db.SetStatus(m_id,(short)value);
            }
        }
        /// <summary>
        /// 获取培训计划
        /// </summary>
        public ActivityBase Project
        {
            get {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                // Resolves the stored project id into an ActivityBase. DeletePlanActivity checks
                // this result for null before it uses the project's ID.
                return ActivityBase.GetActivityBase(db.GetProject(m_id));
            }
        }

        /// <summary>
        /// 获取公司隔离码
        /// </summary>
        public string CompanyCode
        {
            get
            {
                TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
                // Read-only: no setter exists, so the company code stays as the data layer holds
                // it.
                return db.GetCompanyCode(this.m_id);
            }
        }

        /// <summary>
        /// 获取特定的培训计划实例
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TrainingPlanActivity GetTrainingPlanActivity(Guid id)
        {
            // Guid.Empty yields null. Any other id gets a new wrapper without a check that the row
            // exists, and each call returns a distinct object for the same id.
            if (id != Guid.Empty)
            {
                return new TrainingPlanActivity(id);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取全部培训计划（概要说明）
        /// </summary>
        /// <returns></returns>
        public static TrainingPlanActivityCollection GetTrainingPlanActivityList()
        {
            // Each list method wraps whatever DataTable the data layer returns in a new
            // TrainingPlanActivityCollection. The overloads differ only in the filter they pass
            // on: none, company code, status, or both code and status.
            TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
            DataTable dt = db.GetPlanActivityList();
            return new TrainingPlanActivityCollection(dt);
        }
        /// <summary>
        /// 根据公司编码获取培训计划（概要说明）
        /// </summary>
        /// <param name="code"> 公司的编码 </param>
        /// <returns></returns>
        public static TrainingPlanActivityCollection GetTrainingPlanActivityList(string code)
        {
            TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
            DataTable dt = db.GetPlanActivityList(code);
            return new TrainingPlanActivityCollection(dt);
        }


        /// <summary>
        /// 根据状态获取计划（概要说明）
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static TrainingPlanActivityCollection GetTrainingPlanActivityList(short status)
        {
            TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
            DataTable dt = db.GetPlanActivityList(status);
            return new TrainingPlanActivityCollection(dt);
        }
        /// <summary>
        /// 根据机构编码和状态获取计划（概要说明）
        /// </summary>
        /// <param name="code"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static TrainingPlanActivityCollection GetTrainingPlanActivityList(string code, short status)
        {
            TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
            DataTable dt = db.GetPlanActivityList(code,status);
            return new TrainingPlanActivityCollection(dt);
        }

        /// <summary>
        /// 获取全部培训总结
        /// </summary>
        /// <returns></returns>
        public static TrainingPlanActivityCollection GetTrainingSummaryList()
        {
            TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
            // Summary lists follow the same pattern but use GetSummaryList instead of
            // GetPlanActivityList, either unfiltered or filtered by company code.
            DataTable dt = db.GetSummaryList();
            return new TrainingPlanActivityCollection(dt);
        }

        /// <summary>
        /// 根据公司编码获取培训总结
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static TrainingPlanActivityCollection GetTrainingSummaryList(string code)
        {
            TrainingPlanActivityDBInfo db = new TrainingPlanActivityDBInfo();
            DataTable dt = db.GetSummaryList(code);
            return new TrainingPlanActivityCollection(dt);
        }

        /// <summary>
        /// 添加一条培训计划
        /// </summary>
        /// <param name="subject">计划主题</param>
        /// <param name="categoryid">培训种类ID</param>
        /// <returns></returns>
        /// 
        public static TrainingPlanActivity AddPlanActivity(string subject, Guid categoryid)
        {
            TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
            // AddPlan returning Guid.Empty counts as failure and is mapped to null, so callers
            // must null-check the result. Otherwise the new id is wrapped through
            // GetTrainingPlanActivity.
            Guid id = db.AddPlan(subject, categoryid);
            if (id != Guid.Empty)
            {
                return TrainingPlanActivity.GetTrainingPlanActivity(id);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 添加一条培训计划
        /// </summary>
        /// <param name="code">公司编码</param>
        /// <param name="subject">计划主题</param>
        /// <param name="categoryid">培训种类ID</param>
        /// <returns></returns>
        public static TrainingPlanActivity AddPlanActivity(string code ,string subject, Guid categoryid)
        {
            TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
            // Same as the two-argument overload, but passes the company code to AddPlan first.
            Guid id = db.AddPlan(code, subject, categoryid);
            if (id != Guid.Empty)
            {
                return TrainingPlanActivity.GetTrainingPlanActivity(id);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 删除培训计划
        /// </summary>
        /// <param name="id"></param>
        public static void DeletePlanActivity(Guid id)
        {
            // The id must not be Guid.Empty: GetTrainingPlanActivity would then return null and
            // the tp.Project access below would throw NullReferenceException.
            TrainingPlanActivity tp = TrainingPlanActivity.GetTrainingPlanActivity(id);
            TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
            // tp.Project is read again on each use, and each read is a fresh data-layer query.
            // With no project, or a project that HasUsing finds referenced elsewhere, only the
            // plan id goes to DeletePlan. An unreferenced project sends its id to the two-argument
            // overload as well.
            if (tp.Project == null || TrainingPlanActivity.HasUsing(tp.Project.ID))
            {
                db.DeletePlan(id);
            }
            else
            {
                db.DeletePlan(id, tp.Project.ID);

            }
        }

        /// <summary>
        /// 判断培训活动是否被引用
        /// </summary>
        /// <param name="projectid"></param>
        /// <returns></returns>
        /// 
        protected static bool HasUsing(Guid projectid)
        {
            // Checks four sources in a fixed order: TrainingSystemDBInfo,
            // TrainingProgramActivityDBInfo, TrainingRequirementActivityDBInfo, then
            // PersonalApplyDBInfo. It returns true at the first HasProject hit, so later sources
            // are not queried. It returns false only when all four report no use.
            TrainingSystemDBInfo db1 = new TrainingSystemDBInfo();
            if (db1.HasProject(projectid))
            {
                return true;
            }
            else
            {
                TrainingProgramActivityDBInfo db2 = new TrainingProgramActivityDBInfo();
                if (db2.HasProject(projectid))
                {
                    return true;
                }
                else
                {
                    TrainingRequirementActivityDBInfo db3 = new TrainingRequirementActivityDBInfo();
                    if (db3.HasProject(projectid))
                    {
                        return true;
                    }
                    else
                    {
                        //个人申请
                        PersonalApplyDBInfo db4 = new PersonalApplyDBInfo();
                        if (db4.HasProject(projectid))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 导入培训计划
        /// </summary>
        /// <param name="code"></param>
        /// <param name="projectid"></param>
        /// <param name="FromSource"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static TrainingPlanActivity ImportPlan(string code, Guid projectid, short FromSource, short status)
        {
            TrainingPlanActivityDBUpdate db = new TrainingPlanActivityDBUpdate();
            // Uses the AddPlan overload that takes a project id, a source and a status instead of
            // a subject and category. The FromSource parameter here is a raw short, not the enum
            // property. As with AddPlanActivity, Guid.Empty from the data layer becomes null.
            Guid id = db.AddPlan(code, projectid, FromSource, status);
            if (id != Guid.Empty)
            {
                TrainingPlanActivity ta = TrainingPlanActivity.GetTrainingPlanActivity(id);
                return ta;
            }
            else
            {
                return null;
            }
        }
    }
}
