using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评价方案（AP_SurveyGroup）：考核方案下的一组调查（Survey），每个评价者类别（序号 Sequence）一份问卷及其权重；
    /// DefaultFlag 1 为方案的默认评价方案（没有指定评价方案的考核对象用它）。
    /// </summary>
    public partial class SurveyGroup
    {
        #region 字段

        private EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 页面先声明、再以 Solution.CreateSurveyGroup 取得的评价方案。
        /// </summary>
        public SurveyGroup()
        {
            _entity = EntityRow.New(SurveyGroupDB.Instance);
        }

        private SurveyGroup(EntityRow entity)
        {
            _entity = entity;
        }

        /// <summary>
        /// 按 ID 取；不存在时为 null。
        /// </summary>
        public static SurveyGroup GetSurveyGroup(Guid id)
        {
            EntityRow entity = EntityRow.Find(SurveyGroupDB.Instance, id);
            return entity == null ? null : new SurveyGroup(entity);
        }

        internal static SurveyGroup Create(Guid solutionId, string name, int defaultFlag)
        {
            EntityRow entity = EntityRow.New(SurveyGroupDB.Instance);
            entity.Row["ID"] = Guid.NewGuid();
            entity.Row["SolutionID"] = solutionId;
            entity.Row["Name"] = name;
            entity.Row["DefaultFlag"] = defaultFlag;
            entity.Save();
            return new SurveyGroup(entity);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public Guid SolutionId
        {
            get { return DbUtils.GetGuidValue(Row["SolutionID"]); }
        }

        public string Name
        {
            get { return DbUtils.GetStringValue(Row["Name"]); }
        }

        public int DefaultFlag
        {
            get { return DbUtils.GetInt32Value(Row["DefaultFlag"], 0); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 设置序号 sequence 的调查：问卷、权重（小数，0.3 即 30%）、可否查看个人总结和计划过程；没有时新建。
        /// </summary>
        public Survey SetSurvey(int sequence, Questionary questionary, decimal weight, int isViewSummarize, int isViewPlanProcess)
        {
            Survey survey = GetSurvey(sequence);
            EntityRow entity = survey == null ? EntityRow.New(SurveyDB.Instance) : EntityRow.Load(SurveyDB.Instance, survey.Id);
            if (survey == null)
            {
                entity.Row["ID"] = Guid.NewGuid();
                entity.Row["GroupID"] = Id;
                entity.Row["Sequence"] = sequence;
            }
            entity.Row["QuestionaryID"] = questionary.Id;
            entity.Row["Weight"] = weight;
            entity.Row["IsViewSummarize"] = isViewSummarize;
            entity.Row["IsViewPlanProcess"] = isViewPlanProcess;
            entity.Save();
            return Survey.GetSurvey(DbUtils.GetGuidValue(entity.Row["ID"]));
        }

        /// <summary>
        /// 序号 sequence 的调查；没有时为 null。
        /// </summary>
        public Survey GetSurvey(int sequence)
        {
            Guid id = SurveyDB.GetIdBySequence(Id, sequence);
            return id == Guid.Empty ? null : Survey.GetSurvey(id);
        }

        /// <summary>
        /// 去掉序号 sequence 的调查及其指定评价者。
        /// </summary>
        public void RemoveSurvey(int sequence)
        {
            Guid id = SurveyDB.GetIdBySequence(Id, sequence);
            if (id != Guid.Empty)
            {
                SurveyDB.Drop(id);
            }
        }

        /// <summary>
        /// 清除分配到本评价方案的考核对象。
        /// </summary>
        public void DeleteGroupEmployee()
        {
            SurveyGroupEmployeeDB.DropByGroup(Id);
        }

        #endregion
    }

    /// <summary>
    /// 评价方案中的一项调查（AP_Survey）：评价者类别的序号（Sequence）、问卷、权重（小数）；
    /// 由被评人指定评价者的类别（序号 3～7、12～16）在 AP_SurveyAssigner 中列出评价者。
    /// </summary>
    public class Survey
    {
        /// <summary>
        /// 指定评价者的评价类别（AP_Survey_EmpDetail.CheckType）。
        /// </summary>
        public const int AssignerCheckType = 4;

        #region 字段

        private readonly EntityRow _entity;

        private DataRow Row
        {
            get { return _entity.Row; }
        }

        #endregion

        #region 构造

        private Survey(EntityRow entity)
        {
            _entity = entity;
        }

        public static Survey GetSurvey(Guid id)
        {
            EntityRow entity = EntityRow.Find(SurveyDB.Instance, id);
            return entity == null ? null : new Survey(entity);
        }

        #endregion

        #region 属性

        public Guid Id
        {
            get { return DbUtils.GetGuidValue(Row["ID"]); }
        }

        public int Sequence
        {
            get { return DbUtils.GetInt32Value(Row["Sequence"], 0); }
        }

        public Questionary Questionary
        {
            get { return Questionary.GetQuestionary(DbUtils.GetGuidValue(Row["QuestionaryID"])); }
        }

        /// <summary>
        /// 权重（小数，0.3 即 30%）。
        /// </summary>
        public decimal Weight
        {
            get { return DbUtils.GetDecimalValue(Row["Weight"], 0); }
        }

        public bool IsViewSummarize
        {
            get { return DbUtils.GetInt32Value(Row["IsViewSummarize"], 0) == 1; }
        }

        public int IsViewPlanProcess
        {
            get { return DbUtils.GetInt32Value(Row["IsViewPlanProcess"], 0); }
        }

        /// <summary>
        /// 本调查是否由被评人指定评价者（序号 3～7、12～16）。
        /// </summary>
        public bool IsAssigner
        {
            get { return (Sequence > 2 && Sequence < 8) || (Sequence > 11 && Sequence < 17); }
        }

        /// <summary>
        /// 指定的评价者（Employee 的 ArrayList）。
        /// </summary>
        public ArrayList Performers
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (DataRow row in SurveyDB.GetAssigners(Id).Rows)
                {
                    Employee employee = Employee.GetEmployee(DbUtils.GetGuidValue(row["EmpID"]));
                    if (employee != null)
                    {
                        list.Add(employee);
                    }
                }
                return list;
            }
        }

        #endregion

        #region 方法

        public void AddPerformer(Employee employee)
        {
            SurveyDB.AddAssigner(Id, employee.ID);
        }

        public void ClearPerformer()
        {
            SurveyDB.ClearAssigners(Id);
        }

        /// <summary>
        /// 评价人可选的评价关系：周期所属方案中由被评人指定评价者的调查（ID 为调查序号、Description、Description_CHT、
        /// Description_EN）。checkerId 为当前的评价人（各评价关系对其相同）。
        /// </summary>
        public static DataTable GetSurveyList(Guid checkerId, Guid periodId)
        {
            return SurveyEmployeeDB.GetAssignerSurveys(periodId);
        }

        /// <summary>
        /// 评价方案中由被评人指定评价者的调查（ID、Sequence、QuestionaryID、Weight、…，及评价关系名称 Description、
        /// Description_CHT、Description_EN），按序号。
        /// </summary>
        public static DataTable GetSurveyListByGroupID(Guid groupId)
        {
            return SurveyEmployeeDB.GetAssignerSurveysOfGroup(groupId);
        }

        /// <summary>
        /// 发放问卷：为考核对象 employee（员工 ID）在周期中建立被调查记录（AP_Survey_EmpMain，已有则不重建），
        /// 按其评价方案（分配的，否则方案的默认评价方案）中由被评人指定评价者的调查，为每位指定评价者建立待评记录。
        /// connectionString、machineName 为发送消息所用，这里不发消息。
        /// </summary>
        public static void DistributeQuestionary(Guid periodId, Guid solutionId, string connectionString, string machineName, string employee)
        {
            Guid employeeId = new Guid(employee);
            Guid groupId = SurveyGroupEmployeeDB.GetGroupOfEmployee(solutionId, employeeId);
            if (groupId == Guid.Empty)
            {
                return;
            }
            Guid mainId = SurveyEmployeeDB.GetMainId(periodId, employeeId);
            if (mainId == Guid.Empty)
            {
                mainId = SurveyEmployeeDB.CreateMain(periodId, employeeId, (int)ExamTypeEnum.PersonExam);
            }
            foreach (DataRow row in SurveyDB.GetByGroup(groupId).Rows)
            {
                Survey survey = GetSurvey(DbUtils.GetGuidValue(row["ID"]));
                if (!survey.IsAssigner)
                {
                    continue;
                }
                Guid detailId = SurveyEmployeeDB.GetDetailId(mainId, survey.Id);
                if (detailId == Guid.Empty)
                {
                    detailId = SurveyEmployeeDB.CreateDetail(mainId, survey.Id, AssignerCheckType);
                }
                foreach (DataRow assigner in SurveyDB.GetAssigners(survey.Id).Rows)
                {
                    Guid checkerId = DbUtils.GetGuidValue(assigner["EmpID"]);
                    if (checkerId != employeeId && SurveyEmployeeDB.GetCheckMainId(detailId, checkerId) == Guid.Empty)
                    {
                        SurveyEmployeeDB.CreateCheckMain(detailId, checkerId);
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// 考核对象与评价方案的对应（AP_SurveyGroupEmployee）。
    /// </summary>
    public partial class SurveyGroupEmployee
    {
        /// <summary>
        /// 把考核对象（员工或组织单元，按 examType）分到评价方案。
        /// </summary>
        public static void AddSurveyGroupEmployee(Guid groupId, Guid employeeId, int examType)
        {
            SurveyGroupEmployeeDB.Add(groupId, employeeId, examType);
        }

        public static void DelSurveyGroupEmployee(Guid groupId, Guid employeeId)
        {
            SurveyGroupEmployeeDB.Remove(groupId, employeeId);
        }

        /// <summary>
        /// 分到评价方案的员工（Id、Name、PositionName、UnitName），姓名含 keyword 的（keyword 为空不筛）。
        /// </summary>
        public static DataTable GetEmployeeBySolutionSurveyGroup(Guid groupId, string keyword)
        {
            return SurveyGroupEmployeeDB.GetMembers(groupId, keyword, false);
        }

        /// <summary>
        /// 分到评价方案的组织单元（Id、Name），名称含 keyword 的。
        /// </summary>
        public static DataTable GetUnitBySolutionSurveyGroup(Guid groupId, string keyword)
        {
            return SurveyGroupEmployeeDB.GetMembers(groupId, keyword, true);
        }

        /// <summary>
        /// 方案中作为考核对象的组织单元（UnitID、FullName）。
        /// </summary>
        public static DataTable GetUnitSolutionPerformersList(Guid solutionId)
        {
            return SurveyGroupEmployeeDB.GetPerformerUnits(solutionId);
        }

        /// <summary>
        /// 方案的考核对象员工（按员工或其主职位列为考核对象的）：First（员工 ID）、EName、PName（主职位）、UName（单元）。
        /// </summary>
        public static DataTable GetEmployeeBySolutionId(Guid solutionId)
        {
            return SurveyGroupEmployeeDB.GetPerformerEmployees(solutionId);
        }

        /// <summary>
        /// 职位树上职位 positionId 下的员工（EM_ID、Name）：以该职位为主职位的在职员工，除去方案的不参评人员。
        /// </summary>
        public static DataTable GetEmployeeByTree(Guid solutionId, Guid positionId)
        {
            return SurveyGroupEmployeeDB.GetEmployeesOfPosition(solutionId, positionId);
        }

        /// <summary>
        /// 员工是否已分到方案的某个评价方案。
        /// </summary>
        public static bool IsExistEmployeeInSotutionSurveyGroup(Guid solutionId, Guid employeeId)
        {
            return SurveyGroupEmployeeDB.GetAssignedGroup(solutionId, employeeId) != Guid.Empty;
        }
    }

    public partial class Solution
    {
        /// <summary>
        /// 在方案下新建评价方案（defaultFlag 1 为默认）。
        /// </summary>
        public SurveyGroup CreateSurveyGroup(string name, int defaultFlag)
        {
            return SurveyGroup.Create(Id, name, defaultFlag);
        }

        /// <summary>
        /// 改评价方案的名称和默认标记。
        /// </summary>
        public SurveyGroup ModifySurveyGroup(Guid groupId, string name, int defaultFlag)
        {
            SurveyGroupDB.Modify(groupId, name, defaultFlag);
            return SurveyGroup.GetSurveyGroup(groupId);
        }

        /// <summary>
        /// 删除评价方案，连同其调查、指定评价者和考核对象分配。
        /// </summary>
        public static void DeleteSurveyGroup(Guid groupId)
        {
            SurveyGroupDB.Drop(groupId);
        }

        public bool IsExistSurveyGroupName(string name)
        {
            return SurveyGroupDB.Instance.Exist(new string[] { "SolutionID", "Name" }, new object[] { Id, name });
        }

        public bool IsExistDefaultSurveyGroup()
        {
            return SurveyGroupDB.Instance.Exist(new string[] { "SolutionID", "DefaultFlag" }, new object[] { Id, 1 });
        }
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 评价者类别（AP_SurveyType）：1 直接上级、2 同级、3 直接下级、4 指定人、5 间接上级、6 所有下级、7 部门负责人；
    /// 指定人下分 9～18（FParentID 4），FSequence 为评价方案中对应调查的序号。FPeriodID 为空的是当前的类别，
    /// 周期结束时留存的历史类别带周期 ID。
    /// </summary>
    public partial class SurveyType
    {
        /// <summary>
        /// 当前的评价者类别（ID、FParentID、Description、Description_CHT、Description_EN、FSequence），按 ID。
        /// </summary>
        public static DataTable GetCurrentSurveyType()
        {
            return SurveyTypeDB.GetByPeriod(Guid.Empty);
        }

        /// <summary>
        /// 周期留存的评价者类别；没有留存时为当前的类别。
        /// </summary>
        public static DataTable GetHistorySurveyTypeByPeriodID(Guid periodId)
        {
            DataTable table = SurveyTypeDB.GetByPeriod(periodId);
            return table.Rows.Count > 0 ? table : GetCurrentSurveyType();
        }

        /// <summary>
        /// 周期的评价者类别（同 GetHistorySurveyTypeByPeriodID：周期留存的，没有时为当前的）。
        /// </summary>
        public static DataTable GetSurveyTypeByPeriodID(Guid periodId)
        {
            return GetHistorySurveyTypeByPeriodID(periodId);
        }

        /// <summary>
        /// 指定人的子类别对应的调查序号；其他类别为 -1。
        /// </summary>
        internal static int GetAssignerSequence(int surveyTypeId)
        {
            foreach (DataRow row in GetCurrentSurveyType().Rows)
            {
                if (DbUtils.GetInt32Value(row["ID"], 0) == surveyTypeId && DbUtils.GetInt32Value(row["FParentID"], 0) == Survey.AssignerCheckType)
                {
                    return DbUtils.GetInt32Value(row["FSequence"], -1);
                }
            }
            return -1;
        }
    }
}
