-- Process management (my plan) records (ProcessRecord; columns as the MyPlan pages' SQL reads them:
-- RecordID, ExecutorID, StartTime, StopTime, Mark, MarkType, DeletedFlag). Mark -1 = not scored yet;
-- a deleted record keeps its row with DeletedFlag = 1. MyPeriodID is the HM_EM_PlanPeriod it was
-- written for, SolutionID the executor's appraisal solution when it was created.
create table if not exists HM_EM_ProcessManage (
  RecordID uuid primary key,
  ExecutorID uuid not null,
  CreatorID uuid,
  SolutionID uuid,
  MyPeriodID uuid,
  StartTime timestamp not null,
  StopTime timestamp not null,
  Frequency varchar(20),
  TaskContent text,
  Report text,
  Remark text,
  Mark real default -1,
  MarkType varchar(20) default '100',
  FSelfSign varchar(100),
  FSelfSignDate timestamp,
  FSeniorSign varchar(100),
  FSeniorSignDate timestamp,
  DeletedFlag int default 0
);

-- Plan issuers (MyPlan.PlanIssurerSetting): the issuer may view (FPermission 1) or view and issue (3)
-- the executor's plans.
create table if not exists HM_EM_PlanIssurer (
  FID uuid primary key,
  FIssurerID uuid not null,
  FExecuterID uuid not null,
  FPermission int default 0
);

-- Per employee: 1 = his direct subordinates may view his plans (PlanIssurerSetting.GetViewHighupPermission).
create table if not exists HM_EM_PlanIssurerView (
  FEmployeeID uuid primary key,
  FIsShowSelf int default 0
);

-- Approval processes of an appraisal solution (SolutionProcess, Solution.SetProcess): FProcessType 1 the
-- solution-level process, 2 a position-level one (FPositionID null until it is given to a position).
-- FProcessID is the workflow definition (t_Wf_DefProcess.FProcessID).
create table if not exists AP_SolutionProcess (
  FID uuid primary key,
  FSolutionID uuid not null,
  FProcessID uuid not null,
  FPositionID uuid,
  FProcessType int not null default 2
);

-- Settings of the nodes (activity definitions) of an appraisal process (ActivityAttributes): one row a
-- node and key (PriorActivity, Weight, AllowPoint, AllowRemark, InterviewMan, SetLevelMan).
create table if not exists AP_ActivityAttribute (
  FProcessID uuid not null,
  FActivityID varchar(36) not null,
  FKey varchar(50) not null,
  FValue varchar(255),
  primary key (FActivityID, FKey)
);
