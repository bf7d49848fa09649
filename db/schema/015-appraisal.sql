-- Tables of the appraisal facade (AppraisalFacade/, assembly Kingdee.ERP.HRMS.BusinessFacade.Appraisal),
-- from the columns the facade reads and writes and the SQL the appraisal pages give
-- (AP_Periods.operate_to and FGatherPeriodID, AP_Objective.FParentID, AP_Objective_ProcInsts.EmpID,
-- AP_Objective_Activities.ProcInstID and Nodeid, AP_Gather.PeriodID and EmpID).
-- T-SQL types: uniqueidentifier = uuid, datetime = timestamp, bit = boolean, nvarchar = varchar.
-- EntityDB.Save writes every column, so an unset value arrives as NULL; the facade reads NULL as
-- the default written here.

-- Appraisal schemes (Solution).
create table AP_Solutions (
  ID uuid primary key,
  Name varchar(100) not null,
  Description varchar(500),
  Sequence int default 0,
  Status int default 0,
  AppraiseMethod int default 0,
  ExamType int default 0,
  ObjectiveWeightType int default 0,
  ScoreOverrun int default 0,
  WeightOver int default 0,
  MiniScore numeric(18, 4) default 0,
  MaxScore numeric(18, 4) default 100,
  -- Shares of the objective and survey parts in the total (0.6 = 60 %).
  ObjectiveWeight numeric(18, 4) default 1,
  SurveyWeight numeric(18, 4) default 0,
  ValidFrom timestamp,
  ValidTo timestamp,
  IsUseEssentiality boolean default false,
  EssentialityGroupId uuid,
  KPICategoryAndSendType int default 0,
  LevelScoreType int default 0,
  LevelScoreGroupId uuid,
  WorkflowControlType int default 0,
  SubmitMode int default 0,
  -- Revising the gathered total (EditPeriodScoreType: 0 deny, 1 free, 2 EditMin..EditMax, 3 EditRange).
  IsEditTotalScore boolean default false,
  EditTotalScoreType int default 0,
  EditMin numeric(18, 4) default 0,
  EditMax numeric(18, 4) default 0,
  EditRange numeric(18, 4) default 0,
  AppraiseLevelInputMode int default 0,
  AppraiseLevelConfirmMode int default 0,
  AppraiseLevelGroupId uuid
);

-- Appraisal periods of a scheme (Period).
create table AP_Periods (
  ID uuid primary key,
  SolutionID uuid not null references AP_Solutions (ID),
  Name varchar(100),
  Description varchar(500),
  Sequence int default 0,
  ValidFrom timestamp,
  ValidTo timestamp,
  operate_from timestamp,
  operate_to timestamp,
  -- PeriodStatus: 0 inactive, 1 ready, 2 started, 3 completed, 4 archived.
  Status int default 0,
  FGatherPeriodID uuid,
  FTitle varchar(100),
  TaskTitleName varchar(100),
  ObjectiveFormMode int default 0,
  FIsAllowScore int default 0,
  FConfigureItemSchemeID uuid,
  StartMode int default 0,
  StartTime timestamp,
  SendDownType int default 0
);

-- Objectives of a performer (employee, unit or position) in a period, with their weights (Objective).
create table AP_Objective (
  ID uuid primary key,
  Code varchar(50),
  Content varchar(500),
  Comment varchar(2000),
  Remark varchar(2000),
  Appraiser varchar(255),
  ValidFrom timestamp,
  ValidTo timestamp,
  -- The objective's indicator category (AP_KPICategory), named as the given SQL of 011 F7Search reads it.
  ObjectiveCategoryID uuid,
  Weight numeric(18, 4) default 0,
  CreatorID uuid,
  PerformerID uuid not null,
  IsSendDown boolean default false,
  PeriodID uuid not null references AP_Periods (ID),
  SendDownPerformerID uuid,
  DutyID uuid,
  KPIID uuid,
  CompetencyID uuid,
  EBBSObjectiveID uuid,
  -- Whether the objective has been appraised, named as the pages' given SQL reads it (AP_Objective.IsAppraisal).
  IsAppraisal boolean default false,
  ExamType int default 0,
  RefObjID uuid,
  FParentID uuid,
  FLevel int default 1,
  FormulaID uuid
);
create index IX_AP_Objective_Performer on AP_Objective (PerformerID, PeriodID);

-- One objective appraisal (process instance) per performer and period (ObjectiveProcInsts).
create table AP_Objective_ProcInsts (
  ID uuid primary key,
  EmpID uuid not null,
  PeriodID uuid not null references AP_Periods (ID),
  Status int default 0,
  Score numeric(18, 4) default 0,
  ExamType int default 0,
  WfProcInstID uuid,
  unique (EmpID, PeriodID)
);

-- The scoring steps of an objective appraisal; Nodeid is the workflow activity instance (ObjectiveActivityInsts).
create table AP_Objective_Activities (
  ID uuid primary key,
  ProcInstID uuid not null references AP_Objective_ProcInsts (ID),
  Nodeid uuid not null,
  ActorID uuid,
  Status int default 0,
  -- Step weight, 10 = the whole.
  ActivityWeight numeric(18, 4) default 10,
  Score numeric(18, 4),
  Comment varchar(2000),
  Feedback varchar(2000),
  IsBatch boolean default false,
  LocationIndex int default 0
);

-- What a scoring step gives each objective (ObjectiveDetailData).
create table AP_Objective_DetailData (
  ID uuid primary key,
  ActivityInstID uuid not null references AP_Objective_Activities (ID),
  ObjectiveID uuid not null,
  Remark varchar(2000),
  Point numeric(18, 4),
  LevelScore numeric(18, 4),
  NodeConfigID uuid,
  KPICategoryID uuid,
  FormulaID uuid
);

-- The gathered result of a performer in a period (AppraiseGather):
-- TotalScore = ObjectiveWeight * ObjectiveScore + SurveyWeight * SurveyScore.
create table AP_Gather (
  ID uuid primary key,
  PeriodID uuid not null references AP_Periods (ID),
  EmpID uuid not null,
  ObjectiveWeight numeric(18, 4) not null default 1,
  SurveyWeight numeric(18, 4) not null default 0,
  ObjectiveScore numeric(18, 4) not null default 0,
  SurveyScore numeric(18, 4) not null default 0,
  TotalScore numeric(18, 4) not null default 0,
  AppraiseLevel varchar(50),
  AppraiseLevelId uuid,
  -- Revision of the total (AppraisalResultManage.EditScore) and its audit.
  TotalEditScore numeric(18, 4),
  EditReason varchar(2000),
  EditorID uuid,
  Editor varchar(100),
  EditorPosition varchar(100),
  EditorOrgUnit varchar(255),
  EditDate timestamp,
  IsAuditing int default 0,
  Auditor varchar(100),
  AuditorPosition varchar(100),
  AuditorOrgUnit varchar(255),
  AuditDate timestamp,
  unique (PeriodID, EmpID)
);

-- Gather periods (GatherPeriods) that appraisal periods belong to (AP_Periods.FGatherPeriodID),
-- and the time spans they are measured in.
create table AP_GatherPeriodTimeSpan (
  FID uuid primary key,
  FIndex int default 0,
  FName varchar(50) not null,
  FName_CHT varchar(50),
  FName_EN varchar(50)
);
insert into AP_GatherPeriodTimeSpan (FID, FIndex, FName, FName_CHT, FName_EN) values
  ('3F1C2A10-5E2B-4C1D-9A11-000000000001', 1, '月度', '月度', 'Month'),
  ('3F1C2A10-5E2B-4C1D-9A11-000000000002', 2, '季度', '季度', 'Quarter'),
  ('3F1C2A10-5E2B-4C1D-9A11-000000000003', 3, '半年度', '半年度', 'Half year'),
  ('3F1C2A10-5E2B-4C1D-9A11-000000000004', 4, '年度', '年度', 'Year');
create table AP_GatherPeriods (
  FID uuid primary key,
  FCode varchar(50),
  FName varchar(100) not null,
  FDescription varchar(500),
  FStartDate timestamp,
  FEndDate timestamp,
  FTimeSpan uuid
);

-- Evaluation groups of a period (PeriodKPICategoryGroup; DefaultFlag 1 = the period's default group)
-- and their members (GroupPerformer; FObjectType 0 employee, 2 unit).
create table AP_PeriodKPICategoryGroup (
  ID uuid primary key,
  PeriodId uuid not null references AP_Periods (ID),
  Name varchar(100) not null,
  DefaultFlag int default 0,
  Remark varchar(500)
);
create table AP_GroupPerformer (
  FId uuid primary key,
  FGroupID uuid not null references AP_PeriodKPICategoryGroup (ID),
  FPerformerID uuid not null,
  FObjectType int default 0
);

-- Process-management (my plan) intervals and periods (MyPlan.MyPlanPeriod). FIntervalType:
-- 0 week (Monday to Sunday), 1 half month, 2 month, 3 quarter, 4 half year, 5 year. The week
-- interval is the one MyPlanView.aspx falls back to (BCDB85DC-B784-409B-998B-FBA8B506F9C2).
create table HM_EM_PlanInterval (
  FID uuid primary key,
  FIntervalType int not null,
  FName varchar(50) not null,
  FName_CHT varchar(50),
  FName_EN varchar(50)
);
insert into HM_EM_PlanInterval (FID, FIntervalType, FName, FName_CHT, FName_EN) values
  ('BCDB85DC-B784-409B-998B-FBA8B506F9C2', 0, '周', '周', 'Week'),
  ('BCDB85DC-B784-409B-998B-FBA8B506F9C3', 1, '半月', '半月', 'Half month'),
  ('BCDB85DC-B784-409B-998B-FBA8B506F9C4', 2, '月', '月', 'Month'),
  ('BCDB85DC-B784-409B-998B-FBA8B506F9C5', 3, '季', '季', 'Quarter'),
  ('BCDB85DC-B784-409B-998B-FBA8B506F9C6', 4, '半年', '半年', 'Half year'),
  ('BCDB85DC-B784-409B-998B-FBA8B506F9C7', 5, '年', '年', 'Year');
create table HM_EM_PlanPeriod (
  FID uuid primary key,
  FCode varchar(50),
  FPlanName varchar(100),
  FSequence int default 0,
  FStartTime timestamp not null,
  FEndTime timestamp not null,
  FState int default 0,
  FWeekPlanInterval uuid references HM_EM_PlanInterval (FID),
  FIsWritePlan int default 1
);

-- History records of appraisals (HistoryObjective, HistoryObjectiveActivity): objectives with
-- weights and points, the appraisers with their weights and comments, what each gave each
-- objective, and the gathered result (APD_Gather, updated by ClientGetData.aspx's given SQL).
create table APD_Objective (
  ID uuid primary key,
  EM_ID uuid not null,
  PeriodID uuid not null,
  Code varchar(50),
  Content varchar(500),
  Weight numeric(18, 4) default 0,
  Point numeric(18, 4),
  FormulaID uuid
);
create table APD_ObjectiveActivities (
  ID uuid primary key,
  EM_ID uuid not null,
  PeriodId uuid not null,
  Sequence int default 0,
  ActivityName varchar(100),
  AppraiserName varchar(100),
  AppraiserPosition varchar(100),
  AppraiserWeight numeric(18, 4) default 0,
  Comment varchar(2000)
);
create table APD_ObjectiveDetail (
  ID uuid primary key,
  ActivityID uuid not null references APD_ObjectiveActivities (ID),
  ObjectiveID uuid not null references APD_Objective (ID),
  Point numeric(18, 4),
  LevelScoreID uuid,
  FCompetencyLevelId uuid
);
create table APD_Gather (
  ID uuid primary key,
  EM_ID uuid not null,
  PeriodID uuid not null,
  ObjectiveWeight numeric(18, 4) not null default 1,
  SurveyWeight numeric(18, 4) not null default 0,
  ObjectiveScore numeric(18, 4) not null default 0,
  SurveyScore numeric(18, 4) not null default 0,
  TotalScore numeric(18, 4) not null default 0
);

-- Archived periods with the settings of their scheme (HistoryPeriod; the pages' given SQL reads
-- PeriodID, PeriodName, PeriodFrom, PeriodTo, SolutionID, SolutionName, FGatherPeriodId, ExamType).
create table APD_SolutionPeriod (
  PeriodID uuid primary key,
  PeriodName varchar(100),
  PeriodFrom timestamp,
  PeriodTo timestamp,
  SolutionID uuid,
  SolutionName varchar(100),
  SolutionCreateDate timestamp,
  FGatherPeriodId uuid,
  ExamType int default 0,
  ObjectiveWeightType int default 0,
  ScoreOverrun int default 0,
  IsUseEssentiality boolean default false,
  KPICategoryAndSendType int default 0,
  LevelScoreType int default 0,
  LevelScoreGroupId uuid,
  MiniScore numeric(18, 4) default 0,
  MaxScore numeric(18, 4) default 100,
  SolutionScoreMax numeric(18, 4) default 100,
  ObjectiveFormMode int default 0,
  FConfigureItemSchemeID uuid,
  AppraiseGuide text
);

-- Level groups (LevelScoreGroup: Type = what the group is for, LevelScoreMetric = the top of its
-- scale) and their levels (LevelScore: FValue = the level's score).
create table AP_LevelScoreGroup (
  ID uuid primary key,
  Name varchar(100) not null,
  Code varchar(50),
  IsDefault int default 0,
  LevelScoreMetric numeric(18, 4) default 100,
  Type int default 0
);
create table AP_LevelScore (
  ID uuid primary key,
  GroupId uuid not null references AP_LevelScoreGroup (ID),
  Name varchar(100) not null,
  Code varchar(50),
  FValue numeric(18, 4) default 0,
  Description varchar(500)
);

-- Indicator categories (KPICategory, a tree) and the categories an evaluation group uses with
-- their weights (PeriodKPICategory; Weight -1 = not set, shares the parent category's weight).
create table AP_KPICategory (
  ID uuid primary key,
  Code varchar(50),
  Name varchar(100) not null,
  FullName varchar(500),
  ParentId uuid,
  FLevel int default 1
);
create table AP_PeriodKPICategory (
  ID uuid primary key,
  GroupID uuid not null references AP_PeriodKPICategoryGroup (ID),
  KPICategoryID uuid not null references AP_KPICategory (ID),
  Weight numeric(18, 4) default -1,
  Status int default 0
);

-- Appeals: the appeal process a scheme uses (AppealSolution) and the appeals raised against a
-- period's result (Appeal).
create table AP_AppealSolution (
  FId uuid primary key,
  FSolutionID uuid not null,
  FProcessID uuid
);
create table AP_Appeal (
  FId uuid primary key,
  FAppealID uuid references AP_AppealSolution (FId),
  FPerformerID uuid not null,
  FPeriodID uuid not null,
  FExamType int default 0,
  FSubmiterID uuid,
  FSubmitDate timestamp,
  FEvent varchar(2000),
  FReason varchar(2000),
  FAdvice varchar(2000),
  FIsSubmitProcess boolean default false
);

-- The log of changes to objectives (ObjectiveChangeEventAudit).
create table AP_ObjectiveChangeLog (
  ID uuid primary key,
  ObjectiveID uuid not null,
  PerformerID uuid,
  OperatorID uuid,
  Action varchar(100),
  Content varchar(500),
  LogTime timestamp
);

-- Columns of the scheme that the pages set when they create it (Solution.CreateSolution).
alter table AP_Solutions add column if not exists ObjectiveCreateMode int default 0;
alter table AP_Solutions add column if not exists OrgUnitID uuid;
alter table AP_Solutions add column if not exists FWeekPlanIntervalID uuid;

-- The performers of a scheme (Solution.AddPerformer): position_id holds the employee, position or
-- unit ID, FObjectType its kind (0 employee, 1 position, 2 unit; the pages' SQL joins 2 to ORG_Unit).
create table AP_Solution_Performers (
  id uuid primary key,
  solution_id uuid not null references AP_Solutions (ID),
  position_id uuid not null,
  FObjectType int default 0
);

-- The indicator library (KPI; user fields registered in HRMS_Fields are further columns of AP_KPI),
-- the indicators an evaluation group uses (PeriodKPI; Weight in percent, -1 = not set) and the
-- essentiality levels whose values share out the weights of a category (Essentiality).
create table AP_KPI (
  ID uuid primary key,
  CategoryID uuid,
  Code varchar(50),
  Content varchar(500),
  Standard varchar(2000),
  FParentID uuid,
  FLevel int default 1
);
create table AP_EssentialityGroup (
  ID uuid primary key,
  Name varchar(100) not null,
  Code varchar(50),
  IsDefault int default 0
);
create table AP_Essentiality (
  ID uuid primary key,
  GroupId uuid references AP_EssentialityGroup (ID),
  Name varchar(100) not null,
  Code varchar(50),
  Value int default 0,
  Description varchar(500)
);
create table AP_PeriodKPI (
  ID uuid primary key,
  PeriodKPICategoryID uuid not null references AP_PeriodKPICategory (ID),
  TargetID uuid,
  Flag int default 0,
  Code varchar(200),
  FParentID uuid,
  FLevel int default 1,
  Weight numeric(18, 4) default -1,
  EssentialityID uuid,
  FormulaID uuid
);
alter table AP_Objective add column if not exists EssentialityId uuid;

-- Business types and item types of the actual performance details (BusiType, ItemType); the items
-- (AP_Item: a registered field of AP_ActualDetail in an item type) and the items of a business type
-- (AP_BusiItem), as the report SQL of part 011 joins them.
create table AP_BusiType (
  ID uuid primary key,
  Code varchar(50),
  Name varchar(100) not null,
  Description varchar(500),
  IsForbid int default 0,
  ObjType int default 0
);
create table AP_ItemType (
  ID uuid primary key,
  Code varchar(50),
  Name varchar(100) not null,
  Description varchar(500),
  ParentId uuid
);
create table AP_Item (
  ID uuid primary key,
  ItemTypeID uuid references AP_ItemType (ID),
  FieldID uuid,
  Code varchar(50),
  Name varchar(100)
);
create table AP_BusiItem (
  ID uuid primary key,
  BusiTypeID uuid references AP_BusiType (ID),
  ItemID uuid references AP_Item (ID)
);

-- Questionnaires (Questionary), their questions (AP_Questions.number is the question number, as
-- the report SQL reads it) and each checker's score per question (AP_Survey_Score).
create table AP_Questionary (
  ID uuid primary key,
  Name varchar(100) not null,
  CompanyID uuid,
  PointFrom int default 0,
  PointTo int default 100,
  CreateDate timestamp
);
create table AP_Questions (
  ID uuid primary key,
  QuestionaryId uuid not null references AP_Questionary (ID),
  number int not null,
  Content varchar(2000),
  Description varchar(2000),
  Weight numeric(18, 4) default 0,
  InputType int default 0,
  LevelGroupId uuid,
  LevelScoreId uuid
);

-- Survey methods of a scheme (SurveyGroup), one survey per checker kind (AP_Survey.Sequence; the
-- kinds 3-7 and 12-16 take the checkers the appraised person names, AP_SurveyAssigner), the
-- performers assigned to a method (AP_SurveyGroupEmployee).
create table AP_SurveyGroup (
  ID uuid primary key,
  SolutionID uuid not null references AP_Solutions (ID),
  Name varchar(100) not null,
  DefaultFlag int default 0
);
create table AP_Survey (
  ID uuid primary key,
  GroupID uuid not null references AP_SurveyGroup (ID),
  Sequence int not null,
  QuestionaryID uuid references AP_Questionary (ID),
  -- Share of this survey in the survey score (0.3 = 30 %).
  Weight numeric(18, 4) default 0,
  IsViewSummarize int default 0,
  IsViewPlanProcess int default 0
);
create table AP_SurveyAssigner (
  SurveyID uuid not null references AP_Survey (ID),
  EmpID uuid not null
);
create table AP_SurveyGroupEmployee (
  ID uuid primary key,
  GroupID uuid not null references AP_SurveyGroup (ID),
  EmpID uuid not null,
  ExamType int default 0
);

-- The surveyed performers of a period (SurveyEmployee: AP_Survey_EmpMain), one detail per survey
-- (CheckType 1 superior, 2 peer, 3 subordinate, 4 named, 5 indirect superior, 6 all subordinates,
-- 7 unit superior, as the pages pass them) and one row per checker (Status 0 untreated, 2 in
-- progress, 1 done, as the pages' SQL reads it).
create table AP_Survey_EmpMain (
  ID uuid primary key,
  PeriodID uuid not null references AP_Periods (ID),
  EmpID uuid not null,
  ExamType int default 0,
  TotalScore numeric(18, 4) default 0,
  PatchedType boolean default false
);
create table AP_Survey_EmpDetail (
  ID uuid primary key,
  MainID uuid not null references AP_Survey_EmpMain (ID),
  SurveyID uuid not null references AP_Survey (ID),
  CheckType int not null
);
create table AP_Survey_EmpCheckMain (
  ID uuid primary key,
  EmpDetailID uuid not null references AP_Survey_EmpDetail (ID),
  CheckerID uuid not null,
  Status int default 0,
  Score numeric(18, 4),
  Description varchar(4000)
);
create table AP_Survey_Score (
  CheckMainID uuid not null references AP_Survey_EmpCheckMain (ID),
  QuestionID uuid not null references AP_Questions (ID),
  Score numeric(18, 4) default 0
);

-- Checker kinds (SurveyType): the tabs of ProcessControl_QIndividual_Frame name 1-7; the named
-- checkers are 9-18 under 4 (SurveyTypeModify selects ID > 8 AND ID < 19, the pages "fparentid=4"),
-- matched to the surveys of sequence 3-7 and 12-16 (SurveyGroupCreate) through FSequence, as the
-- report SQL joins AP_SurveyType.FSequence to AP_Survey.Sequence. The sequence of the fixed kinds is
-- not known. Rows with FPeriodID keep a period's kinds.
create table AP_SurveyType (
  ID int not null,
  FParentID int default 0,
  Description varchar(100),
  Description_CHT varchar(100),
  Description_EN varchar(100),
  FSequence int,
  FPeriodID uuid
);
insert into AP_SurveyType (ID, FParentID, Description) values
  (1, 0, '直接上级'), (2, 0, '同级评价'), (3, 0, '直接下级'), (4, 0, '指定人'),
  (5, 0, '间接上级'), (6, 0, '所有下级'), (7, 0, '部门负责人');
insert into AP_SurveyType (ID, FParentID, Description, FSequence) values
  (9, 4, '指定人1', 3), (10, 4, '指定人2', 4), (11, 4, '指定人3', 5), (12, 4, '指定人4', 6), (13, 4, '指定人5', 7),
  (14, 4, '指定人6', 12), (15, 4, '指定人7', 13), (16, 4, '指定人8', 14), (17, 4, '指定人9', 15), (18, 4, '指定人10', 16);

-- Result ranking schemes (SortSolution) of a unit in a gather period.
create table AP_SortSolution (
  FID uuid primary key,
  Code varchar(50),
  ExamType int default 0,
  FOrderBy varchar(200),
  FSortName varchar(200),
  FSortType int default 0,
  FUnitID uuid,
  FPeriodID uuid
);

-- Further scheme and evaluation-group settings the pages read and set.
alter table AP_Solutions add column if not exists FSendSurveyMode int default 0;
alter table AP_Solutions add column if not exists SurveyMustMark int default 0;
alter table AP_Solutions add column if not exists FCustomSequence int default 0;
alter table AP_Solutions add column if not exists SolutionScoreMax numeric(18, 4) default 100;
alter table AP_PeriodKPICategoryGroup add column if not exists SetWeightFlag int default 0;

-- Periods of the actual performance details (ActualPeriod) and the details (AP_ActualDetail, whose
-- value columns are the registered item fields, as the pages' given SQL joins AP_ActualDetail.ID).
create table AP_ActualPeriod (
  ID uuid primary key,
  Name varchar(100) not null,
  ValidFrom timestamp,
  ValidTo timestamp
);
create table AP_ActualDetail (
  ID uuid primary key,
  PeriodID uuid references AP_ActualPeriod (ID),
  EmpID uuid,
  BusiTypeID uuid references AP_BusiType (ID),
  ExamType int default 0
);
alter table AP_KPICategory add column if not exists Description varchar(500);
alter table AP_KPICategory add column if not exists Weight numeric(18, 4) default 0;

-- Personal performance summaries (WorkPlanSummary) of a performer in a gather period; the gathered
-- result points at its summary (AP_Gather.FWorkPlanSummaryID, as the pages' SQL reads it).
create table AP_WorkPlanSummary (
  FID uuid primary key,
  FPerformerID uuid not null,
  FGatherPeriodID uuid,
  FContents text,
  FSaveTime timestamp
);
alter table AP_Gather add column if not exists FWorkPlanSummaryID uuid;

-- The objective categories the given SQL joins (AP_Objective.ObjectiveCategoryID = AP_Objective_Category.ID)
-- are the indicator categories.
create view AP_Objective_Category as select ID, Code, Name, FullName, ParentId, FLevel from AP_KPICategory;

-- Appraisal form schemes (APConfigureItemScheme) that periods use (AP_Periods.FConfigureItemSchemeID).
-- Column names as the scheme list page reads them (FID, FCode, FName, FStatus, FRemark).
create table AP_ConfigureItemScheme (
  FID uuid primary key,
  FCode varchar(50),
  FName varchar(100) not null,
  FRemark varchar(500),
  FVersionNumber varchar(50),
  FDefault int default 0,
  FStatus int default 0
);

-- Recipients of a sender's process records (ProcessManageRecipients).
create table HM_EM_ProcessRecipients (
  FSenderID uuid not null,
  FRecipientID uuid not null,
  primary key (FSenderID, FRecipientID)
);

-- Process-management settings of an employee (ProcessManageExecutor): the interval, who changed it,
-- and who issues the employee's tasks.
create table HM_EM_ProcessManageExecutor (
  FEmployeeID uuid primary key,
  FWeekPlanInterval int default 0,
  FWeekPlanIntervalID uuid,
  FModifyPositionID uuid,
  FModifyDate timestamp,
  FSenderID uuid,
  FGrantPositionID uuid
);

-- Critical incidents that a manager records for his (multi-level) subordinates (CriticalIncident);
-- with the check parameter IsUseCriticalIncidentCheck on, only checked ones (FIsCheck = 1) count.
create table HM_EM_CriticalIncident (
  FID uuid primary key,
  FEmployeeID uuid not null,
  FContent text,
  FTimeGenerated timestamp,
  FCreateDate timestamp,
  FOwnerID uuid,
  FOwnerName varchar(100),
  FType varchar(100),
  FScore varchar(50),
  FIsCheck int default 0,
  FCheckerID uuid,
  FCheckDate timestamp
);

-- The summary sections of an appraisal form scheme (APConfigurePeriodSummary): one XML structure
-- per scheme and type (FType: 0 period summary, 1 view-and-confirm).
create table AP_ConfigurePeriodSummary (
  FID uuid primary key,
  FSchemeID uuid not null references AP_ConfigureItemScheme (FID),
  FType int default 0,
  FPeriodSummaryStruct text
);

-- Week plans (WeekPlan; columns as the process-management pages' SQL reads them): one per executor
-- and week (Monday to Sunday, identified by its Sunday, SundayInWeek).
create table HM_EM_Plan (
  PlanID uuid primary key,
  ExecutorID uuid not null,
  SundayInWeek timestamp not null,
  PlanContent text,
  PlanSelfContent text,
  SelfRemark text,
  SuperiorRemark text,
  Mark numeric(18, 4) default 0
);

-- Gathering schemes (CollectSolution): a scheme of a unit (UnitID) over a gather period
-- (FGatherPeriodId), with the columns the given report and F7 SQL read (ID, Name, ValidFrom,
-- ValidTo, ExamType, UnitID, FGatherPeriodId). Status: 0 not calculated, 1 calculated.
create table AP_CollectSolution (
  ID uuid primary key,
  Code int default 0,
  Name varchar(100) not null,
  ExamType int default 0,
  ValidFrom timestamp,
  ValidTo timestamp,
  UnitID uuid,
  FGatherPeriodId uuid,
  Remark varchar(500),
  Status int default 0
);

-- Employees a scheme leaves out of its appraisal (Solution.ExcludedEmployees), named as the pages'
-- given SQL reads them, and the scheme's date setting of that page (AP_Solutions.RestricTo).
create table AP_Solution_NotIncludeEmpList (
  solution_id uuid not null references AP_Solutions (ID),
  employee_id uuid not null,
  primary key (solution_id, employee_id)
);
alter table AP_Solutions add column if not exists RestricTo timestamp;

-- The people a scheme names for a performer (AP_Solution_Employee, columns as the pages' and 011's
-- given SQL read them: FPerformerID = AP_Solution_Performers.id, EM_ID, FType 0 unit manager,
-- 1 objective sender, 2 level confirmer, as SolutionEmployeeEdit.aspx passes them).
create table AP_Solution_Employee (
  FPerformerID uuid not null references AP_Solution_Performers (id),
  EM_ID uuid not null,
  FType int default 0
);
-- The grade (converted result) of an archived result, as AppraisalReport.UpdateHistoryResult revises it.
alter table APD_Gather add column if not exists AppraiseLevel varchar(50);
-- The appraisal rights the pages ask for by ID (WebUtils.GetPermissionCode): staff appraisal (KP01), unit
-- appraisal (KO01), questionnaires and the appraisal reports, given to the common user's position
-- (zz-login-data.sql) over the company 总公司, so that his pages list the company's solutions and units.
insert into HRMS_Permissions (ID, Name, RightType) values
  ('14F020EE-EE09-4333-81EA-76D3D1507161', '人员考评权限', 1), ('47B90E99-1A51-4541-8F15-779BFB5CF6E1', '组织考评权限', 1),
  ('90D234B9-58D6-4F61-9D9C-B1426DE39258', '问卷', 1), ('3D183818-B506-4B70-B468-344B07E0A730', '考核报表', 1)
  on conflict (ID) do nothing;
insert into HRMS_PositionRight (PositionID, RightID)
  select '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201', ID from HRMS_Permissions where ID in ('14F020EE-EE09-4333-81EA-76D3D1507161',
    '47B90E99-1A51-4541-8F15-779BFB5CF6E1', '90D234B9-58D6-4F61-9D9C-B1426DE39258', '3D183818-B506-4B70-B468-344B07E0A730');
insert into HRMS_PositionRight_Range (PositionID, RightID, Range)
  select PositionID, RightID, '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0101' from HRMS_PositionRight
  where PositionID = '6C1E4A53-0B7E-4C2B-9D37-2B1F8E0A0201' and RightID <> '9550955C-6E7D-47B7-8FBF-EA62570D5A3E';
-- The parts of the appraisal summary (AppraisalSummarySetting.aspx, read by AppraiseSummarize.aspx): basic
-- functions, objective summaries, the general summary and the interview record shown, the appraised person's
-- objective summary left editable after the start (inferred defaults; the settings page changes them).
insert into t_SystemProfile (FCategory, FKey, FValue) values ('HRAppraisal', 'BaseFunction', '1'),
  ('HRAppraisal', 'ObjectiveSummary', '1'), ('HRAppraisal', 'GeneralSummary', '1'), ('HRAppraisal', 'TalkRecord', '1'),
  ('HRAppraisal', 'ForbidEditObjectiveSummary', '0')
  on conflict (FCategory, FKey) do nothing;
