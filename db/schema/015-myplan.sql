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
