-- Period settings the appraisal pages read and write (helper "period"): the appraisal guide of a
-- period (drabero_AppraiseGuide; APD_SolutionPeriod.AppraiseGuide keeps it for archived periods).
alter table AP_Periods add column if not exists AppraiseGuide text;

-- A performer's filled summaries of a period (PeriodSummary; FType as ConfigInfoType: 0 period
-- summary, 1 view-and-confirm), what was on record about him when a summary was saved
-- (RecordHereInfoOfAPSummary, one per summary: FWorkPlanSummaryId is the ID of a PeriodSummary,
-- WorkPlanSummary or ObjectiveBaseFunction) and his basic functions in a gather period
-- (ObjectiveBaseFunction).
create table if not exists AP_PeriodSummary (
  FID uuid primary key,
  FPerformerID uuid not null,
  FPeriodID uuid not null references AP_Periods (ID),
  FType int default 0,
  FSummary text
);
create table if not exists AP_RecordHereInfoOfAPSummary (
  FID uuid primary key,
  FWorkPlanSummaryId uuid not null,
  FSelfOrgUnitId uuid,
  FSelfOrgUnitName varchar(200),
  FSelfPositionId uuid,
  FSelfPositionName varchar(200),
  FSelfEnterDate timestamp,
  FDirectSuperiorEM_ID varchar(2000),
  FDirectSuperiorName varchar(2000)
);
create table if not exists AP_ObjectiveBaseFunction (
  FID uuid primary key,
  FPerformerID uuid not null,
  FGatherPeriodID uuid not null,
  FContents text,
  FSaveTime timestamp
);

-- The formula that converts the results of an archived period or a gathering scheme into levels
-- (BasePeriod.UpdateFormula / DropFormula, AppraisalReport and CollectResultConvertPage).
create table if not exists AP_PeriodConvertFormula (
  FPeriodID uuid primary key,
  FFormulaID uuid not null
);

-- An appraiser's summaries of a performer's objectives (ObjectiveSummarize), each belonging to one
-- summary sitting of the appraiser (AP_ObjectiveAppraiser, the ObjectiveAppraiser that ClientGetData
-- saves first), and what was on record about the performer then (RecordHereInfoOfObjSummarize, one
-- per gather period, scheme and performer).
create table if not exists AP_ObjectiveAppraiser (
  FID uuid primary key,
  FGatherPeriodId uuid,
  FSolutionId uuid,
  EM_ID uuid,
  FSummarizeDate timestamp
);
create table if not exists AP_ObjectiveSummarize (
  FID uuid primary key,
  FObjectiveID uuid not null,
  FSummarize text,
  FAppraiserId uuid not null
);
create table if not exists AP_RecordHereInfoOfObjSummarize (
  FID uuid primary key,
  FGatherPeriodId uuid not null,
  FSolutionId uuid not null,
  FPerformerId uuid not null,
  FSelfOrgUnitId uuid,
  FSelfOrgUnitName varchar(200),
  FSelfPositionId uuid,
  FSelfPositionName varchar(200),
  FSelfEnterDate timestamp,
  FDirectSuperiorEM_ID varchar(2000),
  FDirectSuperiorName varchar(2000)
);
