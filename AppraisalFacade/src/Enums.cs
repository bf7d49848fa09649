using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    // 绩效考核的枚举：值取自页面的用法（同义的成员取同一个值）。

    /// <summary>
    /// 考核对象类型：0 员工（单个考核对象），1 组织单元，2 职位（页面以 ExamType "0"/"1"/"2" 判别）；3 多个考核对象。
    /// </summary>
    public enum ExamTypeEnum
    {
        /// <summary>员工考核</summary>
        PersonExam = 0,
        Emp = 0,
        EMP = 0,
        Employee = 0,
        EmpExam = 0,
        EmployeeExam = 0,
        Individual = 0,
        Personal = 0,
        PersonAPExamType = 0,
        PersonMethod = 0,
        EXAMTYPEAPPRASIEE = 0,
        empType = 0,
        Normal = 0,
        SinglePerformer = 0,
        Monomer = 0,
        /// <summary>组织考核</summary>
        OrgExam = 1,
        OrgUnit = 1,
        DEP = 1,
        OE = 1,
        OrgAPExamType = 1,
        EXAMTYPEORG = 1,
        UnitMethod = 1,
        UnitPrincipal = 1,
        unitType = 1,
        /// <summary>多个考核对象</summary>
        Performers = 3,
        /// <summary>指标考核</summary>
        KPIExam = 4,
        /// <summary>按权重考核</summary>
        Weight = 5
    }

    /// <summary>
    /// 考核级别（页面以 (int)ExamType.X 与请求参数 ExamType 比较）：0 员工，1 组织单元，2 职位，值同 ExamTypeEnum。
    /// </summary>
    public enum ExamType
    {
        Employee = 0,
        Organization = 1,
        ET_POSITION = 2
    }

    /// <summary>
    /// 目标权重方式：按百分比权重（目标得分 = 分数 × 权重 / 100）或按分值（目标权重即满分，得分直接累加）。
    /// </summary>
    public enum ObjectiveWeightEnum
    {
        /// <summary>按权重（百分比）</summary>
        Weight = 0,
        Percent = 0,
        Percentage = 0,
        ByWeight = 0,
        WeightSum = 0,
        IsPercent = 0,
        WeightValue = 0,
        /// <summary>按分值</summary>
        Score = 1,
        MaxScore = 1,
        Scores = 1,
        ByScore = 1,
        ObjectiveScore = 1,
        /// <summary>不设权重</summary>
        Forbid = 2,
        NO = 2,
        /// <summary>自由设定</summary>
        Free = 3,
        PreSet = 3,
        yysz = 3
    }

    /// <summary>
    /// 得分是否允许超出目标分值。
    /// </summary>
    public enum ScoreOverrunEnum
    {
        /// <summary>不允许超出</summary>
        NO = 0,
        NoOverrun = 0,
        NotOverrun = 0,
        NotBeyond = 0,
        /// <summary>允许超出</summary>
        YES = 1,
        Overrun = 1
    }

    /// <summary>
    /// 考核周期状态（AP_Periods.Status；2 为已启动）。
    /// </summary>
    public enum PeriodStatus
    {
        /// <summary>未激活</summary>
        Inactive = 0,
        Draft = 0,
        Initialized = 0,
        Notstarted = 0,
        UNSENDDOWN = 0,
        /// <summary>已就绪（目标已下达）</summary>
        Ready = 1,
        Active = 1,
        Actived = 1,
        Valid = 1,
        Open = 1,
        Assigned = 1,
        SENDDOWN = 1,
        /// <summary>已启动，考核中</summary>
        Started = 2,
        Starting = 2,
        Executing = 2,
        Performing = 2,
        OnGoing = 2,
        Current = 2,
        Examing = 2,
        Dispartching = 2,
        Summary = 2,
        Status_IndividualSummary = 2,
        /// <summary>已结束</summary>
        Completed = 3,
        Finished = 3,
        FINISH = 3,
        End = 3,
        Status_End = 3,
        Over = 3,
        Stopped = 3,
        ApprisalEnd = 3,
        Close = 3,
        Closed = 3,
        Closing = 3,
        已关闭 = 3,
        HasExamed = 3,
        BeenFeedBack = 3,
        IsAppealing = 3,
        /// <summary>已归档</summary>
        Archived = 4,
        Archive = 4,
        Filed = 4,
        History = 4,
        Historical = 4
    }

    /// <summary>
    /// 考核方案状态。
    /// </summary>
    public enum SolutionStatus
    {
        /// <summary>未使用</summary>
        UnUsed = 0,
        /// <summary>使用中</summary>
        InUse = 1,
        USED = 1,
        Actived = 1,
        Assigned = 1,
        Executing = 1,
        使用中 = 1,
        /// <summary>已关闭</summary>
        Closed = 2,
        Stopped = 2,
        已关闭 = 2
    }

    /// <summary>
    /// 考核方式。
    /// </summary>
    public enum AppraiseMethod
    {
        /// <summary>目标（指标）考核</summary>
        Objective = 0,
        KPI = 0,
        /// <summary>调查（行为）考核</summary>
        Survey = 1,
        Behavior = 1,
        /// <summary>目标加调查</summary>
        ObjectiveAndSurvey = 2,
        KPIAndSurvey = 2,
        Both = 2,
        Added = 2,
        Addup = 2,
        KPIPlusG360 = 2,
        KPIPlusCompetency = 2,
        ComprehensiveEvaluation = 2,
        /// <summary>上级评价</summary>
        byManagerSelf = 3,
        /// <summary>上级与他人评价</summary>
        byManagerAndOther = 4,
        /// <summary>他人与自评</summary>
        byOtherSelf = 5
    }

    /// <summary>
    /// 目标制定方式。
    /// </summary>
    public enum ObjectiveCreateMode
    {
        /// <summary>自由制定</summary>
        Free = 0,
        Other = 0,
        /// <summary>本人制定</summary>
        Self = 1,
        SelfEstablished = 1,
        /// <summary>上级制定</summary>
        OnlySuperior = 2,
        OnlyCreateBySuperior = 2,
        Appointed = 2,
        Principal = 2,
        MOS = 2,
        /// <summary>共同制定</summary>
        CreateTogether = 3,
        CoverMode = 3
    }

    /// <summary>
    /// 指标类别与下达方式（Solution.KPICategoryAndSendType）。
    /// </summary>
    public enum TypeAndSendEnum
    {
        /// <summary>不分类，默认下达</summary>
        NoSend = 0,
        NoKPICategoryTypeAndDefaultSend = 0,
        KPICategoryAndSend_0 = 0,
        NoSendDown = 0,
        IsUseSendDownNo = 0,
        NotedDirectly = 0,
        NoFileDirect = 0,
        Free = 0,
        /// <summary>分类下达</summary>
        TypeAndSend = 1,
        KPICategoryAndSend_1 = 1,
        KPICategoryAndSendType = 1,
        ObjectiveTypeAndSend = 1,
        SubjectiveTypeAndSend = 1,
        TypeAndDirect = 1,
        TypeAndDecompose = 1,
        TypeAndPeriodSend = 1,
        TypeWithPeriodControl = 1,
        TypeWithPeriodSend = 1,
        OneCategory = 1,
        IsUseSendDownYes = 1,
        FormSendUnderYes = 1,
        FileToDirect = 1,
        DirectSend = 1,
        OnlySend = 1,
        UnifiedSend = 1,
        UnifiedSendByCategory = 1,
        UnifiedSendControlled = 1,
        /// <summary>分组（维度）下达</summary>
        BlockSend = 2,
        KPICategoryAndSend_2 = 2,
        Group = 2,
        GroupSend = 2,
        UnifiedSendByGroup = 2,
        CategoryAndSendForCompetence = 2,
        TwoCategoryTwoWay = 2,
        LowerLevelSelect = 2,
        /// <summary>批量考核</summary>
        BatchSend = 3,
        BatchAccessment = 3,
        /// <summary>公式计算</summary>
        TypeAndNotSend = 4,
        NoSendOrFormulaCalculate = 4,
        AggregateAndFormulaCalculate = 4,
        SendAndFormulaCalculate = 4,
        SendAndAggregate = 4,
        zjlr = 4,
        pcl = 4,
        /// <summary>能力考核</summary>
        Competency = 5,
        CompetencyDirectly = 5,
        OnlyCompetency = 5,
        OnlySurvey = 5,
        AbilityAppraisalJustScoreToMailBox = 5
    }

    /// <summary>
    /// 评分方式：分数或等级。
    /// </summary>
    public enum LevelScoreTypeEnum
    {
        /// <summary>分数</summary>
        Score = 0,
        ScoreSect = 0,
        FromTo = 0,
        /// <summary>等级</summary>
        LevelScore = 1,
        /// <summary>批量评估表的框架页以 TextInput 为等级评分（其父页 BatchAppraise 以 groupAppraise，两处都设 inputtype 1，推断）</summary>
        TextInput = 1,
        LevelAndScore = 1,
        LevelSet = 1,
        Group = 1,
        groupAppraise = 1
    }

    /// <summary>
    /// 考核等级录入方式。
    /// </summary>
    public enum AppraiseLevelInputModeEnum
    {
        /// <summary>系统计算</summary>
        System = 0,
        Script = 0,
        Appraise = 0,
        /// <summary>手工录入</summary>
        Input = 1,
        HandInput = 1,
        InputedByUser = 1,
        manual = 1,
        TextInput = 1,
        Direct = 1,
        /// <summary>选择</summary>
        Select = 2,
        Choose = 2,
        ComboBox = 2,
        OptionSelect = 2,
        SelectInput = 2,
        选择指定BO = 2
    }

    /// <summary>
    /// 考核等级确认方式。
    /// </summary>
    public enum AppraiseLevelConfirmModeEnum
    {
        /// <summary>系统确认</summary>
        Computer = 0,
        Forbid = 0,
        /// <summary>本人确认</summary>
        Self = 1,
        /// <summary>部门负责人确认</summary>
        Departmentheads = 2,
        下级上传 = 2
    }

    /// <summary>
    /// 目标考核活动实例状态（AP_Objective_Activities.Status）。
    /// </summary>
    public enum ObjectiveActivityType
    {
        /// <summary>进行中</summary>
        Draft = 0,
        Running = 0,
        Doing = 0,
        Evaluate = 0,
        Reopened = 0,
        /// <summary>已提交</summary>
        Submitted = 1,
        /// <summary>批量评估表（BatchAppraiseIFrame）以 Start 为该人已交出的节点：只读，显示“已提交”（推断）</summary>
        Start = 1,
        Occured = 1,
        同意 = 1,
        /// <summary>已打回</summary>
        Reject = 2,
        CancelSubmit = 2,
        CancelApprove = 2,
        不同意 = 2,
        /// <summary>已完成</summary>
        Completed = 3,
        End = 3,
        /// <summary>被打回未处理：流程打回到的评分节点（AppraiseProcessService 设 Opened，批量评估表对 None 显示“被打回未处理”）（推断）</summary>
        None = 4,
        Opened = 4
    }

    /// <summary>
    /// 考核方案的流程控制方式。
    /// </summary>
    public enum WorkflowControlEnum
    {
        /// <summary>流程控制</summary>
        Process = 0,
        FixedWorkFlow = 0,
        WorkflowAndFormula = 0,
        WorkflowAndNotFormula = 0,
        /// <summary>不走流程</summary>
        IsNotWorkflow = 1,
        WorkflowAddResult = 1,
        NotWorkflowAndFormula = 1,
        KPIAndFormulaCalculateNoWF = 1,
        CloseControl = 1,
        /// <summary>目标控制</summary>
        Objective = 2,
        All = 2
    }

    /// <summary>
    /// 调查问卷发送方式。
    /// </summary>
    public enum SendSurveyModeEnum
    {
        /// <summary>不发送</summary>
        UnSend = 0,
        NotAutoSend = 0,
        /// <summary>自动发送</summary>
        AutoSend = 1,
        jobImmediateSummaryAfter = 1,
        /// <summary>随总结发送</summary>
        SendWithSummarys = 2,
        summaryInform = 2,
        /// <summary>随计划发送</summary>
        SendWithPlanAndNoSummarys = 3,
        approvalAfterwardInform = 3
    }

    /// <summary>
    /// 考核周期的目标下达状态（页面以 0 未下达、1 已下达判别）。
    /// </summary>
    public enum PeriodSendDownType
    {
        /// <summary>未下达</summary>
        UnSendDown = 0,
        NoSendDown = 0,
        None = 0,
        /// <summary>已下达（个人）</summary>
        Sended = 1,
        Personal = 1,
        /// <summary>已下达（组织）</summary>
        ORG = 2
    }

    /// <summary>
    /// 考核周期启动方式。
    /// </summary>
    public enum PeriodStartMode
    {
        /// <summary>手工（提前）启动</summary>
        ahead = 0,
        Manual = 0,
        /// <summary>定时启动</summary>
        Scheduled = 1
    }

    /// <summary>
    /// 修订考核总分的方式（SolutionModify：不限、指定范围 EditMin..EditMax、按比例 EditRange）。
    /// </summary>
    public enum EditPeriodScoreType
    {
        /// <summary>禁止修订</summary>
        DENY = 0,
        /// <summary>不限（允许负分）</summary>
        ALL = 1,
        Free = 1,
        /// <summary>指定范围（EditMin..EditMax）</summary>
        VALIDRANGE = 2,
        Range = 2,
        /// <summary>总分上下一定比例（EditRange）</summary>
        Rate = 3
    }

    /// <summary>
    /// 周期总结、确认等配置信息类型（PeriodSummary.Type）。
    /// </summary>
    public enum ConfigInfoType
    {
        /// <summary>总结</summary>
        SummaryType = 0,
        PeriodSummary = 0,
        PageSummary = 0,
        ObjSummary = 0,
        /// <summary>查看确认</summary>
        ViewType = 1,
        PeriodViewConfirm = 1,
        ObjConfirm = 1
    }

    /// <summary>
    /// 考核表配置项类型（评估表方案项目类型的编码 FCode；数值如 ObjectiveAppraisalCustomFormPreview 与 AppraisalEvaluate
    /// 的 fcode 过滤所写：0 内容块，1 个人信息，2 考核内容，3 考核等级，4 考评说明，5 显示方式）。
    /// </summary>
    public enum ConfigItemType
    {
        /// <summary>个人信息</summary>
        GRXX = 1, // 推断
        /// <summary>考核内容</summary>
        KHNR = 2, // 推断
        /// <summary>考评说明</summary>
        KPSM = 4, // 推断
        /// <summary>显示方式</summary>
        XSFS = 5,
        /// <summary>查询参照值（考核等级）</summary>
        CXCFZ = 3, // 推断
        /// <summary>自定义考核表（内容块）</summary>
        KHZDYKHB = 0 // 推断
    }

    /// <summary>
    /// 调查问卷是否必须评分。
    /// </summary>
    public enum SurveyMustMarkMode
    {
        /// <summary>可不评分</summary>
        Default = 0,
        /// <summary>必须评分</summary>
        MustMark = 1
    }

    /// <summary>
    /// 调查问卷是否自评。
    /// </summary>
    public enum SurveySelfMarkMode
    {
        /// <summary>不自评</summary>
        Reject = 0,
        /// <summary>自评</summary>
        Receive = 1
    }

    /// <summary>
    /// 目标操作人类型。
    /// </summary>
    public enum ObjectiveOperatorType
    {
        /// <summary>其他</summary>
        Other = 0,
        /// <summary>考核对象的负责人（直接上级）</summary>
        Principal = 1, // 推断
        /// <summary>方案指定的目标下达人</summary>
        Sender = 2 // 推断
    }

    /// <summary>
    /// 周期指标类别状态。
    /// </summary>
    public enum PeriodKPICategoryStatus
    {
        /// <summary>未使用</summary>
        NoUsed = 0,
        /// <summary>已下达</summary>
        Sended = 1
    }

    /// <summary>
    /// 默认标志。
    /// </summary>
    public enum DefaultFlagEnum
    {
        /// <summary>默认分组</summary>
        DefaultGroup = 1
    }

    /// <summary>
    /// 考核结果审核状态。
    /// </summary>
    public enum AppraisalStatus
    {
        /// <summary>已审核</summary>
        AlreadyAudited = 1
    }

    /// <summary>
    /// 目标下达方式。
    /// </summary>
    public enum SendDownTypeEnum
    {
        /// <summary>分散下达</summary>
        Scatteredly = 0
    }

    /// <summary>
    /// 目标类型。
    /// </summary>
    public enum ObjectiveTypeEnum
    {
        /// <summary>管理类</summary>
        Managerial = 1
    }

    /// <summary>
    /// 目标创建人类型。
    /// </summary>
    public enum ObjectiveCreatorType
    {
        /// <summary>管理员</summary>
        Admin = 0,
        /// <summary>考核对象本人、负责人或指定下达人</summary>
        Manager = 1 // 推断
    }

    /// <summary>
    /// 等级列类型。
    /// </summary>
    public enum LevelColType
    {
        /// <summary>考核结果</summary>
        AppResult = 0
    }

    /// <summary>
    /// 评价项类型。
    /// </summary>
    public enum EvaluateItemType
    {
        /// <summary>指标分数</summary>
        IdcExHashScore = 0
    }

    /// <summary>
    /// 考核表内容块类型（同 ConfigItemType 的编码）。
    /// </summary>
    public enum AppraiseContentType
    {
        /// <summary>普通项（个人信息）</summary>
        NormalItem = 1, // 推断
        /// <summary>内容块</summary>
        ContentBlock = 0, // 推断
        /// <summary>考核表</summary>
        AppraiseForm = 2,
        /// <summary>考核指引</summary>
        AppraiseGuide = 4, // 推断
        /// <summary>考核等级</summary>
        AppraiseLevel = 3, // 推断
        /// <summary>显示方式</summary>
        ShowStyle = 5
    }

    /// <summary>
    /// 配置项适用范围。
    /// </summary>
    public enum APConfigureItemScope
    {
        /// <summary>目标（考核内容的项目类型编码，同 ConfigItemType.KHNR）</summary>
        Objective = 2 // 推断
    }

    /// <summary>
    /// 业务类型是否受保护。
    /// </summary>
    public enum EnumBusiTypeIsProtect
    {
        /// <summary>不受保护</summary>
        UNPROTECT = 0,
        /// <summary>受保护</summary>
        ISPROTECT = 1
    }

    /// <summary>
    /// 汇总方案状态。
    /// </summary>
    public enum CollectSolutionStatus
    {
        /// <summary>未计算（新建）</summary>
        NotCalculated = 0,
        /// <summary>已计算</summary>
        Calculated = 1
    }

    /// <summary>
    /// 上一周期的取法（MyPlanPeriod.GetLastPeriod 的参数，页面以整数传入）。
    /// </summary>
    public enum LastPeriodEnum
    {
    }

    /// <summary>
    /// 等级方案的使用类型（LevelScoreGroup.IsExistRefSolution 的参数，页面以整数传入）。
    /// </summary>
    public enum LevelTypeEnum
    {
    }

    /// <summary>
    /// 考核方案的提交方式（页面以整数读出 Solution.SubmitMode）。
    /// </summary>
    public enum SubmitMode
    {
    }
}

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Enums
{
    /// <summary>
    /// 目标考核流程实例状态（AP_Objective_ProcInsts.Status）；提交标志 flag：0 打回，1 提交。
    /// </summary>
    public enum ObjectiveProcInstsType
    {
        /// <summary>打回（提交标志 flag 0）</summary>
        BACK = 0,
        /// <summary>提交（提交标志 flag 1）</summary>
        OK = 1,
        /// <summary>进行中</summary>
        Doing = 2,
        进行中 = 2,
        Objective = 2,
        /// <summary>已完成</summary>
        Completed = 3,
        录入绩效结果 = 3,
        FORMERLYOK = 3,
        /// <summary>未完成</summary>
        Uncompleted = 4,
        /// <summary>未启动</summary>
        未启动 = 5
    }
}
