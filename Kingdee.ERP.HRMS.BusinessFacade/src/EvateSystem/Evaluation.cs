/*
 * Wraps one stored evaluation record, identified by a Guid, for one employee in one evaluation
 * period. Each property builds a new EvaluationDBInfo or EvaluationDBUpdate and reads or writes
 * the stored row straight away, so nothing is cached and each access reflects the database at that
 * moment. Static methods look up, create, delete and list evaluations. The two EvalStartNotice
 * overloads create an employee's evaluation for a period and then send a task message to every
 * user linked to that employee.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.BusinessFacade.SystemService;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.EvateSystem;


namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// The class holds only the id. Derived values such as EmpDept, which reads Employee twice, run
    /// a separate query on each access.
    /// </summary>
    public class Evaluation
    {
        private Guid m_id;

        /// <summary>
        /// The constructor does not check that the id exists. Use GetEvaluation(Guid) when a null
        /// result for an unknown id is wanted.
        /// </summary>
        public Evaluation(Guid id)
        {
            m_id = id;
        }

        public Guid ID
        {
            get { return m_id; }
        }
        //获取流程实例ID
        public Guid GetProcessInstanceId()
        {
            EvaluationDBInfo EvalInfo = new EvaluationDBInfo();
            return EvalInfo.GetFlowInstanceID(m_id);

        }
        //设置流程实例ID
        public void SetProcessInstanceId(Guid procInstId)
        {
            EvaluationDBUpdate EvalUpdate = new EvaluationDBUpdate();
            EvalUpdate.SetFlowInstanceID(m_id, procInstId);
        }

        //获取工作目标列表
        public TargetCollection Targets
        {
            get
            {
                // This chains two lookups, Employee and EvaluationPeriod. It needs both the period
                // and its TargetPeriod to be non-null.
                return Kingdee.ERP.HRMS.BusinessFacade.EvateSystem.Target.GetTargets(Employee.ID, EvaluationPeriod.TargetPeriod.ID);
            }
        }

        public string EmpId
        {
            get
            {
                EvaluationDBInfo DB = new EvaluationDBInfo();
                return DB.GetEmpID(m_id).ToString();
            }
        }


        public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee Employee
        {
            get
            {
                EvaluationDBInfo DB = new EvaluationDBInfo();
                return new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(DB.GetEmpID(m_id));
            }
        }

        public string EmpName
        {
            get
            {
                return Employee.Name;
            }
        }

        public string EmpDept
        {
            get
            {
                // With company "A" and department "B" the result is "A/B". With only a department
                // it is "/B". With neither it is an empty string.
                string dept = "";
                Company company = Employee.Company;
                if (company != null)
                {
                    dept = company.Name;
                }
                Department department = Employee.Department;
                if (department != null)
                {
                    dept += "/" + department.Name;
                }
                return dept;
            }
        }

        public string CheckUnitName
        {
            get
            {
                return this.EvaluationPeriod.TargetPeriod.CheckUnit.Name;
            }
        }

        public EvaluationPeriod EvaluationPeriod
        {
            get
            {
                EvaluationDBInfo DB = new EvaluationDBInfo();
                return EvaluationPeriod.GetEvaluationPeriod(DB.GetEvatePeriodID(m_id));
            }
        }

        public decimal Score
        {
            get
            {
                EvaluationDBInfo DB = new EvaluationDBInfo();
                // Rounding happens only on read; the setter stores the value as given. Math.Round
                // rounds a midpoint to the even digit by default, so 87.46 reads back as 87.5 and
                // 87.45 reads back as 87.4.
                return Math.Round(DB.GetScore(m_id), 1);
            }
            set
            {
                EvaluationDBUpdate DB = new EvaluationDBUpdate();
                DB.SetScore(m_id, value);
            }
        }

        public EvateStatus Status
        {
            get
            {
                EvaluationDBInfo DB = new EvaluationDBInfo();
                // Enum.ToObject does no range check, so a stored number with no matching
                // EvateStatus member still comes back as that raw value.
                return (EvateStatus)Enum.ToObject(typeof(EvateStatus), DB.GetStatus(m_id));
            }
            set
            {
                EvaluationDBUpdate DB = new EvaluationDBUpdate();
                // The enum is stored as Int16, the same width the getter converts back from.
                DB.SetStatus(m_id, (Int16)value);
            }
        }

        public string Location
        {
            get
            {
                EvaluationDBInfo DB = new EvaluationDBInfo();
                return DB.GetLocation(m_id);
            }
            set
            {
                EvaluationDBUpdate DB = new EvaluationDBUpdate();
                DB.SetLocation(m_id, value);
            }
        }

        public static Evaluation GetEvaluation(Guid id)
        {
            // An empty Guid returns null before any query. An id with no stored row also returns
            // null, so callers must check for null.
            if (id == Guid.Empty) return null;
            EvaluationDBInfo DB = new EvaluationDBInfo();
            if (DB.Exists(id))
            {
                return new Evaluation(id);
            }
            else
            {
                return null;
            }
        }
        public static Evaluation GetEvaluation(Guid empid, Guid evateperiodid)
        {
            EvaluationDBInfo DB = new EvaluationDBInfo();
            // The id found for the employee and period goes through the overload above, so an
            // empty or unknown id ends as null.
            return Evaluation.GetEvaluation(DB.GetEvaluationID(empid,evateperiodid));
        }

        public static void AddEvaluation(Guid empid, Guid periodid)
        {
            EvaluationDBInfo DB = new EvaluationDBInfo();
            // This existence check keeps the employee and period pair unique. Calling
            // AddEvaluation twice leaves a single record.
            if (!DB.HasEvaluation(empid, periodid))
            {
                EvaluationDBUpdate updateDB = new EvaluationDBUpdate();
                updateDB.AddEvaluation(empid, periodid);
            }
        }

        public static void DelEvaluation(Guid empid ,Guid periodid)
        {
            EvaluationDBUpdate updateDB = new EvaluationDBUpdate();
            // No existence check is made before the delete.
            updateDB.DelEvaluation(empid,periodid);
        }

        public static EvaluationCollection GetEvaluationList(Guid empid)
        {
            EvaluationDBInfo DB = new EvaluationDBInfo();
            return new EvaluationCollection(DB.GetEvaluationList(empid));
        }

        public static void EvalStartNotice(Guid empid)
        {

            #region 项目计划目标周期启动时通知被评估者参加申报


            //由于"最近一次"的正确性和职员的变动情况有关，所以随用随取
            //获得职员的考核单位(注意有可能有多个单位)
            CheckUnit unit = CheckMember.GetEmpCheckUnit(empid);
            // An employee with no check unit gets no evaluation and no notice.
            if (unit != null)
            {
                //获得考核单位的评估期间
                EvaluationPeriodCollection periods = unit.EvaluationPeriods;
                foreach (EvaluationPeriod p in periods)
                {
                    //如果评估周期启动
                    if (p.StartTime.Date == DateTime.Today)
                    {
                        EvaluationDBInfo DB = new EvaluationDBInfo();

                        //且没有当前职员的评估记录
                        if ( !DB.HasEvaluation(empid, p.ID) )
                        {
                            //创建此职员的该评估期间的评估
                            //增加考核记录
                            EvaluationDBUpdate updContrib = new EvaluationDBUpdate();
                            updContrib.AddEvaluation(empid, p.ID);

                            //向该职员的所有用户发出任务通知其参加考核
                            Employee thisEmployee = new Employee(empid);
                            User systemuser = User.SystemUser;

                            // The localized text pieces wrap the period's CheckPeriod to form the
                            // subject line.
                            string subject = HRResource.GetResource("请您参加", "009004027464") + p.CheckPeriod + HRResource.GetResource("的目标绩效评估", "009004027465");
                            string body = HRResource.GetResource("内nbsp;nbsp;容：", "009004027466") + "<br>";
                            body += "&nbsp;&nbsp;&nbsp;&nbsp;<br>";
                            // The body is HTML. The link carries the literal text @@@ID in its
                            // MsgID parameter, and this is passed unchanged to SendTaskForSingle.
                            body += "<br>" + HRResource.GetResource("单击", "009004025626") + "<a href=\"../MyPlan/Evaluation.aspx?MsgID=@@@ID\" target=\"content\"> <span class='LinkFont'>" + HRResource.GetResource(" 此处", "009004027467") + "</span> </a>" + HRResource.GetResource("进入绩效考核页面，您也可从菜单栏（绩效管理－绩效考核）进入。", "009004027468") + "<br>";
                            foreach (User user in thisEmployee.Users)
                            {
								User userTemp = (User)user;
                                // One task is sent per user linked to the employee, with the
                                // system user as sender and the period id as the final argument.
                                Message.SendTaskForSingle(userTemp.ID, systemuser.ID, subject, body, "", p.ID);
                               
                            }


                        }
                    }
                }
            }
            #endregion
        }
        //评估周期启动通知
        public static void EvalStartNotice(Guid empid, EvaluationPeriod _eval, bool restart)
        {
            EvaluationDBInfo DB = new EvaluationDBInfo();
            EvaluationDBUpdate updContrib = new EvaluationDBUpdate();
            // If no record exists, one is created. If one exists and restart is true, it is
            // deleted and recreated, so earlier evaluation data for that period is dropped. If one
            // exists and restart is false, it is kept.
            if (!DB.HasEvaluation(empid, _eval.ID))
            {
                updContrib.AddEvaluation(empid, _eval.ID);
            }
            else if (restart)
            {
                DelEvaluation(empid, _eval.ID);
                updContrib.AddEvaluation(empid, _eval.ID);
            }
            #region 项目计划目标周期启动时通知被评估者参加申报

            // Unlike the first overload, this sends the notice in every case, including when the
            // record already existed and was kept.
            string subject, body;
            Employee thisEmployee = new Employee(empid);
            User systemuser = User.SystemUser;

            //向该职员的所有用户发出任务通知其参加考核
            subject = HRResource.GetResource("由于特殊原因，请您重新参加", "009004027469") + _eval.CheckPeriod + HRResource.GetResource("的目标绩效评估", "009004027465");
            body = HRResource.GetResource("内nbsp;nbsp;容：", "009004027466") + "<br>";
            body += "&nbsp;&nbsp;&nbsp;&nbsp;<br>";
            body += "<br>" + HRResource.GetResource("单击", "009004025626") + "<a href=\"../MyPlan/Evaluation.aspx?MsgID=@@@ID\" target=\"content\"> <span class='LinkFont'>" + HRResource.GetResource("此处", "009004025627") + "</span> </a>" + HRResource.GetResource("进入绩效考核页面，您也可从菜单栏（绩效管理－绩效考核）进入。", "009004027468") + "<br>";
            foreach (User user in thisEmployee.Users)
            {
                User userTemp = (User)user;
                // Each linked user gets its own task, tied to the period's id as in the first
                // overload.
                Message.SendTaskForSingle(userTemp.ID, systemuser.ID, subject, body, "", _eval.ID);
            }

            #endregion
        }

    }


}
